/*
 * Maps Cidade to the Cidade table with FluentNHibernate: Id is the key, and five plain columns
 * include the two synchronisation fields.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class CidadeMap : ClassMap<Cidade>
    {
        public CidadeMap()
        {
            this.Id(x => x.Id);
            this.Map(x => x.Nome);
            this.Map(x => x.CodigoIbge);
            this.Map(x => x.UF);
            this.Map(x => x.CodigoRetaguarda);
            this.Map(x => x.SequenciaSincronizacao);
            this.Table("Cidade");
        }
    }
}
