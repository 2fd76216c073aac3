// Stand-in da biblioteca comercial Gnostice PDFOne (nenhum registro a serve): só os membros que
// AcaoDoc e AcaoDocAutomatico chamam, com o trabalho real de PDF feito pelo pacote PDFsharp.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Gnostice.PDFOne
{
    public enum PDFHAlignment { Center, orpdfhaCenter }

    public enum PDFVAlignment { Center, orpdfvaCenter }

    public class PageMargins
    {
        public float headerHeight;
        public float footerHeight;
    }

    public delegate void PageCreateEventHandler(object sender, ref PageMargins margins, int pageNumber, float pageWidthInPoints, float pageHeightInPoints);

    public delegate void RenderErrorHandler(object sender, int pageNum, Exception renderError, ref bool continueRendering);

    public class PDFDocument
    {
        private PdfDocument _documento;

        public bool OpenAfterCreate;

        public event PageCreateEventHandler CreatePage;

        public PDFDocument(string licenseKey)
        {
        }

        public void Load(string arquivo)
        {
            _documento = PdfReader.Open(arquivo, PdfDocumentOpenMode.Modify);
        }

        public int GetPageCount()
        {
            return _documento.PageCount;
        }

        /// <summary>
        /// horizontal and vertical are ignored in this stub, which always centres the image across
        /// the page and puts it flush against the top edge, or the bottom edge for AddFooterImage;
        /// PDFOne places the image by the alignment it is given.
        /// </summary>
        public void AddHeaderImage(string imagem, PDFHAlignment horizontal, PDFVAlignment vertical, string paginas)
        {
            AdicionaImagem(imagem, paginas, true);
        }

        public void AddFooterImage(string imagem, PDFHAlignment horizontal, PDFVAlignment vertical, string paginas)
        {
            AdicionaImagem(imagem, paginas, false);
        }

        /// <summary>Desenha a imagem centralizada no alto (cabeçalho) ou no pé (rodapé) das páginas "inicio-fim".</summary>
        private void AdicionaImagem(string imagem, string paginas, bool cabecalho)
        {
            string[] faixa = paginas.Split('-');
            int inicio = int.Parse(faixa[0]);
            int fim = faixa.Length > 1 ? int.Parse(faixa[1]) : inicio;
            MemoryStream png = new MemoryStream();
            using (FileStream arquivo = File.OpenRead(imagem))
            using (Image original = Image.FromStream(arquivo))
            {
                original.Save(png, ImageFormat.Png);
            }
            png.Position = 0;
            using (XImage figura = XImage.FromStream(png))
            {
                for (int i = inicio; i <= fim && i <= _documento.PageCount; i++)
                {
                    PdfPage pagina = _documento.Pages[i - 1];
                    PageMargins margens = new PageMargins();
                    if (CreatePage != null)
                        CreatePage(this, ref margens, i, (float)pagina.Width.Point, (float)pagina.Height.Point);
                    double largura = figura.PointWidth, altura = figura.PointHeight;
                    double x = (pagina.Width.Point - largura) / 2;
                    double y = cabecalho ? 0 : pagina.Height.Point - altura;
                    using (XGraphics g = XGraphics.FromPdfPage(pagina, XGraphicsPdfPageOptions.Append))
                    {
                        g.DrawImage(figura, x, y, largura, altura);
                    }
                }
            }
        }

        /// <summary>Acrescenta ao fim as páginas de outro arquivo PDF.</summary>
        public void Merge(string arquivo)
        {
            if (_documento == null)
                _documento = new PdfDocument();
            using (PdfDocument outro = PdfReader.Open(arquivo, PdfDocumentOpenMode.Import))
            {
                foreach (PdfPage pagina in outro.Pages)
                    _documento.AddPage(pagina);
            }
        }

        public void Save(string arquivo)
        {
            _documento.Save(arquivo);
        }

        public void Close()
        {
            _documento.Close();
            _documento = null;
        }
    }
}
