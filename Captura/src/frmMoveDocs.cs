/*
 * Move dialog. Load lists every folder of the user except PastaOrigem. OK runs
 * AlterarPastaDocumento for each selected document in the user's frmDocs window, then refreshes
 * that list and closes.
 */
using System;
using System.Windows.Forms;
using Captura.Core.Dominio;
using Captura.Core.Services;

namespace Captura
{
	/// <summary>Escolha de outra pasta; move para ela os documentos selecionados e atualiza a lista.</summary>
	public class frmMoveDocs : Form
	{
		public string PastaOrigem;
		public System.Windows.Forms.Label lblPasta;
		public System.Windows.Forms.ListBox lstPastas;
		public System.Windows.Forms.Button cmdOk;
		public System.Windows.Forms.Button cmdCancel;

		public frmMoveDocs()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblPasta = new System.Windows.Forms.Label();
			this.lstPastas = new System.Windows.Forms.ListBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPasta
			// 
			this.lblPasta.Location = new System.Drawing.Point(12, 9);
			this.lblPasta.Size = new System.Drawing.Size(240, 16);
			this.lblPasta.Text = "Mover os documentos selecionados para:";
			// 
			// lstPastas
			// 
			this.lstPastas.DisplayMember = "Nomepasta";
			this.lstPastas.Location = new System.Drawing.Point(12, 28);
			this.lstPastas.Name = "lstPastas";
			this.lstPastas.Size = new System.Drawing.Size(240, 134);
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(90, 172);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(78, 25);
			this.cmdOk.Text = "Mover";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(174, 172);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(78, 25);
			this.cmdCancel.Text = "Cancelar";
			// 
			// frmMoveDocs
			// 
			this.AcceptButton = this.cmdOk;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(266, 210);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblPasta, this.lstPastas, this.cmdOk, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMoveDocs";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Mover Documentos";
			this.Load += new System.EventHandler(this.frmMoveDocs_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmMoveDocs_Load(object sender, EventArgs e)
		{
			ObterListaDePastas pastas = new ObterListaDePastas(CapturaApp.UsuarioAtivo.Login, true, "");
			new CommandHandler().Run(pastas);
			foreach (Pastas pasta in pastas.ListaObtida)
			{
				// The origin is compared as text against each folder code, so the caller must set
				// it to the code's decimal string.
				if (pasta.Pasta.ToString() != PastaOrigem)
					lstPastas.Items.Add(pasta);
			}
		}

		private void cmdOk_Click(object sender, EventArgs e)
		{
			if (lstPastas.SelectedItem == null)
			{
				MessageBox.Show("Selecione a pasta de destino.", CapturaApp.MSGERRO);
				return;
			}
			try
			{
				// The items are Pastas objects shown by Nomepasta, so the selection is cast back
				// to read the code.
				int destino = ((Pastas)lstPastas.SelectedItem).Pasta;
				frmDocs docs = frmPrincipal.GetInstance().GetChildWindow(CapturaApp.UsuarioAtivo.Login);
				CommandHandler core = new CommandHandler();
				foreach (ListViewItem item in docs.LVDocs.SelectedItems)
				{
					core.Run(new AlterarPastaDocumento(CapturaApp.UsuarioAtivo.Login, item.SubItems["CLIENTE"].Text, item.SubItems["DOCUMENTO"].Text, destino));
				}
				docs.FillList();
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				// On an exception the error is shown, the list is not refreshed and the dialog
				// stays open.
				CapturaApp.MsgErro(ex, CapturaApp.MSGERRO);
			}
		}
	}
}
