using System;
using System.IO;

namespace zalviBex
{
    /// <summary>
    /// Pastas onde o PAF-ECF grava os arquivos que gera.
    /// </summary>
    public static class Pastas
    {
        /// <summary>
        /// Pastas locais, dentro da pasta do programa; são criadas quando ainda não existem.
        /// </summary>
        public static class Local
        {
            /// <summary>
            /// Arquivos da memória fiscal (LMFC, LMFS, espelho da MFD, arquivo MF).
            /// </summary>
            public static string ObterPastaMF()
            {
                return Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MF")).FullName;
            }

            /// <summary>
            /// Arquivo com os registros do PAF-ECF.
            /// </summary>
            public static string ObterPastaPAF()
            {
                return Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PAF")).FullName;
            }
        }
    }
}
