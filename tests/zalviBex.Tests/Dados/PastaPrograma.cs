using System;
using System.IO;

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
        }
    }
}
