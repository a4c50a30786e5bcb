using FluentNHibernate.Mapping;
using zalviBex.Modelos;
namespace zalviBex.Mapeamento
{
    public class PAF_R03Map : ClassMap<PAF_R03>
    {
        public PAF_R03Map()
        {
            // define o e tipo do Id armazenado no banco de dados
            this.Id(x => x.Id);
            this.Map(x => x.CRZ);
            this.Map(x => x.TotalizadorParcial);
            this.Map(x => x.ValorAcumulado);
            this.Map(x => x.SerieECF);
            // Many-to-one link: each row points at one PAF_R02 reduction record, which can own
            // many of these rows.
            References<PAF_R02>(x => x.R02);
            Table("PAF_R03");
        }
    }
}
