using System.Collections.Generic;
using ACBrFramework.ECF;
using zalviBex.Modelos;

namespace zalviBex
{
    /// <summary>
    /// Relatório de fechamento do caixa impresso na impressora fiscal (ECF) como relatório
    /// gerencial: o movimento e o apurado por forma de pagamento, com suprimentos e sangrias.
    /// </summary>
    public static class RelatorioFechamento
    {
        public static void Imprimir(Movimento movimento)
        {
            EmissorECF emissor = frmCaixa.Instancia.Emissor as EmissorECF;
            // Without a fiscal printer (model SemImpressora) there is nothing to print on.
            if (emissor == null || emissor.ECF == null)
                return;

            ACBrECF ecf = emissor.ECF;
            ecf.AbreRelatorioGerencial(1);
            ecf.LinhaRelatorioGerencial("FECHAMENTO DE CAIXA", 0);
            ecf.LinhaRelatorioGerencial(string.Format("Movimento: {0}", movimento.Id), 0);
            ecf.LinhaRelatorioGerencial(string.Format("Abertura:   {0:dd/MM/yyyy} {1}", movimento.DataAbertura, movimento.HoraAbertura), 0);
            ecf.LinhaRelatorioGerencial(string.Format("Fechamento: {0:dd/MM/yyyy} {1}", movimento.DataFechamento, movimento.HoraFechamento), 0);
            ecf.LinhaRelatorioGerencial(new string('-', 48), 0);

            decimal saldo = 0;
            foreach (MovimentoTitulo item in frmCaixa.Instancia.RetornarMovimentacaoTitulo() ?? new List<MovimentoTitulo>())
            {
                ecf.LinhaRelatorioGerencial(string.Format("{0,-26}{1,11:n2}{2,11:n2}", item.DescTitulo, item.ValorEntrada, item.ValorSaida), 0);
                saldo += item.ValorEntrada - item.ValorSaida;
            }

            ecf.LinhaRelatorioGerencial(new string('-', 48), 0);
            ecf.LinhaRelatorioGerencial(string.Format("{0,-26}{1,22:n2}", "SALDO", saldo), 0);
            ecf.FechaRelatorio();
        }
    }
}
