using System;
using System.IO;
using MySql.Data.MySqlClient;
using zalviBex.Util;
using zalviBex.Util.Helpers;

namespace zalviBex.Tests.Dados
{
    /// <summary>
    /// A program folder in a temp directory (the build output with the shipped config, layout and report files),
    /// run in its own AppDomain so the program's folder is that directory and its static state
    /// (AppInfo, Info) starts fresh.
    /// </summary>
    public sealed class PastaPrograma : IDisposable
    {
        public string Pasta { get; } = Path.Combine(Path.GetTempPath(), "zalviBex-" + Guid.NewGuid().ToString("N"));
        private AppDomain dominio;
        private string bancoServidor, conexaoServidor;

        public PastaPrograma()
        {
            string origem = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string arquivo in Directory.GetFiles(origem, "*", SearchOption.AllDirectories))
                if (!arquivo.EndsWith(".pdb"))
                {
                    string destino = Path.Combine(Pasta, arquivo.Substring(origem.Length).TrimStart(Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(destino));
                    // The native stand-ins are linked, not copied: a copy would be a second library
                    // with its own state, and Mono binds a DllImport to whichever copy it finds loaded.
                    if (arquivo.EndsWith(".so"))
                        symlink(arquivo, destino);
                    else
                        File.Copy(arquivo, destino);
                }
        }

        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern int symlink(string alvo, string link);

        /// <summary>Replaces a line "KEY=..." of a shipped config file.</summary>
        public void Alterar(string arquivo, string chave, string valor)
        {
            string caminho = Path.Combine(Pasta, arquivo);
            string[] linhas = File.ReadAllLines(caminho);
            for (int i = 0; i < linhas.Length; i++)
                if (linhas[i].StartsWith(chave + "="))
                    linhas[i] = chave + "=" + valor;
            File.WriteAllLines(caminho, linhas);
        }

        /// <summary>
        /// Data-center mode over a database of the folder's own, created empty on the MariaDB
        /// server that zalviBex.Config names (the user needs rights on zalvibex_*, as .ci/run
        /// grants) and dropped with the folder: the test sees no rows of another test or an
        /// earlier run, and leaves the server as it found it.
        /// </summary>
        public void CentroDeDados()
        {
            var ini = new ArquivoINI(Path.Combine(Pasta, "zalviBex.Config"));
            const string secao = "DATABASE-CONEXAO-CENTRODADOS";
            conexaoServidor = ConnectionStringHelper.GetConnectionString(BancoDadosEnum.MySQL, ini.Ler(secao, "HOST"),
                ini.Ler(secao, "USUARIO"), ini.Ler(secao, "SENHA"), "", ini.Ler(secao, "PORTA"));
            bancoServidor = "zalvibex_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            ExecutarNoServidor("CREATE DATABASE `" + bancoServidor + "`");
            Alterar("zalviBex.Config", "MODO-TRABALHO", "1");
            Alterar("zalviBex.Config", "DATABASE", bancoServidor);
        }

        private void ExecutarNoServidor(string sql)
        {
            using (var banco = new MySqlConnection(conexaoServidor))
            using (var comando = new MySqlCommand(sql, banco))
            {
                banco.Open();
                comando.ExecuteNonQuery();
            }
        }

        public Programa Iniciar()
        {
            return Iniciar<Programa>();
        }

        /// <summary>Creates the given runner of the program's code inside the folder's AppDomain.</summary>
        public T Iniciar<T>() where T : MarshalByRefObject
        {
            dominio = AppDomain.CreateDomain(Pasta, null, new AppDomainSetup { ApplicationBase = Pasta });
            return (T)dominio.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        public void Dispose()
        {
            if (dominio != null)
                AppDomain.Unload(dominio);
            try { Directory.Delete(Pasta, true); } catch (IOException) { }
            if (bancoServidor != null)
                ExecutarNoServidor("DROP DATABASE IF EXISTS `" + bancoServidor + "`");
        }
    }
}
