/*
 * A single string, nlacre; INFeVolume holds these in its lacres array.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("42806ACD-3DBB-4F22-AA56-3E1D6362E11D")]
    public interface INFeLacre
    {
        [DispId(1)]
        string nlacre { get; set; }
    }
}
