namespace zalviBex
{
    using System;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;

    using kEscritorio.Util;
    using Stimulsoft.Report;
    using SuperNF;

    using zalviBex.Modelos;
    using zalviBex.Util;

    /// <summary>
    /// Auxiliares do programa usados pelo emissor de NFC-e: a nota do SuperNF, os códigos que ela
    /// leva, o certificado, a gaveta e os relatórios (por RelatorioUtil).
    /// </summary>
    public static partial class Programa
    {
        private static readonly Random sorteio = new Random();

        /// <summary>
        /// Siglas das UFs seguidas do código IBGE.
        /// </summary>
        private static readonly string[] codigosUF =
        {
            "RO11", "AC12", "AM13", "RR14", "PA15", "AP16", "TO17", "MA21", "PI22", "CE23", "RN24", "PB25", "PE26", "AL27",
            "SE28", "BA29", "MG31", "ES32", "RJ33", "SP35", "PR41", "SC42", "RS43", "MS50", "MT51", "GO52", "DF53"
        };

        /// <summary>
        /// Uma NF-e nova, com todas as seções criadas.
        /// </summary>
        public static NFe ObterNota()
        {
            return new NFe();
        }

        /// <summary>
        /// Código IBGE da UF: "SP" dá 35. Uma sigla desconhecida dá 0.
        /// </summary>
        public static int ObterCodigoUF(string uf)
        {
            foreach (string codigo in codigosUF)
                if (string.Equals(codigo.Substring(0, 2), (uf ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                    return int.Parse(codigo.Substring(2));
            return 0;
        }

        /// <summary>
        /// Procura o certificado digital pelo número de série nos certificados do usuário (onde
        /// frmParametros o escolhe) e devolve o número de série dele; vazio quando não o acha.
        /// </summary>
        public static string ObterCertificado(string numeroSerie)
        {
            X509Store repositorio = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            repositorio.Open(OpenFlags.ReadOnly);
            try
            {
                X509Certificate2Collection achados = repositorio.Certificates.Find(X509FindType.FindBySerialNumber, numeroSerie, false);
                return achados.Count > 0 ? achados[0].SerialNumber : "";
            }
            finally
            {
                repositorio.Close();
            }
        }

        /// <summary>
        /// Código numérico da chave de acesso (cNF): oito dígitos sorteados.
        /// </summary>
        public static int GerarCodigoNumerico()
        {
            lock (sorteio)
                return sorteio.Next(10000000, 100000000);
        }

        /// <summary>
        /// Imprime o DANFCe da venda pelo relatório de venda NFC-e (RelatorioUtil.ImprimirVenda), com
        /// a URL de consulta da nota: com visualizar, o relatório é mostrado; sem, é exportado em
        /// PDF e impresso.
        /// </summary>
        public static void ImprimirDANFCe(Venda venda, string urlNFCe, bool visualizar, string relatorio)
        {
            RelatorioUtil.ImprimirVenda(venda, urlNFCe, !visualizar, relatorio);
        }

        /// <summary>
        /// Abre a gaveta mandando o pulso ESC/POS (ESC p 0) à porta da impressora da configuração.
        /// Sem porta não há o que abrir; uma falha fica no log e não interrompe a venda.
        /// </summary>
        public static void AbrirGaveta()
        {
            string porta = AppInfo.Configuracao.PortaImpressora;
            if (string.IsNullOrEmpty(porta)) return;

            try
            {
                using (FileStream saida = new FileStream(porta, FileMode.Append, FileAccess.Write))
                    saida.Write(new byte[] { 0x1B, 0x70, 0x00, 0x19, 0xFA }, 0, 5);
            }
            catch (Exception ex)
            {
                AppInfo.Log.Error("Erro ao abrir a gaveta: " + ex.Message);
            }
        }

        /// <summary>
        /// Carrega e gera o relatório (RelatorioUtil.GerarRelatorio). Um caminho escrito a partir da
        /// pasta da aplicação, como @"\Relatorios\x.mrt", é lido nela.
        /// </summary>
        public static StiReport CarregarReport(string arquivo, string[] parametros, bool adaptarConexao)
        {
            string caminho = arquivo.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
            return RelatorioUtil.GerarRelatorio(UtilitarioAux.CaminhoAplicacao().combinarCom(caminho), parametros, adaptarConexao);
        }

        /// <summary>
        /// Manda o relatório à impressora (no stand-in do relatório, grava o que seria impresso).
        /// </summary>
        public static void AtribuirConfiguracaoImpressora(StiReport relatorio, bool exibirDialogo)
        {
            relatorio.Print(exibirDialogo);
        }

        /// <summary>
        /// Mostra o relatório gerado; modal espera a janela fechar.
        /// </summary>
        public static void ExibirRelatorio(StiReport relatorio, bool modal)
        {
            relatorio.Show(modal);
        }
    }
}
