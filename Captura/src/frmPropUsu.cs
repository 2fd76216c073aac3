/*
 * Loads the active user's record once on Load and keeps it in _usuario, then shows its print flag,
 * logo choice, positions and entry folder. The folder list comes from an ObterListaDePastas
 * command run through CommandHandler. OK writes the controls back into the same object, updates it
 * through UsuarioDAO and passes it to CapturaApp.SetaUsuarioAtivo.
 */
using System;
using System.Windows.Forms;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;

namespace Captura
{
	/// <summary>
	/// Propriedades do usuário ativo: impressão automática, logotipo (S, N ou P = o do usuário), posição do
	/// logotipo (E, D, C; vazio = a do laboratório), posição do título (E, D, B = abaixo) e pasta de entrada.
	/// </summary>
	public class frmPropUsu : Form
	{
		public System.Windows.Forms.CheckBox chkImpressao;
		public System.Windows.Forms.Label lblLogotipo;
		public System.Windows.Forms.Label lblPosLogo;
		public System.Windows.Forms.Label lblPosTitulo;
		public System.Windows.Forms.Label lblPastaEntrada;
		public System.Windows.Forms.ComboBox cboLogotipo;
		public System.Windows.Forms.ComboBox cboPosLogo;
		public System.Windows.Forms.ComboBox cboPosTitulo;
		public System.Windows.Forms.ComboBox cboPastaEntrada;
		public System.Windows.Forms.Button cmdOk;
		public System.Windows.Forms.Button cmdCancel;

		public frmPropUsu()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.chkImpressao = new System.Windows.Forms.CheckBox();
			this.lblLogotipo = new System.Windows.Forms.Label();
			this.lblPosLogo = new System.Windows.Forms.Label();
			this.lblPosTitulo = new System.Windows.Forms.Label();
			this.lblPastaEntrada = new System.Windows.Forms.Label();
			this.cboLogotipo = new System.Windows.Forms.ComboBox();
			this.cboPosLogo = new System.Windows.Forms.ComboBox();
			this.cboPosTitulo = new System.Windows.Forms.ComboBox();
			this.cboPastaEntrada = new System.Windows.Forms.ComboBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// chkImpressao
			// 
			this.chkImpressao.Location = new System.Drawing.Point(12, 10);
			this.chkImpressao.Name = "chkImpressao";
			this.chkImpressao.Size = new System.Drawing.Size(300, 20);
			this.chkImpressao.Text = "Impressão automática (AutoCaptura)";
			// 
			// labels
			// 
			this.lblLogotipo.Location = new System.Drawing.Point(12, 43);
			this.lblLogotipo.Size = new System.Drawing.Size(150, 16);
			this.lblLogotipo.Text = "Logotipo (S, N, P):";
			this.lblPosLogo.Location = new System.Drawing.Point(12, 73);
			this.lblPosLogo.Size = new System.Drawing.Size(150, 16);
			this.lblPosLogo.Text = "Posição do logotipo:";
			this.lblPosTitulo.Location = new System.Drawing.Point(12, 103);
			this.lblPosTitulo.Size = new System.Drawing.Size(150, 16);
			this.lblPosTitulo.Text = "Posição do título:";
			this.lblPastaEntrada.Location = new System.Drawing.Point(12, 133);
			this.lblPastaEntrada.Size = new System.Drawing.Size(150, 16);
			this.lblPastaEntrada.Text = "Pasta de entrada:";
			// 
			// combos
			// 
			this.cboLogotipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLogotipo.Items.AddRange(new object[] { "S", "N", "P" });
			this.cboLogotipo.Location = new System.Drawing.Point(165, 40);
			this.cboLogotipo.Name = "cboLogotipo";
			this.cboLogotipo.Size = new System.Drawing.Size(60, 21);
			this.cboPosLogo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPosLogo.Items.AddRange(new object[] { "", "E", "D", "C" });
			this.cboPosLogo.Location = new System.Drawing.Point(165, 70);
			this.cboPosLogo.Name = "cboPosLogo";
			this.cboPosLogo.Size = new System.Drawing.Size(60, 21);
			this.cboPosTitulo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPosTitulo.Items.AddRange(new object[] { "E", "D", "B" });
			this.cboPosTitulo.Location = new System.Drawing.Point(165, 100);
			this.cboPosTitulo.Name = "cboPosTitulo";
			this.cboPosTitulo.Size = new System.Drawing.Size(60, 21);
			this.cboPastaEntrada.DisplayMember = "Nomepasta";
			this.cboPastaEntrada.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPastaEntrada.Location = new System.Drawing.Point(165, 130);
			this.cboPastaEntrada.Name = "cboPastaEntrada";
			this.cboPastaEntrada.Size = new System.Drawing.Size(150, 21);
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(153, 170);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(78, 25);
			this.cmdOk.Text = "OK";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(237, 170);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(78, 25);
			this.cmdCancel.Text = "Cancelar";
			// 
			// frmPropUsu
			// 
			this.AcceptButton = this.cmdOk;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(330, 210);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.chkImpressao, this.lblLogotipo, this.lblPosLogo, this.lblPosTitulo, this.lblPastaEntrada, this.cboLogotipo, this.cboPosLogo, this.cboPosTitulo, this.cboPastaEntrada, this.cmdOk, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPropUsu";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Propriedades do Usuário";
			this.Load += new System.EventHandler(this.frmPropUsu_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Set in Load and read in cmdOk_Click, so OK depends on Load having run first.
		/// </summary>
		private Usuario _usuario;

		private void frmPropUsu_Load(object sender, EventArgs e)
		{
			_usuario = new UsuarioDAO().Obter(CapturaApp.UsuarioAtivo.Login);
			// Any stored value other than "S" shows unchecked and is saved back as "N".
			chkImpressao.Checked = _usuario.ImpressaoAutomatica == "S";
			cboLogotipo.SelectedItem = _usuario.Logotipo;
			cboPosLogo.SelectedItem = _usuario.Posicao_logo;
			cboPosTitulo.SelectedItem = _usuario.Posicao_titulo;
			ObterListaDePastas pastas = new ObterListaDePastas(_usuario.Login, true, "");
			new CommandHandler().Run(pastas);
			foreach (Pastas pasta in pastas.ListaObtida)
			{
				cboPastaEntrada.Items.Add(pasta);
				// Folders are matched by number; if none matches, nothing is selected and OK keeps
				// the stored Pasta_entrada.
				if (pasta.Pasta == _usuario.Pasta_entrada)
					cboPastaEntrada.SelectedItem = pasta;
			}
		}

		private void cmdOk_Click(object sender, EventArgs e)
		{
			_usuario.ImpressaoAutomatica = chkImpressao.Checked ? "S" : "N";
			// The fallbacks "S", "" and "B" apply only when nothing is selected, as when the
			// stored value was null or not among the combo's items at load.
			_usuario.Logotipo = (string)cboLogotipo.SelectedItem ?? "S";
			_usuario.Posicao_logo = (string)cboPosLogo.SelectedItem ?? "";
			_usuario.Posicao_titulo = (string)cboPosTitulo.SelectedItem ?? "B";
			if (cboPastaEntrada.SelectedItem != null)
				_usuario.Pasta_entrada = ((Pastas)cboPastaEntrada.SelectedItem).Pasta;
			new UsuarioDAO().Atualizar(_usuario);
			CapturaApp.SetaUsuarioAtivo(_usuario);
			this.DialogResult = DialogResult.OK;
		}
	}
}
