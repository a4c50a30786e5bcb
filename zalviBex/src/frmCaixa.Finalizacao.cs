using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using zalviBex.Enums;
using zalviBex.Modelos;
using zalviBex.TEF;
using zalviBex.Util;

namespace zalviBex
{
    public partial class frmCaixa : XtraForm
    {
        /// <summary>
        /// Modo dos valores da venda: 1 arredonda, outro valor trunca (Global.Arredondar).
        /// </summary>
        private int _valoresRoundOff = 1;

        /// <summary>
        /// Endereço do serviço da NFC-e que ficou pendente; enquanto houver um, nenhuma venda
        /// começa.
        /// </summary>
        public string WebSrvLocation { get; set; }

        /// <summary>
        /// Conclui a venda com os pagamentos do fechamento: dados do cliente e os pagamentos na
        /// venda (o emissor da NFC-e os lê dela); subtotal, cada pagamento e o fim da venda no
        /// emissor; depois status Finalizada e a venda salva (flush grava na hora), com o troco,
        /// e os pagamentos na bobina da tela. Imprime os
        /// comprovantes do TEF quando pedido e o comprovante da venda a prazo. False, com a venda
        /// aberta e os pagamentos nela, quando um pagamento não se registra ou o emissor recusa
        /// um passo.
        /// </summary>
        public bool FinalizarVenda(List<VendaPag> pagamentos, bool imprimirComprovanteTEF, bool flush)
        {
            AssignSaleDetails();

            foreach (VendaPag pagamento in GroupPaymentsByType(pagamentos))
                if (!AddPayment(pagamento))
                    return false;

            Venda.ValorPago = SumPayments(pagamentos);

            bool emitido = emissor.Subtotalizar(Venda.ValorDesconto, Venda.ValorAcrescimo);
            foreach (VendaPag pagamento in GroupPaymentsByType(pagamentos))
                emitido = emitido && emissor.EfetuarPagamento(pagamento.ValorInformado, pagamento.Titulo.DescricaoECF);
            emitido = emitido && emissor.FinalizarVenda(DAV_PV != null ? DAV_PV.Numero : "", "");

            if (!emitido)
            {
                MessageBox.Show("O emissor não concluiu a venda.", AppInfo.MsgPDV, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            Venda.Status = StatusVendaEnum.Finalizada;
            SalvarVenda(flush);

            foreach (VendaPag pagamento in Venda.Pagamentos)
                receiptRollControl.EfetuarPag(pagamento);

            GatewayTEF tef = pagamentos.Select(p => p.ObjetoPagamento).OfType<GatewayTEF>().FirstOrDefault();
            if (imprimirComprovanteTEF && tef != null)
                tef.ImprimirComprovante();

            if (pagamentos.Any(p => p.Titulo.TipoTitulo == TipoTituloEnum.Duplicata))
                emissor.ImprimirVendaPrazo();

            lblTroco.Text = Venda.Troco.ToString("C2");
            return true;
        }

        /// <summary>
        /// Desfaz a pré-venda (DAV/PV) ligada à venda: ela fica cancelada e sai da venda.
        /// </summary>
        public void ExcluirDAV_PV()
        {
            if (DAV_PV == null)
                return;

            DAV_PV.Status = StatusOrcamentoEnum.Cancelado;
            session.SaveOrUpdate(DAV_PV);
            session.Flush();
            DAV_PV = null;
        }

        /// <summary>
        /// Carrega uma pré-venda (DAV/PV) no caixa: abre a venda para o seu cliente, vende os seus
        /// itens (só os marcados, com apenasSelecionados) e, com abrirFechamento, vai ao
        /// pagamento.
        /// </summary>
        public void OrcamentoPesquisar(Orcamento orcamento, bool venderItens, bool apenasSelecionados, bool abrirFechamento)
        {
            if (Venda == null && !IniciarVenda(orcamento.Cliente, orcamento))
                return;

            if (venderItens)
                foreach (OrcamentoItem item in orcamento.Items.Where(i => !apenasSelecionados || i.Selecionado).ToList())
                    VenderItem(item.Produto.Id.ToString(), item.ValorUnitario, item.Quantidade);

            if (abrirFechamento)
                AbrirFechamentoVenda();
        }

        /// <summary>
        /// Ícone da NFC-e: on-line ou em contingência.
        /// </summary>
        public void IndicadorNFCEAtiva(bool ativa)
        {
            iconPictureBox.Load(ativa ? Info.Layout.IconeOnline : Info.Layout.IconeOffline);
        }

        /// <summary>
        /// Imagem do produto: &lt;id&gt;.jpg, .png ou .bmp na pasta pedida dentro da pasta de
        /// imagens configurada (ou da pasta do programa); null quando não há.
        /// </summary>
        private Image GetProdutoImagem(string id, string pasta)
        {
            string diretorio = string.IsNullOrEmpty(AppInfo.Configuracao.DiretorioImagem) ? AppDomain.CurrentDomain.BaseDirectory : AppInfo.Configuracao.DiretorioImagem;

            foreach (string extensao in new[] { ".jpg", ".png", ".bmp" })
            {
                string arquivo = Path.Combine(diretorio, pasta, id + extensao);
                if (File.Exists(arquivo))
                    return Image.FromFile(arquivo);
            }

            return null;
        }

        /// <summary>
        /// Total, desconto e cliente da venda na tela.
        /// </summary>
        private void AtualizarInformacoesVenda()
        {
            AtualizarValores();
            lblDesconto.Text = (Venda == null ? 0m : Venda.ValorDesconto - Venda.ValorAcrescimo).ToString("C2");
            lblCliente.Text = Venda == null || Venda.Cliente == null ? "" : Venda.Cliente.RazaoSocial;
        }

        private void AtualizaStatusCaixa()
        {
            lblCaption.Text = statusPdv == StatusPDVEnum.Venda ? "VENDA EM ANDAMENTO" : AppInfo.CaixaAberto;
        }

        /// <summary>
        /// Com a venda encerrada, limpa também a bobina de texto.
        /// </summary>
        private void AtualizarPDVBobina(bool vendaAberta)
        {
            if (!vendaAberta)
                bobina.LimparBobina();
            AtualizaStatusCaixa();
        }

        private void AtualizarUltimaVendaPDV()
        {
            AtualizarValores();
            AtualizaStatusCaixa();
        }

        private void AtualizarInformacoesPDV()
        {
            AtualizarInformacoesVenda();
            AtualizaStatusCaixa();
        }
    }
}
