#!/usr/bin/env bash
# Builds, starts or waits for the SQL Server stand-in (test.sh and start.sh call it).
here=$(cd "$(dirname "$0")" && pwd)
out=$here/bin/stand-in
case "$1" in
    build) dotnet build "$here/SqlServerStandIn.csproj" -c Release -o "$out" -nologo -v q -clp:ErrorsOnly ;;
    start) exec dotnet "$out/SqlServerStandIn.dll" --port "$VELROVO_SQL_PORT" --mysql "Server=127.0.0.1;Port=$VELROVO_DB_PORT" ;;
    wait)
        for _ in $(seq 1 150); do
            (echo > "/dev/tcp/127.0.0.1/$VELROVO_SQL_PORT") 2>/dev/null && exit 0
            sleep 0.2
        done
        echo "the SQL Server stand-in does not listen on $VELROVO_SQL_PORT"; exit 1 ;;
esac
