using System;
using System.Collections.Generic;
using Cybevia.SINPED.Interop.Interfaces.SPED;
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Redução Z
    /// </summary>
    public class RegistroC405 : IRegistroC405
    {
        #region IRegistroC405 Members

        /// <summary>
        /// Reduction Z totalizer records; SpedFiscal writes them right after this C405, before its
        /// C460 coupons.
        /// </summary>
        public IList<IRegistroC420> RegistrosC420 { get; private set; }

        /// <summary>
        /// Coupons of this reduction. Each is written with its own C470 items before the next
        /// coupon.
        /// </summary>
        public IList<IRegistroC460> RegistrosC460 { get; private set; }

        /// <summary>
        /// Totalizadores relativos ao PIS/PASEP e à COFINS ao nível de item
        /// </summary>
        public IList<IRegistroC490> RegistrosC490 { get; private set; }

        /// <summary>
        /// Data do movimento
        /// </summary>
        public DateTime DT_DOC { get; set; }

        /// <summary>
        /// Posição do Contador de Reinício de Operação
        /// </summary>
        public string CRO { get; set; }

        /// <summary>
        /// Posição do Contador de Redução Z
        /// </summary>
        public string CRZ { get; set; }

        /// <summary>
        /// Número do Contador de Ordem de Operação do último documento emitido no dia
        /// </summary>
        public int NUM_COO_FIN { get; set; }

        /// <summary>
        /// Valor do Grande Total final
        /// </summary>
        public decimal GT_FIN { get; set; }

        /// <summary>
        /// Valor da venda bruta
        /// </summary>
        public decimal VL_BRT { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// InstânciaIRegistroC405
        /// </summary>
        public RegistroC405 ()
        {
            // The lists are created here and have private setters, so callers add to them and
            // never see null.
            RegistrosC420 = new List<IRegistroC420>();
            RegistrosC460 = new List<IRegistroC460>();
            RegistrosC490 = new List<IRegistroC490>();
        }

        #endregion
    }
}
