/*
 * Maps the NCM entity to the NCM table for NHibernate through Fluent NHibernate, setting the key,
 * column names, lengths and which columns accept null.
 */
using System;
using zalviBex.Modelos;
using FluentNHibernate;
using FluentNHibernate.Mapping;
using NHibernate.Mapping;

namespace zalviBex.Mapeamento {
    public class NCMMap : ClassMap<NCM> {
        public NCMMap() {
            // Native leaves key generation to the database's own strategy, so Id is assigned on
            // insert.
            this.Id(m => m.Id, "Id").GeneratedBy.Native();
            // Among the mapped properties, only this one is marked not null, with a declared
            // length of 8.
            this.Map(m => m.CodigoNCM, "CodigoNCM").Not.Nullable().Length(8);
            this.Map(m => m.Descricao, "Descricao").Length(255).Nullable();
            this.Map(m => m.ImpostosExterior, "ImpostosExterior").Nullable();
            this.Map(m => m.ImpostosFederais, "ImpostosFederais").Nullable();
            this.Map(m => m.ImpostosEstaduais, "ImpostosEstaduais").Nullable();
            this.Map(m => m.ImpostosMunicipais, "ImpostosMunicipais").Nullable();
            this.Map(m => m.Versao, "Versao").Nullable();
            this.Map(m => m.Fonte, "Fonte").Length(100).Nullable();
            // Sincronizacao
            this.Map(m => m.CodigoRetaguarda, "CodigoRetaguarda");
            // CodigoRetaguarda above has no nullability call, so it keeps the mapping default.
            this.Map(m => m.SequenciaSincronizacao, "SequenciaSincronizacao").Nullable();
            this.Table("NCM"); 
        }
    }
}
