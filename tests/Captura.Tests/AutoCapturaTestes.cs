/*
 * Runs the automatic capture window and the BuscarLaudos command against a simulated service whose
 * data folder is rebuilt for every test. DadosDoServico writes a users file, a version and five
 * laudos with their content files: three for maria dated today, one for maria dated yesterday, and
 * one for joao dated today. amb.IniciaServico points the environment at that folder. Which local
 * users authenticate depends on the passwords given to amb.Usuario compared with that users file.
 * The tests then read DOCS rows, the execution and printer logs, the spool folder and the
 * generated HTML.
 */
using System;
using System.Collections.Generic;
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
    public class AutoCapturaTestes
    {
        /// <summary>
        /// Shared date prefix for the fixture rows and for the search period, so that rows stamped
        /// Hoje 00:01 to 00:04 fall inside a window that starts at Hoje 00:00.
        /// </summary>
        static readonly string Hoje = DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>Pasta de dados do serviço: maria (senha certa) e joao (senha local errada), laudos RP, RE e texto de hoje e um de ontem.</summary>
        static string DadosDoServico()
        {
            // A GUID-named folder under the temp path keeps each test's service data separate from
            // every other run.
            string dados = Path.Combine(Path.GetTempPath(), "servico-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dados, "LAB01"));
            // The service accepts joao only with "certa". The tests register joao locally with
            // "errada", so only maria gets through.
            File.WriteAllText(Path.Combine(dados, "usuarios.txt"), "joao;certa\nmaria;senha1\n");
            File.WriteAllText(Path.Combine(dados, "versao.txt"), "2.10\n");
            // The fifth field is the type that decides where content is stored; the test below
            // expects RP laudo 1001 at RP/LAB01/1001.pdf. Row 1000 is dated yesterday and row 2001
            // belongs to joao, so neither should ever reach DOCS.
            File.WriteAllText(Path.Combine(dados, "laudos.txt"),
                "maria;LAB01;ESMVISUAL;1001;RP;Hemograma;" + Hoje + " 00:01;T;S\n" +
                "maria;LAB01;ESMVISUAL;1002;RE;Glicemia;" + Hoje + " 00:02;H;S\n" +
                "maria;LAB01;ESMVISUAL;1003;TX;Colesterol;" + Hoje + " 00:03;T;S\n" +
                "maria;LAB01;ESMVISUAL;1000;TX;Urina;" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + " 10:00;T;S\n" +
                "joao;LAB01;ESMVISUAL;2001;TX;Creatinina;" + Hoje + " 00:04;T;S\n");
            Ambiente.Pdf(Path.Combine(dados, "LAB01", "1001.pdf"));
            File.WriteAllText(Path.Combine(dados, "LAB01", "1002.txt"), "<p>Glicemia 92 mg/dL</p>");
            File.WriteAllText(Path.Combine(dados, "LAB01", "1003.txt"), "COLESTEROL 180 mg/dL");
            File.WriteAllText(Path.Combine(dados, "LAB01", "1000.txt"), "URINA");
            File.WriteAllText(Path.Combine(dados, "LAB01", "2001.txt"), "CREATININA");
            return dados;
        }

        /// <summary>
        /// Returns every file under the temp "spool" folder, or an empty array when the folder
        /// doesn't exist yet. Callers take the difference between a list made before the run and
        /// one made after to find the newly printed files.
        /// </summary>
        static string[] Spool()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "spool");
            return Directory.Exists(pasta) ? Directory.GetFiles(pasta, "*", SearchOption.AllDirectories) : new string[0];
        }

        [Fact]
        public void SemUsuarioAvisaENaoRecebeNada()
        {
            using (Ambiente amb = new Ambiente())
            {
                Dialogos d = null;
                Tela.Executa(() =>
                {
                    d = new Dialogos(f => f.DialogResult = DialogResult.OK);
                    frmAutoCaptura form = new frmAutoCaptura();
                    form.Show();
                    form.Dispose();
                    d.Dispose();
                });
                // With no user registered, the warning is the only dialog shown, and nothing is
                // stored or logged.
                Assert.Equal(new[] { "Não existe nenhum Usuario cadastrado!" }, d.Mensagens);
                Assert.Equal("0", amb.Valor("SELECT COUNT(*) FROM DOCS"));
                Assert.Equal("", amb.Log("LogExecucao.txt"));
            }
        }

        [Fact]
        public void RecebeOsLaudosDeHojeEImprimeOsDoUsuarioComImpressaoAutomatica()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.IniciaServico(DadosDoServico());
                // joao is registered with a password the service rejects, to show that one failed
                // login is logged and does not stop maria's capture.
                amb.Usuario("joao", "errada", "S");
                amb.Usuario("maria", "senha1", "S");
                amb.Gif("imagens/logos/LAB01.gif");
                amb.Gif("imagens/rodape/LAB01-rodape.gif", 80);
                string[] antes = Spool();

                frmAutoCaptura form = null;
                Tela.Executa(() =>
                {
                    form = new frmAutoCaptura();
                    form.Show();
                    // The form closes itself at the end of the automatic run, so waiting for
                    // IsDisposed marks the point where all results are final.
                    Tela.Espera(() => form.IsDisposed);
                });

                // Only maria's three laudos from today are stored, all in folder 0 and all with
                // situation 'L'.
                Assert.Equal("3", amb.Valor("SELECT COUNT(*) FROM DOCS WHERE LOGIN = 'maria' AND PASTA = 0 AND SITUACAO = 'L'"));
                Assert.Equal("0", amb.Valor("SELECT COUNT(*) FROM DOCS WHERE DOCUMENTO IN ('1000', '2001')"));
                Assert.True(File.Exists(amb.Pasta + "RP/LAB01/1001.pdf"));
                Assert.Equal("ESMVISUAL", amb.Valor("SELECT SISLAB FROM CLIENTES WHERE CLIENTE = 'LAB01'"));
                Assert.Equal("1", amb.Valor("SELECT COUNT(*) FROM USUCLI WHERE LOGIN = 'maria' AND CLIENTE = 'LAB01'"));
                // The status label keeps the last progress text after the run ends.
                Assert.Equal("Recebendo documento 3 de 3", form.lblEnviando.Text);

                string log = amb.Log("LogExecucao.txt");
                Assert.Contains("joao - Erro: Usuário ou senha inválidos", log);
                Assert.Contains("maria - 3 documento(s) recebido(s)", log);

                // Exactly one new spool file appears. The HTML laudo is sent by a separate route,
                // which the printer log below records.
                string[] impressos = Spool().Except(antes).ToArray();
                Assert.Single(impressos);
                using (PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(impressos[0], PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                    Assert.Equal(2, pdf.Pages[0].Resources.Elements.GetDictionary("/XObject").Elements.Count);

                // Code page 28591 is ISO-8859-1. Reading with it lets the accented text in the
                // generated HTML match the expected strings.
                string html = File.ReadAllText(Directory.GetFiles(amb.Pasta, "maria*.html").Single(), Encoding.GetEncoding(28591));
                Assert.Contains("<TITLE>Glicemia</TITLE>", html);
                Assert.Contains("imagens\\logos\\LAB01.gif", html);
                Assert.Contains("imagens\\rodape\\LAB01-rodape.gif", html);
                Assert.Contains("Data do Envio: </b>", html);
                string printer = amb.Log("LogPrinter.txt");
                Assert.Contains("Sending print", printer);
                Assert.Contains("Sending HTML file", printer);
            }
        }

        [Fact]
        public void BuscarLaudosNaoRepeteDocumentoJaGuardadoSalvoNoTesteDeNovo()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.IniciaServico(DadosDoServico());
                // pastaEntrada 1 makes folder 1 the destination for received documents, which the
                // later PASTA = 1 counts rely on.
                amb.Usuario("maria", "senha1", pastaEntrada: 1);
                string inicio = Hoje + " 00:00", fim = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                Label label = new Label();
                ProgressBar barra = new ProgressBar();
                // The first run reports its progress through the label and bar: three documents
                // give a maximum of 3 and the text "3 de 3".
                BuscarLaudos busca = new BuscarLaudos(false, "maria", "senha1", inicio, fim, frmAutoCaptura.CD_SISTEMA, "2.00", frmAutoCaptura.ID_SISTEMA);
                busca.LabelStatus = label;
                busca.ProgressStatus = barra;
                new CommandHandler().Run(busca);
                Assert.Equal("Recebendo documento 3 de 3", label.Text);
                Assert.Equal(3, barra.Value);
                Assert.Equal(3, barra.Maximum);
                // All rows are marked read, so the next runs show whether each row was rewritten:
                // a rewritten row would go back to 'N'.
                amb.Sql("UPDATE DOCS SET SITUACAO = 'L'");

                // With the first argument false, documents already stored are skipped, so all rows
                // stay 'L' and the log reports 0 received.
                new CommandHandler().Run(new BuscarLaudos(false, "maria", "senha1", inicio, fim, frmAutoCaptura.CD_SISTEMA, "2.00", frmAutoCaptura.ID_SISTEMA));
                Assert.Equal("3", amb.Valor("SELECT COUNT(*) FROM DOCS WHERE PASTA = 1 AND SITUACAO = 'L'"));
                // With the first argument true, the same three documents are received again. Their
                // situation returns to 'N' and their content is reloaded from the service files.
                new CommandHandler().Run(new BuscarLaudos(true, "maria", "senha1", inicio, fim, frmAutoCaptura.CD_SISTEMA, "2.00", frmAutoCaptura.ID_SISTEMA));
                Assert.Equal("3", amb.Valor("SELECT COUNT(*) FROM DOCS WHERE PASTA = 1 AND SITUACAO = 'N'"));
                Assert.Equal("COLESTEROL 180 mg/dL", amb.Valor("SELECT CONTEUDO FROM DOCS WHERE DOCUMENTO = '1003'"));
                string[] log = amb.Log("LogExecucao.txt").Trim().Split('\n');
                Assert.EndsWith("maria - 0 documento(s) recebido(s)", log[1]);
                Assert.EndsWith("maria - 3 documento(s) recebido(s)", log[2]);
            }
        }
    }
}
