#!/usr/bin/env bash
# Builds everything into bin/ (program, libraries, plugins, managed stand-ins) and the tests.
set -euo pipefail
cd "$(dirname "$0")"
if [ -f stubs/Makefile ]; then make -s -C stubs; fi
dotnet build AllPrint3.sln -nologo -v q -clp:ErrorsOnly
