#!/usr/bin/python3
"""STAND-IN for the device's FTP server (the real one runs on the device and is not rebuilt).

Serves a local folder on 127.0.0.1 the way the device does:
  * a drive letter selects a top folder of the served folder: "d:\\bootloader\\x" is <root>/d/bootloader/x;
  * both "\\" and "/" separate path parts;
  * LIST lines are in the device's style: "name size|<DIR> dd/MM/yy HH:mm:ss";
  * RNTO with a bare name renames inside the folder of the RNFR path;
  * LIST of a missing file gives an empty listing (NLST and the other commands still fail);
  * the multi-line FEAT reply is sent in two network segments, 0.2 s apart.

  device_ftp_server.py ROOT --user NAME:PASSWORD [--user ...] [--port 21]
                       [--greeting "FTP server ready."] [--cert PEM]

--greeting is the text after "220 " (the device says "BOOTLOADER FTP server!" in its boot loader,
"FTP server ready." in its application, "FTPS server ready." when secured). --cert (a PEM holding key
and certificate) turns on explicit FTPS (AUTH TLS). The server prints "ready <port>" when it listens.
"""
import argparse
import os
import posixpath
import re
import sys
import time

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.filesystems import AbstractedFS
from pyftpdlib.handlers import BufferedIteratorProducer, FTPHandler
from pyftpdlib.servers import FTPServer

DRIVE = re.compile(r"^/*([A-Za-z]):")


def feat_in_two_pieces(ftp_feat):
    """Sends the multi-line FEAT reply in two segments, as a reply may arrive over a network."""
    def ftp_FEAT(self, line):
        parts = []
        self.push = parts.append
        try:
            ftp_feat(self, line)
        finally:
            del self.push
        self.push(parts[0])
        self.ioloop.call_later(0.2, self.push, "".join(parts[1:]))
    return ftp_FEAT


FTPHandler.ftp_FEAT = feat_in_two_pieces(FTPHandler.ftp_FEAT)


class DeviceFS(AbstractedFS):
    """Takes device paths (drive letters, backslashes) and lists in the device's style."""

    def ftpnorm(self, ftppath):
        path = ftppath.replace("\\", "/")
        match = DRIVE.match(path)
        if match:
            path = "/" + match.group(1).lower() + "/" + path[match.end():]
        return AbstractedFS.ftpnorm(self, path)

    def format_list(self, basedir, listing, ignore_err=True):
        for name in listing:
            path = os.path.join(basedir, name)
            try:
                st = self.stat(path)
            except OSError:
                if ignore_err:
                    continue
                raise
            size = "<DIR>" if os.path.isdir(path) else str(st.st_size)
            stamp = time.strftime("%d/%m/%y %H:%M:%S", time.localtime(st.st_mtime))
            yield ("%s %s %s\r\n" % (name, size, stamp)).encode("utf8", self.cmd_channel.unicode_errors)


class DeviceCommands(object):
    """RNTO with a bare name (no drive, no separator) keeps the file in the folder of RNFR.
    LIST of a missing file gives an empty listing, as on the device (only RETR tells it is missing)."""

    def pre_process_command(self, line, cmd, arg):
        if cmd == "RNTO" and self._rnfr and arg and not re.search(r"[:/\\]", arg):
            arg = posixpath.join(self.fs.fs2ftp(os.path.dirname(self._rnfr)), arg)
        return super(DeviceCommands, self).pre_process_command(line, cmd, arg)

    def ftp_LIST(self, path):
        if not self.fs.lexists(path):
            self.push_dtp_data(BufferedIteratorProducer(iter([])), isproducer=True, cmd="LIST")
            return path
        return super(DeviceCommands, self).ftp_LIST(path)


def main():
    parser = argparse.ArgumentParser(description="Stand-in device FTP server (127.0.0.1 only).")
    parser.add_argument("root", help="folder served; its sub-folders c, d, ... are the drives")
    parser.add_argument("--user", action="append", default=[], help="NAME:PASSWORD (repeatable)")
    parser.add_argument("--port", type=int, default=21)
    parser.add_argument("--greeting", default="Stand-in FTP server.")
    parser.add_argument("--cert", help="PEM with key and certificate: explicit FTPS")
    args = parser.parse_args()

    authorizer = DummyAuthorizer()
    root = os.path.abspath(args.root)
    for user in args.user:
        name, _, password = user.partition(":")
        authorizer.add_user(name, password, root, perm="elradfmwMT")

    handler = type("DeviceHandler", (DeviceCommands, FTPHandler), {})
    if args.cert:
        from pyftpdlib.handlers import TLS_FTPHandler
        handler = type("DeviceTLSHandler", (DeviceCommands, TLS_FTPHandler), {})
        handler.certfile = args.cert
    handler.authorizer = authorizer
    handler.abstracted_fs = DeviceFS
    handler.banner = args.greeting
    handler.permit_foreign_addresses = False

    server = FTPServer(("127.0.0.1", args.port), handler)
    print("ready %d" % server.address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    sys.exit(main())
