#!/usr/bin/env bash
# Builds every part and runs all tests under Mono (Xvfb for the windows). Starts the SQL Server
# stand-in on a fresh database unless one already answers on this machine, and stops what it started.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build mm50.sln -nologo -v q
runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
started=""
if ! ss -uln | grep -q ':1434 '; then
  db="$(mktemp -d)/multimarker.db"
  dotnet stubs/SqlServer/bin/Debug/SqlServer.dll --port 14330 --db "$db" --schema mm50simple/db > "${db%.db}.log" 2>&1 &
  started=$!
  trap 'kill $started 2>/dev/null || true' EXIT
  for i in $(seq 1 50); do ss -uln | grep -q ':1434 ' && break; sleep 0.2; done
fi
out=$(mktemp)
set +e
xvfb-run -a mono "$runner" tests/bin/Debug/Tests.dll -noshadow 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
set -e
# Plain closing line: "N passed, N failed"
awk '/Tests  Total:/ { gsub(",", ""); t=$3; e=$5; f=$7; s=$9; printf "%d passed, %d failed, %d skipped\n", t-e-f-s, e+f, s }' "$out"
exit $rc
