/*
 * Maps the per-user PASTAS table, where a folder is the pair of LOGIN and a numeric PASTA code,
 * plus a display name.
 */
using System.Collections.Generic;
using System.Data;
using Captura.Core.Dominio;

namespace Captura.Core.DAO
{
    public class PastasDAO : DAOBase
    {
        private static Pastas Monta(IDataRecord r)
        {
            Pastas p = new Pastas();
            p.Pasta = Inteiro(r, "PASTA");
            p.Nomepasta = Texto(r, "NOMEPASTA");
            return p;
        }

        /// <summary>Pastas do usuário pela ordem do código; todas = false traz só os nomes LIKE nome.</summary>
        public List<Pastas> ObterLista(string login, bool todas, string nome)
        {
            if (todas)
                return Consulta("SELECT PASTA, NOMEPASTA FROM PASTAS WHERE LOGIN = ? ORDER BY PASTA", Monta, login);
            // nome goes straight into LIKE, so the caller supplies any wildcards; without them
            // only an exact name matches.
            return Consulta("SELECT PASTA, NOMEPASTA FROM PASTAS WHERE LOGIN = ? AND NOMEPASTA LIKE ? ORDER BY PASTA", Monta, login, nome);
        }

        public Pastas ObterMaior(string login)
        {
            // Reads all of the user's folders in descending code order and keeps the first. With
            // no folders it returns an empty Pastas whose code is 0 and whose name is null.
            List<Pastas> lista = Consulta("SELECT PASTA, NOMEPASTA FROM PASTAS WHERE LOGIN = ? ORDER BY PASTA DESC", Monta, login);
            return lista.Count == 0 ? new Pastas() : lista[0];
        }

        public void Inserir(string login, int pasta, string nome)
        {
            Executa("INSERT INTO PASTAS (LOGIN, PASTA, NOMEPASTA) VALUES (?, ?, ?)", login, pasta, nome);
        }

        public void Renomear(string login, int pasta, string nome)
        {
            Executa("UPDATE PASTAS SET NOMEPASTA = ? WHERE LOGIN = ? AND PASTA = ?", nome, login, pasta);
        }

        public void Excluir(string login, int pasta)
        {
            // Removes only the folder row; DOCS rows that carry this code keep it.
            Executa("DELETE FROM PASTAS WHERE LOGIN = ? AND PASTA = ?", login, pasta);
        }
    }
}
