#!/usr/bin/env bash
# NetSuite stand-in: build | start | wait. Listens on 127.0.0.1:${VELROVO_NS_PORT:-18080}.
cd "$(dirname "$0")" || exit 1
PORT=${VELROVO_NS_PORT:-18080}
case "$1" in
    build) dotnet build NetSuiteStandIn.csproj -nologo -v q -clp:ErrorsOnly -o bin/out >/dev/null || { dotnet build NetSuiteStandIn.csproj -nologo -v q -clp:ErrorsOnly -o bin/out; exit 1; } ;;
    start) exec dotnet bin/out/NetSuiteStandIn.dll "$PORT" netsuite.conf ;;
    wait)
        for _ in $(seq 1 100); do
            (echo > /dev/tcp/127.0.0.1/$PORT) 2>/dev/null && exit 0
            sleep 0.2
        done
        echo "NetSuite stand-in: nothing listens on 127.0.0.1:$PORT"; exit 1 ;;
    *) echo "usage: run.sh build|start|wait"; exit 2 ;;
esac
