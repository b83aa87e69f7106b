#!/usr/bin/env python3
"""Serial stand-in (not a real iMAC or device) for dordaTo's L1 Communications (tool 1805,
ImacDiagsL1CommsForm) and Simple Comms (tool 8200, SimpleCommsForm); written for this project, Python 3
standard library only. It holds the device end of a socat pty pair and runs in one of two modes.

--mode l1: the iMAC L1 bus as the controller's maintenance port passes it on, for SerialDriver's L1
  maintenance capture. Each packet is sent as "_" (packet boundary) followed by its 160 symbols, one
  character "0" or "1" per bit, most significant bit first; the "_" of the next packet closes it. The
  frame, as ImacDiagsL1CommsForm names it:
    sync AA (8) | CR (8, upper nibble 0) | command (8) | last received seq (4) | seq (4) |
    SCCT (8) | channel errors (8) | channel OK (8) | payload (96, zero filled) | end 55 (8)
  Commands: 1 roll call reset (no data), 2 roll call, 4 data poll, 8 read S/N, 16 write S/N.
    data poll:  priority (8) | block (8) | data of the block's 4 modules (4 x 16) | online (4) | clash (4)
    roll call:  address (8) | S/N (16) | hw ver (8) | sw ver (8) | type (8) | parm blocks (8) | generation (8)
    read/write: S/N (16) | parm block (8) | 4 parms (4 x 16) | generation (8)
  The bus holds four modules (addresses 1, 2, 5, 6; the one at 5 clashes). One cycle: roll call reset,
  a roll call per module, a read and a write of parm block 1 of S/N 25068, a data poll of blocks 0 and
  1 (4 modules a block; each module's data counts up every cycle). --bad-every N makes every Nth cycle
  end with a data poll whose end symbol is 54 instead of 55 (default 0: never). --interval ms between
  packets (default 20); --cycles N stops after N cycles (default 0: run until stopped).

--mode terminal: answers command lines. A line is what arrives before a pause of 50 ms; its ending
  (CR, LF, CR LF or none) is given back on the answer. "ECHO text" answers text; "SET name value"
  stores the value and answers OK; "GET name" answers the stored value ("ERR name not set" when
  none); "VER" answers "SerialPeer 1.0"; any other command answers "ERR unknown command <cmd>".

Usage: serial_peer.py --mode l1|terminal [--port /tmp/ttyUSB17_dev] [--interval 20] [--bad-every N] [--cycles N]
Prints "ready" once the port is open.
"""

import argparse
import os
import select
import sys
import time
import tty

SYNC, EOL, CR = 0xAA, 0x55, 0x03
RC_RESET, ROLLCALL, DATAPOLL, READ_SN, WRITE_SN = 1, 2, 4, 8, 16
PAYLOAD_BITS = 96

# address, S/N, hw ver, sw ver, type (IMAC_MOD_TYPE), parm blocks, generation (IMAC_GEN: 1 = GEN2)
MODULES = [(1, 1200, 2, 5, 15, 4, 1), (2, 25068, 3, 7, 25, 8, 1), (5, 25071, 3, 7, 25, 8, 1), (6, 31002, 1, 2, 34, 2, 1)]
CLASH = {5}


def bits(value, count):
    return format(value & ((1 << count) - 1), "0%db" % count)


class Bus:
    def __init__(self):
        self.seq = 0
        self.chx_ok = 0
        self.parms = {1: [10, 20, 30, 40]}

    def packet(self, cmd, payload, scct=0, chx_err=0, eol=EOL):
        rseq = self.seq
        self.seq = (self.seq + 1) & 0x0F
        return ("_" + bits(SYNC, 8) + bits(CR, 8) + bits(cmd, 8) + bits(rseq, 4) + bits(self.seq, 4)
                + bits(scct, 8) + bits(chx_err, 8) + bits(self.chx_ok, 8)
                + payload.ljust(PAYLOAD_BITS, "0") + bits(eol, 8))

    def rollcall(self, m):
        addr, sn, hw, sw, mtype, blks, gen = m
        return self.packet(ROLLCALL, bits(addr, 8) + bits(sn, 16) + bits(hw, 8) + bits(sw, 8)
                           + bits(mtype, 8) + bits(blks, 8) + bits(gen, 8))

    def read_write_sn(self, cmd, sn, blk, gen):
        return self.packet(cmd, bits(sn, 16) + bits(blk, 8) + "".join(bits(p, 16) for p in self.parms[blk]) + bits(gen, 8))

    def datapoll(self, block, cycle, eol=EOL):
        self.chx_ok = (self.chx_ok + 1) & 0xFF
        addrs = [block * 4 + slot for slot in range(4)]
        present = {m[0] for m in MODULES}
        data = "".join(bits(a * 100 + cycle if a in present else 0, 16) for a in addrs)
        online = "".join("1" if a in present else "0" for a in addrs)
        clash = "".join("1" if a in CLASH else "0" for a in addrs)
        return self.packet(DATAPOLL, bits(1, 8) + bits(block, 8) + data + online + clash, eol=eol)

    def cycle(self, n, bad):
        out = [self.packet(RC_RESET, "")]
        out += [self.rollcall(m) for m in MODULES]
        out.append(self.read_write_sn(READ_SN, 25068, 1, 1))
        self.parms[1][0] = n & 0xFFFF
        out.append(self.read_write_sn(WRITE_SN, 25068, 1, 1))
        out += [self.datapoll(0, n), self.datapoll(1, n)]
        if bad:
            out.append(self.datapoll(1, n, eol=EOL - 1))
        return out


def run_l1(fd, args):
    bus = Bus()
    n = 0
    while args.cycles == 0 or n < args.cycles:
        n += 1
        for p in bus.cycle(n, args.bad_every != 0 and n % args.bad_every == 0):
            os.write(fd, p.encode("ascii"))
            time.sleep(args.interval / 1000.0)
    os.write(fd, b"_")        # closes the last packet


def answer(line, store):
    cmd, _, parm = line.partition(" ")
    if cmd == "ECHO":
        return parm
    if cmd == "SET":
        name, _, value = parm.partition(" ")
        store[name] = value
        return "OK"
    if cmd == "GET":
        return store.get(parm, "ERR %s not set" % parm)
    if cmd == "VER":
        return "SerialPeer 1.0"
    return "ERR unknown command %s" % cmd


def run_terminal(fd):
    store = {}
    buf = b""
    while True:
        ready, _, _ = select.select([fd], [], [], 0.05)
        if ready:
            buf += os.read(fd, 4096)
            continue
        if not buf:
            continue
        text = buf.decode("latin-1")
        buf = b""
        line = text.rstrip("\r\n")
        ending = text[len(line):]
        os.write(fd, (answer(line, store) + ending).encode("latin-1"))


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument("--mode", choices=["l1", "terminal"], required=True)
    p.add_argument("--port", default="/tmp/ttyUSB17_dev", help="device end of the pty pair")
    p.add_argument("--interval", type=int, default=20, help="l1: ms between packets (default 20)")
    p.add_argument("--bad-every", type=int, default=0, help="l1: every Nth cycle ends with a bad packet")
    p.add_argument("--cycles", type=int, default=0, help="l1: stop after N cycles (default 0 = never)")
    args = p.parse_args()

    deadline = time.time() + 10
    while not os.path.exists(args.port):
        if time.time() > deadline:
            sys.exit("port %s not found" % args.port)
        time.sleep(0.05)
    fd = os.open(args.port, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    print("ready", flush=True)

    if args.mode == "l1":
        run_l1(fd, args)
    else:
        run_terminal(fd)


if __name__ == "__main__":
    try:
        main()
    except KeyboardInterrupt:
        pass
