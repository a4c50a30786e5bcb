using System;
using System.Linq;
using System.Windows.Forms;
using NHibernate;

namespace zalviBex
{
    public partial class frmCaixa
    {
        private Modelos.Produto FindProductByBarcode(string codigoBarra)
        {
            try
            {
                Modelos.Produto produto = null;

                if (string.IsNullOrEmpty(codigoBarra)) return produto;

                var session = AppInfo.ConexaoLocal.OpenSession();

                Classes.InfoCodigoBarra codigoBarraAnalisado = new Classes.InfoCodigoBarra(codigoBarra);
                // Every lookup below uses the parsed code, while the commercial and taxable
                // barcodes come from the parsed object.
                codigoBarra = codigoBarraAnalisado.Codigo;

                // Alternative barcodes return here and skip the direct, reference and id lookups.
                if (IsAlternativeBarcode(codigoBarra)) return FindProductByAlternativeBarcode(codigoBarra);

				produto = session.QueryOver<Modelos.Produto>().Where(p => p.CodigoBarra == codigoBarra).CacheMode(CacheMode.Ignore).SingleOrDefault();
                if (produto != null) return produto;

				Modelos.Produto conversao = null;
                Modelos.ProdutoReferencia referencia = null;
                // Take(1) keeps SingleOrDefault from throwing when several references share one
                // code; the first match is used.
                produto = session.QueryOver(() => conversao).JoinAlias(() => conversao.Referencias, () => referencia).Where(() => referencia.CodigoBarra == codigoBarra).CacheMode(CacheMode.Ignore).Take(1).SingleOrDefault();
                if (produto != null) return produto;

				var id = default(long);

				// The id lookup runs only when the code parses as a long.
				if (long.TryParse(codigoBarra, out id))
				{
					var produtoPorId = session
						.QueryOver<Modelos.Produto>()
						.Where(p => p.Id == id)
						.CacheMode(CacheMode.Ignore);

					produto = produtoPorId.SingleOrDefault();
				}

                if (produto != null) session.SaveOrUpdate(produto);

                if (produto != null)
                {
                    produto.CodigoDeBarrasComercial = !string.IsNullOrEmpty(codigoBarraAnalisado.CodigoBarrasComercial) ? codigoBarraAnalisado.CodigoBarrasComercial : string.Empty;
                    produto.CodigoDeBarrasTributavel = !string.IsNullOrEmpty(codigoBarraAnalisado.CodigoBarrasTributavel) ? codigoBarraAnalisado.CodigoBarrasTributavel : string.Empty;
                }

                return produto;
            }
            catch (Exception ex)
            {
                // Any failure shows the not-found message and returns null, the same result as an
                // unknown code.
                var confirmed = MessageBox.Show(string.Format(Constantes.PRODUTONAOENCONTRADO_TEXTO, ex.InnerException));
                return null;
            }
        }

        public decimal CalcularValorTributo(Modelos.Produto produto, decimal valorTotal)
        {
            decimal tributoAjustado = default(decimal);
            // Avisar warns and uses the tabulated percentage, Bloquear throws, and any other
            // setting goes on silently.
            if (string.IsNullOrEmpty(produto.NCM) && (AppInfo.Configuracao.ValidacaoNCM == ValidacaoNCM.Avisar || AppInfo.Configuracao.ValidacaoNCM == ValidacaoNCM.Bloquear))
            {

                string mensagem = Constantes.NAO_PRODUTO_PESQUISADO_TEXTO;

                if (AppInfo.Configuracao.ValidacaoNCM == ValidacaoNCM.Avisar)
                {
                    var confirmed = MessageBox.Show(mensagem);
                    tributoAjustado = AppInfo.Configuracao.PercentualIbptTabelado;
                }
                else throw new Exception(mensagem);
            }

            var ncm = session.QueryOver<zalviBex.Modelos.NCM>().Where(n => n.CodigoNCM == produto.NCM).Take(1).SingleOrDefault();

            if (ncm == null && (AppInfo.Configuracao.ValidacaoNCM == ValidacaoNCM.Avisar || AppInfo.Configuracao.ValidacaoNCM == ValidacaoNCM.Bloquear))
            {
                string mensagem = string.Format(Constantes.NCM_NAO_ENCONTRADO_TEXTO, produto.NCM);

                if (AppInfo.Configuracao.ValidacaoNCM == ValidacaoNCM.Avisar)
                {
                    var confirmed = MessageBox.Show(mensagem);
                    tributoAjustado = AppInfo.Configuracao.PercentualIbptTabelado;
                }
                else throw new Exception(mensagem);
            }

            // Rates are percentages and replace the tabulated fallback, e.g. 4.2 + 0 + 18 = 22.2,
            // so 100.00 gives 22.20.
            if (ncm != null) tributoAjustado = (ncm.AliquotaNacional + ncm.AliquotaImportacao) + ncm.AliquotaEstadual;

            if (tributoAjustado == decimal.Zero) return decimal.Zero;
            else return ((valorTotal * tributoAjustado) / 100).Arredondar(2, false);
        }
    }
}
