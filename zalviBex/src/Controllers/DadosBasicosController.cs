using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NHibernate;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.Util;

namespace zalviBex.Controllers
{
    /// <summary>
    /// Troca os dados básicos do caixa com o servidor (centro de dados): envia os movimentos e as
    /// vendas ainda não sincronizados e depois traz do servidor os cadastros e a configuração.
    /// </summary>
    public class DadosBasicosController
    {
        private readonly DadosConexao local;
        private readonly DadosConexao servidor;

        /// <summary>
        /// Sem conexões informadas, usa as do aplicativo (AppInfo).
        /// </summary>
        public DadosBasicosController(DadosConexao local, DadosConexao servidor)
        {
            this.local = local ?? AppInfo.ConexaoLocal;
            this.servidor = servidor ?? AppInfo.ConexaoServidor;
        }

        public bool ExportarDadosBasicos()
        {
            try
            {
                ExportarMovimentos();
            }
            catch (Exception ex)
            {
                AppInfo.Log.Error("Erro ao enviar os movimentos: " + ex);
                MessageBox.Show("Não foi possível enviar os movimentos ao servidor.\r\n" + (ex.InnerException ?? ex).Message, "zalviBex");
                return false;
            }

            bool sincronizado = true;
            foreach (Venda venda in Venda.CarregarVendasPendentes())
                sincronizado &= SincronizacaoUtil.SincronizarVenda(venda);
            if (!sincronizado)
                MessageBox.Show("Não foi possível enviar todas as vendas ao servidor. Veja o log do caixa.", "zalviBex");

            if (!SincronizacaoUtil.SincronizarDados())
            {
                MessageBox.Show("Não foi possível receber os dados do servidor. Veja o log do caixa.", "zalviBex");
                sincronizado = false;
            }
            return sincronizado;
        }

        /// <summary>
        /// Envia a abertura (e, se fechado, o fechamento) de cada movimento pendente. O movimento é
        /// achado no servidor pelo CodigoRetaguarda; o que ainda não existe lá é incluído com um
        /// identificador do servidor.
        /// </summary>
        private void ExportarMovimentos()
        {
            using (ISession sessaoLocal = local.Factory.OpenSession(true))
            using (ISession sessaoServidor = servidor.Factory.OpenSession(true))
            {
                IList<Movimento> pendentes = sessaoLocal.QueryOver<Movimento>()
                    .Where(m => m.SincronizadoAbertura == false || (m.Status == StatusMovimentoEnum.Fechado && m.SincronizadoFechamento == false))
                    .List();

                foreach (Movimento movimento in pendentes)
                {
                    if (string.IsNullOrEmpty(movimento.CodigoRetaguarda))
                        movimento.GerarCodigoRetaguarda();

                    Movimento copia = (Movimento)movimento.Clone();
                    copia.Titulos = new List<MovimentoTitulo>();
                    copia.Sangrias = new List<Sangria>();
                    copia.Suprimentos = new List<Suprimento>();
                    Movimento noServidor = SincronizacaoUtil.CarregarMovimentoServidor(movimento, sessaoServidor);
                    copia.Id = noServidor == null ? 0 : noServidor.Id;

                    using (ITransaction transacao = sessaoServidor.BeginTransaction())
                    {
                        sessaoServidor.Merge(copia);
                        transacao.Commit();
                    }

                    using (ITransaction transacao = sessaoLocal.BeginTransaction())
                    {
                        movimento.SincronizadoAbertura = true;
                        movimento.SincronizadoFechamento = movimento.Status == StatusMovimentoEnum.Fechado;
                        transacao.Commit();
                    }

                    // The open movement also lives in AppInfo; it is saved again at closing, so it
                    // must carry the same code and flags.
                    if (AppInfo.Movimento != null && AppInfo.Movimento.Id == movimento.Id)
                    {
                        AppInfo.Movimento.CodigoRetaguarda = movimento.CodigoRetaguarda;
                        AppInfo.Movimento.SincronizadoAbertura = movimento.SincronizadoAbertura;
                        AppInfo.Movimento.SincronizadoFechamento = movimento.SincronizadoFechamento;
                    }
                }
            }
        }
    }
}
