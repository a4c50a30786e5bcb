/*
 * The single INFeCobr Fat entry: an nFat string with vOrig, vDesc and vLiq as doubles. Nothing
 * here requires vLiq to equal vOrig minus vDesc.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("B8C938EA-874D-4283-9EB5-4DE947F1D297")]
    public interface INFeFat
    {
        [DispId(1)]
        string nFat { get; set; }

        [DispId(2)]
        double vOrig { get; set; }

        [DispId(3)]
        double vDesc { get; set; }

        [DispId(4)]
        double vLiq { get; set; }
    }
}
