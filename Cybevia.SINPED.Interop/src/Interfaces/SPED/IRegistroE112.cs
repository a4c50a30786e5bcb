/*
 * IND_PROC is an OrigemProcessoEnum, while NUM_DA, NUM_PROC, PROC and TXT_COMPL are unchecked
 * strings.
 */
using Cybevia.SINPED.Interop.Enums;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroE112
    {
        OrigemProcessoEnum IND_PROC { get; set; }

        string NUM_DA { get; set; }

        string NUM_PROC { get; set; }

        string PROC { get; set; }

        string TXT_COMPL { get; set; }
    }
}
