/*
 * Models a product whose sale price can be replaced by a current promotion. The constructor starts
 * it with an empty reference list, and RetornarValorVenda queries the local database through
 * NHibernate for a matching PromocaoItem, returning its price or else the product's own
 * ValorVenda.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace zalviBex.Modelos
{
    public class Produto : ModeloSincronizacao
    {
        /// <summary>
        /// An empty list keeps Referencias non-null on a newly built product, so callers can add to
        /// it at once.
        /// </summary>
        public Produto()
        {
            Referencias = new List<ProdutoReferencia>();
        }

        public virtual string CodigoBarra { get; set; }
        public virtual string Descricao { get; set; }
        public virtual decimal ValorVenda { get; set; }
        public virtual string ModalidadeBC { get; set; }
        public virtual string ModalidadeBCST { get; set; }
        public virtual Tributo Tributo { get; set; }
        public virtual string Origem { get; set; }
        public virtual string NCM { get; set; }
        public virtual string CST_PIS { get; set; }
        public virtual string CST_COFINS { get; set; }
        public virtual string CFOP { get; set; }
        public virtual Unidade Unidade { get; set; }
        public virtual string CodigoReferencia { get; set; }
        public virtual string TipoMercadoria { get; set; }
        public virtual string Desconto { get; set; }
        public virtual string Acrescimo { get; set; }
        public virtual IList<ProdutoReferencia> Referencias { get; set; }
        public virtual bool Inativo { get; set; }

        public virtual decimal RetornarValorVenda()
        {
            using (var sessao = AppInfo.ConexaoLocal.Factory.OpenSession())
            {
                // Looks for this product's promotion item with TotalMinimo above zero whose
                // BINTOHEX-rendered DataInicio and DataFim, compared as strings, inclusively
                // bracket the current time formatted as yyyyMMddHHmmss. UniqueResult fails if more
                // than one row matches.
                var promocao = sessao.CreateCriteria<PromocaoItem>().Add(Restrictions.Eq("Produto", this))
                    .Add(Restrictions.Gt("TotalMinimo", (decimal) 0))
                    .Add(Restrictions.Le(Projections.SqlProjection("BINTOHEX(DataInicio) AS dataInicio",
                        new[] {"dataInicio"}, new[] {NHibernateUtil.String}), DateTime.Now.ToString("yyyyMMddHHmmss")))
                    .Add(Restrictions.Ge(Projections.SqlProjection("BINTOHEX(DataFim) AS dataFim",
                        new[] {"dataFim"}, new[] {NHibernateUtil.String}), DateTime.Now.ToString("yyyyMMddHHmmss"))).UniqueResult
                        <PromocaoItem>();

                // With no current promotion, the stored ValorVenda is used.
                return promocao != null ? promocao.ValorVenda : ValorVenda;
            }
        }
    }
}
