#!/usr/bin/env python3
# Stand-in of the game's web server (controller_json.php and winmap.php), on 127.0.0.1 only: python3 stubs/game_server.py PORT DATAFILE
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse

PORT, DATAFILE = int(sys.argv[1]), sys.argv[2]


def load():
    try:
        with open(DATAFILE, encoding="utf-8") as f:
            return json.load(f)
    except FileNotFoundError:
        return {}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        players = load()
        player = players.setdefault(query.get("id", "0"), {})
        if url.path == "/controller_json.php":
            body = {"coin1": player.get("coin1", 0), "coin2": player.get("coin2", 0), "ban": player.get("ban", "")}
        elif url.path == "/winmap.php":
            player["score1"] = player.get("score1", 0) + int(query.get("u_score1", 0))
            player["score2"] = player.get("score2", 0) + int(query.get("u_score2", 0))
            with open(DATAFILE, "w", encoding="utf-8") as f:
                json.dump(players, f, indent=1)
            body = {"score1": player["score1"], "score2": player["score2"]}
        else:
            self.send_error(404)
            return
        data = json.dumps(body).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


HTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
