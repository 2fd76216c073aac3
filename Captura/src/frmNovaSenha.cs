/*
 * Changes the active user's password. The stored record from UsuarioDAO must match the current
 * password, and the two new entries must agree. The change is then sent to the remote service, and
 * only if it reports no error is the local record updated and made the active user.
 */
using System;
using System.Windows.Forms;
using AutoCaptura.producao;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;

namespace Captura
{
	/// <summary>Troca a senha do usuário ativo: senha atual, nova e confirmação.</summary>
	public class frmNovaSenha : Form
	{
		public System.Windows.Forms.Label lblAtual;
		public System.Windows.Forms.Label lblNova;
		public System.Windows.Forms.Label lblConfirma;
		public System.Windows.Forms.TextBox txtAtual;
		public System.Windows.Forms.TextBox txtNova;
		public System.Windows.Forms.TextBox txtConfirma;
		public System.Windows.Forms.Button cmdOk;
		public System.Windows.Forms.Button cmdCancel;

		public frmNovaSenha()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblAtual = new System.Windows.Forms.Label();
			this.lblNova = new System.Windows.Forms.Label();
			this.lblConfirma = new System.Windows.Forms.Label();
			this.txtAtual = new System.Windows.Forms.TextBox();
			this.txtNova = new System.Windows.Forms.TextBox();
			this.txtConfirma = new System.Windows.Forms.TextBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAtual, lblNova, lblConfirma
			// 
			this.lblAtual.Location = new System.Drawing.Point(12, 15);
			this.lblAtual.Size = new System.Drawing.Size(110, 16);
			this.lblAtual.Text = "Senha atual:";
			this.lblNova.Location = new System.Drawing.Point(12, 45);
			this.lblNova.Size = new System.Drawing.Size(110, 16);
			this.lblNova.Text = "Nova senha:";
			this.lblConfirma.Location = new System.Drawing.Point(12, 75);
			this.lblConfirma.Size = new System.Drawing.Size(110, 16);
			this.lblConfirma.Text = "Confirme a senha:";
			// 
			// txtAtual, txtNova, txtConfirma
			// 
			this.txtAtual.Location = new System.Drawing.Point(125, 12);
			this.txtAtual.Name = "txtAtual";
			this.txtAtual.PasswordChar = '*';
			this.txtAtual.Size = new System.Drawing.Size(150, 20);
			this.txtNova.Location = new System.Drawing.Point(125, 42);
			this.txtNova.Name = "txtNova";
			this.txtNova.PasswordChar = '*';
			this.txtNova.Size = new System.Drawing.Size(150, 20);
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
			// frmNovaSenha
			// 
			this.AcceptButton = this.cmdOk;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(290, 150);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblAtual, this.lblNova, this.lblConfirma, this.txtAtual, this.txtNova, this.txtConfirma, this.cmdOk, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNovaSenha";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Nova Senha";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void cmdOk_Click(object sender, EventArgs e)
		{
			UsuarioDAO dao = new UsuarioDAO();
			Usuario usuario = dao.Obter(CapturaApp.UsuarioAtivo.Login);
			if (txtAtual.Text != usuario.Senha)
			{
				MessageBox.Show("A senha atual não confere.", CapturaApp.MSGERRO);
				return;
			}
			if (txtNova.Text != txtConfirma.Text)
			{
				MessageBox.Show("A nova senha e a confirmação não conferem.", CapturaApp.MSGERRO);
				return;
			}
			// A mesma senha vale no laboratório: o serviço a troca antes que ela seja gravada aqui.
			int idusua = 0, sessao = 0;
			// strErro collects either the service's error text or an exception message; any
			// non-empty value stops before the local record is changed.
			string strCripto = "", strErro = "";
			try
			{
				EnvioFrontEnd servico = BuscarLaudos.CriaServico();
				servico.Autenticacao(CapturaApp.ID_SISTEMA, CapturaApp.CD_SISTEMA, usuario.Login, usuario.Senha, txtNova.Text, CapturaApp.PegaVersaoApp(), ref idusua, ref sessao, "", "", "", ref strCripto, ref strErro);
			}
			catch (Exception ex)
			{
				strErro = ex.Message;
			}
			if (strErro != "")
			{
				MessageBox.Show(strErro, CapturaApp.MSGERRO);
				return;
			}
			usuario.Senha = txtNova.Text;
			dao.Atualizar(usuario);
			// The active user is replaced so it carries the new password.
			CapturaApp.SetaUsuarioAtivo(usuario);
			MessageBox.Show("Senha alterada.", CapturaApp.AppName);
			this.DialogResult = DialogResult.OK;
		}
	}
}
