using System.Windows.Forms;

namespace zalviBex
{
	/// <summary>
	/// Formulario de cancelamento de item.
	/// </summary>
	public partial class frmCancelarItem : global::DevExpress.XtraEditors.XtraForm
	{
		public frmCancelarItem()
		{
			// Sets KeyPreview, so Esc and F2 still work while typing.
			InitializeComponent();
		}
	}
}
