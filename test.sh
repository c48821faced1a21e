#!/bin/sh
# Builds the program, its stand-ins and the tests, then runs the tests under Mono (under Xvfb
# where there is no display), with HOME in a fresh temporary folder and the stand-in server
# (started by the tests) as the HTTP proxy.
set -e
cd "$(dirname "$0")"
dotnet build -c Release -nologo -v q tests/GooTranslate2.Tests.csproj
RUNNER=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
mkdir -p /Windows
PORT=${TEST_SERVER_PORT:-8643}
export HOME="$(mktemp -d)" MONO_IOMAP=all http_proxy=http://127.0.0.1:$PORT
trap 'pkill -f "TranslateServer.exe $PORT" || true' EXIT
RUN="mono $RUNNER tests/bin/Release/net48/GooTranslate2.Tests.dll -noshadow -parallel none $*"
if [ -n "$DISPLAY" ]; then $RUN; else xvfb-run -a -s "-screen 0 320x400x24" $RUN; fi
