// Stand-in for the DevExpress WinForms wizard: pages shown one at a time inside a panel with
// Back / Next / Finish / Cancel buttons, built on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public enum WizardStyle { WizardAero }

    public enum Direction { Forward, Backward }

    public class WizardPageValidatingEventArgs : EventArgs
    {
        public WizardPageValidatingEventArgs(Direction direction) { Direction = direction; }

        public Direction Direction { get; }
        public bool Valid { get; set; } = true;
    }

    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);

    public class BaseWizardPage : Panel
    {
        public event WizardPageValidatingEventHandler PageValidating;
        public event EventHandler PageInit;

        internal bool Validar(Direction direcao)
        {
            var e = new WizardPageValidatingEventArgs(direcao);
            PageValidating?.Invoke(this, e);
            return e.Valid;
        }

        internal void Iniciar() { PageInit?.Invoke(this, EventArgs.Empty); }
    }

    public class WelcomeWizardPage : BaseWizardPage { }

    public class WizardPage : BaseWizardPage { }

    /// <summary>
    /// Shows its Pages in turn. Leaving a page asks its PageValidating; entering one raises its
    /// PageInit. Finish (Next on the last page) and Cancel raise FinishClick / CancelClick; the
    /// form holding the wizard decides what to do with them.
    /// </summary>
    public class WizardControl : Panel, ISupportInitialize
    {
        readonly Label titulo = new Label { Dock = DockStyle.Top, Height = 32, Font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(8, 0, 0, 0) };
        readonly Button voltar = new Button { Text = "< Voltar" }, avancar = new Button(), cancelar = new Button { Text = "Cancelar" };
        int atual = -1;

        public WizardControl()
        {
            var rodape = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            rodape.Controls.AddRange(new Control[] { cancelar, avancar, voltar });
            Controls.Add(rodape);
            Controls.Add(titulo);
            voltar.Click += (s, e) => { if (Pages[atual].Validar(Direction.Backward)) Mostrar(atual - 1); };
            avancar.Click += (s, e) => Avancar();
            cancelar.Click += (s, e) => CancelClick?.Invoke(this, new CancelEventArgs());
        }

        public List<BaseWizardPage> Pages { get; } = new List<BaseWizardPage>();
        /// <summary>
        /// The style is stored only, and the layout is the same for any value. DevExpress draws the
        /// Aero style with its own layout.
        /// </summary>
        public WizardStyle WizardStyle { get; set; }

        /// <summary>
        /// The wizard raises FinishClick and CancelClick with a fresh CancelEventArgs whose Cancel
        /// is never read, so nothing closes the hosting form. DevExpress closes that form unless a
        /// handler sets Cancel.
        /// </summary>
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (atual < 0 && Pages.Count > 0) Mostrar(0);
        }

        void Avancar()
        {
            if (!Pages[atual].Validar(Direction.Forward)) return;
            if (atual < Pages.Count - 1) Mostrar(atual + 1);
            else FinishClick?.Invoke(this, new CancelEventArgs());
        }

        void Mostrar(int indice)
        {
            atual = indice;
            for (int i = 0; i < Pages.Count; i++)
            {
                Pages[i].Dock = DockStyle.Fill;
                Pages[i].Visible = i == indice;
            }
            Pages[indice].BringToFront();
            titulo.Text = Pages[indice].Text;
            voltar.Enabled = indice > 0;
            avancar.Text = indice == Pages.Count - 1 ? "Concluir" : "Avançar >";
            Pages[indice].Iniciar();
        }
    }
}
