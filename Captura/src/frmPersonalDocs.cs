/*
 * Fills a combo with the active user's UsuCli objects and copies the selected one's image names
 * and positions into the editors. Salvar writes the editors back into that same object and
 * persists it with UsuCliDAO.Atualizar. Unsaved edits are lost when another laboratory is picked,
 * because the selection change overwrites the editors. Saved edits show on reselection without a
 * reload, since the combo holds the edited objects themselves.
 */
using System;
using System.Windows.Forms;
using Captura.Core.DAO;
using Captura.Core.Dominio;

namespace Captura
{
	/// <summary>
	/// Personalização dos documentos de cada laboratório do usuário: nomes das imagens de logotipo, fundo e
	/// rodapé (nas pastas imagens\logos, imagens\fundos e imagens\rodape) e as posições do logotipo e do rodapé.
	/// </summary>
	public class frmPersonalDocs : Form
	{
		public System.Windows.Forms.Label lblCliente;
		public System.Windows.Forms.Label lblLogo;
		public System.Windows.Forms.Label lblFundo;
		public System.Windows.Forms.Label lblRodape;
		public System.Windows.Forms.Label lblPosicoes;
		public System.Windows.Forms.ComboBox cboCliente;
		public System.Windows.Forms.TextBox txtLogo;
		public System.Windows.Forms.TextBox txtFundo;
		public System.Windows.Forms.TextBox txtRodape;
		public System.Windows.Forms.ComboBox cboPosLogo;
		public System.Windows.Forms.ComboBox cboPosRodape;
		public System.Windows.Forms.Button cmdSalvar;
		public System.Windows.Forms.Button cmdCancel;

		public frmPersonalDocs()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblCliente = new System.Windows.Forms.Label();
			this.lblLogo = new System.Windows.Forms.Label();
			this.lblFundo = new System.Windows.Forms.Label();
			this.lblRodape = new System.Windows.Forms.Label();
			this.lblPosicoes = new System.Windows.Forms.Label();
			this.cboCliente = new System.Windows.Forms.ComboBox();
			this.txtLogo = new System.Windows.Forms.TextBox();
			this.txtFundo = new System.Windows.Forms.TextBox();
			this.txtRodape = new System.Windows.Forms.TextBox();
			this.cboPosLogo = new System.Windows.Forms.ComboBox();
			this.cboPosRodape = new System.Windows.Forms.ComboBox();
			this.cmdSalvar = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labels
			// 
			this.lblCliente.Location = new System.Drawing.Point(12, 15);
			this.lblCliente.Size = new System.Drawing.Size(100, 16);
			this.lblCliente.Text = "Laboratório:";
			this.lblLogo.Location = new System.Drawing.Point(12, 45);
			this.lblLogo.Size = new System.Drawing.Size(100, 16);
			this.lblLogo.Text = "Logotipo:";
			this.lblFundo.Location = new System.Drawing.Point(12, 75);
			this.lblFundo.Size = new System.Drawing.Size(100, 16);
			this.lblFundo.Text = "Fundo:";
			this.lblRodape.Location = new System.Drawing.Point(12, 105);
			this.lblRodape.Size = new System.Drawing.Size(100, 16);
			this.lblRodape.Text = "Rodapé:";
			this.lblPosicoes.Location = new System.Drawing.Point(12, 135);
			this.lblPosicoes.Size = new System.Drawing.Size(200, 16);
			this.lblPosicoes.Text = "Posição do logotipo e do rodapé:";
			// 
			// cboCliente
			// 
			this.cboCliente.DisplayMember = "Cliente";
			this.cboCliente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCliente.Location = new System.Drawing.Point(115, 12);
			this.cboCliente.Name = "cboCliente";
			this.cboCliente.Size = new System.Drawing.Size(180, 21);
			this.cboCliente.SelectedIndexChanged += new System.EventHandler(this.cboCliente_SelectedIndexChanged);
			// 
			// textos
			// 
			this.txtLogo.Location = new System.Drawing.Point(115, 42);
			this.txtLogo.Name = "txtLogo";
			this.txtLogo.Size = new System.Drawing.Size(180, 20);
			this.txtFundo.Location = new System.Drawing.Point(115, 72);
			this.txtFundo.Name = "txtFundo";
			this.txtFundo.Size = new System.Drawing.Size(180, 20);
			this.txtRodape.Location = new System.Drawing.Point(115, 102);
			this.txtRodape.Name = "txtRodape";
			this.txtRodape.Size = new System.Drawing.Size(180, 20);
			// 
			// posições
			// 
			this.cboPosLogo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPosLogo.Items.AddRange(new object[] { "", "E", "D", "C" });
			this.cboPosLogo.Location = new System.Drawing.Point(215, 132);
			this.cboPosLogo.Name = "cboPosLogo";
			this.cboPosLogo.Size = new System.Drawing.Size(38, 21);
			this.cboPosRodape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPosRodape.Items.AddRange(new object[] { "", "E", "D", "C" });
			this.cboPosRodape.Location = new System.Drawing.Point(257, 132);
			this.cboPosRodape.Name = "cboPosRodape";
			this.cboPosRodape.Size = new System.Drawing.Size(38, 21);
			// 
			// cmdSalvar
			// 
			this.cmdSalvar.Location = new System.Drawing.Point(133, 170);
			this.cmdSalvar.Name = "cmdSalvar";
			this.cmdSalvar.Size = new System.Drawing.Size(78, 25);
			this.cmdSalvar.Text = "Salvar";
			this.cmdSalvar.Click += new System.EventHandler(this.cmdSalvar_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(217, 170);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(78, 25);
			this.cmdCancel.Text = "Fechar";
			// 
			// frmPersonalDocs
			// 
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(310, 210);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblCliente, this.lblLogo, this.lblFundo, this.lblRodape, this.lblPosicoes, this.cboCliente, this.txtLogo, this.txtFundo, this.txtRodape, this.cboPosLogo, this.cboPosRodape, this.cmdSalvar, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPersonalDocs";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Personalizar Documentos";
			this.Load += new System.EventHandler(this.frmPersonalDocs_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void frmPersonalDocs_Load(object sender, EventArgs e)
		{
			// Setting index 0 fires SelectedIndexChanged, which fills the editors; with no records
			// nothing is selected and the editors stay empty.
			foreach (UsuCli usucli in new UsuCliDAO().ObterLista(CapturaApp.UsuarioAtivo.Login))
				cboCliente.Items.Add(usucli);
			if (cboCliente.Items.Count > 0)
				cboCliente.SelectedIndex = 0;
		}

		private void cboCliente_SelectedIndexChanged(object sender, EventArgs e)
		{
			UsuCli usucli = (UsuCli)cboCliente.SelectedItem;
			txtLogo.Text = usucli.Nome_Logo;
			txtFundo.Text = usucli.Nome_Fundo;
			txtRodape.Text = usucli.Nome_Rodape;
			// A null position clears the combo's selection; Salvar then stores it as an empty
			// string.
			cboPosLogo.SelectedItem = usucli.Pos_Logo;
			cboPosRodape.SelectedItem = usucli.Pos_Rodape;
		}

		private void cmdSalvar_Click(object sender, EventArgs e)
		{
			UsuCli usucli = (UsuCli)cboCliente.SelectedItem;
			if (usucli == null)
				return;
			usucli.Nome_Logo = txtLogo.Text.Trim();
			usucli.Nome_Fundo = txtFundo.Text.Trim();
			usucli.Nome_Rodape = txtRodape.Text.Trim();
			// An unselected position is saved as an empty string rather than null.
			usucli.Pos_Logo = (string)cboPosLogo.SelectedItem ?? "";
			usucli.Pos_Rodape = (string)cboPosRodape.SelectedItem ?? "";
			new UsuCliDAO().Atualizar(usucli);
			MessageBox.Show("Personalização do laboratório " + usucli.Cliente + " gravada.", CapturaApp.AppName);
		}
	}
}
