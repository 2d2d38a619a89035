#!/usr/bin/env bash
# bash run.sh test:  builds the add-in and its tests, starts the stand-ins of stubs/ and runs the tests.
# bash run.sh start: builds the add-in and the Outlook stand-in of example/, starts the stand-ins of
#                    stubs/ and opens the dialog for a new mail (in Xvfb when there is no display).
# Either way it first installs what it needs from Debian, and stops the stand-ins when it ends.
set -euo pipefail
cd "$(dirname "$0")"
case "${1:-}" in test) project=tests/tests.csproj ;; start) project=example/Example.csproj ;; *) echo "usage: bash run.sh test|start" >&2; exit 2 ;; esac

missing=""
for package in mono-devel ca-certificates-mono xvfb xauth fonts-nanum openssl; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

dotnet build "$project" -nologo -v quiet

export STANDIN_DATA="$PWD/stubs/data"
mkdir -p "$STANDIN_DATA"
python3 stubs/servers.py "$STANDIN_DATA" 18443 18080 10025 > "$STANDIN_DATA/servers.log" 2>&1 &
servers=$!
trap 'kill $servers 2>/dev/null' EXIT
until grep -q "stand-ins ready" "$STANDIN_DATA/servers.log"; do
    kill -0 $servers 2>/dev/null || { cat "$STANDIN_DATA/servers.log"; exit 1; }
    sleep 0.2
done

export MONO_IOMAP=all
if [ "$1" = test ]; then
    # In the runner's own AppDomain: Mono can hang unloading a test AppDomain once the tests are done.
    packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
    xvfb-run -a -s "-screen 0 1280x1024x24" mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/tests.dll -noappdomain
elif [ -z "${DISPLAY:-}" ]; then
    xvfb-run -a -s "-screen 0 1280x1024x24" mono example/bin/Debug/net48/Example.exe
else
    mono example/bin/Debug/net48/Example.exe
fi
