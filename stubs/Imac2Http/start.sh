#!/bin/bash
# Starts the iMAC2 web server stand-in (not the real controller) on 127.0.0.1 port 80 (needs root,
# and nothing else listening on port 80). Arguments are passed on: --no-apply makes a controller
# whose updates do not take (see imac2_http.py). Ctrl-C or SIGTERM stops it.
cd "$(dirname "$0")"
exec python3 imac2_http.py "$@"
