/*
 * Search dialog. After a non-blank text, it loads the user's folders into a code-to-name map, then
 * asks DocsDAO for the user's documents matching the trimmed text. Each result is listed with its
 * title, number and folder name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;

namespace Captura
{
	/// <summary>Localiza os documentos do usuário por parte do título ou do número e mostra a pasta de cada um.</summary>
	public class frmLocalizaDocs : Form
	{
		public System.Windows.Forms.Label lblTexto;
		public System.Windows.Forms.TextBox txtTexto;
		public System.Windows.Forms.Button cmdLocalizar;
		public System.Windows.Forms.ListView LVResultado;

		public frmLocalizaDocs()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblTexto = new System.Windows.Forms.Label();
			this.txtTexto = new System.Windows.Forms.TextBox();
			this.cmdLocalizar = new System.Windows.Forms.Button();
			this.LVResultado = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// lblTexto
			// 
			this.lblTexto.Location = new System.Drawing.Point(12, 15);
			this.lblTexto.Size = new System.Drawing.Size(140, 16);
			this.lblTexto.Text = "Título ou número:";
			// 
			// txtTexto
			// 
			this.txtTexto.Location = new System.Drawing.Point(155, 12);
			this.txtTexto.Name = "txtTexto";
			this.txtTexto.Size = new System.Drawing.Size(250, 20);
			// 
			// cmdLocalizar
			// 
			this.cmdLocalizar.Location = new System.Drawing.Point(415, 10);
			this.cmdLocalizar.Name = "cmdLocalizar";
			this.cmdLocalizar.Size = new System.Drawing.Size(80, 25);
			this.cmdLocalizar.Text = "Localizar";
			this.cmdLocalizar.Click += new System.EventHandler(this.cmdLocalizar_Click);
			// 
			// LVResultado
			// 
			this.LVResultado.Columns.Add("Título", 220);
			this.LVResultado.Columns.Add("Documento", 90);
			this.LVResultado.Columns.Add("Pasta", 160);
			this.LVResultado.FullRowSelect = true;
			this.LVResultado.Location = new System.Drawing.Point(12, 45);
			this.LVResultado.Name = "LVResultado";
			this.LVResultado.Size = new System.Drawing.Size(483, 220);
			this.LVResultado.View = System.Windows.Forms.View.Details;
			// 
			// frmLocalizaDocs
			// 
			this.AcceptButton = this.cmdLocalizar;
			this.ClientSize = new System.Drawing.Size(508, 278);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblTexto, this.txtTexto, this.cmdLocalizar, this.LVResultado });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmLocalizaDocs";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Localizar Documentos";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void cmdLocalizar_Click(object sender, EventArgs e)
		{
			if (txtTexto.Text.Trim() == "")
			{
				MessageBox.Show("Informe o texto a localizar.", CapturaApp.MSGERRO);
				return;
			}
			ObterListaDePastas pastas = new ObterListaDePastas(CapturaApp.UsuarioAtivo.Login, true, "");
			new CommandHandler().Run(pastas);
			Dictionary<int, string> nomes = new Dictionary<int, string>();
			foreach (Pastas pasta in pastas.ListaObtida)
				nomes[pasta.Pasta] = pasta.Nomepasta;
			LVResultado.Items.Clear();
			foreach (Docs doc in new DocsDAO().Localizar(CapturaApp.UsuarioAtivo.Login, txtTexto.Text.Trim()))
			{
				ListViewItem item = LVResultado.Items.Add(doc.Titulo);
				item.SubItems.Add(doc.Documento);
				// A document whose folder code is not in the map shows an empty folder name.
				item.SubItems.Add(nomes.ContainsKey(doc.Pasta) ? nomes[doc.Pasta] : "");
			}
		}
	}
}
