using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace zalviBex.Util
{
    /// <summary>
    /// Arquivo INI lido e gravado diretamente (sem kernel32). Seções e chaves são comparadas sem
    /// distinguir maiúsculas; linhas iniciadas por ';' ou '#' são comentários. Uma chave ausente,
    /// ou um arquivo que não existe, lê como texto vazio.
    /// </summary>
    public class ArquivoINI
    {
        public string path;

        /// <summary>
        /// Seção desta visão, quando obtida por Sessoes[...]; IniValor lê dela.
        /// </summary>
        private string secao;

        public ArquivoINI(string arquivo)
        {
            this.path = arquivo;
        }

        /// <summary>
        /// Visão de uma seção do arquivo: Sessoes["CONFIGURACOES"].IniValor("LAYOUT").
        /// </summary>
        public SessoesINI Sessoes
        {
            get { return new SessoesINI(this); }
        }

        public class SessoesINI
        {
            private readonly ArquivoINI arquivo;

            internal SessoesINI(ArquivoINI arquivo)
            {
                this.arquivo = arquivo;
            }

            public ArquivoINI this[string secao]
            {
                get { return new ArquivoINI(arquivo.path) { secao = secao }; }
            }
        }

        /// <summary>
        /// Valor da chave nesta seção, ou o padrão quando a chave não existe.
        /// </summary>
        public string IniValor(string chave, string padrao = "")
        {
            string valor = Procurar(LerLinhas(), this.secao, chave, out _, out _);
            return valor ?? padrao;
        }

        public void Gravar(string Secao, string Chave, string Valor)
        {
            List<string> linhas = LerLinhas();
            int fimSecao;
            int linha;
            Procurar(linhas, Secao, Chave, out linha, out fimSecao);

            string texto = Chave + "=" + Valor;
            if (linha >= 0)
                linhas[linha] = texto;
            else if (fimSecao >= 0)
                linhas.Insert(fimSecao, texto);
            else
            {
                linhas.Add("[" + Secao + "]");
                linhas.Add(texto);
            }

            File.WriteAllLines(this.path, linhas, Encoding.UTF8);
        }

        public string Ler(string Secao, string Chave)
        {
            return Procurar(LerLinhas(), Secao, Chave, out _, out _) ?? "";
        }

        private List<string> LerLinhas()
        {
            return File.Exists(this.path) ? File.ReadAllLines(this.path, Encoding.UTF8).ToList() : new List<string>();
        }

        /// <summary>
        /// Devolve o valor da chave na seção (null se ausente), a linha em que está e a posição
        /// logo após a última linha não vazia da seção (-1 se a seção não existe).
        /// </summary>
        private static string Procurar(List<string> linhas, string secao, string chave, out int linha, out int fimSecao)
        {
            linha = -1;
            fimSecao = -1;
            bool naSecao = false;

            for (int i = 0; i < linhas.Count; i++)
            {
                string texto = linhas[i].Trim();

                if (texto.StartsWith("["))
                {
                    naSecao = texto.TrimEnd(']').Substring(1).Trim().Equals(secao, StringComparison.OrdinalIgnoreCase);
                    if (naSecao)
                        fimSecao = i + 1;
                    continue;
                }

                if (!naSecao || texto.Length == 0 || texto.StartsWith(";") || texto.StartsWith("#"))
                    continue;

                fimSecao = i + 1;
                int igual = texto.IndexOf('=');

                if (igual > 0 && linha < 0 && texto.Substring(0, igual).Trim().Equals(chave, StringComparison.OrdinalIgnoreCase))
                    linha = i;
            }

            return linha < 0 ? null : linhas[linha].Substring(linhas[linha].IndexOf('=') + 1).Trim();
        }
    }
}
