/*
 * Describes the company configuration as the server stores it. The first properties cover
 * identification, tax registration, address and fiscal-service settings. The terminal-options
 * region holds values that synchronisation copies into each register's local Configuracao. Every
 * property is virtual and auto-implemented, with no logic of its own. Three of the terminal
 * options are plain integers here and become enums on the register side.
 */
using System;
using zalviBex.Enums;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Configuração da empresa guardada no servidor (centro de dados). Id, CodigoRetaguarda e
    /// SequenciaSincronizacao vêm de ModeloSincronizacao.
    /// </summary>
    public class ConfiguracaoServidor : ModeloSincronizacao
    {
        public virtual String NomeFantasia { get; set; }
        public virtual String RazaoSocial { get; set; }
        public virtual String CNPJ_CPF { get; set; }
        public virtual String IE_RG { get; set; }
        public virtual String CNAE { get; set; }
        public virtual String InscricaoMunicipal { get; set; }
        public virtual String RegimeTributario { get; set; }
        public virtual String Logradouro { get; set; }
        public virtual String Numero { get; set; }
        public virtual String Bairro { get; set; }
        public virtual String UF { get; set; }
        /// <summary>
        /// A reference to a Cidade entity rather than a code; CidadeMap maps that class to the
        /// Cidade table.
        /// </summary>
        public virtual Cidade Cidade { get; set; }
        public virtual String Telefone { get; set; }
        public virtual String Celular { get; set; }
        public virtual String CEP { get; set; }
        public virtual Int32 VersaoDB { get; set; }
        public virtual String NFE_WebServices { get; set; }
        public virtual String NFE_CertificadoDigital { get; set; }
        public virtual Decimal PercentualCreditoSN { get; set; }
        public virtual String Licenca { get; set; }
        public virtual String DiretorioImagemRede { get; set; }
        public virtual AcaoItemIBPTEnum AcaoPadraoIBPT { get; set; }
        public virtual Decimal PercentualPadraoIBPT { get; set; }
        public virtual Boolean ControlarLimiteCredito { get; set; }

        #region Opções dos terminais, copiadas para a Configuracao local na sincronização

        public virtual Boolean ImprimeAPE { get; set; }
        public virtual Boolean ImprimePromocoesCupom { get; set; }
        public virtual Boolean ImprimeTarja { get; set; }
        public virtual Int32 IntervaloPrecos { get; set; }
        /// <summary>
        /// Kept as an integer; SincronizacaoUtil.SincronizarConfiguracao converts it straight to
        /// ModoImpressaoVenda, an enum with no members, so each number is the server's own value.
        /// </summary>
        public virtual Int32 ModoImpressaoVenda { get; set; }
        /// <summary>
        /// Same direct conversion, to the memberless ModoInatividade enum.
        /// </summary>
        public virtual Int32 ModoInatividade { get; set; }
        public virtual Int32 QuantidadeProdutosTelaVenda { get; set; }
        public virtual Int32 RetencaoNotificacoes { get; set; }
        /// <summary>
        /// Same direct conversion, to SangriaAutomatica; nothing in the register gives the number a
        /// name.
        /// </summary>
        public virtual Int32 SangriaAutomatica { get; set; }
        public virtual Decimal ToleranciaArredondamento { get; set; }
        public virtual Boolean TolerarQtdFracionadaMaiorQInteira { get; set; }
        public virtual Boolean ValidarTCPSAT { get; set; }
        public virtual Boolean ModeloImpressoraEmGerencial { get; set; }
        public virtual String MensagemCPFNota { get; set; }
        public virtual Boolean ACBRGeraLog { get; set; }
        public virtual Int32 TimeoutSincronizacaoVendas { get; set; }
        public virtual Int32 TimeoutConsultarSatFiscal { get; set; }
        public virtual Int32 TimeoutEmitirSatFiscal { get; set; }
        public virtual Int32 TimeoutStatusServicoSatFiscal { get; set; }

        #endregion
    }
}
