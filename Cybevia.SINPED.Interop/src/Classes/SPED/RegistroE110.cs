using System;
using System.Collections.Generic;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// ICMS assessment totals for one E100 period. Decimal fields left unset are sent as zero.
    /// </summary>
    public class RegistroE110 : IRegistroE110
    {
        #region IRegistroE110 Members

        /// <summary>
        /// Get-only and created in the constructor, so the same list instance is kept for the
        /// object's life.
        /// </summary>
        public IList<IRegistroE116> RegistrosE116 { get; }

        /// <summary>
        /// Crédito presumido das op. de exportação ou saídas benef. isentas ou não trib.
        /// </summary>
        public Decimal DEB_ESP { get; set; }

        /// <summary>
        /// Valor total dos ajustes a crédito decorrentes do D.R, de ressarcimento ou de 
        /// operações de exportação, conforme previsto no inciso XX do art. 39 do RICMS/00,
        /// estornos de crédito entre outros, provenientes de ajustes da apuração do período, 
        /// conforme Registro E111
        /// </summary>
        public Decimal VL_AJ_CREDITOS { get; set; }

        /// <summary>
        /// Valor total dos ajustes a débito decorrentes do documento de arrecadação, previsto 
        /// no inciso XX do artigo 39 do RICMS/00, estorno de débitos entre outros provenientes 
        /// de ajustes da apuração do período, conforme Registro E111
        /// </summary>
        public Decimal VL_AJ_DEBITOS { get; set; }

        /// <summary>
        /// Sent to the native call between VL_AJ_DEBITOS and VL_ICMS_RECOLHER. The argument order
        /// there must match the component.
        /// </summary>
        public Decimal VL_ESTORNOS_CRED { get; set; }

        public Decimal VL_ESTORNOS_DEB { get; set; }

        /// <summary>
        /// Valor total do imposto a recolher na apuração do imposto.
        /// </summary>
        public Decimal VL_ICMS_RECOLHER { get; set; }

        /// <summary>
        /// Valor do saldo devedor apurado na apuração do imposto
        /// </summary>
        public Decimal VL_SLD_APURADO { get; set; }

        /// <summary>
        /// Credit balance brought from the previous period, sent in the same call as
        /// VL_SLD_CREDOR_TRANSPORTAR.
        /// </summary>
        public Decimal VL_SLD_CREDOR_ANT { get; set; }

        /// <summary>
        /// Valor do saldo credor a transportar para o período seguinte.
        /// </summary>
        public Decimal VL_SLD_CREDOR_TRANSPORTAR { get; set; }

        /// <summary>
        /// Total dos ajustes a crédito provenientes de ajustes da apuração do período.
        /// </summary>
        public Decimal VL_TOT_AJ_CREDITOS { get; set; }

        /// <summary>
        /// Per the E116 VL_OR comment, this total can be the value split into obligations.
        /// </summary>
        public Decimal VL_TOT_AJ_DEBITOS { get; set; }

        /// <summary>
        /// Valor de total de créditos decorrentes das operações de entradas do período próprias e do substituto,
        /// outros créditos, estorno da dívida e estorno de débitos, sem considerar os ajustes de débito e crédito. 
        /// (itens 02, 05, e 06 do Quadro "Apuração do ICMS".).
        /// </summary>
        public Decimal VL_TOT_CREDITOS { get; set; }

        /// <summary>
        /// Total of deductions, sent after VL_TOT_CREDITOS and before VL_TOT_DEBITOS.
        /// </summary>
        public Decimal VL_TOT_DED { get; set; }

        public Decimal VL_TOT_DEBITOS { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Only the E116 list needs creating; the totals start at zero.
        /// </summary>
        public RegistroE110()
        {
            RegistrosE116 = new List<IRegistroE116>();
        }

        #endregion
    }
}
