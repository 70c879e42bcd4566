# Plain stand-in for PellaNia's main site / exam server, for local testing only.
# The real server is a closed PHP exam server that also commands other machines;
# this stub only answers the pages the client fetches, computed from DIR and the request.
import argparse, datetime, hashlib, html, os, re, ssl, threading, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

ARGS = None
LOCK = threading.Lock()
SESSIONS = {}   # key -> (user, name)
USERS = set()   # users signed in via signin.php or exam-signin.php
LASTURL = {}    # user -> last url reported by status.php


def read_text(path):
    try:
        with open(path, encoding="utf-8-sig") as f:
            return f.read()
    except OSError:
        return None


def student_name(sid):
    """Name for id `sid` (case-insensitive) from students.txt, or None."""
    for line in (read_text(os.path.join(ARGS.root, "students.txt")) or "").splitlines():
        sid2, _, name = line.strip().partition(",")
        if sid and sid2.strip().lower() == sid.strip().lower():
            return name.strip()
    return None


def page(title, body):
    return ("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>%s</title></head>"
            "<body>%s</body></html>" % (html.escape(title), body))


INDEX_BODY = """<h1>PellaNia</h1>
<p id="host"></p><p id="status"></p><p id="lasturl"></p><p id="login"></p>
<p>user: <span id="user"></span> flag: <span id="flag"></span></p>
<script>
function setValue(name, value) { var e = document.getElementById(name); if (e) e.innerText = value; }
function setUser(id, flag) { setValue("user", id); setValue("flag", flag); }
function onPellaNiaLoaded() { }
</script>"""


def handle(path, q):
    """Return (status, content_type, body bytes or str, extra headers)."""
    arg = lambda k: q.get(k, [""])[0]
    cpk = os.path.join(ARGS.root, "PellaNia.cpk")
    if path == "/frenzy-version.php":
        md5 = lwt = ""
        if os.path.isfile(cpk):
            with open(cpk, "rb") as f:
                md5 = hashlib.md5(f.read()).hexdigest()
            lwt = datetime.datetime.fromtimestamp(os.path.getmtime(cpk)).strftime("%Y/%m/%d %H:%M:%S")
        return 200, None, "<:EXEVER>%s<:>\r\n<:CPKMD5>%s<:>\r\n<:CPKLWT>%s<:>\r\n" % (ARGS.exever, md5, lwt), {}
    if path == "/download-cpk.php":
        if not os.path.isfile(cpk):
            return 404, None, "", {}
        with open(cpk, "rb") as f:
            return 200, "application/octet-stream", f.read(), {}
    if path == "/download-page.php":
        return 200, "text/html", page("Download", '<a href="/download-cpk.php">PellaNia.cpk</a>'), {}
    if path == "/frenzy-now.php":
        t = datetime.datetime.now() + datetime.timedelta(minutes=ARGS.clock_offset)
        return 200, None, "%d/%d/%d %d:%02d:%02d %s" % (
            t.month, t.day, t.year, t.hour % 12 or 12, t.minute, t.second, "AM" if t.hour < 12 else "PM"), {}
    if path == "/question.php":
        item = arg("id")
        text = read_text(os.path.join(ARGS.root, "questions", item + ".cfg")) \
            if re.fullmatch(r"[A-Za-z0-9_-]+", item) else None
        return (404, None, "", {}) if text is None else (200, None, text, {})
    if path == "/notice.php":
        return 200, None, (read_text(os.path.join(ARGS.root, "notice.txt")) or "").strip(), {}
    if path == "/signin.php":
        user, name = arg("user"), arg("name")
        if not user:
            return 400, None, "", {}
        key = uuid.uuid4().hex
        with LOCK:
            SESSIONS[key] = (user, name)
            USERS.add(user)
        body = "<p>%s（%s）已登入。</p>" % (html.escape(user), html.escape(name))
        if arg("advid"):
            body += '<p><a href="%s">%s</a></p>' % (html.escape(arg("advid")), html.escape(arg("advid")))
        return 200, "text/html", page("Sign in", body), {"Set-Cookie": "SESSIONID=%s; path=/" % key}
    if path == "/whoami.php":
        with LOCK:
            s = SESSIONS.get(arg("sid"))
        return 200, None, "<:帳號>%s</><:姓名>%s</>" % s if s else "", {}
    if path == "/status.php":
        user = arg("user")
        with LOCK:
            LASTURL[user] = arg("url")
            known = user in USERS
        return 200, None, "已登入：" + user if known else "", {}
    if path == "/lasturl.php":
        with LOCK:
            return 200, None, LASTURL.get(arg("user"), ""), {}
    if path == "/exam-check.php":
        name = student_name(arg("id"))
        return 200, None, "NG查無此考生" if name is None else "OK" + name, {}
    if path == "/exam-signin.php":
        name = student_name(arg("id"))
        if name is None:
            return 200, None, "", {}
        key = uuid.uuid4().hex
        with LOCK:
            SESSIONS[key] = (arg("id"), arg("name") or name)
            USERS.add(arg("id"))
        return 200, None, key, {}
    if path == "/signin-check.php":
        return 200, None, "FAIL" if student_name(arg("id")) is None else "PASS", {}
    if path in ("/", "/index.php"):
        return 200, "text/html", page("PellaNia", INDEX_BODY), {}
    return 404, None, "", {}


class Handler(BaseHTTPRequestHandler):
    def answer(self, head=False):
        u = urlsplit(self.path)
        status, ctype, body, extra = handle(u.path, parse_qs(u.query, keep_blank_values=True))
        if isinstance(body, str):
            body = body.encode("utf-8")
            ctype = (ctype or "text/plain") + "; charset=utf-8"
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        for k, v in extra.items():
            self.send_header(k, v)
        self.end_headers()
        if not head:
            self.wfile.write(body)

    def do_GET(self):
        self.answer()

    def do_HEAD(self):
        self.answer(head=True)

    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length") or 0))  # body ignored
        self.answer()

    def log_message(self, fmt, *args):
        pass


def main():
    global ARGS
    p = argparse.ArgumentParser(description="Stand-in for the PellaNia main/exam server")
    p.add_argument("--port", type=int, required=True)
    p.add_argument("--root", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "data"))
    p.add_argument("--exever", default="3.1123")
    p.add_argument("--clock-offset", type=float, default=0.0)
    p.add_argument("--cert", help="PEM file with the certificate and its key: serve https")
    ARGS = p.parse_args()
    srv = ThreadingHTTPServer(("127.0.0.1", ARGS.port), Handler)
    if ARGS.cert:
        tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        tls.load_cert_chain(ARGS.cert)
        srv.socket = tls.wrap_socket(srv.socket, server_side=True)
    print("listening 127.0.0.1:%d" % srv.server_address[1], flush=True)
    srv.serve_forever()


if __name__ == "__main__":
    main()
