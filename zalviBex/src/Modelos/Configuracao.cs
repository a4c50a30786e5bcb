/*
 * Holds the settings of a point-of-sale terminal. These cover the issuer's registration and
 * address data, the terminal name, options brought from the server, and the printer, scale, NFC-e
 * and SAT parameters. The constructor fills ten of these properties at once. It looks each value
 * up by key through Modulo.BuscarSoft, converts it to an integer and then to a Boolean or enum,
 * except the coupon message, which becomes a string. Every other property keeps its type default
 * until a caller assigns it. TipoRegime has no setter and is worked out again from the
 * RegimeTributario string on every read.
 */
using System;
using System.Windows.Forms;
using zalviBex.Enums;

namespace zalviBex.Modelos {

    /// <summary>
    /// Every member except TipoRegime is a virtual auto-property, so a subclass can override any of
    /// them.
    /// </summary>
    public class Configuracao {

        public Configuracao() {
            // Flags are stored as integers: any non-zero value means true and zero means false, so
            // a stored 2 still turns product synchronisation on.
            this.SincronizarProdutos = (Convert.ToInt32(Modulo.BuscarSoft("SincronizarProdutos")) != 0);
            // Casting an integer to an enum is not range-checked by the language, so a stored
            // number with no matching member is kept as that raw value.
            this.AmbienteNFCe = (AmbienteNFCeEnum)Convert.ToInt32(Modulo.BuscarSoft("AmbienteNFCe"));
            this.ModeloImpressora = (ModeloImpressoraEnum)Convert.ToInt32(Modulo.BuscarSoft("ModeloImpressora"));
            // Taken as stored, with no bounds check; a null lookup result converts to 0.
            this.TimeoutImpressora = Convert.ToInt32(Modulo.BuscarSoft("TimeoutImpressora"));
            this.MensagemCupom = Convert.ToString(Modulo.BuscarSoft("MensagemCupom"));
            // The lookup keys here and on the next line (OrigemCodigoGTIN,
            // TipoCapturaCodigoBalanca) differ from the property names, so renaming these
            // properties does not change which stored options they read.
            this.OrigemCodigoEtiquetaBalanca = (OrigemCodigoBarraEnum)Convert.ToInt32(Modulo.BuscarSoft("OrigemCodigoGTIN"));
            this.TipoCapturaEtiquetaBalanca = (TipoCapturaEtiquetaBalancaEnum)Convert.ToInt32(Modulo.BuscarSoft("TipoCapturaCodigoBalanca"));
            this.ModoTrabalhoFiscal = (ModoTrabalhoFiscalEnum)Convert.ToInt32(Modulo.BuscarSoft("ModoTrabalhoFiscal"));
            // Same non-zero rule as SincronizarProdutos; the automatic scale capture flag on the
            // next line follows it too.
            this.VisualizarAntesImpressao = (Convert.ToInt32(Modulo.BuscarSoft("VisualizarAntesImpressao")) != 0);
            this.CapturaAutomaticaBalanca = (Convert.ToInt32(Modulo.BuscarSoft("CapturaAutomaticaBalanca")) != 0);
        }

        /// <summary>
        /// Starts at 0, because the constructor never sets it.
        /// </summary>
        public virtual Int32 Id { get; set; }

        public virtual String NomeFantasia { get; set; }

        public virtual String RazaoSocial { get; set; }

        public virtual String CNPJ_CPF { get; set; }

        public virtual String IE_RG { get; set; }

        public virtual String InscricaoMunicipal { get; set; }

        public virtual String RegimeTributario { get; set; }

        /// <summary>
        /// Read-only and not stored, so assigning RegimeTributario is the only way to change it.
        /// </summary>
        public virtual TipoRegimeEnum TipoRegime {
            get {
                // Convert.ToInt32 returns 0 for a null string and throws FormatException for text
                // that is not a whole number, so RegimeTributario must hold digits or be null
                // before this property is read.
                Int32 tr = Convert.ToInt32(this.RegimeTributario);
                // GetHashCode on an enum gives its underlying integer, so this tests the stored
                // code against the SimplesNacional..RegimeNormal range. Anything outside it yields
                // Nenhum.
                if (tr >= TipoRegimeEnum.SimplesNacional.GetHashCode() && tr <= TipoRegimeEnum.RegimeNormal.GetHashCode()) {
                    // The code is written out in hex and read back as decimal. For example, 18
                    // becomes "12" and then 12, before SimplesNacional's value is subtracted.
                    Int32 val = Convert.ToInt32(tr.ToString("x"));
                    // The subtracted result is cast without checking that it names a defined
                    // TipoRegimeEnum member.
                    return (TipoRegimeEnum)(val - TipoRegimeEnum.SimplesNacional.GetHashCode());
                } else
                    return TipoRegimeEnum.Nenhum;
            }
        }

        public virtual String Logradouro { get; set; }

        public virtual String Numero { get; set; }

        public virtual String Bairro { get; set; }

        public virtual String UF { get; set; }

        public virtual Cidade Cidade { get; set; }

        public virtual String Telefone { get; set; }

        public virtual String Celular { get; set; }

        public virtual String CEP { get; set; }

        public virtual String CNAE { get; set; }

        public virtual Boolean SincronizarProdutos { get; set; }

        /// <summary>
        /// Nome do caixa (terminal), mostrado no menu e gravado nas sangrias e suprimentos.
        /// </summary>
        public virtual String Terminal { get; set; }

        #region Opções do terminal trazidas do servidor (SincronizacaoUtil.SincronizarConfiguracao)

        /// <summary>
        /// These options have no value until they are assigned after construction.
        /// </summary>
        public virtual Boolean ImprimeAPE { get; set; }
        public virtual Boolean ImprimePromocoesCupom { get; set; }
        public virtual Boolean ImprimeTarja { get; set; }
        public virtual Int32 IntervaloPrecos { get; set; }
        public virtual ModoImpressaoVenda ModoImpressaoVenda { get; set; }
        public virtual ModoInatividade ModoInatividade { get; set; }
        public virtual Int32 QuantidadeProdutosTelaVenda { get; set; }
        public virtual Int32 RetencaoNotificacoes { get; set; }
        public virtual SangriaAutomatica SangriaAutomatica { get; set; }
        public virtual Decimal ToleranciaArredondamento { get; set; }
        public virtual Boolean TolerarQtdFracionadaMaiorQInteira { get; set; }
        public virtual Boolean ValidarTCPSAT { get; set; }
        public virtual Int32 VersaoDBRetaguarda { get; set; }
        public virtual Boolean ModeloImpressoraEmGerencial { get; set; }
        public virtual String MensagemCPFNota { get; set; }
        public virtual Boolean ACBRGeraLog { get; set; }
        public virtual Int32 TimeoutSincronizacaoVendas { get; set; }
        public virtual Int32 TimeoutConsultarSatFiscal { get; set; }
        public virtual Int32 TimeoutEmitirSatFiscal { get; set; }
        public virtual Int32 TimeoutStatusServicoSatFiscal { get; set; }

        #endregion

        public virtual String NFE_WebServices { get; set; }

        public virtual String NFE_CertificadoDigital { get; set; }

        /// <summary>
        /// Starts with the value read in the constructor; assigning it later changes only this
        /// instance.
        /// </summary>
        public virtual ModoTrabalhoFiscalEnum ModoTrabalhoFiscal { get; set; }

        public virtual ModeloImpressoraEnum ModeloImpressora { get; set; }

        public virtual String PortaImpressora { get; set; }

        public virtual Int32 TimeoutImpressora { get; set; }

        public virtual Int32 VelocidadeImpressora { get; set; }

        public virtual Boolean VisualizarAntesImpressao { get; set; }

        public virtual ModeloBalancaEnum ModeloBalanca { get; set; }

        public virtual String PortaBalanca { get; set; }

        public virtual Int32 TimeoutBalanca { get; set; }

        public virtual Int32 VelocidadeBalanca { get; set; }

        public virtual Boolean CapturaAutomaticaBalanca { get; set; }

        /// <summary>
        /// Series and starting number are kept as strings, so callers must parse them before any
        /// numeric use.
        /// </summary>
        public virtual String SerieNFCe { get; set; }

        public virtual String NumeroInicialNFCe { get; set; }

        public virtual String DiretorioImagem { get; set; }

        /// <summary>
        /// Also filled by the constructor, from the AmbienteNFCe key, with the same unchecked enum
        /// cast.
        /// </summary>
        public virtual AmbienteNFCeEnum AmbienteNFCe { get; set; }

        public virtual OrigemCodigoBarraEnum OrigemCodigoEtiquetaBalanca { get; set; }

        public virtual TipoCapturaEtiquetaBalancaEnum TipoCapturaEtiquetaBalanca { get; set; }

        public virtual Int32 PrefixoEtiquetaBalanca { get; set; }

        public virtual Int32 TamanhoCodigoProdutoBalanca { get; set; }

        public virtual String NFE_IdCSC { get; set; }

        public virtual String NFE_CSC { get; set; }

        public virtual Boolean VerificarExecucaoIntegrador { get; set; }

        public virtual AcaoItemIBPTEnum AcaoPadraoIBPT { get; set; }

        /// <summary>
        /// Decimal, so it starts at 0 when nothing assigns it.
        /// </summary>
        public virtual Decimal PercentualPadraoIBPT { get; set; }

        public virtual Int32 VersaoDB { get; set; }

        public virtual Boolean NaoExibirRetornoNFCe { get; set; }

        public virtual TipoImpressoraEnum TipoImpressora { get; set; }

        /// <summary>
        /// Unlike VisualizarAntesImpressao, this flag is not read in the constructor and starts
        /// false.
        /// </summary>
        public virtual Boolean ImpressaoAutomatica { get; set; }
        /// <summary>
        /// Message printed on the NFC-e (infCpl): the MensagemCupom option of OpcoesCaixa.Config,
        /// not mapped.
        /// </summary>
        public virtual String MensagemCupom { get; set; }

    }

}
