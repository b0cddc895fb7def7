#!/usr/bin/env bash
# Starts AllPrint3.exe (build first with ./build.sh): starts the spooler if needed, sets the stand-ins'
# environment and runs the program under Mono (under Xvfb where there is no display). The current
# folder stays as it is, so relative file names on the command line work.
top=$(cd "$(dirname "$0")" && pwd)
. "$top/stubs/env.sh"
"$top/stubs/spooler.sh" start
if [ -z "${DISPLAY:-}" ]; then exec xvfb-run -a mono "$top/bin/AllPrint3.exe" "$@"; fi
exec mono "$top/bin/AllPrint3.exe" "$@"
