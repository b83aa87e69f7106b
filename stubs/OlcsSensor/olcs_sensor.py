#!/usr/bin/env python3
"""OLCS spring-position sensor stand-in for dordaTo's OLCS Graph (tool 8100); written for this project,
Python 3 standard library only. Not the real sensor.

Writes one line every --interval ms (default 20) to a serial port (the device end of a socat pty pair),
115200 8N1, as the graph's parser reads it: 10 whole numbers split by commas, ending "\\r\\n":

  LH Ratio,RH Ratio,LH RawCount A,LH RawCount B,RH RawCount A,RH RawCount B,Left Min #,Left Max #,Right Min #,Right Max #

The two coil counts A and B of each side sum to 20000; the ratio is (A - B) / (A + B) * 5000. The
left spring sways slowly around ratio 400 (+-100, 2 s period) and every --kick-every s (default 5)
jumps by --kick (default 500) for one second, which the band-pass filter and trip detector see; the
right spring sways the other way with no kicks. Min # and Max # are the side's lowest and highest
ratio over the last 50 lines. --lines N stops after N lines (default: run until stopped).
"""

import argparse
import collections
import math
import os
import sys
import termios
import time
import tty

TOTAL = 20000


def counts(ratio):
    a = round(TOTAL * (1 + ratio / 5000.0) / 2)
    return a, TOTAL - a


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument("--port", default="/tmp/ttyUSB15_dev", help="device end of the pty pair")
    p.add_argument("--interval", type=int, default=20, help="ms between lines (default 20)")
    p.add_argument("--kick", type=int, default=500, help="ratio jump of the left spring (default 500)")
    p.add_argument("--kick-every", type=float, default=5.0, help="s between jumps (default 5)")
    p.add_argument("--lines", type=int, default=0, help="stop after this many lines (default 0 = never)")
    args = p.parse_args()

    deadline = time.time() + 10
    while not os.path.exists(args.port):
        if time.time() > deadline:
            sys.exit("port %s not found" % args.port)
        time.sleep(0.05)
    fd = os.open(args.port, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    attrs = termios.tcgetattr(fd)
    attrs[4] = attrs[5] = termios.B115200
    termios.tcsetattr(fd, termios.TCSANOW, attrs)
    print("ready", flush=True)

    left_hist = collections.deque(maxlen=50)
    right_hist = collections.deque(maxlen=50)
    n = 0
    due = time.time()
    while args.lines == 0 or n < args.lines:
        t = n * args.interval / 1000.0
        sway = 100 * math.sin(2 * math.pi * t / 2.0)
        kicked = args.kick_every > 0 and (t % args.kick_every) >= args.kick_every - 1.0
        left_a, left_b = counts(400 + sway + (args.kick if kicked else 0))
        right_a, right_b = counts(400 - sway)
        left = (left_a - left_b) * 5000 // TOTAL
        right = (right_a - right_b) * 5000 // TOTAL
        left_hist.append(left)
        right_hist.append(right)
        fields = [left, right, left_a, left_b, right_a, right_b,
                  min(left_hist), max(left_hist), min(right_hist), max(right_hist)]
        try:
            os.write(fd, (",".join(str(v) for v in fields) + "\r\n").encode("ascii"))
        except OSError:
            break                                   # the pty pair is gone
        n += 1
        # A write held up (nobody reading the port yet) does not make a burst of late lines after it
        due = max(due + args.interval / 1000.0, time.time())
        time.sleep(max(0.0, due - time.time()))


if __name__ == "__main__":
    try:
        main()
    except KeyboardInterrupt:
        pass
