using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    /// <summary>
    /// Mapeamento da tabela <see cref="Sincronizacao"/>.
    /// </summary>
    public class SincronizacaoMap : ClassMap<Sincronizacao>
    {
        /// <summary>
        /// Tabela holds a table name and Sequencia the sync sequence reached for it; column names
        /// must match the existing schema.
        /// </summary>
        public SincronizacaoMap()
        {
            // Chave primária e outros atributos
            Id(x => x.Id).Column("tab_id");
            Map(x => x.Sequencia).Column("tab_sequencia");
            Map(x => x.Tabela).Column("tab_tabela");
            Table("sincronizacao");
        }
    }
}
