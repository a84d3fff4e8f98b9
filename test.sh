#!/usr/bin/env bash
# Builds everything, starts the stand-in server, runs the tests under Xvfb, stops the server.
# The exit code is the tests'.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# The grid keeps its layout under the user's data folder: tests get a fresh one of their own.
export XDG_DATA_HOME="$(mktemp -d)"
dotnet build DealingRest.sln -nologo -v q || exit 1
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --urls http://127.0.0.1:5087 >/tmp/dealingrest-server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 150); do (echo >/dev/tcp/127.0.0.1/5087) 2>/dev/null && break; sleep 0.2; done
xvfb-run -a dotnet test tests/DealingRest.Tests/DealingRest.Tests.csproj --no-build -nologo "$@"
