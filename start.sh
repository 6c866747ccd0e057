#!/usr/bin/env bash
# Starts the UAM gRPC server stand-in and the example host; Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
dotnet build Uam.sln
(cd stubs/UamServer && exec dotnet bin/Debug/net10.0/UamServer.dll) &
server=$!
trap 'kill $server 2>/dev/null' EXIT
cd example && dotnet bin/Debug/net10.0/Example.dll
