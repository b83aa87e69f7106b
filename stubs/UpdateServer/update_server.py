#!/usr/bin/env python3
"""Stand-in (not the real server): dordaTo's update server, which UpdatesManagerForm asks. The
program takes its address from the setting updates_server_url in its UpdatesManager config file
(eg. http://127.0.0.1:18080/). Python 3 standard library only. Listens on 127.0.0.1 only.

  GET /dordato_updates_meta.csv        the meta file (--meta, default dordato_updates_meta.csv
                                       beside this script), read again at each request
  GET /dordato_v<ver>.zip              the dordaTo release the meta file's HEADER "dordato_ver"
                                       names: a zip holding version.txt (the version)
  GET /product_docs_pack_v<ver>.zip    the docs pack its HEADER "prod_docs_ver" names: one PDF per
                                       PRODDOC-RULES row, named as ProductDocsForm's import saves
                                       ("<number> V<version> <description>.pdf")
Query strings (the program's "?_=<time stamp>" cache busting) are ignored; anything else is 404.
Prints "ready" once it listens.

Usage: update_server.py [--port 18080] [--meta FILE]
"""
import argparse
import io
import os
import re
import sys
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ADDRESS = "127.0.0.1"
META_NAME = "dordato_updates_meta.csv"


def sections_read(path):
    """The meta file's sections: {name: [row cells, ...]}, a "[SECTION-name]" line opening each."""
    sections, rows = {}, None
    with open(path, encoding="utf-8") as meta:
        for line in meta:
            line = line.strip()
            match = re.search(r"\[SECTION-(.+)\]", line)
            if match:
                rows = sections.setdefault(match.group(1).upper(), [])
            elif line and rows is not None:
                rows.append([cell.strip() for cell in line.split(",")])
    return sections


def zip_build(files):
    """A zip in memory of {name: bytes}."""
    data = io.BytesIO()
    with zipfile.ZipFile(data, "w", zipfile.ZIP_DEFLATED) as archive:
        for name, content in files.items():
            archive.writestr(name, content)
    return data.getvalue()


def files_listed(meta_path):
    """{url name: builder} for the zips the meta file lists."""
    sections = sections_read(meta_path)
    header = {row[0]: row[1] for row in sections.get("HEADER", []) if len(row) > 1}
    listed = {}
    if header.get("dordato_ver"):
        version = header["dordato_ver"]
        listed["dordato_v" + version + ".zip"] = lambda: zip_build({"version.txt": version.encode()})
    if header.get("prod_docs_ver"):
        pdfs = {}
        for rule in sections.get("PRODDOC-RULES", []):
            if len(rule) > 5:
                name = rule[3] + " V" + rule[4] + " " + rule[5] + ".pdf"
                pdfs[name] = b"%PDF-1.4\n% " + name.encode() + b"\n%%EOF\n"
        listed["product_docs_pack_v" + header["prod_docs_ver"] + ".zip"] = lambda: zip_build(pdfs)
    return listed


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        name = self.path.split("?", 1)[0].lstrip("/")
        meta_path = self.server.meta_path
        if name == META_NAME:
            with open(meta_path, "rb") as meta:
                self.answer(200, meta.read(), "text/csv")
            return
        builder = files_listed(meta_path).get(name)
        if builder is None:
            self.answer(404, b"not found", "text/plain")
            return
        self.answer(200, builder(), "application/zip")

    def answer(self, code, body, content_type):
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        sys.stderr.write("update_server: " + (format % args) + "\n")


def main():
    parser = argparse.ArgumentParser(description="dordaTo update server stand-in")
    parser.add_argument("--port", type=int, default=18080)
    parser.add_argument("--meta", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), META_NAME))
    args = parser.parse_args()

    server = ThreadingHTTPServer((ADDRESS, args.port), Handler)
    server.meta_path = os.path.abspath(args.meta)
    print("ready", flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
