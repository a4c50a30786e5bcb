// The KBase helpers EmissorNFCe calls (namespaces KBase.Validation and KBase.Utils): text checks,
// conversions, rounding and the message box.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace KBase.Validation
{
    /// <summary>
    /// Testes de texto vazio.
    /// </summary>
    public static class LValidationUtils
    {
        public static bool IsNullOrEmpty(string valor)
        {
            return string.IsNullOrEmpty(valor);
        }

        public static bool IsNotNullOrEmpty(string valor)
        {
            return !string.IsNullOrEmpty(valor);
        }
    }
}

namespace KBase.Utils
{
    /// <summary>
    /// Conversões que não lançam exceção: null vira "" ou 0.
    /// </summary>
    public static class LConvertUtils
    {
        public static string ToString(object valor)
        {
            return Convert.ToString(valor) ?? "";
        }

        /// <summary>
        /// Data no formato dado, por exemplo "dd/MM/yyyy".
        /// </summary>
        public static string ToString(DateTime valor, string formato)
        {
            return valor.ToString(formato, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Número inteiro do valor; null, vazio ou texto que não é número dão 0.
        /// </summary>
        public static int ToInt32(object valor)
        {
            int numero;
            int.TryParse(Convert.ToString(valor), NumberStyles.Integer, CultureInfo.InvariantCulture, out numero);
            return numero;
        }
    }

    /// <summary>
    /// Formatação de textos.
    /// </summary>
    public static class LFormatUtils
    {
        /// <summary>
        /// Só os dígitos: "11.222.333/0001-81" dá "11222333000181".
        /// </summary>
        public static string OnlyNumbers(string texto)
        {
            return new string((texto ?? "").Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// Tira os acentos das letras: "Ação" dá "Acao".
        /// </summary>
        public static string RemoverAcentos(string texto)
        {
            string decomposto = (texto ?? "").Normalize(NormalizationForm.FormD);
            return new string(decomposto.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray())
                .Normalize(NormalizationForm.FormC);
        }
    }

    /// <summary>
    /// Arredondamento de valores.
    /// </summary>
    public static class LMathUtils
    {
        /// <summary>
        /// Com arredondar, 2,345 em 2 casas dá 2,35 (meio para cima); sem, o valor é truncado
        /// e dá 2,34.
        /// </summary>
        public static decimal Arredondar(decimal valor, int casas, bool arredondar)
        {
            if (arredondar)
                return Math.Round(valor, casas, MidpointRounding.AwayFromZero);

            decimal fator = (decimal)Math.Pow(10, casas);
            return Math.Truncate(valor * fator) / fator;
        }
    }

    /// <summary>
    /// Mensagens ao usuário.
    /// </summary>
    public static class LMessages
    {
        public static DialogResult ShowMessage(string mensagem)
        {
            return XtraMessageBox.Show(mensagem);
        }
    }
}
