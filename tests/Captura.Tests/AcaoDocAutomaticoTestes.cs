/*
 * Runs AcaoDocAutomatico against a fresh Ambiente installation. Each test seeds users, per-client
 * settings, documents and images, then runs CriaDocumento on Tela's window thread. It checks the
 * HTML file that CriaDocumento wrote, the PDF copied into the printer spool folder, the DOCS
 * status and the printer log. The last test calls InsereQuebra directly on text containing
 * page-break markup.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AutoCaptura;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;
using Xunit;

namespace Captura.Tests
{
    public class AcaoDocAutomaticoTestes
    {
        /// <summary>
        /// Runs CriaDocumento on Tela's single STA thread with the user and that login's unprinted
        /// documents. It then returns the one HTML file in amb.Pasta whose name starts with the
        /// login, read as code page 28591 (ISO-8859-1). Single throws if there is no such file or
        /// more than one, so each call within one Ambiente needs a different login.
        /// </summary>
        static string Imprime(Ambiente amb, string login)
        {
            Tela.Executa(() =>
            {
                AcaoDocAutomatico acao = new AcaoDocAutomatico();
                acao.UsuarioAtivo = new UsuarioDAO().Obter(login);
                acao.ListaDocumento = new DocsDAO().ObterListaDeDocsNaoImpressos(login);
                acao.Webbrowser = new WebBrowser();
                acao.CriaDocumento();
            });
            return File.ReadAllText(Directory.GetFiles(amb.Pasta, login + "*.html").Single(), Encoding.GetEncoding(28591));
        }

        /// <summary>
        /// Document 1 is HTML, document 2 is a PDF whose file exists, and document 3 is a PDF with
        /// no file. Only the first two end up printed and marked 'L'.
        /// </summary>
        [Fact]
        public void CriaDocumentoMontaOHtmlImprimeOPdfEMarcaComoLido()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.Usuario("maria", "senha1", "S");
                amb.Gif("imagens/logos/LAB01.gif");
                amb.Documento("maria", "LAB01", "1", "RE", "<p>Glicemia</p>");
                amb.Documento("maria", "LAB01", "2", "RP", "", mostra: "N");
                Ambiente.Pdf(amb.Pasta + "RP/LAB01/2.pdf");
                amb.Documento("maria", "LAB01", "3", "RP", "", mostra: "N");
                // The spool folder lives under the system temp path, not under amb.Pasta, so it
                // keeps files from earlier runs. The snapshot taken before the run lets the test
                // pick out only the file this run added.
                string spool = Gnostice.PDFOne.PDFPrinter.PDFPrinter.PastaSpool(Captura.Core.Configuracoes.GetDefaultPrinterName());
                Directory.CreateDirectory(spool);
                string[] antes = Directory.GetFiles(spool);

                string html = Imprime(amb, "maria");

                Assert.Contains("<td><img src='" + amb.Pasta + "imagens\\logos\\LAB01.gif'></td>", html);
                Assert.Contains("<b>Laudo 1</b>", html);
                Assert.Contains("<p>Glicemia</p>", html);
                Assert.EndsWith("<p style=\"page-break-before:always;\"></HTML>", html);
                string impresso = Directory.GetFiles(spool).Except(antes).Single();
                Assert.Equal(File.ReadAllBytes(amb.Pasta + "RP/LAB01/2.pdf"), File.ReadAllBytes(impresso));
                // Documents 1 and 2 give the count of 2. Document 3 stays 'N' because
                // RP/LAB01/3.pdf was never created.
                Assert.Equal("2", amb.Valor("SELECT COUNT(*) FROM DOCS WHERE SITUACAO = 'L'"));
                Assert.Equal("N", amb.Valor("SELECT SITUACAO FROM DOCS WHERE DOCUMENTO = '3'"));
                Assert.Contains("Sending HTML file", amb.Log("LogPrinter.txt"));
            }
        }

        /// <summary>
        /// ana has a UsuCli row for LAB01 with a centred logo, a background image and a footer. Her
        /// logo becomes imagens\logos\ana.gif, built from her login. rui has no row, so he gets
        /// LAB02.jpg in a plain paragraph, a white background and no footer.
        /// </summary>
        [Fact]
        public void LogotipoFundoERodapeSeguemOUsuarioEOCliente()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.Usuario("ana", "x", "S", logotipo: "P", posLogo: "", posTitulo: "B");
                amb.Usuario("rui", "x", "S", logotipo: "S");
                amb.Gif("imagens/logos/LAB01.gif");
                amb.Gif("imagens/fundos/fundo-ana.gif");
                amb.Gif("imagens/rodape/rodape-ana.gif");
                new UsuCliDAO().Inserir(new UsuCli { Login = "ana", Cliente = "LAB01", Nome_Fundo = "fundo-ana.gif", Nome_Rodape = "rodape-ana.gif", Pos_Logo = "C", Pos_Rodape = "D" });
                amb.Documento("ana", "LAB01", "1", "RE", "x");
                amb.Documento("rui", "LAB02", "2", "TX", "x");

                string ana = Imprime(amb, "ana");
                Assert.Contains("<td><p align='center'><img src='" + amb.Pasta + "imagens\\logos\\ana.gif'></td>", ana);
                Assert.Contains("<body background='" + amb.Pasta + "imagens\\fundos\\fundo-ana.gif'>", ana);
                Assert.Contains("<div align='right'><img src='" + amb.Pasta + "imagens\\rodape\\rodape-ana.gif'>", ana);
                Assert.Contains("<font color=#008000 face='arial' size='2'><b>Laudo 1</b></font><br>", ana);

                string rui = Imprime(amb, "rui");
                Assert.Contains("<p><img src='" + amb.Pasta + "imagens\\logos\\LAB02.jpg'></p>", rui);
                Assert.Contains("<body bgcolor='#FFFFFF'>", rui);
                Assert.DoesNotContain("rodape", rui);
            }
        }

        /// <summary>
        /// Only LAB01, whose SisLab is "esmvisual " with a trailing space, has the image in its
        /// content replaced by the user's Nome_Logo. LAB02 keeps its own image even though ana also
        /// has a Nome_Logo for LAB02.
        /// </summary>
        [Fact]
        public void TrocaImgEsmVisualTrocaOLogotipoDoLaboratorioPeloDoUsuario()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.Usuario("ana", "x", "S", logotipo: "N");
                new ClientesDAO().Inserir(new Clientes { Cliente = "LAB01", SisLab = "esmvisual " });
                new ClientesDAO().Inserir(new Clientes { Cliente = "LAB02", SisLab = "OUTRO" });
                new UsuCliDAO().Inserir(new UsuCli { Login = "ana", Cliente = "LAB01", Nome_Logo = "meu.gif" });
                new UsuCliDAO().Inserir(new UsuCli { Login = "ana", Cliente = "LAB02", Nome_Logo = "meu.gif" });
                amb.Documento("ana", "LAB01", "1", "RE", "<img src='imagens/logos/lab01.gif'>");
                amb.Documento("ana", "LAB02", "2", "RE", "<img src='imagens/logos/lab02.jpg'>");

                string html = Imprime(amb, "ana");
                Assert.Contains("<img src='imagens/logos/meu.gif'>", html);
                Assert.Contains("<img src='imagens/logos/lab02.jpg'>", html);
            }
        }

        /// <summary>
        /// Titulo and DataInclusao are set first because the repeated header embeds both.
        /// </summary>
        [Fact]
        public void InsereQuebraRepeteCabecalhoERodapeEmCadaQuebra()
        {
            using (Ambiente amb = new Ambiente())
            {
                string rodape = amb.Gif("imagens/rodape/r.gif");
                AcaoDocAutomatico acao = new AcaoDocAutomatico();
                acao.Titulo = "T";
                acao.DataInclusao = "14/12/2026";
                string quebra = "<br style='page-break-before:always;'>";
                string texto = "A" + quebra + "B" + quebra.Replace('\'', '"') + "C";
                string div = "<div style='page-break-before:always;'>&nbsp;</div>";
                string cabecalho = "<table width='100%'><tr><td></td><td align='right'><img src='logo.gif'></td></tr></table>"
                    + "<font color=#008000 face='arial' size='2'><b>T</b></font><br><font face='arial' size='2'><b>Data do Envio: </b>14/12/2026</font>";
                string pe = "<div align='left'><img src='" + rodape + "'></div>";

                // With "S", only the first break, written with single quotes, is replaced by
                // footer, div and header; the double-quoted one is left as it is. With "N", every
                // break becomes the bare div. Text with no break comes back unchanged.
                Assert.Equal("A" + pe + div + cabecalho + "B" + quebra.Replace('\'', '"') + "C",
                    acao.InsereQuebra("D", "B", "S", "T", "logo.gif", rodape, texto));
                Assert.Equal("A" + div + "B" + div + "C",
                    acao.InsereQuebra("E", "D", "N", "T", "logo.gif", rodape, "A" + quebra + "B" + quebra + "C"));
                Assert.Equal("sem quebra", acao.InsereQuebra("E", "D", "S", "T", "logo.gif", rodape, "sem quebra"));
            }
        }
    }
}
