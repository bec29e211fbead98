#!/usr/bin/env bash
# Starts, on 127.0.0.1, the SQL Server stand-ins of store 1 (this program, port 14331) and store 2
# (port 14332) and the ApiWsPbm stand-in (port 8731), then DalreBex (built by the README's build
# command) on $DISPLAY or, without one, under xvfb-run. The stand-ins stop when DalreBex closes.
# Data: ${DALREBEX_DADOS:-/tmp/dalrebex}, loaded from the sample data on the first start; delete
# that folder to start over.
set -eu
cd "$(dirname "$0")"
dados="${DALREBEX_DADOS:-/tmp/dalrebex}"
trap 'kill $(jobs -p) 2>/dev/null' EXIT
python3 tds_server.py --porta 14331 --dados "$dados/loja1" --init ../src/Sql/Esquema.sql --init loja1.sql &
python3 tds_server.py --porta 14332 --dados "$dados/loja2" --init ../src/Sql/Esquema.sql --init loja2.sql &
python3 apiwspbm.py --porta 8731 --conexao "Provider=SQLOLEDB.1;Data Source=127.0.0.1,14331;Initial Catalog=Historico;User ID=sa;Password=stub" &
for porta in 14331 14332 8731; do
    until (exec 3<>"/dev/tcp/127.0.0.1/$porta") 2>/dev/null; do sleep 0.2; done
done
programa=../src/bin/Debug/net48/DalreBex.exe
if [ -n "${DISPLAY:-}" ]; then mono "$programa"; else xvfb-run -a mono "$programa"; fi
