#!/usr/bin/env python3
"""Modbus device stand-in for dordaTo (written for this project; Python 3 standard library only).

Plays an iMAC2 controller with a few modules on its bus, as a Modbus slave on TCP (127.0.0.1:PORT,
MBAP header, any unit id) and/or RTU (CRC-16, slave address --slave) on a pty path, e.g. the device
end of a socat pty pair. Both serve one register table of 65536 holding registers kept in memory
(plus 65536 coils), answering FC03 read holding registers, FC05 write single coil, FC06 write single
register, FC16 write multiple registers and FC17 report slave id (the controller version, see
CTRL_VERSION_PAGES); anything else gets exception 01, addresses past the table 02 and bad
quantities 03.

Table contents at start:
  0-255      module data, one register per module address
  256-511    module status, 256 + module address
  254        iMAC system/master bus number (--master-num)
  900-991    system registers (held, zero until written)
  1025       RTS rotary switch, low 4 bits (--rotary)
  1030       mimic key register
  0x520...   RTS NVM config (held, zero until written)
  1100-1108  roll-call / read-by-S/N / write-by-S/N command block (--cmd-block; the same number as
             ImacSlimModbusMaster.RC_RDSN_WRSN_REG_ADDR)
  1536-1697  controller info segment (flags, temperature x100, tag and version strings, 2 chars per
             register, first char in the high byte)
  0x1800     ISUPS V1 log record counts: periodic, event (ISUPS_V1.cs names the same registers)
  0x2000...  ISUPS V1 periodic log, 6 words a record: year, month << 8 | day, hour << 8 | minute,
             battery V x100, load A x100, temperature C x10 (signed)
  0x4000...  ISUPS V1 event log, 4 words a record: year, month << 8 | day, hour << 8 | minute, code

Command block (9 words), written by the master: w0 = (generation << 8) | op, op 1 roll-call reset,
2 roll-call next, 8 read parm block by S/N, 16 write parm block by S/N; w2 S/N, w4 parm block,
w5-w8 parms. After --cmd-delay ms the device carries the command out, leaves the results in the
block and clears the op byte (low byte of w0), which is how the master sees it is done:
  w0 = generation << 8, w1 = module address, w2 = S/N (0 once the roll call has no more modules),
  w3 = result (bit 0 set: failed, e.g. no module with that S/N and generation), w4 = parm block,
  w5-w8 = the block's four parms (roll call: type, hw version, fw version, 0).
Parm blocks 21-32 belong to the module (ADC values, faults, versions): writes to them are accepted
but not stored, so a verify read-back shows the module's own values.
"""

import argparse
import os
import select
import socketserver
import sys
import termios
import threading
import time
import tty

# Bus modules: address, S/N, generation (0 = GEN1, 1 = GEN2 ...), type, hw version, fw version
MODULES = [
    (5, 1200, 1, 15, 1, 3),      # DI4
    (10, 25068, 1, 25, 7, 12),   # PIM, hw version 7 = sub-type PIM-DP 100 kPa
    (11, 25071, 1, 25, 0, 12),   # PIM, hw version 0 = sub-type PIM-SP 360 bar
    (20, 31002, 1, 34, 0, 4),    # Telltale
]
GM4_TYPES = (25, 34)
# ISUPS V1 log records, oldest first: periodic (year, month, day, hour, minute, V x100, A x100, C x10)
# and event (year, month, day, hour, minute, code)
ISUPS_PERIODIC_LOG = [
    (2024, 3, 1, 10, 0, 2740, 125, 235),
    (2024, 3, 1, 11, 0, 2735, 130, 241),
    (2024, 3, 1, 12, 0, 2410, 410, -15),
]
ISUPS_EVENT_LOG = [
    (2024, 3, 1, 11, 42, 1),
    (2024, 3, 1, 11, 57, 2),
]
MODULE_OWNED_BLOCKS = range(21, 33)
# FC17 report slave id: slave id 1, run indicator FF, then the controller version as 4 display pages
# of 20 characters (IMM_Specials splits them)
CTRL_VERSION_PAGES = ["iMAC2 Controller", "FW 5.02  SW 5.02.7", "SLP 3.4  HW 2.1", "BOOT 1.02  A12345"]


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


class ModbusException(Exception):
    def __init__(self, code):
        super().__init__(code)
        self.code = code


class Device:
    def __init__(self, args):
        self.lock = threading.RLock()
        self.regs = [0] * 65536
        self.coils = [0] * 65536
        self.cmd_addr = args.cmd_block
        self.cmd_delay = args.cmd_delay / 1000.0
        self.cmd_timer = None
        self.verbose = args.verbose
        self.rc_next = 0
        self.modules = []
        for addr, sn, gen, mtype, hw, fw in MODULES:
            m = {"addr": addr, "sn": sn, "gen": gen, "type": mtype, "hw": hw, "fw": fw, "blocks": {}}
            m["blocks"][0] = [addr, 1500 if mtype == 25 and hw < 4 else 0, 3000 if mtype == 25 and hw < 4 else 0, 0]
            if mtype in GM4_TYPES:
                m["blocks"][9] = [hw, 0, 0, 2048]                            # sub-type, RG set point
                for blk in range(10, 15):
                    m["blocks"][blk] = [0, 0, 1000, 0]                       # zero offset, gradient
                for blk in range(21, 31):
                    m["blocks"][blk] = [1000 + blk, 0, 2000 + blk, 0]        # ADC values
                m["blocks"][31] = [0, 0, 2040, (23 << 8) | 24]               # faults, RG, temp, volts
                m["blocks"][32] = [hw, 105, 3, (2 << 8) | 1]                 # versions
            self.modules.append(m)
            self.regs[addr] = 100 + addr                                     # data
            self.regs[256 + addr] = 0x0001                                   # status: online
        self.regs[254] = args.master_num
        self.regs[1025] = args.rotary
        self.regs[1536] = 0x0001
        self.regs[1537] = 2345
        for addr, qty, text in [(1592, 10, "STANDIN-RTS"), (1612, 10, "HW 2.1"), (1622, 10, "FW 5.02"),
                                (1632, 10, "SW 5.02.7"), (1642, 10, "SLP 3.4"), (1652, 8, "IMAC2-BOOT"),
                                (1660, 3, "1.02"), (1663, 8, "IMAC2-CTRL"), (1671, 3, "2.1"),
                                (1674, 8, "A12345"), (1682, 8, "IMAC2-APP"), (1690, 8, "5.02.7")]:
            raw = text.encode("ascii").ljust(qty * 2, b"\0")
            for i in range(qty):
                self.regs[addr + i] = (raw[2 * i] << 8) | raw[2 * i + 1]
        self.regs[0x1800:0x1802] = [len(ISUPS_PERIODIC_LOG), len(ISUPS_EVENT_LOG)]
        for n, (y, mo, d, h, mi, volts, amps, temp) in enumerate(ISUPS_PERIODIC_LOG):
            self.regs[0x2000 + 6 * n:0x2000 + 6 * n + 6] = [y, (mo << 8) | d, (h << 8) | mi, volts, amps, temp & 0xFFFF]
        for n, (y, mo, d, h, mi, code) in enumerate(ISUPS_EVENT_LOG):
            self.regs[0x4000 + 4 * n:0x4000 + 4 * n + 4] = [y, (mo << 8) | d, (h << 8) | mi, code]

    def log(self, text):
        if self.verbose:
            print(text, flush=True)

    # ---- Modbus -----------------------------------------------------------------------------------
    def process(self, pdu):
        """Returns the reply PDU for a request PDU."""
        fc = pdu[0]
        try:
            with self.lock:
                if fc == 0x03:
                    return self.fc03(pdu)
                if fc == 0x05:
                    return self.fc05(pdu)
                if fc == 0x06:
                    return self.fc06(pdu)
                if fc == 0x10:
                    return self.fc16(pdu)
                if fc == 0x11:
                    ident = "".join(page.ljust(20) for page in CTRL_VERSION_PAGES).encode("ascii")
                    return bytes([0x11, len(ident) + 2, 1, 0xFF]) + ident
                raise ModbusException(1)
        except ModbusException as ex:
            self.log("exception %d for FC%02d" % (ex.code, fc))
            return bytes([fc | 0x80, ex.code])
        except (IndexError, ValueError):
            return bytes([fc | 0x80, 3])

    def fc03(self, pdu):
        if len(pdu) != 5:
            raise ModbusException(3)
        addr, qty = (pdu[1] << 8) | pdu[2], (pdu[3] << 8) | pdu[4]
        if not 1 <= qty <= 125:
            raise ModbusException(3)
        if addr + qty > 65536:
            raise ModbusException(2)
        self.log("FC03 read %d x%d" % (addr, qty))
        out = bytearray([0x03, qty * 2])
        for v in self.regs[addr:addr + qty]:
            out += bytes([v >> 8, v & 0xFF])
        return bytes(out)

    def fc05(self, pdu):
        if len(pdu) != 5:
            raise ModbusException(3)
        addr, value = (pdu[1] << 8) | pdu[2], (pdu[3] << 8) | pdu[4]
        if value not in (0x0000, 0xFF00):
            raise ModbusException(3)
        self.log("FC05 coil %d = %s" % (addr, "ON" if value else "OFF"))
        self.coils[addr] = 1 if value else 0
        return bytes(pdu)

    def fc06(self, pdu):
        if len(pdu) != 5:
            raise ModbusException(3)
        addr, value = (pdu[1] << 8) | pdu[2], (pdu[3] << 8) | pdu[4]
        self.write(addr, [value])
        return bytes(pdu)

    def fc16(self, pdu):
        if len(pdu) < 6:
            raise ModbusException(3)
        addr, qty, count = (pdu[1] << 8) | pdu[2], (pdu[3] << 8) | pdu[4], pdu[5]
        if not 1 <= qty <= 123 or count != qty * 2 or len(pdu) != 6 + count:
            raise ModbusException(3)
        if addr + qty > 65536:
            raise ModbusException(2)
        self.write(addr, [(pdu[6 + 2 * i] << 8) | pdu[7 + 2 * i] for i in range(qty)])
        return bytes(pdu[:5])

    def write(self, addr, values):
        self.log("write %d = %s" % (addr, values))
        self.regs[addr:addr + len(values)] = values
        # A write that covers word 0 of the command block with an op in it starts the command
        if addr <= self.cmd_addr < addr + len(values) and self.regs[self.cmd_addr] & 0xFF:
            if self.cmd_timer is not None:
                self.cmd_timer.cancel()
            self.cmd_timer = threading.Timer(self.cmd_delay, self.command)
            self.cmd_timer.daemon = True
            self.cmd_timer.start()

    # ---- Command block ----------------------------------------------------------------------------
    def command(self):
        with self.lock:
            a = self.cmd_addr
            w = self.regs[a:a + 9]
            op, gen = w[0] & 0xFF, w[0] >> 8
            result = 0
            if op == 1:
                self.rc_next = 0
            elif op == 2:
                if self.rc_next < len(self.modules):
                    m = self.modules[self.rc_next]
                    self.rc_next += 1
                    w = [m["gen"] << 8, m["addr"], m["sn"], 0, 0, m["type"], m["hw"], m["fw"], 0]
                else:
                    w = [0] * 9
                gen = w[0] >> 8
            elif op in (8, 16):
                m = next((m for m in self.modules if m["sn"] == w[2] and m["gen"] == gen), None)
                blk = w[4]
                if m is None or not 0 <= blk <= 63:
                    result = 1
                else:
                    if op == 16 and blk not in MODULE_OWNED_BLOCKS:
                        m["blocks"][blk] = list(w[5:9])
                    w[1] = m["addr"]
                    w[5:9] = m["blocks"].get(blk, [0, 0, 0, 0])
            else:
                result = 1
            w[0] = gen << 8
            w[3] = result
            self.regs[a:a + 9] = w
            self.log("command op %d done: %s" % (op, w))


# ---- TCP ---------------------------------------------------------------------------------------------
class TcpHandler(socketserver.BaseRequestHandler):
    def recv_exactly(self, n):
        buf = b""
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                return None
            buf += chunk
        return buf

    def handle(self):
        device = self.server.device
        while True:
            header = self.recv_exactly(7)
            if header is None:
                return
            length = (header[4] << 8) | header[5]
            if header[2:4] != b"\0\0" or not 2 <= length <= 254:
                return
            pdu = self.recv_exactly(length - 1)
            if pdu is None:
                return
            reply = device.process(pdu)
            self.request.sendall(header[0:4] + bytes([(len(reply) + 1) >> 8, (len(reply) + 1) & 0xFF, header[6]]) + reply)


class TcpServer(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


# ---- RTU ---------------------------------------------------------------------------------------------
def rtu_frame_length(buf):
    """Length of the request frame at the start of buf, or None while it cannot be told yet."""
    if len(buf) < 2:
        return None
    fc = buf[1]
    if fc in (0x03, 0x05, 0x06):
        return 8
    if fc == 0x10:
        return 9 + buf[6] if len(buf) >= 7 else None
    if fc == 0x11:
        return 4
    return None


def rtu_open(path):
    """Opens the pty raw (waits up to 10 s for socat to make it)."""
    deadline = time.time() + 10
    while not os.path.exists(path):
        if time.time() > deadline:
            sys.exit("pty %s not found" % path)
        time.sleep(0.05)
    fd = os.open(path, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    attrs = termios.tcgetattr(fd)
    attrs[3] &= ~termios.ECHO
    termios.tcsetattr(fd, termios.TCSANOW, attrs)
    return fd


def rtu_serve(device, fd, slave):
    buf = b""
    while True:
        ready, _, _ = select.select([fd], [], [], 0.05)
        if not ready:
            if buf:
                # Silence: whatever could not be framed is dropped
                device.log("RTU dropped %s" % buf.hex())
                buf = b""
            continue
        buf += os.read(fd, 512)
        while True:
            n = rtu_frame_length(buf)
            if n is None or len(buf) < n:
                break
            frame, buf = buf[:n], buf[n:]
            if crc16(frame[:-2]) != (frame[-2] | (frame[-1] << 8)):
                device.log("RTU CRC error %s" % frame.hex())
                buf = b""
                break
            if frame[0] not in (slave, 0):
                continue
            reply = device.process(frame[1:-2])
            if frame[0] == 0:
                continue                        # broadcast: no reply
            out = bytes([slave]) + reply
            crc = crc16(out)
            os.write(fd, out + bytes([crc & 0xFF, crc >> 8]))


def main():
    p = argparse.ArgumentParser(description="Modbus device stand-in (iMAC2 controller with GM4 modules)")
    p.add_argument("--tcp", type=int, help="serve Modbus TCP on 127.0.0.1:TCP")
    p.add_argument("--rtu", help="serve Modbus RTU on this pty path (device end of a socat pair)")
    p.add_argument("--slave", type=int, default=1, help="RTU slave address (default 1)")
    p.add_argument("--cmd-block", type=int, default=1100, help="command block register address (default 1100)")
    p.add_argument("--cmd-delay", type=int, default=30, help="ms the device takes per command (default 30)")
    p.add_argument("--master-num", type=int, default=3, help="register 254 (default 3)")
    p.add_argument("--rotary", type=int, default=2, help="register 1025, the RTS rotary switch (default 2 = RTS 3)")
    p.add_argument("--verbose", action="store_true", help="log each request")
    args = p.parse_args()
    if args.tcp is None and args.rtu is None:
        p.error("give --tcp PORT and/or --rtu PTY")

    device = Device(args)
    threads = []
    if args.tcp is not None:
        server = TcpServer(("127.0.0.1", args.tcp), TcpHandler)
        server.device = device
        threads.append(threading.Thread(target=server.serve_forever, daemon=True))
    if args.rtu is not None:
        threads.append(threading.Thread(target=rtu_serve, args=(device, rtu_open(args.rtu), args.slave), daemon=True))
    for t in threads:
        t.start()
    print("ready", flush=True)
    try:
        while all(t.is_alive() for t in threads):
            time.sleep(0.2)
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
