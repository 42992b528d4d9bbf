#!/usr/bin/env bash
# Stands in for UPS address validation: builds, starts (foreground) or waits for the UPS stand-in.
# Usage: run.sh build|start|wait. Port: VELROVO_UPS_PORT (default 18081, as app.config names).
here=$(cd "$(dirname "$0")" && pwd)
port=${VELROVO_UPS_PORT:-18081}
case "$1" in
    build) dotnet build "$here/UPSStandIn.csproj" -nologo -v q -clp:ErrorsOnly -o "$here/bin/out" ;;
    start) exec dotnet "$here/bin/out/UPSStandIn.dll" ;;
    wait)
        for _ in $(seq 1 100); do
            (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && exit 0
            sleep 0.2
        done
        echo "UPS stand-in not listening on 127.0.0.1:$port"; exit 1 ;;
    *) echo "usage: $0 build|start|wait"; exit 2 ;;
esac
