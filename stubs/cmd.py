#!/usr/bin/env python3
# Stand-in for cmd.exe, the Windows command interpreter: runs the .bat files the launcher writes
# (registered for the "bat" extension through binfmt_misc by stubs/run.sh). It knows the few
# commands those bats use; "netsh advfirewall" stands in for Windows Firewall and keeps its rules
# in firewall.log in the run folder (ARSL_RUN_DIR).
import os, re, shutil, subprocess, sys, time

bat = os.path.abspath(sys.argv[1])
env = {}
errorlevel = 0
firewall_log = os.path.join(os.environ.get("ARSL_RUN_DIR", os.path.dirname(bat)), "firewall.log")
SKIP = ("rem ", "cls", "title", "color", "mode", "goto", "fltmc", "powershell")


def lines():
    text = open(bat, encoding="utf-8", errors="replace").read().replace("\r\n", "\n")
    text = re.sub(r"\^\n", "", text)  # ^ at a line end continues the command on the next line
    return [line.strip() for line in text.split("\n")]


def expand(line):
    line = line.replace("%%", "\0").replace("%~dp0", os.path.dirname(bat) + "/")
    line = re.sub(r"%([^%\s]+)%", lambda m: {"cd": os.getcwd(), "errorlevel": str(errorlevel)}.get(
        m.group(1).lower(), env.get(m.group(1).lower(), "")), line)
    return line.replace("\0", "%").replace("\\", "/")


def words(text):
    return [w.replace('"', "") for w in re.findall(r'(?:"[^"]*"|[^\s"])+', text)]


def run(argv, wait=True):
    exe = argv[0] if os.path.isabs(argv[0]) else os.path.join(os.getcwd(), argv[0])
    if not os.path.isfile(exe):
        print("'%s' is not recognized as an internal or external command." % argv[0], flush=True)
        return 9009
    with open(exe, "rb") as f:
        managed = f.read(2) == b"MZ"
    argv = (["mono", exe] if managed else [exe]) + argv[1:]
    if not wait:
        subprocess.Popen(argv)
        return 0
    return subprocess.call(argv)


def netsh(args):
    name = next((a.split("=", 1)[1] for a in args if a.lower().startswith("name=")), "")
    rules = open(firewall_log).read().splitlines() if os.path.exists(firewall_log) else []
    if "add" in args:
        with open(firewall_log, "a") as f:
            f.write(" ".join(args[5:]) + "\n")
        return 0
    found = [r for r in rules if r.split()[0] == "name=" + name]
    print("\n".join(found) if found else "No rules match the specified criteria.")
    return 0 if found else 1


def command(line):
    global errorlevel
    low = line.lower()
    if low.startswith("if "):
        return condition(line)
    redirect = re.match(r"^(echo.*?)\s*(>>?)\s*(\S+)$", line, re.I)
    if redirect:
        text, mode, target = redirect.groups()
        target = target.strip('"')
        if target.lower() != "nul":
            with open(target, "a" if mode == ">>" else "w") as f:
                f.write(text[5:] + "\n")
        return
    line = re.sub(r"\s*>\s*nul$", "", line, flags=re.I)
    low = line.lower()
    args = words(line)
    if low in ("echo off", "echo on"):
        pass
    elif low == "echo":
        print("ECHO is off.", flush=True)
    elif low == "echo." or low.startswith("echo "):
        print(line[5:], flush=True)
    elif low.startswith("cd "):
        os.chdir(args[-1])
    elif low.startswith("set "):
        body = line[4:].strip()
        name, _, value = (body[1:].rsplit('"', 1)[0] if body.startswith('"') else body).partition("=")
        env[name.lower()] = value
    elif low.startswith("del "):
        if os.path.exists(args[-1]):
            os.remove(args[-1])
    elif low.startswith("robocopy "):
        shutil.copy(os.path.join(args[1], args[3]), os.path.join(args[2], args[3]))
    elif low.startswith("start "):
        run(args[2:], wait=False)
    elif low.startswith("exit"):
        sys.exit(int(args[2]) if len(args) > 2 else errorlevel)
    elif low.startswith(("ping ", "timeout ")):
        time.sleep(0.5)
    elif low.startswith("netsh advfirewall"):
        errorlevel = netsh(args)
    elif not low.startswith(SKIP):
        sys.stdout.flush()
        errorlevel = run(args)


def condition(line):
    """if [not] ERRORLEVEL n ( / if a op b (command) / if a==b (command); returns a block state."""
    m = re.match(r"if\s+(not\s+)?(?:errorlevel\s+(\d+)|(\S+?)\s*(==|equ|neq|gtr|geq|lss|leq)\s*(\S+?))\s*\((.*)$",
                 line, re.I)
    negate, level, left, op, right, rest = m.groups()
    if level is not None:
        result = errorlevel >= int(level)
    elif op == "==":
        result = left == right
    else:
        a, b = int(left), int(right)
        result = {"equ": a == b, "neq": a != b, "gtr": a > b, "geq": a >= b, "lss": a < b, "leq": a <= b}[op.lower()]
    result = result != bool(negate)
    if rest.strip():  # one command on the same line
        if result:
            command(rest.strip()[:-1])
        return None
    return None if result else "else"


skip = None  # "else": skip to ") else (" or ")"; "end": skip to ")"
for raw in lines():
    line = expand(raw).lstrip("@").strip()
    if not line or line.startswith((":", "::")):
        continue
    if re.match(r"^\)\s*else\s*\($", line):
        skip = None if skip == "else" else "end"
        continue
    if line == ")":
        skip = None
        continue
    if skip:
        continue
    skip = command(line)
sys.exit(errorlevel)
