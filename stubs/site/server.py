#!/usr/bin/env python3
"""Stand-in for the vendor web site: a small server on this machine (127.0.0.1 only).

It serves the pages the program reads from the site: support.html (the sentence with the latest
build date that CompanyLinks.LatestBuildDate parses) and banned_codes.html (read by
CompanyLinks.IsCodeBanned; it lists no code). The program is pointed at it by the setting
CONVERTER_SITE_URL (an environment variable), e.g. CONVERTER_SITE_URL=http://127.0.0.1:8765.

Usage: server.py [--port N] [--seconds S] [--product NAME] [--latest DATE]
  --port     port to listen on; 0 picks a free one (default 8765). The port is printed first.
  --seconds  the server stops by itself after this many seconds (default 600).
  --product  product name written into support.html (default: Converter, the built program's).
  --latest   latest build date written into support.html (default: November 2, 2026).
"""
import argparse
import http.server
import os
import sys
import threading

WWW = os.path.join(os.path.dirname(os.path.abspath(__file__)), "www")


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8765)
    parser.add_argument("--seconds", type=float, default=600)
    parser.add_argument("--product", default="Converter")
    parser.add_argument("--latest", default="November 2, 2026")
    args = parser.parse_args()

    class Handler(http.server.BaseHTTPRequestHandler):
        def do_GET(self):
            name = os.path.basename(self.path.split("?")[0]) or "support.html"
            path = os.path.join(WWW, name)
            if not os.path.isfile(path):
                self.send_error(404)
                return
            with open(path, encoding="utf-8") as f:
                text = f.read()
            body = text.replace("{{product}}", args.product).replace("{{latest}}", args.latest).encode("utf-8")
            self.send_response(200)
            self.send_header("Content-Type", "text/html; charset=utf-8")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

        def log_message(self, fmt, *a):
            sys.stderr.write("site stand-in: " + (fmt % a) + "\n")

    server = http.server.ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print(server.server_address[1], flush=True)
    threading.Timer(args.seconds, server.shutdown).start()
    server.serve_forever()


if __name__ == "__main__":
    main()
