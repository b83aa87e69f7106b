#!/bin/bash
# Builds stubs/pty/libptyioctl.so (see ptyioctl.c) if it is missing or older than its source.
here=$(cd "$(dirname "$0")" && pwd)
if [ ! -f "$here/libptyioctl.so" ] || [ "$here/ptyioctl.c" -nt "$here/libptyioctl.so" ]; then
  gcc -shared -fPIC -O2 -o "$here/libptyioctl.so" "$here/ptyioctl.c" -ldl || exit 1
fi
echo "$here/libptyioctl.so"
