"""Stand-in for the club's check-in web service, on this machine.

Answers the calls of src/API/LandezaApi.cs under v0/club/{clubID}/ and v1/club/{clubID}/ from the
data in webservice.json, serves the pictures that the data names from images/ and the member
portal pages. Every call needs the api_key and the club_secret of the club in the path.
Usage: python3 webservice.py [port]   (port 18080 by default)
"""
import json
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

HERE = os.path.dirname(os.path.abspath(__file__))
with open(os.path.join(HERE, "webservice.json")) as f:
    DATA = json.load(f)


def member_of(club, member_id):
    return next((m for m in club["members"] if m["member_id"] == member_id), None)


def club_member(m):
    return {k: v for k, v in m.items() if k not in ("status", "avatar", "client_message", "employee_message")}


def checkin(club, card):
    m = member_of(club, club["cards"].get(card.get("card_id", "")))
    if m is None:
        return {"status": "reject", "open_relay": False, "client_message": ["Unknown card"],
                "employee_message": ["Unknown card: %s" % card.get("card_id")], "member": None}
    return {"status": m["status"], "open_relay": m["status"] == "ok",
            "client_message": m["client_message"], "employee_message": m["employee_message"],
            "member": {"name": m["firstname"] + " " + m["lastname"], "avatar": m["avatar"],
                       "member_url": "member/%d" % m["member_id"]}}


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body, content_type="application/json"):
        data = body if isinstance(body, bytes) else json.dumps(body).encode()
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def handle_call(self, method):
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        if method == "GET" and url.path.startswith("/images/"):
            path = os.path.join(HERE, "images", os.path.basename(url.path))
            if os.path.isfile(path):
                with open(path, "rb") as f:
                    return self.answer(200, f.read(), "image/png")
            return self.answer(404, {"error": "no such picture"})
        if method == "GET" and url.path.startswith("/portal/"):
            return self.answer(200, ("<html><body>Member portal: %s</body></html>" % url.path).encode(), "text/html")
        match = re.fullmatch(r"/(v0|v1)/club/([^/]*)/(.+)", url.path)
        if not match:
            return self.answer(404, {"error": "unknown path"})
        version, club_id, resource = match.groups()
        club = DATA["clubs"].get(club_id)
        if query.get("api_key") != DATA["api_key"] or club is None or query.get("club_secret") != club["club_secret"]:
            return self.answer(401, {"error": "wrong api_key or club_secret"})
        parts = resource.split("/")
        if version == "v0" and method == "PUT" and resource == "devices":
            length = int(self.headers.get("Content-Length", 0))
            return self.answer(200, {"result": checkin(club, json.loads(self.rfile.read(length) or b"{}"))})
        if version == "v0" and method == "GET" and resource == "devices/settings":
            return self.answer(200, {"result": club["settings"]})
        if version == "v1" and method == "GET" and len(parts) == 2:
            if parts[0] == "eventparticipants":
                found = [dict(p) for p in club["eventparticipants"] if str(p["event_participant_id"]) == parts[1]]
                for p in found:
                    if query.get("fill_guestname") != "1" or p["member_id"] != 0:
                        p.pop("user_name", None)
                return self.answer(200, {"result": found})
            if parts[0] == "events":
                return self.answer(200, {"result": [e for e in club["events"] if e["event_id"] == parts[1]]})
            if parts[0] == "member":
                return self.answer(200, {"result": [club_member(m) for m in club["members"] if str(m["member_id"]) == parts[1]]})
        return self.answer(404, {"error": "unknown call"})

    def do_GET(self):
        self.handle_call("GET")

    def do_PUT(self):
        self.handle_call("PUT")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18080
    ThreadingHTTPServer(("localhost", port), Handler).serve_forever()
