/*
 * Retention figures for transport: four decimal amounts, the only decimal members in these
 * interfaces, plus CFOP as an int and cMunFG as a string.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("33EDFE7D-80D6-4D58-B7DA-6D8AC33E0ED2")]
    public interface INFeRetTransp
    {
        [DispId(1)]
        decimal vServ { get; set; }

        [DispId(2)]
        decimal vBCRet { get; set; }

        [DispId(3)]
        decimal pICMSRet { get; set; }

        [DispId(4)]
        decimal vICMSRet { get; set; }

        /// <summary>
        /// CFOP is an int here but a string on INFeProd.
        /// </summary>
        [DispId(5)]
        int CFOP { get; set; }

        [DispId(6)]
        string cMunFG { get; set; }
    }
}
