/*
 * Holds the 1001 record's IND_MOV flag and a list of 1010 records, created empty here and filled
 * through Bloco1.NovoRegistro1010.
 */
using System.Collections.Generic;
using Cybevia.SINPED.Interop.Enums;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Representa o Registro 1001.
    /// </summary>
    public class Registro1001 : IRegistro1001
    {
        public Registro1001()
        {
            Registros1010 = new List<IRegistro1010>();
        }

        public IndMovEnum IND_MOV { get; set; }

        public IList<IRegistro1010> Registros1010 { get; }
    }
}
