#!/bin/bash
# run.sh — one command to build and start f_footmark under Mono on Linux with the stand-ins for Windows.
# Builds src (dotnet build), libffstub.so and fflaunch.exe, then runs
#   mono fflaunch.exe f_footmark.exe ARGS
# under xvfb-run -a unless DISPLAY is set. Environment: see stubs/README.md.
set -e
S=$(cd "$(dirname "$0")" && pwd)
OUT=${FF_OUTDIR:-$S/../src/bin/Debug/net48}
if [ -z "$FF_NOBUILD" ]; then
  (cd "$S/../src" && dotnet build -nologo -v q) >&2
  "$S/build.sh" "$OUT"
fi
OUT=$(cd "$OUT" && pwd)
export MONO_IOMAP=all
export MONO_HELP_VIEWER=${MONO_HELP_VIEWER:-$S/helpviewer}
export FFSTUB_EXPLORER_LOG=${FFSTUB_EXPLORER_LOG:-$S/explorer.log}
export FFSTUB_HELP_LOG=${FFSTUB_HELP_LOG:-$S/help.log}
export PATH="$S:$PATH"
# the browser stand-in (stubs/browser): the addresses the program opens, linked on PATH
B=$(mktemp -d)
"$S/browser" --setup "$B" http://updates.example/f_footmark.html
export PATH="$B:$PATH"
# FFSTUB_UPDATE_VERSION=1.50: the update-server stand-in offers that version (through http_proxy)
if [ -n "$FFSTUB_UPDATE_VERSION" ]; then
  python3 "$S/updateserver.py" --version "$FFSTUB_UPDATE_VERSION" --port-file "$B/port" --timeout 3600 \
    ${FFSTUB_UPDATE_LOG:+--log "$FFSTUB_UPDATE_LOG"} >/dev/null &
  # the server ends with the program (run.sh keeps its exit code)
  trap "kill $! 2>/dev/null" EXIT
  for i in $(seq 50); do [ -s "$B/port" ] && break; sleep 0.1; done
  export http_proxy=http://127.0.0.1:$(cat "$B/port")
fi
cd "$OUT"
# FFSTUB_TRAYER=1 starts a system tray (trayer) first, so the tray icon is visible; it ends with the program
run='[ -n "$FFSTUB_TRAYER" ] && command -v trayer >/dev/null && { trayer --edge top --align right --widthtype pixel --width 120 --height 24 & trap "kill $! 2>/dev/null" EXIT; sleep 0.5; }
mono fflaunch.exe f_footmark.exe "$@"'
# the program runs as a child (not exec), so the helpers above can be ended when it ends
if [ -n "$DISPLAY" ]; then
  bash -c "$run" run "$@"
else
  xvfb-run -a -s "-screen 0 1280x800x24" bash -c "$run" run "$@"
fi
