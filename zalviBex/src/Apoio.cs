// Apoio das telas de venda: mensagens, textos, arredondamento, formatos da bobina, leitura da
// configuração dos equipamentos e o código lido pelo caixa, com os nomes pelos quais as telas os
// chamam.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ACBrFramework.BAL;
using Singletons;
using zalviBex.Enums;
using zalviBex.Modelos;

namespace zalviBex
{
    /// <summary>
    /// Caixas de mensagem do PDV.
    /// </summary>
    public static partial class Help
    {
        public static DialogResult ShowMessageBox(string texto)
        {
            return MessageBox.Show(texto, AppInfo.MsgPDV);
        }

        public static DialogResult ShowMessageBox(string texto, string titulo, MessageBoxButtons botoes, MessageBoxIcon icone)
        {
            return MessageBox.Show(texto, titulo, botoes, icone);
        }
    }

    /// <summary>
    /// Mensagens das telas do caixa.
    /// </summary>
    public static partial class Mensagem
    {
        public const string InformeNumeroItem = "Informe o número do item.";
        public const string NumeroInformadoNumerico = "O número do item deve ser numérico.";
        public const string ItemInformadoInexistente = "O item informado não existe nesta venda.";
        public const string ItemInformadoJaFoiCancelado = "O item informado já foi cancelado.";
        public const string ConfirmarCancelamentoItem = "Confirma o cancelamento do item?";
        public const string SimNao = "Confirmação";
        public const string TituloPadrao = AppInfo.MsgPDV;
    }

    /// <summary>
    /// Textos fixos da consulta de produtos e do cálculo dos tributos do item.
    /// </summary>
    public static partial class Constantes
    {
        public const string PRODUTONAOENCONTRADO_TEXTO = "Produto não encontrado. {0}";
        public const string NAO_PRODUTO_PESQUISADO_TEXTO = "O produto não tem NCM informado.";
        public const string NCM_NAO_ENCONTRADO_TEXTO = "NCM {0} não encontrado na tabela de tributos.";
    }

    /// <summary>
    /// Textos das telas. O PDV tem um só idioma, o português em que os textos já estão escritos,
    /// e eles voltam como estão.
    /// </summary>
    public static class LanguageHelpers
    {
        public static string GetString(string texto)
        {
            return texto;
        }
    }

    public static partial class Global
    {
        /// <summary>
        /// Valor com o número de casas pedido: arredondado (a metade para cima) quando arredondar
        /// é true, senão truncado, como o arredondamento e o truncamento dos ECF. Ex.: 2,345 com 2
        /// casas dá 2,35 arredondado e 2,34 truncado.
        /// </summary>
        public static decimal Arredondar(decimal valor, int casas, bool arredondar)
        {
            if (arredondar)
                return Math.Round(valor, casas, MidpointRounding.AwayFromZero);

            decimal fator = 1m;
            for (int i = 0; i < casas; i++)
                fator *= 10m;
            return Math.Truncate(valor * fator) / fator;
        }
    }

    public static class CtrlHelpers
    {
        /// <summary>
        /// Número escrito num campo da tela, na cultura atual ("1,5" em pt-BR). Texto que não é
        /// número dá false e 0.
        /// </summary>
        public static bool TextoParaDecimal(string texto, out decimal valor)
        {
            return decimal.TryParse(texto, out valor);
        }

        /// <summary>
        /// Volta o cursor normal depois de uma espera.
        /// </summary>
        public static void TrataCursor(Form tela)
        {
            Cursor.Current = Cursors.Default;
            tela.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Formatos dos valores e quantidades mostrados na bobina da tela.
    /// </summary>
    public static class Estado
    {
        public static string fmtValor(object registro, decimal valor)
        {
            return valor.ToString("N2");
        }

        public static string fmtQtd(VendaItem item, decimal quantidade)
        {
            return quantidade.ToString("0.###");
        }
    }

    public static class TextoExtensoes
    {
        /// <summary>
        /// O texto centralizado numa linha de colunas caracteres; um texto maior fica como está.
        /// </summary>
        public static string PadRoundPlus(this string texto, int colunas)
        {
            texto = texto ?? "";
            return texto.PadLeft((colunas + texto.Length) / 2).PadRight(colunas);
        }

        /// <summary>
        /// Os primeiros caracteres do texto, até a quantidade pedida.
        /// </summary>
        public static string First(this string texto, int quantidade)
        {
            texto = texto ?? "";
            return texto.Length <= quantidade ? texto : texto.Substring(0, quantidade);
        }
    }

    /// <summary>
    /// Erro de regra do PDV, mostrado ao operador com a sua mensagem.
    /// </summary>
    public class zalviBexException : Exception
    {
        public zalviBexException(string mensagem) : base(mensagem)
        {
        }
    }

    /// <summary>
    /// Para onde vão as teclas do fechamento da venda: o código do título ou o valor.
    /// </summary>
    public enum ToggleState
    {
        CodCliente,
        Valor
    }

    /// <summary>
    /// Faixa com a imagem de topo das janelas de diálogo.
    /// </summary>
    public class ImagemTopoCtrl : UserControl
    {
        public ImagemTopoCtrl()
        {
            BackgroundImage = ImageResources.TopoAzul;
            BackgroundImageLayout = ImageLayout.Stretch;
        }
    }
}

namespace zalviBex.Helpers
{
    /// <summary>
    /// Dados da balança lidos da configuração do terminal.
    /// </summary>
    public static class EquipamentoHelper
    {
        public static ModeloBalancaEnum ModeloBalanca(Configuracao cfg)
        {
            return cfg.ModeloBalanca;
        }

        /// <summary>
        /// Bits de dados da serial: 8, o das balanças, que a configuração não guarda; 0 sem
        /// balança.
        /// </summary>
        public static int BitsBalanca(Configuracao cfg)
        {
            return cfg.ModeloBalanca == ModeloBalancaEnum.Nenhum ? 0 : 8;
        }

        public static string PortaBalanca(Configuracao cfg)
        {
            return cfg.PortaBalanca;
        }

        public static int BaudBalanca(Configuracao cfg)
        {
            return cfg.VelocidadeBalanca;
        }

        /// <summary>
        /// Intervalo (ms) das leituras automáticas: o timeout da balança com a captura automática
        /// ligada, senão 0 (a balança só é lida quando o caixa pede).
        /// </summary>
        public static int IntervaloBalanca(Configuracao cfg)
        {
            return cfg.CapturaAutomaticaBalanca ? cfg.TimeoutBalanca : 0;
        }

        /// <summary>
        /// Primeiro dígito das etiquetas da balança; 0 ou menos desliga o reconhecimento.
        /// </summary>
        public static int EtiquetaBalanca(Configuracao cfg)
        {
            return cfg.PrefixoEtiquetaBalanca;
        }

        public static TipoCapturaEtiquetaBalancaEnum TipoEtiquetaBalanca(Configuracao cfg)
        {
            return cfg.TipoCapturaEtiquetaBalanca;
        }

        public static decimal PesoBalanca(LePesoEventArgs e)
        {
            return e.Peso;
        }

        public static string FormatarException(Exception ex)
        {
            return ex.InnerException == null ? ex.Message : ex.Message + " " + ex.InnerException.Message;
        }
    }
}

namespace zalviBex.Classes
{
    /// <summary>
    /// Código lido pelo caixa (digitado, do leitor ou da etiqueta da balança), sem espaços.
    /// </summary>
    public class InfoCodigoBarra
    {
        public InfoCodigoBarra(string codigoBarra)
        {
            Codigo = (codigoBarra ?? "").Trim();
        }

        public string Codigo { get; private set; }
    }
}

namespace zalviBex.ExcecoesPersonalizadas
{
    public enum DispararExcecao
    {
        Atencao
    }

    public static class MensagemPadrao
    {
        /// <summary>
        /// A mensagem com o título do seu tipo na primeira linha.
        /// </summary>
        public static string RetornaMensagem(DispararExcecao tipo, string mensagem)
        {
            return "ATENÇÃO" + Environment.NewLine + Environment.NewLine + mensagem;
        }
    }

    public static class Verificar
    {
        /// <summary>
        /// Pergunta ao operador; true quando ele responde Sim.
        /// </summary>
        public static bool Escolha(string pergunta)
        {
            return MessageBox.Show(pergunta, AppInfo.MsgPDV, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}

namespace zalviBex.Util
{
    /// <summary>
    /// Resposta de um pedido de liberação: Aplicar quando a rotina foi liberada, e por qual
    /// usuário.
    /// </summary>
    public class RetornoPermissao
    {
        public bool Aplicar { get; set; }
        public string Usuario { get; set; }
    }

    /// <summary>
    /// Mensagens dos erros da situação tributária.
    /// </summary>
    public static class Frases
    {
        public const string ObjetoConfiguracaoNaoInicializado = "A configuração do terminal não foi carregada.";
        public const string ChaveCodificacaoNaoConfigurada = "O regime tributário da empresa não foi configurado.";
        public const string ObjetoProdutoNaoInicializado = "O produto não tem tributação informada.";
        public const string ProdutoNaoInformouSituacaoTributaria = "O produto não informou a origem da mercadoria.";
        public const string RegimeFiscalNaoMapeado = "Regime fiscal da empresa não mapeado.";
    }
}
