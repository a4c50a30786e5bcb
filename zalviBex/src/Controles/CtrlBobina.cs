/*
 * Shows a running list of sale items and payments as rows inside a scrollable panel. VenderItem
 * and EfetuarPag each build a Panel of white Labels, using the static column offsets for item rows
 * and fixed offsets for payment rows. The new panel is added to FlowPanel, which is then scrolled
 * to the bottom. All labels of one item share the name "NumItem" plus its Sequencia, so
 * CancelarItem can find them later and mark them. Limpar disposes every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using zalviBex.Modelos;
using FluentNHibernate.Conventions;
using DevExpress.XtraEditors;
using System.Drawing;
using System.ComponentModel;
using zalviBex.Classes;

namespace zalviBex.Controles
{
    public class CtrlBobina : UserControl
    {

        /// <summary>
        /// Each Posicao point is a column's X/Y offset inside an item row. Each Tamanho point holds
        /// the column's width in X and height in Y, and both are passed to _Label. They are public
        /// and static, so changing one moves that column in every instance.
        /// </summary>
        public static Point SequenciaPosicao = new Point(197, 0);
        public static Point SequenciaTamanho = new Point(40, 26);

        public static Point CodigoBarraPosicao = new Point(37, 0);
        public static Point CodigoBarraTamanho = new Point(160, 26);

        public static Point DescricaoPosicao = new Point(255, 0);
        public static Point DescricaoTamanho = new Point(250, 26);

        public static Point UnidadePosicao = new Point(0, 28);
        public static Point UnidadeTamanho = new Point(100, 63);

        public static Point ValorUnitarioPosicao = new Point(124, 30);
        public static Point ValorUnitarioTamanho = new Point(128, 25);

        public static Point QuantidadePosicao = new Point(255, 30);
        public static Point QuantidadeTamanho = new Point(108, 25);

        public static Point ValorTotalPosicao = new Point(358, 30);
        public static Point ValorTotalTamanho = new Point(147, 25);

        /// <summary>
        /// VenderItem appends each sold item here; Limpar leaves this list untouched.
        /// </summary>
        List<VendaItem> Items = new List<VendaItem>();
        List<Control> ControlesWhite = new List<Control>();

        public delegate void InvLista();

        public CtrlBobina()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every label gets a white background and the FlowPanel font. Its name comes from
        /// _posicao, so all labels built with the same value share one name. Alinhamento must be a
        /// ContentAlignment member name such as "MiddleLeft", or Enum.Parse throws; an empty string
        /// keeps the default alignment.
        /// </summary>
        Label _Label(int _posicao, String _texto, int _locax, int _locay, int _tamx, int _tamy = 20, bool right = false, string Alinhamento = "")
        {
            Label L = new Label();
            L.BackColor = Color.White;
            L.Text = _texto;

            L.Location = new Point(_locax, _locay);
            L.AutoSize = true;
            L.Size = new Size(_tamx, _tamy);
            if (!right)
                L.RightToLeft = RightToLeft.No;
            else
                L.RightToLeft = RightToLeft.Yes;
            if (Alinhamento != "")
                L.TextAlign = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), Alinhamento);
            L.Font = FlowPanel.Font;
            L.Name = "NumItem" + _posicao.ToString();

            return L;
        }



        public void VenderItem(VendaItem item)
        {


            Items.Add(item);
            // Layout is suspended while the row is built so the control does not re-layout after
            // each added label.
            SuspendLayout();
            DisplayItem(item);
            ResumeLayout();
        }

        public void EfetuarPag(VendaPag pag)
        {
            DisplayPag(pag);
        }

        public void Limpar()
        {
            // Disposing the rows frees their handles; Clear alone would only detach them.
            foreach (Control linha in FlowPanel.Controls.Cast<Control>().ToList())
                linha.Dispose();
            FlowPanel.Controls.Clear();

        }



        public void CancelarItem(VendaItem item)
        {
            // Find with searchAllChildren true looks inside each row panel and returns every label
            // named for this Sequencia. If none match, the loop does nothing.
            List<Control> items = FlowPanel.Controls.Find("NumItem" + item.Sequencia, true).ToList<Control>();


            foreach (Control c in items)
            {
                // Font(Font, FontStyle) sets the style to Strikeout alone, so any bold or italic
                // on the label is replaced.
                c.Font = new Font(c.Font, FontStyle.Strikeout);
                c.BackColor = Color.Red;

            }



        }

        private void DisplayItem(VendaItem c)
        {


            Panel _Base = new Panel();
            _Base.SuspendLayout();
            FlowPanel.SuspendLayout();
            SuspendLayout();
            _Base.Dock = DockStyle.Top;
            _Base.Size = new Size(584, 48);

            // The code column shows the barcode, or the product Id when the barcode is null or
            // empty.
            string SequenciaNome_ = c.Sequencia.ToString(), CodigoBarraNome_;
            if (string.IsNullOrEmpty(c.Produto.CodigoBarra))
                CodigoBarraNome_ = c.Produto.Id.ToString();
            else
                CodigoBarraNome_ = c.Produto.CodigoBarra;

            Label Sequencia = _Label(c.Sequencia, SequenciaNome_, SequenciaPosicao.X, SequenciaPosicao.Y, SequenciaTamanho.X, SequenciaTamanho.Y, right: true);
            Sequencia.Tag = c.Sequencia;

            Label CodigoBarra = _Label(c.Sequencia, CodigoBarraNome_, CodigoBarraPosicao.X, CodigoBarraPosicao.Y, CodigoBarraTamanho.X, CodigoBarraTamanho.Y);
            Label Descricao = _Label(c.Sequencia, c.Produto.Descricao.First(13), DescricaoPosicao.X, DescricaoPosicao.Y, DescricaoTamanho.X, DescricaoTamanho.Y);
            // Falls back to "UN" when the product has no unit.
            Label Unidade = _Label(c.Sequencia, c.Produto.Unidade != null ? c.Produto.Unidade.Sigla : "UN", UnidadePosicao.X, UnidadePosicao.Y, UnidadeTamanho.X, UnidadeTamanho.Y);

            // Estado formats the values; they receive the item as well as the number.
            Label ValorUnitario = _Label(c.Sequencia, Estado.fmtValor(c, c.ValorUnitario), ValorUnitarioPosicao.X, ValorUnitarioPosicao.Y, ValorUnitarioTamanho.X, ValorUnitarioTamanho.Y);
            Label Qtd = _Label(c.Sequencia, Estado.fmtQtd(c, c.Quantidade), QuantidadePosicao.X, QuantidadePosicao.Y, QuantidadeTamanho.X, QuantidadeTamanho.Y);
            Label ValorTotal = _Label(c.Sequencia, Estado.fmtValor(c, c.ValorTotal), ValorTotalPosicao.X, ValorTotalPosicao.Y, ValorTotalTamanho.X, ValorTotalTamanho.Y);


            _Base.Controls.Add(Sequencia);
            _Base.Controls.Add(CodigoBarra);
            _Base.Controls.Add(Descricao);
            _Base.Controls.Add(Unidade);
            _Base.Controls.Add(ValorUnitario);
            _Base.Controls.Add(Qtd);
            _Base.Controls.Add(ValorTotal);

            FlowPanel.Controls.Add(_Base);
            // With DockStyle.Top, the front-most control is docked last. Bringing the new panel to
            // the front therefore places it below the earlier rows.
            _Base.BringToFront();

            FlowPanel.ResumeLayout();
            _Base.ResumeLayout();
            ResumeLayout();
            // The scroll is set only after layout resumes, so Maximum already counts the new row.
            // DoEvents lets the row paint right away.
            FlowPanel.VerticalScroll.Value = FlowPanel.VerticalScroll.Maximum;
            Application.DoEvents();


        }

        private void DisplayPag(VendaPag c)
        {


            Panel _Base = new Panel();
            _Base.SuspendLayout();
            FlowPanel.SuspendLayout();
            SuspendLayout();
            _Base.Dock = DockStyle.Top;
            // Payment rows are slightly taller than item rows and narrower.
            _Base.Size = new Size(484, 50);

            
            string Forma_ = c.Titulo.Descricao;
            string Valor_ = Estado.fmtValor(c, c.ValorInformado);
            // Both payment labels sit on the row's second line, at Y 28. The right-aligned amount
            // spans X 0 to 120, and the payment description starts at X 160. Both are named with
            // position 0.
            Label PagForma = _Label(0, Forma_, 160, 28, 0, 25, Alinhamento: "MiddleLeft");
            Label PagValor = _Label(0, Valor_, 0, 28, 120, 25, Alinhamento: "MiddleRight");



            _Base.Controls.Add(PagForma);
            _Base.Controls.Add(PagValor);
            FlowPanel.Controls.Add(_Base);
            _Base.BringToFront();

            FlowPanel.ResumeLayout();
            _Base.ResumeLayout();
            ResumeLayout();
            FlowPanel.VerticalScroll.Value = FlowPanel.VerticalScroll.Maximum;
            Application.DoEvents();

        }


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the rows in FlowPanel are child
            // controls and go with base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components = null;

        private void InitializeComponent()
        {
            this.FlowPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            this.SuspendLayout();
            // 
            // FlowPanel
            // 
            this.FlowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowPanel.Location = new System.Drawing.Point(0, 0);
            this.FlowPanel.Name = "FlowPanel";
            this.FlowPanel.Size = new System.Drawing.Size(479, 166);
            this.FlowPanel.TabIndex = 1;
            // 
            // CtrlBobina
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FlowPanel);
            this.Name = "CtrlBobina";
            this.Size = new System.Drawing.Size(479, 166);
            this.ResumeLayout(false);

        }

        #endregion


        private DevExpress.XtraEditors.XtraScrollableControl FlowPanel;
    }
}
