using zalviBex.Util;

namespace zalviBex
{
    /// <summary>
    /// Sangria (retirada de dinheiro do caixa), gravada por CaixaUtil.Sangria.
    /// </summary>
    public class frmSangria : frmValorCaixa
    {
        public frmSangria() : base("Sangria", "Informe o valor da sangria.", CaixaUtil.Sangria)
        {
        }
    }
}
