using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Captura.Core.DAO;
using Captura.Core.Dominio;
using Microsoft.Win32;
using Xunit;

namespace Captura.Tests
{
    public class FerramentasTestes
    {
        /// <summary>Escreve o caminho no diálogo de arquivo do Mono e confirma.</summary>
        static void EscolheArquivo(Form dialogo, string caminho)
        {
            dialogo.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = caminho;
            dialogo.Controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        static string DadosDoServico(string versao)
        {
            string dados = Path.Combine(Path.GetTempPath(), "servico-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dados, "LAB01"));
            File.WriteAllText(Path.Combine(dados, "usuarios.txt"), "ana;abc\n");
            File.WriteAllText(Path.Combine(dados, "versao.txt"), versao + "\n");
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
                            aut.cmdOk.PerformClick();
                            aut.txtSenha.Text = "errada";
                            aut.cmdOk.PerformClick();
                            aut.txtSenha.Text = "abc";
                            aut.dtpInicio.Value = DateTime.Today.AddDays(-1);
                            aut.cmdOk.PerformClick();
                        }
                        else if (f is frmLogExecucao)
                        {
                            log = ((frmLogExecucao)f).txtLog.Text;
                            f.Close();
                        }
                        else if (!(f is frmBuscaLaudos))
                            f.DialogResult = DialogResult.OK;
                    });
                    principal.mnuArquivo.DropDownItems[0].PerformClick();
                    listados = docs.LVDocs.Items.Count;
                    d.Dispose();
                });
                Assert.Equal(new[] { "Senha inválida!", "Senha inválida!" }, d.Mensagens);
                Assert.Contains("ana - 1 documento(s) recebido(s)", log);
                Assert.Equal(1, listados);
                Assert.Equal("UM", amb.Valor("SELECT CONTEUDO FROM DOCS WHERE PASTA = 0 AND SITUACAO = 'N'"));
            }
        }

        [Fact]
        public void NovaSenhaPropriedadesPersonalizacaoEHorario()
        {
            using (Ambiente amb = new Ambiente())
            {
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
                            senha.txtAtual.Text = "xyz";
                            senha.cmdOk.PerformClick();
                            senha.txtAtual.Text = "abc";
                            senha.txtNova.Text = "nova1";
                            senha.txtConfirma.Text = "nova2";
                            senha.cmdOk.PerformClick();
                            senha.txtConfirma.Text = "nova1";
                            senha.cmdOk.PerformClick();
                        }
                        else if (prop != null)
                        {
                            prop.chkImpressao.Checked = true;
                            prop.cboLogotipo.SelectedItem = "S";
                            prop.cboPosLogo.SelectedItem = "";
                            prop.cboPosTitulo.SelectedItem = "E";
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
                            pers.cmdSalvar.PerformClick();
                            pers.Close();
                        }
                        else if (hora != null)
                        {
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
                    CapturaApp.VisualizarDocumento(docs.LVDocs.SelectedItems);
                    d.Dispose();
                });
                Assert.Equal(new[] { "A senha atual não confere.", "A nova senha e a confirmação não conferem.", "Senha alterada.", "Personalização do laboratório LAB01 gravada." }, d.Mensagens);
                Usuario ana = new UsuarioDAO().Obter("ana");
                Assert.Equal("nova1 S S - E 1", string.Join(" ", ana.Senha, ana.ImpressaoAutomatica, ana.Logotipo, ana.Posicao_logo + "-", ana.Posicao_titulo, ana.Pasta_entrada));
                UsuCli lab = new UsuCliDAO().Obter("ana", "LAB01");
                Assert.Equal("meu.gif fundo.gif rodape.gif D C", string.Join(" ", lab.Nome_Logo, lab.Nome_Fundo, lab.Nome_Rodape, lab.Pos_Logo, lab.Pos_Rodape));
                Assert.Equal("07:30", CapturaApp.PegaConfiguracoes("Configuracao", "Horario Execucao"));
                string html = File.ReadAllText(Directory.GetFiles(amb.Pasta, "ana*.html").Single());
                Assert.Contains("<td align='right'><img src='" + amb.Pasta + "imagens\\logos\\meu.gif'></td>", html);
            }
        }
    }
}
