using zalviBex;

namespace Cybevia.Framework.oData
{
    /// <summary>
    /// Sessão de envio de registros ao servidor (centro de dados): cada Save grava uma cópia do
    /// registro no banco de AppInfo.ConexaoServidor, numa sessão e transação próprias, de modo
    /// que pode ser chamada de outra thread.
    /// </summary>
    public class oDataSession
    {
        public static readonly oDataSession Current = new oDataSession();

        public virtual void Save(object registro)
        {
            using (var sessao = AppInfo.ConexaoServidor.Factory.OpenSession(true))
            using (var transacao = sessao.BeginTransaction())
            {
                sessao.Merge(registro);
                transacao.Commit();
            }
        }
    }
}
