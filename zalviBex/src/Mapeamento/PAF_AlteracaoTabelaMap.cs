/*
 * Maps PAF_AlteracaoTabela to table PAF_ALTERACAOTABELA, recording Tabela, CodigoRegistro,
 * TipoModificacao and the modification time.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class PAF_AlteracaoTabelaMap : ClassMap<PAF_AlteracaoTabela>
    {
        public PAF_AlteracaoTabelaMap()
        {
            Id(t => t.Id);
            Map(t => t.Tabela);
            Map(t => t.CodigoRegistro);
            Map(t => t.TipoModificacao);
            // The date and the date-time are kept as two separate columns.
            Map(t => t.DataModificacao);
            Map(t => t.DataHoraModificacao);
            Table("PAF_ALTERACAOTABELA");
        }
    }
}
