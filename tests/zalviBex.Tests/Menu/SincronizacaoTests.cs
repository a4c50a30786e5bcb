using Xunit;
using zalviBex.Tests.Dados;

namespace zalviBex.Tests.Menu
{
    /// <summary>
    /// Sync with the server (F10 on the menu) in data-center mode. Needs the MariaDB server that
    /// .ci/run starts with the user zalviBex.Config names; each test puts its own rows on a
    /// database of its own (PastaPrograma.CentroDeDados), dropped afterwards.
    /// </summary>
    public class SincronizacaoTests
    {
        [Fact]
        public void TrazProdutoComUnidadeETributoMantendoOsIdsDoServidor()
        {
            using (var pasta = new PastaPrograma())
            {
                pasta.CentroDeDados();
                var caixa = pasta.Iniciar<Caixa>();
                caixa.Abrir(caixa.PrepararServidor()[0], "0");
                int[] ids = caixa.CadastrarNoServidor(12.5m);
                Assert.Null(caixa.ProdutoLocal(ids[0]));

                caixa.Sincronizar();

                Assert.Equal("Cafe 500g 12.50 | " + ids[1] + " PCT | " + ids[2] + " 18.00", caixa.ProdutoLocal(ids[0]));
            }
        }

        [Fact]
        public void EnviaVendaComItensEPagamentosEMovimentoSemDuplicar()
        {
            using (var pasta = new PastaPrograma())
            {
                pasta.CentroDeDados();
                var caixa = pasta.Iniciar<Caixa>();
                string[] servidor = caixa.PrepararServidor();
                int[] ids = caixa.CadastrarNoServidor(12.5m);
                caixa.Abrir(servidor[0], "0");
                caixa.Vender("789" + ids[0], 2, int.Parse(servidor[1]), 30m, 5m);

                caixa.Sincronizar();

                string esperado = "local abertura True vendas True | servidor movimentos 1 operador " + servidor[0] +
                    " | venda Finalizada True itens " + ids[0] + " 2 pagamentos " + servidor[1] + " 25.00";
                Assert.Equal(esperado, caixa.NoServidorMovimento());
                caixa.Sincronizar();
                Assert.Equal(esperado, caixa.NoServidorMovimento());
            }
        }

        [Fact]
        public void MovimentoQueNaoSobeNaoEAnunciadoComoSucesso()
        {
            using (var pasta = new PastaPrograma())
            {
                pasta.CentroDeDados();
                var caixa = pasta.Iniciar<Caixa>();
                // The first operator seeded locally: the server has no such user for the shift.
                caixa.Abrir("caixa", "0");

                caixa.Sincronizar();

                Assert.Contains(caixa.Vistos, v => v.Contains("Não foi possível enviar os movimentos ao servidor."));
                Assert.DoesNotContain(caixa.Vistos, v => v.Contains("Sincronização encerrada com sucesso"));
            }
        }
    }
}
