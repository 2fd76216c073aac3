/*
 * Covers the tools and file-menu flows: capturing documents with a password and start date,
 * changing the password, user properties, per-lab personalization, the run time, the print header
 * and footer editor, backup and restore, the update check, Criptografa, and the default
 * configuration files. DadosDoServico builds a service folder with user ana/abc, a given version,
 * and two laudos dated yesterday and the day before; only document 1 has a content file.
 * Dialog-driven screens are answered by Dialogos callbacks that fill fields and press buttons.
 * Results are read back from DOCS, UsuarioDAO, UsuCliDAO, the saved configuration values and the
 * current user's registry.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Captura.Core.Services;
using Microsoft.Win32;
using Xunit;

namespace Captura.Tests
{
    public class FerramentasTestes
    {
        /// <summary>Escreve o caminho no diálogo de arquivo do Mono e confirma.</summary>
        static void EscolheArquivo(Form dialogo, string caminho)
        {
            // The exact-type check excludes ComboBox subclasses, so only a plain editable combo
            // matches. Single throws if the dialog has none or more than one.
            dialogo.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = caminho;
            dialogo.Controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        static string DadosDoServico(string versao)
        {
            string dados = Path.Combine(Path.GetTempPath(), "servico-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dados, "LAB01"));
            File.WriteAllText(Path.Combine(dados, "usuarios.txt"), "ana;abc\n");
            File.WriteAllText(Path.Combine(dados, "versao.txt"), versao + "\n");
            // The capture below starts yesterday, so only "Ontem" falls inside its period and the
            // log reports one document.
            File.WriteAllText(Path.Combine(dados, "laudos.txt"),
                "ana;LAB01;SIS;1;TX;Ontem;" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + " 10:00;T;S\n" +
                "ana;LAB01;SIS;2;TX;Anteontem;" + DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd") + " 10:00;T;S\n");
            File.WriteAllText(Path.Combine(dados, "LAB01", "1.txt"), "UM");
            return dados;
        }

        [Fact]
        public void CapturarDocumentosPedeASenhaRecebeOPeriodoEMostraOLog()
        {
            using (Ambiente amb = new Ambiente())
            {
                amb.IniciaServico(DadosDoServico("2.00"));
                amb.Usuario("ana", "abc");
                Dialogos d = null;
                string log = null;
                int listados = -1;
                CapturaTestes.ComPrincipal(amb, "ana", (principal, docs) =>
                {
                    d = new Dialogos(f =>
                    {
                        frmAutenticacao aut = f as frmAutenticacao;
                        if (aut != null)
                        {
                            // The first click, with no password, and the second, with "errada",
                            // each give "Senha inválida!". The third click uses the right password
                            // and yesterday as the start date.
                            aut.cmdOk.PerformClick();
                            aut.txtSenha.Text = "errada";
                            aut.cmdOk.PerformClick();
                            aut.txtSenha.Text = "abc";
                            aut.dtpInicio.Value = DateTime.Today.AddDays(-1);
                            aut.cmdOk.PerformClick();
                        }
                        else if (f is frmLogExecucao)
                        {
                            // The log text is captured before the window is closed.
                            log = ((frmLogExecucao)f).txtLog.Text;
                            f.Close();
                        }
                        else if (!(f is frmBuscaLaudos))
                            f.DialogResult = DialogResult.OK;
                    });
                    // The first item of the File menu starts the capture.
                    principal.mnuArquivo.DropDownItems[0].PerformClick();
                    listados = docs.LVDocs.Items.Count;
                    d.Dispose();
                });
                Assert.Equal(new[] { "Senha inválida!", "Senha inválida!" }, d.Mensagens);
                Assert.Contains("ana - 1 documento(s) recebido(s)", log);
                Assert.Equal(1, listados);
                // The received document lands in folder 0, unread, with the content of its service
                // file.
                Assert.Equal("UM", amb.Valor("SELECT CONTEUDO FROM DOCS WHERE PASTA = 0 AND SITUACAO = 'N'"));
            }
        }

        [Fact]
        public void NovaSenhaPropriedadesPersonalizacaoEHorario()
        {
            using (Ambiente amb = new Ambiente())
            {
                string dados = DadosDoServico("2.00");
                amb.IniciaServico(dados);
                amb.Usuario("ana", "abc");
                amb.Gif("imagens/logos/meu.gif");
                new UsuCliDAO().Inserir(new UsuCli { Login = "ana", Cliente = "LAB01" });
                amb.Documento("ana", "LAB01", "1", "RE", "x");
                Dialogos d = null;
                CapturaTestes.ComPrincipal(amb, "ana", (principal, docs) =>
                {
                    d = new Dialogos(f =>
                    {
                        frmNovaSenha senha = f as frmNovaSenha;
                        frmPropUsu prop = f as frmPropUsu;
                        frmPersonalDocs pers = f as frmPersonalDocs;
                        frmHorarioExecucao hora = f as frmHorarioExecucao;
                        if (senha != null)
                        {
                            // A wrong current password gives the first message. A mismatched
                            // confirmation gives the second.
                            senha.txtAtual.Text = "xyz";
                            senha.cmdOk.PerformClick();
                            senha.txtAtual.Text = "abc";
                            senha.txtNova.Text = "nova1";
                            senha.txtConfirma.Text = "nova2";
                            senha.cmdOk.PerformClick();
                            senha.txtConfirma.Text = "nova1";
                            // The service's users file is changed so the service rejects the
                            // current password, which gives "Usuário ou senha inválidos".
                            File.WriteAllText(Path.Combine(dados, "usuarios.txt"), "ana;outra\n");
                            senha.cmdOk.PerformClick();
                            // The file is restored so the last click succeeds with "Senha
                            // alterada.".
                            File.WriteAllText(Path.Combine(dados, "usuarios.txt"), "ana;abc\n");
                            senha.cmdOk.PerformClick();
                        }
                        else if (prop != null)
                        {
                            prop.chkImpressao.Checked = true;
                            prop.cboLogotipo.SelectedItem = "S";
                            prop.cboPosLogo.SelectedItem = "";
                            prop.cboPosTitulo.SelectedItem = "E";
                            // Index 1 of the entry-folder list is saved as Pasta_entrada 1.
                            prop.cboPastaEntrada.SelectedIndex = 1;
                            prop.cmdOk.PerformClick();
                        }
                        else if (pers != null)
                        {
                            pers.txtLogo.Text = "meu.gif";
                            pers.txtFundo.Text = "fundo.gif";
                            pers.txtRodape.Text = "rodape.gif";
                            pers.cboPosLogo.SelectedItem = "D";
                            pers.cboPosRodape.SelectedItem = "C";
                            // Saving shows the personalization message for LAB01. The window stays
                            // open until it is closed by hand.
                            pers.cmdSalvar.PerformClick();
                            pers.Close();
                        }
                        else if (hora != null)
                        {
                            // 7.5 hours after midnight is saved as "07:30".
                            hora.dtpHorario.Value = DateTime.Today.AddHours(7.5);
                            hora.cmdOk.PerformClick();
                        }
                        else
                            f.DialogResult = DialogResult.OK;
                    });
                    CapturaApp.NovaSenha();
                    CapturaApp.PropriedadesUsuario();
                    CapturaApp.PersonalizarDocumento();
                    CapturaApp.HorarioExecucao("Configuracao", "Horario Execucao");
                    docs.LVDocs.Items[0].Selected = true;
                    // Viewing the RE document after personalization writes HTML with meu.gif in
                    // the right-aligned cell.
                    CapturaApp.VisualizarDocumento(docs.LVDocs.SelectedItems);
                    d.Dispose();
                });
                Assert.Equal(new[] { "A senha atual não confere.", "A nova senha e a confirmação não conferem.", "Usuário ou senha inválidos", "Senha alterada.", "Personalização do laboratório LAB01 gravada." }, d.Mensagens);
                // A capture with the new password afterwards replaces document 1's content with
                // the service's "UM".
                new CommandHandler().Run(new BuscarLaudos(true, "ana", "nova1", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd HH:mm"), DateTime.Now.ToString("yyyy-MM-dd HH:mm"), CapturaApp.CD_SISTEMA, "2.00", CapturaApp.ID_SISTEMA));
                Assert.Equal("UM", amb.Valor("SELECT CONTEUDO FROM DOCS WHERE DOCUMENTO = '1'"));
                Usuario ana = new UsuarioDAO().Obter("ana");
                // The fields join as nova1, S, S, an empty logo position shown as "-", E and 1.
                Assert.Equal("nova1 S S - E 1", string.Join(" ", ana.Senha, ana.ImpressaoAutomatica, ana.Logotipo, ana.Posicao_logo + "-", ana.Posicao_titulo, ana.Pasta_entrada));
                UsuCli lab = new UsuCliDAO().Obter("ana", "LAB01");
                Assert.Equal("meu.gif fundo.gif rodape.gif D C", string.Join(" ", lab.Nome_Logo, lab.Nome_Fundo, lab.Nome_Rodape, lab.Pos_Logo, lab.Pos_Rodape));
                Assert.Equal("07:30", CapturaApp.PegaConfiguracoes("Configuracao", "Horario Execucao"));
                string html = File.ReadAllText(Directory.GetFiles(amb.Pasta, "ana*.html").Single());
                Assert.Contains("<td align='right'><img src='" + amb.Pasta + "imagens\\logos\\meu.gif'></td>", html);
            }
        }

        [Fact]
        public void ConfigurarImpressaoColocaERetiraItensEGravaOPageSetup()
        {
            using (Ambiente amb = new Ambiente())
            {
                string[] depoisDeRetirar = null, semNumeracao = null;
                Tela.Executa(() =>
                {
                    frmEditAtributos tela = new frmEditAtributos();
                    tela.Show();
                    // With empty header slots there is nothing to remove, so the remove button
                    // starts disabled.
                    Assert.False(tela.cmdRemCabecalho.Enabled);
                    tela.lstOpcoes.SelectedItem = "Numeração da Página";
                    tela.cmdAdCabecalho.PerformClick();
                    tela.lstOpcoes.SelectedItem = "Título";
                    tela.cmdAdCabecalho.PerformClick();
                    // Adding the page number and then the title fills both header slots: "Título"
                    // on the left and "Página 1 de N" on the right. Both slots full disables the
                    // add button.
                    Assert.Equal("Título|Página 1 de N", tela.lblEsqCab.Text + "|" + tela.lblDirCab.Text);
                    Assert.False(tela.cmdAdCabecalho.Enabled);
                    tela.cmdRemCabecalho.PerformClick();
                    // One removal returns "Título" to the options list and leaves "Página 1 de N"
                    // on the left with the right slot empty.
                    depoisDeRetirar = tela.lstOpcoes.Items.Cast<string>().Concat(new[] { tela.lblEsqCab.Text, tela.lblDirCab.Text }).ToArray();
                    tela.cmdRemCabecalho.PerformClick();
                    // The second removal returns the page-number option under its list name,
                    // "Numeração da Página".
                    semNumeracao = tela.lstOpcoes.Items.Cast<string>().ToArray();
                    tela.lstOpcoes.SelectedItem = "Data de Impressão";
                    tela.cmdAdRodape.PerformClick();
                    tela.lstOpcoes.SelectedItem = "Branco";
                    tela.cmdAdRodape.PerformClick();
                    tela.lstOpcoes.SelectedItem = "Numeração da Página";
                    tela.cmdAdRodape.PerformClick();
                    // After three footer additions the add button is disabled. One removal and
                    // re-adding "Branco" leaves the footer as checked below.
                    Assert.False(tela.cmdAdRodape.Enabled);
                    tela.cmdRemRodape.PerformClick();
                    tela.lstOpcoes.SelectedItem = "Branco";
                    tela.cmdAdRodape.PerformClick();
                    tela.lstOpcoes.SelectedItem = "Numeração da Página";
                    tela.cmdAdCabecalho.PerformClick();
                    tela.lstOpcoes.SelectedItem = "Branco";
                    tela.cmdAdCabecalho.PerformClick();
                    tela.lstOpcoes.SelectedItem = "Título";
                    tela.cmdAdCabecalho.PerformClick();
                    // The header is full again after three additions, so its add button is
                    // disabled before OK saves.
                    Assert.False(tela.cmdAdCabecalho.Enabled);
                    tela.cmdOk.PerformClick();
                });
                Assert.Equal(new[] { "Título", "Data de Impressão", "Branco", "Página 1 de N", "" }, depoisDeRetirar);
                Assert.Equal(new[] { "Título", "Data de Impressão", "Branco", "Numeração da Página" }, semNumeracao);
                Assert.Equal("Título", CapturaApp.PegaConfiguracoes("Configuracao\\Cabecalho", "Esquerda"));
                Assert.Equal("Página 1 de N", CapturaApp.PegaConfiguracoes("Configuracao\\Cabecalho", "Direita"));
                Assert.Equal("", CapturaApp.PegaConfiguracoes("Configuracao\\Rodape", "Esquerda"));
                // The right footer slot is stored as the formatted date, not as the option name.
                Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), CapturaApp.PegaConfiguracoes("Configuracao\\Rodape", "Direita"));
                // OK also writes matching header and footer strings to the PageSetup key in the
                // current user's registry.
                RegistryKey pagina = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\PageSetup");
                Assert.Equal("&w&bPágina &p de &P", pagina.GetValue("header"));
                Assert.Equal("&b&d", pagina.GetValue("footer"));

                Tela.Executa(() =>
                {
                    frmEditAtributos tela = new frmEditAtributos();
                    tela.Show();
                    // On reopening, the options already placed are left out of the list, so only
                    // "Branco" remains.
                    depoisDeRetirar = tela.lstOpcoes.Items.Cast<string>().ToArray();
                    Assert.False(tela.cmdAdCabecalho.Enabled);
                    Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), tela.lblDirRod.Text);
                });
                Assert.Equal(new[] { "Branco" }, depoisDeRetirar);
            }
        }

        [Fact]
        public void CopiaDeSegurancaERestauracao()
        {
            using (Ambiente amb = new Ambiente())
            {
                string copia = amb.Pasta + "copia.bkp";
                amb.Usuario("ana", "abc");
                Dialogos d = null;
                int escolhas = 0;
                Tela.Executa(() =>
                {
                    d = new Dialogos(f =>
                    {
                        // Message boxes are answered Yes. File dialogs get copia.txt the first
                        // time and copia.bkp after that.
                        if (Dialogos.EhMensagem(f))
                            f.DialogResult = DialogResult.Yes;
                        else
                            EscolheArquivo(f, escolhas++ == 0 ? amb.Pasta + "copia.txt" : copia);
                    });
                    // The first backup, to copia.txt, is refused with the ".bkp" message and no
                    // file is written. The second, to copia.bkp, succeeds.
                    CapturaApp.GerarCopiaSeguranca();
                    CapturaApp.GerarCopiaSeguranca();
                    // rui is added after the backup, so a restore that takes effect would remove
                    // him.
                    amb.Usuario("rui", "x");
                    CapturaApp.RestaurarCopiaSeguranca();
                    d.Dispose();
                });
                Assert.Equal("Só é permitido selecionar arquivos com extensão \".bkp\"!", d.Mensagens[0]);
                Assert.StartsWith("Você está prestes a restaurar a cópia de backup", d.Mensagens[1]);
                Assert.StartsWith("O sistema será finalizado agora.", d.Mensagens[2]);
                Assert.False(File.Exists(amb.Pasta + "copia.txt"));
                // Right after the restore the database still has both users; the old file is kept
                // as SLCaptura.old.
                Assert.Equal("2", amb.Valor("SELECT COUNT(*) FROM USUARIO"));
                Assert.True(File.Exists(amb.Pasta + "SLCaptura.old"));

                // InicializaDB applies the pending restore, which leaves only ana. Afterwards the
                // pending backup path reads as empty.
                CapturaApp.InicializaDB();
                Assert.Equal("ana", amb.Valor("SELECT GROUP_CONCAT(LOGIN) FROM USUARIO"));
                string backup = "", banco = "";
                CapturaApp.PegaPathRecuperarDB(ref backup, ref banco);
                Assert.Equal("", backup);
            }
        }

        [Fact]
        public void VerificarAtualizacaoComparaComAVersaoDoServico()
        {
            using (Ambiente amb = new Ambiente())
            {
                string dados = DadosDoServico("2.10");
                amb.IniciaServico(dados);
                amb.Usuario("ana", "abc");
                Dialogos d = null;
                CapturaTestes.ComPrincipal(amb, "ana", (principal, docs) =>
                {
                    d = new Dialogos(f => f.DialogResult = DialogResult.OK);
                    // Item 6 of the tools menu is the update check. Service version 2.10 is newer
                    // than the installed 2.00.
                    principal.mnuFerramentas.DropDownItems[6].PerformClick();
                    // With the service also at 2.00, the installed version is reported as the
                    // latest.
                    File.WriteAllText(Path.Combine(dados, "versao.txt"), "2.00");
                    principal.mnuFerramentas.DropDownItems[6].PerformClick();
                    // With a local password the service rejects, the check shows only the
                    // authentication error.
                    amb.Sql("UPDATE USUARIO SET SENHA = 'errada'");
                    principal.mnuFerramentas.DropDownItems[6].PerformClick();
                    d.Dispose();
                });
                Assert.Equal(new[] { "Existe uma nova versão disponível: 2.10. Versão instalada: 2.00.", "A versão instalada (2.00) é a mais recente.", "Usuário ou senha inválidos" }, d.Mensagens);
            }
        }

        [Fact]
        public void CriptografaEConfiguracoesPadrao()
        {
            CapturaApp app = new CapturaApp();
            // The expected strings are fixed outputs. A third argument of 2 or 9 characters gives
            // an empty result, while the 3-character ones produce output.
            Assert.Equal("30303nrirgrrin", app.Criptografa("cab", "ana", "abc"));
            Assert.Equal("", app.Criptografa("c", "u", "ab"));
            Assert.Equal("", app.Criptografa("c", "u", "123456789"));
            Assert.Equal("31001n0123456789l1!", app.Criptografa("c", "0123456789", "x1!"));

            using (Ambiente amb = new Ambiente())
            {
                CapturaApp.AppPath = amb.Pasta;
                // With no configuration yet, defaults are returned: ComposicaoNome "C" and an
                // empty PathDestino.
                System.Xml.XmlElement exporta = (System.Xml.XmlElement)CapturaApp.PegaConfiguracao().SelectSingleNode("/Settings/Configuracao");
                Assert.Equal("C|", exporta.GetAttribute("ComposicaoNome") + "|" + exporta.GetAttribute("PathDestino"));
                System.Xml.XmlElement proxy = (System.Xml.XmlElement)CapturaApp.PegaConfiguracaoProxy().SelectSingleNode("/ProxySettings/Configuracao");
                Assert.Equal("N|N||||", string.Join("|", new[] { "UsaProxy", "IntegradaWindows", "HTTP", "Porta", "Usuario", "Senha" }.Select(proxy.GetAttribute)));
                // Reading the proxy configuration leaves Captura.proxy.xml in the application
                // folder.
                Assert.True(File.Exists(amb.Pasta + "Captura.proxy.xml"));
                // A second read does not add a second Configuracao element.
                Assert.Null(CapturaApp.PegaConfiguracao().SelectSingleNode("/Settings/Configuracao[2]"));
            }
        }
    }
}
