#!/usr/bin/env python3
# Stand-in for the Alipay gateway (https://mapi.alipay.com/gateway.do, service create_direct_pay_by_user).
# The real payment service cannot be had here. This plain HTTP server takes the checkout form that
# WebCheckout builds (GET or POST), checks its MD5 signature with the merchant's key, and sends the buyer
# back (302) to return_url with the fields and the MD5 signature that Pay/AliPay.Verify checks.
# Every trade comes back NOT paid (trade_status WAIT_BUYER_PAY); only a control call from a test,
#   POST /_control/next-status   (form trade_status=TRADE_SUCCESS, or that word as the body)
# makes the next trade come back with that status (once).
# Start: python3 stubs/Alipay/alipay_stub.py --port 8090 --merchant PARTNER:KEY [--merchant ...]
#   PARTNER:KEY = the payment row's PaymentUserName:PaymentPassword (the gateway's own record of the merchant).
import argparse
import hashlib
import threading
import time
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, urlencode, urlsplit

STATUSES = ("WAIT_BUYER_PAY", "TRADE_SUCCESS", "TRADE_FINISHED", "TRADE_CLOSED")
MERCHANTS = {}
state = {"next": None}
lock = threading.Lock()


def sign(params, key):
    """AliPay.Sign: non-empty fields except sign/sign_type, sorted, k=v joined by &, key appended, MD5 hex."""
    pairs = sorted((k, v) for k, v in params.items() if k.lower() not in ("sign", "sign_type") and v != "")
    text = "&".join("%s=%s" % (k, v) for k, v in pairs) + key
    return hashlib.md5(text.encode("utf-8")).hexdigest()


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.handle_request(urlsplit(self.path).query)

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(length).decode("utf-8") if length else ""
        if urlsplit(self.path).path == "/_control/next-status":
            form = dict(parse_qsl(body))
            status = form.get("trade_status", body.strip())
            if status not in STATUSES:
                return self.answer(400, "unknown trade_status: %s\n" % status)
            with lock:
                state["next"] = status
            return self.answer(200, "next trade: %s\n" % status)
        self.handle_request(body or urlsplit(self.path).query)

    def handle_request(self, query):
        if urlsplit(self.path).path != "/gateway.do":
            return self.answer(404, "not found\n")
        form = dict(parse_qsl(query, keep_blank_values=True))
        key = MERCHANTS.get(form.get("partner", ""))
        if key is None:
            return self.answer(200, "ILLEGAL_PARTNER\n")
        if form.get("sign_type") != "MD5" or form.get("sign") != sign(form, key):
            return self.answer(200, "ILLEGAL_SIGN\n")
        if not form.get("out_trade_no") or not form.get("return_url"):
            return self.answer(200, "ILLEGAL_ARGUMENT\n")
        with lock:
            status, state["next"] = state["next"] or "WAIT_BUYER_PAY", None
        back = {
            "is_success": "T",
            "exterface": form.get("service", ""),
            "out_trade_no": form["out_trade_no"],
            "subject": form.get("subject", ""),
            "body": form.get("body", ""),
            "total_fee": form.get("total_fee", ""),
            "payment_type": form.get("payment_type", ""),
            "seller_email": form.get("seller_email", ""),
            "seller_id": form["partner"],
            "buyer_email": "buyer@example.com",
            "buyer_id": "2088000000000001",
            "trade_no": time.strftime("%Y%m%d%H%M%S") + uuid.uuid4().hex[:8],
            "trade_status": status,
            "notify_id": uuid.uuid4().hex,
            "notify_time": time.strftime("%Y-%m-%d %H:%M:%S"),
            "notify_type": "trade_status_sync",
        }
        back = {k: v for k, v in back.items() if v != ""}
        back["sign"] = sign(back, key)
        back["sign_type"] = "MD5"
        url = form["return_url"]
        self.send_response(302)
        self.send_header("Location", url + ("&" if "?" in url else "?") + urlencode(back))
        self.send_header("Content-Length", "0")
        self.end_headers()

    def answer(self, code, text):
        data = text.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the Alipay gateway")
    parser.add_argument("--port", type=int, default=8090)
    parser.add_argument("--host", default="127.0.0.1")
    parser.add_argument("--merchant", action="append", default=[], metavar="PARTNER:KEY")
    args = parser.parse_args()
    for item in args.merchant:
        partner, _, key = item.partition(":")
        MERCHANTS[partner] = key
    server = ThreadingHTTPServer((args.host, args.port), Handler)
    print("alipay stand-in on http://%s:%d/gateway.do" % (args.host, args.port), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
