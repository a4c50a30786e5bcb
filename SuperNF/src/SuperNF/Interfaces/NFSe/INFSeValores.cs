/*
 * Money values of an NFS-e service: fifteen doubles for the service amount, deductions,
 * retentions, discounts, BaseCalculo, Aliquota, Iss and ValorLiquido, plus IssRetido as a string.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces.NFSe
{
    [Guid("DF629D59-655E-485F-B5CC-B3B513A764CF")]
    public interface INFSeValores
    {
        [DispId(1)]
        double Servicos { get; set; }

        [DispId(2)]
        double Deducoes { get; set; }

        [DispId(3)]
        double Pis { get; set; }

        [DispId(4)]
        double Cofins { get; set; }

        [DispId(5)]
        double Inss { get; set; }

        [DispId(6)]
        double Ir { get; set; }

        [DispId(7)]
        double Csll { get; set; }

        /// <summary>
        /// IssRetido is text, while its amount, ValorIssRetido, is a double.
        /// </summary>
        [DispId(8)]
        string IssRetido { get; set; }

        [DispId(9)]
        double ValorIssRetido { get; set; }

        [DispId(10)]
        double OutrasRetencoes { get; set; }

        [DispId(11)]
        double DescontoIncondicionado { get; set; }

        [DispId(12)]
        double DescontoCondicionado { get; set; }

        [DispId(13)]
        double BaseCalculo { get; set; }

        /// <summary>
        /// Aliquota is a plain double. The interface does not fix whether it holds a fraction or a
        /// percentage, so writers and readers must agree on the scale.
        /// </summary>
        [DispId(14)]
        double Aliquota { get; set; }

        [DispId(15)]
        double Iss { get; set; }

        [DispId(16)]
        double ValorLiquido { get; set; }
    }
}
