/*
 * Issues an NFC-e (model 65 consumer invoice) for a point-of-sale sale through the SuperNF engine.
 * IniciarVenda binds the sale, the optional customer and a fresh note. VenderItem checks and
 * collects items. FinalizarVenda fills the issuer, identification, recipient, payments, lines and
 * totals, then transmits the note, or falls back to contingency emission when that fails. It then
 * writes the result onto the sale, saves it, prints and opens the drawer. The fields _venda,
 * _correntista, _nota and _itensVenda are shared across these calls, so IniciarVenda must run
 * before the other two.
 */
namespace zalviBex.Emissor
{
    using log4net;

    using SuperNF;
    using SuperNF.Classes;
    using SuperNF.Interfaces;

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;

    using zalviBex.Modelos;
    using zalviBex.Enums;
    using KBase.Utils;

    using DevExpress.XtraEditors;

    using Stimulsoft.Report;

    using NHibernate;
    using NHibernate.Criterion;

    using KBase.Validation;

    public partial class EmissorNFCe : IEmissor
    {
        /// <summary>
        /// Holds the note object from Programa.ObterNota(), set by IniciarVenda; it stays null
        /// until then, and FinalizarVenda dereferences it throughout.
        /// </summary>
        private NFe _nota = null;
        private Correntista _correntista = null;
        /// <summary>
        /// Items accepted by VenderItem for the current sale. Only these become note lines, while
        /// the note totals are read from _venda itself.
        /// </summary>
        private List<VendaItem> _itensVenda = new List<VendaItem>();
        private Venda _venda = null;
        private ISession _session = AppInfo.ConexaoLocal.Factory.OpenSession();

        #region Propriedades

        /// <summary>
        /// Change on a card payment is not offered by this emitter, which matches the zero maximum
        /// below.
        /// </summary>
        public bool PermitirTrocoCartao
        {
            get
            {
                return false;
            }
        }

        public decimal ValorMaximoTrocoCartao
        {
            get
            {
                return 0m;
            }
        }

        #endregion

        /// <summary>
        /// Resets the per-sale state, so items left from a previous sale are dropped. A new note is
        /// taken from Programa for every sale, and the method always reports success.
        /// </summary>
        public bool IniciarVenda(Venda venda, Correntista cliente = null)
        {
            _venda = venda;
            _correntista = cliente;
            _nota = Programa.ObterNota();
            _itensVenda.Clear();

            return true;
        }

        /// <summary>
        /// Checks run in order (reference code, tax, barcode), and the first failure shows its
        /// message and returns false without adding the item. A tax record is required because
        /// MontarImposto and the ISS filter in FinalizarVenda both read Produto.Tributo.
        /// </summary>
        public bool VenderItem(VendaItem item)
        {
            if (LValidationUtils.IsNullOrEmpty(item.Produto.CodigoReferencia))
            {
                DialogResult _dr = XtraMessageBox.Show("Preencha o código do produto", "Venda", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else if (item.Produto.Tributo == null)
            {
                DialogResult _dr = XtraMessageBox.Show("Não foi possível localizar este produto\nCorrija e leia novamente ou faça o cadastro do produto", "Venda",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // A barcode of any length passes here, but MontarProduto sends cEAN only for codes of
            // 8 or more characters, so "1234" is accepted and sent as an empty cEAN.
            if (LValidationUtils.IsNullOrEmpty(item.Produto.CodigoBarra))
            {
                DialogResult _dr = XtraMessageBox.Show("Verifique o código do Produto de Barras", "Venda",
                                                             MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            _itensVenda.Add(item);
            return true;
        }

        public bool Subtotalizar(decimal desconto = 0, decimal acrescimo = 0)
        {
            return true;
        }

        public bool EfetuarPagamento(decimal valorPagamento, string codigoFormaPagamento = "")
        {
            return true;
        }

        private decimal arredondarTroco(VendaItem vendaItem)
        {
            decimal troco = _venda.Troco;
            IList<VendaItem> itensVenda = _venda.Items;
            decimal trocoCentavos = troco - itensVenda.Sum(vi => vi.ValorLiquido);
            decimal valorEntrada = _venda.ValorPago;
            decimal coeficienteArredondamentoTroco = (vendaItem.ValorARatear * 100m) / trocoCentavos;
            return LMathUtils.Arredondar((valorEntrada * coeficienteArredondamentoTroco) / 100m, 2, true);
        }

        /// <summary>
        /// Builds and sends the note, then records the outcome on the sale. It returns true whether
        /// the note was authorised or issued in contingency. It relies on IniciarVenda having set
        /// _venda and _nota.
        /// </summary>
        public bool FinalizarVenda(string numeroDAV = "", string numeroPV = "")
        {
            frmFechamentoVenda.Instancia.AtualizarTelaAvisoAguarde("AGUARDE ATÉ A FINALIZAÇÃO DA NFC-e");

            // This session serves only the query that finds the next note number below.
            ISession session = AppInfo.ConexaoLocal.Factory.OpenSession();
            Configuracao _config = AppInfo.Configuracao;

            this._nota.Emit.CNPJCPF = LFormatUtils.OnlyNumbers(LConvertUtils.ToString(_config.CNPJ_CPF));
            this._nota.Emit.xNome = _config.RazaoSocial;
            this._nota.Emit.xFant = _config.NomeFantasia;

            SuperNF.Interfaces.INFeEmitEnd endereco = this._nota.Emit.End;
            endereco.xLgr = LConvertUtils.ToString(_config.Logradouro);
            endereco.nro = LConvertUtils.ToString(_config.Numero);
            endereco.xBairro = LConvertUtils.ToString(_config.Bairro);
            // The phone is sent as digits only, or as an empty string when none is configured.
            endereco.fone = !LValidationUtils.IsNullOrEmpty(_config.Telefone) ? LFormatUtils.OnlyNumbers(_config.Telefone) : "";

            // Without a configured city, the municipality code falls back to 9999999, and cMunFG
            // below uses the same fallback.
            int codigoCidade = -1;
            if (_config.Cidade == null)
                codigoCidade = 9999999;
            else
                codigoCidade = LConvertUtils.ToInt32(_config.Cidade.CodigoIbge);
            endereco.cMun = codigoCidade;

            endereco.xMun = _config.Cidade != null ? _config.Cidade.Nome : "";
            endereco.cPais = "1058";
            endereco.xPais = "BRASIL";
            endereco.UF = LConvertUtils.ToString(_config.UF);
            endereco.CEP = LConvertUtils.ToString(_config.CEP);

            this._nota.Emit.IE = LConvertUtils.ToString(_config.IE_RG);
            // A non-empty CNAE must have at least 7 characters, since only the first 7 are sent.
            this._nota.Emit.CNAE = !LValidationUtils.IsNullOrEmpty(_config.CNAE) ? _config.CNAE.Substring(0, 7) : "";

            this._nota.Ide.cMunFG = _config.Cidade != null ? LConvertUtils.ToInt32(_config.Cidade.CodigoIbge) : 9999999;
            this._nota.Ide.cUF = Programa.ObterCodigoUF(LConvertUtils.ToString(_config.UF));
            this._nota.Ide.indPag = 0;
            // These identification values are fixed for an in-person sale to a final consumer:
            // model 65, an outgoing note (tpNF 1), NFC-e printing (tpImp 4) and normal emission
            // (tpEmis 1). Contingency later changes tpEmis to 9.
            this._nota.Ide.modelo = 65;
            this._nota.Ide.tpNF = 1;
            this._nota.Ide.idDest = 1;
            this._nota.Ide.tpImp = 4;
            this._nota.Ide.dhCont = "";
            this._nota.Ide.xJust = "";
            this._nota.Ide.natOp = "VENDA";
            this._nota.Ide.finNFe = 1;
            this._nota.Ide.indFinal = 1;
            this._nota.Ide.indPres = 1;
            this._nota.Ide.tpEmis = 1;
            this._nota.Ide.procEmi = 0;
            this._nota.Ide.cDV = 0;

            this._nota.Transp.modFrete = 9; // 9: sem frete (sem transporte)

            this._nota.InfAdic.infCpl = !LValidationUtils.IsNullOrEmpty(_config.MensagemCupom) ? _config.MensagemCupom : "";

            SuperNF.Interfaces.INFeIde _ide = this._nota.Ide;
            // Both timestamps come from DateTime.ToString(), so their text follows the current
            // culture.
            _ide.dhEmi = DateTime.Now.ToString();
            this._nota.Ide.dhSaiEnt = DateTime.Now.ToString();

            // A certificate is loaded only when its setting is filled; otherwise the note keeps
            // whatever certificate ObterNota supplied.
            if (!LValidationUtils.IsNullOrEmpty(_config.NFE_CertificadoDigital))
            {
                this._nota.Certificado = Programa.ObterCertificado(_config.NFE_CertificadoDigital);
            }
            // The UF whose web service receives the note; without one the note goes to contingency.
            this._nota.UFWebServices = _config.NFE_WebServices;

            // The CSC token id and code are set only in production. The same setting picks tpAmb 1
            // (production) or 2 (homologation) just below.
            if (AppInfo.Configuracao.AmbienteNFCe == AmbienteNFCeEnum.Producao)
            {
                this._nota.NumeroToken = AppInfo.Configuracao.NFE_IdCSC;
                this._nota.CodigoToken = AppInfo.Configuracao.NFE_CSC;
            }

            this._nota.Ide.tpAmb = AppInfo.Configuracao.AmbienteNFCe == AmbienteNFCeEnum.Producao ? 1 : 2;
            this._nota.Ide.serie = LConvertUtils.ToInt32(AppInfo.Configuracao.SerieNFCe);

            // The next number is the highest NumeroNFCe among sales whose SerieNFCe equals
            // the NFC-e series, with 0 when there are none. With a maximum of 41 the note gets 42.
            // With no sales and NumeroInicialNFCe "120", it gets 120 as is, not 121. With no sales
            // and no configured value, it gets 1.
            NHibernate.ICriteria _icCount = session.CreateCriteria<Venda>().Add(Restrictions.Eq("SerieNFCe", this._nota.Ide.serie));
            int count = _icCount.SetProjection(
                    new IProjection[] {
                        Projections.ProjectionList().Add(Projections.SqlFunction("coalesce", NHibernate.NHibernateUtil.Int32,
                            Projections.Max("NumeroNFCe"), Projections.Constant(0)))
                    }).FutureValue<int>().Value;
            if (count == 0 && !LValidationUtils.IsNullOrEmpty(AppInfo.Configuracao.NumeroInicialNFCe))
                count = LConvertUtils.ToInt32(AppInfo.Configuracao.NumeroInicialNFCe);
            else
                count = count + 1;
            this._nota.Ide.nNF = count;

            this._nota.Ide.cNF = Programa.GerarCodigoNumerico();

            // A recipient is written when there is either a registered customer or consumer data
            // typed at the cash screen. Each field prefers the customer's value through ??. For
            // example, a customer with a null CPF_CNPJ but consumer data with a CPF sends that
            // CPF. With only consumer data, an empty Correntista stands in, so every ?? falls
            // through to the consumer.
            DadosConsumidorFinal _cliente = frmCaixa.Instancia.DadosConsumidorFinal;
            Cidade _cidade;
            if (_correntista != null || _cliente != null)
            {
                if (_correntista == null) _correntista = new Correntista();

                this._nota.ConsumidorFinal = false;
                this._nota.Dest.CNPJCPF = _correntista.CPF_CNPJ ?? _cliente?.CPF;
                this._nota.Dest.xNome = _correntista.RazaoSocial ?? _cliente?.Nome;
                this._nota.Dest.End.xLgr = _correntista.Logradouro ?? _cliente?.Endereco;
                this._nota.Dest.End.nro = _correntista.Numero ?? _cliente?.Numero;
                this._nota.Dest.End.xBairro = _correntista.Bairro ?? _cliente?.Bairro;
                this._nota.Dest.End.xCpl = "";
                _cidade = _correntista.Cidade != null ? _correntista.Cidade : _cliente?.Cidade;
                this._nota.Dest.End.cMun = _cidade != null ? LConvertUtils.ToInt32(_cidade.CodigoIbge) : 9999999;
                this._nota.Dest.End.xMun = _cidade != null ? _cidade.Nome : "";
                // The CEP comes only from the customer record, so a recipient taken from consumer
                // data alone has no CEP.
                this._nota.Dest.End.CEP = _correntista.CEP;
                this._nota.Dest.End.cPais = 1058;
                this._nota.Dest.End.xPais = "BRASIL";
                this._nota.Dest.IE = "";
                // Indicator 9 marks the recipient as not an ICMS contributor, which fits the empty
                // IE above.
                this._nota.Dest.indIEDest = "9";
            }
            else
            {
                this._nota.ConsumidorFinal = true;
            }

            this._nota.LimparDados();
            // Payments are added from the sale's own payment list, after the header and recipient
            // are set and after LimparDados.
            MontarPagamentos();

            // Only goods become note lines: an item whose tax has an ISS rate (a service, taxed by
            // ISSQN) is left out, though the totals below still come from the whole sale.
            foreach (VendaItem it in _itensVenda.Where(k => (k.Produto.Tributo.AliquotaISS > 0) == false))
            {
                // Each note line combines the product group, the tax group and the item's
                // approximate tax total. The boolean from AdcDet is kept in a local.
                SuperNF.Classes.NFeDet det = new SuperNF.Classes.NFeDet();
                det.Prod = MontarProduto(it);
                det.Imp = MontarImposto(it);
                det.vTotTrib = Convert.ToDouble(it.ValorTributos);
                bool inseriu = this._nota.AdcDet(det);
            }

            //Inserindo Totalizadores
            this._nota.Total.ICMS.vProd = Convert.ToDouble(_venda.ValorBruto);
            this._nota.Total.ICMS.vFrete = 0; // the sale carries no freight
            this._nota.Total.ICMS.vSeg = 0; // nor insurance
            this._nota.Total.ICMS.vDesc = Convert.ToDouble(_venda.Items.Sum(o => o.ValorDesconto));
            this._nota.Total.ICMS.vNF = Convert.ToDouble(_venda.ValorLiquido);
            this._nota.Total.ICMS.vOutro = Convert.ToDouble(_venda.Items.Sum(o => o.ValorAcrescimo));
            this._nota.Total.ICMS.vTotTrib = Convert.ToDouble(_venda.ValorTributos);
            this._nota.Total.ICMS.vICMS = Convert.ToDouble(_venda.ValorICMS);

            // Authorised means sent and answered with status 100; a rejection is handled as a failure.
            bool transmitida = this._nota.Enviar() && this._nota.Retorno.Status == 100;
            // Stays empty on authorisation; on failure it takes the service's message, which later
            // goes to RetornoWS and to the contingency log.
            string xJust = "";
            if (!transmitida)
            {
                // On a duplicity rejection the rejected number and key are recorded on the sale
                // before nNF is advanced. The contingency note below then carries the advanced
                // number.
                if (this._nota.Retorno.Mensagem.IndexOf("Duplicidade") > -1)
                {
                    this._venda.NumeroNFCeAnterior = this._nota.Ide.nNF;
                    this._venda.ChaveAcessoAnterior = this._nota.Retorno.ChaveAcesso;
                    this._nota.Ide.nNF = this._nota.Ide.nNF + 1;
                }
                xJust = this._nota.Retorno.Mensagem;
                frmFechamentoVenda.Instancia.AtualizarTelaAvisoAguarde("EMITINDO NFC-e EM CONTINGÊNCIA, AGUARDE...");

                // Switches to offline contingency (tpEmis 9) with a timestamp and a fixed
                // justification. The note is generated locally with Gerar, and its consumer URL is
                // taken for printing.
                this._nota.Ide.tpEmis = 9;
                this._nota.Ide.dhCont = DateTime.Now.ToString();
                this._nota.Ide.xJust = "FALHA DE COMUNICACAO COM A SEFAZ";
                bool assinada = this._nota.Gerar();
                this._nota.URLNFCE = this._nota.GetURL();
            }

            // The access key is taken from Retorno in both outcomes, including after contingency
            // generation.
            _venda.ChaveAcesso = _nota.Retorno.ChaveAcesso;
            // A protocol exists only for a transmitted note. In contingency the rejection text
            // goes to RetornoWS, which stays empty on success.
            _venda.Protocolo = transmitida ? _nota.Retorno.Recibo : "";
            _venda.cStat = _nota.Retorno.Status;
            // The stored XML is whatever RetornarXML returns after sending or contingency
            // generation.
            _venda.XML = _nota.RetornarXML();
            _venda.RetornoWS = xJust;
            _venda.SerieNFCe = _nota.Ide.serie;
            // In the duplicity case this is the advanced number, while the rejected one stays in
            // NumeroNFCeAnterior.
            _venda.NumeroNFCe = _nota.Ide.nNF;
            _venda.ModeloDocumento = _nota.Ide.modelo;
            _venda.ModoTrabalhoFiscal = ModoTrabalhoFiscalEnum.NFCE;

            // The observation is normally the sale date without accents. infCpl is used only when
            // that string comes out empty.
            string observacao = string.Format(CultureInfo.InvariantCulture, "{0}", LConvertUtils.ToString(_venda.Data, "dd/MM/yyyy"));
            if (LValidationUtils.IsNotNullOrEmpty(observacao))
                _venda.ObservacaoVenda = LFormatUtils.RemoverAcentos(observacao);
            else
                _venda.ObservacaoVenda = _nota.InfAdic.infCpl;

            frmCaixa.Instancia.IndicadorNFCEAtiva(true);

            // The DANFCe report reads the sale from the database, so it is saved with its note first.
            frmCaixa.Instancia.SalvarVenda();

            // The receipt is printed by report on a spool printer, with preview when the settings ask
            // for it, or directly on an ESC/POS printer. Any other printer type prints nothing.
            if (AppInfo.Configuracao.TipoImpressora == TipoImpressoraEnum.Spool && !AppInfo.Configuracao.VisualizarAntesImpressao)
            {
                Programa.ImprimirDANFCe(_venda, _nota.URLNFCE, false, "nfce_termica.mrt");
            }
            else if (AppInfo.Configuracao.TipoImpressora == TipoImpressoraEnum.Spool && AppInfo.Configuracao.VisualizarAntesImpressao)
            {
                Programa.ImprimirDANFCe(_venda, _nota.URLNFCE, true, "nfce_termica.mrt");
            }
            else if (AppInfo.Configuracao.TipoImpressora == TipoImpressoraEnum.EscPos)
            {
                // ESC/POS printing uses the configured printer model, port and speed, and the
                // result is kept in a local.
                bool impresso = _nota.ImprimirNFeESCPOS(AppInfo.Configuracao.ModeloImpressora.ToString(), AppInfo.Configuracao.PortaImpressora, AppInfo.Configuracao.VelocidadeImpressora, "");
            }

            // The drawer opens after printing, whether or not the note was authorised.
            Programa.AbrirGaveta();

            // Both branches return true. A contingency note is also logged as an error, and its
            // rejection text is shown unless NaoExibirRetornoNFCe is set.
            if (!transmitida)
            {
                AppInfo.Log.ErrorFormat("NFC-e emitida em contingência: {0}", xJust);
                if (AppInfo.Configuracao.NaoExibirRetornoNFCe == false)
                {
                    DialogResult resultado = LMessages.ShowMessage(xJust);
                }
                return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Builds the ICMS group from the product's origin and CST/CSOSN and from the item's
        /// computed ICMS and ICMS ST values. PIS ST and COFINS ST are zero, and there is no base
        /// reduction.
        /// </summary>
        private SuperNF.Classes.NFeImposto MontarImposto(VendaItem item)
        {
            SuperNF.Classes.NFeImposto imposto = new SuperNF.Classes.NFeImposto();
            // The item's approximate taxes go on its NF-e line (NFeDet.vTotTrib), set by FinalizarVenda.

            SuperNF.Interfaces.INFeICMS infIcms = imposto.ICMS;
            // The first character of Origem is converted; a non-numeric first character is handed
            // to LConvertUtils.ToInt32 as is.
            int orig;
            // Origin is the first character of Origem, for example "100" gives 1, and
            // 0 when empty.
            if (LValidationUtils.IsNullOrEmpty(item.Produto.Origem))
            {
                orig = 0;
            }
            else
                orig = LConvertUtils.ToInt32(item.Produto.Origem.Substring(0, 1));

            infIcms.orig = orig;
            // CST needs at least 3 characters and CSOSN at least 4, since the first character is
            // skipped. For example, "060" gives "60" and "0102" gives "102". A product with a
            // CSOSN sends it in place of the CST (the engine tells them apart by length).
            infIcms.CST = !LValidationUtils.IsNullOrEmpty(item.Produto.Tributo.CST) ? item.Produto.Tributo.CST.Substring(1, 2) : "";
            infIcms.CST = !LValidationUtils.IsNullOrEmpty(item.Produto.Tributo.CSOSN) ? item.Produto.Tributo.CSOSN.Substring(1, 3) : infIcms.CST;
            imposto.COFINSST.vCOFINS = 0;
            imposto.PISST.vPIS = 0;
            // vBC, pICMS and vICMS are copied from the VendaItem, so the ICMS figures are
            // calculated before emission and not here.
            infIcms.vBC = Convert.ToDouble(item.BaseICMS);
            infIcms.pICMS = Convert.ToDouble(item.AliquotaICMS);
            infIcms.vBCSTRet = Convert.ToDouble(item.BaseICMSST);
            infIcms.pRedBC = 0;
            infIcms.vBCSTRet = Convert.ToDouble(item.BaseICMSST);
            infIcms.vICMS = Convert.ToDouble(item.ValorICMS);
            infIcms.vICMSSTRet = Convert.ToDouble(item.ValorICMSST);
            return imposto;
        }

        /// <summary>
        /// Maps one sale item to an NF-e product line. Unit UN is sent for both the commercial and
        /// the taxable quantity, and the quantity and unit price are copied to both. The line value
        /// is the item total rounded to 2 decimal places by LMathUtils.Arredondar.
        /// </summary>
        private SuperNF.Classes.NFeProd MontarProduto(VendaItem item)
        {
            SuperNF.Classes.NFeProd nFeProd = new SuperNF.Classes.NFeProd();
            nFeProd.xProd = item.Descricao;
            SuperNF.Classes.NFeProd infProd = nFeProd;
            // Barcodes shorter than 8 characters are sent empty. For example, a 7-character code
            // gives "", while a 13-character EAN passes unchanged. cEANTrib repeats the result.
            infProd.cEAN = !LValidationUtils.IsNullOrEmpty(item.Produto.CodigoBarra) && item.Produto.CodigoBarra.Length >= 8 ? item.Produto.CodigoBarra : "";
            infProd.cEANTrib = infProd.cEAN;

            string cfop = item.Produto.CFOP;
            // The product must have a CFOP, since ToString is called on it directly.
            infProd.CFOP = cfop.ToString();
            infProd.NCM = item.Produto.NCM;
            infProd.uCom = "UN";
            infProd.uTrib = "UN";
            infProd.qCom = Convert.ToDouble(item.Quantidade);
            infProd.qTrib = Convert.ToDouble(item.Quantidade);
            infProd.vUnCom = Convert.ToDouble(item.ValorUnitario);
            infProd.vUnTrib = Convert.ToDouble(item.ValorUnitario);
            infProd.vUnTrib = Convert.ToDouble(item.ValorUnitario);
            // Spaces and accents are stripped from the product code. CodigoReferencia must not be
            // null here; VenderItem rejects empty codes.
            infProd.cProd = LFormatUtils.RemoverAcentos(item.Produto.CodigoReferencia.Replace(" ", ""));
            // A cancelled item stays in the list; the engine leaves it out of the note.
            infProd.Cancelado = item.Cancelado;
            infProd.vProd = Convert.ToDouble(LMathUtils.Arredondar(item.ValorTotal, 2, true));
            // indTot 1 makes this line's value count toward the note's product total.
            infProd.indTot = 1;
            infProd.vDesc = Convert.ToDouble(item.ValorDesconto);
            // The surcharge is added to vOutro as it stands on the freshly created NFeProd.
            infProd.vOutro = infProd.vOutro + Convert.ToDouble(item.ValorAcrescimo);
            return infProd;
        }

        /// <summary>
        /// Each payment of the sale becomes a payment of the note: the title type gives tPag (01
        /// cash, 03 card, 05 store credit, 12 voucher, 99 other) and the amount paid gives vPag.
        /// </summary>
        private void MontarPagamentos()
        {
            // Each payment adds one note payment, so a sale paid with 50.00 cash and 30.00 by card
            // gives two entries: tPag 1 with 50.00 and tPag 3 with 30.00. Every payment needs a
            // Titulo, since its TipoTitulo is read directly.
            foreach (VendaPag pagamento in _venda.Pagamentos)
            {
                int tPag;
                switch (pagamento.Titulo.TipoTitulo)
                {
                    case TipoTituloEnum.Dinheiro: tPag = 1; break;
                    case TipoTituloEnum.Cartao: tPag = 3; break;
                    case TipoTituloEnum.Duplicata: tPag = 5; break;
                    case TipoTituloEnum.Vale: tPag = 12; break;
                    default: tPag = 99; break;
                }
                this._nota.AdcPag(new NFePag { tPag = tPag, vPag = Convert.ToDouble(pagamento.ValorPago) });
            }
        }

        public bool InicializarEquipamento()
        {
            return true;
        }

        public bool CancelarItem(VendaItem item)
        {
            return true;
        }

        public bool CancelarVenda()
        {
            return true;
        }

        public bool CancelarUltimaVenda(Venda venda = null)
        {
            return true;
        }

        /// <summary>
        /// Prints the receipt report for the current sale, passing its Id as the report parameter
        /// venda_id_venda. The spool printer settings are applied only for a spool printer. A
        /// report that fails to load still returns true, while any exception returns false.
        /// </summary>
        public bool ImprimirVendaPrazo()
        {
            try
            {
                string mrt = @"\Relatorios\zalviBexNFCeRecPreVenda.mrt";
                StiReport nota = Programa.CarregarReport(mrt, new string[] { @"venda_id_venda=" + _venda.Id }, false);

                if (nota != null)
                {
                    if (AppInfo.Configuracao.TipoImpressora == TipoImpressoraEnum.Spool)
                        Programa.AtribuirConfiguracaoImpressora(nota, false);

                    Programa.ExibirRelatorio(nota, false);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
