// Stand-in da biblioteca comercial Gnostice PDFOne. A impressora é um dispositivo: Print copia o PDF
// carregado para uma pasta de spool, uma por impressora, dentro da pasta temporária.
using System;
using System.Drawing.Printing;
using System.IO;

namespace Gnostice.PDFOne.PDFPrinter
{
    public enum PrintScaleType { Shrink, DownScaleToFit }

    public delegate void PrintErrorDelegate(object sender, int pageNumber, Exception e);

    public delegate void PrintPageDelegate(object sender, int pageNumber, PrintPageEventArgs e);

    public class PDFPrinter : IDisposable
    {
        private string _documento;

        public PrinterSettings PrintOptions = new PrinterSettings();
        /// <summary>
        /// AutoCenter, AutoRotate and PageScaleType are stored but have no effect in this stub, and
        /// AfterPrintPage and RenderError are never raised; PDFOne applies these settings and
        /// raises these events while it prints.
        /// </summary>
        public bool AutoCenter;
        public bool AutoRotate;
        public PrintScaleType PageScaleType;

        public event PrintErrorDelegate PrintError;
        public event RenderErrorHandler RenderError;
        public event PrintPageDelegate AfterPrintPage;

        public PDFPrinter()
        {
        }

        public PDFPrinter(string licenseKey)
        {
        }

        public static string PastaSpool(string impressora)
        {
            return Path.Combine(Path.GetTempPath(), "spool", string.IsNullOrEmpty(impressora) ? "padrao" : impressora);
        }

        public void LoadDocument(string arquivo)
        {
            if (!File.Exists(arquivo))
                throw new FileNotFoundException("Arquivo não encontrado", arquivo);
            _documento = arquivo;
        }

        public void Print()
        {
            Print(_documento);
        }

        public void Print(string arquivo)
        {
            try
            {
                string pasta = PastaSpool(PrintOptions.PrinterName);
                Directory.CreateDirectory(pasta);
                File.Copy(arquivo, Path.Combine(pasta, DateTime.Now.Ticks + "-" + Path.GetFileName(arquivo)));
            }
            catch (Exception ex)
            {
                if (PrintError == null)
                    throw;
                PrintError(this, 1, ex);
            }
        }

        public void CloseDocument()
        {
            _documento = null;
        }

        public void CloseDocument(bool liberar)
        {
            CloseDocument();
        }

        public void Dispose()
        {
            CloseDocument();
        }
    }
}
