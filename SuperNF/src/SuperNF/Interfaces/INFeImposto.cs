using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    /// <summary>
    /// ICMSUFDest uses the interop assembly's interface, referenced by full name. The other tax
    /// groups come from this namespace.
    /// </summary>
    [Guid("D06D3F5E-9595-47C2-8DD1-7AB020C93495")]
    public interface INFeImposto
    {
        [DispId(1)]
        INFeICMS ICMS { get; set; }

        [DispId(2)]
        INFePIS PIS { get; set; }

        [DispId(3)]
        INFePISST PISST { get; set; }

        [DispId(7)]
        INFeCOFINS COFINS { get; set; }

        [DispId(4)]
        INFeCOFINSST COFINSST { get; set; }

        [DispId(5)]
        INFeIPI IPI { get; set; }

        /// <summary>
        /// Grupo para Partilha do ICMS entre a UF do Destinatário e a UF do Remetente
        /// </summary>
        [DispId(6)]
        Cybevia.NFe.Interop.Interfaces.NFe.INFeICMSUFDest ICMSUFDest { get; set; }
    }
}
