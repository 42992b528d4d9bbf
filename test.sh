#!/usr/bin/env bash
# Builds everything, starts MariaDB and the stand-ins, runs the tests under Mono and Xvfb, stops
# what it started and prints "N passed, N failed". Exit code non-zero on any failure.
cd "$(dirname "$0")" || exit 1
source scripts/services.sh
trap stop_services EXIT
setup_all || { echo "0 passed, 1 failed"; exit 1; }
RUNNER=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
# The tests' saved settings (user.config) go to a fresh home of their own.
rm -rf "$RUN/home" && mkdir -p "$RUN/home"
HOME="$RUN/home" xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" \
    tests/VelroVo.Tests/bin/Debug/net48/VelroVo.Tests.dll -noshadow -parallel none "$@" 2>&1 | tee "$RUN/tests.log"
summary=$(grep -E "Total: [0-9]+" "$RUN/tests.log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
if [ -z "$summary" ]; then
    echo "0 passed, 1 failed"; exit 1
fi
passed=$((total - errors - failed - skipped))
echo "$passed passed, $((failed + errors)) failed"
[ "$((failed + errors))" -eq 0 ] && [ "$passed" -gt 0 ]
