#!/usr/bin/python3
# Stand-in for the phone app that hands vehicle files to the PC (the app itself can't be had here).
# It answers the PC's UDP JSON requests on its port:
#   {"cmd":"search","requestId":N}      -> {"cmd":"search","requestId":N,"data":{"hostName":NAME}}
#   {"cmd":"ftpConnect","requestId":N}  -> {"cmd":"ftpConnect","requestId":N,"data":{"port":FTP,"path":"/files.json"}}
# and serves its folder read-only by anonymous FTP (python3-pyftpdlib). files.json, written into the
# folder at each ftpConnect, lists the folder's vehicle files as the PC reads them: "ATmatch" the
# folders named 0002 or 0003 (their paths), "ic" and "isn" the top folders of those names.
# Usage: /usr/bin/python3 phone.py <folder> [--name NAME] [--udp PORT] [--ftp PORT]
import argparse, json, os, socket, threading
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


def index(folder):
    files = {"ATMatch": [], "ic": [], "isn": []}
    for root, dirs, _ in os.walk(folder):
        for d in sorted(dirs):
            rel = os.path.relpath(os.path.join(root, d), folder).replace(os.sep, "/")
            if d in ("0002", "0003"):
                files["ATMatch"].append("/" + rel + "/")
            elif root == folder and d.lower() in ("ic", "isn"):
                files[d.lower()].append("/" + rel)
    with open(os.path.join(folder, "files.json"), "w", encoding="utf-8") as out:
        json.dump(files, out)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("folder")
    parser.add_argument("--name", default=socket.gethostname())
    parser.add_argument("--udp", type=int, default=8866)
    parser.add_argument("--ftp", type=int, default=2121)
    args = parser.parse_args()
    folder = os.path.abspath(args.folder)

    authorizer = DummyAuthorizer()
    authorizer.add_anonymous(folder)
    handler = type("Handler", (FTPHandler,), {"authorizer": authorizer})
    ftp = FTPServer(("0.0.0.0", args.ftp), handler)
    threading.Thread(target=ftp.serve_forever, daemon=True).start()

    udp = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    udp.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    udp.bind(("", args.udp))
    print("phone stand-in %s: udp %d, ftp %d, folder %s" % (args.name, args.udp, args.ftp, folder), flush=True)
    while True:
        data, sender = udp.recvfrom(4096)
        try:
            request = json.loads(data.decode("utf-8"))
        except ValueError:
            continue
        cmd = request.get("cmd")
        if cmd == "search":
            answer = {"hostName": args.name}
        elif cmd == "ftpConnect":
            index(folder)
            answer = {"port": args.ftp, "path": "/files.json"}
        else:
            continue
        reply = {"cmd": cmd, "requestId": request.get("requestId"), "data": answer}
        udp.sendto(json.dumps(reply).encode("utf-8"), sender)


if __name__ == "__main__":
    main()
