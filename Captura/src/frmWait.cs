/*
 * A fixed-size dialog with no control box and a centered "Aguarde..." label; it has no logic of
 * its own.
 */
using System;
using System.Windows.Forms;

namespace Captura
{
	/// <summary>Janela pequena de espera, mostrada enquanto um documento é impresso.</summary>
	public class frmWait : Form
	{
		public System.Windows.Forms.Label lblStatus;

		public frmWait()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Text = "Aguarde...";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmWait
			// 
			this.ClientSize = new System.Drawing.Size(240, 50);
			this.ControlBox = false;
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmWait";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = CapturaApp.AppName;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
