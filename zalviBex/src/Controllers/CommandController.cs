using System;
using System.IO;
using kEscritorio.Util;

namespace zalviBex.Controllers
{
    /// <summary>
    /// Comandos de manutenção do banco local do caixa.
    /// </summary>
    public class CommandController
    {
        /// <summary>
        /// Guarda uma cópia do banco local (a base de contingência do caixa) na pasta
        /// Contingencia do programa, com a data e a hora no nome. Chamado depois de conferido que
        /// tudo já está no servidor.
        /// </summary>
        public void ClonarTabelaContingencia()
        {
            string banco = Path.Combine(UtilitarioAux.CaminhoAplicacao(), AppInfo.ConexaoLocal.Servidor);
            string pasta = Path.Combine(UtilitarioAux.CaminhoAplicacao(), "Contingencia");
            Directory.CreateDirectory(pasta);
            File.Copy(banco, Path.Combine(pasta, Path.GetFileNameWithoutExtension(banco) + DateTime.Now.ToString("_yyyyMMdd_HHmmss") + Path.GetExtension(banco)));
        }
    }
}
