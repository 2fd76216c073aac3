/*
 * One USUCLI row holding per user and client names and positions for the logo, background and
 * footer.
 */
using System;

namespace Captura.Core.Dominio
{
    public class UsuCli
    {
        public string Login { get; set; }
        public string Cliente { get; set; }
        public string Nome_Logo { get; set; }
        public string Nome_Fundo { get; set; }
        public string Nome_Rodape { get; set; }
        public string Pos_Logo { get; set; }
        public string Pos_Rodape { get; set; }
    }
}
