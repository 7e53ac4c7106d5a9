#!/usr/bin/env bash
# Builds the site and its tests, starts MariaDB (tools/db.sh) and runs the tests; ends with "N passed, N failed".
set -o pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
export MONO_IOMAP=all
bash "$root/tools/db.sh" || exit 1
log="$root/.run/test.log"
mkdir -p "$root/.run"
dotnet build "$root/tests/www.Tests/www.Tests.csproj" 2>&1 | tail -3 || exit 1
# the site, for the tests over HTTP: started with the start script, stopped by its PID
port="${TEST_PORT:-8090}"
export SITE_URL="http://127.0.0.1:$port"
PORT=$port bash "$root/tools/start.sh" > "$root/.run/site-test.log" 2>&1 &
site=$!
for i in $(seq 1 120); do curl -sf -o /dev/null "$SITE_URL/Admin/LoginAdmin.aspx" && break; sleep 1; done
dotnet test "$root/tests/www.Tests/www.Tests.csproj" --no-build 2>&1 | tee "$log"; rc=$?
kill $site; wait $site
sed -nE 's/.*(Passed|Failed)! +- Failed: +([0-9]+), Passed: +([0-9]+), Skipped: +([0-9]+).*/\3 passed, \2 failed, \4 skipped/p' "$log"
exit $rc
