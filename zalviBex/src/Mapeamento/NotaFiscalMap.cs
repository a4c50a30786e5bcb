/*
 * Tells NHibernate, through Fluent NHibernate, how NotaFiscal objects are stored and loaded.
 * Fluent NHibernate builds the mapping by creating this class and reading what its constructor
 * declares: the key, each persisted property, the links to other entities and the table name.
 */
using System;
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class NotaFiscalMap : ClassMap<NotaFiscal>
    {
        public NotaFiscalMap()
        {
            // Id marks the identifier property; no generator is named here, so the strategy comes
            // from Fluent NHibernate conventions.
            base.Id(p => p.Id);
            base.Map(p => p.Modelo);
            base.Map(p => p.Numero);
            // References maps a many-to-one link, so the row stores a foreign key to the Serie
            // entity rather than a copy of its data; DestinatarioCidade, Cliente and Orcamento are
            // linked the same way.
            base.References(p => p.Serie);
            base.Map(p => p.Status);
            base.Map(p => p.Tipo);
            base.Map(p => p.Cfop);
            base.Map(p => p.DataEmissao);
            base.Map(p => p.DataEntSai);
            base.Map(p => p.HoraEntSai);
            base.Map(p => p.Finalidade);
            base.Map(p => p.TipoEmissao);
            base.Map(p => p.Desconto);
            base.Map(p => p.Despesas);
            base.Map(p => p.Frete);
            base.Map(p => p.Seguro);
            base.Map(p => p.ValorServicos);
            base.Map(p => p.ValorProdutos);
            base.Map(p => p.ValorNota);
            base.Map(p => p.BaseIcms);
            base.Map(p => p.BaseIcmsSt);
            base.Map(p => p.COFINS);
            base.Map(p => p.IPI);
            base.Map(p => p.PIS);
            base.Map(p => p.ValorIcms);
            base.Map(p => p.ValorIcmsSt);
            base.Map(p => p.DestinatarioNome);
            base.Map(p => p.DestinatarioCnpjCpf);
            base.Map(p => p.DestinatarioIe);
            base.Map(p => p.DestinatarioEndereco);
            base.Map(p => p.DestinatarioNumero);
            base.Map(p => p.DestinatarioBairro);
            base.Map(p => p.DestinatarioCep);
            base.References(p => p.DestinatarioCidade);
            base.Map(p => p.DestinatarioUf);
            base.Map(p => p.DestinatarioTelefone);
            base.Map(p => p.ChaveAcesso);
            base.Map(p => p.Protocolo);
            base.Map(p => p.cStat);
            base.Map(p => p.JustificativaCancelamento);
            base.Map(p => p.ProtocoloCancelamento);
            base.Map(p => p.cStatCancelamento);
            base.Map(p => p.ProtocoloDataHora);
            base.Map(p => p.ModalidadeFrete);
            base.Map(p => p.VeiculoPlaca);
            base.Map(p => p.VeiculoUF);
            base.Map(p => p.VeiculoRNTC);
            base.Map(p => p.FormaPagamento);
            base.Map(p => p.FaturaNumero);
            base.Map(p => p.FaturaValorOriginal);
            base.Map(p => p.FaturaDesconto);
            base.Map(p => p.FaturaValorLiquido);
            base.Map(p => p.IndicadorPresencaConsumidor);
            base.Map(p => p.InformacoesComplementares);
            base.Map(p => p.InformacoesFisco);
            base.Map(p => p.RetornoWebservice);
            base.Map(p => p.ValorCreditoIcms);
            base.Map(p => p.TipoImpressao);
            // Length sets the column size used for schema generation and string parameters; only
            // XML, XML_Cancelamento and EnderecoConsulta get an explicit length.
            base.Map(p => p.XML).Length(1001);
            // The second argument overrides the column name, so CodigoNumeroNota is stored in
            // column cNF instead of one named after the property.
            base.Map(p => p.CodigoNumeroNota, "cNF");
            base.Map(p => p.DataHoraRecuperado);
            base.Map(p => p.XML_Cancelamento).Length(1001);
            base.Map(p => p.ChaveCancelamento);
            base.Map(p => p.ValorTributos);
            base.Map(p => p.EnderecoConsulta).Length(501);

            // One-to-many collection of items; no key column is given, so conventions choose it on
            // the item table.
            base.HasMany<NotaFiscalItem>(p => p.Items);

            // Only the Cliente reference is explicitly marked nullable, so a note can be saved
            // without a client.
            base.References(p => p.Cliente).Nullable();

            base.References(p => p.Orcamento);

            // Sets the table name explicitly instead of using a name derived from the class.
            this.Table("NOTAFISCAL");
        }
    }
}
