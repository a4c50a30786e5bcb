/*
 * Billing group holding one INFeFat and an array of INFeDup. Each can be set as a whole, or given
 * one entry at a time through AddFat and AddDup.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("37812402-45FA-49EC-B009-C64BEA23CCEF")]
    public interface INFeCobr
    {
        [DispId(1)]
        INFeFat Fat { get; set; }

        [DispId(2)]
        INFeDup[] Dup { get; set; }

        [DispId(3)]
        void AddDup(INFeDup dup);

        [DispId(4)]
        void AddFat(INFeFat fat);
    }
}
