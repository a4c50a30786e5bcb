/*
 * Holds fourteen decimal values and owns the get-only RegistrosE116 list. Every value is set
 * directly, and none is computed from the others here.
 */
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroE110
    {
        IList<IRegistroE116> RegistrosE116 { get; }

        decimal DEB_ESP { get; set; }

        decimal VL_AJ_CREDITOS { get; set; }

        decimal VL_AJ_DEBITOS { get; set; }

        decimal VL_ESTORNOS_CRED { get; set; }

        decimal VL_ESTORNOS_DEB { get; set; }

        /// <summary>
        /// VL_ICMS_RECOLHER, VL_SLD_APURADO and VL_SLD_CREDOR_TRANSPORTAR have independent setters,
        /// so any relation between them must be kept by the caller.
        /// </summary>
        decimal VL_ICMS_RECOLHER { get; set; }

        decimal VL_SLD_APURADO { get; set; }

        decimal VL_SLD_CREDOR_ANT { get; set; }

        decimal VL_SLD_CREDOR_TRANSPORTAR { get; set; }

        decimal VL_TOT_AJ_CREDITOS { get; set; }

        decimal VL_TOT_AJ_DEBITOS { get; set; }

        decimal VL_TOT_CREDITOS { get; set; }

        decimal VL_TOT_DED { get; set; }

        decimal VL_TOT_DEBITOS { get; set; }
    }
}
