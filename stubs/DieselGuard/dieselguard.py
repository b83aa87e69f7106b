#!/usr/bin/env python3
"""Stand-in for a Diesel Guard engine monitor behind its wireless link (the unit is not here).

It holds the device end of a socat pty pair (the real link is 115200 8N1; a pty ignores the rate).
Each request is 5 bytes: 3 ASCII letters and a 16-bit parameter, high byte first. Each reply is
exactly 100 bytes: text (or registers) padded with zero bytes.
  TWL      "Wireless Link Vn.n ..." with the plain byte sum of bytes 0..29 in bytes 56-57 (high first)
  RFV      "DieselGuard Vn.nnW Build:yy.mm.dd"
  UAV pin  unlocks ("OK") when the parameter is the PIN, else "PIN Error"; LUA pin locks the same way
  GCS      bytes 0..63 the status registers, 64-65 their Modbus CRC16 (poly 0xA001, start 0xFFFF),
           high byte first. Register layout (16-bit values high byte first, clock in BCD):
             0-1 gas counts (4000..20000)  2-3 battery current ADC  4 battery V x10  5 alternator (0 off)
             6,7,8 RTD1..3 deg C  9-10 gas alarm high  11-12 gas alarm low  13-14 engine hours x4
             16-17 RPM Hz  19 battery level %  20-21 AUX V x10000  22 display (0x55 IDA, 0xAA ISA)
             23-29 clock sec, min, hour, day of week (1 Monday), day, month, year  30-31 ID
             32-43 RTD1..3 alarm low, high (0xFFFF both = off)  44-49 RTD1..3 shutdown (0xAA55 on, 0x55AA off)
             50-55 RPM low, high, shutdown  56-57 shutdown time (s)  58-63 AUX low, high, shutdown
  Settings, kept so that the next GCS shows them, each answered "OK":
           SA1/SA2 gas low/high, T1L/T1H/T1E .. T3L/T3H/T3E, RSW/RSA/RSE, AAW/AAA/ASE,
           SYY (year BCD << 8), SDM (day << 8 | month), SHD (hour << 8 | day of week),
           SSM (sec << 8 | min: the clock is set when this last part arrives), SVI ID, SST shutdown
           time (s), DMC display (0x5500 IDA, 0xAA00 ISA), RAS alarms reset, CLD engine hours clear
  SPO      power off: answered "OK", and the unit is locked again
  IGZ "Zero Stored", IGF "Full Scale Stored", SIZ/SIS/SCT/SBC (IDA zero/span in uA, RTD zero,
  battery span) "OK".
GCS, the settings and the calibrations need the unit unlocked; while locked they get "Locked".
Every request is printed on stdout ("TWL 0x7878 -> ...") after a first line "listening <port>".

Usage: dieselguard.py --port /tmp/ttyUSB14_dev [--pin 1234]
"""
import argparse
import datetime
import os
import select
import sys
import time
import tty

REPLY_LEN = 100
SHDN_TRUE, SHDN_FALSE = 0xAA55, 0x55AA
SP_OFF = 0xFFFF


def crc16_modbus(data):
    crc = 0xFFFF
    for byte in data:
        crc ^= byte
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def bcd(value):
    return ((value // 10) << 4) | (value % 10)


def from_bcd(byte):
    return (byte >> 4) * 10 + (byte & 0x0F)


class DieselGuard:
    def __init__(self, fd, pin):
        self.fd = fd
        self.pin = pin
        self.unlocked = False
        # Readings
        self.gas = 4800                 # 0.25 V
        self.bat_adc = 8066             # about 800 mA
        self.bat_v10 = 138
        self.alternator = 1
        self.rtd = [45, 82, 67]
        self.rpm = 1480
        self.bat_level = 90
        self.aux = 8000                 # 0.8 V
        self.engine_hours = 1234        # 308.5 h in quarter hours
        # Settings
        self.gas_sp = [6400, 7200]      # 0.75 V low, 1.00 V high
        self.rtd_sp = [[10, 140], [SP_OFF, SP_OFF], [10, 60]]
        self.rtd_shdn = [SHDN_FALSE, SHDN_FALSE, SHDN_FALSE]
        self.rpm_sp = [500, 1800]
        self.rpm_shdn = SHDN_FALSE
        self.aux_sp = [5000, 15000]
        self.aux_shdn = SHDN_FALSE
        self.shdn_time = 120
        self.disp = 0x55
        self.id = 42
        # The clock runs from a time that is not the PC's until it is synced
        self.clock_base = datetime.datetime(2025, 11, 17, 13, 14, 15)
        self.clock_mono = time.monotonic()
        self.clock_parts = {}

    # --- port helpers
    def read_bytes(self, count, timeout_s):
        data = b""
        end = time.monotonic() + timeout_s
        while len(data) < count:
            left = end - time.monotonic()
            if left <= 0 or not select.select([self.fd], [], [], left)[0]:
                break
            try:
                chunk = os.read(self.fd, count - len(data))
            except OSError:             # the app end is closed between jobs: wait for it
                time.sleep(0.05)
                continue
            data += chunk
        return data

    def send(self, payload):
        os.write(self.fd, bytes(payload).ljust(REPLY_LEN, b"\0")[:REPLY_LEN])

    # --- replies
    def clock_now(self):
        return self.clock_base + datetime.timedelta(seconds=time.monotonic() - self.clock_mono)

    def registers(self):
        regs = bytearray(64)

        def put16(idx, value):
            regs[idx] = (value >> 8) & 0xFF
            regs[idx + 1] = value & 0xFF
        put16(0, self.gas)
        put16(2, self.bat_adc)
        regs[4] = self.bat_v10
        regs[5] = self.alternator
        regs[6:9] = bytes(self.rtd)
        put16(9, self.gas_sp[1])
        put16(11, self.gas_sp[0])
        put16(13, self.engine_hours)
        put16(16, self.rpm)
        regs[19] = self.bat_level
        put16(20, self.aux)
        regs[22] = self.disp
        now = self.clock_now()
        regs[23:30] = bytes([bcd(now.second), bcd(now.minute), bcd(now.hour), now.isoweekday(),
                             bcd(now.day), bcd(now.month), bcd(now.year - 2000)])
        put16(30, self.id)
        for i in range(3):
            put16(32 + 4 * i, self.rtd_sp[i][0])
            put16(34 + 4 * i, self.rtd_sp[i][1])
            put16(44 + 2 * i, self.rtd_shdn[i])
        put16(50, self.rpm_sp[0])
        put16(52, self.rpm_sp[1])
        put16(54, self.rpm_shdn)
        put16(56, self.shdn_time)
        put16(58, self.aux_sp[0])
        put16(60, self.aux_sp[1])
        put16(62, self.aux_shdn)
        crc = crc16_modbus(regs)
        return regs + bytes([crc >> 8, crc & 0xFF])

    def link_reply(self):
        reply = bytearray(b"Wireless Link DG-RF V1.21 Ready".ljust(REPLY_LEN, b"\0"))
        total = sum(reply[:30]) & 0xFFFF
        reply[56], reply[57] = total >> 8, total & 0xFF
        return reply

    def clock_set(self, cmd, parm):
        hi, lo = parm >> 8, parm & 0xFF
        if cmd == "SYY":
            self.clock_parts["year"] = 2000 + from_bcd(hi)
        elif cmd == "SDM":
            self.clock_parts["day"], self.clock_parts["month"] = from_bcd(hi), from_bcd(lo)
        elif cmd == "SHD":
            self.clock_parts["hour"] = from_bcd(hi)
        elif cmd == "SSM":
            self.clock_parts["second"], self.clock_parts["minute"] = from_bcd(hi), from_bcd(lo)
            try:
                self.clock_base = datetime.datetime(**self.clock_parts)
            except (TypeError, ValueError):
                self.clock_parts = {}
                return b"Clock Error"
            self.clock_mono = time.monotonic()
            self.clock_parts = {}
        return b"OK"

    def setting(self, cmd, parm):
        inputs = {"T1": (self.rtd_sp[0], 0), "T2": (self.rtd_sp[1], 1), "T3": (self.rtd_sp[2], 2)}
        if cmd in ("SA1", "SA2"):
            self.gas_sp[cmd == "SA2"] = parm
        elif cmd[:2] in inputs and cmd[2] in "LHE":
            sp, i = inputs[cmd[:2]]
            if cmd[2] == "E":
                self.rtd_shdn[i] = parm
            else:
                sp[cmd[2] == "H"] = parm
        elif cmd in ("RSW", "RSA"):
            self.rpm_sp[cmd == "RSA"] = parm
        elif cmd == "RSE":
            self.rpm_shdn = parm
        elif cmd in ("AAW", "AAA"):
            self.aux_sp[cmd == "AAA"] = parm
        elif cmd == "ASE":
            self.aux_shdn = parm
        elif cmd in ("SYY", "SDM", "SHD", "SSM"):
            return self.clock_set(cmd, parm)
        elif cmd == "SVI":
            self.id = parm
        elif cmd == "SST":
            self.shdn_time = parm
        elif cmd == "DMC":
            self.disp = parm >> 8
        elif cmd == "CLD":
            self.engine_hours = 0
        elif cmd == "IGZ":
            return b"Zero Stored"
        elif cmd == "IGF":
            return b"Full Scale Stored"
        elif cmd not in ("RAS", "SIZ", "SIS", "SCT", "SBC"):
            return None
        return b"OK"

    def answer(self, cmd, parm):
        if cmd == "TWL":
            return self.link_reply()
        if cmd == "RFV":
            return b"DieselGuard V6.01W Build:24.03.18"
        if cmd in ("UAV", "LUA"):
            if parm != self.pin:
                return b"PIN Error"
            self.unlocked = (cmd == "UAV")
            return b"OK"
        if cmd == "SPO":
            self.unlocked = False
            return b"OK"
        if not self.unlocked:
            return b"Locked"
        if cmd == "GCS":
            return self.registers()
        reply = self.setting(cmd, parm)
        return reply if reply is not None else b"Unknown Command"

    def run(self):
        frame = b""
        while True:
            frame += self.read_bytes(5 - len(frame), 3600.0)
            # Resynchronise on a command's 3 letters if anything else arrives
            while frame and not (chr(frame[0]).isupper()):
                frame = frame[1:]
            if len(frame) < 5:
                continue
            cmd, parm = frame[:3].decode("ascii", "replace"), (frame[3] << 8) | frame[4]
            frame = b""
            reply = self.answer(cmd, parm)
            self.send(reply)
            shown = "registers" if cmd == "GCS" and len(reply) == 66 else bytes(reply[:40]).rstrip(b"\0").decode("ascii", "replace")
            print("%s 0x%04X -> %s" % (cmd, parm, shown), flush=True)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", required=True)
    parser.add_argument("--pin", type=int, default=1234)
    args = parser.parse_args()
    fd = os.open(args.port, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    print("listening " + args.port, flush=True)
    try:
        DieselGuard(fd, args.pin).run()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    sys.exit(main())
