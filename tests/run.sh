#!/usr/bin/env bash
# Builds the whole solution, then runs every test assembly under Mono with the xunit console runner.
# Ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
# The embedded Firebird engine takes over SIGSEGV, so Mono must not rely on it for null checks.
export MONO_DEBUG=explicit-null-checks
dotnet build MobileClientXT.sln -c Debug -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
results=$(mktemp -d)
export FIREBIRD_LOCK="$results/fblock"; mkdir -p "$FIREBIRD_LOCK"
status=0
for dll in tests/*/bin/Debug/*.Tests.dll; do
  name=$(basename "$dll" .dll)
  timeout -s KILL 900 mono "$runner" "$dll" -noappdomain -xml "$results/$name.xml" || status=1
done
python3 - "$results" <<'PY'
import glob, sys, xml.etree.ElementTree as ET
passed = failed = skipped = 0
for f in glob.glob(sys.argv[1] + "/*.xml"):
    for a in ET.parse(f).getroot().iter("assembly"):
        passed += int(a.get("passed", 0)); failed += int(a.get("failed", 0)) + int(a.get("errors", 0)); skipped += int(a.get("skipped", 0))
print(f"{passed} passed, {failed} failed" + (f", {skipped} skipped" if skipped else ""))
sys.exit(1 if failed else 0)
PY
[ $? -eq 0 ] && [ $status -eq 0 ]
