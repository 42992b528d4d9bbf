#!/usr/bin/env bash
# Stands in for UPS WorldShip, UPS Connect's OrderPro and FedEx Ship Manager (see Program.cs).
# build | start | wait. It watches the site's export files under $VELROVO_FILES (the seed's
# SitePath rows in 002_VelroVo/db/01_shared.sql) and writes the carriers' return files there.
here=$(cd "$(dirname "$0")" && pwd)
files=${VELROVO_FILES:?VELROVO_FILES is not set}
ready=$files/.carriers/ready
case "$1" in
    build)
        dotnet build "$here/CarriersStandIn.csproj" -nologo -v q -clp:ErrorsOnly -o "$here/bin/out" ;;
    start)
        exec dotnet "$here/bin/out/CarriersStandIn.dll" \
            --ups-export "$files/UPS/UPSExport.xml" --ups-xml-out "$files/UPS/UPSXmlOut.xml" \
            --ups-track-out "$files/UPS/UPSTrackOut.csv" --fedex-export "$files/FedEx/FedExExport.csv" \
            --fedex-out "$files/FedEx/FedExOut.csv" --ready "$ready" ;;
    wait)
        for _ in $(seq 1 100); do
            [ -f "$ready" ] && kill -0 "$(cat "$ready")" 2>/dev/null && exit 0
            sleep 0.2
        done
        echo "the carriers' stand-in did not start"; exit 1 ;;
    *)
        echo "usage: $0 build|start|wait"; exit 2 ;;
esac
