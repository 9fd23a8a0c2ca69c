#!/usr/bin/env bash
# Builds everything and runs the tests under Mono and Xvfb (installs them, and the SQLite ODBC driver
# the data-connection tests use, when missing).
set -euo pipefail
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
odbcinst -q -d -n SQLite3 >/dev/null 2>&1 || need="$need unixodbc libsqliteodbc"
if [ -n "$need" ]; then
  SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update -qq && DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $need >/dev/null
fi
dotnet build Proteus.sln -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export MONO_IOMAP=all
xvfb-run -a mono "$runner" tests/Proteus.Tests/bin/Debug/net48/Proteus.Tests.dll -noappdomain -parallel none
