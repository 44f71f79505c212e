#!/usr/bin/env python3
"""Stand-in for the update server that VersionChecker posts to (http://updateserver.example/vercheck.php).

It answers the POST of `partnum` and `version` with the <response> XML that
VersionChecker.AnalyzeServerResponse reads, naming the latest version given at start.
Usage: updateserver.py LATEST_VERSION [PORT]   (PORT defaults to 80)
It also serves requests sent to it as an HTTP proxy (absolute request URLs).
"""
import sys
from datetime import date
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape

LATEST = sys.argv[1] if len(sys.argv) > 1 else "1.01"


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        if urlsplit(self.path).path != "/vercheck.php":
            self.send_error(404)
            return
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("ascii", "replace")
        form = parse_qs(body)
        partnum = form.get("partnum", [""])[0]
        version = form.get("version", [""])[0]
        if not partnum or not version:
            fields = {"result": "NG", "rescode": "400"}
        else:
            fields = {
                "result": "UPDATE" if version < LATEST else "LATEST",
                "versioncode": LATEST.replace(".", ""),
                "versionname": LATEST,
                "url": "http://updateserver.example/download/%s/%s" % (partnum, LATEST),
                "updatetime": date.today().isoformat(),
                "rescode": "200",
            }
        xml = "<response>%s</response>" % "".join("<%s>%s</%s>" % (k, escape(v), k) for k, v in fields.items())
        data = xml.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    HTTPServer(("", int(sys.argv[2]) if len(sys.argv) > 2 else 80), Handler).serve_forever()
