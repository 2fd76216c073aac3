/*
 * Maps the DOCS table, where LOGIN, CLIENTE and DOCUMENTO together identify a document. Every
 * query filters by LOGIN, so a user reads only their own rows. Reads build objects through Monta.
 * Updates and deletes match rows by that key, or by folder code for the bulk folder move.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Captura.Core.Dominio;

namespace Captura.Core.DAO
{
    public class DocsDAO : DAOBase
    {
        private static Docs Monta(IDataRecord r)
        {
            Docs d = new Docs();
            d.Login = Texto(r, "LOGIN");
            d.Cliente = Texto(r, "CLIENTE");
            d.Documento = Texto(r, "DOCUMENTO");
            d.Pasta = Inteiro(r, "PASTA");
            d.Servico = Texto(r, "SERVICO");
            d.Titulo = Texto(r, "TITULO");
            // A NULL inclusion date becomes DateTime.MinValue instead of reaching
            // Convert.ToDateTime.
            d.Data_inclusao = r["DATA_INCLUSAO"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(r["DATA_INCLUSAO"]);
            d.Conteudo = Texto(r, "CONTEUDO");
            d.Formatacao = Texto(r, "FORMATACAO");
            d.MostraCabRodape = Texto(r, "MOSTRACABRODAPE");
            d.Situacao = Texto(r, "SITUACAO");
            return d;
        }

        /// <summary>Documentos do usuário ainda não impressos (SITUACAO diferente de L).</summary>
        public List<Docs> ObterListaDeDocsNaoImpressos(string login)
        {
            // Returned oldest first. Rows with a NULL SITUACAO are also left out, because a
            // comparison with NULL is not true in SQL.
            return Consulta("SELECT * FROM DOCS WHERE LOGIN = ? AND SITUACAO <> 'L' ORDER BY DATA_INCLUSAO", Monta, login);
        }

        public List<Docs> ObterListaDaPasta(string login, int pasta)
        {
            return Consulta("SELECT * FROM DOCS WHERE LOGIN = ? AND PASTA = ? ORDER BY DATA_INCLUSAO DESC", Monta, login, pasta);
        }

        /// <summary>Documentos do usuário cujo título ou número contém o texto.</summary>
        public List<Docs> Localizar(string login, string texto)
        {
            // The text is wrapped in % on both sides and bound once for each LIKE. For example
            // "123" becomes "%123%" and matches anywhere in the title or the number.
            string padrao = "%" + texto + "%";
            return Consulta("SELECT * FROM DOCS WHERE LOGIN = ? AND (TITULO LIKE ? OR DOCUMENTO LIKE ?) ORDER BY DATA_INCLUSAO DESC", Monta, login, padrao, padrao);
        }

        public Docs Obter(string login, string cliente, string documento)
        {
            // Null when the key matches no row.
            return ConsultaUm("SELECT * FROM DOCS WHERE LOGIN = ? AND CLIENTE = ? AND DOCUMENTO = ?", Monta, login, cliente, documento);
        }

        public void Inserir(Docs d)
        {
            Executa("INSERT INTO DOCS (LOGIN, CLIENTE, DOCUMENTO, PASTA, SERVICO, TITULO, DATA_INCLUSAO, CONTEUDO, FORMATACAO, MOSTRACABRODAPE, SITUACAO) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                d.Login, d.Cliente, d.Documento, d.Pasta, d.Servico, d.Titulo, d.Data_inclusao, d.Conteudo, d.Formatacao, d.MostraCabRodape, d.Situacao);
        }

        public void AtualizarSituacao(Docs d, string situacao)
        {
            // Only SITUACAO changes; the other fields of d serve only as the key and are not
            // written.
            Executa("UPDATE DOCS SET SITUACAO = ? WHERE LOGIN = ? AND CLIENTE = ? AND DOCUMENTO = ?", situacao, d.Login, d.Cliente, d.Documento);
        }

        public void AlterarPasta(string login, int pastaOrigem, int pastaDestino)
        {
            // Moves every document of the user that sits in pastaOrigem, emptying that folder into
            // pastaDestino in one statement.
            Executa("UPDATE DOCS SET PASTA = ? WHERE LOGIN = ? AND PASTA = ?", pastaDestino, login, pastaOrigem);
        }

        public void AlterarPasta(string login, string cliente, string documento, int pastaDestino)
        {
            // Moves the single document that has this key.
            Executa("UPDATE DOCS SET PASTA = ? WHERE LOGIN = ? AND CLIENTE = ? AND DOCUMENTO = ?", pastaDestino, login, cliente, documento);
        }

        public void Excluir(string login, string cliente, string documento)
        {
            Executa("DELETE FROM DOCS WHERE LOGIN = ? AND CLIENTE = ? AND DOCUMENTO = ?", login, cliente, documento);
        }
    }
}
