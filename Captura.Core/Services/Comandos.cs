/*
 * Small commands, each wrapping one DAO call. The constructor stores the arguments, and Execute
 * runs the call and leaves any result in a public field that the caller reads after
 * CommandHandler.Run. No command catches exceptions, so DAO and ODBC errors reach the caller.
 */
using System.Collections.Generic;
using Captura.Core.DAO;
using Captura.Core.Dominio;

namespace Captura.Core.Services
{
    public class ObterListaDeUsuarios : Command
    {
        private string _login;
        /// <summary>
        /// Null until Execute runs.
        /// </summary>
        public List<Usuario> ListaObtida;

        public ObterListaDeUsuarios(string login)
        {
            _login = login;
        }

        public override void Execute()
        {
            // An empty or null login lists every user.
            ListaObtida = new UsuarioDAO().ObterLista(_login);
        }
    }

    public class ObterUsuario : Command
    {
        private string _login;
        public Usuario Usuario;

        public ObterUsuario(string login)
        {
            _login = login;
        }

        public override void Execute()
        {
            // Null when the login does not exist.
            Usuario = new UsuarioDAO().Obter(_login);
        }
    }

    public class ObterUsuCli : Command
    {
        private string _login, _cliente;
        public UsuCli UsuCli;

        public ObterUsuCli(string login, string cliente)
        {
            _login = login;
            _cliente = cliente;
        }

        public override void Execute()
        {
            // When no row exists, a new object holding just the login and client is returned
            // without being saved, so the field is never null after Execute.
            UsuCli = new UsuCliDAO().Obter(_login, _cliente);
            if (UsuCli == null)
            {
                UsuCli = new UsuCli();
                UsuCli.Login = _login;
                UsuCli.Cliente = _cliente;
            }
        }
    }

    public class ObterCliente : Command
    {
        private string _cliente;
        public Clientes Clientes;

        public ObterCliente(string cliente)
        {
            _cliente = cliente;
        }

        public override void Execute()
        {
            // As in ObterUsuCli, a missing client yields an unsaved object with an empty SisLab.
            Clientes = new ClientesDAO().Obter(_cliente);
            if (Clientes == null)
            {
                Clientes = new Clientes();
                Clientes.Cliente = _cliente;
                Clientes.SisLab = "";
            }
        }
    }

    public class ObterDocumento : Command
    {
        private string _login, _cliente, _documento;
        public Docs doc;

        public ObterDocumento(string login, string cliente, string documento)
        {
            _login = login;
            _cliente = cliente;
            _documento = documento;
        }

        public override void Execute()
        {
            // Null when no document has this key.
            doc = new DocsDAO().Obter(_login, _cliente, _documento);
        }
    }

    public class AtualizaSituacaoDoc : Command
    {
        private Docs _doc;
        private string _situacao;

        public AtualizaSituacaoDoc(Docs doc, string situacao)
        {
            _doc = doc;
            _situacao = situacao;
        }

        public override void Execute()
        {
            // Only the key fields of _doc and the new situation are used.
            new DocsDAO().AtualizarSituacao(_doc, _situacao);
        }
    }

    public class ObterListaDePastas : Command
    {
        /// <summary>
        /// _nome is used only when _todas is false, and then as a LIKE pattern.
        /// </summary>
        private string _login, _nome;
        private bool _todas;
        public List<Pastas> ListaObtida;

        public ObterListaDePastas(string login, bool todas, string nome)
        {
            _login = login;
            _todas = todas;
            _nome = nome;
        }

        public override void Execute()
        {
            ListaObtida = new PastasDAO().ObterLista(_login, _todas, _nome);
        }
    }

    public class ObterMaiorPasta : Command
    {
        private string _login;
        public Pastas pasta;

        public ObterMaiorPasta(string login)
        {
            _login = login;
        }

        public override void Execute()
        {
            // Holds code 0 and a null name when the user has no folders.
            pasta = new PastasDAO().ObterMaior(_login);
        }
    }

    public class AlterarPastaDocumento : Command
    {
        private string _login, _cliente, _documento;
        private int _pastaOrigem, _pastaDestino;

        /// <summary>Move todos os documentos de uma pasta.</summary>
        public AlterarPastaDocumento(string login, int pastaOrigem, int pastaDestino)
        {
            _login = login;
            _pastaOrigem = pastaOrigem;
            _pastaDestino = pastaDestino;
        }

        /// <summary>Move um documento.</summary>
        public AlterarPastaDocumento(string login, string cliente, string documento, int pastaDestino)
        {
            _login = login;
            _cliente = cliente;
            _documento = documento;
            _pastaDestino = pastaDestino;
        }

        public override void Execute()
        {
            // A null _documento selects the bulk move, so the first constructor always moves a
            // whole folder. The second constructor with a null documento would also take this
            // branch and move every document in folder 0, since _pastaOrigem stays 0.
            if (_documento == null)
                new DocsDAO().AlterarPasta(_login, _pastaOrigem, _pastaDestino);
            else
                new DocsDAO().AlterarPasta(_login, _cliente, _documento, _pastaDestino);
        }
    }

    public class ExcluirPasta : Command
    {
        private string _login;
        private int _pasta;

        public ExcluirPasta(string login, int pasta)
        {
            _login = login;
            _pasta = pasta;
        }

        public override void Execute()
        {
            // Deletes only the folder row; documents in this folder keep its code.
            new PastasDAO().Excluir(_login, _pasta);
        }
    }

    public class ExcluirDocumento : Command
    {
        private string _login, _cliente, _documento;

        public ExcluirDocumento(string login, string cliente, string documento)
        {
            _login = login;
            _cliente = cliente;
            _documento = documento;
        }

        public override void Execute()
        {
            // Removes only the DOCS row; a PDF saved under the images path is not touched.
            new DocsDAO().Excluir(_login, _cliente, _documento);
        }
    }
}
