// Stand-in for the DevExpress WinForms editors (forms, buttons, labels, text/combo/check editors,
// group and tab controls, message box), each built on the matching System.Windows.Forms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm() { Appearance = new AppearanceObject(this); }

        public AppearanceObject Appearance { get; }
        /// <summary>
        /// Skin settings set here are only stored and change nothing on screen, unlike DevExpress,
        /// where the form is painted with the chosen skin.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    /// <summary>
    /// These calls show the plain Windows message box, so no skin applies, unlike DevExpress, whose
    /// XtraMessageBox draws its own skinned dialog.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(text, caption, buttons, icon);
    }

    public enum Locations { Default, Top }

    public class SimpleButton : Button
    {
        Locations posicaoTexto;

        public bool AutoSizeInLayoutControl { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public ContentAlignment ImageAlignment { get { return ImageAlign; } set { ImageAlign = value; } }

        /// <summary>Top puts the caption above the image (set after the image, as designers do).</summary>
        public Locations TextLocation
        {
            get { return posicaoTexto; }
            set { posicaoTexto = value; TextImageRelation = value == Locations.Top && Image != null ? TextImageRelation.TextAboveImage : TextImageRelation.Overlay; }
        }
    }

    public enum LabelAutoSizeMode { Default, None, Horizontal }

    public class LabelControl : Label
    {
        LabelAutoSizeMode modo;

        public LabelControl()
        {
            Appearance = new AppearanceObject(this);
            Appearance.TextOptions.Mudou = Alinhar;
        }

        public AppearanceObject Appearance { get; }

        public LabelAutoSizeMode AutoSizeMode { get { return modo; } set { modo = value; AutoSize = value != LabelAutoSizeMode.None; } }

        /// <summary>
        /// The chosen border style is only stored and the label never draws it, unlike DevExpress,
        /// where a border style such as Simple draws a visible border around the label.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }

        void Alinhar()
        {
            var t = Appearance.TextOptions;
            int coluna = t.HAlignment == HorzAlignment.Center ? 2 : t.HAlignment == HorzAlignment.Far ? 4 : 1;
            int linha = t.VAlignment == VertAlignment.Top ? 0 : t.VAlignment == VertAlignment.Bottom ? 2 : 1;
            TextAlign = (ContentAlignment)(coluna << (4 * linha));
        }
    }

    /// <summary>Editor settings of a TextEdit: font, display/edit formats and input mask.</summary>
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        readonly TextEdit dono;

        internal RepositoryItemTextEdit(TextEdit dono)
        {
            this.dono = dono;
            Appearance = new AppearanceObject(dono);
        }

        public AppearanceObject Appearance { get; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();

        void ISupportInitialize.BeginInit() { }

        // The value may be set before its format; show it again in the final format.
        void ISupportInitialize.EndInit() { dono.EditValue = dono.EditValue; }
    }

    /// <summary>A TextBox whose EditValue is its text, or the number typed under a numeric mask.</summary>
    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItemTextEdit(this); }

        public RepositoryItemTextEdit Properties { get; }
        public bool EnterMoveNextControl { get; set; }

        public event EventHandler EditValueChanged;

        /// <summary>
        /// Only MaskType is read here, and EditMask is never used. A numeric mask just filters
        /// keystrokes, unlike DevExpress, which formats and limits the input by the mask string.
        /// </summary>
        bool Numerico => Properties.Mask.MaskType == MaskType.Numeric;

        public object EditValue
        {
            get
            {
                if (!Numerico) return Text;
                decimal d;
                return decimal.TryParse(Text, out d) ? d : (object)null;
            }
            set { Text = Properties.DisplayFormat.Formatar(value); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            var nf = NumberFormatInfo.CurrentInfo;
            if (Numerico && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-'
                && !nf.NumberDecimalSeparator.Contains(e.KeyChar.ToString()) && !nf.NumberGroupSeparator.Contains(e.KeyChar.ToString()))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (EnterMoveNextControl && !e.Handled && e.KeyCode == Keys.Enter)
            {
                (FindForm() ?? Parent)?.SelectNextControl(this, true, true, true, true);
                e.Handled = true;
            }
        }
    }

    /// <summary>A TextEdit with a button on its right that raises ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        public ButtonEdit()
        {
            var botao = new Button { Text = "...", Dock = DockStyle.Right, Width = 22, Cursor = Cursors.Default, FlatStyle = FlatStyle.Flat, Padding = Padding.Empty, BackColor = SystemColors.Control };
            botao.Click += (s, e) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs());
            Controls.Add(botao);
        }

        public event ButtonPressedEventHandler ButtonClick;
    }

    /// <summary>A ComboBox whose text (its edit value) also reports a change when an item is picked.</summary>
    public class ComboBoxEdit : ComboBox
    {
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            OnTextChanged(EventArgs.Empty);
        }
    }

    public class CheckEdit : CheckBox { }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; }
    }

    /// <summary>A CheckedListBox of CheckedListBoxItem; each item's CheckState applies once init ends.</summary>
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public CheckedListBoxControl() { CheckOnClick = true; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            for (int i = 0; i < Items.Count; i++)
                if (Items[i] is CheckedListBoxItem item) SetItemCheckState(i, item.CheckState);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple }

    public class ButtonPressedEventArgs : EventArgs { }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class CheckedListBoxItem
    {
        readonly string descricao;

        public CheckedListBoxItem(object value, string description, CheckState checkState)
        {
            Value = value;
            descricao = description;
            CheckState = checkState;
        }

        public object Value { get; }
        public CheckState CheckState { get; }

        public override string ToString() => descricao;
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric }

    public class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl
    {
        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
    }

    /// <summary>A TabPage that leaves its tab control while PageVisible is false.</summary>
    public class XtraTabPage : TabPage
    {
        bool visivel = true;
        TabControl dono;
        int posicao;

        /// <summary>
        /// A hidden page is taken out of its control's TabPages, so Count and the indexes of later
        /// pages shift while it is hidden. In DevExpress the page stays in the collection and only
        /// its tab is hidden.
        /// </summary>
        public bool PageVisible
        {
            get { return visivel; }
            set
            {
                if (visivel == value) return;
                visivel = value;
                dono = Parent as TabControl ?? dono;
                if (dono == null) return;
                if (value)
                    dono.TabPages.Insert(Math.Min(posicao, dono.TabPages.Count), this);
                else
                {
                    posicao = dono.TabPages.IndexOf(this);
                    dono.TabPages.Remove(this);
                }
            }
        }
    }
}
