/*
 * Turns a scanned code at the cashier into a product and computes the tax share of a sale item.
 * FindProductByBarcode parses the code and sends scale labels to FindProductByScaleLabel.
 * Otherwise it tries the product barcode, then a reference barcode, then a numeric id, and stops
 * at the first hit. CalcularValorTributo sums the product's NCM rates and applies the configured
 * IBPT action when the NCM is blank or unknown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NHibernate;
using zalviBex.Enums;

namespace zalviBex
{
    public partial class frmCaixa
    {
        private Modelos.Produto FindProductByBarcode(string codigoBarra)
        {
            // Any exception in the lookups, including one thrown on the scale-label path, shows a
            // not-found message and returns null instead of propagating.
            try
            {
                Modelos.Produto produto = null;

                if (string.IsNullOrEmpty(codigoBarra)) return produto;

                var session = AppInfo.ConexaoLocal.Factory.OpenSession();

                Classes.InfoCodigoBarra codigoBarraAnalisado = new Classes.InfoCodigoBarra(codigoBarra);
                // Every lookup below uses the parsed code.
                codigoBarra = codigoBarraAnalisado.Codigo;

                // Scale labels are recognised before any barcode query, so a label is never
                // matched against ordinary barcodes.
                if (ProdutoBalanca(codigoBarra)) return FindProductByScaleLabel(codigoBarra);

				produto = session.QueryOver<Modelos.Produto>().Where(p => p.CodigoBarra == codigoBarra).CacheMode(CacheMode.Ignore).SingleOrDefault();
                if (produto != null) return produto;

				Modelos.Produto aliasProduto = null;
                Modelos.ProdutoReferencia referencia = null;
                // Matches the code against the product's reference barcodes; Take(1) limits the
                // joined rows to one, so SingleOrDefault gets at most one row even if several
                // references share the barcode.
                produto = session.QueryOver(() => aliasProduto).JoinAlias(() => aliasProduto.Referencias, () => referencia).Where(() => referencia.CodigoBarra == codigoBarra).CacheMode(CacheMode.Ignore).Take(1).SingleOrDefault();
                if (produto != null) return produto;

				long id;

				// As a last resort, a purely numeric code is read as the product id, so "123"
				// fetches product 123.
				if (long.TryParse(codigoBarra, out id))
				{
					var produtoPorId = session
						.QueryOver<Modelos.Produto>()
						.Where(p => p.Id == id)
						.CacheMode(CacheMode.Ignore);

					produto = produtoPorId.SingleOrDefault();
				}

                // This line can only act on a product found by id, because the earlier matches
                // have already returned.
                if (produto != null) session.SaveOrUpdate(produto);

                return produto;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Constantes.PRODUTONAOENCONTRADO_TEXTO, ex.InnerException));
                return null;
            }
        }

        /// <summary>
        /// Produto de uma etiqueta da balança: o código do produto vem logo depois do dígito
        /// inicial, com o tamanho configurado, e o peso ou o valor da etiqueta vai para a
        /// quantidade (AtribuirDadosBalanca). Null quando nenhum produto tem esse código.
        /// </summary>
        private Modelos.Produto FindProductByScaleLabel(string codigoBarra)
        {
            int id;
            // With TamanhoCodigoProdutoBalanca 4, the code "2001234..." gives Substring(1, 4) =
            // "0012", which is id 12; a non-numeric slice returns null.
            if (!int.TryParse(codigoBarra.Substring(1, AppInfo.Configuracao.TamanhoCodigoProdutoBalanca), out id)) return null;

            Modelos.Produto produto = AppInfo.ConexaoLocal.Factory.OpenSession().Get<Modelos.Produto>(id);
            if (produto != null) AtribuirDadosBalanca(produto, codigoBarra);
            return produto;
        }

        /// <summary>
        /// With Alertar, a blank or unknown NCM shows a message and falls back to
        /// PercentualPadraoIBPT; with Bloquear it throws.
        /// </summary>
        public decimal CalcularValorTributo(Modelos.Produto produto, decimal valorTotal)
        {
            decimal tributoAjustado = 0;
            if (string.IsNullOrEmpty(produto.NCM) && (AppInfo.Configuracao.AcaoPadraoIBPT == AcaoItemIBPTEnum.Alertar || AppInfo.Configuracao.AcaoPadraoIBPT == AcaoItemIBPTEnum.Bloquear))
            {

                string mensagem = Constantes.NAO_PRODUTO_PESQUISADO_TEXTO;

                if (AppInfo.Configuracao.AcaoPadraoIBPT == AcaoItemIBPTEnum.Alertar)
                {
                    MessageBox.Show(mensagem);
                    tributoAjustado = AppInfo.Configuracao.PercentualPadraoIBPT;
                }
                else throw new Exception(mensagem);
            }

            var ncm = session.QueryOver<zalviBex.Modelos.NCM>().Where(n => n.CodigoNCM == produto.NCM).Take(1).SingleOrDefault();

            if (ncm == null && (AppInfo.Configuracao.AcaoPadraoIBPT == AcaoItemIBPTEnum.Alertar || AppInfo.Configuracao.AcaoPadraoIBPT == AcaoItemIBPTEnum.Bloquear))
            {
                string mensagem = string.Format(Constantes.NCM_NAO_ENCONTRADO_TEXTO, produto.NCM);

                if (AppInfo.Configuracao.AcaoPadraoIBPT == AcaoItemIBPTEnum.Alertar)
                {
                    MessageBox.Show(mensagem);
                    tributoAjustado = AppInfo.Configuracao.PercentualPadraoIBPT;
                }
                else throw new Exception(mensagem);
            }

            // A found NCM replaces any fallback rate: federal 10, foreign 0 and state 5 give 15,
            // so a valorTotal of 200 yields 30 before rounding.
            if (ncm != null) tributoAjustado = (ncm.ImpostosFederais + ncm.ImpostosExterior) + ncm.ImpostosEstaduais;

            // A zero rate returns zero early without calling Global.Arredondar.
            if (tributoAjustado == decimal.Zero) return decimal.Zero;
            else return Global.Arredondar((valorTotal * tributoAjustado) / 100, 2, false);
        }
    }
}
