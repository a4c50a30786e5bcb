/*
 * Runs inside the folder's AppDomain, where PastaPrograma creates it and the tests call it across
 * the domain boundary. Each method first loads the configuration into the program's static Info
 * and AppInfo, because the domain starts empty. CarregarInformacoes flattens the loaded settings
 * into strings. SalvarVenda writes a sale through the configured connection and reads it back.
 * Only strings and string dictionaries return, so nothing from the program's types crosses into
 * the test's domain.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.Util;

namespace zalviBex.Tests.Dados
{
    /// <summary>
    /// Runs the program's own start-up and data code inside a PastaPrograma's AppDomain.
    /// </summary>
    public class Programa : MarshalByRefObject
    {
        public Dictionary<string, string> CarregarInformacoes()
        {
            Info.CarregarInformacoes();
            return new Dictionary<string, string>
            {
                ["Modo"] = Info.ModoTrabalho.ToString(),
                ["Local"] = Descrever(AppInfo.ConexaoLocal),
                ["Servidor"] = Descrever(AppInfo.ConexaoServidor),
                ["MesmaConexao"] = ReferenceEquals(AppInfo.ConexaoLocal, AppInfo.ConexaoServidor).ToString(),
                ["TipoDevMode"] = AppInfo.TipoDevMode.ToString(),
                ["DevMode"] = AppInfo.DevMode.ToString(),
                ["Layout"] = Info.Layout.ImagemFundoVenda,
            };
        }

        /// <summary>
        /// For the shipped local SQLite connection the test expects "SQLite|banco.db|||||…", with
        /// the port, database, user and password parts empty.
        /// </summary>
        private static string Descrever(DadosConexao d)
        {
            return string.Join("|", d.TipoConexao, d.Servidor, d.Porta, d.NomeBanco, d.Usuario, d.Senha, d.FabricaDrivers, d.FabricaDialetos);
        }

        /// <summary>
        /// Opens the local (or, in data-center mode, the server) database from the config,
        /// creates or updates the schema, saves a sale with two items and a payment, and reads it
        /// back in a new session.
        /// </summary>
        public string SalvarVenda(bool servidor)
        {
            // This must run before AppInfo's connections are read, since they are filled from the
            // config.
            Info.CarregarInformacoes();
            DadosConexao dados = servidor ? AppInfo.ConexaoServidor : AppInfo.ConexaoLocal;
            dados.InicializarConexao(true);
            dados.Factory.Update();

            int id;
            using (var sessao = dados.Factory.OpenSession(true))
            using (var transacao = sessao.BeginTransaction())
            {
                // Every mapped table and column must exist after the update.
                foreach (string entidade in dados.Factory.GetFactory().GetAllClassMetadata().Keys)
                    sessao.CreateCriteria(entidade).SetMaxResults(1).List();

                // Products keep the back office's codes (assigned ids), so they are merged.
                var arroz = new Produto { Id = 1, Descricao = "Arroz 5kg", CodigoBarra = "7890000000017", ValorVenda = 20m };
                var feijao = new Produto { Id = 2, Descricao = "Feijao 1kg", CodigoBarra = "7890000000024", ValorVenda = 7.5m };
                // The cash title, unlike the products, gets no Id, so it is saved rather than
                // merged.
                var dinheiro = new Titulo { Descricao = "Dinheiro", TipoTitulo = TipoTituloEnum.Dinheiro, CodigoPDV = "1", PermitirPDV = true };
                // Merge returns the persistent instance. The items must point to that instance, so
                // the variables are reassigned.
                arroz = (Produto)sessao.Merge(arroz);
                feijao = (Produto)sessao.Merge(feijao);
                sessao.Save(dinheiro);

                // The totals agree: 1 × 20.00 + 2 × 7.50 = 35.00 net, and 50.00 paid leaves 15.00
                // change.
                var venda = new Venda { Data = DateTime.Today, Hora = "10:30:00", Status = StatusVendaEnum.Finalizada,
                    ValorBruto = 35m, ValorLiquido = 35m, ValorPago = 50m, Troco = 15m };
                sessao.Save(venda);
                venda.Items.Add(new VendaItem { Sequencia = 1, Venda = venda, Produto = arroz, Descricao = arroz.Descricao, Quantidade = 1m, ValorUnitario = 20m, ValorTotal = 20m });
                venda.Items.Add(new VendaItem { Sequencia = 2, Venda = venda, Produto = feijao, Descricao = feijao.Descricao, Quantidade = 2m, ValorUnitario = 7.5m, ValorTotal = 15m });
                venda.Pagamentos.Add(new VendaPag { Sequencia = 1, Venda = venda, Titulo = dinheiro, ValorInformado = 50m, ValorPago = 50m, ValorTroco = 15m, DataVencimento = DateTime.Today });
                // Each item and the payment are saved explicitly after the sale, once they all
                // point to the saved sale.
                foreach (var item in venda.Items)
                    sessao.Save(item);
                sessao.Save(venda.Pagamentos[0]);
                transacao.Commit();
                // The id is taken after commit so the second session can load the same sale.
                id = venda.Id;
            }

            // A new session has its own first-level cache, so Get reads the rows from the database
            // and not the objects saved above.
            using (var sessao = dados.Factory.OpenSession(true))
            {
                Venda lida = sessao.Get<Venda>(id);
                // InvariantCulture keeps "." as the decimal point whatever the domain's culture.
                // Items are sorted by Sequencia for a stable order, and 0.### prints the quantity
                // 2 as "2".
                return string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} {2:0.00} | {3} | {4}", lida.Status, lida.ValorLiquido, lida.Troco,
                    string.Join("; ", lida.Items.OrderBy(i => i.Sequencia).Select(i => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.###} x {2:0.00} = {3:0.00}", i.Produto.Descricao, i.Quantidade, i.ValorUnitario, i.ValorTotal))),
                    string.Join("; ", lida.Pagamentos.Select(p => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} troco {2:0.00}", p.Titulo.Descricao, p.ValorPago, p.ValorTroco))));
            }
        }
    }
}
