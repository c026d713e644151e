#!/usr/bin/env python3
"""Stand-in for the community profile service and the shared ban list server, which can't be had
here. Listens on 127.0.0.1, port from the first argument (8089 by default), and answers requests
in proxy form, so the program reaches it through http_proxy:
  .../id/<custom name>?xml=1 and .../profiles/<64-bit ID>?xml=1: the player's profile XML, built
  from players.tsv; 404 for a player it doesn't know.
  .../shared-bans.ini: the shared ban list, shared-bans.ini (in the export format).
"""
import http.server, os, sys, urllib.parse
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))


def players():
    with open(os.path.join(HERE, "players.tsv"), encoding="utf-8") as f:
        return [line.rstrip("\n").split("\t") for line in f if line.strip() and not line.startswith("#")]


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        parts = urllib.parse.urlsplit(self.path).path.strip("/").split("/")
        body = None
        if len(parts) == 2 and parts[0] in ("id", "profiles"):
            column = 2 if parts[0] == "id" else 0
            for player in players():
                if player[column].lower() == urllib.parse.unquote(parts[1]).lower():
                    body = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<profile><id64>%s</id64><name>%s</name></profile>\n" % (player[0], escape(player[1]))
        elif parts[-1] == "shared-bans.ini":
            with open(os.path.join(HERE, "shared-bans.ini"), encoding="utf-8") as f:
                body = f.read()
        if body is None:
            self.send_error(404, "No such profile or file")
            return
        data = body.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml" if parts[0] != "shared-bans.ini" else "text/plain")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
    http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
