/*
 * Tests viewing, printing, moving and locating documents from the main window, which each test
 * opens through CapturaTestes.ComPrincipal. Spool returns the folder that receives the default
 * printer's output. Seleciona sets the list selection by document number. Imagens counts the image
 * objects on a PDF's first page. The assertions compare the HTML files written to the test folder,
 * the new spool files and the DOCS rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Xunit;

namespace Captura.Tests
{
    public class DocumentosTestes
    {
        static string Spool()
        {
            // The spool folder depends on the default printer name. Creating it up front lets
            // GetFiles take a "before" list even when nothing has been printed yet.
            string pasta = Gnostice.PDFOne.PDFPrinter.PDFPrinter.PastaSpool(Captura.Core.Configuracoes.GetDefaultPrinterName());
            Directory.CreateDirectory(pasta);
            return pasta;
        }

        static void Seleciona(frmDocs docs, params string[] documentos)
        {
            // Every item is assigned, so items not named in the arguments are deselected.
            foreach (ListViewItem item in docs.LVDocs.Items)
                item.Selected = documentos.Contains(item.SubItems["DOCUMENTO"].Text);
        }

        static int Imagens(string pdf)
        {
            using (PdfSharp.Pdf.PdfDocument d = PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                return d.Pages[0].Resources.Elements.GetDictionary("/XObject") == null ? 0 : d.Pages[0].Resources.Elements.GetDictionary("/XObject").Elements.Count;
        }

        [Fact]
        public void VisualizarMontaOHtmlAbreOVisualizadorEMarcaComoLido()
        {
            using (Ambiente amb = new Ambiente())
            {
                // The user has an empty logo position and title position "E", while the lab record
                // below sets its own logo position "D". The expected HTML shows the logo aligned
                // right and the title aligned left.
                amb.Usuario("ana", "abc", posLogo: "", posTitulo: "E");
                amb.Gif("imagens/logos/LAB01.gif");
                amb.Gif("imagens/rodape/LAB01-rodape.gif", 80);
                new UsuCliDAO().Inserir(new UsuCli { Login = "ana", Cliente = "LAB01", Pos_Logo = "D" });
                // The page-break element divides the content into two pages, so the logo, title
                // and footer each appear twice in the generated HTML.
                amb.Documento("ana", "LAB01", "1", "RE", "<p>pág. 1</p><br style='page-break-before:always;'><p>pág. 2</p>");
                amb.Documento("ana", "LAB01", "2", "TX", "COLESTEROL");
                string[] captions = null;
                int[] estados = null;
                CapturaTestes.ComPrincipal(amb, "ana", (principal, docs) =>
                {
                    Seleciona(docs, "1", "2");
                    CapturaApp.VisualizarDocumento(docs.LVDocs.SelectedItems);
                    captions = Application.OpenForms.OfType<frmHtmlViewer>().Select(f => f.Text).OrderBy(t => t).ToArray();
                    estados = docs.LVDocs.Items.Cast<ListViewItem>().Select(i => i.StateImageIndex).ToArray();
                });
                Assert.Equal(new[] { "Laudo 1", "Laudo 2" }, captions);
                // Viewing marks both documents read: state image 2 in the list and situation 'L'
                // in DOCS.
                Assert.Equal(new[] { 2, 2 }, estados);
                Assert.Equal("L", amb.Valor("SELECT GROUP_CONCAT(DISTINCT SITUACAO) FROM DOCS"));
                string[] arquivos = Directory.GetFiles(amb.Pasta, "ana*.html").Select(a => File.ReadAllText(a, Encoding.GetEncoding(28591))).ToArray();
                // Each viewed document gets its own HTML file. The TX file holds only its own
                // text.
                Assert.Single(arquivos, a => a.Contains("COLESTEROL") && !a.Contains("pág. 1"));
                string html = arquivos.Single(a => a.Contains("pág. 1"));
                string logo = "<td align='right'><img src='" + amb.Pasta + "imagens\\logos\\LAB01.gif'></td>";
                string titulo = "<td valign='bottom' align='left'><font color=#008000 size='2' face='arial'><b>Laudo 1</b>";
                string rodape = "<div align='left'><img src='" + amb.Pasta + "imagens\\rodape\\LAB01-rodape.gif'>";
                Assert.Equal(2, html.Split(new[] { logo }, StringSplitOptions.None).Length - 1);
                Assert.Equal(2, html.Split(new[] { titulo }, StringSplitOptions.None).Length - 1);
                Assert.Equal(2, html.Split(new[] { rodape }, StringSplitOptions.None).Length - 1);
                // The send date in the HTML comes from the row that amb.Documento inserted.
                Assert.Contains("Data do Envio: </b>14/12/2026 08:30:00", html);
            }
        }

        [Fact]
        public void ImprimirPdfsJuntaOsSelecionadosNumSoArquivo()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.Usuario("ana", "abc");
                amb.Gif("imagens/logos/LAB01.gif");
                amb.Gif("imagens/rodape/LAB01-rodape.gif", 80);
                amb.Documento("ana", "LAB01", "1", "RP", "");
                // Document "2 " keeps its trailing space, and the selection and the spool
                // comparison below use that exact value.
                amb.Documento("ana", "LAB01", "2 ", "RP", "", mostra: "N");
                Ambiente.Pdf(amb.Pasta + "RP/LAB01/1.pdf");
                Ambiente.Pdf(amb.Pasta + "RP/LAB01/2.pdf", 2);
                amb.Documento("ana", "LAB01", "3", "TX", "COLESTEROL");
                string[] antes = Directory.GetFiles(Spool());
                Dialogos d = null;
                string[] depoisDeUm = null;
                CapturaTestes.ComPrincipal(amb, "ana", (principal, docs) =>
                {
                    // frmWait is left to close by itself. Every other form is answered OK.
                    d = new Dialogos(f => { if (!(f is frmWait)) f.DialogResult = DialogResult.OK; });
                    docs.LVDocs.SelectedItems.Clear();
                    // Printing with nothing selected shows the single warning and spools nothing.
                    CapturaApp.ImprimirDocumento();
                    Seleciona(docs, "2 ");
                    CapturaApp.ImprimirDocumento();
                    // Printing one PDF document alone spools a byte-identical copy of its file.
                    depoisDeUm = Directory.GetFiles(Spool()).Except(antes).ToArray();
                    Seleciona(docs, "1", "2 ", "3");
                    // With three documents selected, the PDFs are merged into one file named
                    // mergefile.pdf with three pages and two image objects on its first page. The
                    // TX document goes to an HTML file, and all three are marked read.
                    CapturaApp.ImprimirDocumento();
                    d.Dispose();
                });
                Assert.Equal(new[] { "Nenhum documento foi selecionado para impressão" }, d.Mensagens);
                Assert.Equal(File.ReadAllBytes(amb.Pasta + "RP/LAB01/2.pdf"), File.ReadAllBytes(depoisDeUm.Single()));
                string junto = Directory.GetFiles(Spool()).Except(antes).Except(depoisDeUm).Single();
                Assert.EndsWith("mergefile.pdf", junto);
                using (PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(junto, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                    Assert.Equal(3, pdf.PageCount);
                Assert.Equal(2, Imagens(junto));
                Assert.Equal("3", amb.Valor("SELECT COUNT(*) FROM DOCS WHERE SITUACAO = 'L'"));
                Assert.Contains("COLESTEROL", File.ReadAllText(Directory.GetFiles(amb.Pasta, "ana*.html").Single()));
            }
        }

        [Fact]
        public void MoverELocalizarDocumentos()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.Usuario("ana", "abc");
                amb.Documento("ana", "LAB01", "1234", "TX", "x");
                amb.Documento("ana", "LAB01", "5678", "TX", "x");
                amb.Sql("UPDATE DOCS SET TITULO = 'Hemograma completo' WHERE DOCUMENTO = '5678'");
                Dialogos d = null;
                string[] achados = null;
                int restantes = -1;
                CapturaTestes.ComPrincipal(amb, "ana", (principal, docs) =>
                {
                    d = new Dialogos(f =>
                    {
                        frmMoveDocs mover = f as frmMoveDocs;
                        frmLocalizaDocs localiza = f as frmLocalizaDocs;
                        if (mover != null)
                        {
                            // The first entry of the folder list is the one the assertion later
                            // reads as folder 1.
                            mover.lstPastas.SelectedIndex = 0;
                            mover.cmdOk.PerformClick();
                        }
                        else if (localiza != null)
                        {
                            // A search with empty text produces the only message.
                            localiza.cmdLocalizar.PerformClick();
                            // "mogra" matches part of a title and finds 5678, now in Arquivo.
                            // "123" matches part of a document number and finds 1234 in the inbox.
                            localiza.txtTexto.Text = "mogra";
                            localiza.cmdLocalizar.PerformClick();
                            achados = localiza.LVResultado.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text).ToArray();
                            localiza.txtTexto.Text = "123";
                            localiza.cmdLocalizar.PerformClick();
                            achados = achados.Concat(localiza.LVResultado.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text)).ToArray();
                            localiza.Close();
                        }
                        else
                            f.DialogResult = DialogResult.OK;
                    });
                    Seleciona(docs, "5678");
                    CapturaApp.MoverDocumento();
                    // After the move, only 1234 remains in the current folder.
                    restantes = docs.LVDocs.Items.Count;
                    CapturaApp.LocalizarDocumento();
                    d.Dispose();
                });
                Assert.Equal(1, restantes);
                Assert.Equal("1", amb.Valor("SELECT PASTA FROM DOCS WHERE DOCUMENTO = '5678'"));
                Assert.Equal(new[] { "Informe o texto a localizar." }, d.Mensagens);
                Assert.Equal(new[] { "5678 Arquivo", "1234 Caixa de Entrada" }, achados);
            }
        }
    }
}
