/*
 * Wraps a shared ACBrTEFD card-payment client so the cash register can charge a card and print its
 * receipts, sending the client's callbacks to the fiscal printer or to the screen depending on the
 * fiscal work mode. The first instance creates and configures the static client, starts it for
 * each card title managed by CliSiTef and, in mode 1, takes the ECF from the register form's
 * emitter. EfetuarPagamento runs a card transaction, during which the client calls the handlers
 * below for totals, printer state and printing. The static flag mensagemEmViasCNF changes the
 * printer state reported outside mode 1.
 */
namespace zalviBex.TEF
{
    using ACBrFramework.ECF;
    using ACBrFramework.TEFD;
    using zalviBex;
    using zalviBex.Enums;
    using zalviBex.Modelos;
    using NHibernate;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public partial class GatewayTEF
    {
        /// <summary>
        /// Shared by all instances; stays null until the first constructor runs InicializarTEF.
        /// </summary>
        private static ACBrTEFD pinpad;
        /// <summary>
        /// Stored so that a limit set before the client exists is still applied during
        /// initialization.
        /// </summary>
        private static decimal ValorMaximoTroco;
        /// <summary>
        /// True at each new card payment; set to false once a payment is confirmed or a receipt
        /// printed, so state queries in non-ECF mode then report the printer as in a non-fiscal
        /// document.
        /// </summary>
        private static bool mensagemEmViasCNF = true;
        /// <summary>
        /// Set only in mode 1, during initialization; every mode-1 branch in the handlers uses it.
        /// </summary>
        private ACBrECF cksatECF = null;
        /// <summary>
        /// Last response from the most recent payment; it keeps the earlier value when the client
        /// records no response.
        /// </summary>
        private Resp TransacaoTef = null;
        /// <summary>
        /// Taken from the local connection when the instance is built and used for the card-title
        /// query.
        /// </summary>
        private ISession session = AppInfo.ConexaoLocal.Sessao;

        /// <summary>
        /// Because pinpad is static, initialization and handler wiring happen once per process, on
        /// the first instance built.
        /// </summary>
        public GatewayTEF()
        {
            if (pinpad == null)
            {
                this.InicializarTEF();
            }
        }

        /// <summary>
        /// Updates the live client if there is one and always stores the value, so a later
        /// InicializarTEF applies it too.
        /// </summary>
        public static void AlterarValorMaximoTroco(decimal valorMaximo)
        {
            if (pinpad != null)
            {
                pinpad.AlterarValorMaximoTroco(valorMaximo);
            }
            ValorMaximoTroco = valorMaximo;
        }

        private void InicializarTEF()
        {
            pinpad = new ACBrTEFD();
            // Folder under the program directory; it is created when missing and later given to
            // the client as Csd.
            string diretorioTefAPI = ACBrUtils.GetDiretorioPrograma() + @"\TEF\";
            if (!Directory.Exists(diretorioTefAPI))
            {
                DirectoryInfo diretorio = Directory.CreateDirectory(diretorioTefAPI);
            }
            // Handlers are attached before Inicializar is called below, so callbacks during
            // start-up already reach this instance.
            pinpad.OnExibeMensagem += new EventHandler<ExibeMensagemEventArgs>(this.ExibeMensagemTEF);
            pinpad.OnObtemComandaECF += new EventHandler<ComandaECFEventArgs>(this.ObtemComandaECF);
            pinpad.OnObtemComandaECFAbreVinculado += new EventHandler<ComandaECFAbreVinculadoEventArgs>(this.ObtemComandaECFAbreVinculado);
            pinpad.OnObtemComandaECFImprimeVia += new EventHandler<ComandaECFImprimeViaEventArgs>(this.ObtemComandaECFImprimeVia);
            pinpad.OnNecessitaECF += new EventHandler<InfoECFEventArgs>(this.ObtemInfoECF);
            pinpad.OnBloqueiaMouseTeclado += new EventHandler<BloqueiaMouseTecladoEventArgs>(this.BloqueiaMouseTeclado);
            pinpad.OnDepoisConfirmarTransacoes += new EventHandler<DepoisConfirmarTransacoesEventArgs>(this.DepoisConfirmarTransacoes);
            pinpad.CliSiTef.Propriedades.TransacoesHabilitadas = "111";
            pinpad.CliSiTef.Propriedades.TransacoesHabilitadasPOS = "111";
            pinpad.CliSiTef.Propriedades.TransacoesHabilitadasADM = "111";
            // The CliSiTef spool is a SiTef subfolder of the client's own spool folder.
            pinpad.CliSiTef.Propriedades.DirSPool = pinpad.DirSPool + @"\SiTef";
            pinpad.CliSiTef.Propriedades.TrataAPI = true;
            pinpad.CliSiTef.Propriedades.PermiteCampoCodigoEmbarque = true;
            pinpad.CliSiTef.Propriedades.PermiteCampoNsuOriginal = true;
            pinpad.CliSiTef.Propriedades.PermiteCampoDtHrOriginal = true;
            pinpad.CliSiTef.Propriedades.PermiteCampoCpfCnpjRef = true;
            pinpad.CliSiTef.Propriedades.PermiteCampoReservado = true;
            pinpad.Csd = diretorioTefAPI;
            pinpad.MensagensPersonalizadas = true;
            pinpad.TrataTransacaoPreDatada = ACBrFramework.TEFD.PreDatado.AvistaPredatado;
            pinpad.TempoInatividadeTerminal = 120;
            // 0x3e8 is 1000.
            pinpad.EsperaSleep = 0x3e8;
            pinpad.DestacarViaClienteReduzida = false;
            pinpad.ImprimirViaClienteSemConfirmacao = true;
            // Asks the client which methods are available for gpExeTEF and picks the current
            // manager from that answer.
            pinpad.GPAtual = (TefTipo) pinpad.AchaGPAtual(pinpad.RetornaInformacao(ACBrFramework.TEFD.MetodoTEF.gpExeTEF, ACBrFramework.TEFD.TEFDInformacoes.infoMetodosDisponiveis));
            pinpad.AlterarValorMaximoTroco(ValorMaximoTroco);
            IQueryOver<Modelos.Titulo, Modelos.Titulo> query = this.session.QueryOver<Modelos.Titulo>();
            // Only titles of type Cartao whose manager is gpCliSiTef; when none match, Inicializar
            // is never called.
            IList<Modelos.Titulo> titulos = query.Where(x => x.TipoTitulo == TipoTituloEnum.Cartao && x.GerenciadorTEF == TefTipo.gpCliSiTef).List<Modelos.Titulo>();
            foreach (Modelos.Titulo tituloaPagar in titulos)
            {
                // Called once per matching title, so several matching titles repeat the call with
                // the same manager.
                pinpad.Inicializar(tituloaPagar.GerenciadorTEF);
            }
            if (((int) AppInfo.Configuracao.ModoTrabalhoFiscal) == 1)
            {
                // The emitter is cast with as, so an emitter of another type gives null and
                // reading ECF throws here.
                this.cksatECF = (frmCaixa.Instancia.Emissor as EmissorECF).ECF;
            }
        }

        /// <summary>
        /// Runs after the client confirms its transactions; from then on, state queries outside
        /// mode 1 report a non-fiscal document.
        /// </summary>
        private void DepoisConfirmarTransacoes(object Sender, DepoisConfirmarTransacoesEventArgs e)
        {
            mensagemEmViasCNF = false;
        }

        /// <summary>
        /// Always asks the client not to lock mouse and keyboard.
        /// </summary>
        private void BloqueiaMouseTeclado(object Sender, BloqueiaMouseTecladoEventArgs e)
        {
            e.BloquearMouseTeclado = false;
        }

        /// <summary>
        /// Reads the non-fiscal total from the emitter's ECF at the time of the call; only the
        /// mode-1 subtotal uses it.
        /// </summary>
        private decimal RetornaValorTotalNaoFiscal()
        {
            return (frmCaixa.Instancia.Emissor as EmissorECF).ECF.TotalNaoFiscal;
        }

        /// <summary>
        /// Turns the ECF state into the text the client expects; Livre and RequerZ both count as
        /// available, and any unlisted state gives the bare "Disponível".
        /// </summary>
        private string RetornaMensagemRecuperacaoAutomatica()
        {
            if (((int) AppInfo.Configuracao.ModoTrabalhoFiscal) == 1)
            {
                string mReturnValue = "";
                switch (this.cksatECF.Estado)
                {
                    case EstadoECF.Livre:
                    case EstadoECF.RequerZ:
                        return "ECF-Fiscal Disponível";

                    case EstadoECF.Venda:
                        return "ECF-Fiscal em Venda";

                    case EstadoECF.Pagamento:
                        return "ECF-Fiscal em Pagamento";

                    case EstadoECF.Relatorio:
                        return "ECF-Fiscal em Relatorio";

                    case EstadoECF.NaoFiscal:
                        return "ECF-Fiscal em Nao Fiscal";
                }
                mReturnValue = "Disponível";
                return mReturnValue;
            }
            // Outside mode 1 the printer is always reported as available.
            return "ECF-Fiscal Disponível";
        }

        /// <summary>
        /// Answers the client's questions about the printer; any exception is swallowed, leaving e
        /// as it was, and unlisted queries are not answered.
        /// </summary>
        private void ObtemInfoECF(object Sender, InfoECFEventArgs e)
        {
            try
            {
                bool isECF = ((int) AppInfo.Configuracao.ModoTrabalhoFiscal) == 1;
                switch (e.InfoECF)
                {
                    case ACBrFramework.TEFD.InfoECF.ineSubTotal:
                        if (isECF)
                        {
                            // Example: a sale of 50.00 with 20.00 of non-fiscal total reports a
                            // subtotal of 70.00.
                            e.Valor = new decimal?(frmCaixa.Instancia.Venda.ValorLiquido + this.RetornaValorTotalNaoFiscal());
                        }
                        else
                        {
                            e.Valor = new decimal?(frmCaixa.Instancia.Venda.ValorLiquido);
                        }
                        break;

                    case ACBrFramework.TEFD.InfoECF.ineEstadoECF:
                        if (isECF)
                        {
                            e.RetornoECF = this.RetornaMensagemRecuperacaoAutomatica();
                            break;
                        }
                        // Outside mode 1 the reported state comes from the flag, which is set at
                        // each payment and cleared after confirmation or receipt printing.
                        if (mensagemEmViasCNF)
                        {
                            e.RetornoECF = "ECF-Fiscal Disponível";
                            break;
                        }
                        e.RetornoECF = "ECF-Fiscal em Nao Fiscal";
                        break;

                    case ACBrFramework.TEFD.InfoECF.ineTotalAPagar:
                        // The amount still to pay is always reported as zero.
                        e.Valor = 0M;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// With type 1 each receipt line goes into the linked coupon; with type 2 the text is
        /// shown on screen and printed by the TEF receipt report.
        /// </summary>
        private void ObtemComandaECFImprimeVia(object Sender, ComandaECFImprimeViaEventArgs e)
        {
            try
            {
                // In any mode other than 1 or 2 nothing is printed, but ImprimirTextoHTML is still
                // cleared.
                if (((int) AppInfo.Configuracao.ModoTrabalhoFiscal) == 1)
                {
                    this.cksatECF.LinhaCupomVinculado(e.TextoImpressao);
                }
                else if (((int) AppInfo.Configuracao.ModoTrabalhoFiscal) == 2)
                {
                    // The dialog blocks until the operator closes it, and only then is the receipt
                    // report printed.
                    MessageBox.Show("Comprovante de pagamento no cartão, imprimir em outra via =>" + e.TextoImpressao);
                    zalviBex.Util.RelatorioUtil.ImprimirComprovanteTEF(e.TextoImpressao);
                }
                e.ImprimirTextoHTML = false;
            }
            catch (Exception)
            {
                // Cleared on the failure path too, so the client's HTML printing stays off either
                // way.
                e.ImprimirTextoHTML = false;
            }
        }

        /// <summary>
        /// In mode 1 opens a linked coupon on the current COO for the card payment;
        /// EnviarTransacaoGpExeTEF is cleared unless an exception comes first.
        /// </summary>
        private void ObtemComandaECFAbreVinculado(object Sender, ComandaECFAbreVinculadoEventArgs e)
        {
            try
            {
                if (((int) AppInfo.Configuracao.ModoTrabalhoFiscal) == 1)
                {
                    string CodFPG = (frmCaixa.Instancia.Emissor as EmissorECF).IndiceFormaPagamento(e.CodigoFormaPagto);
                    // When the emitter has no index for the payment code, the client's own code is
                    // passed to the printer unchanged.
                    if (string.IsNullOrEmpty(CodFPG))
                    {
                        CodFPG = e.CodigoFormaPagto;
                    }
                    this.cksatECF.AbreCupomVinculado(this.cksatECF.NumCOO, CodFPG, e.Vinculado);
                }
                e.EnviarTransacaoGpExeTEF = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// In mode 1 runs the requested printer operation on the ECF; in other modes it does
        /// nothing except clear EnviarComandoECFCNF, which is also cleared after an exception.
        /// </summary>
        private void ObtemComandaECF(object Sender, ComandaECFEventArgs e)
        {
            try
            {
                if (((int) AppInfo.Configuracao.ModoTrabalhoFiscal) == 1)
                {
                    switch (e.Operacao)
                    {
                        case OperacaoECF.opeAbreGerencial:
                            // Report number 1.
                            this.cksatECF.AbreRelatorioGerencial(1);
                            break;

                        case OperacaoECF.opeCancelaCupom:
                            this.cksatECF.CancelaCupom();
                            break;

                        case OperacaoECF.opeFechaCupom:
                            this.cksatECF.FechaCupom("");
                            break;

                        case OperacaoECF.opeSubTotalizaCupom:
                            this.cksatECF.SubtotalizaCupom(0M, "");
                            break;

                        case OperacaoECF.opePulaLinhas:
                            // Feeds the configured gap between coupons, cuts, then waits 200 ms
                            // before returning to the client.
                            this.cksatECF.PulaLinhas(this.cksatECF.LinhasEntreCupons);
                            this.cksatECF.CortaPapel(true);
                            Thread.Sleep(200);
                            break;

                        case OperacaoECF.opeFechaGerencial:
                        // Closing a management report and closing a linked coupon share the same
                        // call.
                        case OperacaoECF.opeFechaVinculado:
                            this.cksatECF.FechaRelatorio();
                            break;

                        // An operation not listed above only shows its name to the operator; the
                        // printer is not touched.
                        default:
                            DialogResult resposta = MessageBox.Show("Comando do TEF: " + e.Operacao.ToString());
                            break;
                    }
                }
                e.EnviarComandoECFCNF = false;
            }
            catch (Exception)
            {
                e.EnviarComandoECFCNF = false;
            }
        }

        /// <summary>
        /// Both kinds of message use the caption "Transação não aprovada"; other action types leave
        /// ModalResult unchanged.
        /// </summary>
        private void ExibeMensagemTEF(object Sender, ExibeMensagemEventArgs e)
        {
            if (e.TipoAcao.Equals(ACBrFramework.TEFD.AcaoUI.acaomsgSoMensagem))
            {
                DialogResult resposta = MessageBox.Show(e.MsgComOperador, "Transação não aprovada", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                // The Yes/No answer is ignored here; the client always gets mrOk.
                e.ModalResult = ACBrFramework.TEFD.ModalResult.mrOk;
            }
            else if (e.TipoAcao.Equals(ACBrFramework.TEFD.AcaoUI.acaomsgSimNao))
            {
                DialogResult resposta = MessageBox.Show(e.MsgComOperador, "Transação não aprovada", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Any answer other than Yes, including closing the dialog, returns mrNo.
                if (resposta.Equals(DialogResult.Yes))
                {
                    e.ModalResult = ACBrFramework.TEFD.ModalResult.mrYes;
                }
                else
                {
                    e.ModalResult = ACBrFramework.TEFD.ModalResult.mrNo;
                }
            }
        }

        /// <summary>
        /// Switches the client to the title's manager, resets the flag and runs a CRT transaction
        /// for the amount with the title's ECF description; the result is CRT's own return value.
        /// </summary>
        public bool EfetuarPagamento(Modelos.Titulo titulo, decimal valorPagamento)
        {
            pinpad.GPAtual = titulo.GerenciadorTEF;
            mensagemEmViasCNF = true;
            bool pagamentoOK = true;
            pagamentoOK = pinpad.CRT(valorPagamento, titulo.DescricaoECF, "", 0);
            if (pinpad.LastReceivedResp.Count > 0)
            {
                // Keeps the newest response received, the last item in the list.
                this.TransacaoTef = pinpad.LastReceivedResp[pinpad.LastReceivedResp.Count - 1];
            }
            return pagamentoOK;
        }

        /// <summary>
        /// The flag is cleared before the receipt is requested, so state queries made while it
        /// prints report a non-fiscal document outside mode 1.
        /// </summary>
        public void ImprimirComprovante()
        {
            mensagemEmViasCNF = false;
            pinpad.ObtemComprovante();
        }
    }
}
