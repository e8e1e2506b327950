#!/usr/bin/env bash
# Builds everything and runs all tests with xunit's console runner under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build pDocSignerDuo.slnx -nologo -v q
export MONO_IOMAP=all
export TMPDIR="$(mktemp -d)"   # the pipes' sockets live here: none left from other runs
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" bin/pDocSignerDuo.Tests.dll -parallel none -noshadow "$@"
