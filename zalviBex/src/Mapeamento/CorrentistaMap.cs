/*
 * Maps the Correntista entity to its table for NHibernate through FluentNHibernate, with almost
 * every column nullable. Cidade and GrupoUsuario are many-to-one references, and two columns get
 * schema-level defaults.
 */
using System;
using FluentNHibernate.Mapping;
using zalviBex.Modelos;

namespace zalviBex.Mapeamento
{
    public class CorrentistaMap : ClassMap<Correntista>
    {
        public CorrentistaMap()
        {
            Id(x => x.Id);
            // The string passed to Default becomes the column default in generated schema DDL, so
            // rows inserted outside NHibernate also get it.
            Map(x => x.TipoPessoa).Nullable().Default("1"); // FIS | JUR
            Map(x => x.NomeFantasia).Nullable();// FIS | JUR
            Map(x => x.RazaoSocial).Nullable();// FIS | JUR - Nome Completo | Razao Social;
            Map(x => x.Contato).Nullable();
            Map(x => x.DataNascimento).Nullable();// FIS | JUR - Data Nascimento | Abertura;
            Map(x => x.CEP).Nullable();
            Map(x => x.Logradouro).Nullable();
            Map(x => x.Numero).Nullable();
            Map(x => x.Bairro).Nullable();
            // This reference sets no column name or nullability, so the conventions in use decide
            // them.
            References(x => x.Cidade);
            Map(x => x.UF).Nullable();
            Map(x => x.CPF_CNPJ).Nullable();// FIS | JUR - CPF | CNPJ;
            Map(x => x.RG_IE).Nullable();// FIS | JUR - RG | IE;
            Map(x => x.Telefone).Nullable();
            Map(x => x.Celular).Nullable();
            Map(x => x.FAX).Nullable();
            Map(x => x.Email).Nullable();
            Map(x => x.LimiteCredito).Nullable();
            Map(x => x.DataCadastro).Nullable();
            Map(x => x.Observacoes).Nullable();
            Map(x => x.Cliente).Nullable();
            Map(x => x.Funcionario).Nullable();
            Map(x => x.Fornecedor).Nullable();
            Map(x => x.EstadoCivil).Nullable();
            Map(x => x.Inativo).Nullable();
            Map(x => x.Usuario).Nullable();
            Map(x => x.Senha).Nullable();
            // Like TipoPessoa, the default exists only in the generated schema.
            Map(x => x.FUN_LimiteDesconto).Nullable().Default("100");
            Map(x => x.Liberador).Nullable();
            Map(x => x.SequenciaSincronizacao).Nullable();
            Map(x => x.CodigoRetaguarda).Nullable();
            // NHibernate never writes this column, and Generated.Insert makes it read the value
            // back after each insert, so the database must supply it.
            Map(x => x.LimiteCreditoSaldo).Nullable().Not.Insert().Not.Update().Generated.Insert();
            Map(x => x.CEST).Nullable();
            // A new object has no group until one is assigned.
            References<GrupoUsuario>(x => x.GrupoUsuario).Nullable().Column("GrupoUsuario_Id");
        }
    }
}
