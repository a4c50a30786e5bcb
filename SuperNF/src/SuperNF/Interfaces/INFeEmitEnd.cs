/*
 * Issuer address group published to COM under a fixed Guid, with DispIds 1 to 11 following
 * declaration order.
 */
using System.Runtime.InteropServices;

namespace SuperNF.Interfaces
{
    /// <summary>
    /// Types are mixed: cMun is an int, while CEP, nro, fone and cPais are strings, so any leading
    /// zeros or punctuation in them stay exactly as the caller supplies them.
    /// </summary>
    [Guid("30455B78-B9EE-425F-9233-E0A24A16FE13")]
    public interface INFeEmitEnd
    {
        //
        //     telefone
        //
        [DispId(1)]
        string fone { get; set; }

        //
        //    CEP	
        //
        [DispId(2)]
        string CEP { get; set; }
        //
        //    Logradouro	
        //
        [DispId(3)]
        string xLgr { get; set; }
        //
        //    Número	
        //
        [DispId(4)]
        string nro { get; set; }
        //
        //    Complemento	
        //
        [DispId(5)]
        string xCpl { get; set; }
        //
        //    Bairro	
        //
        [DispId(6)]
        string xBairro { get; set; }
        //
        //    Código do Municipio	
        //
        [DispId(7)]
        int cMun { get; set; }
        //
        //    Nome do Municipio	
        //
        [DispId(8)]
        string xMun { get; set; }
        //
        //    Estado
        //
        [DispId(9)]
        string UF { get; set; }

        /// <summary>
        /// Código do país
        /// </summary>
        [DispId(10)]
        string cPais { get; set; }
        
        /// <summary>
        /// Nome do país
        /// </summary>
        [DispId(11)]
        string xPais { get; set; }
    }
}
