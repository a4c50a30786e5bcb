using System;
using System.Collections.Generic;
using Cybevia.SINPED.Interop.Interfaces.SPED;
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Fiscal coupon inside a Reduction Z (C405). Its C470 items are written directly after it.
    /// </summary>
    public class RegistroC460 : IRegistroC460
    {
        #region IRegistroC460 Members

        /// <summary>
        /// Created in the constructor and read-only from outside, so it is never null and may be
        /// empty.
        /// </summary>
        public IList<IRegistroC470> RegistrosC470 { get; private set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.2. 
        /// Código 59: Cupom Fiscal emitido por ECF
        /// </summary>
        public string COD_MOD { get; set; }

        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.1.3
        /// </summary>
        public CodSitEnum COD_SIT { get; set; }

        /// <summary>
        /// Número do documento fiscal (CFi: Número do Cupom Fiscal)
        /// </summary>
        public string NUM_DOC { get; set; }

        /// <summary>
        /// Data de emissão do documento fiscal (CFi: Data de emissão do Cupom Fiscal)
        /// </summary>
        public DateTime DT_DOC { get; set; }

        /// <summary>
        /// Valor total do documento fiscal (CFi: valor total do Cupom Fiscal)
        /// </summary>
        public decimal VL_DOC { get; set; }

        /// <summary>
        /// Valor acumulado do PIS
        /// </summary>
        public decimal VL_PIS { get; set; }

        /// <summary>
        /// Valor acumulado da COFINS
        /// </summary>
        public decimal VL_COFINS { get; set; }

        /// <summary>
        /// CPF ou CNPJ do Adquirente
        /// </summary>
        public string CPF_CNPJ { get; set; }

        /// <summary>
        /// Nome do Adquirente
        /// </summary>
        public string NOME_ADQ { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Instância RegistroC460
        /// </summary>
        public RegistroC460()
        {
            // An empty list means SpedFiscal writes the C460 line with no C470 lines.
            RegistrosC470 = new List<IRegistroC470>();
        }

        #endregion
    }
}
