using System.IO;
using kEscritorio.Util;

namespace zalviBex.Util.Helpers
{
    /// <summary>
    /// Monta a string de conexão ADO.NET de cada tipo de banco a partir dos dados de conexão.
    /// </summary>
    public static class ConnectionStringHelper
    {
        /// <summary>
        /// SQLite: o servidor é o arquivo do banco; um caminho relativo fica na pasta da
        /// aplicação. MySQL e SQL Server: servidor, banco, usuário, senha e, se informada, a porta.
        /// </summary>
        public static string GetConnectionString(BancoDadosEnum tipoBanco, string servidor, string usuario, string senha, string nomeBanco, string porta = "")
        {
            switch (tipoBanco)
            {
                case BancoDadosEnum.SQLite:
                    return string.Format("Data Source={0}", Path.Combine(UtilitarioAux.CaminhoAplicacao(), servidor ?? ""));
                case BancoDadosEnum.MySQL:
                    return string.Format("Server={0};{1}Database={2};Uid={3};Pwd={4}", servidor,
                        string.IsNullOrEmpty(porta) ? "" : "Port=" + porta + ";", nomeBanco, usuario, senha);
                default:
                    return string.Format("Data Source={0}{1};Initial Catalog={2};User ID={3};Password={4}", servidor,
                        string.IsNullOrEmpty(porta) ? "" : "," + porta, nomeBanco, usuario, senha);
            }
        }
    }
}
