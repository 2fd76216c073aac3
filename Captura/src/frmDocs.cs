/*
 * Per-user child window. The tree lists the user's folders, each node's Tag holding the folder
 * code as text, and selecting a node refills the document list from DocsDAO. FillTree rebuilds the
 * tree and selects a folder, and FillList rebuilds the list and enables the main window's document
 * menus only when the list has items. EditPasta and AfterLabelEdit create and rename folders.
 * Column clicks sort through lvwColumnSorter, a double click opens the selection and Delete
 * removes it through CapturaApp.
 */
using System;
using System.Windows.Forms;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;

namespace Captura
{
	/// <summary>
	/// Janela filha do usuário: árvore de pastas (Tag = código da pasta) e lista de documentos da pasta
	/// selecionada (subitens CLIENTE e DOCUMENTO, Tag = serviço).
	/// </summary>
	public class frmDocs : Form
	{
		/// <summary>
		/// Keeps the sort column and order between clicks; it is the ListViewItemSorter of LVDocs.
		/// </summary>
		private ListViewColumnSorter lvwColumnSorter = new ListViewColumnSorter();

		public System.Windows.Forms.TreeView TVPastas;
		public System.Windows.Forms.ListView LVDocs;
		public System.Windows.Forms.Label lblPasta;
		public System.Windows.Forms.Splitter Splitter1;
		public System.Windows.Forms.ColumnHeader colTitulo;
		public System.Windows.Forms.ColumnHeader colCliente;
		public System.Windows.Forms.ColumnHeader colDocumento;
		public System.Windows.Forms.ColumnHeader colData;
		public System.Windows.Forms.ImageList ImageList1;

		public frmDocs()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.TVPastas = new System.Windows.Forms.TreeView();
			this.LVDocs = new System.Windows.Forms.ListView();
			this.lblPasta = new System.Windows.Forms.Label();
			this.Splitter1 = new System.Windows.Forms.Splitter();
			this.colTitulo = new System.Windows.Forms.ColumnHeader();
			this.colCliente = new System.Windows.Forms.ColumnHeader();
			this.colDocumento = new System.Windows.Forms.ColumnHeader();
			this.colData = new System.Windows.Forms.ColumnHeader();
			this.ImageList1 = new System.Windows.Forms.ImageList();
			this.SuspendLayout();
			// 
			// ImageList1: pasta (0) na árvore; na lista, o estado do documento (2 = lido)
			// 
			this.ImageList1.Images.Add(Captura.Properties.Resources.pasta);
			this.ImageList1.Images.Add(Captura.Properties.Resources.documento);
			this.ImageList1.Images.Add(Captura.Properties.Resources.lido);
			// 
			// TVPastas
			// 
			this.TVPastas.Dock = System.Windows.Forms.DockStyle.Left;
			this.TVPastas.HideSelection = false;
			this.TVPastas.ImageList = this.ImageList1;
			this.TVPastas.Name = "TVPastas";
			this.TVPastas.Size = new System.Drawing.Size(180, 400);
			this.TVPastas.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TVPastas_AfterSelect);
			this.TVPastas.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.TVPastas_AfterLabelEdit);
			// 
			// Splitter1
			// 
			this.Splitter1.Dock = System.Windows.Forms.DockStyle.Left;
			this.Splitter1.Name = "Splitter1";
			// 
			// lblPasta
			// 
			this.lblPasta.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblPasta.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.lblPasta.Name = "lblPasta";
			this.lblPasta.Size = new System.Drawing.Size(400, 20);
			// 
			// colTitulo, colCliente, colDocumento, colData
			// 
			this.colTitulo.Text = "Título";
			this.colTitulo.Width = 260;
			this.colCliente.Text = "Laboratório";
			this.colCliente.Width = 90;
			this.colDocumento.Text = "Documento";
			this.colDocumento.Width = 90;
			this.colData.Text = "Data";
			this.colData.Width = 130;
			// 
			// LVDocs
			// 
			this.LVDocs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colTitulo, this.colCliente, this.colDocumento, this.colData });
			this.LVDocs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LVDocs.FullRowSelect = true;
			this.LVDocs.HideSelection = false;
			this.LVDocs.ListViewItemSorter = this.lvwColumnSorter;
			this.LVDocs.StateImageList = this.ImageList1;
			this.LVDocs.Name = "LVDocs";
			this.LVDocs.View = System.Windows.Forms.View.Details;
			this.LVDocs.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LVDocs_ColumnClick);
			this.LVDocs.DoubleClick += new System.EventHandler(this.LVDocs_DoubleClick);
			this.LVDocs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LVDocs_KeyDown);
			// 
			// frmDocs
			// 
			this.ClientSize = new System.Drawing.Size(760, 480);
			this.Controls.Add(this.LVDocs);
			this.Controls.Add(this.lblPasta);
			this.Controls.Add(this.Splitter1);
			this.Controls.Add(this.TVPastas);
			this.Text = "Documentos";
			this.Load += new System.EventHandler(this.frmDocs_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmDocs_Load(object sender, EventArgs e)
		{
			Text = "Documentos de " + CapturaApp.UsuarioAtivo.Login;
			FillTree(CapturaApp.UsuarioAtivo.Pasta_entrada);
		}

		/// <summary>Monta a árvore com as pastas do usuário e seleciona a pasta pedida.</summary>
		public void FillTree(int pasta)
		{
			ObterListaDePastas pastas = new ObterListaDePastas(CapturaApp.UsuarioAtivo.Login, true, "");
			new CommandHandler().Run(pastas);
			TVPastas.Nodes.Clear();
			TreeNode selecionado = null;
			foreach (Pastas p in pastas.ListaObtida)
			{
				TreeNode nodo = TVPastas.Nodes.Add(p.Nomepasta);
				nodo.Tag = p.Pasta.ToString();
				nodo.ImageIndex = 0;
				nodo.SelectedImageIndex = 0;
				if (p.Pasta == pasta)
					selecionado = nodo;
			}
			// If no folder has the requested code, no node is selected and FillList only clears
			// the list.
			TVPastas.SelectedNode = selecionado;
			FillList();
		}

		/// <summary>Lista os documentos da pasta selecionada.</summary>
		public void FillList()
		{
			LVDocs.Items.Clear();
			if (TVPastas.SelectedNode == null)
				return;
			foreach (Docs doc in new DocsDAO().ObterListaDaPasta(CapturaApp.UsuarioAtivo.Login, Convert.ToInt32(TVPastas.SelectedNode.Tag)))
			{
				ListViewItem item = new ListViewItem(doc.Titulo);
				// The named subitems let other forms read the client and the document number by
				// key instead of by position.
				item.SubItems.Add(new ListViewItem.ListViewSubItem(item, doc.Cliente) { Name = "CLIENTE" });
				item.SubItems.Add(new ListViewItem.ListViewSubItem(item, doc.Documento) { Name = "DOCUMENTO" });
				item.SubItems.Add(doc.Data_inclusao.ToString());
				item.Tag = doc.Servico;
				// Only situation "L" gets a state image, index 2 of ImageList1; other documents
				// show none.
				if (doc.Situacao == "L")
					item.StateImageIndex = 2;
				LVDocs.Items.Add(item);
			}
			lblPasta.Text = TVPastas.SelectedNode.Text + " (" + LVDocs.Items.Count + " Documentos)";
			EnabledMenu(PegaNumItems(LVDocs));
		}

		/// <summary>Grava a nova pasta selecionada com o nome dado e abre o nome para edição.</summary>
		public bool EditPasta(string nome)
		{
			try
			{
				// The folder is inserted under the code in the selected node's Tag. Label editing
				// is then switched on so the user can type the name, which TVPastas_AfterLabelEdit
				// saves. On any exception the error is shown and false is returned.
				new PastasDAO().Inserir(CapturaApp.UsuarioAtivo.Login, Convert.ToInt32(TVPastas.SelectedNode.Tag), nome);
				TVPastas.LabelEdit = true;
				TVPastas.SelectedNode.BeginEdit();
				return true;
			}
			catch (Exception ex)
			{
				CapturaApp.MsgErro(ex, CapturaApp.MSGERRO);
				return false;
			}
		}

		public void EnabledMenu(int n)
		{
			frmPrincipal principal = frmPrincipal.GetInstance();
			principal.mnuDocVisualizar.Enabled = n > 0;
			principal.mnuDocImprimir.Enabled = n > 0;
			principal.mnuDocMover.Enabled = n > 0;
			principal.mnuDocExcluir.Enabled = n > 0;
		}

		public int PegaNumItems(ListView lv)
		{
			return lv.Items.Count;
		}

		private void TVPastas_AfterSelect(object sender, TreeViewEventArgs e)
		{
			FillList();
		}

		private void TVPastas_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// Editing is switched off again, so labels are editable only after EditPasta. A null
			// label (edit left unchanged) or a blank one cancels the edit, keeps the old text and
			// skips the database.
			TVPastas.LabelEdit = false;
			if (string.IsNullOrEmpty(e.Label) || e.Label.Trim() == "")
			{
				e.CancelEdit = true;
				return;
			}
			new PastasDAO().Renomear(CapturaApp.UsuarioAtivo.Login, Convert.ToInt32(e.Node.Tag), e.Label);
			lblPasta.Text = e.Label + " (" + LVDocs.Items.Count + " Documentos)";
		}

		private void LVDocs_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the sorted column again flips the order, and another column starts
			// ascending; for example, Título, Título, Data gives ascending, descending, then Data
			// ascending.
			if (e.Column == lvwColumnSorter.SortColumn)
				lvwColumnSorter.Order = lvwColumnSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			else
			{
				lvwColumnSorter.SortColumn = e.Column;
				lvwColumnSorter.Order = SortOrder.Ascending;
			}
			// Column 3 is Data and is compared as dates; the other columns are compared as text.
			lvwColumnSorter.SortDataType = e.Column == 3 ? ListViewColumnSorter.ColumnDataType.LCDate : ListViewColumnSorter.ColumnDataType.LCString;
			LVDocs.Sort();
		}

		private void LVDocs_DoubleClick(object sender, EventArgs e)
		{
			CapturaApp.VisualizarDocumento(LVDocs.SelectedItems);
		}

		private void LVDocs_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && LVDocs.SelectedItems.Count > 0)
				CapturaApp.ExcDocumento(LVDocs, TVPastas.SelectedNode.Tag.ToString());
		}
	}
}
