/*
 * Small topmost status window that does the whole automatic run in the background and then closes.
 * On load it checks that users exist, moves itself to the bottom-right of the work area and starts
 * Execute on a new thread. Execute first fetches each user's reports from midnight to now,
 * updating the label and progress bar. It then prints the pending documents of users with
 * automatic printing through AcaoDocAutomatico, which shares webBrowser1. Each page loaded in
 * webBrowser1 is printed from its DocumentCompleted handler.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;
using System.Globalization;

namespace AutoCaptura
{
    public class frmAutoCaptura : Form
    {
        public const string CD_SISTEMA = "captura"; 
        public const int ID_SISTEMA = 5;
        /// <summary>
        /// Sent to BuscarLaudos together with CD_SISTEMA and ID_SISTEMA.
        /// </summary>
        string versao = "2.00";
        public Thread thread;
        public System.Windows.Forms.ProgressBar prgBar;
        public System.Windows.Forms.Label lblEnviando;

        CommandHandler _cmd = new CommandHandler();
        CultureInfo _ci = new CultureInfo("pt-BR");

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.WebBrowser webBrowser1;

        public frmAutoCaptura()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
             new System.ComponentModel.ComponentResourceManager(typeof(frmAutoCaptura));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.lblEnviando = new System.Windows.Forms.Label();
            this.prgBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(1008, 729);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(1008, 729);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // lblEnviando
            // 
            this.lblEnviando.BackColor = System.Drawing.Color.Transparent;
            this.lblEnviando.Location = new System.Drawing.Point(0, 0);
            this.lblEnviando.Name = "lblEnviando";
            this.lblEnviando.Size = new System.Drawing.Size(240, 16);
            this.lblEnviando.TabIndex = 2;
            this.lblEnviando.Text = "Iniciando Recebimento...";
            // 
            // prgBar
            // 
            this.prgBar.Location = new System.Drawing.Point(16, 18);
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(208, 8);
            this.prgBar.TabIndex = 3;
            // 
            // frmAutoCaptura
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundImage = global::AutoCaptura.Properties.Resources.fundo;
            this.ClientSize = new System.Drawing.Size(238, 35);
            this.Controls.Add(this.prgBar);
            this.Controls.Add(this.lblEnviando);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmAutoCaptura";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmAutoCaptura_Load);
            this.Closed += new System.EventHandler(this.frmAutoCaptura_Closed);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Exits the message loop and closes the form; the worker thread is not stopped here, only
        /// dereferenced.
        /// </summary>
        protected void Shutdown()
        {
            thread = null;
            Application.Exit();
            Close();
        }

        private void frmAutoCaptura_Load(object sender, EventArgs e)
        {
            try
            {
                //Obtém a lista de Usuarios que necessitam rodar o processo
                ObterListaDeUsuarios usuOut = new ObterListaDeUsuarios("");
                _cmd.Run(usuOut);
                // With no users, the run ends before the window is shown or the thread starts.
                if (usuOut.ListaObtida.Count == 0)
                {
                    MessageBox.Show("Não existe nenhum Usuario cadastrado!", "AutoCaptura - Recebimento Automático");
                    Shutdown();
                    return;
                }

                AjustaJanela();
                Activate();
                // Both fetch and print run off the UI thread; the UI controls handed to them are
                // accessed from it.
                thread = new System.Threading.Thread(Execute);
                thread.Start();
                // Set after Start; a background thread does not keep the process alive once the
                // form closes.
                thread.IsBackground = true;
            }
            catch (Exception ex)
            {
                thread = null;
                MessageBox.Show(ex.Message, "Erro");
                
            }


        }

        /// <summary>
        /// Fires for each page AcaoDocAutomatico navigates to, so every loaded HTML document is
        /// printed.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            webBrowser1.Print();
        }

        void frmAutoCaptura_Closed(object sender, EventArgs e)
        {
            thread= null;            
        }

        void Execute()
        {
            CommandHandler _cmd = new CommandHandler();           
            //Data inicial de obtenção dos laudos
            DateTime datahoraini;
            // Truncates now to 00:00 today; for example, a run at 14:35 fetches reports from 00:00
            // to 14:35 of the same day.
            datahoraini = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd 00:00"));
            ObterListaDeUsuarios usuOut = new ObterListaDeUsuarios("");
            // The users are fetched again here, not reused from the check in the load handler.
            _cmd.Run(usuOut);

            foreach (Usuario usuario in usuOut.ListaObtida)
            {
                bool _localtestedenovo = false;
                string login = usuario.Login;
                string senha = usuario.Senha;
                string dtinc = datahoraini.ToString("yyyy-MM-dd HH:mm", _ci);
                string dtfim = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                BuscarLaudos buscalaudos = new BuscarLaudos(_localtestedenovo, login, senha, dtinc, dtfim, CD_SISTEMA, versao, ID_SISTEMA);
                buscalaudos.LabelStatus = lblEnviando;
                buscalaudos.ProgressStatus = prgBar;
                _cmd.Run(buscalaudos);
            }

            //Inicia processo de impressão automatica.
            foreach (Usuario usuario in usuOut.ListaObtida)
            {
                // Runs only after every user's fetch has finished, so newly received documents can
                // be printed in the same run.
                if(usuario.ImpressaoAutomatica== "S")
                {
            //obtém a Lista de documentos que precisam ser impressos automaticamente.
                    DocsDAO daodocs = new DocsDAO();
                    AcaoDocAutomatico _docprint = new AcaoDocAutomatico();
                    _docprint.UsuarioAtivo = usuario;
                    _docprint.ListaDocumento = daodocs.ObterListaDeDocsNaoImpressos(usuario.Login);
                    _docprint.Webbrowser = webBrowser1;
                    _docprint.CriaDocumento();
                }
            }
            // Called from the worker thread when all users are done, which raises
            // frmAutoCaptura_Closed.
            Close();



        }

        /// <summary>
        /// Anchors the window's bottom-right corner to the bottom-right of the screen's work area,
        /// above the taskbar.
        /// </summary>
        private void AjustaJanela()
        {
            System.Drawing.Rectangle rect = System.Windows.Forms.SystemInformation.WorkingArea;
            int x = rect.Left + rect.Width - this.Width;
            int y = rect.Top + rect.Height - this.Height;
            Location = new System.Drawing.Point(x, y);
        }       

    }


}
