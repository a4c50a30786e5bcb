/*
 * Checks how the program reads its shipped configuration. The first two tests start the program's
 * own loading code in a fresh copy of the program folder: one with the files as shipped, the other
 * after editing two keys. They compare the flattened results that Programa returns. The last two
 * tests call the INI reader and the text-to-enum helper directly, on a temporary file and on
 * literal strings.
 */
using System;
using Xunit;
using kEscritorio.Util;
using zalviBex.Util;

namespace zalviBex.Tests.Dados
{
    public class ConfiguracaoTests
    {
        [Fact]
        public void InfoLeConfiguracaoEnviadaEmModoLocal()
        {
            using (var pasta = new PastaPrograma())
            {
                // Iniciar makes a new AppDomain based in the temporary folder, so the program
                // reads that folder's config with its static state starting empty.
                var info = pasta.Iniciar().CarregarInformacoes();

                Assert.Equal("Local", info["Modo"]);
                Assert.Equal("SQLite|banco.db|||||NHibernate.Driver.SQLite20Driver|NHibernate.Dialect.SQLiteDialect", info["Local"]);
                // "True" means the local and server connections are the same object in local mode.
                Assert.Equal("True", info["MesmaConexao"]);
                Assert.Equal(IniOpcoesCaixa.DevModeDevelopment.ToString(), info["TipoDevMode"]);
                Assert.Equal("True", info["DevMode"]);
                Assert.StartsWith(System.IO.Path.Combine(pasta.Pasta, "Layout", "Padrao"), info["Layout"]);
            }
        }

        [Fact]
        public void InfoLeServidorEmModoCentroDeDados()
        {
            using (var pasta = new PastaPrograma())
            {
                // The edits must come before Iniciar. Alterar only rewrites lines that start with
                // "KEY=", so each key must already exist in the shipped file.
                pasta.Alterar("zalviBex.Config", "MODO-TRABALHO", "1");
                pasta.Alterar("OpcoesCaixa.Config", "DEV-MODE", "r");
                var info = pasta.Iniciar().CarregarInformacoes();

                Assert.Equal("Servidor", info["Modo"]);
                // The parts are in the order Descrever joins them: type, server, port, database,
                // user, password, driver and dialect.
                Assert.Equal("MySQL|127.0.0.1|3306|zalvibex|zalvibex|zalvibex|NHibernate.Driver.MySqlDataDriver|NHibernate.Dialect.MySQLDialect", info["Servidor"]);
                Assert.Equal("SQLite|banco.db|||||NHibernate.Driver.SQLite20Driver|NHibernate.Dialect.SQLiteDialect", info["Local"]);
                Assert.Equal(IniOpcoesCaixa.DevModeRelease.ToString(), info["TipoDevMode"]);
                Assert.Equal("False", info["DevMode"]);
            }
        }

        [Fact]
        public void ArquivoIniLeSecoesChavesEPadroes()
        {
            string arquivo = System.IO.Path.GetTempFileName();
            try
            {
                // The lines cover a comment, a value with spaces around it, an empty value and two
                // sections.
                System.IO.File.WriteAllLines(arquivo, new[] { "; comentario", "[Geral]", "Nome = Caixa 1 ", "Vazia=", "[Outra]", "Nome=Outro" });
                var ini = new ArquivoINI(arquivo);

                // Upper-case section and lower-case key: lookups are expected to ignore case and
                // to trim the value.
                Assert.Equal("Caixa 1", ini.Sessoes["GERAL"].IniValor("nome"));
                // A key that is present but empty gives "", not the default.
                Assert.Equal("", ini.Sessoes["Geral"].IniValor("Vazia", "padrao"));
                Assert.Equal("padrao", ini.Sessoes["Geral"].IniValor("Ausente", "padrao"));
                // A missing section and a missing file both read as "" and do not throw.
                Assert.Equal("", ini.Ler("Nenhuma", "Nome"));
                Assert.Equal("", new ArquivoINI(arquivo + ".nao-existe").Ler("Geral", "Nome"));

                // These calls overwrite a key, add a key and add a section, then read the values
                // back through the same object.
                ini.Gravar("Geral", "Nome", "Caixa 2");
                ini.Gravar("Geral", "Nova", "1");
                ini.Gravar("Terceira", "Chave", "x");
                Assert.Equal("Caixa 2", ini.Ler("Geral", "Nome"));
                Assert.Equal("1", ini.Ler("Geral", "Nova"));
                Assert.Equal("Outro", ini.Ler("Outra", "Nome"));
                Assert.Equal("x", ini.Ler("Terceira", "Chave"));
            }
            finally
            {
                System.IO.File.Delete(arquivo);
            }
        }

        [Fact]
        public void TextoParaEnumAceitaNomeSemCaixaVazioDaPadraoEOutroFalha()
        {
            // The match ignores case, an empty text gives SQLite, and an unknown name throws
            // ArgumentException.
            Assert.Equal(BancoDadosEnum.MySQL, "mysql".TextoParaEnum<BancoDadosEnum>());
            Assert.Equal(BancoDadosEnum.SQLite, "".TextoParaEnum<BancoDadosEnum>());
            Assert.Throws<ArgumentException>(() => "Oracle".TextoParaEnum<BancoDadosEnum>());
        }
    }
}
