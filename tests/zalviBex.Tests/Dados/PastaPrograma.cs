using System;
using System.IO;

namespace zalviBex.Tests.Dados
{
    /// <summary>
    /// A program folder in a temp directory (the build output with the shipped config files),
    /// run in its own AppDomain so the program's folder is that directory and its static state
    /// (AppInfo, Info) starts fresh.
    /// </summary>
    public sealed class PastaPrograma : IDisposable
    {
        public string Pasta { get; } = Path.Combine(Path.GetTempPath(), "zalviBex-" + Guid.NewGuid().ToString("N"));
        private AppDomain dominio;

        public PastaPrograma()
        {
            Directory.CreateDirectory(Pasta);
            foreach (string arquivo in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                if (!arquivo.EndsWith(".pdb"))
                    File.Copy(arquivo, Path.Combine(Pasta, Path.GetFileName(arquivo)));
            // The screens' layout (Layout/) ships beside the exe too.
            string layout = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Layout");
            foreach (string arquivo in Directory.GetFiles(layout, "*", SearchOption.AllDirectories))
            {
                string destino = Path.Combine(Pasta, "Layout", arquivo.Substring(layout.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(destino));
                File.Copy(arquivo, destino);
            }
        }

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
