#!/usr/bin/env bash
# Builds everything (Backend.sln) and runs the tests under Mono and Xvfb.
# The xunit console runs from the tests' output folder, so the program's files sit beside it as beside OBMEVAN.exe.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Backend.sln -nologo -v q
cd tests/Backend.Tests/bin/Debug/net48
cp -n "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* .
# No AppDomain: unloading one aborts Mono's timer thread, which can hang the runner after the last test.
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe Backend.Tests.dll -noshadow -parallel none -appdomains denied "$@"
