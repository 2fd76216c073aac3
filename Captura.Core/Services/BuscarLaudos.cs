/*
 * Downloads a user's reports from the web service and stores them locally. It authenticates,
 * fetches an XML list for the date range, then fetches each report's PDF or text before writing
 * its DOCS row. Missing CLIENTES and USUCLI rows are created along the way. Progress goes to the
 * optional label and bar, and results and errors go to LogExecucao.txt, so no exception leaves
 * Execute.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using AutoCaptura.producao;
using Captura.Core.DAO;
using Captura.Core.Dominio;

namespace Captura.Core.Services
{
    /// <summary>
    /// Recebe do serviço do laboratório os laudos do usuário no período e os grava na pasta de entrada.
    /// </summary>
    public class BuscarLaudos : Command
    {
        /// <summary>
        /// When true, reports already stored are fetched again and replace the stored copy; when
        /// false they are skipped.
        /// </summary>
        private bool _localtestedenovo;
        private string _login, _senha, _dtinc, _dtfim, _cdSistema, _versao;
        private int _idSistema;
        /// <summary>
        /// Optional; when left null, status is not shown.
        /// </summary>
        public Label LabelStatus;
        public ProgressBar ProgressStatus;

        public BuscarLaudos(bool localtestedenovo, string login, string senha, string dtinc, string dtfim, string cdSistema, string versao, int idSistema)
        {
            _localtestedenovo = localtestedenovo;
            _login = login;
            _senha = senha;
            _dtinc = dtinc;
            _dtfim = dtfim;
            _cdSistema = cdSistema;
            _versao = versao;
            _idSistema = idSistema;
        }

        /// <summary>
        /// An empty URL setting keeps the address built into the proxy class. VerificaAtualizacao
        /// uses this method too.
        /// </summary>
        public static EnvioFrontEnd CriaServico()
        {
            EnvioFrontEnd servico = new EnvioFrontEnd();
            string url = Configuracoes.PegaUrlWebService();
            if (url != "")
                servico.Url = url;
            return servico;
        }

        public override void Execute()
        {
            try
            {
                EnvioFrontEnd servico = CriaServico();
                int idusua = 0, sessao = 0;
                string strCripto = "", strErro = "", listadoc = "";

                MostraStatus("Autenticando " + _login + "...", 0, 0);
                // idusua and sessao come back from authentication and are passed to every later
                // call. Any text in strErro ends the run after logging.
                servico.Autenticacao(_idSistema, _cdSistema, _login, _senha, "", _versao, ref idusua, ref sessao, "", "", "", ref strCripto, ref strErro);
                if (strErro != "")
                {
                    GravaLog("Erro: " + strErro);
                    return;
                }

                servico.BuscaInfoDosLaudos(sessao, _idSistema, idusua, _dtinc, _dtfim, "", ref listadoc, ref strErro);
                if (strErro != "")
                {
                    GravaLog("Erro: " + strErro);
                    return;
                }

                XmlDocument xml = new XmlDocument();
                // A malformed list makes LoadXml throw, which lands in the catch and is logged.
                // Each laudo element carries its data as attributes.
                xml.LoadXml(listadoc);
                XmlNodeList laudos = xml.SelectNodes("/laudos/laudo");

                DocsDAO docsDAO = new DocsDAO();
                ClientesDAO clientesDAO = new ClientesDAO();
                UsuCliDAO usuCliDAO = new UsuCliDAO();
                // Null when the login is not in USUARIO, and documents then go to folder 0.
                Usuario usuario = new UsuarioDAO().Obter(_login);
                int recebidos = 0;
                for (int i = 0; i < laudos.Count; i++)
                {
                    XmlElement laudo = (XmlElement)laudos[i];
                    string cliente = laudo.GetAttribute("cliente");
                    string documento = laudo.GetAttribute("documento");
                    MostraStatus("Recebendo documento " + (i + 1) + " de " + laudos.Count, i + 1, laudos.Count);

                    Docs existente = docsDAO.Obter(_login, cliente, documento);
                    // Skipped reports do not count toward the received total.
                    if (existente != null && !_localtestedenovo)
                        continue;

                    Docs doc = new Docs();
                    doc.Login = _login;
                    doc.Cliente = cliente;
                    doc.Documento = documento;
                    doc.Pasta = usuario == null ? 0 : usuario.Pasta_entrada;
                    doc.Servico = laudo.GetAttribute("servico");
                    doc.Titulo = laudo.GetAttribute("titulo");
                    // The date must have exactly this layout. Any other makes ParseExact throw,
                    // which ends the whole loop through the catch and skips the summary log line.
                    doc.Data_inclusao = DateTime.ParseExact(laudo.GetAttribute("data"), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                    doc.Formatacao = laudo.GetAttribute("formatacao");
                    doc.MostraCabRodape = laudo.GetAttribute("mostracabrodape");
                    // New documents start with SITUACAO N, so the not-printed list includes them
                    // because N is not L.
                    doc.Situacao = "N";
                    doc.Conteudo = "";

                    if (doc.Servico == "RP")
                    {
                        string erro = "";
                        // RP reports arrive as files. Only the first returned file is saved, as a
                        // PDF under the images path in RP plus the client folder, and Conteudo
                        // stays empty.
                        FileInformation[] arquivos = servico.Browse("", cliente, documento, ref erro);
                        if (erro != "" || arquivos == null || arquivos.Length == 0)
                        {
                            GravaLog("Erro no documento " + documento + ": " + erro);
                            continue;
                        }
                        string pasta = Configuracoes.PegaCaminhoImagens() + "RP\\" + cliente + "\\";
                        // CreateDirectory does nothing when the folder exists, and an existing PDF
                        // with the same name is overwritten.
                        Directory.CreateDirectory(pasta);
                        File.WriteAllBytes(pasta + documento + ".pdf", arquivos[0].FileContent);
                    }
                    else
                    {
                        string texto = "";
                        // The id attribute must be an integer, or Convert.ToInt32 throws.
                        servico.BuscaTextoLaudo(sessao, _idSistema, idusua, Convert.ToInt32(laudo.GetAttribute("id")), ref texto, ref strErro);
                        if (strErro != "")
                        {
                            GravaLog("Erro no documento " + documento + ": " + strErro);
                            // Cleared so that a leftover message cannot mark the next report as
                            // failed.
                            strErro = "";
                            continue;
                        }
                        doc.Conteudo = texto;
                    }

                    // The stored copy is deleted only after the new content has arrived, so a
                    // failed download leaves the old copy in place. Deleting and then inserting
                    // replaces the row under the same key.
                    if (existente != null)
                        docsDAO.Excluir(_login, cliente, documento);
                    docsDAO.Inserir(doc);
                    recebidos++;

                    // Client and user-client rows are only created, never updated, so a later
                    // sislab attribute does not change an existing client.
                    if (clientesDAO.Obter(cliente) == null)
                    {
                        Clientes novo = new Clientes();
                        novo.Cliente = cliente;
                        novo.SisLab = laudo.GetAttribute("sislab");
                        clientesDAO.Inserir(novo);
                    }
                    if (usuCliDAO.Obter(_login, cliente) == null)
                    {
                        UsuCli usucli = new UsuCli();
                        usucli.Login = _login;
                        usucli.Cliente = cliente;
                        usuCliDAO.Inserir(usucli);
                    }
                }
                GravaLog(recebidos + " documento(s) recebido(s)");
            }
            catch (Exception ex)
            {
                GravaLog("Erro: " + ex.Message);
            }
        }

        private void MostraStatus(string texto, int valor, int maximo)
        {
            // No AutoCaptura o recebimento roda em outra thread: o andamento é mostrado na thread da janela.
            if (LabelStatus != null && LabelStatus.InvokeRequired)
            {
                // Invoke re-enters this method on the label's thread and blocks the worker until
                // it returns.
                LabelStatus.Invoke(new Action<string, int, int>(MostraStatus), texto, valor, maximo);
                return;
            }
            if (LabelStatus != null)
            {
                LabelStatus.Text = texto;
                LabelStatus.Refresh();
            }
            if (ProgressStatus != null)
            {
                // The first call passes 0 and 0, and Maximum is kept at least 1. With 3 reports,
                // Maximum is 3 and Value goes 1, 2, 3, never above Maximum.
                ProgressStatus.Maximum = Math.Max(maximo, 1);
                ProgressStatus.Value = valor;
                ProgressStatus.Refresh();
            }
        }

        private void GravaLog(string mensagem)
        {
            // Appends one line per call and creates the file when needed. The line holds the date
            // and time, the login and the message, separated by " - ".
            File.AppendAllText(Configuracoes.PegaCaminhoApp() + "LogExecucao.txt",
                DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - " + _login + " - " + mensagem + Environment.NewLine);
        }
    }
}
