using System.Collections.Generic;
using Cybevia.SINPED.Interop.Interfaces;
using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Registros do bloco 0.
    /// </summary>
    public class Bloco0 : IBloco0
    {
        #region Ctors

        /// <summary>
        /// Every record and list is created here, so no property is null on a new block. The
        /// private setters keep callers from swapping any of them out later.
        /// </summary>
        public Bloco0()
        {
            Registro0000 = new Registro0000();
            Registro0001 = new Registro0001();
            Registro0005 = new Registro0005();
            Registro0100 = new Registro0100();
            // Records 0150, 0190 and 0200 are held as lists that start empty; the other records
            // are single instances.
            Registros0150 = new List<IRegistro0150>();
            Registros0190 = new List<IRegistro0190>();
            Registros0200 = new List<IRegistro0200>();
            Registro0300 = new Registro0300();
            Registro0305 = new Registro0305();
            Registro0400 = new Registro0400();
            Registro0450 = new Registro0450();
            Registro0460 = new Registro0460();
            Registro0500 = new Registro0500();
            Registro0600 = new Registro0600();
        }

        #endregion

        #region IBloco0 Members

        /// <summary>
        /// Gets Registro 0000. 
        /// </summary>
        public IRegistro0000 Registro0000 { get; private set; }

        /// <summary>
        /// Gets Registro 0001.
        /// </summary>
        public IRegistro0001 Registro0001 { get; private set; }

        /// <summary>
        /// Gets Registro 0005. 
        /// </summary>
        public IRegistro0005 Registro0005 { get; private set; }

        /// <summary>
        /// Gets Registro 0100. 
        /// </summary>
        public IRegistro0100 Registro0100 { get; private set; }

        /// <summary>
        /// Gets Registro 0150.
        /// </summary>
        public IList<IRegistro0150> Registros0150 { get; private set; }

        /// <summary>
        /// Gets Registro 0190. 
        /// </summary>
        public IList<IRegistro0190> Registros0190 { get; private set; }

        /// <summary>
        /// Gets Registro 0200. 
        /// </summary>
        public IList<IRegistro0200> Registros0200 { get; private set; }

        /// <summary>
        /// Gets Registro 0300. 
        /// </summary>
        public IRegistro0300 Registro0300 { get; private set; }

        /// <summary>
        /// Gets Registro 0305.
        /// </summary>
        public IRegistro0305 Registro0305 { get; private set; }

        /// <summary>
        /// Gets Registro 0400. 
        /// </summary>
        public IRegistro0400 Registro0400 { get; private set; }

        /// <summary>
        /// Gets Registro 0450. 
        /// </summary>
        public IRegistro0450 Registro0450 { get; private set; }

        /// <summary>
        /// Gets Registro 0460. 
        /// </summary>
        public IRegistro0460 Registro0460 { get; private set; }

        /// <summary>
        /// Gets Registro 0500.
        /// </summary>
        public IRegistro0500 Registro0500 { get; private set; }

        /// <summary>
        /// Gets Registro 0600. 
        /// </summary>
        public IRegistro0600 Registro0600 { get; private set; }

        /// <summary>
        /// Cria nova instancia de Registro0150.
        /// </summary>
        /// <returns>Nova instancia criada de Registro0150.</returns>
        public IRegistro0150 NovoRegistro0150()
        {
            // The record is appended before it is returned, so the caller fills in the same
            // instance the block holds. Each call adds another entry, with no check for
            // duplicates.
            var reg0150 = new Registro0150();
            Registros0150.Add(reg0150);
            return reg0150;
        }

        /// <summary>
        /// Cria nova instancia de Registro0200.
        /// </summary>
        /// <returns>Nova instancia criada de Registro0200.</returns>
        public IRegistro0200 NovoRegistro0200()
        {
            // Same pattern as NovoRegistro0150: the record is appended last and returned for the
            // caller to fill in.
            var reg0200 = new Registro0200();
            Registros0200.Add(reg0200);
            return reg0200;
        }

        /// <summary>
        /// Cria nova instancia de Registro0190.
        /// </summary>
        /// <returns>Nova instancia criada de Registro0190.</returns>
        public IRegistro0190 NovoRegistro0190()
        {
            // Same pattern: each call appends one more 0190 to the end of the list.
            var reg0190 = new Registro0190();
            Registros0190.Add(reg0190);
            return reg0190;
        }
        #endregion
    }
}
