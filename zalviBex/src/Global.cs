using System;
using System.Diagnostics;
using kEscritorio.Util;

namespace zalviBex
{
    /// <summary>
    /// Caminhos de configuração e registro de eventos do aplicativo.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// Pasta dos arquivos de configuração: a pasta do programa.
        /// </summary>
        public static string ConfiguracoesPath
        {
            get { return UtilitarioAux.CaminhoAplicacao(); }
        }

        /// <summary>
        /// Arquivo XML das configurações do SAT/NF (modelo do documento fiscal).
        /// </summary>
        public const string ConfiguracoesSATFile = "ConfiguracoesSAT.xml";

        public static readonly EventosAplicacao AplicacaoEventos = new EventosAplicacao();
    }

    /// <summary>
    /// Registra no log o início e o fim das rotinas demoradas do caixa.
    /// </summary>
    public class EventosAplicacao
    {
        private string evento;
        private readonly Stopwatch relogio = new Stopwatch();

        public void RegistrarEvento(string descricao)
        {
            evento = descricao;
            relogio.Restart();
            AppInfo.Log.Info(descricao);
        }

        public void FinalizarEvento()
        {
            AppInfo.Log.Info(string.Format("{0}: concluído em {1} ms.", evento, relogio.ElapsedMilliseconds));
        }
    }
}
