/*
 * Reads string settings from one registry key under HKEY_LOCAL_MACHINE, each getter naming one
 * value. A missing key or value yields an empty string rather than null. Paths are joined to file
 * names directly, so stored directories must end with a separator.
 */
using System;
using System.Drawing.Printing;
using Microsoft.Win32;

namespace Captura.Core
{
    /// <summary>
    /// Lê as configurações gravadas pelo instalador no registro.
    /// </summary>
    public static class Configuracoes
    {
        public const string CHAVE = @"SOFTWARE\SeldeTia\Captura SeldeTia\Configuracao";

        /// <summary>
        /// Opens the key again on every call. An absent key or unset value gives string.Empty, and
        /// a non-string value comes back through ToString.
        /// </summary>
        private static string PegaValor(string nome)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(CHAVE);
            if (key == null)
                return string.Empty;
            object valor = key.GetValue(nome);
            return valor == null ? string.Empty : valor.ToString();
        }

        public static string PegaCaminhoApp()
        {
            return PegaValor("Caminho App");
        }

        public static string PegaCaminhoImagens()
        {
            return PegaValor("Caminho Imagens");
        }

        public static string PegaCaminhoDB()
        {
            return PegaValor("Caminho DB");
        }

        public static string PegaTipoDB()
        {
            return PegaValor("Tipo DB");
        }

        public static string PegaConexao()
        {
            // The stored connection string holds a {0} placeholder, which becomes the database
            // directory plus SLCaptura.mdb. With no Caminho DB value it becomes just
            // SLCaptura.mdb.
            return PegaValor("Conexao").Replace("{0}", PegaCaminhoDB() + "SLCaptura.mdb");
        }

        public static string PegaUrlWebService()
        {
            return PegaValor("URL WebService");
        }

        public static string GetDefaultPrinterName()
        {
            return new PrinterSettings().PrinterName;
        }
    }
}
