#!/usr/bin/env python3
"""Stand-in for the GM4 bootloader of an iMAC PIM module (the module is not here).

It holds the device end of a socat pty pair (the real wire is 9600 8N1; a pty ignores the rate).
Commands end with "\\r"; every reply ends with "\\r\\n\\r\\n>":
  AI -> "CORE_v=0x0102, CUSTOM_v=0x0203, APP_crc=0x1A2B, APP_crc_calc=0x1A2B"
  EI -> "SN=0001E240, GEN=0004, ENG_v=0005"
  AU -> "Update will start", then one 'C' and an XModem-CRC receive: every 133-byte packet
        (SOH, n, 255-n, 128 data bytes, CRC16 high, low) is ACKed (0x06) when its number and CRC
        are right and NAKed (0x15) otherwise; EOT is ACKed and the image is kept (XModem's 0x1A
        fill at its end dropped), so the next "AI" reports the new versions and CRC.
The image is the PIM firmware binary itself: an 8-byte header of 16-bit big-endian values (core
version, custom version, engineering version, app CRC) and then the application; APP_crc_calc is
the XModem CRC16 (poly 0x1021, start 0) of every byte after the header. An empty (erased) image
reports 0xFFFF for the versions and the stored CRC, so it reads as "no valid application".

Usage: gm4_bootloader.py --port /tmp/ttyUSB12_dev [--image FILE] [--sn HEX] [--gen HEX]
  --image: loaded at start when it exists, and written after every completed update.
"""
import argparse
import os
import select
import sys
import time
import tty

SOH, EOT, ACK, NAK, CAN, SUB = 0x01, 0x04, 0x06, 0x15, 0x18, 0x1A
PROMPT = b"\r\n\r\n>"
HEADER_LEN = 8


def crc16_xmodem(data):
    crc = 0
    for byte in data:
        crc ^= byte << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021) if crc & 0x8000 else (crc << 1)
            crc &= 0xFFFF
    return crc


class Bootloader:
    def __init__(self, fd, image_path, sn, gen):
        self.fd = fd
        self.image_path = image_path
        self.sn = sn
        self.gen = gen
        self.image = b""
        if image_path and os.path.exists(image_path):
            with open(image_path, "rb") as f:
                self.image = f.read()

    # --- port helpers
    def read_bytes(self, count, timeout_s):
        data = b""
        end = time.monotonic() + timeout_s
        while len(data) < count:
            left = end - time.monotonic()
            if left <= 0 or not select.select([self.fd], [], [], left)[0]:
                break
            chunk = os.read(self.fd, count - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def send(self, data):
        os.write(self.fd, data)

    def reply(self, text):
        self.send(text.encode("ascii") + PROMPT)

    # --- image header
    def header_word(self, offset):
        if len(self.image) < offset + 2:
            return 0xFFFF
        return (self.image[offset] << 8) | self.image[offset + 1]

    # --- commands
    def app_info(self):
        calc = crc16_xmodem(self.image[HEADER_LEN:])
        self.reply("CORE_v=0x%04X, CUSTOM_v=0x%04X, APP_crc=0x%04X, APP_crc_calc=0x%04X"
                   % (self.header_word(0), self.header_word(2), self.header_word(6), calc))

    def extra_info(self):
        self.reply("SN=%08X, GEN=%04X, ENG_v=%04X" % (self.sn, self.gen, self.header_word(4)))

    def update(self):
        self.reply("Update will start")
        self.send(b"C")
        received = bytearray()
        expected = 1
        while True:
            first = self.read_bytes(1, 10.0)
            if not first or first[0] == CAN:
                print("update abandoned", flush=True)
                return
            if first[0] == EOT:
                self.send(bytes([ACK]))
                break
            if first[0] != SOH:
                continue
            rest = self.read_bytes(132, 2.0)
            if len(rest) != 132:
                self.send(bytes([NAK]))
                continue
            num, num_inv, data = rest[0], rest[1], rest[2:130]
            crc = (rest[130] << 8) | rest[131]
            if num ^ num_inv != 0xFF or crc16_xmodem(data) != crc:
                self.send(bytes([NAK]))
            elif num == expected:
                received += data
                expected = (expected + 1) & 0xFF
                self.send(bytes([ACK]))
            elif num == (expected - 1) & 0xFF:
                self.send(bytes([ACK]))     # repeat of the last packet
            else:
                self.send(bytes([NAK]))
        self.image = bytes(received.rstrip(bytes([SUB])))
        if self.image_path:
            with open(self.image_path, "wb") as f:
                f.write(self.image)
        print("update kept, %d bytes" % len(self.image), flush=True)

    def run(self):
        line = b""
        while True:
            byte = self.read_bytes(1, 3600.0)
            if not byte:
                continue
            if byte == b"\r":
                cmd = line.strip().decode("ascii", "replace")
                line = b""
                print("cmd " + cmd, flush=True)
                if cmd == "AI":
                    self.app_info()
                elif cmd == "EI":
                    self.extra_info()
                elif cmd == "AU":
                    self.update()
                else:
                    self.reply("ERROR - Unknown command")
            elif byte != b"\n":
                line += byte


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", required=True)
    parser.add_argument("--image")
    parser.add_argument("--sn", default="0001E240")
    parser.add_argument("--gen", default="0004")
    args = parser.parse_args()
    fd = os.open(args.port, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    try:
        Bootloader(fd, args.image, int(args.sn, 16), int(args.gen, 16)).run()
    except (EOFError, OSError, KeyboardInterrupt):
        pass


if __name__ == "__main__":
    sys.exit(main())
