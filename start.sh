#!/usr/bin/env bash
# Starts a program of this repository together with the stand-in it needs (build first: dotnet build Backend.sln).
#   bash start.sh backend            the SQL Server stand-in on 127.0.0.1:14330 over OBMEVAN.mdb, then OBMEVAN.exe
#   bash start.sh updater FOLDER VER the update-server stand-in on 127.0.0.1:8011 serving FOLDER as version VER, then ZenneNix.exe
# Windows open on $DISPLAY, or under Xvfb when there is none.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
gui() { if [ -n "${DISPLAY:-}" ]; then mono "$@"; else xvfb-run -a mono "$@"; fi; }
case "${1:-}" in
  backend)
    out=bin/Debug/net48
    mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe 14330 "$out/OBMEVAN.mdb" "$out/Schema.sql" & server=$!
    sleep 1
    (cd "$out" && gui OBMEVAN.exe)
    kill $server ;;
  updater)
    mono stubs/UpdateServer/bin/Debug/net48/UpdateServer.exe 8011 "$2" "$3" & server=$!
    sleep 1
    (cd ZenneNix/bin/Debug/net48 && gui ZenneNix.exe)
    kill $server ;;
  *)
    echo "usage: bash start.sh backend | updater FOLDER VERSION" >&2; exit 2 ;;
esac
