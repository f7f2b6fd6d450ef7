#!/usr/bin/env bash
# Builds TrendConverter and its tests, and runs the tests under Mono on a headless display.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/tests/TrendConverter.Tests" -c Release -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe"
# the window remembers its INI in the user's registry: the tests keep theirs apart
export HOME=$(mktemp -d)
trap 'rm -rf "$HOME"' EXIT
MONO_IOMAP=all xvfb-run -a mono "$runner" "$here/tests/TrendConverter.Tests/bin/Release/net48/TrendConverter.Tests.dll" -noshadow -noappdomain -parallel none
