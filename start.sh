#!/bin/sh
# Builds the program and starts it under Mono (under Xvfb where there is no display), with the
# stand-in server (stubs/server) as its HTTP proxy; the server stops when the program ends.
set -e
cd "$(dirname "$0")"
PORT=${SERVER_PORT:-8642}
dotnet build -c Release -nologo -v q src/GooTranslate2.csproj
dotnet build -c Release -nologo -v q stubs/server/TranslateServer.csproj
mkdir -p /Windows
mono stubs/server/bin/Release/net48/TranslateServer.exe "$PORT" &
SERVER=$!
trap 'kill $SERVER' EXIT
export http_proxy=http://127.0.0.1:$PORT MONO_IOMAP=all
RUN="mono src/bin/Release/net48/GooTranslate2.exe"
if [ -n "$DISPLAY" ]; then $RUN; else xvfb-run -a -s "-screen 0 320x400x24" $RUN; fi
