/*
 * Three string properties for the export shipping state and locations.
 */
namespace Cybevia.NFe.Interop.Interfaces.NFe
{
    public interface INFeExporta
    {
        string UFembarq { get; set; }

        string xLocEmbarq { get; set; }

        string xLocDespacho { get; set; }
    }
}
