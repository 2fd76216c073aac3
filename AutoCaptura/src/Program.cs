using System;
using System.Windows.Forms;

namespace AutoCaptura
{
    internal static class AutoCaptura
    {
        /// <summary>
        /// O ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any form or control is created, otherwise WinForms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Control.CheckForIllegalCrossThreadCalls = false;
            Application.Run(new frmAutoCaptura());
        }
    }
}
