/*
 * Maps the USUARIO table, keyed by LOGIN. Inserting a user also creates that user's starting
 * folders through PastasDAO.
 */
using System.Collections.Generic;
using System.Data;
using Captura.Core.Dominio;

namespace Captura.Core.DAO
{
    public class UsuarioDAO : DAOBase
    {
        private static Usuario Monta(IDataRecord r)
        {
            Usuario u = new Usuario();
            u.Login = Texto(r, "LOGIN");
            u.Senha = Texto(r, "SENHA");
            u.ImpressaoAutomatica = Texto(r, "IMPRESSAO_AUTOMATICA");
            u.Logotipo = Texto(r, "LOGOTIPO");
            u.Posicao_logo = Texto(r, "POSICAO_LOGO");
            u.Posicao_titulo = Texto(r, "POSICAO_TITULO");
            u.Pasta_entrada = Inteiro(r, "PASTA_ENTRADA");
            return u;
        }

        /// <summary>Usuários cadastrados; login vazio traz todos.</summary>
        public List<Usuario> ObterLista(string login)
        {
            // A null or empty login lists every user; otherwise the list holds only rows with
            // exactly that login.
            if (string.IsNullOrEmpty(login))
                return Consulta("SELECT * FROM USUARIO ORDER BY LOGIN", Monta);
            return Consulta("SELECT * FROM USUARIO WHERE LOGIN = ? ORDER BY LOGIN", Monta, login);
        }

        public Usuario Obter(string login)
        {
            // Null when the login is unknown.
            return ConsultaUm("SELECT * FROM USUARIO WHERE LOGIN = ?", Monta, login);
        }

        /// <summary>Grava o usuário com as três pastas criadas pelo sistema.</summary>
        public void Inserir(Usuario u)
        {
            Executa("INSERT INTO USUARIO (LOGIN, SENHA, IMPRESSAO_AUTOMATICA, LOGOTIPO, POSICAO_LOGO, POSICAO_TITULO, PASTA_ENTRADA) VALUES (?, ?, ?, ?, ?, ?, ?)",
                u.Login, u.Senha, u.ImpressaoAutomatica, u.Logotipo, u.Posicao_logo, u.Posicao_titulo, u.Pasta_entrada);
            // Folder codes 0, 1 and 2 are fixed here. Each insert runs on its own connection with
            // no transaction, so if one fails the rows already written stay.
            PastasDAO pastas = new PastasDAO();
            pastas.Inserir(u.Login, 0, "Caixa de Entrada");
            pastas.Inserir(u.Login, 1, "Arquivo");
            pastas.Inserir(u.Login, 2, "Documentos Excluídos");
        }

        public void Atualizar(Usuario u)
        {
            // LOGIN is the key and is not changed; every other column is overwritten with the
            // object's values.
            Executa("UPDATE USUARIO SET SENHA = ?, IMPRESSAO_AUTOMATICA = ?, LOGOTIPO = ?, POSICAO_LOGO = ?, POSICAO_TITULO = ?, PASTA_ENTRADA = ? WHERE LOGIN = ?",
                u.Senha, u.ImpressaoAutomatica, u.Logotipo, u.Posicao_logo, u.Posicao_titulo, u.Pasta_entrada, u.Login);
        }
    }
}
