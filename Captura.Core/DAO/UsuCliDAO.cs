/*
 * Maps USUCLI, which holds one row per user and client pair with the logo, background and footer
 * names and positions for that client. Rows are listed by client and located by both keys.
 */
using System.Collections.Generic;
using System.Data;
using Captura.Core.Dominio;

namespace Captura.Core.DAO
{
    public class UsuCliDAO : DAOBase
    {
        private static UsuCli Monta(IDataRecord r)
        {
            UsuCli u = new UsuCli();
            u.Login = Texto(r, "LOGIN");
            u.Cliente = Texto(r, "CLIENTE");
            u.Nome_Logo = Texto(r, "NOME_LOGO");
            u.Nome_Fundo = Texto(r, "NOME_FUNDO");
            u.Nome_Rodape = Texto(r, "NOME_RODAPE");
            u.Pos_Logo = Texto(r, "POS_LOGO");
            u.Pos_Rodape = Texto(r, "POS_RODAPE");
            return u;
        }

        public List<UsuCli> ObterLista(string login)
        {
            return Consulta("SELECT * FROM USUCLI WHERE LOGIN = ? ORDER BY CLIENTE", Monta, login);
        }

        public UsuCli Obter(string login, string cliente)
        {
            // Null when the pair has no row.
            return ConsultaUm("SELECT * FROM USUCLI WHERE LOGIN = ? AND CLIENTE = ?", Monta, login, cliente);
        }

        public void Inserir(UsuCli u)
        {
            // Properties left null are stored as NULL and later read back as empty strings.
            Executa("INSERT INTO USUCLI (LOGIN, CLIENTE, NOME_LOGO, NOME_FUNDO, NOME_RODAPE, POS_LOGO, POS_RODAPE) VALUES (?, ?, ?, ?, ?, ?, ?)",
                u.Login, u.Cliente, u.Nome_Logo, u.Nome_Fundo, u.Nome_Rodape, u.Pos_Logo, u.Pos_Rodape);
        }

        public void Atualizar(UsuCli u)
        {
            // LOGIN and CLIENTE only select the row and are never changed; the five other columns
            // are overwritten, nulls included.
            Executa("UPDATE USUCLI SET NOME_LOGO = ?, NOME_FUNDO = ?, NOME_RODAPE = ?, POS_LOGO = ?, POS_RODAPE = ? WHERE LOGIN = ? AND CLIENTE = ?",
                u.Nome_Logo, u.Nome_Fundo, u.Nome_Rodape, u.Pos_Logo, u.Pos_Rodape, u.Login, u.Cliente);
        }
    }
}
