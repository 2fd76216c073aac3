/*
 * Shows an HTML document in a docked WebBrowser; the caller sets Htmlfile and Titulo before
 * showing the form, and Load uses them as the address and the caption.
 */
using System;
using System.Windows.Forms;

namespace Captura
{
	/// <summary>Mostra o arquivo HTML de um documento num WebBrowser, com o título como legenda.</summary>
	public class frmHtmlViewer : Form
	{
		public string Htmlfile;
		public string Titulo;
		public System.Windows.Forms.WebBrowser webBrowser1;

		public frmHtmlViewer()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Name = "webBrowser1";
			// 
			// frmHtmlViewer
			// 
			this.ClientSize = new System.Drawing.Size(760, 560);
			this.Controls.Add(this.webBrowser1);
			this.Name = "frmHtmlViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.frmHtmlViewer_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmHtmlViewer_Load(object sender, EventArgs e)
		{
			Text = Titulo;
			webBrowser1.Navigate(Htmlfile);
		}
	}
}
