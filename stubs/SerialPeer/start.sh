#!/bin/bash
# Starts the serial stand-in for L1 Communications (tool 1805) and Simple Comms (tool 8200): a socat
# pty pair whose app end the program opens (default /dev/ttyUSB17; pick it with the form's Port
# Settings button) and serial_peer.py on its device end (default /tmp/ttyUSB17_dev).
# Usage: start.sh l1|terminal [app_link [dev_link]] [options], e.g. start.sh l1 --bad-every 3.
# Ctrl-C stops both. Mono needs LD_PRELOAD of stubs/pty/libptyioctl.so to open the pty.
mode=${1:?usage: start.sh l1|terminal [app_link [dev_link]] [options]}; shift
app=/dev/ttyUSB17; dev=/tmp/ttyUSB17_dev
if [ $# -gt 0 ] && [ "${1#--}" = "$1" ]; then app=$1; shift; fi
if [ $# -gt 0 ] && [ "${1#--}" = "$1" ]; then dev=$1; shift; fi
"$(dirname "$0")/../pty/build.sh" >/dev/null || exit 1
socat pty,raw,echo=0,link="$app" pty,raw,echo=0,link="$dev" &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null' EXIT INT TERM
for i in $(seq 50); do [ -e "$dev" ] && break; sleep 0.1; done
python3 "$(dirname "$0")/serial_peer.py" --mode "$mode" --port "$dev" "$@"
