#!/usr/bin/env python3
"""Stand-in for the Bluetooth serial module through which the box gets its Wi-Fi settings
(BlueToothManager, page "Box Wi-Fi set-up over Bluetooth"). It opens a pseudo-terminal and
answers the AT commands the program sends on it.

Usage: btmodule.py LINK SETTINGS
  LINK      path of a symbolic link to the pseudo-terminal (point the setting Bluetooth.Port at it)
  SETTINGS  the program's settings.txt: the box the module finds is Box.Name at Box.Mac
            (default CCDP-Box at 001122334455)
Mono's SerialPort opens a pseudo-terminal only with ptymodem.so (beside this file) preloaded:
  gcc -shared -fPIC -o /tmp/ptymodem.so stubs/bluetooth/ptymodem.c -ldl
  LD_PRELOAD=/tmp/ptymodem.so mono PC_CCDP.exe

AT+LIST                         -> "+LIST:<mac>,<name>" for the box, then "+LIST:END"
AT+JOIN=<mac>                   -> "+JOIN:CONNECTED" for the box's mac, else "+JOIN:FAIL"
AT+SEND=WIFI,<ssid>,<pw>,<type> -> "+SEND:WIFI_CONFIG_OK" when the box is joined and the settings
   (name and password in UTF-8 hex, type 0 open, 1 WEP, 2 WPA) are usable, else "+SEND:WIFI_CONFIG_ER"
Every answer line ends with CR LF.
"""
import os
import pty
import sys
import tty


def setting(path, key, fallback):
    try:
        with open(path, encoding="utf-8") as f:
            for line in f:
                k, eq, v = line.strip().partition("=")
                if eq and not k.startswith("#") and k.strip() == key:
                    return v.strip()
    except OSError:
        pass
    return fallback


def usable(fields):
    try:
        ssid = bytes.fromhex(fields[1]).decode("utf-8")
        password = bytes.fromhex(fields[2]).decode("utf-8")
        kind = int(fields[3])
    except (IndexError, ValueError):
        return False
    if fields[0] != "WIFI" or not ssid:
        return False
    return kind == 0 or (kind == 1 and len(password) in (5, 13)) or (kind == 2 and 8 <= len(password) <= 63)


def main():
    link, settings = sys.argv[1], sys.argv[2]
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    joined = None
    pending = b""
    while True:
        pending += os.read(master, 1024)
        while b"\r\n" in pending:
            line, pending = pending.split(b"\r\n", 1)
            command = line.decode("ascii", "replace").strip()
            name = setting(settings, "Box.Name", "CCDP-Box")
            mac = setting(settings, "Box.Mac", "001122334455")
            if command == "AT+LIST":
                answer = ["+LIST:%s,%s" % (mac, name), "+LIST:END"]
            elif command.startswith("AT+JOIN="):
                joined = command[8:] if command[8:] == mac else None
                answer = ["+JOIN:CONNECTED" if joined else "+JOIN:FAIL"]
            elif command.startswith("AT+SEND="):
                ok = joined is not None and usable(command[8:].split(","))
                answer = ["+SEND:WIFI_CONFIG_OK" if ok else "+SEND:WIFI_CONFIG_ER"]
            else:
                answer = ["ERROR"]
            os.write(master, "".join(a + "\r\n" for a in answer).encode("ascii"))


if __name__ == "__main__":
    main()
