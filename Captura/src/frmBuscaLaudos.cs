/*
 * Progress dialog that runs the document download as soon as it is shown and closes itself when
 * the command returns; the caller must set Usuario, Senha, DataInicio and DataFim before showing
 * it.
 */
using System;
using System.Windows.Forms;
using Captura.Core.Services;

namespace Captura
{
	/// <summary>Recebe os laudos do período com o BuscarLaudos, mostrando o andamento, e fecha.</summary>
	public class frmBuscaLaudos : Form
	{
		public string Usuario;
		public string Senha;
		public string DataInicio;
		public string DataFim;

		public System.Windows.Forms.Label lblStatus;
		public System.Windows.Forms.ProgressBar prgBar;

		public frmBuscaLaudos()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.prgBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(12, 9);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(296, 16);
			this.lblStatus.Text = "Iniciando Recebimento...";
			// 
			// prgBar
			// 
			this.prgBar.Location = new System.Drawing.Point(12, 30);
			this.prgBar.Name = "prgBar";
			this.prgBar.Size = new System.Drawing.Size(296, 14);
			// 
			// frmBuscaLaudos
			// 
			this.ClientSize = new System.Drawing.Size(320, 56);
			this.ControlBox = false;
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.prgBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmBuscaLaudos";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Capturando Documentos";
			this.Shown += new System.EventHandler(this.frmBuscaLaudos_Shown);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmBuscaLaudos_Shown(object sender, EventArgs e)
		{
			BuscarLaudos busca = new BuscarLaudos(false, Usuario, Senha, DataInicio, DataFim, CapturaApp.CD_SISTEMA, CapturaApp.PegaVersaoApp(), CapturaApp.ID_SISTEMA);
			// The command gets the label and the bar so it can report its progress on them while
			// it runs.
			busca.LabelStatus = lblStatus;
			busca.ProgressStatus = prgBar;
			new CommandHandler().Run(busca);
			Close();
		}
	}
}
