#!/usr/bin/env bash
# The game's start: builds, starts the server stand-in on a loopback port, points the game's host
# at it through http_proxy, and runs the host on standard input (commands: see README.md).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Game.sln -v q -nologo >&2
PORT=${PORT:-18080}
export FB_GRAPH=${FB_GRAPH:-$PWD/stubs/Facebook/graph.json}
export PLAYERPREFS_FILE=${PLAYERPREFS_FILE:-$PWD/playerprefs.txt}
mono stubs/server/bin/Debug/net48/Server.exe "$PORT" "$@" >&2 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
sleep 1
http_proxy=http://127.0.0.1:$PORT mono example/bin/Debug/net48/Host.exe
