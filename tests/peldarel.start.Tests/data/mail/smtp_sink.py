# aiosmtpd handler for the tests: writes each message it receives to <folder>/<n>.txt as
# "To: ...", "Subject: ..." (decoded) and the decoded body.
# Run: python3 -m aiosmtpd -n -l 127.0.0.1:<port> -c smtp_sink.Sink <folder>   (with this folder on PYTHONPATH)
import email
import email.policy
import os


class Sink:
    def __init__(self, folder):
        self.folder = folder
        self.count = 0

    @classmethod
    def from_cli(cls, parser, *args):
        return cls(args[0])

    async def handle_DATA(self, server, session, envelope):
        msg = email.message_from_bytes(envelope.content, policy=email.policy.default)
        part = msg.get_body(preferencelist=("html", "plain"))
        body = part.get_content() if part is not None else ""
        self.count += 1
        path = os.path.join(self.folder, "%d.txt" % self.count)
        with open(path + ".tmp", "w", encoding="utf-8") as f:
            f.write("To: %s\nSubject: %s\n\n%s" % (", ".join(envelope.rcpt_tos), msg["Subject"], body))
        os.replace(path + ".tmp", path)
        return "250 OK"
