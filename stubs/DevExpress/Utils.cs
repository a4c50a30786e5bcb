// Stand-in for the DevExpress WinForms suite (appearance, formats, look-and-feel, data events),
// written over System.Windows.Forms with only the members the program calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum WordWrap { Default, Wrap, NoWrap }

    public enum FormatType { None, Numeric }

    /// <summary>Format string applied to a value when it is shown.</summary>
    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }

        internal string Formatar(object valor)
        {
            if (valor == null) return "";
            if (string.IsNullOrEmpty(FormatString)) return valor.ToString();
            if (FormatString.Contains("{0")) return string.Format(FormatString, valor);
            return valor is IFormattable f ? f.ToString(FormatString, null) : valor.ToString();
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
    }

    public class TextOptions
    {
        HorzAlignment h;
        VertAlignment v;
        internal Action Mudou;

        public HorzAlignment HAlignment { get { return h; } set { h = value; Mudou?.Invoke(); } }
        public VertAlignment VAlignment { get { return v; } set { v = value; Mudou?.Invoke(); } }
        public WordWrap WordWrap { get; set; }
    }

    /// <summary>
    /// Colours and font of a control or grid part. When it belongs to a control, each value is
    /// passed on to that control's Font/ForeColor/BackColor.
    /// </summary>
    public class AppearanceObject
    {
        readonly Control dono;
        Font fonte;
        Color corLetra, corFundo;

        public AppearanceObject() { }
        internal AppearanceObject(Control dono) { this.dono = dono; }

        public Font Font { get { return fonte ?? dono?.Font; } set { fonte = value; if (dono != null) dono.Font = value; } }
        public Color ForeColor { get { return corLetra; } set { corLetra = value; if (dono != null) dono.ForeColor = value; } }
        public Color BackColor { get { return corFundo; } set { corFundo = value; if (dono != null) dono.BackColor = value; } }
        public Color BackColor2 { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin settings; held only, drawing stays the WinForms default.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
    }
}

namespace DevExpress.Data
{
    public class SelectionChangedEventArgs : EventArgs { }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

// Namespaces the program imports without using any of their types.
namespace DevExpress.Data.Filtering { class Vazio { } }
namespace DevExpress.Utils.Menu { class Vazio { } }
namespace DevExpress.XtraGrid.Menu { class Vazio { } }
