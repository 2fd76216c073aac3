/*
 * Lets the user place up to two items (a title, the print date or page numbering) in each of the
 * print header and footer. It saves the choice through CapturaApp and writes matching header and
 * footer strings to the browser's page setup in the current user's registry. On Load, GetFields
 * reads the four saved slot values, fills the four slot labels and lists in lstOpcoes only the
 * items ListAtrib marks as unplaced, plus "Branco". The add and remove handlers then move items
 * between lstOpcoes and the labels, whose Text values are the whole working state. On OK,
 * cmdOk_Click saves the four label texts first and SetPageConfig reads them back, so that order
 * must hold.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;
 using System.Collections;
using System.Windows.Forms;
using Microsoft.VisualBasic;


namespace Captura
{
	/// <summary>
	/// Dialog with two slots each for the print header and footer. lblEsqCab and lblDirCab hold the
	/// left and right header items, lblEsqRod and lblDirRod the footer items. lstOpcoes holds the
	/// items still unused.
	/// </summary>
	public  class frmEditAtributos : Form
	{
		private  System.ComponentModel.IContainer components ;

        public System.String HeaderValue;
        public System.String FooterValue;
		/// <summary>
		/// GetFields sets every entry to true on each load and clears the entry of each item found
		/// in a saved slot. The add and remove handlers never update it, so after load it no longer
		/// tracks the list.
		/// </summary>
		public bool[] ListAtrib = new bool[4];

		/// <summary>
		/// Only builds the controls and wires the handlers; the slots and the list stay empty until
		/// the Load event runs GetFields.
		/// </summary>
		public frmEditAtributos()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Releases the designer container only when disposing is true, then lets the base Form
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region InitializeComponent()
		/// <summary>
		/// Lays out lstOpcoes on the left, the header and footer arrow buttons in the two group
		/// boxes in the middle and the Picture1 preview on the right, and attaches every Click
		/// handler and the Load handler. cmdOk is the AcceptButton and cmdCancel the CancelButton
		/// with DialogResult.Cancel, so Enter clicks cmdOk and Esc closes the dialog without saving
		/// anything.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditAtributos));
			this.cmdOk = new System.Windows.Forms.Button();
			this.Frame2 = new System.Windows.Forms.GroupBox();
			this.cmdRemRodape = new System.Windows.Forms.Button();
			this.cmdAdRodape = new System.Windows.Forms.Button();
			this.Frame1 = new System.Windows.Forms.GroupBox();
			this.cmdAdCabecalho = new System.Windows.Forms.Button();
			this.cmdRemCabecalho = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.lstOpcoes = new System.Windows.Forms.ListBox();
			this.Picture1 = new System.Windows.Forms.Panel();
			this.lblDirCab = new System.Windows.Forms.Label();
			this.lblDirRod = new System.Windows.Forms.Label();
			this.Line4 = new System.Windows.Forms.Label();
			this.Line3 = new System.Windows.Forms.Label();
			this.Line2 = new System.Windows.Forms.Label();
			this.Line1 = new System.Windows.Forms.Label();
			this.lblEsqCab = new System.Windows.Forms.Label();
			this.lblEsqRod = new System.Windows.Forms.Label();
			this.Frame2.SuspendLayout();
			this.Frame1.SuspendLayout();
			this.Picture1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdOk
			// 
			this.cmdOk.BackColor = System.Drawing.SystemColors.Control;
			this.cmdOk.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdOk.Font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.cmdOk.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdOk.Location = new System.Drawing.Point(136, 219);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdOk.Size = new System.Drawing.Size(81, 25);
			this.cmdOk.TabIndex = 13;
			this.cmdOk.Text = "OK";
			this.cmdOk.UseVisualStyleBackColor = false;
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// Frame2
			// 
			this.Frame2.BackColor = System.Drawing.Color.Transparent;
			this.Frame2.Controls.Add(this.cmdRemRodape);
			this.Frame2.Controls.Add(this.cmdAdRodape);
			this.Frame2.Font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame2.Location = new System.Drawing.Point(176, 108);
			this.Frame2.Name = "Frame2";
			this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame2.Size = new System.Drawing.Size(80, 87);
			this.Frame2.TabIndex = 6;
			this.Frame2.TabStop = false;
			this.Frame2.Text = "Rodapé";
			// 
			// cmdRemRodape
			// 
			this.cmdRemRodape.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRemRodape.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdRemRodape.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.cmdRemRodape.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdRemRodape.Location = new System.Drawing.Point(24, 51);
			this.cmdRemRodape.Name = "cmdRemRodape";
			this.cmdRemRodape.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdRemRodape.Size = new System.Drawing.Size(29, 23);
			this.cmdRemRodape.TabIndex = 10;
			this.cmdRemRodape.Text = "<=";
			this.cmdRemRodape.UseVisualStyleBackColor = false;
			this.cmdRemRodape.Click += new System.EventHandler(this.cmdRemRodape_Click);
			// 
			// cmdAdRodape
			// 
			this.cmdAdRodape.BackColor = System.Drawing.SystemColors.Control;
			this.cmdAdRodape.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdAdRodape.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.cmdAdRodape.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdAdRodape.Location = new System.Drawing.Point(24, 19);
			this.cmdAdRodape.Name = "cmdAdRodape";
			this.cmdAdRodape.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdAdRodape.Size = new System.Drawing.Size(29, 23);
			this.cmdAdRodape.TabIndex = 9;
			this.cmdAdRodape.Text = "=>";
			this.cmdAdRodape.UseVisualStyleBackColor = false;
			this.cmdAdRodape.Click += new System.EventHandler(this.cmdAdRodape_Click);
			// 
			// Frame1
			// 
			this.Frame1.BackColor = System.Drawing.Color.Transparent;
			this.Frame1.Controls.Add(this.cmdAdCabecalho);
			this.Frame1.Controls.Add(this.cmdRemCabecalho);
			this.Frame1.Font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new System.Drawing.Point(176, 9);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new System.Drawing.Size(80, 87);
			this.Frame1.TabIndex = 5;
			this.Frame1.TabStop = false;
			this.Frame1.Text = "Cabeçalho";
			// 
			// cmdAdCabecalho
			// 
			this.cmdAdCabecalho.BackColor = System.Drawing.SystemColors.Control;
			this.cmdAdCabecalho.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdAdCabecalho.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.cmdAdCabecalho.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdAdCabecalho.Location = new System.Drawing.Point(24, 21);
			this.cmdAdCabecalho.Name = "cmdAdCabecalho";
			this.cmdAdCabecalho.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdAdCabecalho.Size = new System.Drawing.Size(29, 23);
			this.cmdAdCabecalho.TabIndex = 8;
			this.cmdAdCabecalho.Text = "=>";
			this.cmdAdCabecalho.UseVisualStyleBackColor = false;
			this.cmdAdCabecalho.Click += new System.EventHandler(this.cmdAdCabecalho_Click);
			// 
			// cmdRemCabecalho
			// 
			this.cmdRemCabecalho.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRemCabecalho.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdRemCabecalho.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.cmdRemCabecalho.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdRemCabecalho.Location = new System.Drawing.Point(24, 54);
			this.cmdRemCabecalho.Name = "cmdRemCabecalho";
			this.cmdRemCabecalho.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdRemCabecalho.Size = new System.Drawing.Size(29, 23);
			this.cmdRemCabecalho.TabIndex = 7;
			this.cmdRemCabecalho.Text = "<=";
			this.cmdRemCabecalho.UseVisualStyleBackColor = false;
			this.cmdRemCabecalho.Click += new System.EventHandler(this.cmdRemCabecalho_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(223, 219);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(81, 25);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.Text = "Cancelar";
			this.cmdCancel.UseVisualStyleBackColor = false;
			// 
			// lstOpcoes
			// 
			this.lstOpcoes.BackColor = System.Drawing.SystemColors.Window;
			this.lstOpcoes.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstOpcoes.Font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.lstOpcoes.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstOpcoes.ItemHeight = 14;
			this.lstOpcoes.Location = new System.Drawing.Point(14, 8);
			this.lstOpcoes.Name = "lstOpcoes";
			this.lstOpcoes.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstOpcoes.Size = new System.Drawing.Size(138, 186);
			this.lstOpcoes.TabIndex = 3;
			// 
			// Picture1
			// 
			this.Picture1.BackColor = System.Drawing.SystemColors.Window;
			this.Picture1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Picture1.Controls.Add(this.lblDirCab);
			this.Picture1.Controls.Add(this.lblDirRod);
			this.Picture1.Controls.Add(this.Line4);
			this.Picture1.Controls.Add(this.Line3);
			this.Picture1.Controls.Add(this.Line2);
			this.Picture1.Controls.Add(this.Line1);
			this.Picture1.Controls.Add(this.lblEsqCab);
			this.Picture1.Controls.Add(this.lblEsqRod);
			this.Picture1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Picture1.Font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.Picture1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Picture1.Location = new System.Drawing.Point(280, 8);
			this.Picture1.Name = "Picture1";
			this.Picture1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Picture1.Size = new System.Drawing.Size(140, 185);
			this.Picture1.TabIndex = 0;
			this.Picture1.TabStop = true;
			// 
			// lblDirCab
			// 
			this.lblDirCab.BackColor = System.Drawing.SystemColors.Window;
			this.lblDirCab.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDirCab.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDirCab.Location = new System.Drawing.Point(70, 2);
			this.lblDirCab.Name = "lblDirCab";
			this.lblDirCab.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDirCab.Size = new System.Drawing.Size(50, 10);
			this.lblDirCab.TabIndex = 12;
			this.lblDirCab.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblDirRod
			// 
			this.lblDirRod.BackColor = System.Drawing.SystemColors.Window;
			this.lblDirRod.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDirRod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDirRod.Location = new System.Drawing.Point(70, 167);
			this.lblDirRod.Name = "lblDirRod";
			this.lblDirRod.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDirRod.Size = new System.Drawing.Size(50, 10);
			this.lblDirRod.TabIndex = 11;
			this.lblDirRod.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line4
			// 
			this.Line4.BackColor = System.Drawing.SystemColors.ControlText;
			this.Line4.Location = new System.Drawing.Point(125, 0);
			this.Line4.Name = "Line4";
			this.Line4.Size = new System.Drawing.Size(1, 182);
			this.Line4.TabIndex = 13;
			// 
			// Line3
			// 
			this.Line3.BackColor = System.Drawing.SystemColors.ControlText;
			this.Line3.Location = new System.Drawing.Point(10, -1);
			this.Line3.Name = "Line3";
			this.Line3.Size = new System.Drawing.Size(1, 182);
			this.Line3.TabIndex = 14;
			// 
			// Line2
			// 
			this.Line2.BackColor = System.Drawing.SystemColors.ControlText;
			this.Line2.Location = new System.Drawing.Point(0, 166);
			this.Line2.Name = "Line2";
			this.Line2.Size = new System.Drawing.Size(136, 1);
			this.Line2.TabIndex = 15;
			// 
			// Line1
			// 
			this.Line1.BackColor = System.Drawing.SystemColors.ControlText;
			this.Line1.Location = new System.Drawing.Point(0, 13);
			this.Line1.Name = "Line1";
			this.Line1.Size = new System.Drawing.Size(136, 1);
			this.Line1.TabIndex = 16;
			// 
			// lblEsqCab
			// 
			this.lblEsqCab.AutoSize = true;
			this.lblEsqCab.BackColor = System.Drawing.SystemColors.Window;
			this.lblEsqCab.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEsqCab.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEsqCab.Location = new System.Drawing.Point(13, 2);
			this.lblEsqCab.Name = "lblEsqCab";
			this.lblEsqCab.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEsqCab.Size = new System.Drawing.Size(0, 14);
			this.lblEsqCab.TabIndex = 1;
			// 
			// lblEsqRod
			// 
			this.lblEsqRod.AutoSize = true;
			this.lblEsqRod.BackColor = System.Drawing.SystemColors.Window;
			this.lblEsqRod.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEsqRod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEsqRod.Location = new System.Drawing.Point(13, 168);
			this.lblEsqRod.Name = "lblEsqRod";
			this.lblEsqRod.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEsqRod.Size = new System.Drawing.Size(0, 14);
			this.lblEsqRod.TabIndex = 2;
			// 
			// frmEditAtributos
			// 
			this.AcceptButton = this.cmdOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = global::Captura.Properties.Resources.fundo;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(440, 266);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.Frame2);
			this.Controls.Add(this.Frame1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.lstOpcoes);
			this.Controls.Add(this.Picture1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(4, 23);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditAtributos";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configuração de Impressão do Internet Explorer";
			this.Load += new System.EventHandler(this.frmEditAtributos_Load);
			this.Frame2.ResumeLayout(false);
			this.Frame1.ResumeLayout(false);
			this.Picture1.ResumeLayout(false);
			this.Picture1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public System.Windows.Forms.Button cmdOk;
		public System.Windows.Forms.Button cmdRemRodape;
		public System.Windows.Forms.Button cmdAdRodape;
		public System.Windows.Forms.GroupBox Frame2;
		public System.Windows.Forms.Button cmdAdCabecalho;
		public System.Windows.Forms.Button cmdRemCabecalho;
		public System.Windows.Forms.GroupBox Frame1;
		public System.Windows.Forms.Button cmdCancel;
		public System.Windows.Forms.ListBox lstOpcoes;
		/// <summary>
		/// The four slot labels are the dialog's working state. An empty Text marks a free slot,
		/// and the exact Text, such as "Título", "Página 1 de N" or today's date, is what
		/// cmdOk_Click saves.
		/// </summary>
		public System.Windows.Forms.Label lblDirCab;
		public System.Windows.Forms.Label lblDirRod;
		public System.Windows.Forms.Label Line4;
		public System.Windows.Forms.Label Line3;
		public System.Windows.Forms.Label Line2;
		public System.Windows.Forms.Label Line1;
		public System.Windows.Forms.Label lblEsqCab;
		public System.Windows.Forms.Label lblEsqRod;
		/// <summary>
		/// Preview panel: the top labels are the header slots and the bottom labels the footer
		/// slots. Line1 to Line4 only draw the page edges.
		/// </summary>
		public System.Windows.Forms.Panel Picture1;
		/// <summary>
		/// Runs GetFields on an empty lstOpcoes, since GetFields only appends items and never
		/// clears the list.
		/// </summary>
		private void frmEditAtributos_Load(System.Object sender, System.EventArgs e)
		{
			GetFields();
		}

		/// <summary>
		/// Fills the slots from saved settings and lists only the items not already placed. The
		/// button states follow from how many slots are filled.
		/// </summary>
		private void GetFields()
		{
            int i;
			// Every flag starts true, meaning free; each saved slot value below clears the flag of
			// the item it holds.
			for (i = 0; i <= 3; i++)
			{
				ListAtrib[i] = true;
			}
			// An empty string means a free slot. For example, a saved left header "Título" with
			// the other three empty sets lblEsqCab to "Título" and clears ListAtrib[1]. It leaves
			// both header buttons enabled, disables footer removal and lists "Data de Impressão",
			// "Numeração da Página" and "Branco".
			System.String cabecalhoDireita = CapturaApp.PegaConfiguracoes("Configuracao\\Cabecalho", "Direita");
            System.String cabecalhoEsquerda = CapturaApp.PegaConfiguracoes("Configuracao\\Cabecalho", "Esquerda");
            System.String rodapeDireita = CapturaApp.PegaConfiguracoes("Configuracao\\Rodape", "Direita");
            System.String rodapeEsquerda = CapturaApp.PegaConfiguracoes("Configuracao\\Rodape", "Esquerda");
			if (cabecalhoEsquerda != "")
			{
				switch (cabecalhoEsquerda)
				{
					case "Título":
						lblEsqCab.Text = "Título";
						ListAtrib[1] = false;
						break;
					case "Página 1 de N":
						lblEsqCab.Text = "Página 1 de N";
						ListAtrib[3] = false;
						break;
					// Any stored value other than "Título" or "Página 1 de N" counts as the print
					// date. The label is then shown with today's date, not the date that was
					// saved.
					default:
						// "/" in a custom .NET format is replaced by the current culture's date
						// separator, so the shown text depends on the regional settings.
						lblEsqCab.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
						ListAtrib[2] = false;
						break;
				}
			}
            // Same mapping for the right header slot. If both slots hold the same item, the same
            // flag is simply cleared twice.
            if (cabecalhoDireita != "")
            {
                switch (cabecalhoDireita)
                {
                    case "Título":
                        lblDirCab.Text = "Título";
                        ListAtrib[1] = false;
                        break;
                    case "Página 1 de N":
                        lblDirCab.Text = "Página 1 de N";
                        ListAtrib[3] = false;
                        break;
                    default:
                        lblDirCab.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
                        ListAtrib[2] = false;
                        break;
                }
            }
			// Both header slots empty leaves nothing to remove. Both filled leaves no free slot to
			// add into.
			if ((cabecalhoDireita == "" & cabecalhoEsquerda == ""))
			{
				cmdRemCabecalho.Enabled = false;
			}
			else if ((cabecalhoDireita != "" & cabecalhoEsquerda != ""))
			{
				// With exactly one header slot filled neither branch runs, so adding and removing
				// both stay enabled.
				cmdAdCabecalho.Enabled = false;
			}
            // ListAtrib is shared by header and footer, so an item placed in any of the four slots
            // is left out of the list.
            if (rodapeEsquerda != "")
            {
                switch (rodapeEsquerda)
                {
                    case "Título":
                        lblEsqRod.Text = "Título";
                        ListAtrib[1] = false;
                        break;
                    case "Página 1 de N":
                        lblEsqRod.Text = "Página 1 de N";
                        ListAtrib[3] = false;
                        break;
                    default:
                        lblEsqRod.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
                        ListAtrib[2] = false;
                        break;
                }
            }
            if (rodapeDireita != "")
            {
                switch (rodapeDireita)
                {
                    case "Título":
                        lblDirRod.Text = "Título";
                        ListAtrib[1] = false;
                        break;
                    case "Página 1 de N":
                        lblDirRod.Text = "Página 1 de N";
                        ListAtrib[3] = false;
                        break;
                    default:
                        lblDirRod.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
                        ListAtrib[2] = false;
                        break;
                }
            }
            // The footer buttons follow the same rule as the header ones, decided from the two
            // saved footer values.
            if ((rodapeDireita == "" & rodapeEsquerda == ""))
            {
                cmdRemRodape.Enabled = false;
            }
            else if ((rodapeDireita != "" & rodapeEsquerda != ""))
            {
                cmdAdRodape.Enabled = false;
            }
			// ListAtrib has indices 0..3 and only 1..3 are read: 1 Título, 2 Data de Impressão, 3
			// Numeração da Página. Index 0 is never read. Case 4 never reads the array, so
			// "Branco" is always listed, and listed last.
			for (i = 1; i <= 4; i++)
			{
				// Items are added in a fixed order. For a saved date in the right footer and
				// nothing else, ListAtrib[2] is false and the list becomes "Título", "Numeração da
				// Página", "Branco".
				switch (i)
				{
					case 1:
						if (ListAtrib[i]) lstOpcoes.Items.Add("Título");
						break;
					case 2:
						if (ListAtrib[i]) lstOpcoes.Items.Add("Data de Impressão");
						break;
					case 3:
						if (ListAtrib[i]) lstOpcoes.Items.Add("Numeração da Página");
						break;
					default:
						lstOpcoes.Items.Add("Branco");
						break;
				}
			}
		}
    #region cmdOk_Click()
    /// <summary>
    /// The label texts themselves are stored as the settings, so "Título", "Página 1 de N" and the
    /// date text must stay matchable by GetFields and SetPageConfig.
    /// </summary>
    private void cmdOk_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
                // A free slot saves an empty string, which both readers treat as free. A date slot
                // saves today's formatted date, but both readers map any text other than the two
                // fixed ones to the date, so the stored day itself is never used.
                CapturaApp.SetaConfiguracao("Configuracao\\Cabecalho", "Direita", lblDirCab.Text);
                CapturaApp.SetaConfiguracao("Configuracao\\Cabecalho", "Esquerda", lblEsqCab.Text);
                CapturaApp.SetaConfiguracao("Configuracao\\Rodape", "Direita", lblDirRod.Text);
                CapturaApp.SetaConfiguracao("Configuracao\\Rodape", "Esquerda", lblEsqRod.Text);

				// SetPageConfig catches its own exceptions, so the dialog closes even if the page
				// setup write fails. A failure in SetaConfiguracao skips Close and keeps the
				// dialog open.
				SetPageConfig();

				this.Close();

			}
			catch (System.Exception ex)
			{
                // Only the message is shown. Settings calls that ran before the failing one are
                // not undone here, and the dialog stays open.
                MessageBox.Show(ex.Message);
			}

		}
		#endregion
		/// <summary>
		/// Builds the header and footer strings from the saved slot settings and writes them to the
		/// browser's page setup for the current user.
		/// </summary>
		private void SetPageConfig()
		{
			try
			{
				// Both strings start empty, so a header or footer with no filled slot is written
				// as an empty value.
				System.String PageHeader = "";
				System.String PageFooter = "";

                // This reads back the settings cmdOk_Click has just written, so the four
                // SetaConfiguracao calls must run before this method.
                System.String cabecalhoDireita = CapturaApp.PegaConfiguracoes("Configuracao\\Cabecalho", "Direita").ToString();
                System.String cabecalhoEsquerda = CapturaApp.PegaConfiguracoes("Configuracao\\Cabecalho", "Esquerda").ToString();
                System.String rodapeDireita = CapturaApp.PegaConfiguracoes("Configuracao\\Rodape", "Direita").ToString();
                System.String rodapeEsquerda = CapturaApp.PegaConfiguracoes("Configuracao\\Rodape", "Esquerda").ToString();

                // The left item comes first and the right item follows after &b. For example, a
                // left "Página 1 de N" and a right date give "Página &p de &P&b&d". Any left text
                // other than the two fixed ones counts as the date.
                if (cabecalhoEsquerda != "")
				{
					switch (cabecalhoEsquerda)
					{
						case "Título":
							// In the browser's page setup codes &w prints the window title, &p the
							// page number, &P the page total and &d the date. Text after &b is
							// right-aligned. So a left "Título" and a right "Página 1 de N" give
							// "&w&bPágina &p de &P".
							PageHeader = "&w";
							break;
						case "Página 1 de N":
							PageHeader = "Página &p de &P";
							break;
						default:
							PageHeader = "&d";
							break;
					}

					// Only reached with a filled left slot, so the right code is appended after
					// the left one.
					if ((cabecalhoDireita != ""))
					{
						switch (cabecalhoDireita)
						{
							case "Título":
								PageHeader = PageHeader + "&b&w";
								break;
							case "Página 1 de N":
								PageHeader = PageHeader + "&bPágina &p de &P";
								break;
							default:
								PageHeader = PageHeader + "&b&d";
								break;
						}
					}
				}
				else if ((cabecalhoDireita != ""))
				{
					// With the left slot empty the value still starts with &b, so the right item
					// prints right-aligned and nothing prints on the left.
					switch (cabecalhoDireita)
					{
						case "Título":
							PageHeader = PageHeader + "&b&w";
							break;
						case "Página 1 de N":
							PageHeader = PageHeader + "&bPágina &p de &P";
							break;
						default:
							PageHeader = PageHeader + "&b&d";
							break;
					}
				}
				// The footer follows the header rules; a footer with only a right "Título" gives
				// "&b&w".
				if (rodapeEsquerda != "")
				{
					switch (rodapeEsquerda)
					{
						case "Título":
							PageFooter = "&w";
							break;
						case "Página 1 de N":
							PageFooter = "Página &p de &P";
							break;
						default:
							PageFooter = "&d";
							break;
					}

					if ((rodapeDireita != ""))
					{
						switch (rodapeDireita)
						{
							case "Título":
								PageFooter = PageFooter + "&b&w";
								break;
							case "Página 1 de N":
								PageFooter = PageFooter + "&bPágina &p de &P";
								break;
							default:
								PageFooter = PageFooter + "&b&d";
								break;
						}
					}
				}
				else if ((rodapeDireita != ""))
				{
					switch (rodapeDireita)
					{
						case "Título":
							PageFooter = PageFooter + "&b&w";
							break;
						case "Página 1 de N":
							PageFooter = PageFooter + "&bPágina &p de &P";
							break;
						default:
							PageFooter = PageFooter + "&b&d";
							break;
					}
				}

                // The key is opened writable. If it does not exist OpenSubKey returns null,
                // SetValue throws, and the catch below reports it.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\PageSetup", true);
                // Both values are written as strings under the names "header" and "footer",
                // replacing what was stored there.
                regKey.SetValue("header", PageHeader);
                regKey.SetValue("footer", PageFooter);

                regKey.Close();

			}
			catch (System.Exception ex)
			{
                // TargetSite adds the method that threw. The exception stops here, so cmdOk_Click
                // still closes the dialog.
                MessageBox.Show(ex.TargetSite + " : " + ex.Message);
			}
		}
        #region cmdRemCabecalho_Click()
        /// <summary>
        /// Returns the left header item to the list and shifts the right item into the left slot.
        /// </summary>
        private void cmdRemCabecalho_Click(System.Object sender, System.EventArgs e)
		{
			// Must only run with at least one header slot filled. GetFields and the removal branch
			// below disable the button once both slots are empty.
			try
			{
				// Holds a string copy of lstOpcoes so the list can be cleared and rebuilt with the
				// returned item in its place.
				System.Collections.ArrayList NewArray = new System.Collections.ArrayList();
				int i;
				// Becomes true only when the returned item is appended on the last pass, where i
				// equals NewArray.Count, so every earlier pass copies NewArray[i] in order.
				bool RetOk = false;
				// If only the right slot is filled, the first click shifts it into the left slot
				// and nothing goes back to the list. A later click returns it.
				if ((lblEsqCab.Text == "" & lblDirCab.Text != ""))
				{
					lblEsqCab.Text = lblDirCab.Text;
					lblDirCab.Text = "";
				}
                else
                {
                    // Copies the items before Clear, keeping their order.
                    NewArray = new System.Collections.ArrayList(lstOpcoes.Items.Count);

                    for (i = 0; i < lstOpcoes.Items.Count; i++)
                    {
                        NewArray.Add(lstOpcoes.Items[i].ToString());
                    }

                    lstOpcoes.Items.Clear();

                    // Título goes back to the front of the list, e.g. ["Data de Impressão",
                    // "Branco"] becomes ["Título", "Data de Impressão", "Branco"].
                    if (lblEsqCab.Text == "Título")
                    {
                        // The loop runs NewArray.Count + 1 times: pass 0 adds Título and pass i
                        // adds old item i - 1.
                        for (i = 0; i <= NewArray.Count; i++)
                        {
                            if (i == 0)
                            {
                                lstOpcoes.Items.Add("Título");
                            }
                            else
                            {
                                lstOpcoes.Items.Add((string)NewArray[i - 1]);
                            }
                        }
                    }
                    else if (lblEsqCab.Text == System.DateTime.Today.ToString("dd/MM/yyyy"))
                    {
                        // The date is appended after all existing items, so ["Branco"] becomes
                        // ["Branco", "Data de Impressão"].
                        for (i = 0; i <= NewArray.Count; i++)
                        {
                            if (!RetOk)
                            {
                                if (i < NewArray.Count)
                                {
                                    lstOpcoes.Items.Add((string)NewArray[i]);
                                }
                                else
                                {
                                    lstOpcoes.Items.Add("Data de Impressão");
                                    RetOk = true;
                                }
                            }
                            else
                            {
                                lstOpcoes.Items.Add((string)NewArray[i - 1]);
                            }
                        }
                    }
                    else
                    {
                        // Any text that is neither "Título" nor today's date string goes back to
                        // the list as "Numeração da Página", appended after the old items.
                        for (i = 0; i <= NewArray.Count; i++)
                        {
                            if (!RetOk)
                            {
                                if (i < NewArray.Count)
                                {
                                    lstOpcoes.Items.Add((string)NewArray[i]);
                                }
                                else
                                {
                                    lstOpcoes.Items.Add("Numeração da Página");
                                    RetOk = true;
                                }
                            }
                            else
                            {
                                lstOpcoes.Items.Add((string)NewArray[i - 1]);
                            }
                        }
                    }

                    // With only the left slot filled, removing it empties the header. Otherwise
                    // the right item moves into the left slot.
                    if (lblEsqCab.Text != "" && lblDirCab.Text == "")
                    {
                        cmdRemCabecalho.Enabled = false;
                        lblEsqCab.Text = "";
                    }
                    else
                    {
                        // For example, with left "Título", right date and list ["Numeração da
                        // Página", "Branco"], the click gives the list ["Título", "Numeração da
                        // Página", "Branco"], the date in the left slot, the right slot empty and
                        // adding enabled again.
                        cmdAdCabecalho.Enabled = true;
                        lblEsqCab.Text = lblDirCab.Text;
                        lblDirCab.Text = "";
                    }
                }
			}
			catch (System.Exception ex)
			{
                MessageBox.Show(ex.TargetSite + " : " + ex.Message);
			}
		}
        #endregion
        #region cmdAdCabecalho_Click()
        /// <summary>
        /// Places the selected list item in the header. It goes into the left slot whenever a slot
        /// is free there.
        /// </summary>
        private void cmdAdCabecalho_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				// With no selection the click does nothing, and both buttons keep their state.
				if ((lstOpcoes.SelectedIndex == -1))
				{
					return;
				}

				// "Branco" is never taken out of the list. It only pushes a lone left item into
				// the right slot and leaves the left slot blank. In every other slot state it does
				// nothing.
				if ((((string)lstOpcoes.SelectedItem == "Branco")))
				{
					if ((lblEsqCab.Text == "" && lblDirCab.Text == "") || (lblEsqCab.Text == "" && lblDirCab.Text != "") || (lblEsqCab.Text != "" && lblDirCab.Text != ""))
					{
						return;
					}
					// For example, a lone left "Título" becomes a lone right "Título", which
					// SetPageConfig later writes as "&b&w". The list is unchanged.
					lblDirCab.Text = lblEsqCab.Text;
					lblEsqCab.Text = "";
				}
				else
				{

					// The current left item moves right and the new item takes the left slot. Both
					// slots are then full, so adding is disabled.
					if (((lblEsqCab.Text != "" && lblDirCab.Text == "")))
					{
						// For example, left "Título", right empty and "Data de Impressão" selected
						// give right "Título" and left today's date.
						lblDirCab.Text = lblEsqCab.Text;
						// List text and label text differ. "Data de Impressão" becomes today's
						// date, and any other selected item except "Título" becomes "Página 1 de
						// N".
						if (((string)lstOpcoes.SelectedItem == "Título"))
						{
							lblEsqCab.Text = lstOpcoes.SelectedItem.ToString();
						}
						else if (((string)lstOpcoes.SelectedItem == "Data de Impressão"))
						{
							lblEsqCab.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
						}
						else
						{
							lblEsqCab.Text = "Página 1 de N";
						}
						cmdAdCabecalho.Enabled = false;
					}
					else if (((lblEsqCab.Text == "" && lblDirCab.Text == "")))
					{
						// With both slots empty, the item takes the left slot and adding stays
						// enabled, since the right slot is still free.
						if (((string)lstOpcoes.SelectedItem == "Título"))
						{
							lblEsqCab.Text = lstOpcoes.SelectedItem.ToString();
						}
						else if (((string)lstOpcoes.SelectedItem == "Data de Impressão"))
						{
							lblEsqCab.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
						}
						else
						{
							lblEsqCab.Text = "Página 1 de N";
						}
					}
					else
					{
						// Reached when the left slot is empty and the right one filled. The button
						// is disabled whenever both are full, so the left slot is free here and
						// filling it completes the header.
						if (((string)lstOpcoes.SelectedItem == "Título"))
						{
							lblEsqCab.Text = lstOpcoes.SelectedItem.ToString();
						}
						else if (((string)lstOpcoes.SelectedItem == "Data de Impressão"))
						{
							lblEsqCab.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
						}
						else
						{
							lblEsqCab.Text = "Página 1 de N";
						}
						cmdAdCabecalho.Enabled = false;
					}

					// SelectedIndex still refers to the chosen item, because the list has not
					// changed since the checks above.
					lstOpcoes.Items.RemoveAt(lstOpcoes.SelectedIndex);

				}

				// Libera controles de retirada
				cmdRemCabecalho.Enabled = true;
			}
			catch (System.Exception ex)
			{
                MessageBox.Show(ex.TargetSite + " : " + ex.Message);
			}
		}
		#endregion
		#region cmdAdRodape_Click()
		/// <summary>
		/// Mirrors cmdAdCabecalho on the footer labels. The new item always takes the left slot, a
		/// lone left item moves right, and cmdAdRodape is disabled once both footer slots are
		/// filled.
		/// </summary>
		private void cmdAdRodape_Click(System.Object sender, System.EventArgs e)
		{
			try
			{

				if ((lstOpcoes.SelectedIndex == -1))
				{
					return;
				}

				// Same rules as the header: "Branco" only shifts a lone left item to the right
				// slot.
				if ((((string)lstOpcoes.SelectedItem == "Branco")))
				{
					if ((lblEsqRod.Text == "" && lblDirRod.Text == "") || (lblEsqRod.Text == "" && lblDirRod.Text != "") || (lblEsqRod.Text != "" && lblDirRod.Text != ""))
					{
						return;
					}
					lblDirRod.Text = lblEsqRod.Text;
					lblEsqRod.Text = "";
				}
				else
				{

					// For example, left "Página 1 de N", right empty and "Título" selected give
					// right "Página 1 de N" and left "Título".
					if (((lblEsqRod.Text != "" && lblDirRod.Text == "")))
					{
						lblDirRod.Text = lblEsqRod.Text;
						if (((string)lstOpcoes.SelectedItem == "Título"))
						{
							lblEsqRod.Text = lstOpcoes.SelectedItem.ToString();
						}
						else if (((string)lstOpcoes.SelectedItem == "Data de Impressão"))
						{
							lblEsqRod.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
						}
						else
						{
							lblEsqRod.Text = "Página 1 de N";
						}
						cmdAdRodape.Enabled = false;
					}
					else if (((lblEsqRod.Text == "" && lblDirRod.Text == "")))
					{
						// With both footer slots empty, the item takes the left slot and adding
						// stays enabled.
						if (((string)lstOpcoes.SelectedItem == "Título"))
						{
							lblEsqRod.Text = lstOpcoes.SelectedItem.ToString();
						}
						else if (((string)lstOpcoes.SelectedItem == "Data de Impressão"))
						{
							lblEsqRod.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
						}
						else
						{
							lblEsqRod.Text = "Página 1 de N";
						}
					}
					else
					{
						// Here the left footer slot is empty and the right one filled; filling the
						// left slot completes the footer.
						if (((string)lstOpcoes.SelectedItem == "Título"))
						{
							lblEsqRod.Text = lstOpcoes.SelectedItem.ToString();
						}
						else if (((string)lstOpcoes.SelectedItem == "Data de Impressão"))
						{
							lblEsqRod.Text = System.DateTime.Today.ToString("dd/MM/yyyy");
						}
						else
						{
							lblEsqRod.Text = "Página 1 de N";
						}
						cmdAdRodape.Enabled = false;
					}

					// Removing the chosen item keeps it from being placed twice. "Branco" never
					// reaches this line, so it stays listed.
					lstOpcoes.Items.RemoveAt(lstOpcoes.SelectedIndex);

				}

				// Libera controles de retirada
				cmdRemRodape.Enabled = true;
			}
			catch (System.Exception ex)
			{
                MessageBox.Show(ex.TargetSite + " : " + ex.Message);
			}
		}
		#endregion
		#region cmdRemRodape_Click()
		/// <summary>
		/// Mirrors cmdRemCabecalho on the footer labels. It expects at least one footer slot
		/// filled, which the button states set in GetFields and below ensure.
		/// </summary>
		private void cmdRemRodape_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				System.Collections.ArrayList NewArray = new System.Collections.ArrayList();
				int i;
				bool RetOk = false;
				// Same order as the header removal: a lone right item shifts left first, and is
				// returned to the list on a later click.
				if ((lblEsqRod.Text == "" & lblDirRod.Text != ""))
				{
					lblEsqRod.Text = lblDirRod.Text;
					lblDirRod.Text = "";
				}
                else
                {
                    // Copies the items before Clear, keeping their order, so the returned item can
                    // be inserted among them.
                    NewArray = new System.Collections.ArrayList(lstOpcoes.Items.Count);

                    for (i = 0; i < lstOpcoes.Items.Count; i++)
                    {
                        NewArray.Add(lstOpcoes.Items[i].ToString());
                    }

                    lstOpcoes.Items.Clear();

                    // Título returns to the front. The date and page numbering are appended at the
                    // end.
                    if (lblEsqRod.Text == "Título")
                    {
                        // Runs NewArray.Count + 1 times: pass 0 adds Título and pass i adds old
                        // item i - 1.
                        for (i = 0; i <= NewArray.Count; i++)
                        {
                            if (i == 0)
                            {
                                lstOpcoes.Items.Add("Título");
                            }
                            else
                            {
                                lstOpcoes.Items.Add((string)NewArray[i - 1]);
                            }
                        }
                    }
                    else if (lblEsqRod.Text == System.DateTime.Today.ToString("dd/MM/yyyy"))
                    {
                        for (i = 0; i <= NewArray.Count; i++)
                        {
                            if (!RetOk)
                            {
                                if (i < NewArray.Count)
                                {
                                    lstOpcoes.Items.Add((string)NewArray[i]);
                                }
                                else
                                {
                                    // Placed after every old item, so returning the date never
                                    // reorders the rest of the list.
                                    lstOpcoes.Items.Add("Data de Impressão");
                                    RetOk = true;
                                }
                            }
                            else
                            {
                                lstOpcoes.Items.Add((string)NewArray[i - 1]);
                            }
                        }
                    }
                    else
                    {
                        // Any text that is neither "Título" nor today's date string goes back to
                        // the list as "Numeração da Página".
                        for (i = 0; i <= NewArray.Count; i++)
                        {
                            if (!RetOk)
                            {
                                if (i < NewArray.Count)
                                {
                                    lstOpcoes.Items.Add((string)NewArray[i]);
                                }
                                else
                                {
                                    lstOpcoes.Items.Add("Numeração da Página");
                                    RetOk = true;
                                }
                            }
                            else
                            {
                                lstOpcoes.Items.Add((string)NewArray[i - 1]);
                            }
                        }
                    }

                    // With only the left footer slot filled, removing it empties the footer.
                    // Otherwise the right item moves left and adding is enabled again.
                    if ((lblEsqRod.Text != "" & lblDirRod.Text == ""))
                    {
                        // For example, a lone left "Página 1 de N" with list ["Título", "Branco"]
                        // gives the list ["Título", "Branco", "Numeração da Página"], an empty
                        // footer and removal disabled.
                        cmdRemRodape.Enabled = false;
                        lblEsqRod.Text = "";
                    }
                    else
                    {
                        cmdAdRodape.Enabled = true;
                        lblEsqRod.Text = lblDirRod.Text;
                        lblDirRod.Text = "";
                    }
                }
			}
			catch (System.Exception ex)
			{
                MessageBox.Show(ex.TargetSite + " : " + ex.Message);
			}
		}
		#endregion
	}
}
