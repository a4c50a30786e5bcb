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
