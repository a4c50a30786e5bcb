/*
 * Declares its own Int32 Id rather than deriving ModeloSincronizacao, and stores the update date
 * and its hour as separate fields.
 */
using System;

namespace zalviBex.Modelos
{
    public class Estoque
    {
        public virtual Int32 Id { get; set; }

        public virtual DateTime DataAtualizacao { get; set; }

        public virtual String HoraAtualizacao { get; set; }

        public virtual String NumeroSerie { get; set; }
    }
}
