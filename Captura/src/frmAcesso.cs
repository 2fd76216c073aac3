/*
 * Login dialog. On load it lists every user into both the combo box and the shared
 * CapturaApp.ILUsuarios, in the same order. OK checks the typed password against the selected
 * user's Senha, then makes that user active.
 */
using System;
using System.Windows.Forms;
using Captura.Core.Dominio;
using Captura.Core.Services;

namespace Captura
{
	/// <summary>
	/// Acesso ao sistema: escolha do usuário e senha. A senha certa marca autenticado e torna o usuário ativo.
	/// </summary>
	public class frmAcesso : Form
	{
		/// <summary>
		/// Reused by GetInstance until the form is disposed.
		/// </summary>
		private static frmAcesso _instancia;

		public bool autenticado = false;

		public System.Windows.Forms.Label lblUsuario;
		public System.Windows.Forms.Label lblSenha;
		public System.Windows.Forms.ComboBox cboUsuario;
		public System.Windows.Forms.TextBox txtSenha;
		public System.Windows.Forms.Button cmdOk;
		public System.Windows.Forms.Button cmdCancel;

		public frmAcesso()
		{
			InitializeComponent();
		}

		public static frmAcesso GetInstance()
		{
			if (_instancia == null || _instancia.IsDisposed)
				_instancia = new frmAcesso();
			return _instancia;
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblUsuario = new System.Windows.Forms.Label();
			this.lblSenha = new System.Windows.Forms.Label();
			this.cboUsuario = new System.Windows.Forms.ComboBox();
			this.txtSenha = new System.Windows.Forms.TextBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUsuario
			// 
			this.lblUsuario.Location = new System.Drawing.Point(12, 15);
			this.lblUsuario.Size = new System.Drawing.Size(70, 16);
			this.lblUsuario.Text = "Usuário:";
			// 
			// lblSenha
			// 
			this.lblSenha.Location = new System.Drawing.Point(12, 45);
			this.lblSenha.Size = new System.Drawing.Size(70, 16);
			this.lblSenha.Text = "Senha:";
			// 
			// cboUsuario
			// 
			this.cboUsuario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUsuario.Location = new System.Drawing.Point(85, 12);
			this.cboUsuario.Name = "cboUsuario";
			this.cboUsuario.Size = new System.Drawing.Size(160, 21);
			// 
			// txtSenha
			// 
			this.txtSenha.Location = new System.Drawing.Point(85, 42);
			this.txtSenha.Name = "txtSenha";
			this.txtSenha.PasswordChar = '*';
			this.txtSenha.Size = new System.Drawing.Size(160, 20);
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(83, 80);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(78, 25);
			this.cmdOk.Text = "OK";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(167, 80);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(78, 25);
			this.cmdCancel.Text = "Cancelar";
			// 
			// frmAcesso
			// 
			this.AcceptButton = this.cmdOk;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(260, 120);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblUsuario, this.lblSenha, this.cboUsuario, this.txtSenha, this.cmdOk, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAcesso";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = CapturaApp.AppName + " - Acesso";
			this.Load += new System.EventHandler(this.frmAcesso_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void frmAcesso_Load(object sender, EventArgs e)
		{
			ObterListaDeUsuarios usuarios = new ObterListaDeUsuarios(string.Empty);
			new CommandHandler().Run(usuarios);
			// Both lists are cleared and refilled together, so combo index i and list index i
			// always name the same user.
			CapturaApp.ILUsuarios.Clear();
			cboUsuario.Items.Clear();
			foreach (Usuario usuario in usuarios.ListaObtida)
			{
				CapturaApp.ILUsuarios.Add(usuario);
				cboUsuario.Items.Add(usuario.Login);
			}
			if (cboUsuario.Items.Count > 0)
				cboUsuario.SelectedIndex = 0;
		}

		private void cmdOk_Click(object sender, EventArgs e)
		{
			Usuario usuario = (Usuario)CapturaApp.ILUsuarios[cboUsuario.SelectedIndex];
			// A wrong password clears the field and leaves the dialog open with autenticado still
			// false.
			if (usuario.Senha != txtSenha.Text)
			{
				MessageBox.Show("Senha inválida!", CapturaApp.MSGERRO);
				txtSenha.Text = "";
				return;
			}
			autenticado = true;
			CapturaApp.SetaUsuarioAtivo(usuario);
			// Setting DialogResult closes a modal dialog and returns OK to ShowDialog.
			this.DialogResult = DialogResult.OK;
		}
	}
}
