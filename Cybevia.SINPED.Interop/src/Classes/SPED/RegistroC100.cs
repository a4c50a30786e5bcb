using System;
using System.Collections.Generic;
using Cybevia.SINPED.Interop.Interfaces.SPED;
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Nota fiscal (registro C100). Seus itens (C170) e o resumo por CST/CFOP/alíquota (C190)
    /// são gravados logo após ela.
    /// </summary>
    public class RegistroC100 : IRegistroC100
    {
        #region IRegistroC100 Members

        /// <summary>
        /// Registro analítico do documento (C190), gravado depois dos itens.
        /// </summary>
        public IList<IRegistroC190> RegistrosC190 { get; private set; }

        /// <summary>
        /// Itens do documento (C170), gravados logo após a nota.
        /// </summary>
        public IList<IRegistroC170> RegistrosC170 { get; private set; }

        /// <summary>
        /// Indicador do tipo de operação
        /// </summary>
        public IndOperEnum IND_OPER { get; set; }

        /// <summary>
        /// Indicador do emitente do documento fiscal
        /// </summary>
        public IndEmitEnum IND_EMIT { get; set; }

        /// <summary>
        /// Código do participante (campo 02 do registro 0150)
        /// </summary>
        public string COD_PART { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1
        /// </summary>
        public string COD_MOD { get; set; }

        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.1.2
        /// </summary>
        public CodSitEnum COD_SIT { get; set; }

        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        public string SER { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        public string NUM_DOC { get; set; }

        /// <summary>
        /// Chave da Nota Fiscal Eletrônica
        /// </summary>
        public string CHV_NFE { get; set; }

        /// <summary>
        /// Data da emissão do documento fiscal
        /// </summary>
        public DateTime DT_DOC { get; set; }

        /// <summary>
        /// Data da entrada ou da saída
        /// </summary>
        public DateTime DT_E_S { get; set; }

        /// <summary>
        /// Valor total do documento fiscal
        /// </summary>
        public decimal VL_DOC { get; set; }

        /// <summary>
        /// Indicador do tipo de pagamento
        /// </summary>
        public IndPgtoEnum IND_PGTO { get; set; }

        /// <summary>
        /// Valor total do desconto
        /// </summary>
        public decimal VL_DESC { get; set; }

        /// <summary>
        /// Abatimento não tributado e não comercial
        /// </summary>
        public decimal VL_ABAT_NT { get; set; }

        /// <summary>
        /// Valor total das mercadorias e serviços
        /// </summary>
        public decimal VL_MERC { get; set; }

        /// <summary>
        /// Indicador do tipo do frete
        /// </summary>
        public IndFrtEnum IND_FRT { get; set; }

        /// <summary>
        /// Valor do seguro indicado no documento fiscal
        /// </summary>
        public decimal VL_SEG { get; set; }

        /// <summary>
        /// Valor de outras despesas acessórias
        /// </summary>
        public decimal VL_OUT_DA { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        public decimal VL_BC_ICMS { get; set; }

        /// <summary>
        /// Valor do ICMS
        /// </summary>
        public decimal VL_ICMS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS substituição tributária
        /// </summary>
        public decimal VL_BC_ICMS_ST { get; set; }

        /// <summary>
        /// Valor do ICMS retido por substituição tributária
        /// </summary>
        public decimal VL_ICMS_ST { get; set; }

        /// <summary>
        /// Valor total do IPI
        /// </summary>
        public decimal VL_IPI { get; set; }

        /// <summary>
        /// Valor total do PIS
        /// </summary>
        public decimal VL_PIS { get; set; }

        /// <summary>
        /// Valor total da COFINS
        /// </summary>
        public decimal VL_COFINS { get; set; }

        /// <summary>
        /// Valor total do PIS retido por substituição tributária
        /// </summary>
        public decimal VL_PIS_ST { get; set; }

        /// <summary>
        /// Valor total da COFINS retido por substituição tributária
        /// </summary>
        public decimal VL_COFINS_ST { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// As listas são criadas aqui e nunca são nulas; BlocoC.NovoRegistroC170/C190 acrescentam a elas.
        /// </summary>
        public RegistroC100()
        {
            RegistrosC190 = new List<IRegistroC190>();
            RegistrosC170 = new List<IRegistroC170>();
        }

        #endregion
    }
}
