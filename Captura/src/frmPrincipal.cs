/*
 * MDI main window kept as one reusable instance: GetInstance builds a new form only when none
 * exists or the last one was disposed. On load it creates a frmDocs child, names it after the
 * upper-cased active login and registers it in CapturaApp.Forms. Menu actions reach that child
 * through Docs, which looks it up again by the active login on each click. Closing calls
 * CapturaApp.ExcluiTemp.
 */
using System;
using System.Windows.Forms;

namespace Captura
{
	/// <summary>
	/// Janela principal (MDI) com os menus; abre a janela de pastas e documentos do usuário ativo.
	/// </summary>
	public class frmPrincipal : Form
	{
		private static frmPrincipal _instancia;

		public System.Windows.Forms.MenuStrip mnuPrincipal;
		public System.Windows.Forms.ToolStripMenuItem mnuArquivo;
		public System.Windows.Forms.ToolStripMenuItem mnuPasta;
		public System.Windows.Forms.ToolStripMenuItem mnuDocumento;
		public System.Windows.Forms.ToolStripMenuItem mnuFerramentas;
		public System.Windows.Forms.ToolStripMenuItem mnuAjuda;
		public System.Windows.Forms.ToolStripMenuItem mnuDocVisualizar;
		public System.Windows.Forms.ToolStripMenuItem mnuDocImprimir;
		public System.Windows.Forms.ToolStripMenuItem mnuDocMover;
		public System.Windows.Forms.ToolStripMenuItem mnuDocExcluir;

		public frmPrincipal()
		{
			InitializeComponent();
		}

		public static frmPrincipal GetInstance()
		{
			if (_instancia == null || _instancia.IsDisposed)
				_instancia = new frmPrincipal();
			return _instancia;
		}

		#region InitializeComponent()
		/// <summary>
		/// Wraps an action as a Click handler so the menu lists below can be built inline.
		/// </summary>
		private static ToolStripMenuItem Item(string texto, Action acao)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(texto);
			item.Click += delegate { acao(); };
			return item;
		}

		private void InitializeComponent()
		{
			this.mnuPrincipal = new System.Windows.Forms.MenuStrip();
			this.mnuArquivo = new System.Windows.Forms.ToolStripMenuItem("&Arquivo");
			this.mnuPasta = new System.Windows.Forms.ToolStripMenuItem("&Pasta");
			this.mnuDocumento = new System.Windows.Forms.ToolStripMenuItem("&Documento");
			this.mnuFerramentas = new System.Windows.Forms.ToolStripMenuItem("&Ferramentas");
			this.mnuAjuda = new System.Windows.Forms.ToolStripMenuItem("A&juda");
			this.mnuDocVisualizar = Item("&Visualizar", delegate { CapturaApp.VisualizarDocumento(Docs.LVDocs.SelectedItems); });
			this.mnuDocImprimir = Item("&Imprimir", CapturaApp.ImprimirDocumento);
			this.mnuDocMover = Item("&Mover", CapturaApp.MoverDocumento);
			this.mnuDocExcluir = Item("&Excluir", delegate { CapturaApp.ExcDocumento(Docs.LVDocs, Docs.TVPastas.SelectedNode.Tag.ToString()); });
			this.SuspendLayout();
			// 
			// mnuArquivo
			// 
			this.mnuArquivo.DropDownItems.AddRange(new ToolStripItem[] {
				Item("&Capturar Documentos", delegate { CapturaApp.CapturarDocumento(); Docs.FillList(); }),
				Item("&Gerar Cópia de Segurança", CapturaApp.GerarCopiaSeguranca),
				Item("&Restaurar Cópia de Segurança", CapturaApp.RestaurarCopiaSeguranca),
				Item("&Sair", this.Close) });
			// 
			// mnuPasta
			// 
			this.mnuPasta.DropDownItems.AddRange(new ToolStripItem[] {
				Item("&Nova", CapturaApp.NovaPasta),
				Item("&Renomear", CapturaApp.RenomearPasta),
				Item("&Excluir", delegate { int pasta = Convert.ToInt32(Docs.TVPastas.SelectedNode.Tag); CapturaApp.ExcPasta(pasta, Docs.TVPastas.SelectedNode.Text, pasta); }) });
			// 
			// mnuDocumento
			// 
			this.mnuDocumento.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuDocVisualizar, this.mnuDocImprimir, this.mnuDocMover, this.mnuDocExcluir,
				Item("&Localizar", CapturaApp.LocalizarDocumento) });
			// 
			// mnuFerramentas
			// 
			this.mnuFerramentas.DropDownItems.AddRange(new ToolStripItem[] {
				Item("&Log de Execução", CapturaApp.ExibirLogExecucao),
				Item("&Nova Senha", CapturaApp.NovaSenha),
				Item("&Propriedades do Usuário", CapturaApp.PropriedadesUsuario),
				Item("P&ersonalizar Documentos", CapturaApp.PersonalizarDocumento),
				Item("&Horário de Execução", delegate { CapturaApp.HorarioExecucao("Configuracao", "Horario Execucao"); }),
				Item("&Configurar Impressão", delegate { new frmEditAtributos().ShowDialog(); }),
				Item("&Verificar Atualização", CapturaApp.VerAtualizacao) });
			// 
			// mnuAjuda
			// 
			this.mnuAjuda.DropDownItems.AddRange(new ToolStripItem[] {
				Item("Ajuda &On-line", CapturaApp.AjudaOnLine),
				Item("&Manual", CapturaApp.AjudaManual) });
			// 
			// mnuPrincipal
			// 
			this.mnuPrincipal.Items.AddRange(new ToolStripItem[] { this.mnuArquivo, this.mnuPasta, this.mnuDocumento, this.mnuFerramentas, this.mnuAjuda });
			this.mnuPrincipal.Name = "mnuPrincipal";
			// 
			// frmPrincipal
			// 
			this.ClientSize = new System.Drawing.Size(800, 560);
			this.Controls.Add(this.mnuPrincipal);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.mnuPrincipal;
			this.Name = "frmPrincipal";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = CapturaApp.AppName;
			this.Load += new System.EventHandler(this.frmPrincipal_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPrincipal_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private frmDocs Docs
		{
			get { return GetChildWindow(CapturaApp.UsuarioAtivo.Login); }
		}

		public frmDocs GetChildWindow(string login)
		{
			return (frmDocs)CapturaApp.Forms.Get(login);
		}

		private void frmPrincipal_Load(object sender, EventArgs e)
		{
			Text = CapturaApp.AppName + " - " + CapturaApp.UsuarioAtivo.Login;
			frmDocs docs = new frmDocs();
			docs.Name = CapturaApp.UsuarioAtivo.Login.ToUpper();
			docs.MdiParent = this;
			CapturaApp.Forms.Add(docs);
			docs.Show();
			docs.WindowState = FormWindowState.Maximized;
		}

		private void frmPrincipal_FormClosing(object sender, FormClosingEventArgs e)
		{
			CapturaApp.ExcluiTemp();
		}
	}
}
