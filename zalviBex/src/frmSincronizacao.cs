/*
 * A DevExpress form with two actions: exporting the checked sync options, and checking that local
 * sales data has been fully synchronised. The start button asks for confirmation, runs each
 * checked item through a type-name dispatch, and combines the results so that any failure skips
 * the closing prompt. The consistency button opens an NHibernate session from AppInfo.ConexaoLocal
 * and looks for closed movements and finalized sales still flagged as unsynchronised. Only when
 * none remain does it clone the contingency table through CommandController. Escape sets
 * DialogResult to Cancel.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using zalviBex.Controllers;
using zalviBex.Modelos;
using zalviBex.Enums;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Windows.Forms;

namespace zalviBex
{
    /// <summary>
    /// The constructor must call InitializeComponent before any handler runs, because every control
    /// field is created there.
    /// </summary>
    public class frmSincronizacao : XtraForm
    {
        private SimpleButton btnIniciarSincronizacao;
        /// <summary>
        /// Holds five items. Only the first has a DadosBasicosController as its Value; the others
        /// have plain strings as their Value.
        /// </summary>
        private CheckedListBoxControl clbOpcoes;
        private SimpleButton btnConsistirSincronizacao;
        private GroupControl groupControl1;
        private GroupControl groupControl2;
        private System.ComponentModel.IContainer components = null;

        public frmSincronizacao()
        {
            InitializeComponent();
        }

        private void btnIniciarSincronizacao_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                "Sincronizar informações do sistema?" + Environment.NewLine +
                "Essa operação poderá demorar um pouco dependendo" + Environment.NewLine +
                "da quantidade de informações pendentes de sincronização, aguarde...", "zalviBex"
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Starts true and is ANDed with each export result, so one false makes the whole
                // run false. With nothing checked it stays true, and the closing prompt still
                // appears.
                bool sincronizado = true;
                foreach (CheckedListBoxItem Item in clbOpcoes.CheckedItems)
                {
                    // Updates the form caption as each checked item is processed.
                    Text = "Sincronizando " + Item;

                    // Dispatch is by the runtime type name of each item's Value. Only a value
                    // whose type is named DadosBasicosController (the first option) runs an
                    // export; any other type falls to default and is skipped.
                    switch (Item.Value.GetType().Name)
                    {
                        case "DadosBasicosController":
                            // Builds a new controller with null arguments instead of reusing the
                            // instance stored in the item's Value.
                            DadosBasicosController dados = new DadosBasicosController(null, null);
                            // Unlike &&, the &= operator still calls the export after an earlier
                            // false, so later exports are not skipped.
                            sincronizado &= dados.ExportarDadosBasicos();
                            break;

                        default:
                            break;
                    }
                }
                // A failed export has already shown its own message.
                if (!sincronizado)
                    return;
                DialogResult Resultado = MessageBox.Show("Sincronização encerrada com sucesso..." + Environment.NewLine +
                    "Deseja conferir o log de registro da sincronizaçao(s)?", "zalviBex", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }

        private void btnConsistirSincronizacao_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                "Antes de consistir as vendas tenha certeza de que o sistema utilizado" + Environment.NewLine +
                "no EAD (Escritório de Atendimento Digital) seja o mesmo do PAF." + Environment.NewLine +
                "Deseja prosseguir?", "zalviBex", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // The session is opened outside the try, so an exception from OpenSession is not
                // caught by this handler.
                ISession Db = AppInfo.ConexaoLocal.Factory.OpenSession();
                try
                {
                    Text = "Consistindo vendas já realizadas...";

                    // A closed movement is pending if either its opening or its closing flag is
                    // false. For example, SincronizadoAbertura true with SincronizadoFechamento
                    // false still counts as pending.
                    var movimentosPendentes = Db.QueryOver<Movimento>()
                        .Where(x =>
                            (x.Status == StatusMovimentoEnum.Fechado && x.SincronizadoAbertura == false) ||
                            (x.Status == StatusMovimentoEnum.Fechado && x.SincronizadoFechamento == false)).List();

                    // Only finalized sales still flagged as unsynchronised count as pending.
                    var vendasPendentes = Db.QueryOver<Venda>()
                        .Where(x => x.Status == StatusVendaEnum.Finalizada && x.Sincronizado == false).List();

                    // Cloning runs only when both lists are empty. A single pending movement or
                    // sale sends control to the failure branch instead.
                    if (movimentosPendentes.Count == 0 && vendasPendentes.Count == 0)
                    {
                        CommandController clone = new CommandController();
                        clone.ClonarTabelaContingencia();

                        MessageBox.Show("Todas as vendas já feitas foram consistidas com sucesso! Vendas consistidas " + Environment.NewLine +
                            "já estão disponiveis na base do sistema de destino, obrigado por sincronizar o sistema...", "zalviBex");
                    }
                    else
                    {
                        MessageBox.Show("Não foi possível consistir e concluir sua sincronização..." + Environment.NewLine +
                            "Consistência falhou, sincronize a tabela de Dados Básicos e realize sua consistência novamente...", "zalviBex");

                        // This return still passes through the finally block below, which disposes
                        // the session.
                        Close();
                        return;
                    }
                    Text = "Consistindo vendas já realizadas...";

                    Text = "Sincronizando vendas já realizadas...";
                }
                catch (Exception ex)
                {
                    // Shows any query or cloning exception with its message. The finally block
                    // then disposes the session and closes the form.
                    MessageBox.Show("Não foi possível consistir e concluir sua sincronização..." + Environment.NewLine +
                        "Ocorreram uma(s) falha(s), contate o suporte técnico para mais informações..." + Environment.NewLine +
                        ex.Message, "zalviBex");
                }
                finally
                {
                    // Runs on success, on the pending-data branch, and after a caught exception
                    // alike.
                    Db.Dispose();
                    Close();
                }
            }
        }

        private void frmSincronizacao_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape reaches this handler even when a child control has focus, because KeyPreview
            // is set to true in InitializeComponent.
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing in InitializeComponent assigns components, so this check is what keeps the
            // call from dereferencing null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the two groups: the options list with the start button, and the consistency
        /// button. The Begin/End init and Suspend/Resume layout calls bracket all property changes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSincronizacao));
            this.btnIniciarSincronizacao = new SimpleButton();
            this.clbOpcoes = new CheckedListBoxControl();
            this.btnConsistirSincronizacao = new SimpleButton();
            this.groupControl1 = new GroupControl();
            this.groupControl2 = new GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.clbOpcoes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnIniciarSincronizacao
            // 
            this.btnIniciarSincronizacao.Location = new System.Drawing.Point(5, 146);
            this.btnIniciarSincronizacao.Name = "btnIniciarSincronizacao";
            this.btnIniciarSincronizacao.Size = new System.Drawing.Size(350, 28);
            this.btnIniciarSincronizacao.TabIndex = 1;
            this.btnIniciarSincronizacao.Text = "Iniciar sincronização";
            this.btnIniciarSincronizacao.Click += new System.EventHandler(this.btnIniciarSincronizacao_Click);
            // 
            // clbOpcoes
            // 
            this.clbOpcoes.Items.AddRange(new CheckedListBoxItem[] {
            new CheckedListBoxItem(new DadosBasicosController(null, null), "Dados básicos", CheckState.Unchecked),
            new CheckedListBoxItem("Opcao2", "Opção 2", CheckState.Unchecked),
            new CheckedListBoxItem("Opcao3", "Opção 3", CheckState.Unchecked),
            new CheckedListBoxItem("Opcao4", "Opção 4", CheckState.Unchecked),
            new CheckedListBoxItem("Opcao5", "Opção 5", CheckState.Unchecked)});
            this.clbOpcoes.Location = new System.Drawing.Point(5, 25);
            this.clbOpcoes.Name = "clbOpcoes";
            this.clbOpcoes.Size = new System.Drawing.Size(350, 115);
            this.clbOpcoes.TabIndex = 0;
            // 
            // btnConsistirSincronizacao
            // 
            this.btnConsistirSincronizacao.Location = new System.Drawing.Point(5, 23);
            this.btnConsistirSincronizacao.Name = "btnConsistirSincronizacao";
            this.btnConsistirSincronizacao.Size = new System.Drawing.Size(350, 28);
            this.btnConsistirSincronizacao.TabIndex = 0;
            this.btnConsistirSincronizacao.Text = "Consistir sincronização";
            this.btnConsistirSincronizacao.Click += new System.EventHandler(this.btnConsistirSincronizacao_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.btnIniciarSincronizacao);
            this.groupControl1.Controls.Add(this.clbOpcoes);
            this.groupControl1.Location = new System.Drawing.Point(12, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(360, 180);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Opções de sincronização";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.btnConsistirSincronizacao);
            this.groupControl2.Location = new System.Drawing.Point(12, 198);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(360, 57);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "Consistência";
            // 
            // frmSincronizacao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 267);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmSincronizacao";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Sincronização";
            this.KeyDown += new KeyEventHandler(this.frmSincronizacao_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.clbOpcoes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
