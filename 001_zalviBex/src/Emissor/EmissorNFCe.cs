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
    using zalviBex.Interfaces;
    using zalviBex.Enums;
    using zalviBex.Telas;
    using KBase.Utils;
    using Equipamento.ECF;

    using DevExpress.XtraEditors;

    using Stimulsoft.Report;

    using NHibernate;
    using NHibernate.Criterion;

    using KBase.Validation;

    public partial class EmissorNFCe : IEmissor
    {
        private NFe _nota = null;
        private Correntista _correntista = null;
        private List<VendaItem> _itensVenda = new List<VendaItem>();
        private Venda _venda = null;
        private ISession _session = AppInfo.ConexaoLocal.CreateSession();

        #region Propriedades

        /// <summary>
        /// This emitter never allows change on card payments, so the maximum is 0.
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

        public bool IniciarVenda(Venda venda, Correntista cliente = null)
        {
            _venda = venda;
            _nota = Programa.ObterNota();
            _itensVenda.Clear();

            return true;
        }

        public bool VenderItem(VendaItem item)
        {
            // An item is added only after passing all three checks, in this order: product code,
            // tax data, then Codigo.
            if (LValidationUtils.IsNullOrEmpty(item.Produto.CodigoProduto))
            {
                DialogResult _dr = XtraMessageBox.Show("Preencha o código do produto", "Venda", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else if (item.Produto.Tributacao == null)
            {
                DialogResult _dr = XtraMessageBox.Show("Não foi possível localizar este produto\nCorrija e leia novamente ou faça o cadastro do produto", "Venda",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            if (LValidationUtils.IsNullOrEmpty(item.Produto.Codigo))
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

        /// <summary>
        /// Returns the item's share of ValorEntrada, in proportion to ValorARatear over the change
        /// left after the net item totals. With troco 10, net 8, ValorARatear 0.50 and ValorEntrada
        /// 4, the coefficient is 25 and the result 1.00. Decimal division throws
        /// DivideByZeroException when troco equals the net sum.
        /// </summary>
        private decimal arredondarTroco(VendaItem vendaItem)
        {
            decimal troco = _venda.TrocoVenda;
            IList<VendaItem> itensVenda = _venda.ItensVenda;
            decimal trocoCentavos = troco - itensVenda.Sum(vi => vi.ValorTotalVendaLiquido);
            decimal valorEntrada = _venda.ValorEntrada;
            decimal coeficienteArredondamentoTroco = (vendaItem.ValorARatear * 100m) / trocoCentavos;
            return LMathUtils.Arredondar((valorEntrada * coeficienteArredondamentoTroco) / 100m, 2, true);
        }

        public bool FinalizarVenda(string numeroDAV = "", string numeroPV = "")
        {
            frmFechamentoVenda.Instancia.AtualizarTelaAvisoAguarde("AGUARDE ATÉ A FINALIZAÇÃO DA NFC-e");

            ISession session = AppInfo.ConexaoLocal.CreateSession();
            Configuracao _config = AppInfo.Configuracao;

            this._nota.emit.CNPJ = LFormatUtils.OnlyNumbers(LConvertUtils.ToString(_config.Cnpj));
            this._nota.emit.xNome = _config.RazaoSocial;
            this._nota.emit.xFant = _config.NomeFantasia;

            SuperNF.Interfaces.INFeEmitEnd endereco = this._nota.emit.enderEmit;
            endereco.xLgr = LConvertUtils.ToString(_config.Endereco);
            endereco.nro = LConvertUtils.ToString(_config.Numero);
            endereco.xBairro = LConvertUtils.ToString(_config.NomeBairro);
            endereco.fone = !LValidationUtils.IsNullOrEmpty(_config.Telefone) ? LFormatUtils.OnlyNumbers(_config.Telefone) : "";

            // Without a configured city, the municipality code falls back to 9999999. The same
            // fallback applies to cMunFG and the recipient address.
            int codigoCidade = -1;
            if (_config.Cidade == null)
                codigoCidade = 9999999;
            else
                codigoCidade = LConvertUtils.ToInt32(_config.Cidade.Codigo);
            endereco.cMun = codigoCidade;

            endereco.xMun = _config.Cidade != null ? _config.Cidade.Nome : "";
            endereco.cPais = "1058";
            endereco.xPais = "BRASIL";
            endereco.UF = LConvertUtils.ToString(_config.UF);
            endereco.CEP = LConvertUtils.ToString(_config.Cep);

            this._nota.emit.IE = LConvertUtils.ToString(_config.InscEst);
            // CNAE must have at least 7 characters, or Substring throws. Only the first 7 are
            // sent.
            this._nota.emit.CNAE = !LValidationUtils.IsNullOrEmpty(_config.CNAE) ? _config.CNAE.Substring(0, 7) : "";

            this._nota.ide.cMunFG = _config.Cidade != null ? LConvertUtils.ToInt32(_config.Cidade.Codigo) : 9999999;
            this._nota.ide.cUF = Programa.ObterCodigoUF(LConvertUtils.ToString(_config.UF));
            this._nota.ide.indPag = 0;
            this._nota.ide.mod_ = 65;
            this._nota.ide.tpNF = 1;
            this._nota.ide.idDest = 1;
            this._nota.ide.tpImp = 4;
            this._nota.ide.dhCont = "";
            this._nota.ide.xJust = "";
            this._nota.ide.natOp = "VENDA";
            this._nota.ide.finNFe = 1;
            this._nota.ide.indFinal = 1;
            this._nota.ide.indPres = 1;
            this._nota.ide.tpEmis = 1;
            this._nota.ide.procEmi = 0;
            this._nota.ide.cDV = 0;

            this._nota.transp.modFrete = ModalidadeFrete.moNenhum;

            this._nota.InfCpl = !LValidationUtils.IsNullOrEmpty(_config.MensagemCupom) ? _config.MensagemCupom : "";

            SuperNF.Interfaces.INFeIde _ide = this._nota.ide;
            // Both timestamps use the current culture's default format. They are read separately,
            // so they can differ slightly.
            DateTime _d = DateTime.Now;
            _ide.dhEmi = _d.ToString();
            _d = DateTime.Now;
            this._nota.ide.dhSaiEnt = _d.ToString();

            if (!LValidationUtils.IsNullOrEmpty(_config.NumeroSerieCertificado))
            {
                this._nota.Certificado = Programa.ObterCertificado(_config.NumeroSerieCertificado);
            }

            // CSC credentials are set only in production. In any other environment tpAmb is 2.
            if (AppInfo.Configuracao.Ambiente == TipoAmbienteEnum.Producao)
            {
                this._nota.IdTokenCSC = AppInfo.Configuracao.IdTokenCSC;
                this._nota.CSC = AppInfo.Configuracao.CSC;
            }

            this._nota.ide.tpAmb = AppInfo.Configuracao.Ambiente == TipoAmbienteEnum.Producao ? 1 : 2;
            this._nota.ide.serie = LConvertUtils.ToInt32(AppInfo.Configuracao.NumeroSerieNFCe);

            // The next number is the highest DocumentoFiscal among sales whose NumeroCaixa equals
            // the NFC-e series, with 0 when there are none. With a maximum of 41 the note gets 42.
            // With no sales and UltimoNumeroNFCe "120", it gets 120 as is, not 121. With no sales
            // and no configured value, it gets 1.
            NHibernate.ICriteria _icCount = session.CreateCriteria<Venda>().Add(Restrictions.Eq("NumeroCaixa", this._nota.ide.serie));
            int count = _icCount.SetProjection(
                    new IProjection[] {
                        Projections.ProjectionList().Add(Projections.SqlFunction("coalesce", NHibernate.NHibernateUtil.Int32,
                            Projections.Max("DocumentoFiscal"), Projections.Constant(0)))
                    }).FutureValue<int>().Value;
            if (count == 0 && !LValidationUtils.IsNullOrEmpty(AppInfo.Configuracao.UltimoNumeroNFCe))
                count = LConvertUtils.ToInt32(AppInfo.Configuracao.UltimoNumeroNFCe);
            else
                count = count + 1;
            this._nota.ide.nNF = count;

            this._nota.CodigoNumerico = Programa.GerarCodigoNumerico();

            DadosConsumidorFinal _cliente = frmCaixa.Instancia.DadosConsumidorFinal;
            Cidade _cidade;
            if (_correntista != null || _cliente != null)
            {
                // When only consumer data exists, an empty Correntista makes every ?? below fall
                // through to the consumer's fields.
                if (_correntista == null) _correntista = new Correntista();

                this._nota.InformarDestinatario = true;
                this._nota.dest.CNPJCPF = _correntista.CPF_CNPJ_Formatado ?? _cliente.CPF;
                this._nota.dest.xNome = _correntista.Nome_RazaoSocial_ConsumidorNFe ?? _cliente.Nome_RazaoSocial;
                this._nota.dest.enderDest.xLgr = _correntista.Endereco ?? _cliente.Endereco;
                this._nota.dest.enderDest.nro = _correntista.Nr_Casa ?? _cliente.Numero;
                this._nota.dest.enderDest.xBairro = _correntista.NomeBairro ?? _cliente.NomeBairro;
                this._nota.dest.enderDest.xCpl = "";
                _cidade = _correntista.Cidade != null ? _correntista.Cidade : _cliente.Cidade;
                this._nota.dest.enderDest.cMun = _cidade != null ? LConvertUtils.ToInt32(_cidade.Codigo) : 9999999;
                this._nota.dest.enderDest.xMun = _cidade != null ? _cidade.Nome : "";
                this._nota.dest.enderDest.CEP = _correntista.Cep ?? _cliente.CEP;
                this._nota.dest.enderDest.cPais = 1058;
                this._nota.dest.enderDest.xPais = "BRASIL";
                this._nota.dest.IE = "";
                this._nota.dest.indIEDest = "9";
            }
            else
            {
                this._nota.InformarDestinatario = false;
            }

            // Lines are cleared first so that repeated finalization of the same note cannot
            // duplicate items. Payments are built before the lines.
            this._nota.det.Clear();
            MontarPagamentos();

            // Only items whose TributadoIssqn is true become note lines. Other collected items
            // contribute nothing to det, though the totals below still come from the whole sale.
            foreach (VendaItem it in _itensVenda.Where(k => k.TributadoIssqn == true))
            {
                SuperNF.Classes.NFeDet det = new SuperNF.Classes.NFeDet();
                det.prod = MontarProduto(it);
                det.imposto = MontarImposto(it);

                bool inseriu = this._nota.AdicionarItem(det);
            }

            //Inserindo Totalizadores
            this._nota.total.ICMSTotal.vProd = Convert.ToDouble(_venda.TotalBrutoVenda);
            this._nota.total.ICMSTotal.vFrete = Convert.ToDouble(_venda.ValorTotalFreteVenda);
            this._nota.total.ICMSTotal.vSeg = Convert.ToDouble(_venda.ValorTotalSeguroVenda);
            this._nota.total.ICMSTotal.vDesc = Convert.ToDouble(_venda.ItensVenda.Sum(o => o.ValorDescontoItem));
            this._nota.total.ICMSTotal.vNF = Convert.ToDouble(_venda.TotalLiquidoVenda);
            this._nota.total.ICMSTotal.vOutro = Convert.ToDouble(_venda.ItensVenda.Sum(o => o.ValorAcrescimoItem));
            this._nota.total.ICMSTotal.vTotTrib = Convert.ToDouble(_venda.ValorTotalTributosVenda);
            this._nota.total.ICMSTotal.vICMS = Convert.ToDouble(_venda.ValorIcmsVenda);

            bool transmitida = this._nota.Enviar();
            string xJust = "";
            if (!transmitida)
            {
                // On a duplicity rejection the rejected number and status are recorded on the sale
                // before nNF is advanced. The contingency note below then carries the advanced
                // number.
                if (this._nota.Retorno.xMotivo.IndexOf("Duplicidade") > -1)
                {
                    this._venda.NumeroNFCeDuplicada = this._nota.ide.nNF;
                    this._venda.StatusNFCeDuplicada = this._nota.Retorno.cStat;
                    this._nota.ide.nNF = this._nota.ide.nNF + 1;
                }
                xJust = this._nota.Retorno.xMotivo;
                frmFechamentoVenda.Instancia.AtualizarTelaAvisoAguarde("EMITINDO NFC-e EM CONTINGÊNCIA, AGUARDE...");

                // Switches to offline contingency (tpEmis 9) with its timestamp and justification.
                // Signing comes after these fields, and after any nNF change, so the signature
                // covers them.
                this._nota.ide.tpEmis = 9;
                _d = DateTime.Now;
                this._nota.ide.dhCont = _d.ToString();
                this._nota.ide.xJust = "FALHA DE COMUNICACAO COM A SEFAZ";
                bool assinada = this._nota.Assinar();
            }

            _venda.ChaveNFCe = _nota.Retorno.chNFe;
            // A protocol exists only for a transmitted note. In contingency the rejection text
            // goes to MotivoNFCe, which stays empty on success.
            _venda.ProtocoloNFCe = transmitida ? _nota.Retorno.nProt : "";
            _venda.StatusNFCe = _nota.Retorno.cStat;
            _venda.XmlVendaNFCe = _nota.Retorno.Xml;
            _venda.MotivoNFCe = xJust;
            _venda.SerieNota = _nota.ide.serie;
            // This stores the number actually used, including one advanced after a duplicity
            // rejection. The next sale's numbering query starts from it.
            _venda.DocumentoFiscal = _nota.ide.nNF;
            _venda.ModeloDocumento = _nota.ide.mod_;
            _venda.ModoTrabalhoFiscal = ModoTrabalhoFiscalEnum.Off_line;

            // The observation is normally the sale date without accents. InfCpl is used only when
            // that string comes out empty.
            string observacao = string.Format(CultureInfo.InvariantCulture, "{0}", LConvertUtils.ToString(_venda.DataVenda, "dd/MM/yyyy"));
            if (LValidationUtils.IsNotNullOrEmpty(observacao))
                _venda.ObservacaoVenda = LFormatUtils.RemoverAcentos(observacao);
            else
                _venda.ObservacaoVenda = _nota.InfCpl;

            frmCaixa.Instancia.IndicadorNFCEAtiva(true);

            // The receipt is printed by report, by report with preview, or directly on the
            // configured printer. Any other mode prints nothing.
            if (AppInfo.Configuracao.ModalidadeRelatorioNFCe == ModalidadeRelatorioNFCeEnum.Relatorio)
            {
                Programa.ImprimirDANFCe(_venda, string.Concat(@"XML\", "NFCe", _nota.Chave), false, "DANFCe.mrt");
            }
            else if (AppInfo.Configuracao.ModalidadeRelatorioNFCe == ModalidadeRelatorioNFCeEnum.RelatorioVisualizacao)
            {
                Programa.ImprimirDANFCe(_venda, string.Concat(@"XML\", "NFCe", _nota.Chave), true, "DANFCe.mrt");
            }
            else if (AppInfo.Configuracao.ModalidadeRelatorioNFCe == ModalidadeRelatorioNFCeEnum.Impressora)
            {
                bool impresso = _nota.Imprimir(Programa.ObterImpressora(AppInfo.Configuracao.ImpressoraNFCe), AppInfo.Configuracao.ModeloImpressoraNFCe, AppInfo.Configuracao.PortaImpressoraNFCe, "");
            }

            // The drawer opens whether or not transmission succeeded.
            Programa.AbrirGaveta();

            // Contingency still returns true, so the sale is closed. The failure is only logged
            // and optionally shown.
            if (!transmitida)
            {
                AppInfo.Log.ErrorFormat("NFC-e emitida em contingência: {0}", xJust);
                if (AppInfo.Configuracao.ExibirMensagemContingencia == true)
                {
                    DialogResult resultado = LMessages.ShowMessage(xJust);
                }
                return true;
            }
            else
                return true;
        }

        private SuperNF.Classes.NFeImposto MontarImposto(VendaItem item)
        {
            SuperNF.Classes.NFeImposto imposto = new SuperNF.Classes.NFeImposto();
            imposto.ICMS.vTotTrib = item.Produto.CalcularTotalAproximadoTributos(true);

            SuperNF.Interfaces.INFeICMS infIcms = imposto.ICMS;
            int orig;
            // Origin is the first character of SituacaoTributaria, for example "100" gives 1, and
            // 0 when empty.
            if (LValidationUtils.IsNullOrEmpty(item.Produto.SituacaoTributaria))
            {
                orig = 0;
            }
            else
                orig = LConvertUtils.ToInt32(item.Produto.SituacaoTributaria.Substring(0, 1));

            infIcms.orig = orig;
            // CstIcms needs at least 3 characters and CSOSN at least 4, since the first character
            // is skipped. For example, "060" gives 60 and "0102" gives 102.
            infIcms.CST = !LValidationUtils.IsNullOrEmpty(item.Produto.CstIcms) ? LConvertUtils.ToInt32(item.Produto.CstIcms.Substring(1, 2)) : 0;
            infIcms.CSOSN = !LValidationUtils.IsNullOrEmpty(item.Produto.Csosn) ? LConvertUtils.ToInt32(item.Produto.Csosn.Substring(1, 3)) : 0;
            infIcms.vCOFINSST = 0;
            infIcms.vPISST = 0;
            infIcms.vBC = Convert.ToDouble(item.BaseCalculoIcmsVendaItem);
            infIcms.pICMS = Convert.ToDouble(item.PercentualIcmsCalculo);
            infIcms.vBCSTRet = Convert.ToDouble(item.ValorBCSTRetVendaItem);
            infIcms.pRedBC = 0;
            infIcms.vBCSTRet = Convert.ToDouble(item.ValorBCSTRetVendaItem);
            infIcms.vICMS = Convert.ToDouble(item.ValorICMSVendaItem);
            infIcms.vICMSSTRet = Convert.ToDouble(item.ValorIcmsSTRetVendaItem);
            return imposto;
        }

        private SuperNF.Classes.NFeProd MontarProduto(VendaItem item)
        {
            SuperNF.Classes.NFeProd nFeProd = new SuperNF.Classes.NFeProd();
            nFeProd.xProd = item.DescricaoItem;
            SuperNF.Classes.NFeProd infProd = nFeProd;
            // A barcode shorter than 8 characters is sent as empty, and the taxable barcode always
            // mirrors it.
            infProd.cEAN = !LValidationUtils.IsNullOrEmpty(item.Produto.CodigoBarras) && item.Produto.CodigoBarras.Length >= 8 ? item.Produto.CodigoBarras : "";
            infProd.cEANTrib = infProd.cEAN;

            int cfop = item.Produto.CFOP;
            infProd.CFOP = cfop.ToString();
            infProd.NCM = item.Produto.CodigoNCM;
            infProd.uCom = "UN";
            infProd.uTrib = "UN";
            infProd.qCom = Convert.ToDouble(item.QuantidadeItem);
            infProd.qTrib = Convert.ToDouble(item.QuantidadeItem);
            infProd.vUnCom = Convert.ToDouble(item.ValorUnitarioItem);
            infProd.vUnTrib = Convert.ToDouble(item.ValorUnitarioItem);
            infProd.vUnTrib = Convert.ToDouble(item.ValorUnitarioItem);
            // Spaces and accents are stripped from the product code. CodigoProduto must not be
            // null here; VenderItem rejects empty codes.
            infProd.cProd = LFormatUtils.RemoverAcentos(item.Produto.CodigoProduto.Replace(" ", ""));
            infProd.xPed = item.NumeroItemPedido;
            // The line value is rounded to 2 places before conversion to double.
            infProd.vProd = Convert.ToDouble(LMathUtils.Arredondar(item.ValorVendaItem, 2, true));
            infProd.indTot = 1;
            infProd.vDesc = Convert.ToDouble(item.ValorDescontoItem);
            // The surcharge is added to whatever vOutro the new NFeProd starts with.
            infProd.vOutro = infProd.vOutro + Convert.ToDouble(item.ValorAcrescimoItem);
            return infProd;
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

        public bool ImprimirVendaPrazo()
        {
            try
            {
                string mrt = @"\Relatorios\zalviBexNFCeRecPreVenda.mrt";
                // The report is filtered by this sale's id. Any exception while loading or showing
                // it returns false instead of propagating.
                StiReport nota = Programa.CarregarReport(mrt, new string[] { @"venda_id_venda=" + _venda.IdVenda }, false);

                if (nota != null)
                {
                    if (AppInfo.Configuracao.Identificado())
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
