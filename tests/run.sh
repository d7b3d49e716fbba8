#!/usr/bin/env bash
# Builds the solution and runs all tests under Mono (the GUI tests need a display: run it in xvfb-run -a).
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build PFMWC25MDtm.slnx -c Release -nologo -v q || exit 1
gp="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"
mkdir -p TestResults && rm -f TestResults/xunit.xml
mono "${gp%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/PFMWC25MDtm.Tests/bin/Release/net48/PFMWC25MDtm.Tests.dll -nologo -noshadow -parallel none -xml TestResults/xunit.xml
