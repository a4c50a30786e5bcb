/*
 * Maps the Suprimento entity to the "suprimento" table through FluentNHibernate, binding each
 * property to a column, with Movimento loaded as a many-to-one reference through the cab_idmov
 * column.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    /// <summary>
    /// Mapeamento da tabela <see cref="Suprimento"/>.
    /// </summary>
    public class SuprimentoMap : ClassMap<Suprimento>
    {
        public SuprimentoMap()
        {
            // Chave primária e outros atributos
            Id(x => x.Id).Column("cab_id");
            
            // Referência ao movimento
            References(x => x.Movimento).Column("cab_idmov");
            
            // Outros atributos
            Map(x => x.Valor).Column("cab_valor");
            Map(x => x.Data).Column("cab_data");
            Map(x => x.Hora).Column("cab_hora");
            Map(x => x.Historico).Column("cab_historico");
            // CodigoRetaguarda uses "id_cab", which breaks the "cab_" prefix of the other columns,
            // so keep it when renaming.
            Map(x => x.CodigoRetaguarda).Column("id_cab");
            Map(x => x.NumeroCaixa).Column("cab_caixa");
            // The "sincronizado" column also has no prefix.
            Map(x => x.Sincronizado).Column("sincronizado");
            Table("suprimento");
        }
    }
}
