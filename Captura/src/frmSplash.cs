/*
 * Keeps one splash in a static field: ShowSplashScreen creates and paints it, SetStatus repaints
 * the status line and CloseForm closes it and clears the field. SetStatus and CloseForm do nothing
 * when no splash is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Captura
{
	/// <summary>
	/// Tela de abertura com o nome do programa e uma linha de situação, mostrada sem bloquear a thread
	/// que a chama (o Main chama Application.DoEvents).
	/// </summary>
	public class frmSplash : Form
	{
		private static frmSplash _splash;

		public System.Windows.Forms.Label lblNome;
		public System.Windows.Forms.Label lblStatus;

		public frmSplash()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblNome = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblNome
			// 
			this.lblNome.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.lblNome.Location = new System.Drawing.Point(12, 30);
			this.lblNome.Name = "lblNome";
			this.lblNome.Size = new System.Drawing.Size(336, 30);
			this.lblNome.Text = CapturaApp.AppName;
			this.lblNome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblStatus
			// 
			this.lblStatus.Font = new System.Drawing.Font("Arial", 8F);
			this.lblStatus.Location = new System.Drawing.Point(12, 90);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(336, 16);
			this.lblStatus.Text = "Iniciando...";
			// 
			// frmSplash
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(360, 120);
			this.Controls.Add(this.lblNome);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmSplash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion

		public static void ShowSplashScreen()
		{
			_splash = new frmSplash();
			_splash.Show();
			// Paints immediately, since no message loop may be running yet to handle the paint.
			_splash.Refresh();
		}

		public static void SetStatus(string texto)
		{
			if (_splash == null)
				return;
			_splash.lblStatus.Text = texto;
			_splash.lblStatus.Refresh();
		}

		public static void CloseForm()
		{
			if (_splash == null)
				return;
			_splash.Close();
			_splash = null;
		}
	}
}
