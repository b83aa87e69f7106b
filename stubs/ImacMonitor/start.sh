#!/bin/bash
# Starts the iMAC monitor-port device stand-in (not the real controller): a socat pty pair, app
# side $1 (default /dev/ttyUSB11, listed by the program's port lists) and device side $2 (default
# /tmp/ttyUSB11_dev), with imac_monitor.py answering on the device side. $3: optional state folder
# (xram.bin / rom.bin kept across runs). Ctrl-C or SIGTERM stops both.
set -u
APP=${1:-/dev/ttyUSB11}
DEV=${2:-/tmp/ttyUSB11_dev}
STATE=${3:-}
cd "$(dirname "$0")"
socat pty,raw,echo=0,link="$APP" pty,raw,echo=0,link="$DEV" &
SOCAT=$!
PY=""
trap 'kill $PY $SOCAT 2>/dev/null' EXIT INT TERM
for i in $(seq 1 50); do [ -e "$APP" ] && [ -e "$DEV" ] && break; sleep 0.1; done
python3 imac_monitor.py --port "$DEV" ${STATE:+--state "$STATE"} &
PY=$!
wait $PY
