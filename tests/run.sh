#!/usr/bin/env bash
# Runs the tests (built by: dotnet build tests/DalreBex.Tests/DalreBex.Tests.csproj) with xunit's
# console runner on Mono under Xvfb. The tests start the stand-ins from stubs/ themselves.
# The last line is the totals: "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
saida=$(mktemp)
xvfb-run -a mono "$runner" tests/DalreBex.Tests/bin/Debug/net48/DalreBex.Tests.dll 2>&1 | tee "$saida"
status=${PIPESTATUS[0]}
totais=$(sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$saida" | tail -n 1)
rm -f "$saida"
[ -n "$totais" ] || { echo "0 passed, 1 failed"; exit 1; }
read -r total erros falhas pulados <<< "$totais"
echo "$((total - erros - falhas - pulados)) passed, $((erros + falhas)) failed"
exit "$status"
