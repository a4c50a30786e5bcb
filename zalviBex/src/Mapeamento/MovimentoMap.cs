using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class MovimentoMap : ClassMap<Movimento>
    {
        public MovimentoMap()
        {
            Id(x => x.Id);
            References(x => x.Funcionario);
            Map(x => x.DataAbertura);
            Map(x => x.HoraAbertura);
            Map(x => x.DataFechamento);
            Map(x => x.HoraFechamento);
            Map(x => x.CodigoRetaguarda);
            Map(x => x.Status);
            Map(x => x.SincronizadoAbertura);
            Map(x => x.SincronizadoFechamento);
            Map(x => x.TotalSuprimento);
            Map(x => x.TotalSangria);
            Map(x => x.ValorAbertura);
            Map(x => x.TotalEntrada);
            Map(x => x.TotalSaida);
            Map(x => x.Saldo);
            // Cascade and laziness for these three collections are not set here, so
            // FluentNHibernate defaults or conventions decide them. The top-ups are keyed by the
            // column SuprimentoMap writes the movement to.
            HasMany(x => x.Titulos);
            HasMany(x => x.Sangrias);
            HasMany(x => x.Suprimentos).KeyColumn("cab_idmov");
            // Fixes the table name instead of the class-name default.
            Table("movimento");
        }
    }
}
