using System;
using System.IO;

namespace kEscritorio.Util
{
    /// <summary>
    /// Auxiliares de caminho e de texto usados na leitura dos arquivos de configuração.
    /// </summary>
    public static class UtilitarioAux
    {
        /// <summary>
        /// Pasta da aplicação, onde ficam zalviBex.Config, OpcoesCaixa.Config e o banco local.
        /// </summary>
        public static string CaminhoAplicacao()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Junta um caminho a este, como Path.Combine.
        /// </summary>
        public static string combinarCom(this string caminho, string outro)
        {
            return Path.Combine(caminho, outro);
        }

        /// <summary>
        /// Compara dois textos ignorando maiúsculas e minúsculas.
        /// </summary>
        public static bool IgualIC(this string texto, string outro)
        {
            return string.Equals(texto, outro, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converte o texto no membro do enum com esse nome, ignorando maiúsculas e minúsculas.
        /// Texto vazio (chave ausente no arquivo) devolve o valor padrão do enum; texto que não é
        /// um membro lança ArgumentException.
        /// </summary>
        public static T TextoParaEnum<T>(this string texto) where T : struct
        {
            if (string.IsNullOrWhiteSpace(texto))
                return default(T);

            return (T)Enum.Parse(typeof(T), texto.Trim(), true);
        }
    }
}
