/*
 * Holds a DateTime DT_ALT plus COD_CCUS and CCUS strings.
 */
using System;

namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal
{
    public interface IRegistro0600
    {
        DateTime DT_ALT { get; set; }
        string COD_CCUS { get; set; }
        string CCUS { get; set; }
    }
}
