/*
 * In-memory copy of one DOCS row. Login, Cliente and Documento together identify it, and Pasta
 * holds its folder code.
 */
using System;

namespace Captura.Core.Dominio
{
    public class Docs
    {
        public string Login { get; set; }
        public string Cliente { get; set; }
        public string Documento { get; set; }
        public int Pasta { get; set; }
        public string Servico { get; set; }
        public string Titulo { get; set; }
        public DateTime Data_inclusao { get; set; }
        public string Conteudo { get; set; }
        public string Formatacao { get; set; }
        public string MostraCabRodape { get; set; }
        public string Situacao { get; set; }
    }
}
