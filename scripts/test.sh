#!/usr/bin/env bash
# Builds the program and its tests on a clean checkout and runs the tests under Xvfb.
source "$(dirname "$0")/services.sh"
cd "$root"
dotnet build -nologo -v q tests/GALBEVIA.Tests.csproj
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a mono "$runner" tests/bin/Debug/net48/GALBEVIA.Tests.dll -noshadow -parallel none "$@"
