#!/usr/bin/python3
"""Stand-in for the user's mail client; not part of the product.

xdg-email runs it through $MAILER with a mailto: URL:
    MAILER=/path/to/stubs/mail-client/mail_client.py xdg-email --subject Hi someone@example.com
It opens nothing. It appends what it was handed to the file named by $MAIL_CLIENT_RECORD (standard
output when unset): the URL, then one "field: value" line per recipient, copy recipient, subject,
body line and attachment, then "end".
"""
import os
import sys
from urllib.parse import parse_qsl, unquote, urlsplit

lines = []
for url in sys.argv[1:]:
    parts = urlsplit(url)
    lines.append("url: " + url)
    lines += ["to: " + address for address in unquote(parts.path).split(",") if address]
    for name, value in parse_qsl(parts.query, keep_blank_values=True):
        for line in value.replace("\r\n", "\n").split("\n") if name == "body" else [value]:
            lines.append(name + ": " + line)
    lines.append("end")

record = os.environ.get("MAIL_CLIENT_RECORD")
with (open(record, "a", encoding="utf-8") if record else sys.stdout) as out:
    out.write("\n".join(lines) + "\n")
