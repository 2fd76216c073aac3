/*
 * Edits the daily run time stored under section "Configuracao", key "Horario Execucao": Load shows
 * the saved value, and OK writes the picker's time back and closes.
 */
using System;
using System.Windows.Forms;

namespace Captura
{
	/// <summary>Horário diário em que o AutoCaptura roda, guardado na configuração "Horario Execucao".</summary>
	public class frmHorarioExecucao : Form
	{
		public System.Windows.Forms.Label lblHorario;
		public System.Windows.Forms.DateTimePicker dtpHorario;
		public System.Windows.Forms.Button cmdOk;
		public System.Windows.Forms.Button cmdCancel;

		public frmHorarioExecucao()
		{
			InitializeComponent();
		}

		#region InitializeComponent()
		private void InitializeComponent()
		{
			this.lblHorario = new System.Windows.Forms.Label();
			this.dtpHorario = new System.Windows.Forms.DateTimePicker();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblHorario
			// 
			this.lblHorario.Location = new System.Drawing.Point(12, 15);
			this.lblHorario.Size = new System.Drawing.Size(120, 16);
			this.lblHorario.Text = "Executar todo dia às:";
			// 
			// dtpHorario
			// 
			this.dtpHorario.CustomFormat = "HH:mm";
			this.dtpHorario.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpHorario.Location = new System.Drawing.Point(135, 12);
			this.dtpHorario.Name = "dtpHorario";
			this.dtpHorario.ShowUpDown = true;
			this.dtpHorario.Size = new System.Drawing.Size(70, 20);
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(43, 50);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(78, 25);
			this.cmdOk.Text = "OK";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(127, 50);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(78, 25);
			this.cmdCancel.Text = "Cancelar";
			// 
			// frmHorarioExecucao
			// 
			this.AcceptButton = this.cmdOk;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(220, 90);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblHorario, this.dtpHorario, this.cmdOk, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmHorarioExecucao";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Horário de Execução";
			this.Load += new System.EventHandler(this.frmHorarioExecucao_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmHorarioExecucao_Load(object sender, EventArgs e)
		{
			DateTime horario;
			// An unparsable value leaves the picker at its default; a parsed time is placed on
			// today's date, so "07:30" becomes today at 07:30.
			if (DateTime.TryParse(CapturaApp.PegaConfiguracoes("Configuracao", "Horario Execucao"), out horario))
				dtpHorario.Value = DateTime.Today.Add(horario.TimeOfDay);
		}

		private void cmdOk_Click(object sender, EventArgs e)
		{
			CapturaApp.SetaConfiguracao("Configuracao", "Horario Execucao", dtpHorario.Value.ToString("HH:mm"));
			this.DialogResult = DialogResult.OK;
		}
	}
}
