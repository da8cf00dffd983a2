#!/bin/bash
# Starts the stand-in server on 127.0.0.1:8090 and the program, which the shipped settings.txt
# points at it (under xvfb-run where there is no display), with the stand-in desktop opener
# (stubs/desktop) first on the PATH. Run after `dotnet build PC_CCDP.sln`.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
export PATH="$PWD/stubs/desktop:$PATH"

data=$(mktemp -d)
cp -r stubs/server/data/* "$data"
mono stubs/server/bin/Debug/net48/StandInServer.exe 8090 stubs/server/resources "$data" &
server=$!
trap 'kill $server' EXIT

cd PC_CCDP/bin/Debug/net48
if [ -n "${DISPLAY:-}" ]; then
    mono PC_CCDP.exe
else
    xvfb-run -a mono PC_CCDP.exe
fi
