#!/usr/bin/python3
# Замена почтового сервера провайдера: SMTP на 127.0.0.1:587 (или порт из аргумента) со STARTTLS
# на одноразовом сертификате от openssl; принимает любой логин и печатает письма. Нужен python3-aiosmtpd.
import os, ssl, subprocess, sys, tempfile, time
from email import message_from_bytes, policy
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class Printer:
    async def handle_DATA(self, server, session, envelope):
        mail = message_from_bytes(envelope.content, policy=policy.default)
        print(f"From: {envelope.mail_from}\nTo: {', '.join(envelope.rcpt_tos)}\nSubject: {mail['Subject']}\n\n"
              f"{mail.get_content().strip()}\n", flush=True)
        return "250 OK"


cert, key = (os.path.join(tempfile.mkdtemp(), name) for name in ("cert.pem", "key.pem"))
subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-subj", "/CN=localhost",
                "-keyout", key, "-out", cert], check=True, capture_output=True)
context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.load_cert_chain(cert, key)
port = int(sys.argv[1]) if len(sys.argv) > 1 else 587
Controller(Printer(), hostname="127.0.0.1", port=port, tls_context=context, require_starttls=True,
           authenticator=lambda *args: AuthResult(success=True)).start()
print(f"listening on 127.0.0.1:{port}", flush=True)
while True:
    time.sleep(3600)
