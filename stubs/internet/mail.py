# Stands in for the mail servers the Email Sender talks to: an SMTP server (127.0.0.1:2525) that
# stores each message it receives, with its envelope recipients, as one file in $EMH_OUTBOX
# (default /tmp/emh-outbox), and a POP3 server (127.0.0.1:2110) that serves the small mailbox
# data/inbox.mbox (USER, PASS, STAT, RETR, QUIT) to any user, for "Import Emails from Inbox".
# Python 3 standard library only.
import mailbox
import os
import socketserver
import threading
import time

HERE = os.path.dirname(os.path.abspath(__file__))
OUTBOX = os.environ.get("EMH_OUTBOX", "/tmp/emh-outbox")
INBOX = os.path.join(HERE, "data", "inbox.mbox")
SMTP_PORT = 2525
POP3_PORT = 2110
_count = [0]
_lock = threading.Lock()


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


class Handler(socketserver.StreamRequestHandler):
    def say(self, line):
        self.wfile.write((line + "\r\n").encode())
        self.wfile.flush()

    def read(self):
        line = self.rfile.readline()
        if not line:
            return None
        return line.decode("latin-1").rstrip("\r\n")

    def data(self):
        # Lines up to the lone "." with dot-stuffing undone.
        lines = []
        while True:
            line = self.rfile.readline()
            if not line or line.rstrip(b"\r\n") == b".":
                return b"".join(lines)
            if line.startswith(b"."):
                line = line[1:]
            lines.append(line)


class SMTP(Handler):
    def handle(self):
        self.say("220 mail.localhost ESMTP stand-in")
        sender, rcpts = None, []
        while True:
            line = self.read()
            if line is None:
                return
            verb = line.split(" ")[0].upper()
            arg = line[len(verb):].strip()
            if verb == "EHLO":
                self.wfile.write(b"250-mail.localhost\r\n250-AUTH PLAIN LOGIN\r\n250 8BITMIME\r\n")
            elif verb == "HELO":
                self.say("250 mail.localhost")
            elif verb == "AUTH":
                # Any user and password are taken.
                parts = arg.split(" ")
                if parts[0].upper() == "LOGIN":
                    if len(parts) < 2:
                        self.say("334 VXNlcm5hbWU6")
                        self.read()
                    self.say("334 UGFzc3dvcmQ6")
                    self.read()
                elif len(parts) < 2:
                    self.say("334 ")
                    self.read()
                self.say("235 Authentication successful")
            elif verb == "MAIL":
                sender, rcpts = arg[5:].strip(" <>"), []
                self.say("250 OK")
            elif verb == "RCPT":
                rcpts.append(arg[3:].strip(" <>"))
                self.say("250 OK")
            elif verb == "DATA":
                if not rcpts:
                    self.say("503 No recipients")
                    continue
                self.say("354 End data with <CR><LF>.<CR><LF>")
                store(sender, rcpts, self.data())
                self.say("250 OK queued")
                sender, rcpts = None, []
            elif verb == "RSET":
                sender, rcpts = None, []
                self.say("250 OK")
            elif verb == "NOOP":
                self.say("250 OK")
            elif verb == "QUIT":
                self.say("221 Bye")
                return
            else:
                self.say("502 Command not implemented")


def store(sender, rcpts, body):
    # One file per message: the envelope as X-Envelope-* lines, then the message as received
    # (its MIME parts hold the attachments).
    os.makedirs(OUTBOX, exist_ok=True)
    with _lock:
        _count[0] += 1
        name = "%d-%05d.eml" % (int(time.time() * 1000), _count[0])
    head = "X-Envelope-From: %s\r\n" % sender
    head += "".join("X-Envelope-To: %s\r\n" % r for r in rcpts)
    with open(os.path.join(OUTBOX, name), "wb") as f:
        f.write(head.encode() + body)


class POP3(Handler):
    def handle(self):
        box = mailbox.mbox(INBOX, create=False)
        msgs = [m.as_bytes().replace(b"\r\n", b"\n").rstrip(b"\n").split(b"\n") for m in box]
        box.close()
        self.say("+OK POP3 stand-in ready")
        while True:
            line = self.read()
            if line is None:
                return
            words = line.split(" ")
            verb = words[0].upper()
            n = int(words[1]) if len(words) > 1 and words[1].isdigit() else 0
            if verb in ("USER", "PASS", "NOOP"):
                # Any user and password open the same mailbox.
                self.say("+OK")
            elif verb == "STAT":
                self.say("+OK %d %d" % (len(msgs), sum(len(l) + 2 for m in msgs for l in m)))
            elif verb == "RETR" and 0 < n <= len(msgs):
                self.say("+OK")
                for l in msgs[n - 1]:
                    self.wfile.write((b"." + l if l.startswith(b".") else l) + b"\r\n")
                self.say(".")
            elif verb == "QUIT":
                self.say("+OK Bye")
                return
            else:
                self.say("-ERR")


def start():
    for port, handler in ((SMTP_PORT, SMTP), (POP3_PORT, POP3)):
        server = Server(("127.0.0.1", port), handler)
        threading.Thread(target=server.serve_forever, daemon=True).start()


if __name__ == "__main__":
    start()
    while True:
        time.sleep(3600)
