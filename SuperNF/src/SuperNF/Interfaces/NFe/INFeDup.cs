/*
 * One entry of the INFeCobr Dup array: nDup as text, dVenc as a DateTime and vDup as a double.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("0234D5D6-E1F0-4295-87A7-1FBC61624F45")]
    public interface INFeDup
    {
        [DispId(1)]
        string nDup { get; set; }

        [DispId(2)]
        DateTime dVenc { get; set; }

        [DispId(3)]
        double vDup { get; set; }
    }
}
