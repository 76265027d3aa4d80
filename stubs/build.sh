#!/bin/sh
# build.sh — builds the Linux stand-ins for Windows (libffstub.so, fflaunch.exe) and installs them next to
# f_footmark.exe in each OUTDIR: OUTDIR/fflaunch.exe(.config), OUTDIR/stubs/libffstub.so, and the 64-bit
# companion's stand-in OUTDIR/f_footmark_x64.exe (the program starts it from its current folder).
# Usage: stubs/build.sh [OUTDIR...]   (default: src/bin/Debug/net48)
set -e
S=$(cd "$(dirname "$0")" && pwd)
[ $# -gt 0 ] || set -- "$S/../src/bin/Debug/net48"
if [ ! -f "$S/libffstub.so" ] || [ "$S/ffstub.c" -nt "$S/libffstub.so" ]; then
  gcc -shared -fPIC -O2 -o "$S/libffstub.so" "$S/ffstub.c" -lX11 -lgdiplus -lpthread
fi
if [ ! -f "$S/fflaunch.exe" ] || [ "$S/fflaunch.cs" -nt "$S/fflaunch.exe" ]; then
  mcs -nologo -warn:0 -out:"$S/fflaunch.exe" -r:System.Windows.Forms -r:System.Drawing -r:System.Core "$S/fflaunch.cs"
fi
for d in "$@"; do
  mkdir -p "$d/stubs"
  cp "$S/libffstub.so" "$d/stubs/"
  cp "$S/fflaunch.exe" "$S/fflaunch.exe.config" "$S/f_footmark_x64.exe" "$d/"
done
