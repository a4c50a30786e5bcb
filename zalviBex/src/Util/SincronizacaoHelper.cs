using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate.Mapping;
using NHibernate;
using NHibernate.Metadata;

namespace zalviBex.Util
{
    /// <summary>
    /// Copia tabelas do servidor (centro de dados) para o banco local. Cada registro mantém o
    /// identificador que tem no servidor, de modo que as referências entre tabelas (produto →
    /// tributo, unidade...) continuam valendo no banco local.
    /// </summary>
    public static class SincronizacaoHelper
    {
        /// <summary>
        /// Copia todos os registros da entidade; aceita a própria entidade ou o seu mapeamento
        /// (ClassMap&lt;Entidade&gt;).
        /// </summary>
        public static void SincronizarTabelasConfiguracao<T>()
        {
            Type entidade = Entidade(typeof(T));
            Copiar(entidade, sessao => sessao.CreateCriteria(entidade).List().Cast<object>());
        }

        public static void SincronizarTabelasConfiguracao<T, TMap>() where TMap : ClassMap<T>
        {
            SincronizarTabelasConfiguracao<T>();
        }

        /// <summary>
        /// Copia só os registros que a função devolve; ela recebe a sessão do servidor.
        /// </summary>
        public static void SincronizarTabelasConfiguracao<T>(Func<ISession, IEnumerable<T>> registros)
        {
            Copiar(Entidade(typeof(T)), sessao => registros(sessao).Cast<object>());
        }

        /// <summary>
        /// Lê os registros numa sessão própria do servidor, fechada antes da gravação, e grava cada
        /// um no banco local: atualiza o que já existe com o mesmo identificador e insere o resto
        /// com esse identificador.
        /// </summary>
        private static void Copiar(Type entidade, Func<ISession, IEnumerable<object>> ler)
        {
            List<object> registros;
            using (ISession servidor = AppInfo.ConexaoServidor.Factory.OpenSession(true))
                registros = ler(servidor).ToList();

            using (ISession local = AppInfo.ConexaoLocal.Factory.OpenSession(true))
            using (ITransaction transacao = local.BeginTransaction())
            {
                IClassMetadata metadados = local.SessionFactory.GetClassMetadata(entidade);
                foreach (object registro in registros)
                {
                    object id = metadados.GetIdentifier(registro);
                    if (local.Get(entidade, id) != null)
                        local.Merge(registro);
                    else
                        local.Save(registro, id);
                }
                transacao.Commit();
            }
            AppInfo.Log.Info(string.Format("Sincronização: {0} registro(s) de {1} copiados do servidor.", registros.Count, entidade.Name));
        }

        /// <summary>
        /// Um mapeamento ClassMap&lt;X&gt; dá a entidade X; qualquer outro tipo é a própria entidade.
        /// </summary>
        private static Type Entidade(Type tipo)
        {
            for (Type t = tipo; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ClassMap<>))
                    return t.GetGenericArguments()[0];
            return tipo;
        }
    }

    /// <summary>
    /// Leitura direta de registros do servidor (centro de dados).
    /// </summary>
    public static class Servidor
    {
        /// <summary>
        /// Todos os registros da entidade, lidos numa sessão própria do servidor.
        /// </summary>
        public static IList<T> Obter<T>() where T : class
        {
            using (ISession sessao = AppInfo.ConexaoServidor.Factory.OpenSession(true))
                return sessao.QueryOver<T>().List();
        }
    }
}
