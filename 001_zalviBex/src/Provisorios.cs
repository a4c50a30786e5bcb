// Provisional: compile-only stand-ins for three types that the data layer names before their own
// files join the build. Delete this file when Controles/CtrlBobina.cs, the DevExpress stand-in
// (stubs/DevExpress) and the ACBr stand-in (stubs/ACBrFramework) are built with zalviBex.
using System.Drawing;
using System.Windows.Forms;

namespace zalviBex.Controles
{
    /// <summary>
    /// Receipt-roll row layout that PdvLayout.CarregarLayout loads (Controles/CtrlBobina.cs).
    /// </summary>
    public class CtrlBobina
    {
        public static Point SequenciaPosicao, SequenciaTamanho, CodigoBarraPosicao, CodigoBarraTamanho,
            DescricaoPosicao, DescricaoTamanho, UnidadePosicao, UnidadeTamanho, ValorUnitarioPosicao,
            ValorUnitarioTamanho, QuantidadePosicao, QuantidadeTamanho, ValorTotalPosicao, ValorTotalTamanho;
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// DevExpress label with its appearance colour (PdvLayout.AplicarConfiguracaoControle).
    /// </summary>
    public class LabelControl : Label
    {
        public class AppearanceObject
        {
            private readonly Label label;
            internal AppearanceObject(Label label) { this.label = label; }
            public Color ForeColor { get { return label.ForeColor; } set { label.ForeColor = value; } }
        }

        public AppearanceObject Appearance { get { return new AppearanceObject(this); } }
    }
}

namespace ACBrFramework.TEFD
{
    /// <summary>
    /// ACBr's TEF manager kind (Titulo.GerenciadorTEF).
    /// </summary>
    public enum TefTipo
    {
        gpNenhum
    }
}
