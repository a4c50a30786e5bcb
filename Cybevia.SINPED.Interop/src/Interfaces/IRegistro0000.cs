/*
 * Holds names, tax identifiers, location codes, enum-coded fields and a start/end date pair.
 * Identifiers stay strings, so leading zeros are kept.
 */
using Cybevia.SINPED.Interop.Enums;
using System;

namespace Cybevia.SINPED.Interop.Interfaces
{
    public interface IRegistro0000
    {
        CodVerEnum COD_VER { get; set; }
        CodFinEnum COD_FIN { get; set; }
        string NOME { get; set; }
        string CNPJ { get; set; }
        string CPF { get; set; }
        string UF { get; set; }
        string IE { get; set; }
        string COD_MUN { get; set; }
        string IM { get; set; }
        string SUFRAMA { get; set; }
        IndPerfilEnum IND_PERFIL { get; set; }
        IndAtivEnum IND_ATIV { get; set; }
        /// <summary>
        /// Nothing here makes DT_INI come on or before DT_FIN.
        /// </summary>
        DateTime DT_INI { get; set; }
        DateTime DT_FIN { get; set; }
    }
}
