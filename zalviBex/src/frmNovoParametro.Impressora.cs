/*
 * Two handlers of the parameter form: one stores MySQL connection settings in
 * AppInfo.ConexaoServidor, and the other checks that the chosen fiscal printer answers on the
 * chosen port and speed. Both show their result or error in a message box. Dispose releases the
 * designer components.
 */
using System;
using System.Windows.Forms;
using ACBrFramework.ECF;
using zalviBex.Util;
namespace zalviBex
{
	public partial class frmNovoParametro : JanelaPDV
	{
		#region Event Handlers

		/// <summary>
		/// Salva os parâmetros de conexão
		/// </summary>
		private void SalvarConexaoServidor(object sender, EventArgs e)
		{
			try
			{
				//Informa aguarde
				HelperMensagem.ExibirMensagemAguarde(Resources.frmNovoParametro.lblSalvando);

				//Atualiza a conexão
				AppInfo.ConexaoServidor.TipoConexao = BancoDadosEnum.MySQL;
				// Server and user always come from resources, so only the password typed in
				// editValor differs between saves.
				AppInfo.ConexaoServidor.Servidor = Resources.frmNovoParametro.ServidorPadrao;
				AppInfo.ConexaoServidor.Usuario = Resources.frmNovoParametro.UsuarioPadrao;
				AppInfo.ConexaoServidor.Senha = editValor.Text;
				AppInfo.ConexaoServidor.SalvarSenha = true;

				// The wait message is hidden before the modal box so it does not stay on screen
				// over it.
				HelperMensagem.EscondeMensagemAguarde();
				MessageBox.Show(Resources.frmNovoParametro.msg_ParametroSalvo, "Parametros", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			catch (Exception ex)
			{
				HelperMensagem.EscondeMensagemAguarde();
				// The inner exception's message is shown when there is one, because it usually
				// holds the real cause.
				string sException = (ex.InnerException == null ? ex.Message : ex.InnerException.Message);
				MessageBox.Show(Resources.frmNovoParametro.msg_ErroSalvarPArametro + sException, "Parametros", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Salva novo equipamento
		/// </summary>
		private void TestarImpressora(object sender, EventArgs e)
		{
			try
			{
				//Valida os campos
				if (string.IsNullOrEmpty(this.cmbModelo.Text))
				{
					// Focus moves to the first empty field before throwing, so after the error box
					// the user is back on it; model, port and speed are checked in that order.
					this.cmbModelo.Focus();
					throw new ArgumentNullException(Resources.frmNovoParametro.msg_EditModelo);
				}
				if (string.IsNullOrEmpty(this.cmbPorta.Text))
				{
					this.cmbPorta.Focus();
					throw new ArgumentNullException(Resources.frmNovoParametro.msg_EditPorta);
				}
				if (string.IsNullOrEmpty(this.cmbVelocidade.Text))
				{
					this.cmbVelocidade.Focus();
					throw new ArgumentNullException(Resources.frmNovoParametro.msg_EditEntidade);
				}

				//Ler impressora
				if (MessageBox.Show(String.Format(Resources.frmNovoParametro.msg_ConfirmarSalvarImpressora,
					cmbModelo.Text, cmbPorta.Text, cmbVelocidade.Text), Resources.frmNovoParametro.msg_TitleMessageBox, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				{
					//Cria o objeto
					ACBrECF EqReg = new ACBrECF();

					//Passa os parâmetros de configuração
					EqReg.Modelo = (ModeloECF)Enum.Parse(typeof(ModeloECF), cmbModelo.Text);
					// Enum.Parse above throws if the model text is not a ModeloECF name, and the
					// catch below shows that error.
					EqReg.Device.Porta = cmbPorta.Text;
					// Convert.ToInt32 throws a FormatException for non-numeric speed text, for
					// example "9600bps".
					EqReg.Device.Baud = Convert.ToInt32(cmbVelocidade.Text);
					// If Ativar throws, Desativar is not reached and the catch shows the error.
					EqReg.Device.Data = 8;

					//Abre a porta de comunicação
					EqReg.Ativar();

					//Fecha a porta de comunicação
					EqReg.Desativar();
					//Informar parâmetros
					MessageBox.Show(Resources.frmNovoParametro.msg_ConfigSalva, Resources.frmNovoParametro.msg_TitleMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}

			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Resources.frmNovoParametro.msg_TitleMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Libera variaveis e objetos alocados
		/// </summary>
		/// <param name="disposing">Boleano que informa se o objeto pode realizar o Dispose</param>
		protected override void Dispose(bool disposing)
		{
			// components is null when the designer created no components.
			if ((disposing && (components != null)))
				components.Dispose();

			base.Dispose(disposing);
		}
		#endregion
	}
}
