/*
 * Tests two SuperNF helpers. DadosRetorno.ParseRetorno splits a pipe-separated reply into six
 * named fields and returns null when fewer are given. Script.Exec compiles a C# source file and
 * calls a static method with the arguments passed.
 */
using System.IO;
using Xunit;

namespace zalviBex.Tests.NotasFiscais
{
    using SuperNF;
    using SuperNF.Classes;

    public class DadosRetornoScriptTests
    {
        [Fact]
        public void ParseRetorno_le_os_seis_campos_em_ordem()
        {
            // Seven fields are given; the seventh is ignored.
            var d = DadosRetorno.ParseRetorno("100|Autorizado|135|2024-05-10T10:00:00|3524|obs|extra");

            Assert.Equal(new[] { "100", "Autorizado", "135", "2024-05-10T10:00:00", "3524", "obs" },
                new[] { d.Status, d.Mensagem, d.Recibo, d.ReciboDataHora, d.ChaveAcesso, d.MsgComplementar });
            // Only five fields are given, so no result is built.
            Assert.Null(DadosRetorno.ParseRetorno("100|Autorizado|135|dh|chave"));
        }

        [Fact]
        public void Script_Exec_compila_e_chama_o_metodo_com_a_nota()
        {
            string fonte = Path.GetTempFileName();
            try
            {
                // The compiled method returns a bool, boxed as object, that is true only when it
                // receives nNF 42.
                File.WriteAllText(fonte, "namespace SuperNF { public static class Impressao { " +
                    "public static object ImprimirNFCe(SuperNF.NFe nota) { return nota.Ide.nNF == 42; } } }");
                var nota = new NFe();
                nota.Ide.nNF = 42;

                Assert.Equal(true, Script.Exec(fonte, "SuperNF.Impressao", "ImprimirNFCe", new object[] { nota }));
            }
            finally { File.Delete(fonte); }
        }
    }
}
