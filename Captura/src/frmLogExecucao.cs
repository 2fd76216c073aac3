/*
 * Read-only viewer for LogExecucao.txt in the application's folder; it shows a fixed message when
 * the file does not exist.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Captura.Core;

namespace Captura
{
	/// <summary>Mostra o LogExecucao.txt dos recebimentos.</summary>
	public class frmLogExecucao : Form
	{
		public System.Windows.Forms.TextBox txtLog;

		public frmLogExecucao()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.txtLog = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtLog
			// 
			this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ReadOnly = true;
			this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			// 
			// frmLogExecucao
			// 
			this.ClientSize = new System.Drawing.Size(560, 320);
			this.Controls.Add(this.txtLog);
			this.Name = "frmLogExecucao";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Log de Execução";
			this.Load += new System.EventHandler(this.frmLogExecucao_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void frmLogExecucao_Load(object sender, EventArgs e)
		{
			string arquivo = Configuracoes.PegaCaminhoApp() + "LogExecucao.txt";
			txtLog.Text = File.Exists(arquivo) ? File.ReadAllText(arquivo) : "Nenhuma execução registrada.";
			// Puts the caret after the last line of the log.
			txtLog.SelectionStart = txtLog.Text.Length;
		}
	}
}
