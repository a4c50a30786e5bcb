using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NHibernate;
using NHibernate.Criterion;
using ACBrFramework;
using ACBrFramework.ECF;
using ACBrFramework.EAD;
using ACBrFramework.AAC;
using zalviBex.Enums;
using zalviBex.Modelos;

namespace zalviBex
{
    /// <summary>
    /// Classe 'EmisorECF' implementa a classe 'IEmissor'.
    /// Classe responsável pela emissão da nota fiscal em ECF (varejo).
    /// </summary>
    public partial class EmissorECF : zalviBex.IEmissor
    {
        /// <summary>
        /// Both sessions are opened when the instance is built and are used for the whole life of
        /// the instance.
        /// </summary>
        NHibernate.ISession _ConexaoLocal = AppInfo.ConexaoLocal.Factory.OpenSession();
        NHibernate.ISession _ConexaoServidor = AppInfo.ConexaoServidor.Factory.OpenSession();
        Modelos.Venda _Venda = null;

        private const string TIRA_DOCUMENTO = "----------------------------";

        public EmissorECF()
        {
        }

        /// <summary>
        /// Indica se o ECF permite ou não o troco em cartão de crédito. Este parametro deve ser carregado ao inicializar a impressora.
        /// </summary>
        public bool PermitirTrocoCartao { get; private set; }

        /// <summary>
        /// Valor máximo permitido para troco em cartão de crédito. Este parametro deve ser carregado ao inicializar a impressora.
        /// </summary>
        public decimal ValorMaximoTrocoCartao { get; private set; }

        #region PAF & ECF

        /// <summary>
        /// These are static, so every EmissorECF instance shares the same printer objects.
        /// InicializarEquipamento replaces them.
        /// </summary>
        static ACBrECF _ECF = null;
        static ACBrEAD _ACBrEAD = null;
        static ACBrAAC _ACBrAAC = null;
        static PAF _PAF = null;
        static string _GuidPAF = string.Empty;
        /// <summary>
        /// Static and created once, when the type is first used. It is shared by every instance, and
        /// ListarFormasPagamento fills it from the printer.
        /// </summary>
        static Dictionary<string, string> _IndicesFormaPagamento = new Dictionary<string, string>();

        public ACBrECF ECF
        {
            get
            {
                return _ECF;
            }
        }

        public string IndiceFormaPagamento(string formaPagamento)
        {
            string _Indice = "";
            // On a miss TryGetValue sets _Indice to null, so an unknown form returns null, not "".
            // The lookup is upper-cased but not trimmed.
            _IndicesFormaPagamento.TryGetValue(formaPagamento.ToUpper(), out _Indice);
            return _Indice;
        }

        /// <summary>
        /// Instancia os objetos do ECF
        /// </summary>
        public bool InicializarEquipamento()
        {
            try
            {
                // With no printer configured, _ECF stays null. Methods that check _ECF for null
                // then skip the printer and still return true.
                if (AppInfo.Configuracao.ModeloImpressora == ModeloImpressoraEnum.Nenhum)
                    return true;

                _ECF = new ACBrECF();
                _ECF.Modelo = (ModeloECF)Enum.Parse(typeof(ModeloECF), AppInfo.Configuracao.ModeloImpressora.ToString());
                _ECF.Device.Porta = AppInfo.Configuracao.PortaImpressora;
                _ECF.Device.TimeOut = AppInfo.Configuracao.TimeoutImpressora;
                _ECF.OnMsgPoucoPapel += _ECF_OnMsgPoucoPapel;
                _ECF.AntesCancelaCupom += _ECF_AntesCancelaCupom;
                _ECF.AntesRelatorioGerencial += _ECF_AntesImprimirRelatorioGerencia;
                _ECF.AntesAbreCupom += _ECF_AntesAbreCupom;
                _ECF.DepoisCancelaCupom += _ECF_DepoisCancelaCupom;
                _ECF.DepoisSubTotalizaCupom += _ECF_DepoisSubTotalizaCupom;
                _ECF.DepoisFechaCupom += _ECF_DepoisFechaCupom;

                // inicia a classe AAC - Aplicativo Auxiliar de Cotepe - PAF-ECF
                _ACBrAAC = new ACBrFramework.AAC.ACBrAAC();

                _ACBrAAC.NomeArquivoAux = "acbrlib.ini";
                _ACBrAAC.OnGetChave += _ACBrAAC_OnGetChave;
                _ACBrAAC.AbrirArquivo();

                // assina com o EAD os arquivos gerados para o PAF-ECF
                _ACBrEAD = new ACBrEAD();

                // ValorMaximoTrocoCartao is always 0 after initialization. The TEF gateway receives
                // that 0 only when change on card is allowed.
                PermitirTrocoCartao = _ACBrAAC.IdentPAF.Paf.TrocoEmCartao;
                ValorMaximoTrocoCartao = 0m;

                if (_ACBrAAC.IdentPAF.Paf.TrocoEmCartao)
                    TEF.GatewayTEF.AlterarValorMaximoTroco(ValorMaximoTrocoCartao);

                // This GUID is printed in the coupon footer as the MD5 field in FinalizarVenda.
                _GuidPAF = _ACBrAAC.IdentPAF.Paf.Guid;

                _PAF = new PAF();
                _PAF.Inicializar();

                // atualiza os dados do AAC
                AtualizarPAFInformacoes();

                // The AAC file is opened and the PAF data updated before the printer is activated.
                // Every step after this needs an active printer.
                _ECF.Ativar();

                ListarFormasPagamento();
                AppInfo.Log.Info("Formas de pagamento do ECF carregadas.");

                // An open coupon or report is resolved before the pending-Z check below runs.
                VerificarCupomAberto();
                AppInfo.Log.Debug("Cupom aberto verificado.");

                VerificarReducaoZ();
                AppInfo.Log.Debug("Redução Z pendente verificada.");

                // Exceptions inside this call are swallowed, so registration never makes
                // initialization fail.
                ConfigurarImpressoraPorPafConfiguracao();

                return true;
            }
            catch (Exception ex)
            {
                // YES returns true so the caller continues without the printer. NO returns false.
                // _ECF may already be assigned from the failed attempt.
                DialogResult _Resultado = MessageBox.Show("Ao inicializar a impressora: [{0}]\n\nAperte SIM para continuar sem o equipamento ou NÃO para reiniciar a inicialização da impressora.".FormatString(ex.Message),
                    zalviBex.Idiomas.Palavras.zalviBex_Desenvolvido, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                return _Resultado == DialogResult.Yes;
            }
        }

        void _ACBrAAC_OnGetChave(object sender, ChaveEventArgs args)
        {
            args.Chave = "4xkwdtivegvofvoc";
        }

        //Gerar arrquivo de listagem dos MD5
        public void GerarListaMD5()
        {
            // identificação do emitente, que o arquivo traz no registro N1
            Empresa_PAFECF();

            RegistrarMD5("zalviBex.exe"); // extensão = .exe MD5
            RegistrarMD5("PafNFCe.dll"); // extensão = .dll MD5

            _PAF.ExportarTXT_N("ListaMD5.txt");

            AppInfo.Log.Info("Arquivo ListaMD5 gerado com sucesso! Copiar para a SIT.");
            // The process ends right after writing the files, so this is never followed by normal
            // start-up.
            Environment.Exit(0);
        }

        /// <summary>
        /// Registra no PAF o MD5 de um arquivo do programa. Um arquivo ausente fica fora da lista.
        /// </summary>
        private void RegistrarMD5(string arquivo)
        {
            if (!File.Exists(arquivo))
                return;

            using (System.Security.Cryptography.MD5 _MD5 = System.Security.Cryptography.MD5.Create())
            using (FileStream _Conteudo = File.OpenRead(arquivo))
                _PAF.RegisterFileHash(Path.GetFileName(arquivo), BitConverter.ToString(_MD5.ComputeHash(_Conteudo)).Replace("-", ""));
        }

        /// <summary>
        /// Atualiza no arquivo auxiliar (AAC) o grande total do ECF, quando ele está entre os ECFs
        /// autorizados. Um ECF fora da lista não é incluído aqui.
        /// </summary>
        private void AtualizarPAFInformacoes()
        {
            ACBrFramework.AAC.AACECF _Autorizado = _ACBrAAC.IdentPAF.ECFsAutorizados.FirstOrDefault(m => m.NumeroSerie == _ECF.NumSerie);

            if (_Autorizado != null)
            {
                _Autorizado.ValorGT = _ECF.GrandeTotal;
                _ACBrAAC.SalvarArquivo();
            }
        }

        /// <summary>
        /// Cadastra a impressora na configuração do PAF no servidor, caso ainda não exista
        /// </summary>
        private void ConfigurarImpressoraPorPafConfiguracao()
        {
            try
            {
                ISession _Conexao = AppInfo.ConexaoServidor.Factory.OpenSession();

                if (_Conexao == null)
                    throw new Exception("Nenhuma configuração encontrada para o Paf.");

                // pesquisa a Configuração selecionada para o PAF
                Modelos.PAF_Impressora _PafConfiguracao = _Conexao.QueryOver<Modelos.PAF_Impressora>()
                .Where(m => m.Serie == _ECF.NumSerie)
                .Take(1)
                .SingleOrDefault();

                // A row is created only when no configuration with this serial exists, so repeated
                // start-ups do not add duplicates.
                if (_PafConfiguracao == null)
                {
                    _PafConfiguracao = new Modelos.PAF_Impressora();
                    _PafConfiguracao.Serie = _ECF.NumSerie;
                    _PafConfiguracao.Modelo = _ECF.Modelo.ToString();

                    _Conexao.Save(_PafConfiguracao);
                    _Conexao.Flush();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The handlers below write one R06 record per printer event, read from the printer
        /// counters at that moment.
        /// </summary>
        private void _ECF_DepoisFechaCupom(object sender, FechaCupomEventArgs e)
        {
            GerarPAF_R06(R06DocumentoEnum.CM);
        }

        /// <summary>
        /// Subtotalizar fires this, so each subtotal writes a coupon (CM) record.
        /// </summary>
        private void _ECF_DepoisSubTotalizaCupom(object sender, EventArgs e)
        {
            GerarPAF_R06(R06DocumentoEnum.CM);
        }

        private void _ECF_DepoisCancelaCupom(object sender, EventArgs e)
        {
            GerarPAF_R06(R06DocumentoEnum.NC);
        }

        private void _ECF_AntesAbreCupom(object sender, AbreCupomEventArgs e)
        {
            GerarPAF_R06(R06DocumentoEnum.CM);
        }

        /// <summary>
        /// Every management report, including the credit-sale slip from ImprimirVendaPrazo, is
        /// recorded as RG.
        /// </summary>
        private void _ECF_AntesImprimirRelatorioGerencia(object sender, RelatorioGerencialEventArgs e)
        {
            GerarPAF_R06(R06DocumentoEnum.RG);
        }

        private void _ECF_AntesCancelaCupom(object sender, EventArgs e)
        {
        }

        private void _ECF_OnMsgPoucoPapel(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Lista os itens de forma de pagamento
        /// </summary>
        private void ListarFormasPagamento()
        {
            if (_ECF == null)
                return;

            // The printer's forms are loaded only once, while the table is still empty.
            if (_IndicesFormaPagamento.Count == 0)
            {
                List<ACBrFramework.ECF.FormaPagamento> _formas = _ECF.FormasPagamento.ToList();

                foreach (ACBrFramework.ECF.FormaPagamento _forma in _formas)
                {
                    // Keys are trimmed and upper-cased, and the first printer form with a given
                    // description wins.
                    string _ChaveForma = _forma.Descricao.ToUpper().Trim();
                    if (_IndicesFormaPagamento.ContainsKey(_ChaveForma) == false)
                        _IndicesFormaPagamento[_ChaveForma] = _forma.Indice;
                }
            }
        }

        /// <summary>
        /// Verificar se existe reduçãoZ pendente e imprime.
        /// </summary>
        public void VerificarReducaoZ()
        {
            if (ImpressoraRequerZ())
            {
                Application.DoEvents();

                if (MessageBox.Show(zalviBex.Idiomas.Palavras.ImpressoraObrigaZ_Erro, zalviBex.Idiomas.Palavras.zalviBex_Desenvolvido,
                    MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                {
                    AppInfo.Log.Debug(zalviBex.Idiomas.Palavras.ImpressoraObrigaZ);

                    frmCaixa.Instancia.ReducaoZ();

                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Verifica se existe cupom ou relatório aberto e encerra.
        /// </summary>
        public void VerificarCupomAberto()
        {
            ACBrFramework.ECF.EstadoECF _Estado = _ECF.Estado;

            // cupom em venda ou pagamento é cancelado, relatório aberto é fechado
            if (_Estado == EstadoECF.Venda || _Estado == EstadoECF.Pagamento)
                _ECF.CancelaCupom();
            else if (_Estado == EstadoECF.Relatorio)
                _ECF.FechaRelatorio();
        }

        /// <summary>
        /// Abrir o cupom com os dados do cliente do PDV.
        /// </summary>
        /// <param name="venda"></param>
        /// <param name="cliente"></param>
        /// <returns></returns>
        public bool IniciarVenda(Modelos.Venda venda, Modelos.Correntista cliente = null)
        {
            if (_ECF == null)
                InicializarEquipamento();

            string _ClienteNome = "";
            string _ClienteDocumento = "";
            string _ClienteEndereco = "";

            if (cliente != null)
            {
                _ClienteNome = cliente.RazaoSocial ?? "";
                // The placeholder text applies only when a client is given without CPF_CNPJ. With
                // no client, the document is empty.
                _ClienteDocumento = cliente.CPF_CNPJ ?? "SEM CPF NA NOTA";
                _ClienteEndereco = cliente.Logradouro ?? "";
            }

            // _Venda is set only after AbreCupom succeeds. FinalizarVenda and ImprimirVendaPrazo
            // read it. With no printer configured the sale goes on without a coupon.
            if (_ECF != null)
                _ECF.AbreCupom(_ClienteDocumento, _ClienteNome, _ClienteEndereco, false);
            _Venda = venda;

            return true;
        }

        /// <summary>
        /// Vender um item no ECF
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool VenderItem(Modelos.VendaItem item)
        {
            if (_ECF == null)
                return true;

            // The printer answers with the item's number on the coupon. It is kept in Sequencia,
            // which CancelarItem and the R05 record use.
            item.Sequencia = _ECF.VendeItem(item.Produto.Id.ToString(), item.Descricao, item.Produto.Tributo.AliquotaECF,
                item.Quantidade, item.ValorUnitario, item.ValorDesconto, item.Produto.Unidade.Sigla);

            return true;
        }

        /// <summary>
        /// Subtotalizar a venda
        /// </summary>
        /// <returns></returns>
        public bool Subtotalizar(decimal desconto = 0, decimal acrescimo = 0)
        {
            if (_ECF == null)
                return true;

            // The printer gets one net amount, where a negative value is a discount. For example,
            // desconto 5 and acrescimo 2 send -3.
            _ECF.SubtotalizaCupom(acrescimo - desconto, "");

            return true;
        }

        /// <summary>
        /// Inseri um item de pagamento no ECF
        /// </summary>
        /// <param name="valorPagamento"></param>
        /// <param name="codigoFormaPagamento"></param>
        /// <returns></returns>
        public bool EfetuarPagamento(decimal valorPagamento, string codigoFormaPagamento = "")
        {
            if (_ECF == null)
                return true;

            if (String.IsNullOrEmpty(codigoFormaPagamento))
                throw new Exception("Não foi informada a forma de pagamento do ecf");

            string IndiceFormaPagamentoECF = "";

            // A miss leaves the index null, which the IsNullOrEmpty check below turns into an
            // exception.
            _IndicesFormaPagamento.TryGetValue(codigoFormaPagamento.ToUpper(), out IndiceFormaPagamentoECF);

            if (String.IsNullOrEmpty(IndiceFormaPagamentoECF))
                throw new Exception(("A Descrição da forma ( {0} ) não bate com alguma no ECF. "
                    + "Examine as Opções ECF. Deve ser a mesma que lá. Na dúvida olhe no ECF as descrições e escreva igual. "
                    + "Sendo diferente nele mesmo, então: Dinheiro, Cheque, E fluxo de Caixa.\n").FormatString(codigoFormaPagamento.ToUpper()));

            _ECF.EfetuaPagamento(IndiceFormaPagamentoECF, valorPagamento, "", false);

            return true;
        }

        /// <summary>
        /// Finalizar a venda
        /// </summary>
        /// <param name="numeroDAV"></param>
        /// <param name="numeroPV"></param>
        /// <returns></returns>
        public bool FinalizarVenda(string numeroDAV = "", string numeroPV = "")
        {
            if (_ECF == null)
                return true;

            // The footer fields must be set before FechaCupom prints them. DAV and PV are set only
            // when given, so values from an earlier coupon are not cleared here.
            _ECF.InfoRodapeCupom.MD5 = _GuidPAF;

            if (String.IsNullOrEmpty(numeroDAV) != true)
                _ECF.InfoRodapeCupom.Dav = numeroDAV;

            if (String.IsNullOrEmpty(numeroPV) != true)
                _ECF.InfoRodapeCupom.PreVenda = numeroPV;

            _ECF.InfoRodapeCupom.Imposto.ValorAproximado = _Venda.ValorTributos;
            _ECF.InfoRodapeCupom.Imposto.Fonte = "IBPT";

            // Serial and COO are copied into the sale before closing, and FechaCupom fires the R06
            // Venda record.
            _Venda.SerieECF = _ECF.NumSerie;
            _Venda.COO = _ECF.NumCOO;

            _ECF.FechaCupom("");

            return true;
        }

        /// <summary>
        /// Emitir a Leitura X no ECF
        /// </summary>
        public void LeituraX()
        {
            if (_ECF == null)
                return;

            _ECF.LeituraX();
        }

        /// <summary>
        /// Fechar o dia no ECF
        /// </summary>
        public void ReducaoZ()
        {
            if (_ECF == null)
                return;

            // The current timeout is kept so the finally block can restore it even when the
            // reduction throws. It is raised to 60 only for the ReducaoZ call.
            int _TimeOut = _ECF.Device.TimeOut;

            try
            {
                // The state is read once, before the reduction. Both CancelarPVPendentes calls
                // depend on this snapshot, not on the state after ReducaoZ.
                ACBrFramework.ECF.EstadoECF _Estado = _ECF.Estado;

                AppInfo.Log.Debug(zalviBex.Idiomas.Palavras.ImpressoraObrigaZ);

                if (_Estado == EstadoECF.Venda)
                    CancelarPVPendentes();

                AppInfo.Log.Info("Registrando os totalizadores da Redução Z...");
                // The totals must be recorded before _ECF.ReducaoZ, because GerarPAF_R02 reads
                // them from the printer as they stand.
                GerarPAF_R02();
                AppInfo.Log.Info(zalviBex.Idiomas.Palavras.ImpressoraObrigaZ);

                _ECF.Device.TimeOut = 60;
                _ECF.ReducaoZ();

                if (_Estado == EstadoECF.Venda)
                    CancelarPVPendentes();

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Execptions encontradas na Redução Z. \nDetalhes: {0}".FormatString(ex.Message), zalviBex.Idiomas.Palavras.zalviBex_Desenvolvido,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _ECF.Device.TimeOut = _TimeOut;
            }
        }

        /// <summary>
        /// Cancelar item da venda
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool CancelarItem(Modelos.VendaItem item)
        {
            if (_ECF == null)
                return true;

            // The item is identified to the printer by its order number on the coupon.
            _ECF.CancelaItemVendido(item.Sequencia);
            return true;
        }

        /// <summary>
        /// Cancelar a venda em andamento
        /// </summary>
        /// <returns></returns>
        public bool CancelarVenda()
        {
            if (_ECF != null)
                _ECF.CancelaCupom();
            return true;
        }

        /// <summary>
        /// Registra um suprimento no ECF
        /// </summary>
        /// <param name="valor"></param>
        /// <param name="historico"></param>
        /// <returns></returns>
        public bool Suprimento(decimal valor, string historico = "")
        {
            if (_ECF != null)
                _ECF.Suprimento(valor, historico, "SUPRIMENTO", "DINHEIRO", 0);

            return true;
        }

        /// <summary>
        /// Registra um suprimento no ECF (o mesmo que Suprimento)
        /// </summary>
        /// <param name="valor"></param>
        /// <param name="historico"></param>
        /// <returns></returns>
        public bool EfetuarSuprimento(decimal valor, string historico = "")
        {
            return Suprimento(valor, historico);
        }

        /// <summary>
        /// Cancelar a última venda
        /// </summary>
        /// <param name="venda"></param>
        /// <returns></returns>
        public bool CancelarUltimaVenda(Modelos.Venda venda = null)
        {
            if (_ECF != null)
            {
                _ECF.CancelaCupom();
            }

            return true;
        }

        /// <summary>
        /// Imprimir venda a prazo
        /// </summary>
        public bool ImprimirVendaPrazo()
        {
            if (_ECF == null)
                return true;

            // Opening the report fires the Suprimento R06 record. The slip prints the header, then
            // one block per payment, each starting with the separator line.
            _ECF.AbreRelatorioGerencial(0);

            _ECF.LinhaRelatorioGerencial(Padronizacao.Completar("VENDA A PRAZO", Padronizacao.QuantidadeColuna), 0);
            _ECF.LinhaRelatorioGerencial(TIRA_DOCUMENTO, 0);
            _ECF.LinhaRelatorioGerencial("Num. PV: {0}".FormatString(_Venda.Id), 0);

            _ECF.LinhaRelatorioGerencial("Data: {0}".FormatString(_Venda.Data.ToShortDateString()), 0);
            _ECF.LinhaRelatorioGerencial("Total: {0}".FormatString(_Venda.ValorLiquido.ToString("N2")), 0);

            foreach (Modelos.VendaPag pag in _Venda.Pagamentos)
            {
                _ECF.LinhaRelatorioGerencial(TIRA_DOCUMENTO, 0);
                _ECF.LinhaRelatorioGerencial("Forma de Pagamento: {0}".FormatString(pag.Titulo.Descricao), 0);
                _ECF.LinhaRelatorioGerencial("Vencimento: {0}".FormatString(pag.DataVencimento.ToShortDateString()), 0);
                _ECF.LinhaRelatorioGerencial("Valor Pago: {0}".FormatString(pag.ValorPago.ToString("N2")), 0);
            }

            _ECF.FechaRelatorio();

            return true;
        }

        /// <summary>
        /// Cancelar PVs pendentes do orçamento quando retornado.
        /// </summary>
        public void CancelarPVPendentes()
        {
            // Only budgets of type "0" (PV), still Aberto and dated on or before the printer's
            // own date are cancelled. The PC clock plays no part.
            ICriteria _PVs = _ConexaoLocal.CreateCriteria<Modelos.Orcamento>()
                .Add(Expression.Eq("TipoOrcamento", "0"));

            DateTime _DataECF = _ECF.DataHora;

            IList<Modelos.Orcamento> _Orcamentos = _PVs
                .Add(Expression.Le("DataEmissao", _DataECF.Date))
                .Add(Expression.Eq("Status", Enums.StatusOrcamentoEnum.Aberto))
                .List<Modelos.Orcamento>();

            if (_Orcamentos.Count > 0)
            {
                AppInfo.Log.Info("Cancelando PVs pendentes...");

                foreach (Modelos.Orcamento item in _Orcamentos)
                {
                    AppInfo.Log.Info("Cancelando o PV {0}...".FormatString(item.Numero));
                    // The budget is loaded into the cashier first, so CancelarVenda cancels the
                    // coupon it opened.
                    frmCaixa.Instancia.OrcamentoPesquisar(item, true, false, false);
                    AppInfo.Log.Debug("PV {0} carregado no caixa.".FormatString(item.Numero));
                    CancelarVenda();
                    item.Status = StatusOrcamentoEnum.Cancelado;
                    _ConexaoLocal.Update(item);
                }

                // A single flush after the loop writes all status changes. With no pending
                // budgets, nothing is flushed.
                _ConexaoLocal.Flush();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Gerar o arquivo MDF Binário usando a data
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <param name="imprimirECF">Valor booleano indicando se é para gerar arquivo ou só imprimir no ECF</param>
        /// <returns></returns>
        public string GerarLMFC(DateTime dataInicial, DateTime dataFinal, bool imprimirECF = true)
        {
            try
            {
                // The date-based LMFC activates the printer before either printing or mirroring.
                _ECF.Ativar();

                if (imprimirECF)
                {
                    _ECF.PafMF_LMFC_Impressao(dataInicial, dataFinal);
                    return string.Empty;
                }

                string _Destino = Path.Combine(Pastas.Local.ObterPastaMF(), "LMFC_Data.txt");

                _ECF.PafMF_LMFC_Espelho(dataInicial, dataFinal, _Destino);
                // This line is reached only when imprimirECF is false, so the second argument is
                // always true here.
                string _Arquivo = _ACBrEAD.AssinarArquivoComEAD(_Destino, imprimirECF == false);

                return _Destino;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gerar o arquivo MDF Binário usando o CRZ
        /// </summary>
        /// <param name="crzInicial"></param>
        /// <param name="crzFinal"></param>
        /// <param name="imprimirECF"></param>
        /// <returns></returns>
        public string GerarLMFC(string crzInicial, string crzFinal, bool imprimirECF)
        {
            try
            {
                // int.TryParse sets the out value to 0 on failure, so the initial 1 is always
                // overwritten. An empty or non-numeric CRZ reaches the printer as 0.
                int CRZinicial = 1;
                int CRZfinal = 1;

                int.TryParse(crzInicial, out CRZinicial);
                int.TryParse(crzFinal, out CRZfinal);

                if (imprimirECF)
                {
                    _ECF.PafMF_LMFC_Impressao(CRZinicial, CRZfinal);
                    // In the print path the printer is activated after printing, not before.
                    _ECF.Ativar();
                    return string.Empty;
                }

                string _Destino = Path.Combine(Pastas.Local.ObterPastaMF(), "LMFC_CRZ.txt");

                _ECF.Ativar();
                _ECF.PafMF_LMFC_Espelho(CRZinicial, CRZfinal, _Destino);
                string _Arquivo = _ACBrEAD.AssinarArquivoComEAD(_Destino, imprimirECF == false);

                return _Destino;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gerar o arquivo sintegrado usando a data
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <param name="imprimirECF"></param>
        /// <returns></returns>
        public string GerarLMFS(DateTime dataInicial, DateTime dataFinal, bool imprimirECF)
        {
            try
            {
                if (imprimirECF)
                {
                    _ECF.PafMF_LMFS_Impressao(dataInicial, dataFinal);
                    return string.Empty;
                }

                string _Destino = Path.Combine(Pastas.Local.ObterPastaMF(), "LMFS_Data.txt");

                _ECF.PafMF_LMFS_Espelho(dataInicial, dataFinal, _Destino);
                string _Arquivo = _ACBrEAD.AssinarArquivoComEAD(_Destino, imprimirECF == false);

                return _Destino;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gerar o arquivo sintegrado usando o CRZ
        /// </summary>
        /// <param name="crzInicial"></param>
        /// <param name="crzFinal"></param>
        /// <param name="imprimirECF"></param>
        /// <returns></returns>
        public string GerarLMFS(string crzInicial, string crzFinal, bool imprimirECF)
        {
            try
            {
                // An unparsable CRZ becomes 0.
                int CRZinicial = 0;
                int CRZfinal = 0;

                int.TryParse(crzInicial, out CRZinicial);
                int.TryParse(crzFinal, out CRZfinal);

                if (imprimirECF)
                {
                    _ECF.PafMF_LMFS_Impressao(CRZinicial, CRZfinal);
                    return string.Empty;
                }

                string _Destino = Path.Combine(Pastas.Local.ObterPastaMF(), "LMFS_CRZ.txt");

                _ECF.PafMF_LMFS_Espelho(CRZinicial, CRZfinal, _Destino);
                string _Arquivo = _ACBrEAD.AssinarArquivoComEAD(_Destino, imprimirECF == false);

                return _Destino;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gerar o arquivo MFD
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <returns></returns>
        public string GerarArquivoMFD(DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                string _Destino = Path.Combine(Pastas.Local.ObterPastaMF(), "MFD_Data.txt");

                _ECF.PafMF_MFD_Espelho(dataInicial, dataFinal, _Destino);
                string _Arquivo = _ACBrEAD.AssinarArquivoComEAD(_Destino, false);

                return _Destino;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gerar arquivo MFD usando o intervalo COO
        /// </summary>
        /// <param name="cooInicial"></param>
        /// <param name="cooFinal"></param>
        /// <returns></returns>
        public string GerarArquivoMFD(string cooInicial, string cooFinal)
        {
            try
            {
                // An unparsable COO becomes 0.
                int COOinicial = 0;
                int COOfinal = 0;

                int.TryParse(cooInicial, out COOinicial);
                int.TryParse(cooFinal, out COOfinal);

                string _Destino = Path.Combine(Pastas.Local.ObterPastaMF(), "MFD_COO.txt");

                // a geração pela DLL do fabricante exige a porta livre
                if (_ECF.Ativo)
                    _ECF.Desativar();

                _ECF.PafMF_MFD_Espelho(COOinicial, COOfinal, _Destino);
                // The printer is activated again right after the mirror, before the file is
                // signed.
                _ECF.Ativar();
                string _Arquivo = _ACBrEAD.AssinarArquivoComEAD(_Destino, false);

                return _Destino;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gerar LMFC + Arquivo MF COTEPE 1704
        /// </summary>
        /// <param name="cooInicial"></param>
        /// <param name="cooFinal"></param>
        /// <returns></returns>
        public string GerarLMFCCotepe1704(string cooInicial, string cooFinal)
        {
            try
            {
                string _Destino = Path.Combine(Pastas.Local.ObterPastaMF(), "LMFC_Cotepe.txt");

                // An unparsable COO becomes 0.
                int COOinicial = 0;
                int COOfinal = 0;

                int.TryParse(cooInicial, out COOinicial);
                int.TryParse(cooFinal, out COOfinal);

                _ECF.PafMF_LMFC_Cotepe1704(COOinicial, COOfinal, _Destino);

                string _Arquivo = _ACBrEAD.AssinarArquivoComEAD(_Destino, false);

                return _Destino;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gerar LMFC + Arquivo MF COTEPE 1704 usando as data
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <returns></returns>
        public string GerarLMFCCotepe1704(DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                string _Destino = Path.Combine(Pastas.Local.ObterPastaMF(), "LMFC_Cotepe.txt");

                _ECF.PafMF_LMFC_Cotepe1704(dataInicial, dataFinal, _Destino);

                string _Arquivo = _ACBrEAD.AssinarArquivoComEAD(_Destino, false);

                return _Destino;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gerar o arquivo MF do ECF
        /// </summary>
        /// <returns></returns>
        public string GerarArquivoMF()
        {
            try
            {
                string _Pasta = Pastas.Local.ObterPastaMF();
                string _Prefixo = "MF_";
                string _Serie = _ECF.NumSerieMFD.Trim();

                DateTime _Data = DateTime.Now;
                // The time is cut to midnight, so the HHmm part of the name is always "0000". The
                // name has no extension.
                _Data = _Data.Date;

                string _Destino = Path.Combine(_Pasta, string.Concat(_Prefixo, _Serie, _Data.ToString("ddMMyyyyHHmm")));

                _ECF.ArquivoMF_DLL(_Destino);

                return _Destino;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Imprimir a identificação do PAF-ECF
        /// </summary>
        public void IdentificacaoPAFECF()
        {
            try
            {
                _ECF.PafMF_RelIdentificacaoPafECF(_ACBrAAC.IdentPAF, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Parametros de configuração
        /// </summary>
        public void ParametrosConfiguracao()
        {
            _ECF.PafMF_RelParametrosConfiguracao(_ACBrAAC.IdentPAF.Paf, 0);
        }

        /// <summary>
        /// Método responsável por gerar o arquivo do PAF-ECF com os registros
        /// salvos durante a emissão de cupons na ECF e os cadastros do PDV.
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        public string RegistrosPAFECF(DateTime dataInicial, DateTime dataFinal, List<zalviBex.Modelos.Produto> listaProdutos = null)
        {
            try
            {
                // The library keeps the records of an export that failed halfway; they are dropped first.
                _PAF.Inicializar();

                // A new server session is opened on every call.
                ISession _Conexao = AppInfo.ConexaoServidor.Factory.OpenSession();

                // Inicia o PAF-ECF
                IList<Modelos.PAF_Impressora> _Impressoras = _Conexao.QueryOver<Modelos.PAF_Impressora>().List<Modelos.PAF_Impressora>();

                if (_Impressoras == null || _Impressoras.Count == 0)
                    throw new Exception("Nenhuma configuração encontrada para o Paf.");

                // identificação do emitente
                Empresa_PAFECF();

                // PAF_A2
                PAF_A2(dataInicial, dataFinal);

                // PAF_P2
                if (listaProdutos == null || listaProdutos.Count == 0)
                    listaProdutos = _ConexaoLocal.QueryOver<Modelos.Produto>().List<Modelos.Produto>().ToList<Modelos.Produto>();
                PAF_P2(listaProdutos);

                // PAF_E2
                PAF_E2(listaProdutos);

                // PAF_ESTOQUE
                PAF_ESTOQUE();

                // PAF_D2 e PAF_D3
                PAF_D2(dataInicial, dataFinal);

                // PAF_R01, one per registered printer; the records below are written once.
                foreach (Modelos.PAF_Impressora _Impressora in _Impressoras)
                    PAF_R01(_Impressora);

                // PAF_R02 e PAF_R03
                PAF_R02(dataInicial, dataFinal);

                // PAF_R04, PAF_R05 e PAF_R07
                PAF_R04(dataInicial, dataFinal);

                // PAF_R06
                PAF_R06(dataInicial, dataFinal);

                // All printers are written to one file, which is overwritten on each call.
                string _Destino = Path.Combine(Pastas.Local.ObterPastaPAF(), "PAF_ECF.txt");

                _PAF.ExportarTXT(_Destino);
                string _Arquivo = _ACBrEAD.AssinarArquivoComEAD(_Destino, false);

                return _Destino;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void Empresa_PAFECF()
        {
            // processa as informações básicas do emitente (cnpj, inscrições, razão)
            string _EmpresaCNPJ = AppInfo.Configuracao.CNPJ_CPF.Replace(".", "").Replace("/", "").Replace("-", "");
            string _InscEstadual = AppInfo.Configuracao.IE_RG;
            string _InscMunicipal = AppInfo.Configuracao.InscricaoMunicipal;
            string _RazaoSocial = AppInfo.Configuracao.RazaoSocial;
            string _UF = AppInfo.Configuracao.UF;

            _PAF.RegisterCompany(_EmpresaCNPJ, _InscEstadual, _InscMunicipal, _RazaoSocial, _UF);
        }

        /// <summary>
        /// Totaliza as vendas finalizadas por dia e meio de pagamento.
        /// </summary>
        private void PAF_A2(DateTime dataInicial, DateTime dataFinal)
        {
            NHibernate.Criterion.ProjectionList _Projecoes = NHibernate.Criterion.Projections.ProjectionList();
            _Projecoes.Add(NHibernate.Criterion.Projections.Sum("pag.ValorPago"));
            _Projecoes.Add(NHibernate.Criterion.Projections.GroupProperty("fp.Descricao"));
            _Projecoes.Add(NHibernate.Criterion.Projections.GroupProperty("Data"));
            // Max over the constants "1"/"0" yields "1" when at least one payment in the group
            // (form description plus sale date) went through TEF, that is, its title has a TEF
            // manager. Only that exact "1" is sent as true below.
            _Projecoes.Add(NHibernate.Criterion.Projections.Max(NHibernate.Criterion.Projections.Conditional(
                Restrictions.Not(Property.ForName("fp.GerenciadorTEF").Eq(ACBrFramework.TEFD.TefTipo.gpNenhum)),
                NHibernate.Criterion.Projections.Constant("1"),
                NHibernate.Criterion.Projections.Constant("0"))));

            // Pesquisa as vendas pelo registro e data.
            System.Collections.IList _Totais = _ConexaoLocal.CreateCriteria<Modelos.Venda>()
                .CreateAlias("Pagamentos", "pag")
                .CreateAlias("pag.Titulo", "fp")
                .SetProjection(_Projecoes)
                .Add(NHibernate.Criterion.Expression.Eq("Status", Enums.StatusVendaEnum.Finalizada))
                .Add(NHibernate.Criterion.Restrictions.Between("Data", dataInicial, dataFinal))
                .List();

            foreach (object item in _Totais)
            {
                if (item is object[])
                {
                    object[] _Linha = item as object[];
                    decimal _ValorPago = Convert.ToDecimal(Convert.ToString(_Linha[0]));
                    string _MeioPagamento = Convert.ToString(_Linha[1]);
                    DateTime _Data = Convert.ToDateTime(Convert.ToString(_Linha[2]));
                    int _TEF = Convert.ToInt32(Convert.ToString(_Linha[3]));

                    _PAF.RegisterPayment("1", _MeioPagamento, _Data.ToShortDateString(), _TEF == 1, _ValorPago);
                }
            }
        }

        private void PAF_R01(Modelos.PAF_Impressora impressora)
        {
            ISession _Conexao = AppInfo.ConexaoServidor.Factory.OpenSession();

            // Only the first R01 row is used. Without one the whole export fails.
            Modelos.PAF_R01 _R01 = _Conexao.QueryOver<Modelos.PAF_R01>().Take(1).SingleOrDefault();

            if (_R01 == null)
                throw new Exception("Nenhum registro R01 encontrado para o Paf.");

            string _EmpresaCNPJ = AppInfo.Configuracao.CNPJ_CPF.Replace(".", "").Replace("/", "").Replace("-", "");
            string _CnpjSH = _R01.CNPJ_SH.Replace(".", "").Replace("/", "").Replace("-", "");

            // The date and time sent here are the current PC clock, not the printer's.
            _PAF.RegisterPafEcf(impressora.Serie, "", "ECF-PDV", impressora.Marca, impressora.Modelo, "",
                DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), "1",
                _EmpresaCNPJ, AppInfo.Configuracao.IE_RG, _CnpjSH,
                _R01.IE_SH, _R01.IM_SH, _R01.Denominacao_SH, _R01.NomePAFECF, _R01.VersaoPAFECF, _R01.MD5PAFECF,
                _R01.DataInicial.ToShortDateString(), _R01.DataFinal.ToShortDateString(), _R01.VersaoER.Replace(".", ""), false);
        }

        private void PAF_ESTOQUE()
        {
            // seleciona o último estoque registrado
            Modelos.Estoque _Estoque = _ConexaoLocal
                    .CreateCriteria<Modelos.Estoque>()
                    .AddOrder(Order.Desc("Id"))
                    .SetMaxResults(1).UniqueResult<Modelos.Estoque>();

            if (_Estoque != null)
            {
                // pesquisa a impressora referente ao estoque (pelo número de série do ECF)
                Modelos.PAF_Impressora _PafImpressora = _ConexaoServidor.CreateCriteria<Modelos.PAF_Impressora>()
                    .Add(Restrictions.Eq("Serie", _Estoque.NumeroSerie)).SetMaxResults(1).UniqueResult<Modelos.PAF_Impressora>();

                if (_PafImpressora != null)
                    _PAF.RegisterEcfIdentification(_PafImpressora.Marca, _PafImpressora.Modelo, _PafImpressora.Serie, "N", _Estoque.DataAtualizacao, _Estoque.HoraAtualizacao, "ECF-IF", false);
            }
        }

        private void PAF_P2(IList<zalviBex.Modelos.Produto> listaProdutos)
        {
            foreach (zalviBex.Modelos.Produto _Produto in listaProdutos)
            {
                // The else belongs to the inner if, not the outer one. When the ECF rate parses as
                // a number the situation is "Tributado" with that rate; when it does not parse,
                // its own code (F, I, N...) is used; when it is null the situation stays empty.
                string _Unidade = (_Produto.Unidade != null ? _Produto.Unidade.Sigla : "UN");
                string _Descricao = "";
                decimal _AliquotaICMS = default(decimal);

                if (_Produto.Tributo?.AliquotaECF != null)
                    if (Decimal.TryParse(_Produto.Tributo.AliquotaECF.ToString(), out _AliquotaICMS) == true)
                        _Descricao = "Tributado";
                    else
                        _Descricao = _Produto.Tributo.AliquotaECF.ToString();

                _PAF.RegisterProduct(_Produto.Id.ToString(), _Produto.Descricao, "A", "T", _Descricao, _Unidade, _Produto.ValorVenda, _AliquotaICMS, false);
            }
        }

        private void PAF_E2(IList<zalviBex.Modelos.Produto> listaProdutos)
        {
            foreach (zalviBex.Modelos.Produto _Produto in listaProdutos)
            {
                string _Unidade = (_Produto.Unidade != null ? _Produto.Unidade.Sigla : "UN");

                // The stock quantity is always sent as zero.
                _PAF.RegisterStockItem(_Produto.Id.ToString(), _Produto.Descricao, _Unidade, decimal.Zero, false);
            }
        }

        /// <summary>
        /// Envia ao PAF as reduções Z (R02) e seus totalizadores parciais (R03) do período.
        /// </summary>
        private void PAF_R02(DateTime dataInicial, DateTime dataFinal)
        {
            IList<Modelos.PAF_R02> _Reducoes = _ConexaoLocal.CreateCriteria<Modelos.PAF_R02>()
                .Add(Restrictions.Between("DataMovimento", dataInicial, dataFinal))
                .List<Modelos.PAF_R02>();

            foreach (Modelos.PAF_R02 _R02 in _Reducoes)
            {
                _PAF.RegisterDailyTotals(_R02.COO, _R02.CRO, _R02.CRZ, _R02.DataEmissao, _R02.DataMovimento, _R02.HoraEmissao.ToString(), "0", "N", _R02.VendaBruta, false);

                // The partial totals are read per reduction through their R02 reference.
                IList<Modelos.PAF_R03> _Totalizadores = _ConexaoLocal.QueryOver<Modelos.PAF_R03>()
                    .Where(m => m.R02 == _R02)
                    .List<Modelos.PAF_R03>();

                foreach (Modelos.PAF_R03 _R03 in _Totalizadores)
                    _PAF.RegisterPartialTotal(_R03.TotalizadorParcial, _R03.ValorAcumulado, false);
            }
        }

        /// <summary>
        /// Envia ao PAF os cupons (R04), seus itens (R05) e pagamentos (R07) do período.
        /// </summary>
        private void PAF_R04(DateTime dataInicial, DateTime dataFinal)
        {
            // Only Finalizada and Cancelada sales inside the inclusive date range are exported.
            IList<Modelos.Venda> _Vendas = _ConexaoLocal.CreateCriteria<Modelos.Venda>()
                .Add(Restrictions.Between("Data", dataInicial, dataFinal))
                .Add(Restrictions.Or(
                    Restrictions.Eq("Status", Enums.StatusVendaEnum.Finalizada),
                    Restrictions.Eq("Status", Enums.StatusVendaEnum.Cancelada)))
                .List<Modelos.Venda>();

            foreach (Modelos.Venda _VendaPAF in _Vendas)
            {
                // A cancelled sale is sent as "S" with its full total as the cancelled value. Any
                // other sale is sent as "N" with zero.
                string _Cancelado = _VendaPAF.Status == Enums.StatusVendaEnum.Cancelada ? "S" : "N";
                decimal _ValorCancelado = _VendaPAF.Status != Enums.StatusVendaEnum.Cancelada ? decimal.Zero : _VendaPAF.ValorLiquido;

                // The sale keeps no CCF, so the coupon counter goes as 0.
                _PAF.RegisterCancellation(_Cancelado, "", _VendaPAF.Data, "", "", "V", "V", Convert.ToInt32(_VendaPAF.COO), 0, 0,
                    _VendaPAF.ValorAcrescimo, _VendaPAF.ValorDesconto, _VendaPAF.ValorBruto, _ValorCancelado, _VendaPAF.ValorLiquido, false);

                foreach (Modelos.VendaItem _Item in _VendaPAF.Items)
                {
                    string _ItemCancelado = _Item.Cancelado ? "S" : "N";
                    int _Codigo = _Item.Produto.Id;

                    _PAF.RegisterSaleItem(_Codigo.ToString(), "", _Item.Descricao, "A", _ItemCancelado, "T", (_Item.Produto.Unidade != null ? _Item.Produto.Unidade.Sigla : "UN"), 0,
                        _Item.Sequencia, 3, 2, decimal.Zero, _Item.ValorDesconto, decimal.Zero, _Item.Quantidade,
                        decimal.Zero, decimal.Zero, _Item.ValorTotal, _Item.ValorUnitario, false);
                }

                foreach (Modelos.VendaPag _Pagamento in _VendaPAF.Pagamentos)
                    _PAF.RegisterPaymentTotal("N", _Pagamento.Titulo.Descricao, 0, 0, decimal.Zero, _Pagamento.ValorPago, false);
            }
        }

        /// <summary>
        /// Envia ao PAF os demais documentos emitidos (R06) no período.
        /// </summary>
        public void PAF_R06(DateTime dataInicial, DateTime dataFinal)
        {
            IList<Modelos.PAF_R06> _Documentos = _ConexaoLocal.CreateCriteria<Modelos.PAF_R06>()
                .Add(Restrictions.Between("DataEmissao", dataInicial, dataFinal))
                .List<Modelos.PAF_R06>();

            foreach (Modelos.PAF_R06 _R06 in _Documentos)
            {
                int _COO = 0;
                int _GNF = 0;
                int _GRG = 0;
                int _CDC = 0;

                // Counters that do not parse are sent as 0.
                int.TryParse(_R06.COO, out _COO);
                int.TryParse(_R06.GNF, out _GNF);
                int.TryParse(_R06.GRG, out _GRG);
                int.TryParse(_R06.CDC, out _CDC);

                _PAF.RegisterEcfUsage(_R06.Denominacao, _R06.DataEmissao, _CDC, _COO, _GNF, _GRG, 0, false);
            }
        }

        /// <summary>
        /// Envia ao PAF os orçamentos (D2) e seus itens (D3) do período.
        /// </summary>
        private void PAF_D2(DateTime dataInicial, DateTime dataFinal)
        {
            ISession _Conexao = AppInfo.ConexaoServidor.Factory.OpenSession();

            if (_Conexao == null)
                throw new Exception("Nenhuma conexão com o servidor encontrada.");

            // Only finalized budgets of type "1" (DAV) are exported, and COO and serial go out
            // empty.
            IList<Modelos.Orcamento> _Orcamentos = _Conexao.CreateCriteria<Modelos.Orcamento>()
                .Add(Restrictions.Between("DataEmissao", dataInicial, dataFinal))
                .Add(Restrictions.Eq("TipoOrcamento", "1"))
                .Add(Restrictions.Eq("Status", Enums.StatusOrcamentoEnum.Finalizado))
                .List<Modelos.Orcamento>();

            foreach (Modelos.Orcamento _Orcamento in _Orcamentos)
            {
                string _COO = "";
                string _NumeroSerie = "";

                _PAF.RegisterSalesDocument(_NumeroSerie, "", "ECF-IF", "", "", _COO, _Orcamento.Numero, _Orcamento.DataEmissao.ToShortDateString(),
                    "ORCAMENTO", _COO, "1", _Orcamento.NomeCliente, _Orcamento.CNPJ_CPF, false, _Orcamento.ValorLiquido);

                foreach (Modelos.OrcamentoItem _Item in _Orcamento.Items)
                {
                    int _Ordem = _Item.Sequencia;
                    int _Codigo = _Item.Produto.Id;

                    _PAF.RegisterSalesItem(_Orcamento.DataEmissao.ToShortDateString(), _Ordem.ToString(), _Codigo.ToString(), _Item.Descricao,
                        (_Item.Produto.Unidade != null ? _Item.Produto.Unidade.Sigla : "UN"), "T", "N", _Item.Quantidade, _Item.ValorUnitario, _Item.ValorDesconto,
                        _Item.ValorAcrescimo, _Item.ValorLiquido, decimal.Zero, false);
                }
            }
        }

        /// <summary>
        /// Registra no banco local os dados da Redução Z (R02) e os totalizadores parciais (R03).
        /// </summary>
        private void GerarPAF_R02()
        {
            // When the printer does not answer, nothing is recorded here and ReducaoZ still goes
            // on to issue the reduction.
            if (_ECF.EmLinha(1))
            {
                // carrega os dados da redução Z no ECF
                string _DadosReducaoZ = _ECF.DadosReducaoZ;

                int _CRZ = 0;
                int _COO = 0;
                int _CRO = 0;

                int.TryParse(_ECF.NumCOO, out _COO);
                int.TryParse(_ECF.NumCRZ, out _CRZ);
                int.TryParse(_ECF.NumCRO, out _CRO);

                // ReducaoZ calls this before _ECF.ReducaoZ, so the counters are read before the
                // reduction is issued. Each one is stored one above the value read: NumCRZ "41" is
                // saved as "42". An unparsable counter becomes 0 and is saved as 1.
                _CRZ += 1;
                _COO += 1;
                _CRO += 1;

                Modelos.PAF_R02 _R02 = new Modelos.PAF_R02();
                _R02.CRZ = _CRZ.ToString();
                _R02.COO = _COO.ToString();
                _R02.CRO = _CRO.ToString();

                _R02.DataMovimento = _ECF.DadosReducaoZClass.DataDoMovimento.Date;
                _R02.DataEmissao = _ECF.DadosReducaoZClass.DataDaImpressora.Date;
                _R02.HoraEmissao = _ECF.DadosReducaoZClass.DataDaImpressora.TimeOfDay;

                _R02.VendaBruta = _ECF.DadosReducaoZClass.ValorVendaBruta;
                _R02.GrandeTotal = _ECF.DadosReducaoZClass.ValorGrandeTotal;
                _R02.VendaLiquida = _ECF.DadosReducaoZClass.VendaLiquida;

                _R02.SerieECF = _ECF.NumSerie;

                // The R02 is saved before its R03 rows, which reference it. One flush at the end
                // writes them all.
                _ConexaoLocal.Save(_R02);

                // totalizadores por alíquota
                foreach (ACBrFramework.ECF.Aliquota _Aliquota in _ECF.DadosReducaoZClass.ICMS)
                    GravarPAF_R03(_R02, AliquotaCodigo(_Aliquota), _Aliquota.Total);

                foreach (ACBrFramework.ECF.Aliquota _Aliquota in _ECF.DadosReducaoZClass.ISSQN)
                    GravarPAF_R03(_R02, AliquotaCodigo(_Aliquota), _Aliquota.Total);

                // totalizadores não tributados, descontos, acréscimos e cancelamentos
                GravarPAF_R03(_R02, "F1", _ECF.DadosReducaoZClass.SubstituicaoTributariaICMS);
                GravarPAF_R03(_R02, "I1", _ECF.DadosReducaoZClass.IsentoICMS);
                GravarPAF_R03(_R02, "N1", _ECF.DadosReducaoZClass.NaoTributadoICMS);
                GravarPAF_R03(_R02, "FS1", _ECF.DadosReducaoZClass.SubstituicaoTributariaISSQN);
                GravarPAF_R03(_R02, "IS1", _ECF.DadosReducaoZClass.IsentoISSQN);
                GravarPAF_R03(_R02, "NS1", _ECF.DadosReducaoZClass.NaoTributadoISSQN);
                GravarPAF_R03(_R02, "OPNF", _ECF.DadosReducaoZClass.TotalOperacaoNaoFiscal);
                GravarPAF_R03(_R02, "DT", _ECF.DadosReducaoZClass.DescontoICMS);
                GravarPAF_R03(_R02, "DS", _ECF.DadosReducaoZClass.DescontoISSQN);
                GravarPAF_R03(_R02, "AT", _ECF.DadosReducaoZClass.AcrescimoICMS);
                GravarPAF_R03(_R02, "AS", _ECF.DadosReducaoZClass.AcrescimoISSQN);
                GravarPAF_R03(_R02, "Can-T", _ECF.DadosReducaoZClass.CancelamentoICMS);
                GravarPAF_R03(_R02, "Can-S", _ECF.DadosReducaoZClass.CancelamentoISSQN);

                _ConexaoLocal.Flush();
            }
        }

        private void GravarPAF_R03(Modelos.PAF_R02 r02, string totalizador, decimal valor)
        {
            Modelos.PAF_R03 _R03 = new Modelos.PAF_R03();
            _R03.R02 = r02;
            _R03.TotalizadorParcial = totalizador;
            _R03.ValorAcumulado = valor;
            // Each R03 copies the reduction's CRZ, in addition to keeping the reference to it.
            _R03.CRZ = r02.CRZ;

            _ConexaoLocal.Save(_R03);
        }

        /// <summary>
        /// Registra no banco local o documento emitido pelo ECF (R06).
        /// </summary>
        /// <param name="documento"></param>
        private void GerarPAF_R06(R06DocumentoEnum documento)
        {
            Modelos.PAF_R06 _R06 = new Modelos.PAF_R06();
            // Serial, COO, GNF, GRG and CDC are taken from the printer when the event fires. The
            // flush below persists each record at once, without waiting for a later flush.
            _R06.SerieECF = ECF.NumSerie;
            _R06.COO = ECF.NumCOO;
            _R06.GNF = _ECF.NumGNF;

            _R06.DataEmissao = ECF.DataHora.Date;
            _R06.HoraEmissao = ECF.DataHora.TimeOfDay;

            _R06.Denominacao = documento.ToString();
            _R06.GRG = ECF.NumGRG;
            _R06.CDC = ECF.NumCDC;

            _ConexaoLocal.Save(_R06);
            _ConexaoLocal.Flush();
        }

        /// <summary>
        /// Indica se o ECF está aguardando a Redução Z (o mesmo que ImpressoraRequerZ)
        /// </summary>
        public bool ReducaoZPendente
        {
            get
            {
                return ImpressoraRequerZ();
            }
        }

        /// <summary>
        /// Verifica se o ECF está aguardando a Redução Z
        /// </summary>
        /// <returns></returns>
        public bool ImpressoraRequerZ()
        {
            if (_ECF == null)
                return false;

            // EmLinha is tested first, so Estado is read only when the printer answers. With no
            // printer this is false.
            return _ECF.EmLinha(1) && _ECF.Estado == EstadoECF.RequerZ;
        }

        /// <summary>
        /// Monta o código do totalizador parcial da alíquota
        /// </summary>
        /// <param name="aliquota"></param>
        /// <returns></returns>
        private string AliquotaCodigo(ACBrFramework.ECF.Aliquota aliquota)
        {
            // Builds Indice, then Tipo, then the rate times 100 in four digits, padded on the left
            // with '0' to at least 7 characters. For example, Indice "01", Tipo T and 18.00 give
            // "01" + "T" + "1800" = "01T1800", and Indice "1" gives "1T1800", padded to "01T1800".
            // PadLeft never shortens a longer result.
            return string.Format("{1}{0}{2:0000}", aliquota.Tipo, aliquota.Indice, aliquota.Aliquota * 100).PadLeft(7, '0');
        }
    }
}
