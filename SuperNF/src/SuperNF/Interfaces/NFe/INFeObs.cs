/*
 * A name and text pair, xCampo and xTexto, used as the elements of the INFeInfAdic arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFe
{
    [Guid("4C53D439-2FD6-48C9-994F-CA1A9CA6801B")]
    public interface INFeObs
    {
        [DispId(1)]
        string xCampo { get; set; }

        [DispId(2)]
        string xTexto { get; set; }
    }
}
