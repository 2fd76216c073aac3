/*
 * Asks for the active user's password and a date range. On OK it reloads the user by login through
 * a command and compares the typed password with the stored one. Only on a match does it fill the
 * public fields and close with DialogResult.OK, so the caller reads them afterwards.
 */
using System;
using System.Windows.Forms;
using Captura.Core.Services;

namespace Captura
{
	/// <summary>Senha e período para capturar documentos; a senha é conferida com a gravada.</summary>
	public class frmAutenticacao : Form
	{
		public bool Autenticado;
		public string Senha;
		public string DataInicio;
		public string DataFim;

		public System.Windows.Forms.Label lblSenha;
		public System.Windows.Forms.Label lblPeriodo;
		public System.Windows.Forms.TextBox txtSenha;
		public System.Windows.Forms.DateTimePicker dtpInicio;
		public System.Windows.Forms.DateTimePicker dtpFim;
		public System.Windows.Forms.Button cmdOk;
		public System.Windows.Forms.Button cmdCancel;

		public frmAutenticacao()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblSenha = new System.Windows.Forms.Label();
			this.lblPeriodo = new System.Windows.Forms.Label();
			this.txtSenha = new System.Windows.Forms.TextBox();
			this.dtpInicio = new System.Windows.Forms.DateTimePicker();
			this.dtpFim = new System.Windows.Forms.DateTimePicker();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSenha
			// 
			this.lblSenha.Location = new System.Drawing.Point(12, 15);
			this.lblSenha.Size = new System.Drawing.Size(70, 16);
			this.lblSenha.Text = "Senha:";
			// 
			// lblPeriodo
			// 
			this.lblPeriodo.Location = new System.Drawing.Point(12, 45);
			this.lblPeriodo.Size = new System.Drawing.Size(70, 16);
			this.lblPeriodo.Text = "Período:";
			// 
			// txtSenha
			// 
			this.txtSenha.Location = new System.Drawing.Point(85, 12);
			this.txtSenha.Name = "txtSenha";
			this.txtSenha.PasswordChar = '*';
			this.txtSenha.Size = new System.Drawing.Size(120, 20);
			// 
			// dtpInicio
			// 
			this.dtpInicio.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpInicio.Location = new System.Drawing.Point(85, 42);
			this.dtpInicio.Name = "dtpInicio";
			this.dtpInicio.Size = new System.Drawing.Size(100, 20);
			this.dtpInicio.Value = System.DateTime.Today;
			// 
			// dtpFim
			// 
			this.dtpFim.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpFim.Location = new System.Drawing.Point(195, 42);
			this.dtpFim.Name = "dtpFim";
			this.dtpFim.Size = new System.Drawing.Size(100, 20);
			this.dtpFim.Value = System.DateTime.Today;
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(133, 80);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(78, 25);
			this.cmdOk.Text = "OK";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(217, 80);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(78, 25);
			this.cmdCancel.Text = "Cancelar";
			// 
			// frmAutenticacao
			// 
			this.AcceptButton = this.cmdOk;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(310, 120);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblSenha, this.lblPeriodo, this.txtSenha, this.dtpInicio, this.dtpFim, this.cmdOk, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAutenticacao";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Capturar Documentos";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void cmdOk_Click(object sender, EventArgs e)
		{
			ObterUsuario usuario = new ObterUsuario(CapturaApp.UsuarioAtivo.Login);
			new CommandHandler().Run(usuario);
			// An empty entry is refused even when the stored password is empty too.
			if (txtSenha.Text == "" || txtSenha.Text != usuario.Usuario.Senha)
			{
				MessageBox.Show("Senha inválida!", CapturaApp.MSGERRO);
				return;
			}
			Autenticado = true;
			Senha = txtSenha.Text;
			// Start and end are padded to cover whole days: picking the same day in both pickers
			// gives 00:00 to 23:59 of that day.
			DataInicio = dtpInicio.Value.ToString("yyyy-MM-dd 00:00");
			DataFim = dtpFim.Value.ToString("yyyy-MM-dd 23:59");
			this.DialogResult = DialogResult.OK;
		}
	}
}
