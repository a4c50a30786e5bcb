/*
 * Maps the PAF_R06 entity to a database table with FluentNHibernate, registering its identifier
 * and eight properties as columns named after the properties by default.
 */
using FluentNHibernate.Mapping;
using zalviBex.Modelos;
namespace zalviBex.Mapeamento
{
    public class PAF_R06Map : ClassMap<PAF_R06>
    {
        public PAF_R06Map()
        {
            // define o e tipo do Id armazenado no banco de dados
            this.Id(x => x.Id);
            this.Map(x => x.SerieECF);
            this.Map(x => x.COO);
            this.Map(x => x.GNF);
            this.Map(x => x.GRG);
            this.Map(x => x.CDC);
            this.Map(x => x.Denominacao);
            this.Map(x => x.DataEmissao);
            this.Map(x => x.HoraEmissao);
            // Sets the table name explicitly instead of using the naming convention's default.
            Table("PAF_R06");
        }
    }
}
