using System;

namespace zalviBex.Modelos
{
    /// <summary>
    /// Modelo para indexar as sequencias do sistemas que tratam da sincronização de dados.
    /// Este modelo não é sincronizavel.
    /// </summary>
    public class Sincronizacao
    {
        #region Propriedade: Id
        /// <summary>
        /// Identificador.
        /// </summary>
        public virtual Int32 Id
        {
            get;
            set;
        }
        #endregion

        #region Propriedade: Tabela
        /// <summary>
        /// A chave da tabela para sincronização.
        /// </summary>
        public virtual String Tabela
        {
            // One key per synchronized table; its counter is Sequencia.
            get;
            set;
        }
        #endregion

        #region Propriedade: Sequencia
        /// <summary>
        /// A sequencia das ultimas alterações ja realizadas para envio ao servidor.
        /// </summary>
        public virtual Int64 Sequencia
        {
            // Last change sequence already handled for sending; Int64 like
            // RegraFiscal.SequenciaSincronizacao.
            get;
            set;
        }
        #endregion
    }
}
