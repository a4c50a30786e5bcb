/*
 * Wraps the ICMS totals group as the single member of the document totals.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    [Guid("3063500A-9971-472D-8FD7-38E8E2FE0FFB")]
    public interface INFeTotal
    {
        [DispId(1)]
        INFeTotalICMS ICMS { get; set; }
    }
}
