// Stand-in do serviço SOAP do laboratório (EnvioFrontEnd): responde às chamadas SOAP 1.1 que o
// Captura faz (Autenticacao, BuscaInfoDosLaudos, BuscaTextoLaudo, Browse, VerificarVersao) a partir
// de uma pasta de dados: usuarios.txt (a Autenticacao com novaSenhaUsuario troca ali a senha),
// versao.txt, laudos.txt e CLIENTE/DOCUMENTO.txt ou .pdf.
// Uso: mono EnvioFrontEnd.exe PORTA PASTA_DE_DADOS
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace EnvioFrontEndStub
{
    public class Servico
    {
        static readonly XNamespace Ns = "https://www.lab-reports.example/enviofrontend/";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        readonly string _dados;
        readonly Dictionary<int, string> _sessoes = new Dictionary<int, string>();
        readonly HashSet<string> _criptos = new HashSet<string>();
        int _proximaSessao = 1000;

        public Servico(string dados)
        {
            _dados = dados;
        }

        public static void Main(string[] args)
        {
            Servico servico = new Servico(args[1]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("EnvioFrontEnd ouvindo em http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string resposta;
                try
                {
                    using (StreamReader leitor = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        resposta = servico.Responde(leitor.ReadToEnd());
                }
                catch (Exception ex)
                {
                    ctx.Response.StatusCode = 500;
                    resposta = Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message)));
                }
                byte[] bytes = Encoding.UTF8.GetBytes(resposta);
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        static string Envelope(XElement corpo)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", corpo));
        }

        static XElement Resposta(string operacao, params object[] campos)
        {
            XElement r = new XElement(Ns + (operacao + "Response"));
            for (int i = 0; i < campos.Length; i += 2)
                r.Add(new XElement(Ns + (string)campos[i], campos[i + 1]));
            return r;
        }

        /// <summary>Lê a chamada SOAP e devolve o envelope de resposta.</summary>
        public string Responde(string requisicao)
        {
            XElement chamada = XElement.Parse(requisicao).Element(Soap + "Body").Elements().First();
            Func<string, string> p = nome => (string)chamada.Element(Ns + nome) ?? "";
            string erro = "";
            switch (chamada.Name.LocalName)
            {
                case "Autenticacao":
                    {
                        string[] usuarios = Linhas("usuarios.txt");
                        int idx = Array.FindIndex(usuarios, l => l.Split(';')[0] == p("chaveUsuario"));
                        int sessao = 0;
                        string cripto = "";
                        if (idx < 0 || usuarios[idx].Split(';')[1] != p("senhaUsuario"))
                            erro = "Usuário ou senha inválidos";
                        else
                        {
                            if (p("novaSenhaUsuario") != "")
                            {
                                usuarios[idx] = p("chaveUsuario") + ";" + p("novaSenhaUsuario");
                                File.WriteAllLines(Path.Combine(_dados, "usuarios.txt"), usuarios);
                            }
                            sessao = ++_proximaSessao;
                            _sessoes[sessao] = p("chaveUsuario");
                            cripto = Guid.NewGuid().ToString("N");
                            _criptos.Add(cripto);
                        }
                        return Envelope(Resposta("Autenticacao", "AutenticacaoResult", erro == "" ? "OK" : "", "idusua", idx + 1,
                            "sessao", sessao, "strCripto", cripto, "strErro", erro));
                    }
                case "BuscaInfoDosLaudos":
                    {
                        XElement laudos = new XElement("laudos");
                        string login;
                        if (!_sessoes.TryGetValue(int.Parse(p("sessao")), out login))
                            erro = "Sessão inválida";
                        else
                        {
                            DateTime inicio = Data(p("dtInicial")), fim = Data(p("dtFinal"));
                            string[] linhas = Linhas("laudos.txt");
                            for (int i = 0; i < linhas.Length; i++)
                            {
                                string[] c = linhas[i].Split(';');
                                DateTime data = Data(c[6]);
                                if (c[0] != login || data < inicio || data > fim)
                                    continue;
                                laudos.Add(new XElement("laudo", new XAttribute("id", i + 1), new XAttribute("cliente", c[1]),
                                    new XAttribute("sislab", c[2]), new XAttribute("documento", c[3]), new XAttribute("servico", c[4]),
                                    new XAttribute("titulo", c[5]), new XAttribute("data", c[6]), new XAttribute("formatacao", c[7]),
                                    new XAttribute("mostracabrodape", c[8])));
                            }
                        }
                        return Envelope(Resposta("BuscaInfoDosLaudos", "BuscaInfoDosLaudosResult", erro == "",
                            "listadoc", laudos.ToString(SaveOptions.DisableFormatting), "strErro", erro));
                    }
                case "BuscaTextoLaudo":
                    {
                        string login, texto = "";
                        string[] linhas = Linhas("laudos.txt");
                        int id = int.Parse(p("idDoc"));
                        if (!_sessoes.TryGetValue(int.Parse(p("sessao")), out login))
                            erro = "Sessão inválida";
                        else if (id < 1 || id > linhas.Length || linhas[id - 1].Split(';')[0] != login)
                            erro = "Laudo não encontrado";
                        else
                        {
                            string[] c = linhas[id - 1].Split(';');
                            texto = File.ReadAllText(Path.Combine(_dados, c[1], c[3] + ".txt"), Encoding.UTF8);
                        }
                        return Envelope(Resposta("BuscaTextoLaudo", "BuscaTextoLaudoResult", erro == "", "texto", texto, "strErro", erro));
                    }
                case "Browse":
                    {
                        string arquivo = Path.Combine(_dados, p("laboratorio"), p("cdDoc") + ".pdf");
                        XElement lista = new XElement(Ns + "BrowseResult");
                        if (!File.Exists(arquivo))
                            erro = "Arquivo não encontrado";
                        else
                        {
                            FileInfo fi = new FileInfo(arquivo);
                            lista.Add(new XElement(Ns + "FileInformation",
                                new XElement(Ns + "Name", fi.Name), new XElement(Ns + "Size", fi.Length),
                                new XElement(Ns + "CreadedDate", fi.CreationTime), new XElement(Ns + "LastModified", fi.LastWriteTime),
                                new XElement(Ns + "LastAccess", fi.LastAccessTime), new XElement(Ns + "FileType", "pdf"),
                                new XElement(Ns + "FileLocation", p("laboratorio")),
                                new XElement(Ns + "FileContent", Convert.ToBase64String(File.ReadAllBytes(arquivo)))));
                        }
                        XElement r = Resposta("Browse");
                        r.Add(lista, new XElement(Ns + "erro", erro));
                        return Envelope(r);
                    }
                case "VerificarVersao":
                    {
                        string versao = "";
                        if (!_criptos.Contains(p("strCripto")))
                            erro = "Acesso não autorizado";
                        else
                            versao = Linhas("versao.txt")[0];
                        return Envelope(Resposta("VerificarVersao", "VerificarVersaoResult", erro == "", "versao", versao, "strErro", erro));
                    }
                default:
                    throw new InvalidOperationException("Operação não suportada: " + chamada.Name.LocalName);
            }
        }

        string[] Linhas(string nome)
        {
            return File.ReadAllLines(Path.Combine(_dados, nome), Encoding.UTF8).Where(l => l.Trim() != "").ToArray();
        }

        static DateTime Data(string texto)
        {
            return DateTime.ParseExact(texto.Trim(), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        }
    }
}
