#!/usr/bin/env python3
"""Stand-in for the installer's config, package and analytics servers (Python 3 standard library only).

    python3 stubs/server/server.py --port 8765 --root <dir> --log <file>

GET  serves the files under <root>: remote.xml (the RemoteConfigURL setting), dynamic.xml (the
     DynamicConfigURL setting) and packages/<Product>.zip (each product's Url). The package zips are
     built at start time from stubs/ProductInstaller by the start scripts, into <root>/packages/.
POST (the analytics reports) appends one JSON line to <log>: time, path, the X-Sec-Key header and
     the body (parsed JSON, or the raw text when it is not JSON); replies 200 "OK".
It listens on 127.0.0.1 only.
"""
import argparse
import functools
import json
import threading
import time
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer


class Handler(SimpleHTTPRequestHandler):
    log_file = None
    log_lock = threading.Lock()

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        text = self.rfile.read(length).decode("utf-8", "replace")
        try:
            body = json.loads(text)
        except ValueError:
            body = text
        entry = {
            "time": time.strftime("%Y-%m-%d %H:%M:%S"),
            "path": self.path,
            "sec_key": self.headers.get("X-Sec-Key"),
            "body": body,
        }
        with self.log_lock, open(self.log_file, "a", encoding="utf-8") as log:
            log.write(json.dumps(entry, ensure_ascii=False) + "\n")
        reply = b"OK"
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8765)
    parser.add_argument("--root", required=True, help="folder whose files GET serves")
    parser.add_argument("--log", required=True, help="file the POSTs are appended to")
    args = parser.parse_args()

    Handler.log_file = args.log
    server = ThreadingHTTPServer(("127.0.0.1", args.port),
                                 functools.partial(Handler, directory=args.root))
    print("serving %s on http://127.0.0.1:%d/, POSTs logged to %s" % (args.root, args.port, args.log), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
