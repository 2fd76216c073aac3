/*
 * Starts the desktop application and holds the static state and actions that its menus call. Main
 * reads the paths from Configuracoes and shows a splash screen. It then prepares an Access
 * database, applying any restore pending in the registry, and runs a database check when a
 * registry flag asks for one. InicializaAplicacao then handles login, asking for a first user when
 * none exist, and runs frmPrincipal. The menu handlers open dialogs, send command objects to
 * CommandHandler.Run, and refresh the frmPrincipal child window looked up by UsuarioAtivo.Login.
 * Small helpers read and write values under the application's key in HKEY_LOCAL_MACHINE and create
 * default XML settings files the first time they are needed.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using System.Threading;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using Captura.App_Code;
using Captura.Core;
using Captura.Core.Dominio;
using Captura.Core.Services;

using Gnostice.PDFOne;
using Gnostice.PDFOne.PDFPrinter;

namespace Captura
{
    /// <summary>
    /// Holds only static members except Criptografa, so callers use the class without creating it.
    /// </summary>
    public class CapturaApp
    {
        /// <summary>
        /// Shared by ExcPasta, ExcDocumento and VerAtualizacao. InicializaAplicacao and NovaPasta
        /// create their own CommandHandler instead.
        /// </summary>
        private static CommandHandler _core = new CommandHandler();

        /// <summary>
        /// These stay empty until Main fills them. AppImagens is also the base folder that
        /// ExcDocumento uses to build PDF paths of the form AppImagens +
        /// "RP\\cliente\\documento.pdf".
        /// </summary>
        public static String
            AppName = "Captura SeldeTia",
            AppPath = "",
            AppImagens = "",
            LogosPath = "",
            ImagensPath = "";

        public const String
            MSGERRO = "Erro",
            MSGALERTA = "Alerta de Integridade";

        public static FormsCollectionClass Forms = new FormsCollectionClass();
        /// <summary>
        /// Replaced through SetaUsuarioAtivo. Its Login selects the child window of frmPrincipal
        /// that every folder and document handler below works on.
        /// </summary>
        public static Usuario UsuarioAtivo = new Usuario();
        public static IList ILUsuarios = new ArrayList();

        public const string
               CD_SISTEMA = "captura";
        public const int
            ID_SISTEMA = 5;

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its dialogs and OLE-based controls.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                AppPath = Configuracoes.PegaCaminhoApp();
                AppImagens = Configuracoes.PegaCaminhoImagens();
                // The subfolders are appended straight onto PegaCaminhoImagens, so that path is
                // expected to end with a backslash.
                LogosPath = Configuracoes.PegaCaminhoImagens() + "Imagens\\Logos\\";
                ImagensPath = Configuracoes.PegaCaminhoImagens() + "Imagens\\";

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Control.CheckForIllegalCrossThreadCalls = false;

                frmSplash.ShowSplashScreen();
                // Pumps pending messages so the splash can paint before the setup steps below
                // block the thread.
                Application.DoEvents();

                System.Threading.Thread.Sleep(500);
                frmSplash.SetStatus("Carregando arquivos...");
                // When InicializaDB returns false, the splash is closed and Main returns without
                // calling Application.Run, so the process ends.
                if (!InicializaDB())
                {
                    frmSplash.CloseForm();
                    return;
                }
                frmSplash.SetStatus("Carregando componentes...");
                System.Threading.Thread.Sleep(500);

                frmSplash.SetStatus("Verificando base de dados...");
                VerificaDB();
                System.Threading.Thread.Sleep(500);
                frmSplash.SetStatus("Pronto!");
                System.Threading.Thread.Sleep(500);

                // Runs last and closes the splash itself before any login dialog appears.
                InicializaAplicacao();
            }
            catch (Exception e1)
            {
                // Any exception raised during setup is shown with the MSGERRO caption, and Main
                // then returns.
                MessageBox.Show(e1.Message, MSGERRO);
            }
        }

        /// <summary>
        /// The check runs only when the registry flag reads exactly "S"; a null or any other value
        /// skips it. The flag is set to "N" only when Execute returns true, so a check that fails
        /// is tried again on the next start.
        /// </summary>
        private static void VerificaDB()
        {
            String verificaBase = PegaVerificaBase();

            if (verificaBase == "S")
            {
                VerificaBase verificaBaseDados = new VerificaBase();
                if (verificaBaseDados.Execute())
                {
                    SetaVerificaBase("N");
                }
            }
        }

        /// <summary>
        /// Closes the splash, makes sure at least one user exists, shows the login dialog and then
        /// runs the main form. Every exit path ends the application: cancelling the new-user
        /// dialog, a failed login, or an exception.
        /// </summary>
        public static void InicializaAplicacao()
        {
            CommandHandler core = new CommandHandler();
            try
            {
                System.Threading.Thread.Sleep(1000);
                frmSplash.CloseForm();

                ObterListaDeUsuarios usuarios = new ObterListaDeUsuarios(string.Empty);
                core.Run(usuarios);

                // An empty user list means the first run. The new user must be created before
                // frmAcesso can authenticate anyone.
                if (usuarios.ListaObtida.Count == 0)
                {
                    frmNovoUsu novoUsuario = new frmNovoUsu();
                    if (novoUsuario.ShowDialog() == DialogResult.Cancel)
                    {
                        Application.Exit();
                        return;
                    }

                    frmAcesso.GetInstance().ShowDialog();
                }
                else
                {
                    frmAcesso.GetInstance().ShowDialog();
                }

                // The result is read from the same frmAcesso singleton after its modal dialog has
                // closed.
                if (frmAcesso.GetInstance().autenticado)
                {
                    // Blocks until the main form closes, and that ends the application.
                    Application.Run(frmPrincipal.GetInstance());
                }
                else
                {
                    Application.Exit();
                }
            }
            catch (Exception e1)
            {
                // TargetSite names the method that threw, so the message shows where the failure
                // happened.
                MessageBox.Show(e1.TargetSite + " - " + e1.Message, "Erro Inicializando Aplicação");
                Application.Exit();
            }
        }

        /// <summary>
        /// Returns false only when the user declines a step and the application must not start. Any
        /// other database type skips all of these steps, and the return is true. For Access, a
        /// pending restore is applied first. The database file is checked only after that, so a
        /// file just restored counts as found.
        /// </summary>
        public static bool InicializaDB()
        {
            //Inicializar o banco, se a cópia de segurança(.bkp) foi carregada, se o banco não foi criado automaticamente, etc.
            String backup, banco;
            backup = banco = "";

            // The comparison is exact and case-sensitive, so only "ACCESS" leads to the file
            // checks.
            if (Configuracoes.PegaTipoDB() != "ACCESS")
                return true;

            //Verificar restauração
            PegaPathRecuperarDB(ref backup, ref banco);

            // PegaPathRecuperarDB leaves both strings empty when the Restaurar key is absent. A
            // non-empty backup path means a restore was scheduled, and the copy overwrites the
            // database file. The Restaurar key is then deleted so the restore runs only once.
            if (backup != "")
            {
                //Restaurar
                File.Copy(backup, banco, true);
                ApagaConfiguracaoRestaurar();
            }

            // The file name is appended directly, so PegaCaminhoDB must end with a separator.
            if (!File.Exists(Configuracoes.PegaCaminhoDB() + "SLCaptura.mdb"))
            {
                if (MessageBox.Show("O arquivo de banco de dados não foi encontrado. Deseja localizá-lo?", "Inicializando Banco", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Seguranca telaSeguranca = new Seguranca();

                    telaSeguranca.LocalDb();

                    // Only an empty database path after LocalDb leads to the restore prompt.
                    // Declining the restore stops the start.
                    if (Configuracoes.PegaCaminhoDB() == string.Empty)
                    {
                        if (MessageBox.Show("Deseja restaurar o backup?", "Inicializando Banco", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            telaSeguranca.RestCopia(true);
                        }
                        else
                        {
                            MessageBox.Show("A aplicação não pode ser iniciada!", "Inicialização do Sistema");
                            return false;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("A aplicação não pode ser iniciada!", "Inicializando Banco");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes the .htm files directly in the application folder; subfolders are not searched.
        /// Because the pattern has a three-character extension, .NET also matches files ending in
        /// .html.
        /// </summary>
        public static void ExcluiTemp()
        {
            DirectoryInfo dirInfo = new DirectoryInfo(Configuracoes.PegaCaminhoApp());
            foreach (FileInfo fi in dirInfo.GetFiles("*.htm"))
            {
                File.Delete(fi.FullName);
            }
        }

        public static void GerarCopiaSeguranca()
        {
            Seguranca telaSeguranca = new Seguranca();
            telaSeguranca.GerCopia();
        }

        /// <summary>
        /// Seguranca.Reiniciar decides whether the user is told to restart. The application then
        /// exits so that the restored database copy is used from the next start.
        /// </summary>
        public static void RestaurarCopiaSeguranca()
        {
            Seguranca telaSeguranca = new Seguranca();
            telaSeguranca.RestCopia(false);

            if (telaSeguranca.Reiniciar)
            {
                MessageBox.Show("O sistema será finalizado agora. A próxima vez que você iniciá-lo, já estará acessando a cópia do banco de dados restaurado.", "Restaurar Backup");
                Application.Exit();
            }
        }

        public static void SetaUsuarioAtivo(Usuario usuario)
        {
            UsuarioAtivo = usuario;
        }

        #region [Autenticacao de Usuario]

        //criptografar senha
        public String Criptografa(string Cliente, string Usuario, string Senha)
        {
            //Codifica a senha qdo é salva na base (não acompanha autenticação)
            string Codigo;
            // Builds the stored form of a password from three inputs: a numeric prefix made of
            // lengths, then each character of Cliente + Usuario + Senha swapped letter by letter.
            // It returns an empty string when the password has fewer than 3 or more than 8
            // characters.
            int TamSenha;
            TamSenha = Senha.Length;

            //Verifica o tamanho da senha
            if (TamSenha > 8 | TamSenha < 3)
            {
                return "";
            }

            else
            {
                // The prefix starts with the password length, which is one digit because of the 3
                // to 8 range above.
                Codigo = Convert.ToString(TamSenha);
                TamSenha = Usuario.Length;

                //Criar um código baseado no tamanho do usuário e da senha
                if (TamSenha < 10)
                {
                    // The user-name length is zero-padded to two digits below 10. Lengths of 100
                    // or more give three digits, so the prefix is not fixed-width in that case.
                    Codigo = Codigo + "0" + Convert.ToString(TamSenha);
                }
                else
                {
                    Codigo += Convert.ToString(TamSenha);
                }

                // The client-name length gets the same two-digit padding, which completes the
                // prefix. For example, Cliente "AB", Usuario "ana" and Senha "abc1" give "4" +
                // "03" + "02" = "40302".
                TamSenha = Cliente.Length;

                //Cria um codigo baseado no tamanho do nome do cliente
                if (TamSenha < 10)
                {
                    Codigo = Codigo + "0" + Convert.ToString(TamSenha);
                }
                else
                {
                    Codigo += Convert.ToString(TamSenha);
                }

                //Cada letra de cliente, usuário e senha é trocada de acordo com a tabela de codificação
                //Os demais caracteres são mantidos

                Senha = Cliente + Usuario + Senha;

                // The loop now walks the joined string, so the client name and user name are
                // encoded as well, not just the password.
                TamSenha = Senha.Length;

                // Each character is lower-cased and looked up in the fixed letter table below.
                // Continuing the example, "ABanaabc1" becomes "rirgrrin1", and the result is
                // "40302rirgrrin1".
                for (int i = 0; i < TamSenha; i++)
                {
                    if (Senha.Substring(i, 1).ToLower() == "a")
                    {
                        Codigo += "r";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "b")
                    {
                        Codigo += "i";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "c")
                    {
                        Codigo += "n";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "d")
                    {
                        Codigo += "o";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "e")
                    {
                        Codigo += "z";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "f")
                    {
                        Codigo += "y";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "g")
                    {
                        Codigo += "x";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "h")
                    {
                        Codigo += "a";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "i")
                    {
                        Codigo += "b";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "j")
                    {
                        Codigo += "c";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "k")
                    {
                        Codigo += "j";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "l")
                    {
                        Codigo += "h";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "m")
                    {
                        Codigo += "d";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "n")
                    {
                        Codigo += "g";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "o")
                    {
                        Codigo += "f";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "p")
                    {
                        Codigo += "q";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "q")
                    {
                        Codigo += "p";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "r")
                    {
                        Codigo += "e";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "s")
                    {
                        Codigo += "w";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "t")
                    {
                        Codigo += "u";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "u")
                    {
                        Codigo += "s";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "v")
                    {
                        Codigo += "t";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "w")
                    {
                        Codigo += "v";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "x")
                    {
                        Codigo += "l";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "y")
                    {
                        Codigo += "k";
                    }
                    else if (Senha.Substring(i, 1).ToLower() == "z")
                    {
                        Codigo += "m";
                    }
                    else
                    {
                        // Anything that is not a plain a to z letter is kept, only lower-cased, so
                        // digits and accented letters pass through.
                        Codigo += Senha.Substring(i, 1).ToLower();
                    }
                }
                return Codigo;
            }
        }

        #endregion

        /// <summary>
        /// Reads from HKEY_LOCAL_MACHINE with read-only access. A value name that is missing makes
        /// GetValue return null, and that null is what the method returns.
        /// </summary>
        public static string PegaTipoInstalacao()
        {
            string chave = @"SOFTWARE\SeldeTia\Captura SeldeTia\Configuracao";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chave);
            return (string)key.GetValue("Tipo Instalacao");
        }

        public static string PegaVersaoApp()
        {
            string chave = @"SOFTWARE\SeldeTia\Captura SeldeTia";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chave);
            return (string)key.GetValue("Versao");
        }

        /// <summary>
        /// Fills both strings through ref parameters. When the Restaurar key is absent, both become
        /// empty, and InicializaDB treats that as no pending restore.
        /// </summary>
        public static void PegaPathRecuperarDB(ref string backup, ref string banco)
        {
            string chave = @"SOFTWARE\SeldeTia\Captura SeldeTia\Restaurar";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chave);

            if (key == null)
            {
                backup = "";
                banco = "";
                return;
            }

            backup = (string)key.GetValue("CaminhoBkp");
            banco = (string)key.GetValue("CaminhoMdb");
        }

        public static string PegaVerificaBase()
        {
            string chave = @"SOFTWARE\SeldeTia\Captura SeldeTia";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chave);
            return (string)key.GetValue("VerificaBase");
        }

        /// <summary>
        /// Opens the key writable (second argument true), which writing under HKEY_LOCAL_MACHINE
        /// needs. VerificaDB uses it to clear the check flag.
        /// </summary>
        private static void SetaVerificaBase(string verificaBase)
        {
            string chave = @"SOFTWARE\SeldeTia\Captura SeldeTia";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chave, true);
            key.SetValue("VerificaBase", verificaBase);
        }

        /// <summary>
        /// Reads one value from a subkey chosen by the caller. It returns an empty string when the
        /// subkey is absent, and null when only the value is absent.
        /// </summary>
        public static string PegaConfiguracoes(string chave, string subchave)
        {
            string chaveTotal = @"SOFTWARE\SeldeTia\Captura SeldeTia\" + chave;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chaveTotal);
            if (key == null)
                return string.Empty;
            return (string)key.GetValue(subchave);
        }

        public static void SetaCaminhoDB(string caminhoDB)
        {
            string chave = @"SOFTWARE\SeldeTia\Captura SeldeTia\Configuracao";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chave, true);
            key.SetValue("Caminho DB", caminhoDB);
        }

        /// <summary>
        /// DeleteSubKey throws when the subkey does not exist. InicializaDB calls this only after
        /// reading a non-empty backup path from that subkey.
        /// </summary>
        public static void ApagaConfiguracaoRestaurar()
        {
            string chave = @"SOFTWARE\SeldeTia\Captura SeldeTia";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chave, true);
            key.DeleteSubKey("Restaurar");
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it. These are the two values that
        /// PegaPathRecuperarDB reads, and InicializaDB acts on them at the next start.
        /// </summary>
        public static void CriaConfiguracaoRestaurar(string backup, string banco)
        {
            string chave = @"SOFTWARE\SeldeTia\Captura SeldeTia\Restaurar";
            RegistryKey key = Registry.LocalMachine.CreateSubKey(chave);
            key.SetValue("CaminhoBkp", backup);
            key.SetValue("CaminhoMdb", banco);
        }

        #region ** Chamadas externas do Malote **

        internal static void AjudaManual()
        {
            // Process.Start with a web address opens it in the default browser.
            Process.Start("http://www.suporte.example/manualca/captura.htm");
        }

        public static void MsgErro(Exception ex, string caption)
        {
            MessageBox.Show("Função:" + ex.TargetSite + " Erro :" + ex.Message, caption);
        }

        public static void ExibirLogExecucao()
        {
            frmLogExecucao tela = new frmLogExecucao();
            tela.ShowDialog();
        }

        public static void LocalizarDocumento()
        {
            frmLocalizaDocs tela = new frmLocalizaDocs();
            tela.ShowDialog();
        }

        public static void MoverDocumento()
        {
            frmMoveDocs tela = new frmMoveDocs();
            // The selected tree node's Tag holds the folder number as a string, the same form that
            // NovaPasta assigns.
            tela.PastaOrigem = frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.SelectedNode.Tag.ToString();
            tela.ShowDialog();
        }

        public static void VisualizarDocumento(ListView.SelectedListViewItemCollection lwItens)
        {
            AcaoDoc acaoDoc = new AcaoDoc();
            // Imprimir set to false makes CriaDocumento build the selected documents for viewing
            // rather than printing.
            acaoDoc.Imprimir = false;
            acaoDoc.ListaDocumento = lwItens;
            acaoDoc.CriaDocumento();
        }

        public static void ImprimirDocumento()
        {
            // Printing needs at least one selected document in the active user's list. Otherwise
            // the user is warned and nothing is built.
            if (frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).LVDocs.SelectedItems.Count == 0)
            {
                MessageBox.Show("Nenhum documento foi selecionado para impressão", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            AcaoDoc acaoDoc = new AcaoDoc();
            acaoDoc.Imprimir = true;
            acaoDoc.ListaDocumento = frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).LVDocs.SelectedItems;
            acaoDoc.CriaDocumento();
        }

        public static void NovaSenha()
        {
            frmNovaSenha tela = new frmNovaSenha();
            tela.ShowDialog();
        }

        public static void PropriedadesUsuario()
        {
            frmPropUsu tela = new frmPropUsu();
            tela.ShowDialog();
        }

        public static void PersonalizarDocumento()
        {
            frmPersonalDocs tela = new frmPersonalDocs();
            tela.ShowDialog();
        }

        public static void AjudaOnLine()
        {
            Process.Start("http://www.suporte.example/suportecaptura.htm");
        }

        /// <summary>
        /// The password and date range from frmAutenticacao are passed to the search dialog, and
        /// the user's login comes from UsuarioAtivo. The execution log opens after the search
        /// dialog closes, whatever the search did.
        /// </summary>
        public static void CapturarDocumento()
        {
            frmAutenticacao tela = new frmAutenticacao();
            tela.ShowDialog();

            if (tela.Autenticado)
            {
                frmBuscaLaudos telaBusca = new frmBuscaLaudos();
                telaBusca.Usuario = UsuarioAtivo.Login;
                telaBusca.Senha = tela.Senha;
                telaBusca.DataInicio = tela.DataInicio;
                telaBusca.DataFim = tela.DataFim;
                telaBusca.ShowDialog();

                frmLogExecucao telaLog = new frmLogExecucao();
                telaLog.ShowDialog();
            }
        }

        public static void HorarioExecucao(string Chave, string Path)
        {
            frmHorarioExecucao tela = new frmHorarioExecucao();
            tela.ShowDialog();
        }
        #endregion

        #region [Chaves de acesso do Captura e Adobe Viewer]

        internal static string GetChaveLab(string p)
        {
            return p;
        }

        /// <summary>
        /// Returns true whenever the registry key exists, whatever values it holds.
        /// </summary>
        internal static bool VerificaAdobe()
        {
            string chave = @"SOFTWARE\Adobe\Acrobat Reader";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chave);
            if (key != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal static object GetListKey(string ListKey)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Does nothing when the subkey is absent, because it only opens an existing key.
        /// CriaConfiguracaoRestaurar, in contrast, creates its key.
        /// </summary>
        internal static void SetaConfiguracao(string chave, string subchave, string valor)
        {
            string chaveTotal = @"SOFTWARE\SeldeTia\Captura SeldeTia\" + chave;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chaveTotal, true);
            if (key != null)
            {
                key.SetValue(subchave, valor);
            }
        }

        /// <summary>
        /// Sends the active login, the version from the registry and the fixed system code and ID
        /// to the update check, through the shared _core.
        /// </summary>
        internal static void VerAtualizacao()
        {
            VerificaAtualizacao verifica = new VerificaAtualizacao(
                UsuarioAtivo.Login,
                PegaVersaoApp(),
                CD_SISTEMA,
                ID_SISTEMA);

            _core.Run(verifica);
        }
        #endregion

        #region [Eventos dos Menus - Pasta]

        /// <summary>
        /// Adds a folder node named "Nova Pasta", "Nova Pasta1" or "Nova Pasta" plus the next
        /// number. The node gets the tag number one above the highest folder number that
        /// ObterMaiorPasta returns. The node is then selected and opened for renaming.
        /// </summary>
        public static void NovaPasta()
        {
            CommandHandler core = new CommandHandler();

            int maior = 0;
            int diferenca = 0;
            int novoValor = 0;
            string valor = "";

            TreeNode nodo = null;
            ObterListaDePastas pastas = new ObterListaDePastas(UsuarioAtivo.Login, false, "Nova Pasta%");
            // The filter ends with "%", so this matches every folder whose name starts with "Nova
            // Pasta".
            core.Run(pastas);

            try
            {
                ObterMaiorPasta maiorPasta = new ObterMaiorPasta(UsuarioAtivo.Login);
                core.Run(maiorPasta);

                maior = maiorPasta.pasta.Pasta;

                // The loop keeps only the last name in the list, so the order of ListaObtida
                // decides which name is used as the base.
                if (pastas.ListaObtida.Count > 0)
                {
                    foreach (Pastas pasta in pastas.ListaObtida)
                    {
                        valor = pasta.Nomepasta;
                    }
                    if (valor != "Nova Pasta")
                    {
                        //retirar a string 'Nova Pasta'
                        diferenca = valor.Length - "Nova Pasta".Length;
                        // Takes the digits after the base name. For example, "Nova Pasta7" has
                        // length 11, so diferenca is 1, the digits are "7", and the new node is
                        // "Nova Pasta8".
                        novoValor = Convert.ToInt32(valor.Substring("Nova Pasta".Length, diferenca));

                        //incremente a variavel novoValor e crie um nodo
                        nodo = new TreeNode("Nova Pasta" + Convert.ToString(novoValor + 1));
                    }
                    else
                    {
                        nodo = new TreeNode("Nova Pasta1");
                    }
                }
                else
                {
                    //crie um novo nodo
                    nodo = new TreeNode("Nova Pasta");
                }

                //atribua figura e tag ao nodo
                nodo.ImageIndex = 0;
                // The tag is the folder number that other handlers read. For example, if maior is
                // 12, the new node gets "13".
                nodo.SelectedImageIndex = 0;
                nodo.Tag = Convert.ToString(maior + 1);

                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.Nodes.Add(nodo);
                // Takes the node back from the end of the collection. This works because Sorted is
                // switched on only later, after the node is added.
                nodo = frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.Nodes[frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.Nodes.Count - 1];
                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.SelectedNode = nodo;
                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).lblPasta.Text = frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.SelectedNode.Text + " (0 Documentos)";

                // EditPasta gets the proposed name. When it returns false, the method returns
                // before sorting is turned on.
                if (!frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).EditPasta(frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.SelectedNode.Text))
                {
                    return;
                }

                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.Sorted = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Refuses the deletion when indicePasta is below 3, when tagPasta equals the user's
        /// Pasta_entrada, or when the user answers No. Each refusal returns false with a message.
        /// On success, it moves the folder's documents to folder 2, deletes the folder, rebuilds
        /// the tree and list and returns true.
        /// </summary>
        public static bool ExcPasta(int indicePasta, string nomePasta, int tagPasta)
        {
            try
            {
                ObterUsuario usuario = new ObterUsuario(UsuarioAtivo.Login);
                _core.Run(usuario);
                int pastaEntrada = usuario.Usuario.Pasta_entrada;

                // Folders at indices 0 to 2 are treated as system folders.
                if (indicePasta < 3)
                {
                    MessageBox.Show("Esta pasta foi criada pelo sistema e não pode ser excluida", MSGERRO);
                    return false;
                }

                if (tagPasta == pastaEntrada)
                {
                    MessageBox.Show("Esta pasta não pode ser excluida pois foi configurada como Pasta de Entrada", MSGERRO);
                    return false;
                }

                if (MessageBox.Show("Se você excluir a pasta \"" + nomePasta + "\" todos os documentos contidos nela serão movidos para pasta \"Documentos Excluídos\". " +
                    "Deseja realmente excluí-la?", "Excluir Pasta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                //Atualiza todos os documentos dessa pasta p/ Documentos Excluidos
                AlterarPastaDocumento docsPastas = new AlterarPastaDocumento(UsuarioAtivo.Login, indicePasta, 2);
                // Documents are moved to folder 2, which the message above calls "Documentos
                // Excluídos", before the folder is deleted. Both commands use indicePasta, not
                // tagPasta.
                _core.Run(docsPastas);

                //Chamando método para excluir pasta
                ExcluirPasta excluiPasta = new ExcluirPasta(UsuarioAtivo.Login, indicePasta);
                _core.Run(excluiPasta);

                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).FillTree(0);
                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).FillList();

                // The menu state is recomputed from the item count of the refreshed document list.
                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).EnabledMenu(
                    frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).PegaNumItems(
                        frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).LVDocs));

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.TargetSite + " - " + ex.Message);
                return false;
            }
        }

        public static void RenomearPasta()
        {
            if (frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.SelectedNode != null)
            {
                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.LabelEdit = true;
                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).TVPastas.SelectedNode.BeginEdit();
            }
        }
        #endregion

        #region [Eventos dos Menus - Documento]

        /// <summary>
        /// tagPasta "2" is the deleted-documents folder. Documents there are removed for good,
        /// which means the record plus its PDF file, and only after a Yes to the confirmation.
        /// Documents in any other folder are only moved to folder 2.
        /// </summary>
        public static void ExcDocumento(ListView ListaExclusao, string tagPasta)
        {
            try
            {
                //Excluir documentos definitivamente
                if (tagPasta == "2" && MessageBox.Show("Tem certeza que deseja excluir esse(s) documento(s) permanentemente?", "Excluir Documentos", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                foreach (ListViewItem selItem in ListaExclusao.SelectedItems)
                {
                    // Atualizar os documentos para a pasta de Excluídos
                    string cliente = selItem.SubItems["CLIENTE"].Text;
                    // Each subitem is looked up by its key, so the list columns must be named
                    // "CLIENTE" and "DOCUMENTO".
                    string documento = selItem.SubItems["DOCUMENTO"].Text;

                    if (tagPasta != "2")
                    {
                        //Chamando método para excluir documento
                        AlterarPastaDocumento excluirDoc = new AlterarPastaDocumento(UsuarioAtivo.Login, cliente, documento, 2);
                        _core.Run(excluirDoc);
                    }
                    else
                    {
                        //Chamando método para excluir documento
                        ExcluirDocumento excluirDoc = new ExcluirDocumento(UsuarioAtivo.Login, cliente, documento);
                        // The record is deleted first, then the file. The file path is built from
                        // AppImagens, the client and the document number.
                        _core.Run(excluirDoc);

                        // Apagar o arquivo PDF  
                        File.Delete(AppImagens + "RP\\" + cliente + "\\" + documento + ".pdf");
                    }
                }

                //Atualizar lista
                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).FillList();
                // If an exception stops the loop, items handled before it stay changed, and this
                // refresh is skipped.
                frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).EnabledMenu(frmPrincipal.GetInstance().GetChildWindow(UsuarioAtivo.Login).PegaNumItems(ListaExclusao));
                ListaExclusao.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Loads Captura.exporta.xml from AppPath. If the file does not exist, it creates one with
        /// a single Configuracao element and saves it. Only FileNotFoundException is handled; a
        /// missing folder or malformed XML still throws.
        /// </summary>
        public static XmlDocument PegaConfiguracao()
        {
            XmlDocument xmlValores = new XmlDocument();
            // With a null resolver, external entities or DTDs named in the file are not fetched.
            xmlValores.XmlResolver = null;
            string arquivo = AppPath + "Captura.exporta.xml";

            try
            {
                xmlValores.Load(arquivo);
            }
            catch (FileNotFoundException)
            {
                XmlTextWriter xmlTextWrit = new XmlTextWriter(arquivo, System.Text.Encoding.UTF8);
                xmlTextWrit.Formatting = Formatting.Indented;
                xmlTextWrit.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                xmlTextWrit.WriteStartElement("Settings");
                // Closing the writer ends the open Settings element, so the file holds a
                // declaration and an empty root. It is then reloaded so the default element can be
                // added through the DOM.
                xmlTextWrit.Close();

                xmlValores.Load(arquivo);
                XmlNode rootNode = xmlValores.DocumentElement;
                XmlElement configElement = xmlValores.CreateElement("Configuracao");
                rootNode.AppendChild(configElement);
                // The defaults are ComposicaoNome "C" and an empty PathDestino. They are saved at
                // once, so the next call takes the normal Load path.
                configElement.SetAttribute("ComposicaoNome", "C");
                configElement.SetAttribute("PathDestino", "");
                xmlValores.Save(arquivo);
            }
            return xmlValores;
        }

        /// <summary>
        /// Follows the same load-or-create pattern as PegaConfiguracao, but uses Captura.proxy.xml
        /// under the root ProxySettings.
        /// </summary>
        public static XmlDocument PegaConfiguracaoProxy()
        {
            XmlDocument xmlValores = new XmlDocument();
            xmlValores.XmlResolver = null;
            string arquivo = AppPath + "Captura.proxy.xml";

            try
            {
                xmlValores.Load(arquivo);
            }
            catch (FileNotFoundException)
            {
                XmlTextWriter xmlTextWrit = new XmlTextWriter(arquivo, System.Text.Encoding.UTF8);
                xmlTextWrit.Formatting = Formatting.Indented;
                xmlTextWrit.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                xmlTextWrit.WriteStartElement("ProxySettings");
                xmlTextWrit.Close();

                xmlValores.Load(arquivo);
                XmlNode rootNode = xmlValores.DocumentElement;
                XmlElement configElement = xmlValores.CreateElement("Configuracao");
                rootNode.AppendChild(configElement);
                // The default turns the proxy off ("N") and leaves the address, port and
                // credentials empty.
                configElement.SetAttribute("UsaProxy", "N");
                configElement.SetAttribute("IntegradaWindows", "N");
                configElement.SetAttribute("HTTP", "");
                configElement.SetAttribute("Porta", "");
                configElement.SetAttribute("Usuario", "");
                configElement.SetAttribute("Senha", "");
                xmlValores.Save(arquivo);
            }
            return xmlValores;
        }

        internal static string PegaVersaoIE()
        {
            string chave = @"SOFTWARE\Microsoft\Internet Explorer";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(chave);
            // The Version value is converted with ToString, so the value does not have to be
            // stored as a string.
            return key.GetValue("Version").ToString();
        }
    }
}
