#!/bin/bash
# Starts the dordaTo update server stand-in (not the real server) on 127.0.0.1 port 18080, serving
# dordato_updates_meta.csv beside this script and the zips it lists. Arguments are passed on:
# --port N, --meta FILE (see update_server.py). Ctrl-C or SIGTERM stops it.
cd "$(dirname "$0")"
exec python3 update_server.py "$@"
