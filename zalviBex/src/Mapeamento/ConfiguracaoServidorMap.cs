/*
 * Tells NHibernate, through FluentNHibernate's fluent API, how a ConfiguracaoServidor object is
 * stored in the Configuracao_Servidor table. It maps one identifier, plain columns for company,
 * tax, address, fiscal-service and point-of-sale settings, and a reference to a city entity. The
 * constructor only records these mappings, and NHibernate applies them when its configuration is
 * built.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class ConfiguracaoServidorMap : ClassMap<ConfiguracaoServidor>
    {
        public ConfiguracaoServidorMap()
        {
            // Id marks the primary key, and the active conventions decide how its value is
            // generated.
            Id(c => c.Id);
            Map(c => c.NomeFantasia);
            Map(c => c.RazaoSocial);
            Map(c => c.CNPJ_CPF);
            Map(c => c.IE_RG);
            Map(c => c.CNAE);
            Map(c => c.InscricaoMunicipal);
            Map(c => c.RegimeTributario);
            Map(c => c.Logradouro);
            Map(c => c.Numero);
            Map(c => c.Bairro);
            Map(c => c.UF);
            // References maps Cidade as a many-to-one association, so the row stores a foreign key
            // to the city rather than the city's own fields.
            References(c => c.Cidade);
            Map(c => c.Telefone);
            Map(c => c.Celular);
            Map(c => c.CEP);
            Map(c => c.VersaoDB);
            Map(c => c.NFE_WebServices);
            Map(c => c.NFE_CertificadoDigital);
            Map(c => c.PercentualCreditoSN);
            Map(c => c.Licenca);

            // específico para o PDV
            Map(c => c.CodigoRetaguarda);
            Map(c => c.SequenciaSincronizacao);
            Map(c => c.DiretorioImagemRede);
            Map(c => c.AcaoPadraoIBPT);
            Map(c => c.PercentualPadraoIBPT);
            Map(c => c.ControlarLimiteCredito);
            Map(c => c.ImprimeAPE);
            Map(c => c.ImprimePromocoesCupom);
            Map(c => c.ImprimeTarja);
            Map(c => c.IntervaloPrecos);
            Map(c => c.ModoImpressaoVenda);
            Map(c => c.ModoInatividade);
            Map(c => c.QuantidadeProdutosTelaVenda);
            Map(c => c.RetencaoNotificacoes);
            Map(c => c.SangriaAutomatica);
            Map(c => c.ToleranciaArredondamento);
            Map(c => c.TolerarQtdFracionadaMaiorQInteira);
            Map(c => c.ValidarTCPSAT);
            Map(c => c.ModeloImpressoraEmGerencial);
            Map(c => c.MensagemCPFNota);
            Map(c => c.ACBRGeraLog);
            Map(c => c.TimeoutSincronizacaoVendas);
            Map(c => c.TimeoutConsultarSatFiscal);
            Map(c => c.TimeoutEmitirSatFiscal);
            Map(c => c.TimeoutStatusServicoSatFiscal);

            // Table replaces the default table name derived from the class name. Its place at the
            // end does not matter, because the map is declarative.
            Table("Configuracao_Servidor");
        }
    }
}
