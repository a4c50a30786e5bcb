/*
 * Maps the PAF_R01 entity to the PAF_R01 table through FluentNHibernate, with Id as the key and
 * each other listed property as a column of the same name by default.
 */
using System;
using zalviBex.Modelos;
using FluentNHibernate.Mapping;

namespace zalviBex.Mapeamento
{
    public class PAF_R01Map : ClassMap<PAF_R01>
    {
        public PAF_R01Map()
        {
            // No generator or column is given, so FluentNHibernate conventions decide both.
            Id(x => x.Id);
            Map(x => x.CNPJ_SH);
            Map(x => x.IE_SH);
            Map(x => x.IM_SH);
            Map(x => x.Denominacao_SH);
            Map(x => x.Endereco_SH);
            Map(x => x.Numero_SH);
            Map(x => x.Complemento_SH);
            Map(x => x.Cidade_SH);
            Map(x => x.UF_SH);
            Map(x => x.CEP_SH);
            Map(x => x.Contato_SH);
            Map(x => x.NomePAFECF);
            Map(x => x.VersaoPAFECF);
            Map(x => x.MD5PAFECF);
            Map(x => x.DataInicial);
            Map(x => x.DataFinal);
            Map(x => x.VersaoER);
            Map(x => x.NumeroLadoPAFECF);
            Map(x => x.NomePrincipalExecutavel);
            // Where this call sits in the constructor does not matter.
            Table("PAF_R01");
        }
    }
}
