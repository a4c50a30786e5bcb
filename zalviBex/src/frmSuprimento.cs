using zalviBex.Util;

namespace zalviBex
{
    /// <summary>
    /// Suprimento (entrada de dinheiro no caixa), gravado por CaixaUtil.Suprimento.
    /// </summary>
    public class frmSuprimento : frmValorCaixa
    {
        public frmSuprimento() : base("Suprimento", "Informe o valor do suprimento.", (historico, valor) => CaixaUtil.Suprimento(historico, valor))
        {
        }
    }
}
