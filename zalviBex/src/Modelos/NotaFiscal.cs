/*
 * Holds one invoice as a plain record: series and status, dates, customer and recipient address,
 * totals and tax amounts, line items, transport, billing data, and the stored XML and web-service
 * replies. The class has no logic of its own. Every property is a virtual auto-property, so other
 * code fills and reads it and a subclass may override any member. No total here is computed from
 * the others, so callers must keep values such as ValorNota consistent with the items and charges
 * themselves.
 */
namespace zalviBex.Modelos
{
    public class NotaFiscal
    {
        /// <summary>
        /// The constructor assigns nothing, so Items, Serie, Cliente, DestinatarioCidade and
        /// Orcamento stay null until set; code that adds items must create the list first.
        /// </summary>
        public NotaFiscal()
        {
            
        }

        public virtual int Id { get; set; }

        public virtual string Numero { get; set; }

        public virtual NotaFiscalSerie Serie { get; set; }

        public virtual string Modelo { get; set; }

        /// <summary>
        /// A new instance holds the enum's zero value until Status is assigned.
        /// </summary>
        public virtual Enums.StatusNotaFiscalEnum Status { get; set; }

        public virtual string Tipo { get; set; }

        public virtual string Cfop { get; set; }

        /// <summary>
        /// DateTime is non-nullable, so an unset emission or entry/exit date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public virtual System.DateTime DataEmissao { get; set; }

        public virtual System.DateTime DataEntSai { get; set; }

        /// <summary>
        /// The entry/exit time is kept as a string apart from DataEntSai, so nothing here checks
        /// its format or keeps the two in step.
        /// </summary>
        public virtual string HoraEntSai { get; set; }

        public virtual string Finalidade { get; set; }

        public virtual string JustificativaCancelamento { get; set; }

        public virtual string ProtocoloCancelamento { get; set; }

        /// <summary>
        /// Defaults to zero until set, like cStat, so an unset code cannot be told apart from a
        /// stored zero.
        /// </summary>
        public virtual int cStatCancelamento { get; set; }

        public virtual Correntista Cliente { get; set; }

        public virtual decimal Frete { get; set; }

        public virtual decimal Seguro { get; set; }

        public virtual decimal Despesas { get; set; }

        public virtual decimal Desconto { get; set; }

        public virtual decimal ValorServicos { get; set; }

        public virtual decimal ValorProdutos { get; set; }

        public virtual decimal ValorNota { get; set; }

        public virtual decimal BaseIcms { get; set; }

        public virtual decimal ValorIcms { get; set; }

        public virtual decimal BaseIcmsSt { get; set; }

        public virtual decimal ValorIcmsSt { get; set; }

        public virtual decimal PIS { get; set; }

        public virtual decimal COFINS { get; set; }

        public virtual decimal IPI { get; set; }

        public virtual string DestinatarioNome { get; set; }

        public virtual string DestinatarioCnpjCpf { get; set; }

        public virtual string DestinatarioIe { get; set; }

        public virtual string DestinatarioTelefone { get; set; }

        public virtual string DestinatarioEndereco { get; set; }

        public virtual string DestinatarioNumero { get; set; }

        public virtual string DestinatarioBairro { get; set; }

        public virtual string DestinatarioCep { get; set; }

        public virtual string DestinatarioUf { get; set; }

        public virtual Cidade DestinatarioCidade { get; set; }

        public virtual System.Collections.Generic.IList<NotaFiscalItem> Items { get; set; }

        public virtual string ChaveAcesso { get; set; }

        public virtual string Protocolo { get; set; }
        
        public virtual int cStat { get; set; }

        public virtual string ProtocoloDataHora { get; set; }

        public virtual string ModalidadeFrete { get; set; }

        public virtual string VeiculoPlaca { get; set; }

        public virtual string VeiculoUF { get; set; }

        public virtual string VeiculoRNTC { get; set; }

        public virtual string FormaPagamento { get; set; }

        public virtual string FaturaNumero { get; set; }

        public virtual decimal FaturaValorOriginal { get; set; }

        public virtual decimal FaturaDesconto { get; set; }

        /// <summary>
        /// Stored, not derived: with FaturaValorOriginal 100 and FaturaDesconto 10 this stays
        /// whatever was assigned, not 90, unless a caller computes it.
        /// </summary>
        public virtual decimal FaturaValorLiquido { get; set; }

        public virtual string IndicadorPresencaConsumidor { get; set; }

        public virtual string InformacoesComplementares { get; set; }

        public virtual string InformacoesFisco { get; set; }

        public virtual string RetornoWebservice { get; set; }

        public virtual decimal ValorCreditoIcms { get; set; }

        public virtual string TipoEmissao { get; set; }

        public virtual string XML { get; set; }

        public virtual string XML_Cancelamento { get; set; }

        public virtual string ChaveCancelamento { get; set; }

        public virtual int CodigoNumeroNota { get; set; }

        public virtual string TipoImpressao { get; set; }

        public virtual Orcamento Orcamento { get; set; }
       
        /// <summary>
        /// This is the only nullable date, so null means no recovery time has been recorded.
        /// </summary>
        public virtual System.DateTime? DataHoraRecuperado { get; set; }

        public virtual decimal ValorTributos { get; set; }

        public virtual string EnderecoConsulta { get; set; }
    }
}
