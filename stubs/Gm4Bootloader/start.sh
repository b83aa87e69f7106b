#!/bin/bash
# Starts the GM4 bootloader stand-in (PIM firmware write, tool 1402): a socat pty pair whose app end
# the program opens (default /dev/ttyUSB12) and the stand-in on its device end (default
# /tmp/ttyUSB12_dev). Further arguments go to gm4_bootloader.py, e.g. --image /tmp/pim_image.bin.
# Usage: start.sh [app_link [dev_link]] [--image FILE] ; Ctrl-C stops both.
app=/dev/ttyUSB12; dev=/tmp/ttyUSB12_dev
if [ $# -gt 0 ] && [ "${1#--}" = "$1" ]; then app=$1; shift; fi
if [ $# -gt 0 ] && [ "${1#--}" = "$1" ]; then dev=$1; shift; fi
socat pty,raw,echo=0,link="$app" pty,raw,echo=0,link="$dev" &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null' EXIT
for i in $(seq 50); do [ -e "$dev" ] && break; sleep 0.1; done
python3 "$(dirname "$0")/gm4_bootloader.py" --port "$dev" "$@"
