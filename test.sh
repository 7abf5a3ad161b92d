#!/usr/bin/env bash
# Builds everything (Backend.sln) and runs the tests under Mono and Xvfb.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Backend.sln -nologo -v q
cd tests/Backend.Tests/bin/Debug/net48
MONO_IOMAP=all xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Backend.Tests.dll -parallel none "$@"
