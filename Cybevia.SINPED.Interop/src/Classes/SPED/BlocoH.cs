/*
 * Builds the H inventory block in memory: H005 inventories live inside the H001 record rather than
 * in the block itself, each H010 goes under the last H005, and each H020 under the last H010 of
 * that H005. Calls must follow that order, or an Exception names the missing parent.
 */
using System;
using Cybevia.SINPED.Interop.Interfaces.SPED;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    public class BlocoH : IBlocoH
    {
        #region Ctor

        public BlocoH()
        {
            RegistroH001 = new RegistroH001();            
        }

        #endregion

        #region IBlocoH Members

        /// <summary>
        /// Gets Registro H001.
        /// </summary>
        public IRegistroH001 RegistroH001 { get; }

        /// <summary>
        /// Cria um novo inventario.
        /// </summary>
        /// <returns></returns>
        public IRegistroH005 NovoRegistroH005()
        {
            // Storing in H001 rather than a block list means every H005 is reached through
            // RegistroH001 by the later lookups.
            IRegistroH005 registroH005 = new RegistroH005();
            RegistroH001.RegistrosH005.Add(registroH005);
            return registroH005;
        }

        /// <summary>
        /// Cria um novo registro H010.
        /// </summary>
        /// <returns>Nova instancia de Registro H010.</returns>
        public IRegistroH010 NovoRegistroH010()
        {
            if (RegistroH001.RegistrosH005.Count == 0)
                throw new Exception("Nenhum registro H005 adicionado.");

            var registroH005 = RegistroH001.RegistrosH005[RegistroH001.RegistrosH005.Count - 1];

            IRegistroH010 reg =  new RegistroH010();
            registroH005.RegistrosH010.Add(reg);
            return reg;
        }

        /// <summary>
        /// Cria um novo Registro H020.
        /// </summary>
        /// <returns>Nova instancia de Registro H020.</returns>
        public IRegistroH020 NovoRegistroH020()
        {
            if(RegistroH001.RegistrosH005.Count == 0)
                throw new Exception("Nenhum registro H005 adicionado.");

            var registroH005 = RegistroH001.RegistrosH005[RegistroH001.RegistrosH005.Count - 1];

            // Checked only on the last H005: a new H005 with no H010 yet makes this throw even if
            // earlier inventories have items.
            if(registroH005.RegistrosH010.Count== 0)
                throw new Exception("Nenhum registro H010 adicionado.");

            var registroH010 = registroH005.RegistrosH010[registroH005.RegistrosH010.Count - 1];

            IRegistroH020 reg = new RegistroH020();
            registroH010.RegistrosH020.Add(reg);
            return reg;
        }

        #endregion
    }
}
