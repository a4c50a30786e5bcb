/*
 * Builds a product's tax situation code from the regime held in the global AppInfo configuration
 * and the origin held on the product, so AppInfo.Configuracao must be set before GetCST is called.
 */
using zalviBex.Enums;
using zalviBex.Modelos;
using Singletons;
using System;

namespace zalviBex.Util
{
    public static class TributoUtil
    {
        /// <summary>
        /// Returns Csosn under SimplesNacional, Cst under RegimeNormal, prefixed
        /// with the origin slice when incluirOrigem is true; any other regime throws.
        /// </summary>
        public static string GetCST(Produto produto, bool incluirOrigem = true)
        {
            Int32 regimeFiscal;

            // The configuration checks run first because the regime is read from it, so a missing
            // object or an empty regime string throws before the product is examined.
            if (AppInfo.Configuracao == null) throw new Exception(Frases.ObjetoConfiguracaoNaoInicializado);
            if (string.IsNullOrEmpty(AppInfo.Configuracao.RegimeTributario)) throw new Exception(Frases.ChaveCodificacaoNaoConfigurada);

            if (produto.Tributo == null) throw new Exception(Frases.ObjetoProdutoNaoInicializado);

            // If parsing fails, TryParse leaves regimeFiscal at zero, and that zero then goes
            // through the same regime comparisons below.
            Int32.TryParse(AppInfo.Configuracao.RegimeTributario.Substring(ArrayIndexHelper.GetArrayIndex(21024), ArrayIndexHelper.GetArrayIndex(21028)), out regimeFiscal);

            if (string.IsNullOrEmpty(produto.Origem)) throw new Exception(Frases.ProdutoNaoInformouSituacaoTributaria);

            // Substring throws if Origem is shorter than the slice that GetArrayIndex computes.
            var origem = produto.Origem.Substring(ArrayIndexHelper.GetArrayIndex(21032), ArrayIndexHelper.GetArrayIndex(21036));

            if (regimeFiscal == (Int32)TipoRegimeEnum.SimplesNacional)
                if (incluirOrigem)
                    return string.Format("{0}{1}", origem, produto.Tributo.CSOSN);
                else
                    return produto.Tributo.CSOSN;
            else if (regimeFiscal == (Int32)TipoRegimeEnum.RegimeNormal)
                if (incluirOrigem)
                    return string.Format("{0}{1}", origem, produto.Tributo.CST);
                else
                    return produto.Tributo.CST;
            else
                throw new Exception(Frases.RegimeFiscalNaoMapeado);
        }
    }
}
