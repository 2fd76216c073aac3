/*
 * Collects a login and a password typed twice. On OK it builds a Usuario with fixed defaults and
 * inserts it through UsuarioDAO. DialogResult becomes OK only after Inserir returns without an
 * exception, so a caller can test it to know a user was stored. Any exception goes to
 * CapturaApp.MsgErro and leaves the dialog open for another try.
 */
using System;
using System.Windows.Forms;
using Captura.Core.DAO;
using Captura.Core.Dominio;

namespace Captura
{
	/// <summary>
	/// Cadastro do primeiro usuário: login, senha e confirmação. Grava o usuário com as três pastas do sistema.
	/// </summary>
	public class frmNovoUsu : Form
	{
		public System.Windows.Forms.Label lblLogin;
		public System.Windows.Forms.Label lblSenha;
		public System.Windows.Forms.Label lblConfirma;
		public System.Windows.Forms.TextBox txtLogin;
		public System.Windows.Forms.TextBox txtSenha;
		public System.Windows.Forms.TextBox txtConfirma;
		public System.Windows.Forms.Button cmdOk;
		public System.Windows.Forms.Button cmdCancel;

		public frmNovoUsu()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblLogin = new System.Windows.Forms.Label();
			this.lblSenha = new System.Windows.Forms.Label();
			this.lblConfirma = new System.Windows.Forms.Label();
			this.txtLogin = new System.Windows.Forms.TextBox();
			this.txtSenha = new System.Windows.Forms.TextBox();
			this.txtConfirma = new System.Windows.Forms.TextBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblLogin
			// 
			this.lblLogin.Location = new System.Drawing.Point(12, 15);
			this.lblLogin.Size = new System.Drawing.Size(110, 16);
			this.lblLogin.Text = "Login:";
			// 
			// lblSenha
			// 
			this.lblSenha.Location = new System.Drawing.Point(12, 45);
			this.lblSenha.Size = new System.Drawing.Size(110, 16);
			this.lblSenha.Text = "Senha:";
			// 
			// lblConfirma
			// 
			this.lblConfirma.Location = new System.Drawing.Point(12, 75);
			this.lblConfirma.Size = new System.Drawing.Size(110, 16);
			this.lblConfirma.Text = "Confirme a senha:";
			// 
			// txtLogin
			// 
			this.txtLogin.Location = new System.Drawing.Point(125, 12);
			this.txtLogin.Name = "txtLogin";
			this.txtLogin.Size = new System.Drawing.Size(150, 20);
			// 
			// txtSenha
			// 
			this.txtSenha.Location = new System.Drawing.Point(125, 42);
			this.txtSenha.Name = "txtSenha";
			this.txtSenha.PasswordChar = '*';
			this.txtSenha.Size = new System.Drawing.Size(150, 20);
			// 
			// txtConfirma
			// 
			this.txtConfirma.Location = new System.Drawing.Point(125, 72);
			this.txtConfirma.Name = "txtConfirma";
			this.txtConfirma.PasswordChar = '*';
			this.txtConfirma.Size = new System.Drawing.Size(150, 20);
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(113, 110);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(78, 25);
			this.cmdOk.Text = "OK";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(197, 110);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(78, 25);
			this.cmdCancel.Text = "Cancelar";
			// 
			// frmNovoUsu
			// 
			this.AcceptButton = this.cmdOk;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(290, 150);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblLogin, this.lblSenha, this.lblConfirma, this.txtLogin, this.txtSenha, this.txtConfirma, this.cmdOk, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNovoUsu";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Cadastro do Usuário";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void cmdOk_Click(object sender, EventArgs e)
		{
			try
			{
				// Only the login is trimmed and checked for blank; an empty password passes as
				// long as the confirmation is empty too.
				if (txtLogin.Text.Trim() == "")
				{
					MessageBox.Show("Informe o login do usuário.", CapturaApp.MSGERRO);
					return;
				}
				if (txtSenha.Text != txtConfirma.Text)
				{
					MessageBox.Show("A senha e a confirmação não conferem.", CapturaApp.MSGERRO);
					return;
				}
				Usuario usuario = new Usuario();
				usuario.Login = txtLogin.Text.Trim();
				usuario.Senha = txtSenha.Text;
				usuario.ImpressaoAutomatica = "N";
				usuario.Logotipo = "S";
				usuario.Posicao_logo = "";
				usuario.Posicao_titulo = "B";
				usuario.Pasta_entrada = 0;
				new UsuarioDAO().Inserir(usuario);
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				CapturaApp.MsgErro(ex, CapturaApp.MSGERRO);
			}
		}
	}
}
