/*
 * Two free-text strings plus two INFeObs arrays, obsCont and obsFisco. Each array has an Add
 * method that takes a single INFeObs.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("59505129-33A9-4FC3-BF1B-6E4A9179F07F")]
    public interface INFeInfAdic
    {
        [DispId(1)]
        string infAdFisco { get; set; }

        [DispId(2)]
        string infCpl { get; set; }

        [DispId(3)]
        INFeObs[] obsCont { get; set; }

        [DispId(4)]
        INFeObs[] obsFisco { get; set; }

        [DispId(5)]
        void AddObsCont(INFeObs obsCont);

        [DispId(6)]
        void AddObsFisco(INFeObs obsFisco);
    }
}
