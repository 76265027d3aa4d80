#!/usr/bin/env python3
"""updateserver.py - stand-in for the update server (http://updates.example/).

Runs as an HTTP proxy on 127.0.0.1: start the program with http_proxy=http://127.0.0.1:PORT
(Mono's WebClient honours it) and its request for http://updates.example/f_footmark/version.html
arrives here without changing the URL in the code.  Requests for updates.example are answered
from --dir (files under it, e.g. DIR/f_footmark/version.html) or, for version.html, from
--version (first line "Ver. X.XX", the program reads the version at characters 5-10).
Other hosts and missing files get 404/502.

  updateserver.py [--port N (0 = free port)] [--version 1.50] [--dir DIR]
                  [--port-file F] [--log F] [--timeout SECONDS]

Prints "port N" on stdout once listening; stops after --timeout seconds (default 600).
"""
import argparse, http.server, os, sys, threading, urllib.parse

HOST = "updates.example"


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--port", type=int, default=0)
    ap.add_argument("--version", default="")
    ap.add_argument("--dir", default="")
    ap.add_argument("--port-file", default="")
    ap.add_argument("--log", default="")
    ap.add_argument("--timeout", type=float, default=600)
    a = ap.parse_args()

    def body_for(path):
        if a.dir:
            d = os.path.abspath(a.dir)
            f = os.path.normpath(os.path.join(d, path.lstrip("/")))
            if f.startswith(d) and os.path.isfile(f):
                with open(f, "rb") as fh:
                    return fh.read()
        if a.version and path.endswith("/version.html"):
            return ("Ver. %-6s f_footmark\r\n<html><body>f_footmark %s</body></html>\r\n"
                    % (a.version, a.version)).encode("ascii")
        return None

    class Handler(http.server.BaseHTTPRequestHandler):
        protocol_version = "HTTP/1.0"

        def do_GET(self):
            u = urllib.parse.urlsplit(self.path)
            host = (u.hostname or self.headers.get("Host", "").split(":")[0]).lower()
            body = body_for(u.path) if host == HOST else None
            code = 200 if body is not None else (404 if host == HOST else 502)
            if a.log:
                with open(a.log, "a") as fh:
                    fh.write("%d GET %s\n" % (code, self.path))
            if body is None:
                body = b"not found\r\n"
            self.send_response(code)
            self.send_header("Content-Type", "text/html")
            self.send_header("Content-Length", str(len(body)))
            self.send_header("Connection", "close")
            self.end_headers()
            self.wfile.write(body)

        def log_message(self, *args):
            pass

    srv = http.server.ThreadingHTTPServer(("127.0.0.1", a.port), Handler)
    port = srv.server_address[1]
    if a.port_file:
        with open(a.port_file, "w") as fh:
            fh.write("%d\n" % port)
    print("port %d" % port, flush=True)
    t = threading.Timer(a.timeout, srv.shutdown)
    t.daemon = True
    t.start()
    srv.serve_forever()
    srv.server_close()


if __name__ == "__main__":
    sys.exit(main())
