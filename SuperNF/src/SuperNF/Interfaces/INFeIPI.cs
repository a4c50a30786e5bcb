using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    /// <summary>
    /// clEnq, CNPJProd, cSelo and qSelo describe classification and seal. vBC with pIPI, or qUnid
    /// with vUnid, give two separate bases: by percentage or per unit.
    /// </summary>
    [Guid("ABD5E633-C992-4A60-8539-2E1ED43B456C")]
    public interface INFeIPI
    {
        //
        // Classe de Enquadramento do IPI para Cigarros e Bebidas
        //
        [DispId(1)]
        string clEnq { get; set; }

        [DispId(2)]
        string CNPJProd { get; set; }

        [DispId(3)]
        string cSelo { get; set; }

        [DispId(4)]
        double qSelo { get; set; }

        //
        //
        //  Código de Enquadramento Legal do IPI
        //
        [DispId(5)]
        string cEnq { get; set; }

        //
        //  Código da Situação Tributária do IPI
        //
        [DispId(6)]
        string CST { get; set; }

        [DispId(7)]
        double vBC { get; set; }

        [DispId(8)]
        double pIPI { get; set; }

        [DispId(9)]
        double vIPI { get; set; }

        //Grupo por unidade
        [DispId(10)]
        double qUnid { get; set; }

        [DispId(11)]
        double vUnid { get; set; }

    }
}
