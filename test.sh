#!/usr/bin/env bash
# Builds everything, then runs the xunit tests under Mono (under Xvfb where there is no display).
# Prints the closing line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
./build.sh || exit 1
. stubs/env.sh
stubs/spooler.sh start
pkgs=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
runner=${pkgs%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
xml=$(mktemp)
run=(mono "$runner" tests/AllPrint3.Tests/bin/AllPrint3.Tests.dll -noshadow -parallel none -xml "$xml")
if [ -z "${DISPLAY:-}" ]; then run=(xvfb-run -a "${run[@]}"); fi
"${run[@]}"
rc=$?
python3 - "$xml" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find("assembly")
    p, f, s = int(a.get("passed")), int(a.get("failed")) + int(a.get("errors", "0")), int(a.get("skipped"))
except Exception:
    p, f, s = 0, 1, 0
print(f"{p} passed, {f} failed" + (f", {s} skipped" if s else ""))
PY
exit $rc
