#!/usr/bin/env python3
"""Device stand-in (not the real controller): the iMAC controller's serial monitor port, the
"Priledor DNET_SL Monitor" that dordaTo's ImacMonitorPort drives for SLP code read (1101), SLP code
write (1102) and OS code write (1202). Python 3 standard library only.

It holds the device end of a socat pty pair and answers the commands ImacMonitorPort sends, with
the reply texts and lengths that ImacMonitorPort.cs waits for:
  ESC          "\\n\\r" + monitor banner (ending "...CR ESC\\n\\r>")
  X<4 hex>     echo, column header, the 16-byte row at that address and a "XRAM(aaaa)=" prompt;
  + / -        then step the row by 16 bytes (ESC leaves the dump)
  L then X|C   load Intel-HEX records into XRAM (X) or ROM (C): the memory is cleared to FF, each
               record is answered ".", the end record with the copying message and the banner
  V then X|C   verify records against XRAM or ROM: "." each, then "Program Verified OK" or
               "Program Verify FAILED" and the banner
  G            "go": runs the program (nothing is answered)
Records come without line ends; their length follows from their byte count. A record with a bad
checksum is answered with an error message and the banner, and ends the load or verify.

Memories: XRAM is 32 KiB at 0x8000-0xFFFF (the SLP code, with its 20-character version at 0xB030),
ROM is 64 KiB (the operating system, whose version text "S/W O.S. Vx.y ABC nn" lies in the 768
bytes from 0xFB00). Written data is kept for the life of the process and, with --state DIR, in
DIR/xram.bin (32768 bytes) and DIR/rom.bin (65536 bytes): read at start when present and written
after every completed load.

Usage: imac_monitor.py [--port /tmp/ttyUSB11_dev] [--state DIR]
"""
import argparse
import os
import sys
import termios
import time
import tty

BANNER = ("\n\n\rPriledor DNET_SL Monitor\n\r"
          "Environment Code Register Data Xdata Link Verify Go < > + - CR ESC\n\r>")
ESC = 0x1B
XRAM_BASE = 0x8000
DEFAULT_SLP_VERSION = b"SLP STAND-IN V1.00  "
DEFAULT_OS_VERSION = b"S/W O.S. V4.5 ABC 12"


def log(text):
    sys.stderr.write("imac_monitor: " + text + "\n")
    sys.stderr.flush()


class Monitor:
    def __init__(self, fd, state_dir):
        self.fd = fd
        self.state_dir = state_dir
        self.xram = bytearray(b"\xFF" * 0x8000)
        self.rom = bytearray(b"\xFF" * 0x10000)
        self.xram[0xB030 - XRAM_BASE:0xB030 - XRAM_BASE + 20] = DEFAULT_SLP_VERSION
        self.rom[0xFB40:0xFB40 + 20] = DEFAULT_OS_VERSION
        self.state_load()
        self.mode = "monitor"       # monitor, x_addr, x_dump, link_opt, verify_opt, records
        self.x_addr_text = ""
        self.x_addr = 0
        self.target = "X"           # X = XRAM, C = ROM
        self.verifying = False
        self.verify_ok = True
        self.record = ""

    # -- memories -------------------------------------------------------------------------------
    def state_load(self):
        if not self.state_dir:
            return
        for name, mem in (("xram.bin", self.xram), ("rom.bin", self.rom)):
            path = os.path.join(self.state_dir, name)
            if os.path.exists(path):
                with open(path, "rb") as f:
                    data = f.read(len(mem))
                mem[0:len(data)] = data
                log("loaded " + path)

    def state_save(self):
        if not self.state_dir:
            return
        os.makedirs(self.state_dir, exist_ok=True)
        for name, mem in (("xram.bin", self.xram), ("rom.bin", self.rom)):
            path = os.path.join(self.state_dir, name)
            with open(path + ".tmp", "wb") as f:
                f.write(mem)
            os.replace(path + ".tmp", path)

    def mem_get(self, target, addr):
        addr &= 0xFFFF
        if target == "C":
            return self.rom[addr]
        if addr >= XRAM_BASE:
            return self.xram[addr - XRAM_BASE]
        return 0xFF                 # nothing below the XRAM reads back as erased

    def mem_set(self, target, addr, value):
        addr &= 0xFFFF
        if target == "C":
            self.rom[addr] = value
        elif addr >= XRAM_BASE:
            self.xram[addr - XRAM_BASE] = value

    # -- replies ----------------------------------------------------------------------------------
    def send(self, text):
        os.write(self.fd, text.encode("latin-1"))

    def row(self, addr):
        data = " ".join("%02X" % self.mem_get("X", addr + i) for i in range(16))
        return "XRAM(%04X)=%s" % (addr & 0xFFFF, data)

    def prompt(self):
        self.mode = "monitor"
        self.send("\n\r" + BANNER)

    # -- input ------------------------------------------------------------------------------------
    def feed(self, byte):
        ch = chr(byte)
        if byte == ESC:
            # ESC always returns to the monitor prompt, whatever was going on.
            if self.mode == "records":
                log("load/verify abandoned")
            self.prompt()
            return
        handler = getattr(self, "on_" + self.mode)
        handler(ch)

    def on_monitor(self, ch):
        c = ch.upper()
        if c == "X":
            self.mode = "x_addr"
            self.x_addr_text = ""
        elif c == "L":
            self.mode = "link_opt"
            self.send("L\n\r    ---- Download Program to ROM (C) or RAM (X) Flash memory ? ")
        elif c == "V":
            self.mode = "verify_opt"
            self.send("V\n\r    ---- Verify Program in ROM (C) or RAM (X) Flash memory ?")
        elif c == "G":
            log("go: program started")
        elif ch in "\r\n":
            pass
        else:
            log("ignored %r" % ch)

    def on_x_addr(self, ch):
        if ch.upper() not in "0123456789ABCDEF":
            self.prompt()
            return
        self.x_addr_text += ch.upper()
        if len(self.x_addr_text) == 4:
            self.x_addr = int(self.x_addr_text, 16)
            header = "      " + "".join("%X  " % i for i in range(16)) + "\n\r"
            self.send("X" + self.x_addr_text + header + self.row(self.x_addr)
                      + "\n\r" + "XRAM(%04X)=" % self.x_addr)
            self.mode = "x_dump"

    def on_x_dump(self, ch):
        if ch == "+":
            self.x_addr = (self.x_addr + 16) & 0xFFFF
        elif ch == "-":
            self.x_addr = (self.x_addr - 16) & 0xFFFF
        else:
            return
        self.send("\n\r" + self.row(self.x_addr) + "\n\r" + "XRAM(%04X)=" % self.x_addr)

    def on_link_opt(self, ch):
        c = ch.upper()
        if c not in "XC":
            return
        self.target = c
        self.verifying = False
        if c == "C":
            self.rom[:] = b"\xFF" * len(self.rom)
        else:
            self.xram[:] = b"\xFF" * len(self.xram)
        self.send(c + "\n\r    ---- Clearing Memory ----\n\r    ---- Ready to dowload program.  Send File Now ----")
        self.mode = "records"
        self.record = ""

    def on_verify_opt(self, ch):
        c = ch.upper()
        if c not in "XC":
            return
        self.target = c
        self.verifying = True
        self.verify_ok = True
        self.send(c + "\n\r    ---- Ready to verify %s Flash memory. Send File Now ----" % ("ROM" if c == "C" else "RAM"))
        self.mode = "records"
        self.record = ""

    def on_records(self, ch):
        if self.record == "":
            if ch != ":":
                return              # anything between records (line ends) is skipped
        self.record += ch
        if len(self.record) < 3:
            return
        try:
            count = int(self.record[1:3], 16)
        except ValueError:
            self.record_error("Record Error")
            return
        if len(self.record) < 11 + 2 * count:
            return
        text, self.record = self.record, ""
        try:
            raw = bytes.fromhex(text[1:])
        except ValueError:
            self.record_error("Record Error")
            return
        if sum(raw) & 0xFF != 0:
            self.record_error("Checksum Error")
            return
        addr = (raw[1] << 8) | raw[2]
        rtype = raw[3]
        data = raw[4:4 + count]
        if rtype == 0x00:
            for i, value in enumerate(data):
                if self.verifying:
                    if self.mem_get(self.target, addr + i) != value:
                        self.verify_ok = False
                else:
                    self.mem_set(self.target, addr + i, value)
            self.send(".")
        elif rtype == 0x01:
            self.record_end()
        else:
            self.send(".")          # other record types carry no data for this memory

    def record_end(self):
        memory = "ROM" if self.target == "C" else "RAM"
        if self.verifying:
            if self.verify_ok:
                msg = "\n\r    ---- Program Verified OK ----\n"
            else:
                msg = "\n\r    ---- Program Verify FAILED ----\n"
            log("verify %s: %s" % (memory, "OK" if self.verify_ok else "FAILED"))
        else:
            msg = "\n\r    ---- Copying Program to Flash %s memory ----\n" % memory
            self.state_save()
            log("load %s complete" % memory)
        self.mode = "monitor"
        self.send(msg + BANNER)

    def record_error(self, what):
        log(what)
        self.record = ""
        self.mode = "monitor"
        self.send("\n\r    ---- " + what + " ----\n" + BANNER)


def main():
    parser = argparse.ArgumentParser(description="iMAC monitor port stand-in")
    parser.add_argument("--port", default="/tmp/ttyUSB11_dev", help="device end of the pty pair")
    parser.add_argument("--state", default="", help="folder for xram.bin / rom.bin")
    args = parser.parse_args()

    for _ in range(100):            # socat may still be making the link
        if os.path.exists(args.port):
            break
        time.sleep(0.05)
    fd = os.open(args.port, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    attrs = termios.tcgetattr(fd)
    attrs[3] &= ~termios.ECHO
    termios.tcsetattr(fd, termios.TCSANOW, attrs)

    mon = Monitor(fd, args.state)
    log("listening on " + args.port)
    while True:
        try:
            data = os.read(fd, 4096)
        except OSError:
            time.sleep(0.05)
            continue
        if not data:
            time.sleep(0.01)
            continue
        for byte in data:
            mon.feed(byte)


if __name__ == "__main__":
    main()
