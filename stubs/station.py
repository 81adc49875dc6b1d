#!/usr/bin/env python3
"""Stand-in for the model-railway command station (a simulator, not the real device).

Speaks the station's line protocol on DEVICE (the station end of a socat pty pair):
every received line is echoed, then answered from the in-memory state.
Usage: python3 station.py DEVICE [--state FILE]
Layout actions are typed on stdin (type "help" for the list).
"""
import argparse, json, os, re, select, sys, termios, tty

PFX = "[CS0] "
TURN = ("/*", "//", "|*", "||")
IN_KEYS = ("A", "ON", "OFF", "INV", "SW")
USAGE = ("actions: flip N | set N 0|1 | block N ADDR | leave N ADDR | short [BUS] | "
         "turnout N /| | loco ADDR [S n] [D 0|1] [F mask] | power on|off | state")


def initial(keep=None):
    s = {"power": False, "estop": False, "version": "1.00", "serial": "10001", "suffix": "A",
         "turnouts": {}, "aspects": {}, "contacts": {}, "locos": {}, "cvs": {}, "so": {},
         "s88": {"CB": 0, "CC": 16, "RO": 0, "RD": 50},
         "inputs": [{"A": i + 1, "ON": 10, "OFF": 50, "INV": 0, "SW": 1} for i in range(128)],
         "es": [["FB16", 1, 16], ["FB16", 17, 16]],
         "uploads": [], "upload": None}
    if keep:
        s.update({k: keep[k] for k in ("version", "serial", "suffix", "uploads")})
    return s


class Station:
    def __init__(self, fd, statefile):
        self.fd, self.statefile, self.s, self.data = fd, statefile, initial(), bytearray()

    # ---- output ----
    def send(self, *lines):
        if lines:
            os.write(self.fd, "".join(PFX + l + "\r\n" for l in lines).encode("latin-1"))

    def changed(self, msg):
        print(msg, file=sys.stderr, flush=True)
        if self.statefile:
            tmp = self.statefile + ".tmp"
            with open(tmp, "w") as f:
                json.dump(self.s, f, indent=1, sort_keys=True)
            os.replace(tmp, self.statefile)

    # ---- answer lines ----
    def pline(self): return "P:" + ("ON" if self.s["power"] else "OFF")
    def eline(self): return "E:" + ("ON" if self.s["estop"] else "OFF")
    def vline(self): s = self.s; return f"V:{s['version']} {s['serial']} {s['suffix']}"
    def tline(self, n): return f"T:{n} {self.s['turnouts'].get(n, '||')}"
    def fline(self, n): return f"F:{n}:{self.s['contacts'].get(n, 0)}"

    def iline(self):
        s = self.s
        if not s["power"]:
            return "I:0 0 0"
        moving = sum(1 for l in s["locos"].values() if l["S"] > 0)
        return f"I:{50 + 10 * moving} 20 0"

    def s88line(self):
        c = self.s["s88"]
        return f"C:S88 CB {c['CB']} CC {c['CC']} RO {c['RO']} RD {c['RD']}"

    def inline(self, i):
        return f"C:IN {i} " + " ".join(f"{k} {self.s['inputs'][i][k]}" for k in IN_KEYS)

    def loco(self, a):
        return self.s["locos"].get(a) or {"S": 0, "D": 0, "F": 0, "steps": 3}

    def aline(self, a):
        l = self.loco(a)
        return f"A:{a} S {l['S']} D {l['D']} F {l['F']}"

    def esline(self, i):
        return "C:ES {} {} {} {}".format(i, *self.s["es"][i])

    # ---- state changes shared by commands and layout actions ----
    def set_power(self, on):
        s, out = self.s, []
        was_estop = s["estop"]
        s["power"] = on
        if on:
            s["estop"] = False
        self.changed("power " + ("on" if on else "off") + (", emergency stop off" if on and was_estop else ""))
        out.append(self.pline())
        if on and was_estop:
            out.append("E:OFF")
        return out + [self.iline()]

    def set_contact(self, n, v):
        self.s["contacts"][n] = v
        self.changed(f"contact {n}: {v}")

    # ---- protocol ----
    def handle(self, raw):
        os.write(self.fd, raw.encode("latin-1") + b"\r\n")
        try:
            out = self.command(re.sub(r":\s+", ":", raw.strip()))
        except (ValueError, IndexError, KeyError):
            out = None
        self.send(*(["ERROR " + raw] if out is None else out))

    def command(self, l):
        s = self.s
        m = None

        def M(p):
            nonlocal m
            m = re.fullmatch(p, l)
            return m

        def rng():  # (a) or (a, b) -> range
            a = int(m[1])
            return range(a, int(m[2]) if m[2] else a + 1)

        if l == "Q:P": return [self.pline()]
        if l in ("P:ON", "P:OFF"): return self.set_power(l == "P:ON")
        if l in ("E:ON", "E:OFF"):
            s["estop"] = l == "E:ON"
            self.changed("emergency stop " + l[2:].lower())
            return [self.eline()]
        if l == "Q:E": return [self.eline()]
        if l == "Q:I": return [self.iline()]
        if l == "Q:V": return [self.vline()]
        if M(r"Y:S\s+(\d+)\s+(\S+)"):
            s["serial"], s["suffix"] = m[1], m[2]
            self.changed(f"serial {m[1]} {m[2]}")
            return [self.vline()]
        if M(r"T:(\d+)\s+(\S+)"):
            n, v = int(m[1]), m[2]
            if v in TURN:
                s["turnouts"][n] = v
                self.changed(f"turnout {n}: {v}")
                return [self.tline(n)]
            s["aspects"][n] = int(v)
            self.changed(f"signal {n}: aspect {int(v)}")
            return [f"T:{n} A {int(v)}"]
        if M(r"Q:T:(\d+)(?::(\d+))?"): return [self.tline(n) for n in rng()]
        if M(r"Q:[Ff]:(\d+)(?::(\d+))?"): return [self.fline(n) for n in rng()]
        if M(r"[Ff]:(\d+):([01])"):
            self.set_contact(int(m[1]), int(m[2]))
            return [self.fline(int(m[1]))]
        if M(r"A:(\d+)((?:\s+[SDF]\s*\d+)+)"):
            a, l2 = int(m[1]), dict(self.loco(int(m[1])))
            for k, v in re.findall(r"([SDF])\s*(\d+)", m[2]):
                l2[k] = int(v)
            if not (0 <= l2["S"] <= 127 and l2["D"] in (0, 1)):
                return None
            s["locos"][a] = l2
            self.changed(f"loco {a}: speed {l2['S']} dir {l2['D']} fn {l2['F']}")
            return [self.aline(a)]
        if M(r"Q:A:(\d+)"): return [self.aline(int(m[1]))]
        if M(r"X:SO:(\d+)\s*=\s*(\d+)"):
            s["so"][int(m[1])] = int(m[2])
            self.changed(f"option {m[1]} = {m[2]}")
            return [f"X:SO:{int(m[1])}={int(m[2])}"]
        if M(r"Q:X:SO:(\d+)"): return [f"X:SO:{int(m[1])}={s['so'].get(int(m[1]), 0)}"]
        if M(r"(Q:)?X:(SVC|(?:POM|LN)[^=]*?)\s+CV\s*(\d+)(?:\s*=\s*(\d+))?"):
            if bool(m[1]) == (m[4] is not None):
                return None
            mode, n = " ".join(m[2].split()), int(m[3])
            if m[4] is not None:
                s["cvs"].setdefault(mode, {})[n] = int(m[4])
                self.changed(f"CV {mode} {n} = {m[4]}")
            v = s["cvs"].get(mode, {}).get(n, {1: 3, 8: 145}.get(n, 0))
            return [f"X:{'SVC:0' if mode == 'SVC' else mode} CV {n}={v}"]
        if l == "Q:C:S88": return [self.s88line()]
        if M(r"C:S88((?:\s+(?:CB|CC|RO|RD)\s+\d+)+)"):
            pairs = {k: int(v) for k, v in re.findall(r"(CB|CC|RO|RD)\s+(\d+)", m[1])}
            if pairs.get("RO", 0) not in (0, 1):
                return None
            s["s88"].update(pairs)
            self.changed(self.s88line())
            return []
        if l == "Q:C:IN": return [self.inline(i) for i in range(128)]
        if M(r"C:IN\s+(\d+)((?:\s+(?:A|ON|OFF|INV|SW)\s+\d+)*)"):
            i = int(m[1])
            pairs = {k: int(v) for k, v in re.findall(r"(A|ON|OFF|INV|SW)\s+(\d+)", m[2])}
            if i >= 128 or pairs.get("INV", 0) not in (0, 1):
                return None
            s["inputs"][i].update(pairs)
            self.changed(self.inline(i))
            return [self.inline(i)]
        if l == "Q:C:ES": return [self.esline(i) for i in range(len(s["es"]))] + ["C:ES END"]
        if M(r"C:ES\s+(\d+)\s+(\S+)\s+(\d+)\s+(\d+)"):
            i, mod = int(m[1]), [m[2], int(m[3]), int(m[4])]
            if i > len(s["es"]):
                return None
            s["es"][i:i + 1] = [mod]
            self.changed(self.esline(i))
            return [self.esline(i)]
        if l == "Q:C:DCC":
            return [f"C:DCC AS {a}:{s['locos'][a]['steps']}" for a in sorted(s["locos"])] + ["C:DCC END"]
        if M(r"C:DCC\s+AS\s+(\d+):(\d+)"):
            a = int(m[1])
            s["locos"][a] = dict(self.loco(a), steps=int(m[2]))
            self.changed(f"loco {a}: steps {m[2]}")
            return [f"C:DCC AS {a}:{int(m[2])}"]
        if l == "Q:C:CMD":
            return [f"C:CMD SLOT " + self.aline(a)[2:] for a in sorted(s["locos"])] + ["C:CMD END"]
        if M(r"U:P:O:([^:]*):(.*\S)\s+(\d+)"):
            s["upload"] = {"target": m[1], "name": m[2], "size": int(m[3]), "received": 0}
            self.data = bytearray()
            self.changed(f"upload open: target '{m[1]}' name {m[2]} size {m[3]}")
            return []
        if M(r"U:P:D\s*\[?([0-9A-Fa-f\s]*)\]?") and s["upload"]:
            self.data += bytes.fromhex(m[1])
            s["upload"]["received"] = len(self.data)
            self.changed(f"upload {s['upload']['name']}: {len(self.data)}/{s['upload']['size']} bytes")
            return []
        if l == "U:P:C" and s["upload"]:
            up, n = s["upload"], len(self.data)
            s["upload"] = None
            if n != up["size"]:
                self.changed(f"upload {up['name']}: ERROR, {n} of {up['size']} bytes")
                return [f"U:P:C ERROR {n}"]
            s["uploads"].append({k: up[k] for k in ("target", "name", "size")})
            self.changed(f"upload {up['name']}: OK, {n} bytes")
            out = [f"U:P:C OK {n}"]
            if up["target"] == "FW":
                if self.data.startswith(b"VERSION ") and self.data[8:].split():
                    s["version"] = self.data[8:].split()[0].decode("latin-1")
                self.changed(f"firmware updated, rebooted: version {s['version']}")
                out.append(self.vline())
            return out
        if l == "Y:R":
            self.s, self.data = initial(keep=s), bytearray()
            self.changed("factory reset")
            return ["Y:R OK", self.pline(), self.eline(), self.s88line()]
        return None

    # ---- layout actions typed by a person ----
    def action(self, text):
        w = text.split()
        try:
            if w[0] == "flip" and len(w) == 2:
                n = int(w[1])
                self.set_contact(n, 1 - self.s["contacts"].get(n, 0))
                return self.send(self.fline(n))
            if w[0] == "set" and len(w) == 3 and w[2] in ("0", "1"):
                self.set_contact(int(w[1]), int(w[2]))
                return self.send(self.fline(int(w[1])))
            if w[0] in ("block", "leave") and len(w) == 3:
                n, addr, v = int(w[1]), int(w[2]), int(w[0] == "block")
                self.set_contact(n, v)
                return self.send(f"F:{n}:{v} s88 {addr} +")
            if w[0] == "short" and len(w) <= 2:
                bus = int(w[1]) if len(w) == 2 else 0
                print(f"short circuit on bus {bus}", file=sys.stderr, flush=True)
                return self.send(f"S:{bus}", *self.set_power(False))
            if w[0] == "turnout" and len(w) == 3 and w[2] in ("/", "|"):
                n = int(w[1])
                self.s["turnouts"][n] = w[2] * 2
                self.changed(f"turnout {n}: {w[2] * 2} (at the station)")
                return self.send(self.tline(n))
            if w[0] == "loco" and len(w) >= 4:  # driven at the station (a handheld)
                out = self.command("A:" + " ".join(w[1:]))
                if out is not None:
                    return self.send(*out)
            if w[0] == "power" and len(w) == 2 and w[1] in ("on", "off"):
                return self.send(*self.set_power(w[1] == "on"))
            if w == ["state"]:
                return print(json.dumps(self.s, indent=1, sort_keys=True), flush=True)
        except ValueError:
            pass
        print(USAGE, file=sys.stderr, flush=True)


def main():
    ap = argparse.ArgumentParser(description="Stand-in command station (simulator).")
    ap.add_argument("device")
    ap.add_argument("--state", help="rewrite this JSON file after every change")
    a = ap.parse_args()
    fd = os.open(a.device, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd, termios.TCSANOW)  # raw, no echo; keeps lines already sent
    st = Station(fd, a.state)
    st.changed(f"stand-in station ready on {a.device}; " + USAGE)
    watch, dbuf, ibuf = [fd, 0], b"", b""
    while True:
        r = select.select(watch, [], [])[0]
        if fd in r:
            try:
                d = os.read(fd, 4096)
            except OSError:
                d = b""
            if not d:
                print("device closed, stopping", file=sys.stderr)
                return
            *lines, dbuf = re.split(rb"[\r\n]", dbuf + d)
            for ln in lines:
                if ln.strip():
                    st.handle(ln.decode("latin-1"))
        if 0 in r:
            d = os.read(0, 4096)
            if not d:
                watch.remove(0)
            *lines, ibuf = (ibuf + d + (b"" if d else b"\n")).split(b"\n")
            for ln in lines:
                if ln.strip():
                    st.action(ln.decode("latin-1", "replace"))


if __name__ == "__main__":
    try:
        main()
    except KeyboardInterrupt:
        pass
