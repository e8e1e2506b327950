#!/usr/bin/env bash
# Starts one program of the product under Mono:
#   ./run.sh pDocDuoAdministrator | sytaNor | pDocDuoManualOriginator | pDocDuoAutomaticOriginator
# It lays out the settings folder (what the Windows installer does), then runs the program through
# a copy of the mono binary named after it, so the programs find each other by process name.
# Without a display it runs under its own Xvfb; to run several together, start one Xvfb and set
# DISPLAY first.
set -e
here=$(cd "$(dirname "$0")" && pwd)
name=${1:?program name}; shift
export MONO_IOMAP=all
settings="/usr/share/pDoc Signer Duo"   # CommonApplicationData under Mono
mkdir -p "$settings/Idle Display/Images" "$settings/Idle Display/Video" "$settings/Standard Forms" "$settings/Monitor"
cp -rn "$here/Resources/Settings/." "$settings/"
mkdir -p "$here/bin/run"
cp -f "$(readlink -f "$(command -v mono)")" "$here/bin/run/$name"
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" "$here/bin/run/$name" "$here/bin/$name.exe" "$@"
fi
exec "$here/bin/run/$name" "$here/bin/$name.exe" "$@"
