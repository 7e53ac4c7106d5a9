#!/usr/bin/env bash
# Builds the site and its tests, starts MariaDB (tools/db.sh) and runs the tests; ends with "N passed, N failed".
set -o pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
export MONO_IOMAP=all
bash "$root/tools/db.sh" || exit 1
log="$root/.run/test.log"
mkdir -p "$root/.run"
dotnet test "$root/tests/www.Tests/www.Tests.csproj" 2>&1 | tee "$log"; rc=$?
sed -nE 's/.*(Passed|Failed)! +- Failed: +([0-9]+), Passed: +([0-9]+), Skipped: +([0-9]+).*/\3 passed, \2 failed, \4 skipped/p' "$log"
exit $rc
