using System;
using System.Net.Sockets;
using zalviBex.Util;

namespace zalviBex
{
    /// <summary>
    /// Situação da ligação com o servidor (centro de dados).
    /// </summary>
    public enum StatusConexao
    {
        Offline,
        Online
    }

    /// <summary>
    /// Confere a ligação com o servidor (centro de dados) antes da sincronização.
    /// </summary>
    public static class Sincronizador
    {
        /// <summary>
        /// Online quando o caixa trabalha com centro de dados (MODO-TRABALHO=1) e o servidor
        /// responde na sua porta. Na primeira vez abre a conexão do servidor e cria ou atualiza as
        /// suas tabelas.
        /// </summary>
        public static StatusConexao VerificarConexao()
        {
            DadosConexao servidor = AppInfo.ConexaoServidor;
            // In local mode the server connection is the local one: there is no server.
            if (servidor == null || servidor == AppInfo.ConexaoLocal)
                return StatusConexao.Offline;

            try
            {
                if (servidor.TipoConexao != BancoDadosEnum.SQLite)
                {
                    int porta;
                    if (!int.TryParse(servidor.Porta, out porta))
                        porta = servidor.TipoConexao == BancoDadosEnum.MySQL ? 3306 : 1433;
                    using (TcpClient cliente = new TcpClient())
                        if (!cliente.ConnectAsync(servidor.Servidor, porta).Wait(3000))
                            return StatusConexao.Offline;
                }

                if (servidor.Sessao == null)
                {
                    servidor.InicializarConexao(true);
                    servidor.Factory.Update();
                }
                return StatusConexao.Online;
            }
            catch (Exception ex)
            {
                AppInfo.Log.Error("Servidor indisponível: " + ex.Message);
                return StatusConexao.Offline;
            }
        }
    }
}
