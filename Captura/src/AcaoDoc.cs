/*
 * Turns the documents selected in a ListView into output that can be viewed or printed. Items
 * whose tag starts with "RP" are existing PDF reports, which PDFOne opens, prints or merges. Every
 * other item is rendered as an HTML file from database content, with the client's logo, background
 * and footer images. CriaDocumento drives the whole flow and must run after ListaDocumento (and
 * Imprimir, if wanted) are set. For HTML items it fills layout fields that MontaDocumentoHTML,
 * MontaDocumentoTEXTO and InsereQuebra then read. PDF printing runs on a BackgroundWorker behind a
 * modal wait form, and each processed item is marked as read both in the database and in the list.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.IO;
using System.Text;
using Captura.Core.Dominio;
using Captura.Core.Services;
using Microsoft.VisualBasic;
namespace Captura {
public class AcaoDoc {
    /// <summary>
    /// When true, output goes to the printer instead of a viewer; together with two or more
    /// selected RP reports it also turns on merging.
    /// </summary>
    bool _imprimir = false;
    /// <summary>
    /// Items to process; each Tag starts with a two-letter kind, and the CLIENTE and DOCUMENTO
    /// subitems locate the document. CriaDocumento needs this set first.
    /// </summary>
    ListView.SelectedListViewItemCollection objLvw;
    /// <summary>
    /// Set by the two document builders from the current document and read by InsereQuebra when it
    /// repeats the page header after each break.
    /// </summary>
    public string Titulo;
    public string DataInclusao;
    /// <summary>
    /// Layout state set by CriaDocumento for each HTML item and read by the builders. Positions use
    /// E (left), D (right), C (centre) and, for the title, B (below the header). A display code of
    /// N hides the logo and footer image.
    /// </summary>
    private string _posicao_logo_usuario, _posicao_logo, _posicao_rodape, _posicao_titulo, _exibelogotipo, _formatacao;
    /// <summary>
    /// Folder paths end with a backslash so a file name can be appended directly.
    /// </summary>
    private string _logopath, _titulo, _rodapepath, _logopathRP, _rodapepathRP, _imagempath, _mostracabrodape, _fundopath;
    private string _imagemfundo, _imagemrodape, _imagemlogo;
    private string _IEVersion;
    private DateTime _datadoc;
    private string GNosticeLicensekey = "YOUR-GNOSTICE-LICENSE-KEY";
    System.Windows.Forms.WebBrowser webBrowser1 = new System.Windows.Forms.WebBrowser();
    Captura.Core.Services.CommandHandler _core = new Captura.Core.Services.CommandHandler();
    /// <summary>
    /// Builds the image folder paths under CapturaApp.AppImagens and wires the worker handlers
    /// once, so every later RunWorkerAsync reuses them.
    /// </summary>
    public AcaoDoc()
    {
        _logopath = CapturaApp.AppImagens + "imagens\\logos\\";
        _imagempath = CapturaApp.AppImagens + "imagens\\";
        _rodapepath = CapturaApp.AppImagens + "imagens\\rodape\\"; 
        _fundopath = CapturaApp.AppImagens + "imagens\\fundos\\";

        _logopathRP = CapturaApp.AppImagens + "imagens\\logos\\";
        _rodapepathRP = CapturaApp.AppImagens + "imagens\\rodape\\";

        //Checa versão do IE
        _IEVersion = CapturaApp.PegaVersaoIE();
        // bw comes from its field initializer, which runs before this constructor body even though
        // it is declared further down.
        bw.WorkerSupportsCancellation = true;
        bw.DoWork += new DoWorkEventHandler(bw_DoWork);
        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
    }
    /// <summary>
    /// Write-only; takes effect only if set before CriaDocumento runs.
    /// </summary>
    public bool Imprimir {
        set { _imprimir = value; }
    }
    public ListView.SelectedListViewItemCollection ListaDocumento {
        set { objLvw = value; }
    }

    /// <summary>
    /// Processes the selected items in two passes. The first merges RP reports when printing more
    /// than one. The second handles everything else, one item at a time. Any exception stops the
    /// remaining items and is shown in a message box.
    /// </summary>
    public void CriaDocumento()
    {
        Captura.Core.Services.ObterDocumento docCommand = null;
        Captura.Core.Services.ObterUsuCli usucliCommand = null;
        Captura.Core.Dominio.Docs doc = new Captura.Core.Dominio.Docs();
        Captura.Core.Dominio.UsuCli usuCli = new Captura.Core.Dominio.UsuCli();
        // Lets only the first HTML item delete an existing file at its output path before writing.
        bool _headerfile = true;
        string _cliente="", _documento="", docfile = "", docText="";
        int RPs = 0;

        try {
            Cursor.Current = Cursors.WaitCursor;

            //Conta quantos relatórios RP estão na lista.
            foreach (ListViewItem item in objLvw) {
                // The first two characters of the Tag pick the kind; a Tag shorter than two
                // characters throws, and the catch at the end stops the whole run.
                if (item.Tag.ToString().Substring(0, 2) == "RP") {
                    RPs += 1;
                }
            }

            //Monta relatorios em PDF
            if (RPs > 1 && _imprimir == true){
                Gnostice.PDFOne.PDFDocument DestDoc = new Gnostice.PDFOne.PDFDocument(GNosticeLicensekey);
                // Fixed name in AppPath, so each merge overwrites the previous merged file.
                string mergedfilepath = CapturaApp.AppPath + "mergefile.pdf";
                int counter = 1;
                foreach (ListViewItem item in objLvw) {
                    _cliente = item.SubItems["CLIENTE"].Text; 
                    _documento = item.SubItems["DOCUMENTO"].Text;
                    // Non-RP items are skipped here and rendered in the second pass.
                    if (item.Tag.ToString().Substring(0, 2) == "RP") {
                        // Example: client 123 and document " A1 " give AppImagens + RP\123\A1.pdf;
                        // only the document number is trimmed.
                        docfile = CapturaApp.AppImagens + "RP\\" + _cliente + "\\" + _documento.Trim() + ".pdf";
                        docCommand = new Captura.Core.Services.ObterDocumento(CapturaApp.UsuarioAtivo.Login, _cliente, _documento);
                        _core.Run(docCommand);
                        doc = docCommand.doc;

                        // A document the database does not return is left out of the merge and
                        // stays unmarked, without advancing counter.
                        if (doc == null) { continue; }

                        //Muda estado no banco para lido;
                        Captura.Core.Services.AtualizaSituacaoDoc atualizaSituacao = new Captura.Core.Services.AtualizaSituacaoDoc(doc, "L");
                        _core.Run(atualizaSituacao);
                        //Muda estado visual da lista para lido;
                        item.StateImageIndex = 2;

                        if (doc.MostraCabRodape == "S") {
                            // Returns a temporary copy with header and footer images, or the
                            // original path if stamping fails.
                            docfile = IncluiCabRodapePDF(docfile, _cliente);
                        }
                        //Faz o merge dos arquivos para um único PDF
                        if (counter == 1) {
                            DestDoc.Load(docfile);
                        }
                        else {
                            DestDoc.Merge(docfile);
                        }
                        counter++;                        
                    }
                }
                //Salva resultado em pdf único
                DestDoc.Save(mergedfilepath);
                DestDoc.Close();
                // _imprimir is true on this path, so this prints the merged file and blocks until
                // printing has ended.
                ExibeImprimePdf(mergedfilepath, _imprimir);
            }
            {
            //Monta os relatórios que não entraram no Merge
                Random generator = new Random();
                int numeroAleatorio = generator.Next();

                foreach (ListViewItem item in objLvw) {
                    _cliente = item.SubItems["CLIENTE"].Text; 
                    _documento = item.SubItems["DOCUMENTO"].Text;
                    // Same condition as the merge above, so exactly the RP items already merged
                    // are skipped.
                    if (RPs > 1 && _imprimir == true && item.Tag.ToString().Substring(0, 2) == "RP") { continue; }

                    if (item.Tag.ToString().Substring(0, 2) == "RP") {
                        docfile = CapturaApp.AppImagens + "RP\\" + _cliente + "\\" + _documento.Trim() + ".pdf";
                    
                        //Obtem o documento
                        docCommand = new Captura.Core.Services.ObterDocumento(CapturaApp.UsuarioAtivo.Login, _cliente, _documento);
                        _core.Run(docCommand);
                        doc = docCommand.doc;
                        if (doc == null) {continue;}
                        //Muda estado no banco para lido;
                        Captura.Core.Services.AtualizaSituacaoDoc atualizaSituacao = new Captura.Core.Services.AtualizaSituacaoDoc(doc, "L");
                        _core.Run(atualizaSituacao);
                        //Muda estado visual da lista para lido;
                        item.StateImageIndex = 2;

                        if (doc.MostraCabRodape == "S") {
                            docfile = IncluiCabRodapePDF(docfile, _cliente);
                        }

                        // Opens or prints each RP report on its own.
                        ExibeImprimePdf(docfile, _imprimir);
                    }
                    else {
                        //Obtem usuario
                        Captura.Core.Services.ObterUsuario usuCommand = new Captura.Core.Services.ObterUsuario(CapturaApp.UsuarioAtivo.Login);
                        _core.Run(usuCommand);
                        // Missing user settings fall back to defaults: logo display N, user logo
                        // position N (meaning the per-client Pos_Logo is used below) and title
                        // position B.
                        if (!string.IsNullOrEmpty(usuCommand.Usuario.Logotipo))
                            _exibelogotipo = usuCommand.Usuario.Logotipo;
                        else
                            _exibelogotipo = "N";
                        
                        //Posição logo do usuario
                        if (!string.IsNullOrEmpty(usuCommand.Usuario.Posicao_logo))
                            _posicao_logo_usuario = usuCommand.Usuario.Posicao_logo;
                        else
                            _posicao_logo_usuario = "N";

                        //Posição do titulo
                        if (!string.IsNullOrEmpty(usuCommand.Usuario.Posicao_titulo))
                            _posicao_titulo = usuCommand.Usuario.Posicao_titulo;
                        else
                            _posicao_titulo = "B";
                        //Obtem o usucli
                        usucliCommand = new Captura.Core.Services.ObterUsuCli(usuCommand.Usuario.Login, _cliente);
                        // The per-client settings name the logo, background and footer images used
                        // in the paths below.
                        _core.Run(usucliCommand);
                        usuCli = usucliCommand.UsuCli;

                        //Obtem o documento
                        docCommand = new Captura.Core.Services.ObterDocumento(usuCommand.Usuario.Login, _cliente, _documento);
                        _core.Run(docCommand);
                        doc = docCommand.doc;

                        // A missing document skips the item without writing a file or marking it
                        // as read.
                        if (doc == null) { continue; }

                        // Header and footer are always shown for HTML items.
                        _mostracabrodape = "S";
                        _formatacao = docCommand.doc.Formatacao;
                        _titulo = docCommand.doc.Titulo;
                        _datadoc = docCommand.doc.Data_inclusao;
                        if (string.IsNullOrEmpty(_mostracabrodape)) {_mostracabrodape = "S";}

                        numeroAleatorio = generator.Next();
                        // A random number keeps each output file apart. Example: login user1 and
                        // number 1234567 give AppPath + user1234567.html.
                        docfile = CapturaApp.AppPath + CapturaApp.UsuarioAtivo.Login + numeroAleatorio  + ".html";
                        // The writer below appends, so an existing file with the same name would
                        // otherwise be extended instead of replaced.
                        if (_headerfile) {
                            File.Delete(docfile);
                            _headerfile = false;
                        }
                    
                        // For non-RE documents the logo is the client's configured name. Without
                        // one it is a file named after the client: .gif when such a .gif exists,
                        // .jpg otherwise.
                        if (doc.Servico != "RE") {
                            if (string.IsNullOrEmpty(usuCli.Nome_Logo)) {
                                if (File.Exists(_logopath + _cliente +".gif"))
                                    _imagemlogo = _logopath + doc.Cliente +".gif";
                                else
                                    _imagemlogo = _logopath + doc.Cliente +".jpg";
                            }
                            else
                                _imagemlogo = _logopath + usuCli.Nome_Logo;
                        }

                        docText = "";
                        //Trata o Fundo
                        if (string.IsNullOrEmpty(usuCli.Nome_Fundo))
                            _imagemfundo = _fundopath + doc.Cliente +"-fundo.gif";
                        else
                            _imagemfundo = _fundopath + usuCli.Nome_Fundo;

                        //Trata o Rodapé
                        if (string.IsNullOrEmpty(usuCli.Nome_Rodape)) {
                            _imagemrodape = _rodapepath + doc.Cliente +"-rodape.gif";
                            // A null footer position makes the builders align the footer to the
                            // left.
                            _posicao_rodape = null;
                        }
                        else {
                            _imagemrodape = _rodapepath + usuCli.Nome_Rodape;
                            _posicao_rodape = usuCli.Pos_Rodape;
                        }

                        // RE documents get the full HTML layout; every other service is shown as
                        // preformatted text by MontaDocumentoTEXTO.
                        if (doc.Servico == "RE") {
                            //Trata a logo marca se tiver
                            if (string.IsNullOrEmpty(usuCli.Nome_Logo)) {
                                if (File.Exists(_logopath + _cliente + ".gif"))
                                    if (_exibelogotipo == "P") {
                                        _imagemlogo = _logopath + CapturaApp.UsuarioAtivo.Login + ".gif";
                                    }
                                    else {
                                        _imagemlogo = _logopath + doc.Cliente + ".gif";
                                    }
                                else if (_exibelogotipo == "P") {
                                    _imagemlogo = _logopath + CapturaApp.UsuarioAtivo.Login + ".jpg";
                                }

                                else
                                    _imagemlogo = _logopath + doc.Cliente + ".jpg";
                            }
                            else {
                                if (_exibelogotipo == "P") {
                                    _imagemlogo = _logopath + CapturaApp.UsuarioAtivo.Login + ".gif";
                                }
                                else {
                                    _imagemlogo = _logopath + usuCli.Nome_Logo;
                                }
                            }

                            // A user position of N defers to the client's Pos_Logo; any other user
                            // value overrides it.
                            if (_posicao_logo_usuario == "N") {
                                _posicao_logo = usuCli.Pos_Logo;
                            }
                            else {
                                _posicao_logo = _posicao_logo_usuario;
                            }
                            docText = MontaDocumentoHTML(doc);
                        }
                        else {
                            docText = MontaDocumentoTEXTO(doc);
                        }

                        // Runs after the builders so the logo paths they wrote can be swapped for
                        // clients of one lab system.
                        docText = TrocaImgEsmVisual(docText, usuCli);
                    
                        if (docfile == null) {
                            MessageBox.Show ("Não foi possivel montar o resultado, caminho invalido.","Atenção");
                        }
                        // Appends the page in code page 28591; the file is then shown in the
                        // viewer or printed.
                        using (StreamWriter sw = new StreamWriter(docfile, true, Encoding.GetEncoding(28591))) {
                            sw.Write(docText);

                            sw.Close();
                        }
                    
                        if (_imprimir == false) {
                            ExibeDocumento(docfile, _titulo);
                        }
                        else {
                            ImprimeDocumento(docfile);
                        }

                        //Muda estado no banco para lido;
                        Captura.Core.Services.AtualizaSituacaoDoc atualizaSituacao = new Captura.Core.Services.AtualizaSituacaoDoc(doc, "L");
                        _core.Run(atualizaSituacao);
                        //Muda estado visual da lista para lido;
                        item.StateImageIndex = 2;
                    }
                }
            }
        }
        catch (Exception erro){
            // Items handled before the error stay marked as read; the rest are not processed.
            MessageBox.Show(erro.Message, "Erro");
        }
    }

    /// <summary>
    /// Puts a paragraph that forces a page break in front of every exact, case-sensitive
    /// &lt;/HTML&gt;.
    /// </summary>
    private string InsereQuebraNoFim(string _textodoc)
    {
        _textodoc = _textodoc.Replace("</HTML>", "<p style=\"page-break-before:always;\"></HTML>");
        return _textodoc;
    }
    
    /// <summary>
    /// Copies a PDF to a temporary file in AppPath named from the login and a random number. On
    /// every page it stamps &lt;client&gt;.gif as header and &lt;client&gt;-rodape.gif as footer,
    /// each only when the file exists. On any error it shows the message and returns the original
    /// path, so callers always get a file to use.
    /// </summary>
    private string IncluiCabRodapePDF(string fileToinclude, string cliente) {
        string filePdf;
        string fileLogopath = _logopathRP + cliente + ".gif";
        string fileRodapepath = _rodapepathRP + cliente + "-rodape.gif";
        string pageSelection = "";

        Random generator = new Random();
        int numeroAleatorio = generator.Next();
       
        //Novo arquivo PDF temporario
         filePdf = CapturaApp.AppPath + CapturaApp.UsuarioAtivo.Login + numeroAleatorio + ".pdf";
        if (File.Exists(filePdf)) { File.Delete(filePdf); }

        try {
            Gnostice.PDFOne.PDFDocument doc = new Gnostice.PDFOne.PDFDocument(GNosticeLicensekey);

            //Carrega o PDF original
            doc.OpenAfterCreate = false;
            // The handler shrinks the header and footer margins of each page PDFOne creates.
            doc.CreatePage += new Gnostice.PDFOne.PageCreateEventHandler(doc_CreatePage);
            doc.Load(fileToinclude);

            // Covers every page: a 5-page file gives "1-5".
            pageSelection = "1-" + doc.GetPageCount().ToString();

            if (File.Exists(fileLogopath)) {
                //Incluir a logomarca, sendo texto, página atual, como base
                doc.AddHeaderImage(fileLogopath, Gnostice.PDFOne.PDFHAlignment.Center, Gnostice.PDFOne.PDFVAlignment.Center, pageSelection);
            }
            if (File.Exists(fileRodapepath)) {
                //Incluir o rodapé, sendo texto, página atual, como base
                doc.AddFooterImage(fileRodapepath, Gnostice.PDFOne.PDFHAlignment.Center, Gnostice.PDFOne.PDFVAlignment.Center, pageSelection);
            }
            //Salva alterações no documento
            doc.Save(filePdf);
            doc.Close();
        }
        catch (Exception ex) {
            MessageBox.Show(ex.Message + "-" + ex.StackTrace);
            filePdf = fileToinclude;
        }
        return filePdf;
    }

    /// <summary>
    /// Sets header and footer heights to 1 for each page created while the file is processed.
    /// </summary>
    private static void doc_CreatePage(object sender, ref Gnostice.PDFOne.PageMargins margins, int pageNumber, float pageWidthInPoints, float pageHeightInPoints) {
        margins.headerHeight = 1;
        margins.footerHeight = 1;
    }
#region "Exibe Documento"
            /// <summary>
            /// Shows the HTML file in a modeless viewer window, so several documents can be open at
            /// once.
            /// </summary>
            private void ExibeDocumento(string docfile, string titulo) {
                frmHtmlViewer exibeForm = new frmHtmlViewer();
                exibeForm.Htmlfile = docfile;
                exibeForm.Titulo = titulo;
                exibeForm.Show();
            }
#endregion 
#region "Trata Imagens"
            /// <summary>
            /// For clients whose SisLab is ESMVISUAL (ignoring case and surrounding spaces),
            /// rewrites imagens/logos/&lt;client&gt;.gif and .jpg references to the client's
            /// configured logo name. Example: client ABC with Nome_Logo novo.png turns
            /// imagens/logos/ABC.GIF into imagens/logos/novo.png. Other clients get the text back
            /// unchanged.
            /// </summary>
            private string TrocaImgEsmVisual(string texto, Captura.Core.Dominio.UsuCli usucli) {
                Captura.Core.Services.CommandHandler _core = new Captura.Core.Services.CommandHandler();
                Captura.Core.Services.ObterCliente _objCliente = new Captura.Core.Services.ObterCliente(usucli.Cliente);
                _core.Run(_objCliente);
                if (_objCliente.Clientes.SisLab.ToUpper().Trim() == "ESMVISUAL") {
                    if (texto.ToLower().IndexOf("imagens/logos/" + usucli.Cliente.ToLower() + ".gif") != -1 ){
                        // Start 1 keeps the whole string, count -1 replaces every match, and
                        // CompareMethod.Text ignores case.
                        texto = Strings.Replace(texto, "imagens/logos/" + usucli.Cliente.ToLower() +".gif" ,"imagens/logos/" + usucli.Nome_Logo, 1, -1, CompareMethod.Text);
                    }
                    if (texto.ToLower().IndexOf("imagens/logos/" + usucli.Cliente.ToLower() + ".jpg") != -1 ){
                        texto = Strings.Replace(texto, "imagens/logos/" + usucli.Cliente.ToLower() +".jpg" ,"imagens/logos/" + usucli.Nome_Logo, 1, -1, CompareMethod.Text);
                    }
                }
                return texto;
            }
#endregion

#region "Monta Documentos"
                /// <summary>
                /// Wraps the content in &lt;pre&gt; under an optional logo and the HTML-encoded
                /// title; the content itself is inserted as is. Titulo and DataInclusao are set
                /// first because InsereQuebra reads them.
                /// </summary>
                private string MontaDocumentoTEXTO(Captura.Core.Dominio.Docs doc){
                    string montaDocumento = "";
                    StringBuilder MontaTxt = new StringBuilder();
                    Titulo = doc.Titulo;
                    // pt-BR formats the date as day/month/year with time.
                    DataInclusao = doc.Data_inclusao.ToString(new System.Globalization.CultureInfo("pt-BR"));

                    MontaTxt.AppendLine("<HTML>");
                    MontaTxt.AppendLine("<HEAD>");
                    MontaTxt.AppendLine("<TITLE>" + System.Net.WebUtility.HtmlEncode(doc.Titulo) + "</TITLE>");
                    MontaTxt.AppendLine("</HEAD>");
                    MontaTxt.AppendLine("<body bgcolor='#FFFFFF'>");

                    // The logo is shown unless the display code is N.
                    if (_mostracabrodape == "S" & _exibelogotipo != "N")
                        MontaTxt.AppendLine("<p><img src='"+ _imagemlogo + "'></p>");
                    //Imprime o titulo
                    MontaTxt.AppendLine("<p><strong><small><font color='#000000' face='Arial'>" + System.Net.WebUtility.HtmlEncode(doc.Titulo) + "</font></small></strong></p>");

                    MontaTxt.AppendLine("<pre>");
                    MontaTxt.AppendLine(doc.Conteudo);
                    MontaTxt.AppendLine("</pre>");          
                    MontaTxt.AppendLine("</BODY>");
                    montaDocumento = MontaTxt.ToString();

                    if (_mostracabrodape == "S") {
                        //Insere Quebra em caso de muitas páginas
                        montaDocumento = this.InsereQuebra(_posicao_logo, _posicao_titulo,_exibelogotipo, _formatacao, _imagemlogo, _imagemrodape, MontaTxt.ToString());

                        // Footer image only when the file exists and the logo display code is not
                        // N.
                        if (File.Exists(_imagemrodape) & _exibelogotipo != "N") {
                            montaDocumento = montaDocumento + "<center><img src='" + _imagemrodape + "'></center>";
                        }
                    }
                    montaDocumento += "</HTML>";
                    return montaDocumento;
                }
                /// <summary>
                /// Builds the page for RE documents. It uses an optional centred, fixed background,
                /// then a header table placing logo and title by the position codes. After that
                /// come the raw content, page-break handling and a footer image aligned by
                /// _posicao_rodape.
                /// </summary>
                private string MontaDocumentoHTML(Captura.Core.Dominio.Docs doc) {
                    string montaDocumento = "";
                    StringBuilder MontaTxt = new StringBuilder();
                    Titulo = doc.Titulo;
                    DataInclusao = doc.Data_inclusao.ToString(new System.Globalization.CultureInfo("pt-BR"));
                    //Imprime o início do texto no documento HTML
                    MontaTxt.AppendLine("<HTML>");
                    MontaTxt.AppendLine("<HEAD>");
                    MontaTxt.AppendLine("<TITLE>" + System.Net.WebUtility.HtmlEncode(doc.Titulo) + "</TITLE>");//TITULO DA JANELA
                    MontaTxt.AppendLine("</HEAD>");

                    //Imprime o início do HTML
                    if (File.Exists(_imagemfundo)) {
                        MontaTxt.AppendLine("<style type='text/css'>BODY { BACKGROUND-POSITION: center 50%; BACKGROUND-ATTACHMENT: fixed; BACKGROUND-REPEAT: no-repeat }</style>");
                        MontaTxt.AppendLine("<body background='"+ _imagemfundo + "'>");
                    }
                    else {
                        MontaTxt.AppendLine("<body bgcolor= '#FFFFFF'>");
                    }
                    // Logo positions other than E, D and C produce an empty header row.
                    if (_exibelogotipo != "N" & _mostracabrodape == "S") {
                        //Imprime o cabeçalho,título e datade envio
                        MontaTxt.AppendLine("<table width='100%'>");
                        MontaTxt.AppendLine("<tr>");
                    
                        if (_posicao_logo  == "E") {
                            //Coloca a logo na esquerda
                            MontaTxt.AppendLine("<td><img src='"+ _imagemlogo + "'></td>");
                            // With the logo on the left, the title shares the row only for D; with
                            // B it goes below the table instead.
                            if (_posicao_titulo == "D") {    
                                //Coloca o título na direita
                                MontaTxt.AppendLine("<td><font color=#008000 size='2' face='arial'><b>"+ System.Net.WebUtility.HtmlEncode(doc.Titulo) +"</b></font><br>");
                                // doc.Data_inclusao is concatenated directly here, so it uses the
                                // current culture's default format rather than the pt-BR string in
                                // DataInclusao.
                                MontaTxt.AppendLine("<font face='arial' size='2'><b>Data do Envio: </b>"+ doc.Data_inclusao +"</font></td>");
                            }
                        }
                        else if (_posicao_logo == "D") {
                            //Coloca a logo na direita
                            if (_posicao_titulo == "E") {
                                //Coloca o título na esquerda
                                MontaTxt.AppendLine("<td valign='bottom' align='left'><font color=#008000 size='2' face='arial'><b>" + System.Net.WebUtility.HtmlEncode(doc.Titulo) + "</b></font><br>");
                                MontaTxt.AppendLine("<font face='arial' size='2'><b>Data do Envio: </b>" + doc.Data_inclusao + "</font></td>");
                            }
                            else {
                                MontaTxt.AppendLine("<td></td>");
                            }
                            MontaTxt.AppendLine("<td align='right'><img src='" + _imagemlogo + "'></td>");
           
                        }
                        else if (_posicao_logo == "C") {
                            //Coloca ambos ao centro
                            MontaTxt.AppendLine("<td><p align='center'><img src='" + _imagemlogo + "'></td>");
                            MontaTxt.AppendLine("</tr>");
                        }
                    
                        MontaTxt.AppendLine("</tr>");
                        MontaTxt.AppendLine("</table>");           
                    }
                    //Título abaixo da logo
                    if (_posicao_titulo == "B" & _mostracabrodape == "S") {
                        MontaTxt.AppendLine("<font color=#008000 face='arial' size='2'><b>"+ System.Net.WebUtility.HtmlEncode(doc.Titulo) +"</b></font><br>");
                        MontaTxt.AppendLine("<font face='arial' size='2'><b>Data do Envio: </b>"+ doc.Data_inclusao +"</font>");
                    }

                    // Formatting code T shows the content as preformatted text; any other code
                    // inserts it as HTML.
                    if (_formatacao == "T") {
                        MontaTxt.AppendLine("<pre>");
                    }
                    MontaTxt.AppendLine(doc.Conteudo);
                    MontaTxt.AppendLine("</BODY>");

                    montaDocumento = MontaTxt.ToString();
                    if (_mostracabrodape == "S") {
                        //Insere Quebra em caso de muitas páginas
                        montaDocumento = this.InsereQuebra(_posicao_logo, _posicao_titulo,_exibelogotipo, _formatacao, _imagemlogo, _imagemrodape, MontaTxt.ToString());
                        //Trata se o rodape é em imagem
                        if (File.Exists(_imagemrodape) & _exibelogotipo != "N") {
                            // C centres the footer, D aligns it right, and anything else, null
                            // included, aligns it left.
                            if (_posicao_rodape == "C") {
                                montaDocumento = montaDocumento + "<div align='center'>";
                            }
                            else if (_posicao_rodape == "D") {
                                montaDocumento = montaDocumento + "<div align='right'>";
                            }
                            else {
                                montaDocumento = montaDocumento + "<div align='left'>";
                            }
                            montaDocumento = montaDocumento + "<img src='" + _imagemrodape + "'>";
                        }
                    }
                    montaDocumento += "</HTML>";
                    return montaDocumento;
                }
#endregion
#region "Trata Quebra e Marcador de Quebra"

            /// <summary>
            /// Splits the text at each page-break &lt;br&gt; tag and swaps each tag for a
            /// page-break div. When the display code is not N, the footer image goes before the div
            /// and the header table and title after it, so every page repeats them. With N only the
            /// div is inserted. Text without the tag is returned unchanged.
            /// </summary>
            public string InsereQuebra(string PosLogo, string sPosicaoTit, string MostraLogo, string Formatacao, string Logo, string Rodape, string StrTexto){
                int iPos, antigo;
                Label LabelTexto, Lblheader, Lblfooter;
                string vTexto, vCabecalho;
                string vdiv = "<div style='page-break-before:always;'>&nbsp;</div>";
                string vtag = "<br style='page-break-before:always;'>";

                // InStr is 1-based, returns 0 when nothing is found, and CompareMethod.Text
                // ignores case.
                iPos = Strings.InStr(StrTexto, "<br style='page-break-before:always;'>", CompareMethod.Text);

                //Texto com style separado por aspas duplas
                if (iPos == 0) {
                    iPos = Strings.InStr(StrTexto, "<br style=\"page-break-before:always;\">", CompareMethod.Text);

                    vdiv = "<div style='page-break-before:always;'>&nbsp;</div>";
                    vtag = "<br style=\"page-break-before:always;\">";
                }

                if (iPos != 0) {
                    LabelTexto = new System.Windows.Forms.Label();
                    // Text before the first tag: with the tag at position 10, characters 1 to 9.
                    LabelTexto.Text = StrTexto.Substring(0, iPos-1);

                    while (iPos != 0) {
                        Lblheader =  new Label();
                        Lblfooter =  new Label();

                        vCabecalho = "";

                        //Monta o Footer
                        if (MostraLogo  != "N") {
                            //Verifica se o rodapé é uma imagem
                            if (System.IO.File.Exists(Rodape)) {
                                
                                // The alignment comes from the _posicao_rodape field, not from a
                                // parameter.
                                if (_posicao_rodape == "C") {
                                    Lblfooter.Text = "<div align='center'>";
                                }
                                else if (_posicao_rodape == "D") {
                                    Lblfooter.Text = "<div align='right'>";
                                }
                                else {
                                    Lblfooter.Text = "<div align='left'>";
                                }
                                Lblfooter.Text += "<img src='" + Rodape + "'></div>";
                                LabelTexto.Text = LabelTexto.Text + Lblfooter.Text;
                            }
                            LabelTexto.Text = LabelTexto.Text + vdiv;

                            //Monta o Header
                            Lblheader.Text = Lblheader.Text + "<table width='100%'>";
                            Lblheader.Text = Lblheader.Text + "<tr>";
                            if (PosLogo == "E") {
                                //Insere logo na esquerda
                                vCabecalho = vCabecalho + "<td><img src='" + Logo + "'></td>";
                                if (sPosicaoTit == "D") {
                                    //Insere título na direita
                                    vCabecalho = vCabecalho + "<td><font color=#008000 size='2' face='arial'><b>" + System.Net.WebUtility.HtmlEncode(Titulo) + "</b></font><br>";
                                    vCabecalho = vCabecalho + "<font face='arial' size='2'><b>Data do Envio: </b>" + DataInclusao + "</font></td>";
                                }
                            }
                            else if (PosLogo == "D") {
                                //Insere logo na direita
                                if (sPosicaoTit == "E") {
                                    //Insere título na esquerda
                                    vCabecalho = vCabecalho + "<td valign='bottom' align='left'><font color=#008000 size='2' face='arial'><b>" + System.Net.WebUtility.HtmlEncode(Titulo) + "</b></font><br>";
                                    vCabecalho = vCabecalho + "<font face='arial' size='2'><b>Data do Envio: </b>" + DataInclusao + "</font></td>";
                                }
                                else {
                                    vCabecalho = vCabecalho + "<td></td>";
                                }
                                vCabecalho = vCabecalho + "<td align='right'><img src='" + Logo + "'></td>";
                            }
                            else if (PosLogo == "C") {
                                //Insere logo ao centro
                                vCabecalho = vCabecalho + "<td><p align='center'><img src='" + Logo + "'></td>";
                                vCabecalho = vCabecalho + "</tr>";
                            }
                            Lblheader.Text = Lblheader.Text + vCabecalho;
                            Lblheader.Text = Lblheader.Text + "</tr>";
                            Lblheader.Text = Lblheader.Text + "</table>";

                            if (sPosicaoTit == "B") {
                            Lblheader.Text = Lblheader.Text + "<font color=#008000 face='arial' size='2'><b>" + System.Net.WebUtility.HtmlEncode(Titulo) + "</b></font><br>";
                            Lblheader.Text = Lblheader.Text + "<font face='arial' size='2'><b>Data do Envio: </b>" + DataInclusao + "</font>";
                            }
                            LabelTexto.Text = LabelTexto.Text + Lblheader.Text;
                        }

                        antigo = iPos;
                        // Both tag forms are 38 characters long, so the next search starts past
                        // the current tag and the next segment starts at antigo + 38. Example: a
                        // tag at 10 spans 10 to 47, and the segment runs from 48 to the next tag
                        // or the end.
                        iPos = Strings.InStr(antigo + 39, StrTexto, vtag, CompareMethod.Text);

                        if (iPos != 0) {
                            vTexto = Strings.Mid(StrTexto, antigo + 38, iPos - (antigo + 38));
                        }
                        else {
                            vTexto = Strings.Mid(StrTexto, antigo + 38);
                        }

                        // With N the block above was skipped, so the break div is added here.
                        if (MostraLogo == "N") {
                            LabelTexto.Text = LabelTexto.Text + vdiv + vTexto;
                        }
                        else {                
                           LabelTexto.Text = LabelTexto.Text + vTexto;
                        }
                    }
                    StrTexto = LabelTexto.Text;
                }

                return StrTexto;
            }

#endregion

#region "Imprime Documento"
    /// <summary>
    /// Hands the HTML file to HtmlPrinter for printing.
    /// </summary>
    private void ImprimeDocumento(string docfile) {
        Captura.Core.HtmlPrinter htmlPrinter = new Captura.Core.HtmlPrinter();
        htmlPrinter.Print(docfile);
    }
#endregion

#region "Imprime PDF"
    /// <summary>
    /// Viewing opens the PDF with its associated program. Printing starts the worker and shows the
    /// wait form modally until the completion handler closes it. So this call returns only after
    /// printing ends, and the one worker is not restarted while busy.
    /// </summary>
    private void ExibeImprimePdf(string docfile, bool imprimir) {
        if (imprimir == false) {
            System.Diagnostics.Process.Start(docfile);
        }
        else {
            // bw_DoWork reads the file name from this field, so it is set before RunWorkerAsync.
            PrintFilename = docfile;
            waitForm = new frmWait();
            waitForm.lblStatus.Text = "Imprimindo... Aguarde.";
            bw.RunWorkerAsync(waitForm.lblStatus);
            waitForm.ShowDialog();
        }
    }
    string PrintFilename = "";
    private frmWait waitForm;
    private BackgroundWorker bw = new BackgroundWorker();

    /// <summary>
    /// Runs off the UI thread; an error message is passed back through e.Result instead of being
    /// shown here.
    /// </summary>
    private void bw_DoWork(object sender, DoWorkEventArgs e) {
        try {
            Gnostice.PDFOne.PDFPrinter.PDFPrinter printer = new Gnostice.PDFOne.PDFPrinter.PDFPrinter();
            printer.LoadDocument(PrintFilename);
            printer.Print(PrintFilename);
            printer.CloseDocument();
            printer.Dispose();
        }
        catch (Exception ex) {
            bw.CancelAsync();
            e.Result = ex.Message;
        }
    }
    private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
        // Closing the wait form ends ShowDialog in ExibeImprimePdf; a non-null result means
        // printing failed.
        waitForm.Close();
        if (e.Result != null) { MessageBox.Show(e.Result.ToString(), "Erro"); }
    }

    /// <summary>
    /// Console-driven printing of a PDF on the first installed printer, centred, auto-rotated and
    /// scaled down to fit. Progress and errors from loading, printing and closing are written to
    /// the console. The printer is disposed in the finally block, and the method then waits for a
    /// line on standard input.
    /// </summary>
    public void PrintPDFGnostice(string filename) {
        Gnostice.PDFOne.PDFPrinter.PDFPrinter myprinter = new Gnostice.PDFOne.PDFPrinter.PDFPrinter("your license key");
        myprinter.PrintError += new Gnostice.PDFOne.PDFPrinter.PrintErrorDelegate(PDFPrinter1_PrintError);
        myprinter.RenderError += new Gnostice.PDFOne.RenderErrorHandler(PDFPrinter1_RenderError);
        myprinter.AfterPrintPage += new Gnostice.PDFOne.PDFPrinter.PrintPageDelegate(PDFPrinter1_AfterPrintPage);

        try {
            Console.Write("Opening document ... ");
            myprinter.LoadDocument(filename);
            Console.WriteLine("Done");

            myprinter.AutoCenter = true;
            myprinter.AutoRotate = true;
            myprinter.PageScaleType = Gnostice.PDFOne.PDFPrinter.PrintScaleType.DownScaleToFit;

            myprinter.PrintOptions.PrintRange = System.Drawing.Printing.PrintRange.AllPages;

            // use default printer
            Console.Write("Selecting printer ... ");
            // Takes the first installed printer; with none installed the indexer throws and the
            // catch logs it.
            myprinter.PrintOptions.PrinterName = System.Drawing.Printing.PrinterSettings.InstalledPrinters[0];
            Console.WriteLine("Done");

            Console.WriteLine("Sending print output to selected printer [" + myprinter.PrintOptions.PrinterName + "] ... ");
            myprinter.Print();
            Console.Write("\r                                ");
            Console.WriteLine("\rDone.");
        }
        catch (Exception ex) {
            Console.WriteLine("\nError: " + ex.Message);
        }
        finally {
            try {
                Console.Write("Closing document ... ");
                myprinter.CloseDocument();
                Console.WriteLine("Done.");
            }
            catch (Exception ex2) {
                Console.WriteLine("\nError: " + ex2.Message);
            }
            finally {
                myprinter.Dispose();
                Console.WriteLine("Press Enter to exit.");
                Console.In.ReadLine();
            }
        }
    }

    /// <summary>
    /// Writes the failing page number and message to the console.
    /// </summary>
    private static void PDFPrinter1_PrintError(object sender, int pageNumber, Exception e) {   
        // You can log or show the error message or detail or ignore it all together.
        // In this example we just log the error message.
        Console.WriteLine("\nError: While creating print output on page #" + pageNumber.ToString() + "\nOriginal Error Message: " + e.Message); 
    }
    /// <summary>
    /// Writes the render error; continueRendering is left as passed in.
    /// </summary>
    private static void PDFPrinter1_RenderError(object sender, int pageNum, Exception renderError, ref bool continueRendering) {
        // You can log or show the error message or detail or ignore it all together.
        // In this example we just log the error message.
        Console.WriteLine("\n\nError: While rendering page #" + pageNum.ToString() + " on printer.\nOriginal Error Message: " + renderError.Message); 
    }
    private static void PDFPrinter1_AfterPrintPage(object sender, int pageNumber, System.Drawing.Printing.PrintPageEventArgs e) {
        // This prints, the page number, so that when printing is in progress
        // we will get realtime update about which page is being printed.
        // This gives user a feel that the printing is in progress and the
        // system is not hung.
        Console.Write("\r                                ");
        Console.Write("\rPrinting page #" + pageNumber.ToString());
    }
#endregion
}
}
