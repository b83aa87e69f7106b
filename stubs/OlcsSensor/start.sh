#!/bin/bash
# Starts the OLCS sensor stand-in (tool 8100, OlcsGraphForm): a socat pty pair whose app end the
# program opens (default /dev/ttyUSB15; pick it with the form's Serial Port button) and olcs_sensor.py
# writing sensor lines on its device end (default /tmp/ttyUSB15_dev). Further arguments go to
# olcs_sensor.py, e.g. --kick 700 --interval 20. Usage: start.sh [app_link [dev_link]] [options];
# Ctrl-C stops both. Mono needs LD_PRELOAD of stubs/pty/libptyioctl.so to open the pty.
app=/dev/ttyUSB15; dev=/tmp/ttyUSB15_dev
if [ $# -gt 0 ] && [ "${1#--}" = "$1" ]; then app=$1; shift; fi
if [ $# -gt 0 ] && [ "${1#--}" = "$1" ]; then dev=$1; shift; fi
"$(dirname "$0")/../pty/build.sh" >/dev/null || exit 1
socat pty,raw,echo=0,link="$app" pty,raw,echo=0,link="$dev" &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null' EXIT INT TERM
for i in $(seq 50); do [ -e "$dev" ] && break; sleep 0.1; done
python3 "$(dirname "$0")/olcs_sensor.py" --port "$dev" "$@"
