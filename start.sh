#!/usr/bin/env bash
# Installs what is missing, builds, starts MariaDB and the stand-ins, then the program (on
# $DISPLAY, else under Xvfb). Everything it started stops when the program closes.
cd "$(dirname "$0")" || exit 1
source scripts/services.sh
trap stop_services EXIT
setup_all || exit 1
EXE=002_VelroVo/bin/Debug/net48/VelroVo.exe
if [ -n "$DISPLAY" ]; then
    mono "$EXE"
else
    xvfb-run -a -s "-screen 0 1280x1024x24" mono "$EXE"
fi
