/*
 * Maps the Venda entity to the "Venda" table with FluentNHibernate, declaring its identifier,
 * scalar columns, many-to-one references and one-to-many collections. Each call in the constructor
 * registers one property, and FluentNHibernate reads these registrations when it builds the
 * NHibernate configuration.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class VendaMap : ClassMap<Venda>
    {
        public VendaMap()
        {
            // No generator is named here, so the key column and generator come from conventions.
            this.Id(x => x.Id);
            // References maps a many-to-one foreign key, with the column name taken from
            // convention.
            this.References(x => x.Cliente);
            this.References(x => x.Movimento);
            this.Map(x => x.Data);
            this.Map(x => x.ValorBruto);
            this.Map(x => x.ValorLiquido);
            this.Map(x => x.ValorPago);
            this.Map(x => x.ValorDesconto);
            this.Map(x => x.ValorAcrescimo);
            this.Map(x => x.ValorProdutos);
            this.Map(x => x.Troco);
            this.Map(x => x.Status);
            this.Map(x => x.NumeroNFCe);
            this.Map(x => x.SerieNFCe);
            this.Map(x => x.Protocolo);
            this.Map(x => x.ProtocoloDataHora);
            this.Map(x => x.Recibo);
            this.Map(x => x.ChaveAcesso);
            // The text SQL type lets schema generation store long web service replies and XML
            // instead of using NHibernate's default length-limited string column.
            this.Map(x => x.RetornoWS).CustomSqlType("text");
            this.Map(x => x.XML).CustomSqlType("text");
            this.Map(x => x.cStat);
            this.Map(x => x.Sincronizado);
            this.Map(x => x.TipoEmissao);
            this.Map(x => x.ModoTrabalhoFiscal);
            this.Map(x => x.ClienteCpf);
            this.Map(x => x.ClienteNome);
            this.Map(x => x.ClienteEndereco);
            this.Map(x => x.ClienteNumero);
            this.Map(x => x.ClienteUF);
            this.Map(x => x.NumeroNFCeAnterior);
            this.Map(x => x.ChaveAcessoAnterior);
            this.Map(x => x.RegistroAlterado);
            this.Map(x => x.Hora);
            this.Map(x => x.ValorTributos);
            this.Map(x => x.SerieECF);
            this.Map(x => x.COO);
            this.Map(x => x.CodigoRetaguarda);
            this.Map(x => x.ProtocoloCancelamento);
            this.Map(x => x.XMLCancelamento);
            this.Map(x => x.SincronizadoCancelamento);
            this.Map(x => x.ModeloDocumento);
            this.Map(x => x.ObservacaoVenda);
            this.References(x => x.ClienteCidade);
            this.References(x => x.Operador);
            // No cascade is set here for either collection.
            this.HasMany(x => x.Items);
            this.HasMany(x => x.Pagamentos);

            // Fixes the table name explicitly instead of deriving it from the class name.
            this.Table("Venda");
        }
    }
}
