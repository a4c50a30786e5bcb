/*
 * Tests for the SINPED block classes. Creating a child record whose direct parent was never
 * created must throw, and a new child is hung under the parent created most recently. Each theory
 * case creates only the ancestors that leave the direct parent missing. It then hands the factory
 * method to Assert.Throws as a delegate, so the call happens inside the assertion.
 */
using System;
using Cybevia.SINPED.Interop.Classes.SPED;
using Xunit;

namespace zalviBex.Tests.Sinped
{
    /// <summary>
    /// The blocks hang each new record under the last parent added and refuse one with no parent.
    /// </summary>
    public class HierarquiaBlocosTests
    {
        /// <summary>
        /// Each value names a child record that is built without its direct parent. For C170, C190
        /// and C405 the block is fresh and nothing is created first.
        /// </summary>
        [Theory]
        [InlineData("C170")]
        [InlineData("C190")]
        [InlineData("C405")]
        [InlineData("C420")]
        [InlineData("C460")]
        [InlineData("C490")]
        [InlineData("C470")]
        public void BlocoC_RegistroSemPai_LancaExcecao(string registro)
        {
            var bloco = new BlocoC();
            // C420/C460/C490 get a C400 but no C405; C470 gets a C405 but no C460.
            if (registro != "C170" && registro != "C190" && registro != "C405")
                bloco.NovoRegistroC400();
            if (registro == "C470")
                bloco.NovoRegistroC405();
            // The method groups convert to Func<object> without being called. Building the
            // delegate therefore cannot throw, and only the call made by Assert.Throws is tested.
            // The default arm covers C470.
            Func<object> novo = registro switch
            {
                "C170" => bloco.NovoRegistroC170,
                "C190" => bloco.NovoRegistroC190,
                "C405" => bloco.NovoRegistroC405,
                "C420" => bloco.NovoRegistroC420,
                "C460" => bloco.NovoRegistroC460,
                "C490" => bloco.NovoRegistroC490,
                _ => bloco.NovoRegistroC470,
            };
            // Assert.Throws<Exception> passes only when the thrown type is exactly Exception; a
            // subclass would fail the test.
            Assert.Throws<Exception>(novo);
        }

        [Theory]
        [InlineData("E110")]
        [InlineData("E116")]
        [InlineData("H010")]
        [InlineData("H020")]
        public void BlocosEH_RegistroSemPai_LancaExcecao(string registro)
        {
            var blocoE = new BlocoE();
            var blocoH = new BlocoH();
            // H020 gets its H005 but no H010, so its direct parent is still missing. E110, E116
            // and H010 run on fresh blocks.
            if (registro == "H020")
                blocoH.NovoRegistroH005();
            Func<object> novo = registro switch
            {
                "E110" => blocoE.NovoRegistroE110,
                "E116" => blocoE.NovoRegistroE116,
                "H010" => blocoH.NovoRegistroH010,
                _ => blocoH.NovoRegistroH020,
            };
            Assert.Throws<Exception>(novo);
        }

        [Fact]
        public void BlocoC_ItemVaiParaAUltimaNota()
        {
            var bloco = new BlocoC();
            var primeira = bloco.NovoRegistroC100();
            var segunda = bloco.NovoRegistroC100();
            // Two C100 notes exist at this point. The item must land in the second one and leave
            // the first empty.
            var item = bloco.NovoRegistroC170();
            Assert.Empty(primeira.RegistrosC170);
            // Assert.Single returns the only element, and Assert.Same checks that it is the very
            // instance NovoRegistroC170 returned.
            Assert.Same(item, Assert.Single(segunda.RegistrosC170));
        }
    }
}
