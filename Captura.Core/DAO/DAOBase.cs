/*
 * Base for the table classes. Each call opens its own ODBC connection from the registry connection
 * string and binds values by position. It disposes the connection, command and reader before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace Captura.Core.DAO
{
    /// <summary>
    /// Acesso ao SLCaptura.mdb pela conexão ODBC configurada; os valores vão sempre como parâmetros.
    /// </summary>
    public abstract class DAOBase
    {
        protected OdbcConnection AbreConexao()
        {
            OdbcConnection conexao = new OdbcConnection(Configuracoes.PegaConexao());
            conexao.Open();
            return conexao;
        }

        private static OdbcCommand CriaComando(OdbcConnection conexao, string sql, object[] valores)
        {
            OdbcCommand comando = new OdbcCommand(sql, conexao);
            // ODBC ignores parameter names and binds by order, so valores must follow the order of
            // the ? marks in the SQL. A null becomes DBNull.Value and is stored as NULL.
            foreach (object valor in valores)
            {
                comando.Parameters.AddWithValue("?", valor ?? DBNull.Value);
            }
            return comando;
        }

        protected int Executa(string sql, params object[] valores)
        {
            using (OdbcConnection conexao = AbreConexao())
            using (OdbcCommand comando = CriaComando(conexao, sql, valores))
            {
                // Returns the number of rows affected, for example 0 when an UPDATE or DELETE
                // matches nothing.
                return comando.ExecuteNonQuery();
            }
        }

        protected List<T> Consulta<T>(string sql, Func<IDataRecord, T> monta, params object[] valores)
        {
            List<T> lista = new List<T>();
            using (OdbcConnection conexao = AbreConexao())
            using (OdbcCommand comando = CriaComando(conexao, sql, valores))
            using (OdbcDataReader leitor = comando.ExecuteReader())
            {
                // monta runs once per row while the reader is open, so it must copy values out
                // rather than keep the record.
                while (leitor.Read())
                {
                    lista.Add(monta(leitor));
                }
            }
            return lista;
        }

        /// <summary>O primeiro registro da consulta, ou null quando não há nenhum.</summary>
        protected T ConsultaUm<T>(string sql, Func<IDataRecord, T> monta, params object[] valores) where T : class
        {
            // Reads every matching row and keeps the first. Without ORDER BY, the database decides
            // which row comes first.
            List<T> lista = Consulta(sql, monta, valores);
            return lista.Count == 0 ? null : lista[0];
        }

        protected static string Texto(IDataRecord registro, string coluna)
        {
            object valor = registro[coluna];
            // NULL becomes string.Empty, so callers cannot tell NULL from empty text.
            return valor == DBNull.Value ? string.Empty : valor.ToString();
        }

        protected static int Inteiro(IDataRecord registro, string coluna)
        {
            object valor = registro[coluna];
            // NULL becomes 0, and a value that is not numeric makes Convert.ToInt32 throw.
            return valor == DBNull.Value ? 0 : Convert.ToInt32(valor);
        }
    }
}
