/*
 * Client record matching a CLIENTES row: the client code and its SisLab value.
 */
using System;

namespace Captura.Core.Dominio
{
    public class Clientes
    {
        public string Cliente { get; set; }
        public string SisLab { get; set; }
    }
}
