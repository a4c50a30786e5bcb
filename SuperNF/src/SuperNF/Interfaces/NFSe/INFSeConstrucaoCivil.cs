/*
 * Carries two string fields, CodigoObra and Art, under its own fixed interface id.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFSe
{
    [Guid("B94CF34A-008F-4426-800E-BD638D57D860")]
    public interface INFSeConstrucaoCivil
    {
        [DispId(1)]
        string CodigoObra { get; set; }

        [DispId(2)]
        string Art { get; set; }
    }
}
