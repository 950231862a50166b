# Stand-in for the cloud account/group service and the wand's IoT platform that this
# machine lacks; serves on 127.0.0.1 only. Python 3 standard library, no canned replies:
# every answer is computed from one JSON state file, re-read at each request.
# Usage: python3 stubs/cloud/server.py --state STATE.json [--port N]   (N 0 or absent = free port)
import argparse, base64, hashlib, hmac, json, os, random, secrets, string, tempfile, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, quote, unquote

TOKEN_LIFE_MS = 7 * 24 * 3600 * 1000
STATE_KEYS = ("accounts", "groups", "tokens", "captchas", "iot")
LOCK = threading.Lock()
STATE_PATH = None


def now_ms():
    return int(time.time() * 1000)


def load_state():
    try:
        with open(STATE_PATH, encoding="utf-8") as f:
            state = json.load(f)
    except FileNotFoundError:
        state = {}
    for key in STATE_KEYS:
        state.setdefault(key, {})
    return state


def save_state(state):
    folder = os.path.dirname(os.path.abspath(STATE_PATH))
    fd, tmp = tempfile.mkstemp(dir=folder, prefix=".state-", suffix=".tmp")
    with os.fdopen(fd, "w", encoding="utf-8") as f:
        json.dump(state, f, ensure_ascii=False, indent=1)
    os.replace(tmp, STATE_PATH)


class Ctx:
    """One request: the state, the path, the JSON body (POST), the port we serve on, the query
    parameters and the headers."""
    def __init__(self, state, path, body, port, query=None, headers=None):
        self.state, self.path, self.body, self.port = state, path, body, port
        self.query, self.headers = query or {}, headers or {}
        self.params = body.get("params") or {}
        self.device = (body.get("clientInfo") or {}).get("deviceId") or ""


class Reply(Exception):
    """Raised by a handler to stop with an error reply (a JSON-ready dict)."""
    def __init__(self, payload):
        self.payload = payload


def member_group(state, username):
    """(name, group) of the group the account belongs to, or (None, None)."""
    for name, group in state["groups"].items():
        if username in group.get("members", {}):
            return name, group
    return None, None


def issue_token(state, username):
    t = now_ms()
    state["tokens"] = {k: v for k, v in state["tokens"].items() if v.get("expires", 0) > t}
    token = secrets.token_hex(16)
    state["tokens"][token] = {"username": username, "expires": t + TOKEN_LIFE_MS}
    return {"token": token, "tokenExpired": t + TOKEN_LIFE_MS}


# ---------------------------------------------------------------- /uni-id-co/<name>
def uni_err(code, msg):
    return {"errCode": code, "errMsg": msg}


def captcha_svg(text):
    head = '<svg xmlns="http://www.w3.org/2000/svg" '
    tail = (' viewBox="0 0 150 50"><rect x="0" y="0" width="150" height="50" fill="#ffffff"/>'
            '<text x="75" y="36" font-family="Arial" font-size="30" text-anchor="middle"'
            ' fill="#000000">%s</text></svg>' % text)
    # netApi replaces the literal '100%' / '50%' before URL-decoding, so those stay unencoded.
    return ("data:image/svg+xml;utf8," + quote(head, safe="")
            + "width='100%'%20height='50%'" + quote(tail, safe=""))


def uni_login(ctx):
    st, p = ctx.state, ctx.params
    acc = st["accounts"].get(p.get("username") or "")
    if acc is None:
        return uni_err("uni-id-account-not-exists", "账号不存在")
    if acc.get("password") != p.get("password"):
        return uni_err("uni-id-password-error", "密码错误")
    name, group = member_group(st, p["username"])
    xgb = {"org_name": name or "",
           "org_role": [group["members"][p["username"]] if group else "s1"],
           "org_date": group.get("last_update_date", 0) if group else 0}
    return {"errCode": 0, "newToken": issue_token(st, p["username"]), "xgb": xgb}


def uni_captcha(ctx):
    text = "".join(random.choice(string.digits + string.ascii_uppercase) for _ in range(4))
    ctx.state["captchas"]["%s|%s" % (ctx.device, ctx.params.get("scene") or "")] = text
    return {"errCode": 0, "captchaBase64": captcha_svg(text)}


def uni_register(ctx):
    st, p = ctx.state, ctx.params
    pending = st["captchas"].pop(ctx.device + "|register", None)
    given = p.get("captcha") or ""
    if not pending or given.upper() != pending.upper():
        return uni_err("uni-id-captcha-required", "验证码错误")
    username = p.get("username") or ""
    if not username or not p.get("password"):
        return uni_err("uni-id-param-required", "账号和密码不能为空")
    if username in st["accounts"]:
        return uni_err("uni-id-account-exists", "此账号已注册")
    st["accounts"][username] = {"password": p["password"], "nickname": p.get("nickname") or ""}
    return {"errCode": 0, "newToken": issue_token(st, username)}


UNI_METHODS = {"login": uni_login, "createCaptcha": uni_captcha,
               "refreshCaptcha": uni_captcha, "registerUser": uni_register}


def uni_id_co(ctx):
    method = UNI_METHODS.get(ctx.path[len("/uni-id-co/"):])
    return method(ctx) if method else uni_err("uni-id-invalid-method", "不支持的方法")


# ---------------------------------------------------------------- /user-center
ERR_TOKEN, ERR_ROLE, ERR_NOGROUP, ERR_NOTMEMBER, ERR_NOTBOUND = 1, 2, 3, 4, 5
ERR_INGROUP, ERR_NAMETAKEN, ERR_DEVOTHER, ERR_NOACCOUNT, ERR_USEROTHER = 6, 7, 8, 9, 10
ERR_BADROLE, ERR_OWNER, ERR_NOBIN, ERR_PARAM, ERR_ACTION = 11, 12, 13, 14, 99


def fail(n, msg):
    raise Reply({"err": str(n), "code": n, "msg": msg, "data": {}})


def need(p, *names):
    for n in names:
        if not p.get(n):
            fail(ERR_PARAM, "缺少参数 " + n)
    return [p[n] for n in names]


def caller_group(ctx, manage=False):
    name, group = member_group(ctx.state, ctx.user)
    if group is None:
        fail(ERR_NOGROUP, "当前账号未加入任何单位")
    if manage and group["members"][ctx.user] not in ("s1", "s2"):
        fail(ERR_ROLE, "权限不足，仅单位管理员可操作")
    return name, group


def group_data(name, group):
    return {"config_all": group.get("config_all"), "group_name": name,
            "last_update_date": group.get("last_update_date", 0),
            "dev_id": list(group.get("devices", {}))}


def dev_owner(state, devid):
    return next((n for n, g in state["groups"].items() if devid in g.get("devices", {})), None)


def act_register(ctx):
    groupname, devid = need(ctx.params, "groupname", "devid")
    if member_group(ctx.state, ctx.user)[1] is not None:
        fail(ERR_INGROUP, "当前账号已属于一个单位")
    if groupname in ctx.state["groups"]:
        fail(ERR_NAMETAKEN, "单位名称已被使用")
    if dev_owner(ctx.state, devid):
        fail(ERR_DEVOTHER, "该设备已绑定到其他单位")
    group = {"owner": ctx.user, "members": {ctx.user: "s1"}, "devices": {devid: "巡更棒"},
             "config_all": None, "last_update_date": 0, "bins": {}}
    ctx.state["groups"][groupname] = group
    return group_data(groupname, group)


def act_bind_dev(ctx):
    name, group = caller_group(ctx, manage=True)
    (devid,) = need(ctx.params, "devid")
    if dev_owner(ctx.state, devid) not in (None, name):
        fail(ERR_DEVOTHER, "该设备已绑定到其他单位")
    group.setdefault("devices", {})[devid] = ctx.params.get("devname") or "巡更棒"
    return {}


def act_unbind_dev(ctx):
    name, group = caller_group(ctx, manage=True)
    (devid,) = need(ctx.params, "devid")
    if devid not in group.get("devices", {}):
        fail(ERR_NOTBOUND, "该设备未绑定到本单位")
    del group["devices"][devid]
    return {}


def act_bind_user(ctx):
    name, group = caller_group(ctx, manage=True)
    username, role = need(ctx.params, "username", "role")
    if username not in ctx.state["accounts"]:
        fail(ERR_NOACCOUNT, "账号不存在，请先注册")
    if member_group(ctx.state, username)[0] not in (None, name):
        fail(ERR_USEROTHER, "该账号已属于其他单位")
    if role not in ("s2", "s3"):
        fail(ERR_BADROLE, "角色无效（只能是 s2 或 s3）")
    if username == group.get("owner"):
        fail(ERR_OWNER, "不能修改单位创建者")
    group["members"][username] = role
    if ctx.params.get("nickname"):
        ctx.state["accounts"][username]["nickname"] = ctx.params["nickname"]
    return {}


def act_unbind_user(ctx):
    name, group = caller_group(ctx, manage=True)
    (username,) = need(ctx.params, "username")
    if username not in group["members"]:
        fail(ERR_NOTMEMBER, "该账号不属于本单位")
    if username == group.get("owner"):
        fail(ERR_OWNER, "不能移除单位创建者")
    del group["members"][username]
    return {}


def act_update_user(ctx):
    name, group = caller_group(ctx, manage=True)
    (username,) = need(ctx.params, "username")
    if username not in group["members"]:
        fail(ERR_NOTMEMBER, "该账号不属于本单位")
    acc = ctx.state["accounts"].setdefault(username, {})
    for key in ("nickname", "password"):   # an empty value leaves the field unchanged
        if ctx.params.get(key):
            acc[key] = ctx.params[key]
    return {}


def act_get_config(ctx):
    return group_data(*caller_group(ctx))


def act_update_config(ctx):
    name, group = caller_group(ctx, manage=True)
    (config_all,) = need(ctx.params, "config_all")
    group["config_all"], group["last_update_date"] = config_all, now_ms()
    return group_data(name, group)


def act_get_dev_bin(ctx):
    name, group = caller_group(ctx)
    (devid,) = need(ctx.params, "devid")
    if devid not in group.get("devices", {}):
        fail(ERR_NOTBOUND, "该设备未绑定到本单位")
    if not group.get("bins", {}).get(devid):
        fail(ERR_NOBIN, "该设备尚未上传记录文件")
    return {"uploadbin_url": "http://127.0.0.1:%d/bin/%s/%s"
            % (ctx.port, quote(name, safe=""), quote(devid, safe=""))}


ACTIONS = {"xgb_register": act_register, "xgb_bindDevToGroup": act_bind_dev,
           "xgb_unbindDevToGroup": act_unbind_dev, "xgb_bindUserToGroup": act_bind_user,
           "xgb_unbindUserToGroup": act_unbind_user, "xgb_updateUser": act_update_user,
           "xgb_getGroupConifgAll": act_get_config, "xgb_updateGroupConifgAll": act_update_config,
           "xgb_getDevBin": act_get_dev_bin}


def user_center(ctx):
    try:
        tok = ctx.state["tokens"].get(ctx.body.get("uniIdToken") or "")
        if tok is None or tok.get("expires", 0) <= now_ms() or tok.get("username") not in ctx.state["accounts"]:
            fail(ERR_TOKEN, "登录已失效，请重新登录")
        ctx.user = tok["username"]
        action = ACTIONS.get(ctx.body.get("action") or "")
        if action is None:
            fail(ERR_ACTION, "未知操作")
        return {"err": "0", "code": 0, "msg": "ok", "data": action(ctx)}
    except Reply as r:
        return r.payload


# ---------------------------------------------------------------- GET /bin/<group>/<devid>
def get_bin(ctx):
    parts = ctx.path[len("/bin/"):].split("/")
    if len(parts) == 2:
        group = ctx.state["groups"].get(unquote(parts[0]))
        text = group and group.get("bins", {}).get(unquote(parts[1]))
        if text:
            return 200, "text/plain; charset=utf-8", text.encode("utf-8")
    return 404, "text/plain; charset=utf-8", b"not found"


# ---------------------------------------------------------------- the IoT platform: /thingmodel/...
# State "iot": {"history": {wand: [{"identifier", "time" (unix ms), "value"}]}, "properties":
# {wand: {name: value}}}. A wand is known to the platform once bound to a group or with history.
IOT_PRODUCT, IOT_KEY = "YOUR_PRODUCT_ID", "WU9VUl9BQ0NFU1NfS0VZ"   # OneNetAPI's placeholders
IOT_DIGESTS = {"md5": hashlib.md5, "sha1": hashlib.sha1, "sha256": hashlib.sha256}


def iot_reply(code, msg, data=None):
    return {"code": code, "msg": msg, "request_id": secrets.token_hex(16), "data": data or {}}


def iot_call(handler):
    """Checks the authorization token (version, res, et, method, sign = base64 HMAC with the
    base64-decoded key of et\nmethod\nres\nversion), the product and the wand, then runs handler."""
    def run(ctx):
        tok = dict(parse_qsl(ctx.headers.get("authorization") or ""))
        digest = IOT_DIGESTS.get(tok.get("method"))
        text = "\n".join(tok.get(k, "") for k in ("et", "method", "res", "version")).encode()
        if (digest is None or not tok.get("et", "").isdigit() or int(tok["et"]) < time.time()
                or tok.get("res") != "products/" + IOT_PRODUCT or not hmac.compare_digest(
                    base64.b64encode(hmac.new(base64.b64decode(IOT_KEY), text, digest).digest()).decode(),
                    tok.get("sign", ""))):
            return iot_reply(10403, "鉴权失败")
        p = ctx.query if ctx.query else ctx.body
        if p.get("product_id") != IOT_PRODUCT:
            return iot_reply(10404, "产品不存在")
        dev, iot = p.get("device_name") or "", ctx.state["iot"]
        if dev_owner(ctx.state, dev) is None and dev not in iot.get("history", {}):
            return iot_reply(10410, "设备不存在")
        return handler(ctx, p, dev, iot)
    return run


@iot_call
def iot_history(ctx, p, dev, iot):
    try:
        start, end, limit = int(p["start_time"]), int(p["end_time"]), int(p.get("limit") or 100)
    except (KeyError, ValueError):
        return iot_reply(10001, "参数错误")
    found = sorted((e for e in iot.get("history", {}).get(dev, []) if e.get("identifier") == p.get("identifier")
                    and start <= e["time"] <= end), key=lambda e: e["time"], reverse=p.get("sort") == "2")
    page = found[int(p.get("offset") or 0):][:limit]
    return iot_reply(0, "succ", {"total": len(found), "list": [
        {"time": e["time"], "value": json.dumps(e["value"], ensure_ascii=False)} for e in page]})


@iot_call
def iot_set_property(ctx, p, dev, iot):
    if not isinstance(p.get("params"), dict) or not p["params"]:
        return iot_reply(10001, "参数错误")
    iot.setdefault("properties", {}).setdefault(dev, {}).update(p["params"])
    return iot_reply(0, "succ")


# Route tables: path prefix -> handler(ctx). A handler returns a dict (sent as JSON, HTTP 200)
# or a (status, content type, bytes) tuple. Other services add their entries here.
POST_ROUTES = {"/uni-id-co/": uni_id_co, "/user-center": user_center,
               "/thingmodel/set-device-property": iot_set_property}
GET_ROUTES = {"/bin/": get_bin, "/thingmodel/query-device-property-history": iot_history}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def log_message(self, *args):
        pass

    def route(self, table, body):
        path, _, query = self.path.partition("?")
        handler = next((h for prefix, h in table.items() if path.startswith(prefix)), None)
        if handler is None:
            return 404, "application/json; charset=utf-8", b'{"error":"not found"}'
        with LOCK:
            try:
                state = load_state()
                before = json.dumps(state, sort_keys=True)
                result = handler(Ctx(state, path, body, self.server.server_address[1], dict(parse_qsl(query)), self.headers))
            except Exception as e:  # a stub bug or a malformed state file: say so, change nothing
                return 500, "application/json; charset=utf-8", json.dumps({"error": repr(e)}).encode()
            if json.dumps(state, sort_keys=True) != before:
                save_state(state)
        if isinstance(result, dict):
            return 200, "application/json; charset=utf-8", json.dumps(result, ensure_ascii=False).encode("utf-8")
        return result

    def send(self, status, ctype, data):
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        raw = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        try:
            body = json.loads(raw.decode("utf-8") or "{}")
        except ValueError:
            body = {}
        self.send(*self.route(POST_ROUTES, body if isinstance(body, dict) else {}))

    def do_GET(self):
        self.send(*self.route(GET_ROUTES, {}))


def main():
    global STATE_PATH
    ap = argparse.ArgumentParser(description="stand-in cloud service (127.0.0.1 only)")
    ap.add_argument("--state", required=True, help="JSON state file (missing = empty state)")
    ap.add_argument("--port", type=int, default=0, help="port; 0 or absent = a free port")
    args = ap.parse_args()
    STATE_PATH = args.state
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("listening on %d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
