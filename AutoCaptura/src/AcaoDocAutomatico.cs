/*
 * Prints each pending document for one user and then marks it as printed. A caller first fills
 * UsuarioAtivo, ListaDocumento and Webbrowser, and then calls CriaDocumento. Documents of service
 * "RP" are stored PDFs: they can get a header and footer image stamped in by Gnostice PDFOne, and
 * are then sent straight to the default printer. Every other document is built as HTML with the
 * logo, title, background and footer images chosen for the user and client. It is written to disk
 * and loaded into the shared WebBrowser, whose DocumentCompleted handler on the form does the
 * actual printing. The layout settings are kept in fields between steps, so the build methods
 * depend on CriaDocumento having set them first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Captura.Core.Services;
using Captura.Core.Dominio;
using Captura.Core.DAO;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using Gnostice.PDFOne;
using Gnostice.PDFOne.PDFPrinter;
using System.Globalization;

namespace AutoCaptura
{
    /// <summary>
    /// Holds one user's print job; the underscore fields carry per-document layout choices from
    /// CriaDocumento into MontaDocumentoHTML, MontaDocumentoTEXTO and InsereQuebra, so one instance
    /// should run one job at a time.
    /// </summary>
    public class AcaoDocAutomatico
    {
        /// <summary>
        /// Set only by IE_DocumentComplete.
        /// </summary>
        public bool NavigateComplete = false;
        /// <summary>
        /// Passed to both the PDFDocument and PDFPrinter constructors.
        /// </summary>
        string GNosticeLicensekey = "YOUR-GNOSTICE-LICENSE-KEY";
        
        /// <summary>
        /// Supplies the login used to look up logo and title settings, the HTML file name, the PDF
        /// file name and the "P" logo file name.
        /// </summary>
        Usuario _usuarioAtivo = new Usuario();
        public Usuario UsuarioAtivo
        {
            get { return _usuarioAtivo; }
            set { _usuarioAtivo = value; }
        }
        /// <summary>
        /// Write-only; CriaDocumento walks this list in order.
        /// </summary>
        private List<Docs> objDocs;
        public List<Docs> ListaDocumento
        {
            set { objDocs = value; }
        }       
        /// <summary>
        /// Write-only; HTML documents are sent to it by ImprimeHtml, so the caller must set it
        /// before CriaDocumento.
        /// </summary>
        private WebBrowser _webbrowser;
        public WebBrowser Webbrowser
        {
            set { _webbrowser = value; }
        }
        /// <summary>
        /// Set by the two document builders and read by InsereQuebra to repeat the title and date
        /// in the header after each page break.
        /// </summary>
        public string Titulo;
        public string DataInclusao;
        /// <summary>
        /// Runs the lookup and status-update commands for every document.
        /// </summary>
        private CommandHandler _core = new CommandHandler();                
        private string _appimagens;        
        private string _apppath;
        /// <summary>
        /// Read once at construction; every PDF goes to this printer.
        /// </summary>
        private string _defaultPrinter = Captura.Core.Configuracoes.GetDefaultPrinterName();       
        /// <summary>
        /// The user's logo position, or "N" when the user has none, in which case the client's
        /// Pos_Logo is used instead.
        /// </summary>
        private string _posicao_logo_usuario;
/// <summary>
/// Only assigned for "RE" documents; for other services it keeps its value from an earlier "RE"
/// document in the same run, or stays null.
/// </summary>
private string _posicao_logo;
/// <summary>
/// Null when the client has no named footer image, which makes the footer left-aligned.
/// </summary>
private string _posicao_rodape;
		/// <summary>
		/// "B" places the title and date under the header table; "E" and "D" place them in a table
		/// cell beside the logo.
		/// </summary>
		private string _posicao_titulo;

		/// <summary>
		/// "N" hides the logo and footer; "P" makes "RE" documents use a logo named after the
		/// user's login.
		/// </summary>
		private string _exibelogotipo;

        /// <summary>
        /// "T" wraps "RE" content in a pre tag so its spacing is kept.
        /// </summary>
        private string _formatacao;
        private string _logopath;
        private string _titulo;
        private string _rodapepath;
        private string _logopathRP;
        private string _rodapepathRP;
        private string _imagempath;
        /// <summary>
        /// Always "S" for non-RP documents, so the header and footer blocks are always evaluated.
        /// </summary>
        private string _mostracabrodape;
        private string _fundopath;
        private string _imagemfundo;
        private string _imagemrodape;
        private string _imagemlogo;
        private string _IEVersion;
        DateTime _datadoc;

        /// <summary>
        /// All image folders are derived from one root, so a change to PegaCaminhoImagens moves
        /// logos, footers and backgrounds together.
        /// </summary>
        public AcaoDocAutomatico()
        {
            _apppath = Captura.Core.Configuracoes.PegaCaminhoApp();
            _appimagens = Captura.Core.Configuracoes.PegaCaminhoImagens();
            _logopath = _appimagens + @"imagens\logos\";
            _imagempath = _appimagens + @"imagens\";
            _rodapepath = _appimagens + @"imagens\rodape\";
            _fundopath = _appimagens + @"imagens\fundos\";           

                //caminho de envio de documentos no formato PDF               
                _logopathRP = _appimagens + @"imagens\logos\";
                _rodapepathRP = _appimagens + @"imagens\rodape\";
       
            // Runs during construction, so if the registry read throws, no instance is created.
            _IEVersion = PegaVersaoIE();
        }

        /// <summary>
        /// Reads the Version value under HKLM\SOFTWARE\Microsoft\Internet Explorer; a missing key
        /// or value makes OpenSubKey or GetValue return null and the chained call throws.
        /// </summary>
        private string PegaVersaoIE()
        {

            //Get the HKLM-registry key of the version
            string IERegKey = @"SOFTWARE\Microsoft\Internet Explorer";
            return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(IERegKey).GetValue("Version").ToString();

        }

        /// <summary>
        /// Runs the whole job on the calling thread. Any exception is logged, and the loop stops at
        /// the document that threw, so later documents stay unprinted and unmarked.
        /// </summary>
        public void CriaDocumento()
        {
            ObterUsuCli usucliCommand = null;
            UsuCli usucli = new UsuCli();
            string cliente = "";
            string documento = "";
            string textodoc = "";
            string caminhodocumento = "";
            try
            {

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // One number per call, so every non-RP document in this run is appended to the
                // same HTML file.
                Random generator = new Random();
                int numeroAleatorio = generator.Next();


                foreach (Docs doc in objDocs)
                {
                   
                    // A null entry ends the whole run, not just this item; later documents are
                    // neither printed nor marked.
                    if(doc== null)
                    {                        
                        return;
                    }

                    cliente = doc.Cliente;
                    documento = doc.Documento;

                    // RP documents are read from <images root>RP\<client>\<trimmed document>.pdf;
                    // all layout lookups below are skipped for them.
                    if (doc.Servico == "RP")
                    {                        
                        caminhodocumento = _appimagens + "RP\\" + cliente + "\\" + documento.Trim() + ".pdf";
                        if (doc.MostraCabRodape == "S")
                        {
                            // Returns a new temporary PDF with the images added, or the original
                            // path if stamping fails, so printing still goes ahead.
                            caminhodocumento = IncluiCabRodapePDF(caminhodocumento, cliente);
                        }
                            // When printing fails, the status update at the end of the loop is
                            // skipped, so the document stays pending for a later run.
                            if (!ImprimePdf(caminhodocumento)) continue;
                    }
                    else
                    {
                        // The user is looked up again for each document, so changes to the user's
                        // logo or title settings take effect on the next document.
                        ObterUsuario usuCommand = new ObterUsuario(_usuarioAtivo.Login);
                        _core.Run(usuCommand);

                        if (!string.IsNullOrEmpty(usuCommand.Usuario.Logotipo))
                        {
                            _exibelogotipo = usuCommand.Usuario.Logotipo;
                        }
                        else
                        {
                            _exibelogotipo = "N";
                        }
                        if (!string.IsNullOrEmpty(usuCommand.Usuario.Posicao_logo))
                        {
                            _posicao_logo_usuario = usuCommand.Usuario.Posicao_logo;
                        }
                        else
                        {
                            _posicao_logo_usuario = "N";
                        }
                        if (!string.IsNullOrEmpty(usuCommand.Usuario.Posicao_titulo))
                        {
                            _posicao_titulo = usuCommand.Usuario.Posicao_titulo;
                        }
                        else
                        {
                            _posicao_titulo = "B";
                        }
                        // Per-user, per-client settings: image names, positions and the client
                        // code used by TrocaImgEsmVisual.
                        usucliCommand = new ObterUsuCli(usuCommand.Usuario.Login, cliente);
                        _core.Run(usucliCommand);
                        usucli = usucliCommand.UsuCli;

                        _mostracabrodape = "S";
                        _formatacao = doc.Formatacao;
                        _titulo = doc.Titulo;
                        _datadoc = doc.Data_inclusao;
                        if (string.IsNullOrEmpty(_mostracabrodape))
                        {
                            _mostracabrodape = "S";
                        }

                        // For example, login "ana" with random 12345 gives <app
                        // path>ana12345.html.
                        caminhodocumento = _apppath + _usuarioAtivo.Login + numeroAleatorio + ".html";

                        // For every service other than RE, the logo is the named client logo, or
                        // else <client>.gif if it exists, otherwise <client>.jpg, even when that
                        // file is missing.
                        if (doc.Servico != "RE")
                        {
                            if (string.IsNullOrEmpty(usucli.Nome_Logo))
                            {
                                if (File.Exists(_logopath + cliente + ".gif"))
                                {
                                    _imagemlogo = _logopath + doc.Cliente + ".gif";
                                }
                                else
                                {
                                    _imagemlogo = _logopath + doc.Cliente + ".jpg";
                                }
                            }
                            else
                            {
                                _imagemlogo = _logopath + usucli.Nome_Logo;
                            }
                        }

                        textodoc = "";

                        // With no named background, <client>-fundo.gif is used; MontaDocumentoHTML
                        // only applies it if the file exists.
                        if (string.IsNullOrEmpty(usucli.Nome_Fundo))
                        {
                            _imagemfundo = _fundopath + doc.Cliente + "-fundo.gif";
                        }
                        else
                        {
                            _imagemfundo = _fundopath + usucli.Nome_Fundo;
                        }
                        if (string.IsNullOrEmpty(usucli.Nome_Rodape))
                        {
                            _imagemrodape = _rodapepath + doc.Cliente + "-rodape.gif";
                            _posicao_rodape = null;
                        }
                        else
                        {
                            _imagemrodape = _rodapepath + usucli.Nome_Rodape;
                            _posicao_rodape = usucli.Pos_Rodape;
                        }
                        // The RE logo choice follows the same gif/jpg fallback but, when the
                        // user's Logotipo is "P", swaps in <login>.gif or <login>.jpg.
                        if (doc.Servico == "RE")
                        {
                            if (string.IsNullOrEmpty(usucli.Nome_Logo))
                            {
                                if (File.Exists(_logopath + cliente + ".gif"))
                                {
                                    if (_exibelogotipo == "P")
                                    {
                                        _imagemlogo = _logopath + _usuarioAtivo.Login + ".gif";
                                    }
                                    else
                                    {
                                        _imagemlogo = _logopath + doc.Cliente + ".gif";
                                    }

                                }
                                else
                                {
                                    if (_exibelogotipo == "P")
                                    {
                                        _imagemlogo = _logopath + _usuarioAtivo.Login + ".jpg";
                                    }
                                    else
                                    {
                                        _imagemlogo = _logopath + doc.Cliente + ".jpg";
                                    }
                                }
                            }
                            else
                            {
                                if (_exibelogotipo == "P")
                                {
                                    _imagemlogo = _logopath + _usuarioAtivo.Login + ".gif";
                                }
                                else
                                {
                                    _imagemlogo = _logopath + usucli.Nome_Logo;
                                }
                            }

                            // A user position of "N" defers to the client's own logo position.
                            if (_posicao_logo_usuario == "N")
                            {
                                _posicao_logo = usucli.Pos_Logo;
                            }
                            else
                            {
                                _posicao_logo = _posicao_logo_usuario;
                            }

                            textodoc = MontaDocumentoHTML(doc);
                        }
                        else
                        {
                            textodoc = MontaDocumentoTEXTO(doc);
                        }

                        // Runs after the build, so the logo references it rewrites are those
                        // produced by MontaDocumentoHTML or MontaDocumentoTEXTO.
                        textodoc = TrocaImgEsmVisual(textodoc, usucli);


                        if (caminhodocumento == null)
                        {
                            GravaLog("Atenção - Não foi possivel montar o resultado, caminho invalido.");
                        }

                        textodoc = InsereQuebraNoFim(textodoc);
                        // Opened with append true and code page 28591 (ISO-8859-1), so each
                        // document is added after the earlier ones in the file. Characters outside
                        // Latin-1 cannot be encoded.
                        using (StreamWriter sw =
                         new StreamWriter(caminhodocumento, true, System.Text.Encoding.GetEncoding(28591)))
                        {
                            sw.Write(textodoc);
                            sw.Close();
                        }


                        // Only starts navigation; printing happens later on the form's
                        // DocumentCompleted event. Each navigation loads the file with every
                        // document appended so far.
                        ImprimeHtml(caminhodocumento);
                    }                                       
                    // "L" is written only after the PDF print succeeded or the HTML navigation was
                    // started.
                    AtualizaSituacaoDoc atualizaSituacao = new AtualizaSituacaoDoc(doc, "L");
                    _core.Run(atualizaSituacao);
                }
            }
            catch (Exception ex)
            {
                GravaLog("Erro:" + ex.Message);
            }
        }

        /// <summary>
        /// Every closing HTML tag gains a page break before it, so the next document appended to
        /// the same file starts on a new page. The replace is case-sensitive, so a lowercase tag is
        /// left unchanged.
        /// </summary>
        private string InsereQuebraNoFim(string _textodoc)
        {
            _textodoc = _textodoc.Replace("</HTML>", "<p style=\"page-break-before:always;\"></HTML>");                        
            return _textodoc;
        }

        /// <summary>
        /// Writes a copy of the PDF to &lt;app path&gt;&lt;login&gt;&lt;random&gt;.pdf, with
        /// &lt;client&gt;.gif centred as header and &lt;client&gt;-rodape.gif centred as footer on
        /// pages 1 to N. Any image whose file is missing is left out.
        /// </summary>
        private string IncluiCabRodapePDF(string fileToinclude, string cliente)
        {
            string pageSelection = "";
            string filePdf;
            string fileLogopath = "";
            string fileRodapepath = "";            

                fileLogopath = _logopathRP + cliente + ".gif";
                fileRodapepath = _rodapepathRP + cliente + "-rodape.gif";                       

            Random generator = new Random();
            int numeroAleatorio = generator.Next();            
            filePdf = _apppath + _usuarioAtivo.Login +  numeroAleatorio + ".pdf";


            // Clears a leftover file in case the random name repeats.
            if (File.Exists(filePdf))
            {
                File.Delete(filePdf);
            }
            try
            {
                //Instantiate the PDFDocument object

                PDFDocument lconverter = new PDFDocument(GNosticeLicensekey);
                                
                //Set the OpenAfterCreate property to false
                lconverter.OpenAfterCreate = false;

                lconverter.Load(fileToinclude);
                // For example, a 3-page file gives "1-3", so the images go on every page.
                pageSelection = "1-" + lconverter.GetPageCount().ToString();
                if(File.Exists(fileLogopath))
                {                    
                        lconverter.AddHeaderImage(fileLogopath, PDFHAlignment.orpdfhaCenter,
                           PDFVAlignment.orpdfvaCenter, pageSelection);
                }
                if (File.Exists(fileRodapepath))
                {
                    lconverter.AddFooterImage(fileRodapepath, PDFHAlignment.orpdfhaCenter,
                       PDFVAlignment.orpdfvaCenter, pageSelection);
                }
                lconverter.Save(filePdf);

                lconverter.Close();
            }
            catch (Exception)
            {
                // On any PDFOne failure, the unmodified input is returned so the caller still
                // prints something.
                filePdf = fileToinclude;
            }
            return filePdf;
        }

        /// <summary>
        /// For clients whose SisLab is "ESMVISUAL" (trimmed, any case), changes every reference to
        /// imagens/logos/&lt;client&gt;.gif or .jpg to the user-client Nome_Logo. The match ignores
        /// case, and the replace uses start position 1 and count -1, which means all occurrences.
        /// This needs one extra client lookup per document.
        /// </summary>
        private string TrocaImgEsmVisual(string texto, UsuCli usucli)
        {
            CommandHandler handler = new CommandHandler();

            ObterCliente outCliente = new ObterCliente(usucli.Cliente);
            handler.Run(outCliente);
            if (outCliente.Clientes.SisLab.ToUpper().Trim() == "ESMVISUAL")
            {
                if (texto.ToLower().IndexOf("imagens/logos/" + usucli.Cliente.ToLower() + ".gif") != -1)
                {
                    texto = Microsoft.VisualBasic.Strings.Replace(texto, "imagens/logos/" + usucli.Cliente.ToLower() + ".gif", "imagens/logos/" + usucli.Nome_Logo, 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                }
                if (texto.ToLower().IndexOf("imagens/logos/" + usucli.Cliente.ToLower() + ".jpg") != -1)
                {
                    texto = Microsoft.VisualBasic.Strings.Replace(texto, "imagens/logos/" + usucli.Cliente.ToLower() + ".jpg", "imagens/logos/" + usucli.Nome_Logo, 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                }
            }
            return texto;
        }

        /// <summary>
        /// Builds the page for non-RE services: an optional logo, the title, then the content
        /// inside pre. The closing HTML tag is added last, after InsereQuebra has processed the
        /// body, so the footer image lands outside the body.
        /// </summary>
        private string MontaDocumentoTEXTO(Captura.Core.Dominio.Docs doc)
        {            
            string ret = "";
            StringBuilder sb = new StringBuilder();

            //Guarda os dados título e data para inserir na quebra de página
            Titulo = doc.Titulo;
            // Stored in pt-BR form, for example 05/03/2024 14:30:00, for the headers InsereQuebra
            // repeats; the first header below uses the current culture instead.
            DataInclusao = doc.Data_inclusao.ToString(new CultureInfo("pt-BR"));

            sb.AppendLine("<HTML>");
            sb.AppendLine("<HEAD>");
            sb.AppendLine("<TITLE>" + doc.Titulo + "</TITLE>");
            sb.AppendLine("</HEAD>");
            sb.AppendLine("<body bgcolor='#FFFFFF'>");
            if (_mostracabrodape == "S" & _exibelogotipo != "N")
            {
                sb.AppendLine("<p><img src='" + _imagemlogo + "'></p>");
            }
            sb.AppendLine("<p><strong><small><font color='#000000' face='Arial'>" + doc.Titulo + "</font></small></strong></p>");
            sb.AppendLine("<pre>");
            sb.AppendLine(doc.Conteudo);
            sb.AppendLine("</pre>");
            sb.AppendLine("</BODY>");
            ret = sb.ToString();
            if (_mostracabrodape == "S")
            {
                // Must run after Titulo and DataInclusao are set above, because the repeated
                // headers read those fields.
                ret = InsereQuebra(_posicao_logo,_posicao_titulo,_exibelogotipo,_formatacao,_imagemlogo,_imagemrodape,sb.ToString());
                if (File.Exists(_imagemrodape) & (_exibelogotipo != "N"))
                {
                    ret = ret + "<center><img src='" + _imagemrodape + "'></center>";
                }
            }
            ret = ret + "</HTML>";
            return ret;
        }

        /// <summary>
        /// Builds the page for RE documents: a background image, a header table placed by
        /// _posicao_logo and _posicao_titulo, then the content. The same header is repeated after
        /// each page-break marker by InsereQuebra.
        /// </summary>
        private string MontaDocumentoHTML(Captura.Core.Dominio.Docs doc)
        {
            string ret = "";
            StringBuilder sb = new StringBuilder();

            //Guarda os dados título e data para inserir na quebra de página
            Titulo = doc.Titulo;
            DataInclusao = doc.Data_inclusao.ToString(new CultureInfo("pt-BR"));

            sb.AppendLine("<HTML>");
            sb.AppendLine("<HEAD>");
            sb.AppendLine("<TITLE>" + doc.Titulo + "</TITLE>");
            sb.AppendLine("</HEAD>");
            if (File.Exists(_imagemfundo))
            {
                sb.AppendLine("<style type='text/css'>BODY { BACKGROUND-POSITION: center 50%; BACKGROUND-ATTACHMENT: fixed; BACKGROUND-REPEAT: no-repeat }</style>");
                sb.AppendLine("<body background='" + _imagemfundo + "'>");
            }
            else
            {
                sb.AppendLine("<body bgcolor= '#FFFFFF'>");
            }
            if ((_exibelogotipo != "N") & (_mostracabrodape == "S"))
            {
                sb.AppendLine("<table width='100%'>");
                sb.AppendLine("<tr>");

                // "E" puts the logo on the left, with the title to its right only for title
                // position "D". "D" puts the logo on the right, with the title on the left only
                // for "E". "C" centres the logo. Any other value gives an empty row.
                if (_posicao_logo == "E")
                {
                    sb.AppendLine("<td><img src='" + _imagemlogo + "'></td>");
                    if (_posicao_titulo == "D")
                    {
                        sb.AppendLine("<td><font color=#008000 size='2' face='arial'><b>" + doc.Titulo + "</b></font><br>");
                        sb.AppendLine("<font face='arial' size='2'><b>Data do Envio: </b>" + doc.Data_inclusao + "</font></td>");
                    }

                }
                else if (_posicao_logo == "D")
                {
                    if (_posicao_titulo == "E")
                    {
                        sb.AppendLine("<td valign='bottom' align='left'><font color=#008000 size='2' face='arial'><b>" + doc.Titulo + "</b></font><br>");
                        sb.AppendLine("<font face='arial' size='2'><b>Data do Envio: </b>" + doc.Data_inclusao + "</font></td>");
                    }
                    else
                    {
                        sb.AppendLine("<td></td>");
                    }
                    sb.AppendLine("<td align='right'><img src='" + _imagemlogo + "'></td>");
                }
                else if (_posicao_logo == "C")
                {
                    sb.AppendLine("<td><p align='center'><img src='" + _imagemlogo + "'></td>");
                    sb.AppendLine("</tr>");
                }
                sb.AppendLine("</tr>");
                sb.AppendLine("</table>");

            }
            // Title position "B" puts the title and date under the header even when the logo is
            // hidden; "E" or "D" with a hidden logo shows no title at all.
            if (_posicao_titulo == "B" & _mostracabrodape == "S")
            {
                sb.AppendLine("<font color=#008000 face='arial' size='2'><b>" + doc.Titulo + "</b></font><br>");
                sb.AppendLine("<font face='arial' size='2'><b>Data do Envio: </b>" + doc.Data_inclusao.ToString() + "</font>");
            }

            if (_formatacao == "T")
            {
                sb.AppendLine("<pre><SIZE='2'>");
            }
            else
            {
                sb.AppendLine("<SIZE='2'>");
            }



            sb.AppendLine(doc.Conteudo);
            sb.AppendLine("</BODY>");


            ret = sb.ToString();
            if (_mostracabrodape == "S")
            {
                ret = InsereQuebra(_posicao_logo, _posicao_titulo, _exibelogotipo, _formatacao, _imagemlogo, _imagemrodape, sb.ToString());
                if (File.Exists(_imagemrodape) & (_exibelogotipo != "N"))
                {
                    // Footer alignment: "C" centre, "D" right, anything else (including null)
                    // left.
                    if (_posicao_rodape == "C")
                    {
                        ret = ret + "<div align='center'>";
                    }
                    else if (_posicao_rodape == "D")
                    {
                        ret = ret + "<div align='right'>";
                    }
                    else
                    {
                        ret = ret + "<div align='left'>";
                    }
                    ret = ret + "<img src='" + _imagemrodape + "'>";
                }
            }
            ret = ret + "</HTML>";
            return ret;
        }

        /// <summary>
        /// Finds page-break markers of the form br style='page-break-before:always;' in StrTexto,
        /// matching case-insensitively. It first tries the single-quoted form and only if none is
        /// found the double-quoted form, so just one form is handled per text. At each marker it
        /// puts the footer image and a div page break, then a copy of the header table and title.
        /// With no marker, the text is returned unchanged.
        /// </summary>
        public string InsereQuebra(string PosLogo, string sPosicaoTit, string MostraLogo, string Formatacao, string Logo, string Rodape, string StrTexto)
        {
            int iPos;
            string Quebra;
            string Quebra2;
            // InStr is 1-based and returns 0 when not found.
            iPos = Microsoft.VisualBasic.Strings.InStr(StrTexto, "<br style='page-break-before:always;'>", Microsoft.VisualBasic.CompareMethod.Text);
            Quebra = "<div style='page-break-before:always;'>&nbsp;</div>";
            Quebra2 = "<br style='page-break-before:always;'>";

            if (iPos == 0)
            {
                iPos = Microsoft.VisualBasic.Strings.InStr(StrTexto, "<br style=\"page-break-before:always;\">", Microsoft.VisualBasic.CompareMethod.Text);
                Quebra = "<div style='page-break-before:always;'>&nbsp;</div>";
                Quebra2 = "<br style=\"page-break-before:always;\">";
            }
            if (iPos != 0)
            {
                // The Label's Text property is used only to accumulate the result string.
                System.Windows.Forms.Label LabelTexto = new System.Windows.Forms.Label();
                // Keeps everything before the first marker; with the marker at position 101, this
                // is characters 1 to 100.
                LabelTexto.Text = StrTexto.Substring(0, iPos - 1);
                while (iPos != 0)
                {
                    int antigo;
                    string conteudo;
                    System.Windows.Forms.Label Lblfooter = new System.Windows.Forms.Label();
                    System.Windows.Forms.Label Lblheader = new System.Windows.Forms.Label();
                    // With the logo shown, each break gets footer + page break + header. With "N",
                    // the break alone is added below, together with the following content.
                    if (MostraLogo != "N")
                    {
                        if (System.IO.File.Exists(Rodape))
                        {
                            // Reads _posicao_rodape from the field, not from a parameter.
                            if (_posicao_rodape == "C")
                            {
                                Lblfooter.Text = "<div align='center'>";
                            }
                            else if (_posicao_rodape == "D")
                            {
                                Lblfooter.Text = "<div align='right'>";
                            }
                            else
                            {
                                Lblfooter.Text = "<div align='left'>";
                            }
                            Lblfooter.Text = Lblfooter.Text + "<img src='" + Rodape + "'></div>";
                            LabelTexto.Text = LabelTexto.Text + Lblfooter.Text;
                        }
                        LabelTexto.Text = LabelTexto.Text + Quebra;
                        Lblheader.Text = Lblheader.Text + "<table width='100%'>";
                        Lblheader.Text = Lblheader.Text + "<tr>";
                        if (PosLogo == "E")
                        {
                            Lblheader.Text = Lblheader.Text + "<td><img src='" + Logo + "'></td>";
                            if (sPosicaoTit == "D")
                            {
                                Lblheader.Text = Lblheader.Text + "<td><font color=#008000 size='2' face='arial'><b>" + this.Titulo + "</b></font><br>";
                                Lblheader.Text = Lblheader.Text + "<font face='arial' size='2'><b>Data do Envio: </b>" + this.DataInclusao + "</font></td>";
                            }
                        }
                        else if (PosLogo == "D")
                        {
                            if (sPosicaoTit == "E")
                            {
                                Lblheader.Text = Lblheader.Text + "<td valign='bottom' align='left'><font color=#008000 size='2' face='arial'><b>" + this.Titulo + "</b></font><br>";
                                Lblheader.Text = Lblheader.Text + "<font face='arial' size='2'><b>Data do Envio: </b>" + this.DataInclusao + "</font></td>";
                            }
                            else
                            {
                                Lblheader.Text = Lblheader.Text + "<td></td>";
                            }
                            Lblheader.Text = Lblheader.Text + "<td align='right'><img src='" + Logo + "'></td>";
                        }
                        else if (PosLogo == "C")
                        {
                            Lblheader.Text = Lblheader.Text + "<td><p align='center'><img src='" + Logo + "'></td>";
                            Lblheader.Text = Lblheader.Text + "</tr>";
                        }
                        Lblheader.Text = Lblheader.Text + "</tr>";
                        Lblheader.Text = Lblheader.Text + "</table>";
                        if (sPosicaoTit == "B")
                        {
                            Lblheader.Text = Lblheader.Text + "<font color=#008000 face='arial' size='2'><b>" + this.Titulo + "</b></font><br>";
                            Lblheader.Text = Lblheader.Text + "<font face='arial' size='2'><b>Data do Envio: </b>" + this.DataInclusao + "</font>";
                        }
                        LabelTexto.Text = LabelTexto.Text + Lblheader.Text;
                    }
                    antigo = iPos;
                    // The marker is 38 characters long; the search resumes just past it, and the
                    // content between markers is copied. For example, markers at 101 and 201 give
                    // Mid(text, 139, 62), which is characters 139 to 200.
                    iPos = Microsoft.VisualBasic.Strings.InStr(antigo + 39, StrTexto, Quebra2, Microsoft.VisualBasic.CompareMethod.Text);
                    if (iPos != 0)
                    {
                        conteudo = Microsoft.VisualBasic.Strings.Mid(StrTexto, antigo + 38, iPos - (antigo + 38));
                    }
                    else
                    {
                        // After the last marker, the rest of the text is copied to its end.
                        conteudo = Microsoft.VisualBasic.Strings.Mid(StrTexto, antigo + 38);
                    }
                    if (MostraLogo == "N")
                    {
                        LabelTexto.Text = LabelTexto.Text + Quebra + conteudo;
                    }
                    else
                    {
                        LabelTexto.Text = LabelTexto.Text + conteudo;
                    }
                }
                StrTexto = LabelTexto.Text;
            }
            return StrTexto;
        }


        /// <summary>
        /// Navigation is asynchronous; when CriaDocumento is called from a worker thread, the
        /// browser is driven across threads.
        /// </summary>
        private void ImprimeHtml(string docfilehtml)
        {
            GravaLog("Sending HTML file - " + docfilehtml + " to printer [] ... ");

            _webbrowser.Navigate(docfilehtml);
        }


        /// <summary>
        /// Sends the whole PDF to _defaultPrinter with 25-hundredths-of-an-inch margins, shrinks
        /// large pages and centres them. Per-page print and render errors only log through the
        /// handlers; an exception logs and returns false.
        /// </summary>
        private bool ImprimePdf(string _docfile)
        {
            PrinterSettings settings = new PrinterSettings();
            PDFPrinter lPDFPrinter1 = new PDFPrinter(GNosticeLicensekey);
            lPDFPrinter1.PrintError += new PrintErrorDelegate(PDFPrinter1_PrintError);
            lPDFPrinter1.RenderError += new RenderErrorHandler(PDFPrinter1_RenderError);

            try
            {
                //Load the PDF document from Disk
                lPDFPrinter1.LoadDocument(_docfile);

                settings.PrinterName = _defaultPrinter;
                settings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;
                settings.DefaultPageSettings.Margins.Left = 25;
                settings.DefaultPageSettings.Margins.Right = 25;
                settings.DefaultPageSettings.Margins.Top = 25;
                settings.DefaultPageSettings.Margins.Bottom = 25;

                //Set the PrintOptions property
                lPDFPrinter1.PrintOptions = settings;

                //Set AutoCenter to match the Acrobat Reader print output
                lPDFPrinter1.AutoCenter = true;

                //Set PageScaleType to Shrink large pages to page size to match Acrobat the Reader print output 
                lPDFPrinter1.PageScaleType = PrintScaleType.Shrink;

                GravaLog("Sending print " + _docfile + " to printer [" + lPDFPrinter1.PrintOptions.PrinterName + "] ... ");

                //Print the document
                lPDFPrinter1.Print();

                //Close the opened document

                lPDFPrinter1.CloseDocument(true);
                return true;
            }
            catch (Exception ex)
            {
                GravaLog("Erro:" + ex.Message);
                return false;
            }

        }


        private void PDFPrinter1_PrintError(object sender, int pageNumber, Exception e)
        {
            GravaLog("\nError: While creating print output on page #" + pageNumber.ToString() +
                "\nOriginal Error Message: " + e.Message);
        }

        /// <summary>
        /// continueRendering is left unchanged.
        /// </summary>
        private void PDFPrinter1_RenderError(object sender, int pageNum, Exception renderError, ref bool continueRendering)
        {
            GravaLog("\n\nError: While rendering page #" + pageNum.ToString() + " on printer." +
                "\nOriginal Error Message: " + renderError.Message);

        }


        private void IE_DocumentComplete(object pDisp, ref object URL)
        {
            NavigateComplete = true;
        }


        /// <summary>
        /// Appends one line to LogPrinter.txt in the app folder, creating the file if needed. If
        /// writing fails, a message box blocks the calling thread until it is dismissed.
        /// </summary>
        private void GravaLog(string msg)
        {
            string arquivo;
            arquivo = _apppath + "LogPrinter.txt";

            try
            {

                FileInfo LogNovo = new FileInfo(arquivo);

                StreamWriter oStreamWriter = LogNovo.AppendText();


                oStreamWriter.WriteLine(msg);

                oStreamWriter.Flush();
                oStreamWriter.Close();

            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }


        }
    }
}
