/*
 * One PASTAS row of a user: the numeric folder code and its name.
 */
using System;

namespace Captura.Core.Dominio
{
    public class Pastas
    {
        public int Pasta { get; set; }
        public string Nomepasta { get; set; }
    }
}
