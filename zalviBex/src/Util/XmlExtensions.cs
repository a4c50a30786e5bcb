using System;
using System.Xml;

namespace zalviBex.Util
{
    public static class XmlExtensions
    {
        /// <summary>
        /// O primeiro nó que a expressão XPath encontra, ou null.
        /// </summary>
        public static XmlNode SingleNode(this XmlNode no, string xpath)
        {
            return no.SelectSingleNode(xpath);
        }

        /// <summary>
        /// O resultado da função sobre o valor, ou o padrão do tipo quando o valor é null.
        /// </summary>
        public static R NotNull<T, R>(this T valor, Func<T, R> funcao) where T : class
        {
            return valor == null ? default(R) : funcao(valor);
        }
    }
}
