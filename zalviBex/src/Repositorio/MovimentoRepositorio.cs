using Cybevia.Framework.oData;
using zalviBex.Modelos;

namespace zalviBex.Repositorio
{
    public static class MovimentoRepositorio
    {
        /// <summary>
        /// Envia o movimento ao servidor (centro de dados).
        /// </summary>
        public static void Sincronizar(Movimento movimento)
        {
            oDataSession.Current.Save(movimento);
        }
    }
}
