/*
 * Each test starts the program in a fresh PastaPrograma folder through Abertura and checks the
 * dictionary it returns: the dialogs shown joined by " | ", the register caption, the operator,
 * and values or row counts read from the database. The theory first leaves a shift of a chosen
 * owner and status in the database, and the last two tests cover a database that already has users
 * and a start in data-center mode.
 */
using Xunit;
using zalviBex.Enums;
using zalviBex.Tests.Dados;

namespace zalviBex.Tests.Inicio
{
    public class InicioTests
    {
        [Fact]
        public void PrimeiroInicioCriaOperadorAbreMovimentoComTrocoEChegaAoCaixa()
        {
            using (var pasta = new PastaPrograma())
            {
                // The float is typed in pt-BR form with a comma, and the stored values come back
                // with a dot, so "150,00" is read as 150.00.
                var inicio = pasta.Iniciar<Abertura>().Iniciar("caixa", "1234", "150,00");

                // On a first start the float is asked for in the Iniciar Movimento dialog, which
                // comes after the equipment question.
                Assert.Equal("Entrar:  | PDV: Deseja parametrizar os equipamentos? | Iniciar Movimento: ", inicio["Dialogos"]);
                Assert.Equal("PDV: CAIXA", inicio["Caixa"]);
                Assert.Equal("caixa", inicio["Funcionario"]);
                Assert.Equal("1", inicio["Configuracoes"]);
                // An empty database gets the seeded operator caixa with password 1234, plus
                // exactly one configuration row and one shift.
                Assert.Equal("caixa/1234", inicio["Usuarios"]);
                Assert.Equal("1", inicio["Movimentos"]);
                Assert.EndsWith(" Aberto 150.00", inicio["Movimento"]);
                // The opening float is also recorded as a cash-in of the same amount.
                Assert.Equal("150.00", inicio["Suprimentos"]);
            }
        }

        /// <summary>
        /// Only the operator's own open shift is resumed; a closed one, or another user's open
        /// one, makes the start open a new shift with its float.
        /// </summary>
        [Theory]
        [InlineData(true, StatusMovimentoEnum.Aberto, true)]
        [InlineData(true, StatusMovimentoEnum.Fechado, false)]
        [InlineData(false, StatusMovimentoEnum.Aberto, false)]
        public void InicioRetomaSoOMovimentoAbertoDoOperador(bool doOperador, StatusMovimentoEnum status, bool retoma)
        {
            using (var pasta = new PastaPrograma())
            {
                var abertura = pasta.Iniciar<Abertura>();
                // anterior is the id of the shift left in the database; a resumed shift keeps its
                // own 80.00 float, and the 20,00 typed afterwards goes unused.
                int anterior = abertura.DeixarMovimento(doOperador, status);
                var inicio = abertura.Iniciar("caixa", "1234", "20,00");

                Assert.Equal("PDV: CAIXA", inicio["Caixa"]);
                if (retoma)
                {
                    // A resumed shift skips the Iniciar Movimento dialog.
                    Assert.Equal("Entrar:  | PDV: Deseja parametrizar os equipamentos?", inicio["Dialogos"]);
                    Assert.Equal(anterior + " Aberto 80.00", inicio["Movimento"]);
                    Assert.Equal("1", inicio["Movimentos"]);
                }
                else
                {
                    Assert.Equal("Entrar:  | PDV: Deseja parametrizar os equipamentos? | Iniciar Movimento: ", inicio["Dialogos"]);
                    // A new shift takes the next id (anterior 1 gives 2) and the typed 20.00
                    // float, and the old shift stays, so two rows are counted.
                    Assert.Equal((anterior + 1) + " Aberto 20.00", inicio["Movimento"]);
                    Assert.Equal("2", inicio["Movimentos"]);
                }
            }
        }

        [Fact]
        public void SenhaErradaERecusadaENaoAbreMovimento()
        {
            using (var pasta = new PastaPrograma())
            {
                var inicio = pasta.Iniciar<Abertura>().Iniciar("caixa", "9999", "150,00");

                // The login dialog reports the failure and the start stops there, with no register
                // caption, no operator and no shift.
                Assert.Equal("Entrar:  | Entrar: Usuário ou senha inválidos.", inicio["Dialogos"]);
                Assert.False(inicio.ContainsKey("Caixa"));
                Assert.Equal("", inicio["Funcionario"]);
                Assert.Equal("0", inicio["Movimentos"]);
            }
        }

        /// <summary>
        /// A database that already has users (synced from the server) gets no seeded operator, and
        /// a second start keeps the one Configuracao row.
        /// </summary>
        [Fact]
        public void OperadorSoESemeadoSemUsuarioEConfiguracaoUmaVez()
        {
            // The result reads as one configuration row and only the existing gerente user, so no
            // caixa operator was added.
            using (var pasta = new PastaPrograma())
                Assert.Equal("1 gerente/4321", pasta.Iniciar<Abertura>().CarregarConfiguracaoComUsuario());
        }

        [Fact]
        public void InicioEmModoCentroDeDadosTrazOsDadosDoServidor()
        {
            using (var pasta = new PastaPrograma())
            {
                // Data-center mode is set on the folder before the program starts, so the start
                // reads it.
                pasta.CentroDeDados();
                Assert.Equal("True True", pasta.Iniciar<Abertura>().AbrirBancoCentroDados());
            }
        }
    }
}
