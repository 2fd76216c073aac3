/*
 * Checks for a newer program version. It authenticates with the login's stored password, asks the
 * service for the current version and shows the outcome or any error in a message box.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using AutoCaptura.producao;
using Captura.Core.DAO;
using Captura.Core.Dominio;

namespace Captura.Core.Services
{
    /// <summary>
    /// Pergunta ao serviço do laboratório a versão disponível e informa se há uma mais nova que a instalada.
    /// </summary>
    public class VerificaAtualizacao : Command
    {
        private string _login, _versao, _cdSistema;
        private int _idSistema;

        public VerificaAtualizacao(string login, string versao, string cdSistema, int idSistema)
        {
            _login = login;
            _versao = versao;
            _cdSistema = cdSistema;
            _idSistema = idSistema;
        }

        public override void Execute()
        {
            const string titulo = "Verificar Atualização";
            try
            {
                // Null for an unknown login; reading Senha then throws, and the catch shows that
                // message.
                Usuario usuario = new UsuarioDAO().Obter(_login);
                EnvioFrontEnd servico = BuscarLaudos.CriaServico();
                int idusua = 0, sessao = 0;
                string strCripto = "", strErro = "", versao = "";

                servico.Autenticacao(_idSistema, _cdSistema, _login, usuario.Senha, "", _versao, ref idusua, ref sessao, "", "", "", ref strCripto, ref strErro);
                // The version is requested only after a successful authentication; otherwise
                // strErro already holds the reason.
                if (strErro == "")
                    servico.VerificarVersao(strCripto, _idSistema, ref versao, ref strErro);

                // Both versions are parsed as decimals with a dot separator. For example, "1.5"
                // against an installed "1.4" reports an update, and text that is not a number
                // throws and is shown by the catch.
                if (strErro != "")
                    MessageBox.Show(strErro, titulo);
                else if (decimal.Parse(versao, CultureInfo.InvariantCulture) > decimal.Parse(_versao, CultureInfo.InvariantCulture))
                    MessageBox.Show("Existe uma nova versão disponível: " + versao + ". Versão instalada: " + _versao + ".", titulo);
                else
                    MessageBox.Show("A versão instalada (" + _versao + ") é a mais recente.", titulo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, titulo);
            }
        }
    }
}
