#!/usr/bin/env bash
# Installs what is missing, builds, starts MariaDB and the stand-ins, then the program (on
# $DISPLAY, else under Xvfb). Everything it started stops when the program closes.
cd "$(dirname "$0")" || exit 1
source scripts/services.sh
trap stop_services EXIT
setup_all || exit 1
EXE=002_VelroVo/bin/Debug/net48/VelroVo.exe
if [ ! -f "$EXE" ]; then
    echo "The program's main window (mdiMain) is not in the build yet: MariaDB and the stand-ins run; Ctrl+C stops them."
    wait
    exit 0
fi
if [ -n "$DISPLAY" ]; then
    mono "$EXE"
else
    xvfb-run -a -s "-screen 0 1280x1024x24" mono "$EXE"
fi
