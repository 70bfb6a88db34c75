#!/usr/bin/env python3
# Stand-in for the download sites the launcher uses: Steam's CDN (steamcmd.zip), the Oxide builds,
# the extension hosts, the launcher's release page and the public-IP service. One HTTP server on
# 127.0.0.1; query strings are ignored. Usage: server.py PORT LAUNCHER_EXE
import io, os, sys, zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

stubs = os.path.dirname(os.path.abspath(__file__))
port, launcher_exe = int(sys.argv[1]), sys.argv[2]


def zipped(files):
    buffer = io.BytesIO()
    with zipfile.ZipFile(buffer, "w") as archive:
        for name, data in files.items():
            archive.writestr(name, data)
    return buffer.getvalue()


def steamcmd():
    folder = os.path.join(stubs, "steamcmd")
    return zipped({name: open(os.path.join(folder, name), "rb").read() for name in os.listdir(folder)})


def oxide(branch):
    return zipped({"RustDedicated_Data/Managed/%s.dll" % name: "placeholder %s, %s build\n" % (name, branch)
                   for name in ("Oxide.Core", "Oxide.Rust", "Oxide.CSharp")})


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = self.path.split("?")[0]
        routes = {
            "/steamcmd.zip": steamcmd,
            "/oxide/Oxide.Rust.zip": lambda: oxide("main"),
            "/oxide/Oxide.Rust-staging.zip": lambda: oxide("staging"),
            "/launcher.exe": lambda: open(launcher_exe, "rb").read(),
            "/ip": lambda: (self.client_address[0] + "\n").encode(),
        }
        if path.startswith("/extensions/Oxide.Ext.") and path.endswith(".dll"):
            routes[path] = lambda: ("placeholder %s\n" % path.rsplit("/", 1)[1]).encode()
        if path not in routes:
            self.send_error(404)
            return
        body = routes[path]()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        with open(os.environ.get("ARSL_SERVER_LOG", os.devnull), "a") as log:
            log.write("%s\n" % (format % args))


ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
