#!/usr/bin/env bash
# Shared by test.sh and start.sh: installs what a clean Debian machine lacks, builds, starts
# MariaDB and the stand-ins on 127.0.0.1 and loads the schema. Source it; call stop_services on exit.
# Ports and the run folder can be moved with VELROVO_DB_PORT, VELROVO_SQL_PORT, VELROVO_RUN.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN=${VELROVO_RUN:-$ROOT/.run}
export VELROVO_FILES=$RUN/files
export VELROVO_DB_PORT=${VELROVO_DB_PORT:-3307}
export VELROVO_SQL_PORT=${VELROVO_SQL_PORT:-14330}
export VELROVO_NS_PORT=${VELROVO_NS_PORT:-18080}
export VELROVO_UPS_PORT=${VELROVO_UPS_PORT:-18081}
export VELROVO_DB_USER=velrovo VELROVO_DB_PASSWORD=velrovo
export MONO_IOMAP=all
PIDS=()

install_missing()
{
    local need=()
    command -v mono >/dev/null || need+=(mono-complete)
    command -v xvfb-run >/dev/null || need+=(xvfb xauth)
    command -v mariadbd >/dev/null || need+=(mariadb-server)
    if [ ${#need[@]} -gt 0 ]; then
        echo "installing ${need[*]}"
        apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || return 1
    fi
}

build_all()
{
    dotnet build "$ROOT/VelroVo.slnx" -nologo -v q -clp:ErrorsOnly || return 1
    for p in "$ROOT"/stubs/*/; do
        [ -f "$p/run.sh" ] || continue
        "$p/run.sh" build || return 1
    done
}

wait_port()
{
    for _ in $(seq 1 100); do
        (echo > /dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
        sleep 0.2
    done
    echo "nothing listens on 127.0.0.1:$1"; return 1
}

start_mariadb()
{
    mkdir -p "$RUN"
    if [ ! -d "$RUN/mariadb/mysql" ]; then
        mariadb-install-db --no-defaults --user=root --datadir="$RUN/mariadb" --auth-root-authentication-method=socket >"$RUN/mariadb-install.log" 2>&1 || { cat "$RUN/mariadb-install.log"; return 1; }
    fi
    mariadbd --no-defaults --user=root --datadir="$RUN/mariadb" --socket="$RUN/mysqld.sock" \
        --port="$VELROVO_DB_PORT" --bind-address=127.0.0.1 --pid-file="$RUN/mysqld.pid" \
        --log-error="$RUN/mariadb.log" >/dev/null 2>&1 &
    PIDS+=($!)
    wait_port "$VELROVO_DB_PORT" || return 1
    "$ROOT/002_VelroVo/db/load.sh" "$RUN/mysqld.sock" "$VELROVO_FILES" || return 1
}

start_stubs()
{
    for p in "$ROOT"/stubs/*/; do
        [ -f "$p/run.sh" ] || continue
        "$p/run.sh" start >"$RUN/$(basename "$p").log" 2>&1 &
        PIDS+=($!)
    done
    for p in "$ROOT"/stubs/*/; do
        [ -f "$p/run.sh" ] && { "$p/run.sh" wait || return 1; }
    done
    return 0
}

stop_services()
{
    for pid in "${PIDS[@]}"; do
        pkill -P "$pid" 2>/dev/null
        kill "$pid" 2>/dev/null
    done
    wait 2>/dev/null
}

setup_all()
{
    install_missing && build_all && start_mariadb && start_stubs
}
