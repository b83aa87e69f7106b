#!/usr/bin/env python3
"""Device stand-in (not the real controller): the iMAC2 controller's web server, which dordaTo's
ImacHttpPort (MemTransferForm tools 2302 website code write and 2402 logger code write) talks to.
Python 3 standard library only. Listens on 127.0.0.1 port 80 only (the code always uses port 80),
HTTP/1.0, one connection per request.

  GET  /                               the home page of the website now installed. At start a
                                       built-in page showing "Web Interface Version 1.00"
  GET  /cgi-bin/deviceinfo.cgi         plain text, one field a line as NAME=value: P_Unit_Name,
                                       P_FirmW_Ver (the logger code version, 2.00 at start),
                                       P_iMAC_Software_Ver, P_iMAC_SLP_Ver, P_Serial_Num,
                                       P_MAC_Address, P_IP_Address (the address it listens on)
  POST /update_firmware/website_upload.cgi   a website zip
  POST /update_firmware/upload.cgi           a logger code zip
Query strings (the code's "?_=<time stamp>" cache busting) are ignored. Uploads need basic
authentication "production:Update" (else 401) and a multipart/form-data body whose part with a
file name is the zip. A zip that does not open or whose entries fail their CRC is answered 400.
A website zip must hold an "index.html" or "index.htm" (the first, any folder): it becomes the
home page, so the home page then shows the zip's web interface version. A logger zip must hold
a "version.txt" (the first, any folder): its trimmed text becomes P_FirmW_Ver. Either is
answered 200 once installed.

--no-apply: a controller whose update does not take: uploads are checked and answered 200 as
above, but the website and logger version stay as they were.

Usage: imac2_http.py [--no-apply]
"""
import argparse
import base64
import io
import posixpath
import re
import sys
import threading
import zipfile
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ADDRESS = "127.0.0.1"
PORT = 80
CREDENTIALS = "production:Update"

START_PAGE = """<html><head><title>iMAC2</title></head><body>
<h1>iMAC2 Controller</h1>
<table><tr><td>Web Interface Version</td><td>1.00</td></tr></table>
</body></html>
"""


class Controller:
    """What the controller holds: its installed home page and logger code version."""

    def __init__(self, apply_updates):
        self.lock = threading.Lock()
        self.apply_updates = apply_updates
        self.home_page = START_PAGE.encode("utf-8")
        self.log_version = "2.00"

    def device_info(self):
        with self.lock:
            fields = [
                ("P_Unit_Name", "iMAC2 Stand-in"),
                ("P_FirmW_Ver", self.log_version),
                ("P_iMAC_Software_Ver", "4.2"),
                ("P_iMAC_SLP_Ver", "STAND-IN SLP"),
                ("P_Serial_Num", "0000-000001"),
                ("P_MAC_Address", "02:00:00:00:00:01"),
                ("P_IP_Address", ADDRESS),
            ]
        return "".join("%s=%s\r\n" % f for f in fields).encode("utf-8")


def zip_entry(zip_file, names):
    """The first file entry (any folder) whose name is one of names, or None."""
    for info in zip_file.infolist():
        if not info.is_dir() and posixpath.basename(info.filename).lower() in names:
            return zip_file.read(info)
    return None


def multipart_file(content_type, body):
    """The bytes of the first multipart/form-data part that has a file name, or None."""
    m = re.search(r'boundary="?([^";]+)"?', content_type or "")
    if not m or not content_type.startswith("multipart/form-data"):
        return None
    for part in body.split(b"--" + m.group(1).encode("ascii")):
        head, sep, data = part.partition(b"\r\n\r\n")
        if sep and b"filename=" in head:
            return data[:-2] if data.endswith(b"\r\n") else data
    return None


class Handler(BaseHTTPRequestHandler):
    controller = None

    def reply(self, code, data, content_type="text/plain"):
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        if code == 401:
            self.send_header("WWW-Authenticate", 'Basic realm="iMAC2"')
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        path = self.path.split("?", 1)[0]
        if path == "/":
            with self.controller.lock:
                page = self.controller.home_page
            self.reply(200, page, "text/html")
        elif path == "/cgi-bin/deviceinfo.cgi":
            self.reply(200, self.controller.device_info())
        else:
            self.reply(404, b"Not Found")

    def do_POST(self):
        path = self.path.split("?", 1)[0]
        body = self.rfile.read(int(self.headers.get("Content-Length", "0")))
        if path not in ("/update_firmware/website_upload.cgi", "/update_firmware/upload.cgi"):
            self.reply(404, b"Not Found")
            return
        expected = "Basic " + base64.b64encode(CREDENTIALS.encode("ascii")).decode("ascii")
        if self.headers.get("Authorization", "") != expected:
            self.reply(401, b"Unauthorized")
            return
        data = multipart_file(self.headers.get("Content-Type"), body)
        if data is None:
            self.reply(400, b"No file")
            return
        try:
            with zipfile.ZipFile(io.BytesIO(data)) as zip_file:
                if zip_file.testzip() is not None:
                    raise zipfile.BadZipFile("CRC error")
                if path == "/update_firmware/website_upload.cgi":
                    found = zip_entry(zip_file, ("index.html", "index.htm"))
                else:
                    found = zip_entry(zip_file, ("version.txt",))
        except (zipfile.BadZipFile, zlib.error, EOFError) as ex:
            self.reply(400, ("Bad zip: %s" % ex).encode("ascii", "replace"))
            return
        if found is None:
            self.reply(400, b"Zip lacks the expected file")
            return
        with self.controller.lock:
            if self.controller.apply_updates:
                if path == "/update_firmware/website_upload.cgi":
                    self.controller.home_page = found
                else:
                    self.controller.log_version = found.decode("utf-8-sig", "replace").strip()
        self.reply(200, b"Update OK")

    def log_message(self, fmt, *args):
        sys.stderr.write("imac2_http: " + (fmt % args) + "\n")


def main():
    ap = argparse.ArgumentParser(description="iMAC2 web server stand-in")
    ap.add_argument("--no-apply", action="store_true",
                    help="answer uploads but keep the installed versions")
    args = ap.parse_args()
    Handler.controller = Controller(not args.no_apply)
    server = ThreadingHTTPServer((ADDRESS, PORT), Handler)
    print("imac2_http: listening on http://%s:%d/" % (ADDRESS, PORT), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    server.server_close()


if __name__ == "__main__":
    main()
