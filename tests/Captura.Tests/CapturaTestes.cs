/*
 * Drives the main application class through startup, first-user creation, login, folder handling
 * and document deletion, and also tests FormsCollectionClass and ListViewColumnSorter directly.
 * ComPrincipal sets the application paths, a fresh form collection and the active user, then opens
 * frmPrincipal and passes the user's frmDocs child to the test's action. NovoAcesso clears the
 * cached access window between tests. Clica, and the reflective call to OnAfterLabelEdit, raise
 * protected control events the way a real click or edit would. Dialog answers are scripted through
 * Dialogos callbacks, and the assertions read the recorded messages together with the database
 * through Ambiente.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Captura.Core.DAO;
using Microsoft.Win32;
using Xunit;

namespace Captura.Tests
{
    public class CapturaTestes
    {
        /// <summary>Abre a janela principal do usuário, como depois do login, e executa a ação com ela aberta.</summary>
        public static void ComPrincipal(Ambiente amb, string login, Action<frmPrincipal, frmDocs> acao)
        {
            // Both paths point at the test folder, so files the application looks up under them
            // come from this environment.
            CapturaApp.AppPath = CapturaApp.AppImagens = amb.Pasta;
            // A fresh collection means windows opened by earlier tests cannot be found by login.
            CapturaApp.Forms = new FormsCollectionClass();
            // The active user is set before the main window opens, as it would be after a login,
            // so GetChildWindow(login) can return that user's document window.
            CapturaApp.SetaUsuarioAtivo(new UsuarioDAO().Obter(login));
            Tela.Executa(() =>
            {
                frmPrincipal principal = frmPrincipal.GetInstance();
                principal.Show();
                // DoEvents lets messages queued by Show run before the action reads the controls.
                Application.DoEvents();
                acao(principal, principal.GetChildWindow(login));
                // Closing the main window afterwards keeps its windows from carrying over into the
                // next test.
                principal.Close();
            });
        }

        /// <summary>Descarta a tela de acesso de um teste anterior (GetInstance guarda uma só).</summary>
        static void NovoAcesso()
        {
            // frmAcesso.GetInstance keeps a single instance in the private static _instancia
            // field. Writing null into that field through reflection makes the next call build a
            // new window.
            typeof(frmAcesso).GetField("_instancia", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            CapturaApp.Forms = new FormsCollectionClass();
        }

        static void Clica(ListView lv, int coluna)
        {
            // OnColumnClick is protected, so it is invoked through reflection. This raises
            // ColumnClick as a header click would, and that event is what drives the column
            // sorter.
            typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lv, new object[] { new ColumnClickEventArgs(coluna) });
        }

        [Fact]
        public void InicioSemBancoPerguntaEAvisaQueNaoPodeIniciar()
        {
            using (Ambiente amb = new Ambiente())
            {
                // Deleting the database file sends startup down its missing-database path.
                File.Delete(amb.Pasta + "SLCaptura.mdb");
                string status = null;
                Dialogos d = null;
                Tela.Executa(() =>
                {
                    // The first dialog appears while the splash screen is still open, so its
                    // status text is captured only on that first dialog.
                    d = new Dialogos(f =>
                    {
                        if (status == null)
                            status = Application.OpenForms.OfType<frmSplash>().Single().lblStatus.Text;
                        // Answering No to "locate it?" leads to the second, final message.
                        f.DialogResult = DialogResult.No;
                    });
                    // Main is a non-public static method, so it is reached through reflection, as
                    // the runtime would reach it at startup.
                    typeof(CapturaApp).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                    d.Dispose();
                });
                Assert.Equal("Carregando arquivos...", status);
                Assert.Equal("O arquivo de banco de dados não foi encontrado. Deseja localizá-lo?", d.Mensagens[0]);
                Assert.Equal("A aplicação não pode ser iniciada!", d.Mensagens[1]);
                Assert.Equal(2, d.Mensagens.Count);
                // Even after the refusal, PegaVerificaBase still returns "S".
                Assert.Equal("S", CapturaApp.PegaVerificaBase());
                Assert.Empty(Application.OpenForms.OfType<frmSplash>());
                // Refusing to locate the database must not create a new file in its place.
                Assert.False(File.Exists(amb.Pasta + "SLCaptura.mdb"));
            }
        }

        [Fact]
        public void PrimeiroUsuarioRecusaLoginVazioESenhasDiferentesEGravaAsTresPastas()
        {
            using (Ambiente amb = new Ambiente())
            {
                NovoAcesso();
                Dialogos d = null;
                Tela.Executa(() =>
                {
                    // Cancelling the new-user dialog on the first pass leaves the USUARIO table
                    // empty and shows no message.
                    d = new Dialogos(f => f.DialogResult = DialogResult.Cancel);
                    CapturaApp.InicializaAplicacao();
                    d.Dispose();
                });
                Assert.Empty(d.Mensagens);
                Assert.Equal("0", amb.Valor("SELECT COUNT(*) FROM USUARIO"));

                bool acessoAberto = false;
                NovoAcesso();
                Tela.Executa(() =>
                {
                    d = new Dialogos(f =>
                    {
                        frmNovoUsu novo = f as frmNovoUsu;
                        if (novo != null)
                        {
                            // The first click has an empty login, the second has a confirmation
                            // that differs from the password, and the third has a matching pair.
                            // Only the first two produce messages.
                            novo.cmdOk.PerformClick();
                            novo.txtLogin.Text = "ana";
                            novo.txtSenha.Text = "abc";
                            novo.txtConfirma.Text = "abd";
                            novo.cmdOk.PerformClick();
                            novo.txtConfirma.Text = "abc";
                            novo.cmdOk.PerformClick();
                        }
                        else if (f is frmAcesso)
                        {
                            // The access window opens only after the first user has been saved.
                            // Cancelling it ends InicializaAplicacao.
                            acessoAberto = true;
                            f.DialogResult = DialogResult.Cancel;
                        }
                        else
                            f.DialogResult = DialogResult.OK;
                    });
                    CapturaApp.InicializaAplicacao();
                    d.Dispose();
                });
                Assert.Equal(new[] { "Informe o login do usuário.", "A senha e a confirmação não conferem." }, d.Mensagens);
                Assert.True(acessoAberto);
                Assert.Equal("abc", amb.Valor("SELECT SENHA FROM USUARIO WHERE LOGIN = 'ana'"));
                // Creating the first user also creates the three system folders, numbered 0 to 2.
                Assert.Equal("0 Caixa de Entrada|1 Arquivo|2 Documentos Excluídos",
                    string.Join("|", new PastasDAO().ObterLista("ana", true, "").Select(p => p.Pasta + " " + p.Nomepasta)));
            }
        }

        [Fact]
        public void LoginRecusaSenhaErradaEAbreAsPastasEOsDocumentosDaEntrada()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.Usuario("ana", "abc");
                amb.Documento("ana", "LAB01", "10", "RE", "x");
                // Document 9 is stored as read ('L'), and the view should show it with a different
                // state image.
                amb.Documento("ana", "LAB01", "9", "TX", "x", situacao: "L");
                // Giving document 9 its own title and inclusion date creates a difference that the
                // column-3 sort can order by.
                amb.Sql("UPDATE DOCS SET TITULO = 'B', DATA_INCLUSAO = '2026-12-01 10:00:00' WHERE DOCUMENTO = '9'");
                // Document 11 sits in folder 1, so the inbox label counts only documents 9 and 10.
                amb.Documento("ana", "LAB01", "11", "TX", "x", pasta: 1);
                NovoAcesso();
                Dialogos d = null;
                string pastas = null, rotulo = null, ordem = null;
                int lido = -1;
                Tela.Executa(() =>
                {
                    d = new Dialogos(f =>
                    {
                        frmAcesso acesso = f as frmAcesso;
                        if (acesso == null)
                        {
                            f.DialogResult = DialogResult.OK;
                            return;
                        }
                        // The wrong password produces the single "Senha inválida!" message. The
                        // second attempt, with "abc", logs in.
                        acesso.txtSenha.Text = "errada";
                        acesso.cmdOk.PerformClick();
                        acesso.txtSenha.Text = "abc";
                        acesso.cmdOk.PerformClick();
                    });
                    // The checks run from a Timer tick that fires while InicializaAplicacao is
                    // running. Each tick does nothing until the user's frmDocs exists and is
                    // visible.
                    Timer olha = new Timer { Interval = 200 };
                    olha.Tick += delegate
                    {
                        frmDocs docs = frmPrincipal.GetInstance().GetChildWindow("ana");
                        if (docs == null || !docs.Visible)
                            return;
                        olha.Stop();
                        pastas = string.Join("|", docs.TVPastas.Nodes.Cast<TreeNode>().Select(n => n.Tag + " " + n.Text));
                        rotulo = docs.lblPasta.Text;
                        // A read document shows state image 2.
                        lido = docs.LVDocs.Items.Cast<ListViewItem>().Single(i => i.SubItems["DOCUMENTO"].Text == "9").StateImageIndex;
                        // Clicking column 3 once puts document 9 first, and clicking it again
                        // reverses the order and puts 10 first. Together the two clicks give
                        // "910".
                        Clica(docs.LVDocs, 3);
                        ordem = docs.LVDocs.Items[0].SubItems["DOCUMENTO"].Text;
                        Clica(docs.LVDocs, 3);
                        ordem += docs.LVDocs.Items[0].SubItems["DOCUMENTO"].Text;
                        // Closing the main window is what lets InicializaAplicacao return, so the
                        // timer and dialogs can be disposed.
                        frmPrincipal.GetInstance().Close();
                    };
                    olha.Start();
                    CapturaApp.InicializaAplicacao();
                    olha.Dispose();
                    d.Dispose();
                });
                Assert.Equal(new[] { "Senha inválida!" }, d.Mensagens);
                Assert.Equal("ana", CapturaApp.UsuarioAtivo.Login);
                Assert.Equal("0 Caixa de Entrada|1 Arquivo|2 Documentos Excluídos", pastas);
                Assert.Equal("Caixa de Entrada (2 Documentos)", rotulo);
                Assert.Equal(2, lido);
                Assert.Equal("910", ordem);
            }
        }

        [Fact]
        public void NovaPastaRenomearEExcluirPasta()
        {
            using (Ambiente amb = new Ambiente())
            {
                // Making folder 4 the entry folder is what causes the later attempt to delete
                // "Nova Pasta1" (folder 4) to be refused.
                amb.Usuario("ana", "abc", pastaEntrada: 4);
                Dialogos d = null;
                ComPrincipal(amb, "ana", (principal, docs) =>
                {
                    d = new Dialogos(f => f.DialogResult = DialogResult.Yes);
                    // A new folder becomes the selected node, opens in label-edit mode and shows
                    // zero documents.
                    CapturaApp.NovaPasta();
                    Assert.Equal("Nova Pasta (0 Documentos)", docs.lblPasta.Text);
                    Assert.True(docs.TVPastas.SelectedNode.IsEditing);
                    CapturaApp.NovaPasta();
                    CapturaApp.NovaPasta();
                    // Repeated creations add a numeric suffix to the name and take the next folder
                    // numbers: 3, 4 and 5.
                    Assert.Equal("3 Nova Pasta|4 Nova Pasta1|5 Nova Pasta2",
                        string.Join("|", new PastasDAO().ObterLista("ana", false, "Nova Pasta%").Select(p => p.Pasta + " " + p.Nomepasta)));

                    // FillTree(3) selects folder 3, so RenomearPasta acts on it.
                    docs.FillTree(3);
                    CapturaApp.RenomearPasta();
                    // OnAfterLabelEdit is protected. Invoking it with a new label completes the
                    // edit, and that completion is what saves the new name.
                    typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(docs.TVPastas, new object[] { new NodeLabelEditEventArgs(docs.TVPastas.SelectedNode, "Exames 2026") });
                    Assert.Equal("Exames 2026", new PastasDAO().ObterLista("ana", false, "Exames%").Single().Nomepasta);

                    amb.Documento("ana", "LAB01", "1", "TX", "x", pasta: 3);
                    // Folder 2 is a system folder, so it is refused with the first message.
                    Assert.False(CapturaApp.ExcPasta(2, "Documentos Excluídos", 2));
                    // Folder 4 was set as the entry folder, so it is refused with the second
                    // message.
                    Assert.False(CapturaApp.ExcPasta(4, "Nova Pasta1", 4));
                    // Folder 3 is deleted after the Yes answer, and its document moves to folder
                    // 2.
                    Assert.True(CapturaApp.ExcPasta(3, "Exames 2026", 3));
                    // The test waits until the three messages are recorded before it disposes the
                    // dialog handler.
                    Tela.Espera(() => d.Mensagens.Count == 3);
                    d.Dispose();
                });
                Assert.Equal("Esta pasta foi criada pelo sistema e não pode ser excluida", d.Mensagens[0]);
                Assert.Equal("Esta pasta não pode ser excluida pois foi configurada como Pasta de Entrada", d.Mensagens[1]);
                Assert.StartsWith("Se você excluir a pasta \"Exames 2026\"", d.Mensagens[2]);
                Assert.Equal("2", amb.Valor("SELECT PASTA FROM DOCS WHERE DOCUMENTO = '1'"));
                Assert.Equal("0", amb.Valor("SELECT COUNT(*) FROM PASTAS WHERE PASTA = 3"));
            }
        }

        [Fact]
        public void ExcluirDocumentoMoveParaExcluidosEDeLaApagaDeVez()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.Usuario("ana", "abc");
                amb.Documento("ana", "LAB01", "7", "RP", "");
                Ambiente.Pdf(amb.Pasta + "RP/LAB01/7.pdf");
                Dialogos d = null;
                ComPrincipal(amb, "ana", (principal, docs) =>
                {
                    d = new Dialogos(f => f.DialogResult = DialogResult.Yes);
                    docs.LVDocs.Items[0].Selected = true;
                    // Deleting from folder 0 shows no confirmation. It only moves the row to
                    // folder 2 and takes it out of the list.
                    CapturaApp.ExcDocumento(docs.LVDocs, "0");
                    Assert.Empty(docs.LVDocs.Items);
                    Assert.Equal("2", amb.Valor("SELECT PASTA FROM DOCS WHERE DOCUMENTO = '7'"));

                    docs.FillTree(2);
                    docs.LVDocs.Items[0].Selected = true;
                    // Deleting from folder 2 asks for confirmation, then removes the DOCS row and
                    // its PDF file.
                    CapturaApp.ExcDocumento(docs.LVDocs, "2");
                    d.Dispose();
                });
                Assert.Equal(new[] { "Tem certeza que deseja excluir esse(s) documento(s) permanentemente?" }, d.Mensagens);
                Assert.Equal("0", amb.Valor("SELECT COUNT(*) FROM DOCS"));
                Assert.False(File.Exists(amb.Pasta + "RP/LAB01/7.pdf"));
            }
        }

        [Fact]
        public void FormsCollectionAchaAJanelaPeloLoginEmMaiusculas()
        {
            // as janelas nascem na thread de janelas, como no programa (veja Ambiente)
            Tela.Executa(() =>
            {
                // Names are compared without regard to case. Get returns the first form added
                // under the name, even though a second form named ANA was added after it.
                FormsCollectionClass forms = new FormsCollectionClass();
                Form ana = new Form { Name = "ANA" };
                forms.Add(ana);
                forms.Add(new Form { Name = "ANA" });
                Assert.Same(ana, forms.Get("ana"));
                Assert.True(forms.FindItem("Ana"));
                Assert.Null(forms.Get("rui"));
                Form misto = new Form { Name = "Rui" };
                forms.Add(misto);
                Assert.Same(misto, forms.Get("Rui"));
                forms.Remove(ana);
                // After Remove(ana), FindItem no longer finds the name, so the collection holds no
                // other form under it.
                Assert.False(forms.FindItem("ana"));
            });
        }

        [Fact]
        public void ListViewColumnSorterOrdenaTextoNumeroEData()
        {
            ListViewColumnSorter sorter = new ListViewColumnSorter();
            ListViewItem a = new ListViewItem(new[] { "abc", "12 KB", "02/01/2026" });
            ListViewItem b = new ListViewItem(new[] { "ABD", "7 KB", "01/02/2026" });
            sorter.Order = SortOrder.Ascending;
            sorter.SortDataType = ListViewColumnSorter.ColumnDataType.LCString;
            // "abc" sorts before "ABD". An ordinal comparison would put "ABD" first, because
            // uppercase character codes are lower.
            Assert.True(sorter.Compare(a, b) < 0);
            sorter.SortColumn = 1;
            sorter.SortDataType = ListViewColumnSorter.ColumnDataType.LCInteger;
            // Integer columns compare their numeric prefix, so "12 KB" is greater than "7 KB". A
            // text comparison would give the opposite result.
            Assert.Equal(1, sorter.Compare(a, b));
            sorter.Order = SortOrder.Descending;
            // Descending order negates the result.
            Assert.Equal(-1, sorter.Compare(a, b));
            // Bare numbers without a unit compare the same way.
            Assert.Equal(-1, sorter.Compare(new ListViewItem(new[] { "", "12" }), new ListViewItem(new[] { "", "7" })));
            sorter.SortColumn = 2;
            sorter.SortDataType = ListViewColumnSorter.ColumnDataType.LCDate;
            // Dates are compared as Convert.ToDateTime reads them in the current culture. The
            // expected sign follows from that reading, negated because the order is still
            // Descending.
            Assert.Equal(-Math.Sign(Convert.ToDateTime("02/01/2026").CompareTo(Convert.ToDateTime("01/02/2026"))), Math.Sign(sorter.Compare(a, b)));
            sorter.Order = SortOrder.None;
            // SortOrder.None makes every pair compare as equal.
            Assert.Equal(0, sorter.Compare(a, b));
        }
    }
}
