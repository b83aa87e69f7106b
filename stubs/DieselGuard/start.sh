#!/bin/bash
# Starts the Diesel Guard stand-in (tool 9100, DieselGuardForm): a socat pty pair whose app end the
# program opens (default /dev/ttyUSB14) and the stand-in on its device end (default
# /tmp/ttyUSB14_dev). Further arguments go to dieselguard.py, e.g. --pin 4321 (default 1234).
# Usage: start.sh [app_link [dev_link]] [--pin N] ; Ctrl-C stops both.
app=/dev/ttyUSB14; dev=/tmp/ttyUSB14_dev
if [ $# -gt 0 ] && [ "${1#--}" = "$1" ]; then app=$1; shift; fi
if [ $# -gt 0 ] && [ "${1#--}" = "$1" ]; then dev=$1; shift; fi
socat pty,raw,echo=0,link="$app" pty,raw,echo=0,link="$dev" &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null' EXIT
for i in $(seq 50); do [ -e "$dev" ] && break; sleep 0.1; done
python3 "$(dirname "$0")/dieselguard.py" --port "$dev" "$@"
