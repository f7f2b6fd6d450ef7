#!/usr/bin/env bash
# Builds TrendConverter and starts it under Mono on the sample CitectSCADA installation in stubs/citect:
# with no argument the window, with an INI file the command line.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/src/TrendConverter" -c Release -nologo -v q
# CitectSCADA writes its INI with absolute paths: those of this checkout
citect="$here/stubs/citect"
printf '[CtEdit]\nRun=%s\nUser=%s\nData=%s\n' "$citect/User/Demo" "$citect/User" "$citect/Data" > "$citect/Citect.INI"
# the program joins paths with '\', MONO_IOMAP maps them; stubs/ holds NotePad.exe
PATH="$here/stubs:$PATH" MONO_IOMAP=all exec mono "$here/src/TrendConverter/bin/Release/net48/TrendConverter.exe" "$@"
