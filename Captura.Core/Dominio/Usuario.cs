/*
 * One USUARIO row. Senha is compared directly with the typed password at login, and Pasta_entrada
 * is the folder code given to received documents.
 */
using System;

namespace Captura.Core.Dominio
{
    public class Usuario
    {
        public string Login { get; set; }
        public string Senha { get; set; }
        public string ImpressaoAutomatica { get; set; }
        public string Logotipo { get; set; }
        public string Posicao_logo { get; set; }
        public string Posicao_titulo { get; set; }
        public int Pasta_entrada { get; set; }
    }
}
