using System.Windows.Forms;

namespace Captura.Core
{
    /// <summary>
    /// Imprime um arquivo HTML pelo WebBrowser, como o AutoCaptura: navega até o arquivo e imprime ao terminar.
    /// </summary>
    public class HtmlPrinter
    {
        private WebBrowser _browser;

        public void Print(string arquivo)
        {
            _browser = new WebBrowser();
            _browser.DocumentCompleted += delegate { _browser.Print(); };
            _browser.Navigate(arquivo);
        }
    }
}
