using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    /// <summary>
    /// One item handed to INFe.AdcDet. vTotTrib is double, while INFe.TotalTributos is decimal.
    /// </summary>
    [Guid("9F93E8F5-D15C-4D54-A364-66FECCD1867D")]
    public interface INFeDet
    {
        //
        //  I - Produtos e Serviços
        //
        [DispId(1)]
        INFeProd Prod { get; set; }

        //
        //  M - Tributos incidentes no Produto ou Serviço
        //
        [DispId(2)]
        INFeImposto Imp { get; set; }

        //
        // VALOR APROXIMADO DOS TRIBUTOS DO ITEM
        //
        [DispId(3)]
        double vTotTrib { get; set; }
    }
}
