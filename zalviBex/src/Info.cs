/*
 * Loads startup settings from two INI files in the application folder and publishes them through
 * static properties of Info and AppInfo. CarregarInformacoes must run first, because it opens
 * zalviBex.Config into the shared static field that CarregaLayout and
 * CarregaConfiguracaoConexaoCentroDados read. The connection loader always builds the local
 * connection. Depending on the work mode, it then builds a separate data-center connection or
 * reuses the local one. The dev mode is derived last, from OpcoesCaixa.Config.
 */
using kEscritorio.Util;
using zalviBex.Util;

namespace zalviBex
{
    /// <summary>
    /// Reads zalviBex.Config and OpcoesCaixa.Config from the application folder and publishes layout,
    /// connections and mode through Info and AppInfo.
    /// </summary>
    public static class Info
    {
        /// <summary>
        /// Null until CarregarInformacoes assigns it, so both private loaders must only be called
        /// after that.
        /// </summary>
        private static ArquivoINI ArquivoConfiguracoes = null;

        /// <summary>
        /// Propriedade que informa o tipo de organização do arquivo do Layout
        /// </summary>
        public static PdvLayout Layout { get; set; }

        /// <summary>
        /// Propriedade que esta sendo utilizado na implementacao de Modo Balcão
        /// </summary>
        public static ModoTrabalhoEnum ModoTrabalho { get; set; }

        /// <summary>
        /// Metodo para carregar os dados e fazer as devidas atribuicoes
        /// </summary>
        public static void CarregarInformacoes()
        {
            ArquivoConfiguracoes = new ArquivoINI(UtilitarioAux.CaminhoAplicacao().combinarCom("zalviBex.Config"));

            CarregaLayout();
            CarregaConfiguracaoConexaoCentroDados();

            ArquivoINI arquivoOpcoes = new ArquivoINI(UtilitarioAux.CaminhoAplicacao().combinarCom("OpcoesCaixa.Config"));
            // Only the OPCOESCAIXA section is read, and only for its DEV-MODE key.
            ArquivoINI opcoesCaixa = arquivoOpcoes.Sessoes["OPCOESCAIXA"];

            string devMode = opcoesCaixa.IniValor("DEV-MODE");
            // Any value other than "D" or "R", including an empty one, falls through to
            // DevModeInvalido.
            if (devMode.IgualIC("D"))
            {
                AppInfo.TipoDevMode = IniOpcoesCaixa.DevModeDevelopment;
            }
            else if (devMode.IgualIC("R"))
            {
                AppInfo.TipoDevMode = IniOpcoesCaixa.DevModeRelease;
            }
            else
            {
                AppInfo.TipoDevMode = IniOpcoesCaixa.DevModeInvalido;
            }
            // DevMode comes from comparing the stored code with DevModeRelease, so its result
            // depends on how the three constants are numbered, not on which branch was taken.
            AppInfo.DevMode = AppInfo.TipoDevMode > IniOpcoesCaixa.DevModeRelease;
        }

        private static void CarregaConfiguracaoConexaoCentroDados()
        {
            // Read before the local connection is built but only used afterwards to choose between
            // server and local mode.
            string modoTrabalho = ArquivoConfiguracoes.Sessoes["CONFIGURACOES"].IniValor("MODO-TRABALHO");
            DadosConexao dadosConexaoLocal = new DadosConexao();

            ArquivoINI secaoConexao = ArquivoConfiguracoes.Sessoes["DATABASE-CONEXAO"];
            dadosConexaoLocal.TipoConexao = secaoConexao.IniValor("TIPO-BANCO").TextoParaEnum<BancoDadosEnum>();
            dadosConexaoLocal.Servidor = secaoConexao.IniValor("HOST");
            dadosConexaoLocal.Porta = secaoConexao.IniValor("PORTA");
            dadosConexaoLocal.NomeBanco = secaoConexao.IniValor("DATABASE");
            dadosConexaoLocal.Usuario = secaoConexao.IniValor("USUARIO");
            dadosConexaoLocal.Senha = secaoConexao.IniValor("SENHA");
            // Only the driver and dialect keys have fallbacks, to the SQLite defaults; the other
            // keys get none here.
            dadosConexaoLocal.FabricaDrivers = secaoConexao.IniValor("FABRICA-DRIVERS", DadosConexao.NhFabricaSQLite);
            dadosConexaoLocal.FabricaDialetos = secaoConexao.IniValor("FABRICA-DIALETOS", DadosConexao.NhDialetoSQLite);

            AppInfo.ConexaoLocal = dadosConexaoLocal;

            // Only "1" selects server mode; any other value, or a missing key, selects local mode.
            if (modoTrabalho.IgualIC("1"))
            {
                Info.ModoTrabalho = ModoTrabalhoEnum.Servidor;
                DadosConexao dadosConexaoServidor = new DadosConexao();

                // Reads the same keys, with the same SQLite fallbacks, as the local section.
                secaoConexao = ArquivoConfiguracoes.Sessoes["DATABASE-CONEXAO-CENTRODADOS"];
                dadosConexaoServidor.TipoConexao = secaoConexao.IniValor("TIPO-BANCO").TextoParaEnum<BancoDadosEnum>();
                dadosConexaoServidor.Servidor = secaoConexao.IniValor("HOST");
                dadosConexaoServidor.Porta = secaoConexao.IniValor("PORTA");
                dadosConexaoServidor.NomeBanco = secaoConexao.IniValor("DATABASE");
                dadosConexaoServidor.Usuario = secaoConexao.IniValor("USUARIO");
                dadosConexaoServidor.Senha = secaoConexao.IniValor("SENHA");
                dadosConexaoServidor.FabricaDrivers = secaoConexao.IniValor("FABRICA-DRIVERS", DadosConexao.NhFabricaSQLite);
                dadosConexaoServidor.FabricaDialetos = secaoConexao.IniValor("FABRICA-DIALETOS", DadosConexao.NhDialetoSQLite);

                AppInfo.ConexaoServidor = dadosConexaoServidor;
            }
            else
            {
                Info.ModoTrabalho = ModoTrabalhoEnum.Local;
                // In local mode, code that asks for the server connection receives the local
                // settings.
                AppInfo.ConexaoServidor = AppInfo.ConexaoLocal;
            }
        }

        private static void CarregaLayout()
        {
            string layout = ArquivoConfiguracoes.Sessoes["CONFIGURACOES"].IniValor("LAYOUT");
            // The LAYOUT name from CONFIGURACOES is handed to PdvLayout to build the layout.
            Layout = PdvLayout.CarregarLayout(layout);
        }
    }
}
