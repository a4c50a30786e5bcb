/*
 * Maps Estoque entities to the estoque table with FluentNHibernate.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class EstoqueMap : ClassMap<Estoque>
    {
        public EstoqueMap()
        {
            // New ids are the highest stored id plus one.
            Id(f => f.Id).GeneratedBy.Increment();
            Map(f => f.DataAtualizacao);
            Map(f => f.HoraAtualizacao);
            Map(f => f.NumeroSerie);

            Table("estoque");
        }
    }
}
