/*
 * Document record within IRegistroC405.RegistrosC460 that owns its RegistrosC470 item list.
 * COD_SIT uses the same CodSitEnum as IRegistroC100, and CPF_CNPJ and NOME_ADQ are unchecked
 * strings.
 */
using Cybevia.SINPED.Interop.Enums;
using System;
using System.Collections.Generic;

namespace Cybevia.SINPED.Interop.Interfaces.SPED
{
    public interface IRegistroC460
    {
        IList<IRegistroC470> RegistrosC470 { get; }
        string COD_MOD { get; set; }
        CodSitEnum COD_SIT { get; set; }
        string NUM_DOC { get; set; }
        DateTime DT_DOC { get; set; }
        decimal VL_DOC { get; set; }
        decimal VL_PIS { get; set; }
        decimal VL_COFINS { get; set; }
        string CPF_CNPJ { get; set; }
        string NOME_ADQ { get; set; }
    }
}
