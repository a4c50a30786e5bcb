using Xunit;

namespace zalviBex.Tests.Dados
{
    public class BancoDadosTests
    {
        private const string VendaEsperada = "Finalizada 35.00 15.00 | Arroz 5kg 1 x 20.00 = 20.00; Feijao 1kg 2 x 7.50 = 15.00 | Dinheiro 50.00 troco 15.00";

        [Fact]
        public void VendaSalvaNoBancoLocalSQLite()
        {
            using (var pasta = new PastaPrograma())
            {
                Assert.Equal(VendaEsperada, pasta.Iniciar().SalvarVenda(servidor: false));
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(pasta.Pasta, "banco.db")));
            }
        }

        /// <summary>
        /// Needs the MariaDB server that .ci/run starts, with the user that zalviBex.Config names
        /// (on a database of the test's own).
        /// </summary>
        [Fact]
        public void VendaSalvaNoServidorMariaDBEmModoCentroDeDados()
        {
            using (var pasta = new PastaPrograma())
            {
                pasta.CentroDeDados();
                Assert.Equal(VendaEsperada, pasta.Iniciar().SalvarVenda(servidor: true));
            }
        }
    }
}
