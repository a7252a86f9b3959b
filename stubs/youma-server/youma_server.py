#!/usr/bin/env python3
# Stand-in for the 妖魔夜行 character server (pl_login.cgi, download_data.cgi,
# chara_upload.cgi), which cannot be had. For local runs and tests only: it
# listens on 127.0.0.1 and answers the program's requests when the program is
# started with http_proxy=http://127.0.0.1:<port>. Python 3 standard library only.
# Settings and answer formats: README.md beside this file.
import argparse, html, http.server, json, os, re, shutil, sys, threading, time
import urllib.parse

HERE = os.path.dirname(os.path.abspath(__file__))
ENC = "cp932"  # the client's Encoding.GetEncoding("shift_jis") is code page 932
LOCK = threading.Lock()
CFG = argparse.Namespace()
SAFE_NAME = re.compile(r"^[A-Za-z0-9_][A-Za-z0-9_.\-]*\.txt$")


def parse_form(body):
    """Body as WebAccess.PostHtml writes it: ("&" + key + "=" + UrlEncode(value, shift_jis))*.
    Keys are raw ASCII; values are percent-encoded cp932 bytes with '+' for space."""
    form = {}
    for part in body.split(b"&"):
        if not part:
            continue
        key, _, value = part.partition(b"=")
        form[key.decode("ascii", "replace")] = urllib.parse.unquote_to_bytes(value.replace(b"+", b" "))
    return form


def text(form, key):
    return form.get(key, b"").decode(ENC, "replace")


def to_int(s, default=0):
    m = re.match(r"\s*(-?\d+)", s.translate(str.maketrans("０１２３４５６７８９－", "0123456789-")))
    return int(m.group(1)) if m else default


def one_line(s):
    return re.sub(r"[\t\r\n]+", " ", s).strip()


def version_tuple(v):
    parts = [to_int(p, 0) for p in re.split(r"[+\s-]", v.strip())[0].split(".")] if v.strip() else []
    while parts and parts[-1] == 0:
        parts.pop()
    return tuple(parts)


def load_accounts():
    """accounts.txt: "pl_id pass" per line (read at each request, so edits apply at once)."""
    with open(CFG.accounts, encoding="utf-8") as f:
        pairs = [re.split(r"\s+", l.strip(), maxsplit=1) for l in f if l.strip() and not l.lstrip().startswith("#")]
    return {p[0]: (p[1] if len(p) > 1 else "") for p in pairs}


def authorised(form):
    pl_id, password = text(form, "pl_id"), text(form, "pass")
    return pl_id != "" and load_accounts().get(pl_id) == password


def lines_of(data):
    """Non-empty lines of a file's bytes (Shift_JIS never has 0x0A/0x0D inside a character)."""
    return [l.rstrip(b"\r") for l in data.split(b"\n") if l.rstrip(b"\r") != b""]


def blocks(name, data):
    """File name line, the text without blank lines, EOF. A file that holds EOF lines itself
    (several TabDatabase headers) becomes several blocks of the same name; the client joins
    blocks of one name in order, so it reads back the same text."""
    out, part = [], []
    for line in lines_of(data) + [b"EOF"]:
        if line == b"EOF":
            if part:
                out += [name.encode("ascii"), *part, b"EOF"]
            part = []
        else:
            part.append(line)
    return out


def master_files():
    if not os.path.isdir(CFG.data):
        print("warning: master data folder missing: " + CFG.data, file=sys.stderr)
        return []
    return sorted(n for n in os.listdir(CFG.data)
                  if SAFE_NAME.match(n) and os.path.isfile(os.path.join(CFG.data, n)))


def initial_cp():
    """値 of row 初期ＣＰ in the master world_setting.txt (what the client uses), else 350."""
    cp, header = 350, None
    try:
        with open(os.path.join(CFG.data, "world_setting.txt"), "rb") as f:
            rows = [l.decode(ENC, "replace") for l in lines_of(f.read())]
    except OSError:
        return cp
    for line in rows:
        cells = line.rstrip("\t").split("\t")
        if line == "EOF":
            header = None
        elif header is None:
            header = cells
        elif cells[0] == "初期ＣＰ" and "値" in header and header.index("値") < len(cells):
            cp = to_int(cells[header.index("値")], cp)
    return cp


def rules():
    """[(rule, CP)] from --rules "youma,youma_human" (an entry may be rule=CP)."""
    default, items = initial_cp(), [i.strip().partition("=") for i in CFG.rules.split(",")]
    return [(rule, to_int(cp, default)) for rule, _, cp in items if rule]


# ---- store: <store>/chara/<id>/{meta.json, my_*.txt, user/*.txt}, <store>/error.log
def chara_dir(cid):
    return os.path.join(CFG.store, "chara", str(cid))


def read_meta(cid):
    try:
        with open(os.path.join(chara_dir(cid), "meta.json"), encoding="utf-8") as f:
            return json.load(f)
    except (OSError, ValueError):
        return None


def all_ids():
    try:
        return sorted(int(n) for n in os.listdir(os.path.join(CFG.store, "chara")) if n.isdigit())
    except OSError:
        return []


def owned(cid, pl_id):
    meta = read_meta(cid) if cid > 0 else None
    return meta is not None and meta.get("owner") == pl_id


def files_in(folder, pattern):
    try:
        return sorted(n for n in os.listdir(folder) if pattern.match(n))
    except OSError:
        return []


def read_bytes(path):
    with open(path, "rb") as f:
        return f.read()


# ---- the three endpoints; each returns the answer text (str) or bytes
def pl_login(form):
    if text(form, "error").strip():
        with LOCK:
            os.makedirs(CFG.store, exist_ok=True)
            with open(os.path.join(CFG.store, "error.log"), "a", encoding="utf-8") as f:
                f.write("==== %s pl_id=%s version=%s\n%s\n" % (time.strftime("%Y-%m-%d %H:%M:%S"),
                        text(form, "pl_id"), text(form, "version"), text(form, "error").rstrip()))
    if CFG.min_version and version_tuple(text(form, "version")) < version_tuple(CFG.min_version):
        return "バージョンが古いため、ログインできません。最新版をダウンロードしてください。"
    if not authorised(form):
        return "ログイン失敗"
    pl_id = text(form, "pl_id")
    rows = ["キャラＩＤ\tルール\tキャラ名\tネットワーク名\t総ＣＰ\t公開\t"]
    rows += ["0\t%s\t新規作成\t\t%d\t0\t" % rc for rc in rules()]
    for cid in all_ids():
        meta = read_meta(cid)
        if meta and meta.get("owner") == pl_id:
            rows.append("\t".join([str(cid)] + [one_line(str(meta.get(k, ""))) for k in
                                   ("rule", "name", "network", "total_cp", "public")]) + "\t")
    return "\r\n".join(rows) + "\r\n"


def download_data(form):
    if not authorised(form):
        return "ログイン失敗"
    names = master_files()
    if not names:  # a text without a tab: the client shows its download-failed message
        return "マスターデータがありません"
    out = []
    for name in names:
        out += blocks(name, read_bytes(os.path.join(CFG.data, name)))
    cid = to_int(text(form, "chara_id"), 0)
    if owned(cid, text(form, "pl_id")):
        folder = chara_dir(cid)
        for name in files_in(os.path.join(folder, "user"), SAFE_NAME):
            out += blocks(name, read_bytes(os.path.join(folder, "user", name)))
        for name in files_in(folder, re.compile(r"^my_.*\.txt$")):
            out += blocks(name, read_bytes(os.path.join(folder, name)))
    return b"".join(l + b"\r\n" for l in out)


def chara_upload(form):
    if not authorised(form):
        return "ログイン失敗"
    files = {k: v for k, v in form.items() if SAFE_NAME.match(k)}
    if not any(k.startswith("my_") for k in files):
        return "キャラクターデータがありません"
    pl_id = text(form, "pl_id")
    with LOCK:
        cid = to_int(text(form, "chara_id"), 0)
        if not owned(cid, pl_id):
            cid = max(all_ids() + [0]) + 1
        folder = chara_dir(cid)
        shutil.rmtree(folder, ignore_errors=True)
        os.makedirs(os.path.join(folder, "user"))
        for name, data in files.items():
            path = os.path.join(folder, name) if name.startswith("my_") else os.path.join(folder, "user", name)
            with open(path, "wb") as f:
                f.write(data)
        meta = {"owner": pl_id, "rule": one_line(text(form, "local_rule")),
                "name": one_line(text(form, "character_name")),
                "network": one_line(text(form, "network_name")),
                "total_cp": to_int(text(form, "total_cp"), 0),
                "public": "1" if text(form, "public_open").strip() == "1" else "0"}
        with open(os.path.join(folder, "meta.json"), "w", encoding="utf-8") as f:
            json.dump(meta, f, ensure_ascii=False, indent=1)
    return "/character/%d.htm" % cid


def html_page(path):
    m = re.search(r"/character/(\d+)\.htm$", path)
    meta = read_meta(int(m.group(1))) if m else None
    if meta:
        body = "<h1>%s</h1><p>%s / %s CP / ルール %s</p>" % tuple(
            html.escape(str(meta[k])) for k in ("name", "network", "total_cp", "rule"))
    else:
        body = "<p>%s</p>" % html.escape(path)
    return ('<!DOCTYPE html><html><head><meta charset="Shift_JIS"><title>妖魔夜行 (stand-in)</title>'
            "</head><body><p>妖魔夜行キャラクターサーバー（ローカルの代用）</p>%s</body></html>\r\n" % body)


ENDPOINTS = {"/youma/cgi/pl_login.cgi": pl_login, "/youma/cgi/download_data.cgi": download_data,
             "/youma/cgi/chara_upload.cgi": chara_upload}


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # answers Expect: 100-continue, keeps proxy connections alive

    def answer(self, status, body, ctype="text/plain; charset=Shift_JIS"):
        data = body if isinstance(body, bytes) else body.encode(ENC, "replace")
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        handler = ENDPOINTS.get(urllib.parse.urlsplit(self.path).path)
        if handler is None:
            return self.answer(404, "not found")
        try:
            self.answer(200, handler(parse_form(body)))
        except Exception as ex:  # keep serving; the client sees a 500 as a failed request
            print("error: %r" % ex, file=sys.stderr)
            self.answer(500, "server error")

    def do_GET(self):
        path = urllib.parse.urlsplit(self.path).path
        if path.startswith("/youma"):
            return self.answer(200, html_page(path), "text/html; charset=Shift_JIS")
        self.answer(404, "not found")

    do_HEAD = do_GET

    def log_message(self, fmt, *args):
        if not CFG.quiet:
            super().log_message(fmt, *args)


def main():
    env = os.environ.get
    p = argparse.ArgumentParser(description="Stand-in for the 妖魔夜行 character server.")
    p.add_argument("--port", type=int, default=int(env("YOUMA_STUB_PORT", "8780")),
                   help="TCP port on 127.0.0.1; 0 picks a free one (default 8780)")
    p.add_argument("--data", default=env("YOUMA_STUB_DATA", os.path.join(HERE, "..", "..", "data", "basic")),
                   help="master data folder served by download_data.cgi")
    p.add_argument("--store", default=env("YOUMA_STUB_STORE", os.path.join(HERE, "store")),
                   help="folder for uploaded characters and error.log")
    p.add_argument("--accounts", default=env("YOUMA_STUB_ACCOUNTS", os.path.join(HERE, "accounts.txt")))
    p.add_argument("--min-version", default=env("YOUMA_STUB_MIN_VERSION", ""),
                   help="lowest accepted client version, e.g. 1.0.28 (default: accept all)")
    p.add_argument("--rules", default=env("YOUMA_STUB_RULES", "youma,youma_human"),
                   help="rules offered as 新規作成 rows, each optionally rule=CP")
    p.add_argument("--quiet", action="store_true", help="no request log on stderr")
    p.parse_args(namespace=CFG)
    CFG.data, CFG.store, CFG.accounts = (os.path.abspath(x) for x in (CFG.data, CFG.store, CFG.accounts))
    try:
        server = http.server.ThreadingHTTPServer(("127.0.0.1", CFG.port), Handler)
    except OSError as ex:
        sys.exit("cannot listen on 127.0.0.1:%d: %s" % (CFG.port, ex))
    print(server.server_address[1], flush=True)
    print("youma stand-in on http://127.0.0.1:%d (data %s, store %s)"
          % (server.server_address[1], CFG.data, CFG.store), file=sys.stderr, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
