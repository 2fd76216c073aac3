#!/usr/bin/env bash
# Stand-in do instalador para Windows: cria as pastas, um SLCaptura.mdb vazio a partir do esquema
# (arquivo SQLite, aberto pelo driver ODBC SQLite3) e os valores de registro que o Captura lê
# (no Mono o registro fica em arquivos: /etc/mono/registry como root, ~/.mono/registry para o usuário).
# Uso: stubs/instalar.sh PASTA [URL do serviço do laboratório]
set -euo pipefail
raiz=$(cd "$(dirname "$0")/.." && pwd)
[ $# -ge 1 ] || { echo "uso: $0 PASTA [URL]" >&2; exit 2; }
mkdir -p "$1"
pasta=$(cd "$1" && pwd)/
url=${2:-http://127.0.0.1:8085/enviofrontend.asmx}
mkdir -p "$pasta"imagens/logos "$pasta"imagens/rodape "$pasta"imagens/fundos "$pasta"RP
rm -f "$pasta"SLCaptura.mdb
sqlite3 "$pasta"SLCaptura.mdb < "$raiz/Captura.Core/SLCaptura.sql"
script=$(mktemp --suffix=.cs)
cat > "$script" <<CS
using Microsoft.Win32;
var app = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SeldeTia\Captura SeldeTia");
app.SetValue("Versao", "2.00");
app.SetValue("VerificaBase", "S");
var conf = app.CreateSubKey("Configuracao");
conf.SetValue("Tipo Instalacao", "C");
conf.SetValue("Tipo DB", "ACCESS");
conf.SetValue("Caminho DB", "$pasta");
conf.SetValue("Caminho App", "$pasta");
conf.SetValue("Caminho Imagens", "$pasta");
conf.SetValue("Conexao", "Driver={SQLite3};Database={0};NoCreat=1");
conf.SetValue("URL WebService", "$url");
foreach (var parte in new[] { "Cabecalho", "Rodape" }) {
    var k = conf.CreateSubKey(parte);
    k.SetValue("Direita", "");
    k.SetValue("Esquerda", "");
}
Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer").SetValue("Version", "11.0");
Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\PageSetup");
CS
csharp "$script" > /dev/null
rm -f "$script"
echo "Captura instalado em $pasta (serviço: $url)"
