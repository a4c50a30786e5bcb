/*
 * Tests NFS-e issue through NFSe.Enviar. Nota fills a service note in environment 2 with a given
 * service description. A valid description leads to an XML file in the temp folder. An empty one
 * is refused, and the library's message is kept in Retorno.
 */
using System.IO;
using Xunit;

namespace zalviBex.Tests.NotasFiscais
{
    using SuperNF.Classes;

    /// <summary>
    /// NFS-e issue over the native SSNFSe stand-in (one state per process, hence its own collection).
    /// </summary>
    [Collection("NFSe")]
    public class NFSeTests
    {
        /// <summary>
        /// Iss 5 equals 5% of the base of 100.
        /// </summary>
        static NFSe Nota(string discriminacao)
        {
            var n = new NFSe { Certificado = "", CodigoMunicipio = 3550308, TipoAmbiente = 2, NaturezaOperacao = "1", Status = "1" };
            n.Identificacao.Numero = "4711"; n.Identificacao.Serie = "A"; n.Identificacao.Tipo = "1";
            n.Prestador.Cnpj = "11.222.333/0001-81"; n.Prestador.InscricaoMunicipal = "123";
            n.Tomador.CpfCnpj = "12345678909"; n.Tomador.RazaoSocial = "CLIENTE";
            n.Servico.ItemListaServico = "14.01"; n.Servico.Discriminacao = discriminacao;
            n.Servico.Valores.Servicos = 100; n.Servico.Valores.BaseCalculo = 100; n.Servico.Valores.Aliquota = 5; n.Servico.Valores.Iss = 5;
            return n;
        }

        [Fact]
        public void Enviar_emite_a_nfse()
        {
            // The expected name holds the provider CNPJ digits without punctuation and the note
            // number 4711. The finally block removes the file even when an assertion fails.
            string arquivo = Path.Combine(Path.GetTempPath(), "NFSe-11222333000181-4711.xml");
            try
            {
                Assert.True(Nota("Conserto de bomba").Enviar());
                Assert.Contains("<Discriminacao>Conserto de bomba</Discriminacao>", File.ReadAllText(arquivo));
            }
            finally { File.Delete(arquivo); }
        }

        [Fact]
        public void Enviar_recusado_traz_a_mensagem_da_biblioteca()
        {
            // An empty Discriminacao is refused. Enviar returns false, Status is -1 and the
            // message names the field.
            var n = Nota("");

            Assert.False(n.Enviar());
            Assert.Equal(-1, n.Retorno.Status);
            Assert.Contains("Discriminação", n.Retorno.Mensagem);
        }
    }
}
