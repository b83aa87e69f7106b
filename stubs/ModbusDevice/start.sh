#!/bin/bash
# Starts the Modbus device stand-in (modbus_device.py; see its top for the register map).
#   start.sh [--pty /dev/ttyUSB13] [--tcp 15020] [other modbus_device.py options, e.g. --verbose]
# --pty NAME makes a socat pty pair NAME <-> /tmp/<name>_dev and serves Modbus RTU on the /tmp end; the
# program opens NAME (Mono needs LD_PRELOAD of stubs/pty/libptyioctl.so, which this script builds).
# --tcp PORT serves Modbus TCP on 127.0.0.1:PORT. Runs until Ctrl-C; socat is stopped with it.
here=$(cd "$(dirname "$0")" && pwd)
"$here/../pty/build.sh" >/dev/null || exit 1
args=()
while [ $# -gt 0 ]; do
  case "$1" in
    --pty) app="$2"; dev="/tmp/$(basename "$2")_dev"; shift 2 ;;
    *) args+=("$1"); shift ;;
  esac
done
if [ -n "$app" ]; then
  socat "pty,raw,echo=0,link=$app" "pty,raw,echo=0,link=$dev" &
  pids=$!
  args+=(--rtu "$dev")
  echo "RTU: open $app (device end $dev)"
fi
python3 "$here/modbus_device.py" "${args[@]}" &
pids="$pids $!"
trap 'kill $pids 2>/dev/null' EXIT INT TERM
wait $!
