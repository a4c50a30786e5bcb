using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using NHibernate.Criterion;
using zalviBex.Modelos;
using zalviBex.Mapeamento;
using zalviBex.Enums;
using System.Collections.Generic;
using System.Net.Sockets;

namespace zalviBex.Util
{
    public static partial class SincronizacaoUtil
    {
        /// <summary>
        /// Sincroniza dados com a retaguarda
        /// </summary>
        /// <returns>true caso a sincronizaçăo ocorra com sucesso, false caso contrário</returns>
        public static bool SincronizarDados()
        {
            try
            {
                // Under the debugger, sync is skipped and reported as successful.
                if (Debugger.IsAttached)
                {
                    return true;
                }

                if (AppInfo.ConexaoServidor == null)
                {
                    // With no server connection, answering Yes lets the terminal go on with its
                    // current local data.
                    if (MessageBox.Show(Mensagens.ConexaoServidorNulaContinuar, Mensagens.Atencao,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }

                Splasher.Status = Textos.SYNC_CIDADE_ESTADO;
                // Cities are synced before the settings sync that looks them up locally.
                SincronizacaoHelper.SincronizarTabelasConfiguracao<Cidade, CidadeMap>();
                Splasher.Status = Mensagens.SincronizarConfiguracao;
                SincronizacaoUtil.SincronizarConfiguracao();
                Splasher.Status = Textos.SYNC_NFE;
                SincronizacaoUtil.SincronizarNotas();
                Splasher.Status = Textos.SYNC_MATERIAIS_PDV;
                // The local database checks foreign keys, so each table comes after the ones it
                // refers to (a product after its unit and tax, a barcode after its product).
                SincronizacaoHelper.SincronizarTabelasConfiguracao<UnidadeMap>();
                SincronizacaoHelper.SincronizarTabelasConfiguracao<TributoMap>();
                SincronizacaoHelper.SincronizarTabelasConfiguracao<RegraFiscalMap>();
                SincronizacaoHelper.SincronizarTabelasConfiguracao<NCM>();
                SincronizacaoHelper.SincronizarTabelasConfiguracao<Produto>();
                SincronizacaoHelper.SincronizarTabelasConfiguracao<ProdutoReferenciaMap>();
                SincronizacaoHelper.SincronizarTabelasConfiguracao<Promocao>();
                SincronizacaoHelper.SincronizarTabelasConfiguracao<PromocaoItemMap>();
                
                // Clients are read from the server once. Employees are Correntista rows too, so
                // they come in the same list.
                var clientes = Servidor.Obter<Correntista>();
                SincronizacaoHelper.SincronizarTabelasConfiguracao<Correntista>(t => clientes.Select(l => l));

                Splasher.Status = Mensagens.SincronizarConfiguracaoTerminal;
                SincronizacaoUtil.SincronizarVariaveisPdv();
            }
            catch (Exception ex)
            {
                // Any failing step stops the rest of the sequence, and tables already synced stay
                // as they are.
                AppInfo.Log.Error("Erro ao sincronizar os dados: " + ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Obtém no servidor o registro representando o movimento local
        /// </summary>
        /// <param name="movimentoLocal">Movimento local</param>
        /// <returns>Movimento no servidor, nulo caso năo tenha encontrado</returns>
        public static Movimento CarregarMovimentoServidor(Movimento movimentoLocal, NHibernate.ISession conexaoServidor = null)
        {
            // Obter a conexăo com o servidor
            if (conexaoServidor == null)
                conexaoServidor = AppInfo.ConexaoServidor.Sessao;

            // Any failure, including more than one match for SingleOrDefault, returns null. The
            // caller cannot tell this apart from "not found".
            try
            {
                // Criar query em cima do código retaguarda do movimento
                return conexaoServidor.QueryOver<Movimento>()
                    .Where(t => t.CodigoRetaguarda == movimentoLocal.CodigoRetaguarda)
                    .SingleOrDefault();
            }
            catch(Exception ex)
            {
                return null;
            }
        }

        public static bool SincronizarVenda(Venda venda)
        {
            try
            {
                AppInfo.Log.DebugFormat("Sincronizando {0}", venda.Id);

                // Resgatar a conexăo com o Servidor
                var conexaoServidor = AppInfo.ConexaoServidor.Factory.OpenSession(true);
                var conexaoLocal = AppInfo.ConexaoLocal.Sessao;

                // Criar transaçăo no servidor
                var transacao = conexaoServidor.BeginTransaction();

                try
                {
                    // A clone goes to the server so the local entity is not attached to the server
                    // session.
                    var novaVenda = (Venda)venda.Clone();
                    // The server numbers the rows it receives: a local id could be another
                    // terminal's sale there.
                    novaVenda.Id = 0;
                    novaVenda.Sincronizado = true;
                    novaVenda.Movimento = SemDetalhes((Movimento)venda.Movimento.Clone());
                    // Items and payments are sent one by one below and added to the server sale's
                    // own lists, so the clone leaves without the local lists.
                    novaVenda.Items = new List<VendaItem>();
                    novaVenda.Pagamentos = new List<VendaPag>();

                    var movimentoServidor = SincronizacaoUtil.CarregarMovimentoServidor(venda.Movimento, conexaoServidor);

                    if (movimentoServidor == null)
                    {
                        AppInfo.Log.Debug("Năo encontrou movimento, sincronizando");
                        // The sale's movement is created on the server and then read back. This way
                        // the sale points to an instance owned by the server session.
                        conexaoServidor.Merge(novaVenda.Movimento.Clone());
                        movimentoServidor = SincronizacaoUtil.CarregarMovimentoServidor(venda.Movimento, conexaoServidor);

                        if (movimentoServidor == null)
                        {
                            throw new InvalidOperationException("Erro ao sincronizar a venda. Näo é possível gravar sem um movimento associado.");
                        }
                    }

                    AppInfo.Log.Debug("Trocando o movimento para sincronizar");
                    novaVenda.Movimento = movimentoServidor;

                    var vendaServidor = conexaoServidor.Merge(novaVenda);

                    AppInfo.Log.Debug("Sincronizando os item da venda");

                    foreach (var item in venda.Items)
                    {
                        // Items and payments are copied through the local session and re-parented
                        // to the merged server sale. They are not saved with their local parent.
                        var vendaServidorItem = (VendaItem)item.Clone(false, conexaoLocal);
                        
                        vendaServidorItem.Venda = vendaServidor;
                        conexaoServidor.Save(vendaServidorItem);
                        vendaServidor.Items.Add(vendaServidorItem);
                    }

                    AppInfo.Log.Debug("Sincronizando os pagamentos");
                    foreach (var pagamento in venda.Pagamentos)
                    {
                        var vendaServidorPagamento = (VendaPag)pagamento.Clone(false, conexaoLocal);
                        
                        vendaServidorPagamento.Venda = vendaServidor;
                        conexaoServidor.Save(vendaServidorPagamento);
                        vendaServidor.Pagamentos.Add(vendaServidorPagamento);
                    }

                    AppInfo.Log.Debug("Confirmar a sincronizaçăo da venda");
                    // The server commits before the local status changes. If the server write
                    // fails, the local sale keeps its old status and can be sent again later.
                    transacao.Commit();

                    // Atualizar os dados da transaçăo local
                    venda.Sincronizado = true;
                    conexaoLocal.Merge(venda);

                    AppInfo.Log.Debug("Commitar Transacao Local");
                    conexaoLocal.Flush();
                    return true;
                }
                catch(Exception ex)
                {
                    // The commit may already have completed when a later local step throws, so
                    // rollback is only tried while the transaction is still active.
                    if (transacao.IsActive)
                        transacao.Rollback();

                    // Errors are only logged; the caller gets false.
                    AppInfo.Log.Error("Erro Mysql: " + (ex.InnerException != null ? ex.InnerException.ToString() : ex.ToString()));
                }
            }
            catch(Exception ex)
            {
                AppInfo.Log.Error("Erro: " + (ex.InnerException != null ? ex.InnerException.ToString() : ex.ToString()));
            }
            return false;
        }

        public static void SincronizarConfiguracao(NHibernate.ISession conexaoServidor = null)
        {
            try
            {
                if (conexaoServidor == null && AppInfo.ConexaoServidor == null)
                    return;

                AppInfo.Log.Debug("Antes de SINCRONIZAR CONFIGURAÇĂO");

                // A new server session, so a settings row changed since the last sync is read again.
                if (conexaoServidor == null)
                    conexaoServidor = AppInfo.ConexaoServidor.Factory.OpenSession(true);

                var conexaoLocal = AppInfo.ConexaoLocal.Sessao;

                var sincronizacao = conexaoLocal.QueryOver<Sincronizacao>()
                    .Where(t => t.Tabela == "ConfiguracaoServidor")
                    .SingleOrDefault();

                // The first run creates the tracking row. It is saved below even when no settings
                // come back.
                if (sincronizacao == null)
                {
                    sincronizacao = new Sincronizacao();
                    sincronizacao.Tabela = "ConfiguracaoServidor";
                }

                ConfiguracaoServidor configuracaoServidor = null;

                // Obtém as configuraçőes da retaguarda
                if (AppInfo.Configuracao == null)
                {
                    // With no settings loaded yet, the first server row is taken whatever its
                    // timestamp.
                    configuracaoServidor = conexaoServidor.CreateCriteria<ConfiguracaoServidor>().
                        SetMaxResults(1).
                            UniqueResult<ConfiguracaoServidor>();
                }
                else
                {
                    // After the first load, only a settings row whose SequenciaSincronizacao is at
                    // or after the last stored one is taken. Because the test is >=, an unchanged row
                    // is fetched and applied again on every run. More than one match makes
                    // SingleOrDefault throw.
                    configuracaoServidor = conexaoServidor.CreateCriteria<ConfiguracaoServidor>()
                        .Add(Restrictions.Ge("SequenciaSincronizacao", sincronizacao.Sequencia)).List<ConfiguracaoServidor>().SingleOrDefault();
                }

                if (configuracaoServidor != null)
                {
                    // Seta as configuraçőes da retaguarda na base local
                    var configuracao = conexaoLocal.QueryOver<Configuracao>().SingleOrDefault();

                    if (configuracao == null)
                    {
                        configuracao = new Configuracao();
                        // The local schema version is set only when the settings row is first
                        // created.
                        configuracao.VersaoDB = AppInfo.VersaoDB;
                    }

                    configuracao.ImprimeAPE = configuracaoServidor.ImprimeAPE;
                    configuracao.ImprimePromocoesCupom = configuracaoServidor.ImprimePromocoesCupom;
                    configuracao.ImprimeTarja = configuracaoServidor.ImprimeTarja;
                    configuracao.IntervaloPrecos = configuracaoServidor.IntervaloPrecos;
                    // Server values are cast straight to the local enums, so both sides must use
                    // the same numbers.
                    configuracao.ModoImpressaoVenda = (ModoImpressaoVenda)configuracaoServidor.ModoImpressaoVenda;
                    configuracao.ModoInatividade = (ModoInatividade)configuracaoServidor.ModoInatividade;
                    configuracao.QuantidadeProdutosTelaVenda = configuracaoServidor.QuantidadeProdutosTelaVenda;
                    configuracao.RetencaoNotificacoes = configuracaoServidor.RetencaoNotificacoes;
                    configuracao.SangriaAutomatica = (SangriaAutomatica)configuracaoServidor.SangriaAutomatica;
                    configuracao.ToleranciaArredondamento = configuracaoServidor.ToleranciaArredondamento;
                    configuracao.TolerarQtdFracionadaMaiorQInteira = configuracaoServidor.TolerarQtdFracionadaMaiorQInteira;
                    configuracao.ValidarTCPSAT = configuracaoServidor.ValidarTCPSAT;
                    configuracao.VersaoDBRetaguarda = configuracaoServidor.VersaoDB;
                    configuracao.ModeloImpressoraEmGerencial = configuracaoServidor.ModeloImpressoraEmGerencial;
                    configuracao.MensagemCPFNota = configuracaoServidor.MensagemCPFNota;

                    if(configuracaoServidor.Cidade != null)
                        configuracao.Cidade = conexaoLocal.QueryOver<Cidade>().Where(t => t.CodigoIbge == configuracaoServidor.Cidade.CodigoIbge).Take(1).SingleOrDefault();

                    configuracao.ACBRGeraLog = configuracaoServidor.ACBRGeraLog;
                    configuracao.TimeoutSincronizacaoVendas = configuracaoServidor.TimeoutSincronizacaoVendas;
                    configuracao.TimeoutConsultarSatFiscal = configuracaoServidor.TimeoutConsultarSatFiscal;
                    configuracao.TimeoutEmitirSatFiscal = configuracaoServidor.TimeoutEmitirSatFiscal;
                    configuracao.TimeoutStatusServicoSatFiscal = configuracaoServidor.TimeoutStatusServicoSatFiscal;

                    // Aplca configuracoes
                    conexaoLocal.Merge<Configuracao>(configuracao);

                    sincronizacao.Sequencia = configuracaoServidor.SequenciaSincronizacao;
                }

                // Salva Sincronizaçăo
                conexaoLocal.Merge(sincronizacao);
                // The flush runs even when nothing changed, so the tracking row is always saved.
                conexaoLocal.Flush();
            }
            catch(Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.ToString() : ex.ToString();

                // When the error text contains this marker, the local connection is reopened and
                // the whole method runs again with the same server session. Any other error is
                // shown to the operator and rethrown, so the calling sync fails.
                if (message.IndexOf("00004097F39009F6AF3766EF43B167E45D78") > -1)
                {
                    AppInfo.AbrirConexaoLocal();
                    SincronizacaoUtil.SincronizarConfiguracao(conexaoServidor);
                }
                else
                {
                    // Exibir mensagem de erro
                    MessageBox.Show(Mensagens.ErroSincronizarConfiguracao + " " + Mensagens.ConverterParaDbProduçao + ((ex.InnerException != null) ? ex.InnerException.Message : ex.Message));
                    throw;
                }
            }
        }
    }
}
