using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    /// <summary>
    /// DispIds run from 1 to 9 but not in declaration order. IM is 9, though it is declared before
    /// CRT (7) and CNAE (8). Keep each number when reordering members.
    /// </summary>
    [Guid("E5D9678C-7E0F-4D2E-900E-1EB53D7D6EB8")]
    public interface INFeEmit
    {
        //
        //  CNPJ ou CPF
        //
        [DispId(1)]
        string CNPJCPF { get; set; }

        //
        //  Inscrição Estadual
        //
        [DispId(2)]
        string IE { get; set; }

        //
        //  Inscrição Estadual do Substituto Tributário
        //
        [DispId(3)]
        string IEST { get; set; }

        //
        //  Razão Social ou Nome
        //
        [DispId(4)]
        string xNome { get; set; }

        //
        //  Nome Fantasia
        //
        [DispId(5)]
        string xFant { get; set; }

        //
        //  Grupo de Endereço
        //
        [DispId(6)]
        INFeEmitEnd End { get; set; }

        //
        // Inscrição Municipal
        //
        [DispId(9)]
        string IM { get; set; }
        
        //*******************************************************************
        // Para envio da NF-e
        //*******************************************************************

        //
        //  Código de Regime Tributário
        //
        [DispId(7)]
        string CRT { get; set; }

        //
        // CNAE
        //
        [DispId(8)]
        string CNAE { get; set; }

    }
}
