/*
 * Reads and inserts rows of the CLIENTES table, keyed by CLIENTE, and maps each row to a Clientes
 * object. NULL columns arrive as empty strings.
 */
using System.Data;
using Captura.Core.Dominio;

namespace Captura.Core.DAO
{
    public class ClientesDAO : DAOBase
    {
        private static Clientes Monta(IDataRecord r)
        {
            Clientes c = new Clientes();
            c.Cliente = Texto(r, "CLIENTE");
            c.SisLab = Texto(r, "SISLAB");
            return c;
        }

        public Clientes Obter(string cliente)
        {
            // Null when no row matches.
            return ConsultaUm("SELECT * FROM CLIENTES WHERE CLIENTE = ?", Monta, cliente);
        }

        public void Inserir(Clientes c)
        {
            Executa("INSERT INTO CLIENTES (CLIENTE, SISLAB) VALUES (?, ?)", c.Cliente, c.SisLab);
        }
    }
}
