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
export USERPROFILE=${USERPROFILE:-$HOME}   # expands %USERPROFILE% in StorageFolderPath, as on Windows
export PATH="$here/bin:$PATH"   # where the signer finds osk.exe, the on-screen keyboard (stand-in)
settings="/usr/share/pDoc Signer Duo"   # CommonApplicationData under Mono
mkdir -p "$settings/Idle Display/Images" "$settings/Idle Display/Video" "$settings/Standard Forms" "$settings/Monitor" "$settings/Field Definition Files"
cp -rn "$here/Resources/Settings/." "$settings/"
# The product's registry values the installer writes (Version, Copyright; Mono keeps HKLM in /etc/mono/registry).
mkdir -p /etc/mono/registry && cp -rn "$here/Resources/Registry/." /etc/mono/registry/
# The scroll bar width key that Windows always has (Mono keeps HKCU under ~/.mono/registry).
mkdir -p "$HOME/.mono/registry/CurrentUser/control panel/desktop/windowmetrics"
bash "$here/Resources/printer.sh" > /dev/null 2>&1 || echo "run.sh: no printer (CUPS with cups-pdf) could be set up" >&2
mkdir -p "$here/bin/run"
# Copied once: replacing the binary under a running program hides it from the process-name lookups.
[ -e "$here/bin/run/$name" ] || cp "$(readlink -f "$(command -v mono)")" "$here/bin/run/$name"
# The originators start the signer through this copy, so it runs under its own name.
[ -e "$here/bin/run/sytaNor" ] || cp "$(readlink -f "$(command -v mono)")" "$here/bin/run/sytaNor"
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" "$here/bin/run/$name" "$here/bin/$name.exe" "$@"
fi
exec "$here/bin/run/$name" "$here/bin/$name.exe" "$@"
