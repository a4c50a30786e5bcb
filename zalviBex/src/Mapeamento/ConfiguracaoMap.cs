/*
 * Tells NHibernate how to store the Configuracao entity in one table. The constructor declares the
 * identifier, the plain value columns and a many-to-one link to Cidade through FluentNHibernate's
 * fluent calls. No mapping call names a column, so each column takes its property's name.
 */
using System;
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class ConfiguracaoMap : ClassMap<Configuracao>
    {
        public ConfiguracaoMap()
        {
            // The identifier's generator is not set here, so FluentNHibernate's default
            // conventions for the property's type pick it.
            Id(x => x.Id);
            // Column names come straight from property names. Renaming a property here or on the
            // model changes the column NHibernate expects, and existing databases would no longer
            // match.
            Map(x => x.CNPJ_CPF);
            Map(x => x.IE_RG);
            Map(x => x.NomeFantasia);
            Map(x => x.RazaoSocial);
            Map(x => x.Logradouro);
            Map(x => x.Numero);
            Map(x => x.Bairro);
            Map(x => x.UF);
            // References maps a many-to-one. Only the city's key is stored, in a foreign key
            // column that FluentNHibernate names by default convention, not the city's fields.
            // Loading a Configuracao resolves Cidade through that key.
            References(x => x.Cidade);
            Map(x => x.CEP);
            Map(x => x.Telefone);
            Map(x => x.Celular);
            Map(x => x.CNAE);
            Map(x => x.RegimeTributario);
            Map(x => x.SincronizarProdutos);
            Map(x => x.Terminal);
            Map(x => x.ImprimeAPE);
            Map(x => x.ImprimePromocoesCupom);
            Map(x => x.ImprimeTarja);
            Map(x => x.IntervaloPrecos);
            // Stored as the server's number: these enums name no values.
            Map(x => x.ModoImpressaoVenda).CustomType<int>();
            Map(x => x.ModoInatividade).CustomType<int>();
            Map(x => x.QuantidadeProdutosTelaVenda);
            Map(x => x.RetencaoNotificacoes);
            Map(x => x.SangriaAutomatica).CustomType<int>();
            Map(x => x.ToleranciaArredondamento);
            Map(x => x.TolerarQtdFracionadaMaiorQInteira);
            Map(x => x.ValidarTCPSAT);
            Map(x => x.VersaoDBRetaguarda);
            Map(x => x.ModeloImpressoraEmGerencial);
            Map(x => x.MensagemCPFNota);
            Map(x => x.ACBRGeraLog);
            Map(x => x.TimeoutSincronizacaoVendas);
            Map(x => x.TimeoutConsultarSatFiscal);
            Map(x => x.TimeoutEmitirSatFiscal);
            Map(x => x.TimeoutStatusServicoSatFiscal);
            Map(x => x.NFE_WebServices);
            // Only this column is explicitly marked nullable. The other Map calls leave
            // nullability to conventions and the property types.
            Map(x => x.NFE_CertificadoDigital).Nullable();
            Map(x => x.ModoTrabalhoFiscal);
            Map(x => x.ModeloImpressora);
            Map(x => x.PortaImpressora);
            Map(x => x.TimeoutImpressora);
            Map(x => x.VelocidadeImpressora);
            Map(x => x.VisualizarAntesImpressao);
            Map(x => x.ModeloBalanca);
            Map(x => x.PortaBalanca);
            Map(x => x.TimeoutBalanca);
            Map(x => x.VelocidadeBalanca);
            Map(x => x.CapturaAutomaticaBalanca);
            Map(x => x.DiretorioImagem);
            Map(x => x.SerieNFCe);
            Map(x => x.NumeroInicialNFCe);
            Map(x => x.AmbienteNFCe);
            Map(x => x.PrefixoEtiquetaBalanca);
            Map(x => x.OrigemCodigoEtiquetaBalanca);
            Map(x => x.TipoCapturaEtiquetaBalanca);
            Map(x => x.TamanhoCodigoProdutoBalanca);
            Map(x => x.NFE_IdCSC);
            Map(x => x.NFE_CSC);
            Map(x => x.VerificarExecucaoIntegrador);
            Map(x => x.AcaoPadraoIBPT);
            Map(x => x.PercentualPadraoIBPT);
            Map(x => x.VersaoDB);
            Map(x => x.NaoExibirRetornoNFCe);
            Map(x => x.TipoImpressora);
            Map(x => x.ImpressaoAutomatica);
        }
    }
}
