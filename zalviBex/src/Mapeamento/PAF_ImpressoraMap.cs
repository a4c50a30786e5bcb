/*
 * Maps PAF_Impressora to table PAF_IMPRESSORA with an identifier and Serie, Marca and Modelo
 * columns named after their properties.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class PAF_ImpressoraMap : ClassMap<PAF_Impressora>
    {
        public PAF_ImpressoraMap()
        {
            Id(t => t.Id);
            Map(t => t.Serie);
            Map(t => t.Marca);
            Map(t => t.Modelo);
            Table("PAF_IMPRESSORA");
        }
    }
}
