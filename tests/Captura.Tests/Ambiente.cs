using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Captura.Tests
{
    /// <summary>Instalação nova numa pasta temporária: registro, pastas e SLCaptura.mdb vazio.</summary>
    public class Ambiente : IDisposable
    {
        /// <summary>
        /// Ends with "/", so callers append relative paths directly, e.g. Pasta + "RP/LAB01/2.pdf".
        /// </summary>
        public readonly string Pasta;
        /// <summary>
        /// Set only by IniciaServico; Dispose kills the process if it is still running.
        /// </summary>
        private Process _servico;

        /// <summary>A thread de janelas dos testes é a primeira a usar o Windows Forms: no Mono, os timers dela param quando outra thread criou controles antes.</summary>
        static Ambiente()
        {
            // An empty action is enough here: it makes Executa create the thread and run one
            // message loop on it.
            Tela.Executa(() => { });
        }

        public Ambiente()
        {
            // Turns off the Windows Forms check that throws InvalidOperationException when a
            // control is used from a thread other than the one that created it.
            Control.CheckForIllegalCrossThreadCalls = false;
            Pasta = Path.Combine(Path.GetTempPath(), "captura-teste-" + Guid.NewGuid().ToString("N")) + "/";
            foreach (string sub in new[] { "imagens/logos", "imagens/rodape", "imagens/fundos", "RP" })
                Directory.CreateDirectory(Pasta + sub);
            // Every Ambiente writes to these same keys and overwrites the previous test's values.
            // This is why the assembly disables test parallelization.
            RegistryKey app = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SeldeTia\Captura SeldeTia");
            app.SetValue("Versao", "2.00");
            app.SetValue("VerificaBase", "S");
            RegistryKey conf = app.CreateSubKey("Configuracao");
            conf.SetValue("Tipo Instalacao", "C");
            conf.SetValue("Tipo DB", "ACCESS");
            conf.SetValue("Caminho DB", Pasta);
            conf.SetValue("Caminho App", Pasta);
            conf.SetValue("Caminho Imagens", Pasta);
            conf.SetValue("Conexao", "Driver={SQLite3};Database={0};NoCreat=1");
            conf.SetValue("URL WebService", "");
            foreach (string parte in new[] { "Cabecalho", "Rodape" })
            {
                conf.CreateSubKey(parte).SetValue("Direita", "");
                conf.CreateSubKey(parte).SetValue("Esquerda", "");
            }
            // A Restaurar subkey left by an earlier test is removed, so each test starts without
            // one.
            if (app.OpenSubKey("Restaurar") != null)
                app.DeleteSubKeyTree("Restaurar");
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer").SetValue("Version", "11.0");
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\PageSetup");
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SLCaptura.sql"));
            // The script is split naively on ';', so it must not contain ';' except as a statement
            // separator. Blank pieces, such as the text after the last ';', are skipped.
            foreach (string comando in schema.Split(';').Where(c => c.Trim() != ""))
                Sql(comando);
        }

        /// <summary>
        /// Opens a new connection on every call. ODBC parameters are positional, so the values bind
        /// to the '?' markers in the order they are given.
        /// </summary>
        public void Sql(string sql, params object[] valores)
        {
            using (OdbcConnection c = new OdbcConnection("Driver={SQLite3};Database=" + Pasta + "SLCaptura.mdb"))
            {
                c.Open();
                OdbcCommand cmd = new OdbcCommand(sql, c);
                foreach (object v in valores)
                    cmd.Parameters.AddWithValue("?", v);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row, or null when there are no rows.
        /// For example, a COUNT(*) of 2 comes back as "2".
        /// </summary>
        public string Valor(string sql)
        {
            using (OdbcConnection c = new OdbcConnection("Driver={SQLite3};Database=" + Pasta + "SLCaptura.mdb"))
            {
                c.Open();
                object v = new OdbcCommand(sql, c).ExecuteScalar();
                return v == null ? null : v.ToString();
            }
        }

        /// <summary>
        /// Inserts through the application's own UsuarioDAO rather than raw SQL. The defaults give
        /// a user with manual printing, the logo on, "E" for the logo position and "D" for the
        /// title position.
        /// </summary>
        public void Usuario(string login, string senha, string impressao = "N", string logotipo = "S", string posLogo = "E", string posTitulo = "D", int pastaEntrada = 0)
        {
            new Captura.Core.DAO.UsuarioDAO().Inserir(new Captura.Core.Dominio.Usuario
            {
                Login = login, Senha = senha, ImpressaoAutomatica = impressao, Logotipo = logotipo,
                Posicao_logo = posLogo, Posicao_titulo = posTitulo, Pasta_entrada = pastaEntrada
            });
        }

        /// <summary>
        /// The title is always "Laudo " plus the document number, which the tests match as
        /// "&lt;b&gt;Laudo 1&lt;/b&gt;". The inclusion time is fixed, and a document starts as
        /// situation "N" and shows header and footer unless told otherwise.
        /// </summary>
        public void Documento(string login, string cliente, string documento, string servico, string conteudo, int pasta = 0, string situacao = "N", string mostra = "S")
        {
            new Captura.Core.DAO.DocsDAO().Inserir(new Captura.Core.Dominio.Docs
            {
                Login = login, Cliente = cliente, Documento = documento, Pasta = pasta, Servico = servico,
                Titulo = "Laudo " + documento, Data_inclusao = new DateTime(2026, 12, 14, 8, 30, 0), Conteudo = conteudo,
                Formatacao = "T", MostraCabRodape = mostra, Situacao = situacao
            });
        }

        /// <summary>Imagem GIF de cor lisa, como os logotipos e rodapés dos laboratórios.</summary>
        public string Gif(string relativo, int largura = 60)
        {
            using (Bitmap b = new Bitmap(largura, 20))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(Color.SteelBlue);
                b.Save(Pasta + relativo, ImageFormat.Gif);
            }
            return Pasta + relativo;
        }

        /// <summary>PDF de uma página em branco, feito com o PDFsharp.</summary>
        public static void Pdf(string arquivo, int paginas = 1)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            using (PdfSharp.Pdf.PdfDocument d = new PdfSharp.Pdf.PdfDocument())
            {
                for (int i = 0; i < paginas; i++)
                    d.AddPage();
                d.Save(arquivo);
            }
        }

        /// <summary>Inicia o stand-in do serviço do laboratório numa porta livre de 127.0.0.1 sobre a pasta de dados.</summary>
        public void IniciaServico(string dados)
        {
            // Port 0 makes the OS choose a free port. The listener is then stopped to release that
            // port just before the service binds it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            _servico = Process.Start(new ProcessStartInfo("mono", "EnvioFrontEnd.exe " + porta + " \"" + dados + "\"")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true
            });
            // Blocks until the process writes its first line of output, so the service is up
            // before the registry points the application at it.
            _servico.StandardOutput.ReadLine();
            Registry.LocalMachine.CreateSubKey(Captura.Core.Configuracoes.CHAVE).SetValue("URL WebService", "http://127.0.0.1:" + porta + "/enviofrontend.asmx");
        }

        public string Log(string nome)
        {
            return File.Exists(Pasta + nome) ? File.ReadAllText(Pasta + nome) : "";
        }

        /// <summary>
        /// Only the service process is cleaned up here. The temp folder and the registry values are
        /// left in place.
        /// </summary>
        public void Dispose()
        {
            if (_servico != null && !_servico.HasExited)
                _servico.Kill();
        }
    }

    /// <summary>Responde às janelas modais (MessageBox e diálogos) que o código abre durante um teste.</summary>
    public class Dialogos : IDisposable
    {
        public readonly List<string> Mensagens = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks only on the thread that created it while that thread pumps
        /// messages, so a Dialogos must be built on the window thread that shows the dialogs.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Stops a form from being handled again on later ticks while it is still open.
        /// </summary>
        private readonly HashSet<Form> _vistos = new HashSet<Form>();

        /// <summary>acao recebe cada janela modal nova; para uma MessageBox, o texto já está em Mensagens.</summary>
        public Dialogos(Action<Form> acao)
        {
            _timer.Interval = 100;
            _timer.Tick += delegate
            {
                // Takes a snapshot, because the callback may close forms and change
                // Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Modal || !f.Visible || _vistos.Contains(f))
                        continue;
                    _vistos.Add(f);
                    // Reads a non-public field named msgbox_text. Forms that lack it add nothing
                    // to Mensagens but are still passed to acao.
                    System.Reflection.FieldInfo texto = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    if (texto != null)
                        Mensagens.Add((string)texto.GetValue(f));
                    Form alvo = f;
                    // Posted rather than called, so acao runs on the form's thread after the tick
                    // handler returns, inside the dialog's modal loop.
                    alvo.BeginInvoke(new Action(() => acao(alvo)));
                }
            };
            _timer.Start();
        }

        /// <summary>
        /// Tells a message box apart from other dialogs by the runtime type name alone.
        /// </summary>
        public static bool EhMensagem(Form f)
        {
            return f.GetType().Name == "MessageBoxForm";
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}

namespace Captura.Tests
{
    public static class Tela
    {
        /// <summary>
        /// Queue of work for the single window thread, run strictly in the order added.
        /// </summary>
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> _fila = new System.Collections.Concurrent.BlockingCollection<Action>();
        private static System.Threading.Thread _ui;

        /// <summary>
        /// Executa o código de janelas numa só thread STA, como a do Main dos programas (o Mono liga o
        /// WindowsFormsSynchronizationContext à primeira thread de janelas), e repassa a falha.
        /// </summary>
        public static void Executa(Action acao)
        {
            // Created on the first call. As a background thread it never ends on its own and does
            // not keep the process alive.
            if (_ui == null)
            {
                _ui = new System.Threading.Thread(() => { foreach (Action a in _fila.GetConsumingEnumerable()) a(); });
                _ui.IsBackground = true;
                // STA is needed by COM-based controls such as WebBrowser.
                _ui.SetApartmentState(System.Threading.ApartmentState.STA);
                _ui.Start();
            }
            Exception falha = null;
            System.Threading.ManualResetEvent fim = new System.Threading.ManualResetEvent(false);
            _fila.Add(() =>
            {
                // Set again for every action, so continuations and posted callbacks come back to
                // this thread.
                System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                try { acao(); }
                catch (Exception ex) { falha = ex; }
                // consome o pedido de saída que um Application.Exit do código deixou para o próximo laço
                ApplicationContext contexto = new ApplicationContext();
                // If no pending exit request ends Application.Run first, this timer ends it after
                // about 10 ms, so every action leaves the thread with no message loop running.
                System.Windows.Forms.Timer fimDoLaco = new System.Windows.Forms.Timer { Interval = 10 };
                fimDoLaco.Tick += delegate { fimDoLaco.Stop(); contexto.ExitThread(); };
                fimDoLaco.Start();
                Application.Run(contexto);
                fimDoLaco.Dispose();
                fim.Set();
            });
            // Waits at most 120000 ms, which is two minutes. On timeout the window thread may
            // still be busy, and later calls queue behind it.
            if (!fim.WaitOne(120000))
                throw new TimeoutException("a janela não terminou");
            // The failure is rethrown on the caller's thread, and the original exception is kept
            // as InnerException.
            if (falha != null)
                throw new Exception(falha.Message, falha);
        }

        /// <summary>Processa as mensagens da janela até a condição valer (no máximo um minuto).</summary>
        public static void Espera(Func<bool> condicao)
        {
            // Pumps messages on the calling thread and returns silently when the minute runs out,
            // so callers must check the condition themselves afterwards.
            DateTime limite = DateTime.Now.AddMinutes(1);
            while (!condicao() && DateTime.Now < limite)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
