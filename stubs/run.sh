#!/usr/bin/env bash
# Starts the launcher on this machine with the stand-ins of stubs/ in place of Windows, Steam and
# the download sites. Run as root in a terminal: stubs/run.sh [Server2]
# The run folder (ARSL_RUN, default /tmp/arsl) is kept between starts; remove it for a first start.
set -euo pipefail
stubs=$(cd "$(dirname "$0")" && pwd)
repo=$(dirname "$stubs")
base=${ARSL_RUN:-/tmp/arsl}
run="$base/run"

need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v bindfs >/dev/null || need+=(bindfs)
command -v Xvfb >/dev/null || need+=(xvfb)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi
dotnet build "$repo/Advanced_RustServer_Launcher.sln" -nologo -v q
out="$repo/src/Advanced_RustServer_Launcher/bin/Debug/net48"

pids=()
cleanup() {
  kill "${pids[@]}" 2>/dev/null || true
  [ -e /proc/sys/fs/binfmt_misc/arsl_bat ] && echo -1 > /proc/sys/fs/binfmt_misc/arsl_bat
  mountpoint -q "$run" && fusermount -uz "$run"
}
trap cleanup EXIT

# Every file written into the run folder is executable, as Windows treats .bat and .exe files.
mkdir -p "$base/plain" "$run"
mountpoint -q "$run" || bindfs --perms=a+x "$base/plain" "$run"
cp -r "$out"/. "$run"/

# .bat files run through the cmd stand-in.
[ -e /proc/sys/fs/binfmt_misc/register ] || mount -t binfmt_misc binfmt_misc /proc/sys/fs/binfmt_misc
[ -e /proc/sys/fs/binfmt_misc/arsl_bat ] && echo -1 > /proc/sys/fs/binfmt_misc/arsl_bat
echo ":arsl_bat:E::bat::$stubs/cmd.py:" > /proc/sys/fs/binfmt_misc/register

port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
ARSL_SERVER_LOG="$base/server.log" python3 "$stubs/server.py" "$port" "${ARSL_SERVED_EXE:-$out/Advanced RustServer Launcher.exe}" &
pids+=($!)
site="http://127.0.0.1:$port"
cat > "$run/local.config" <<XML
<appSettings>
  <add key="SteamCMD_URL" value="$site/steamcmd.zip" />
  <add key="GITHUB_EXE_URL" value="$site/launcher.exe" />
  <add key="Oxide_Main_URL" value="$site/oxide/Oxide.Rust.zip" />
  <add key="Oxide_Beta_URL" value="$site/oxide/Oxide.Rust-staging.zip" />
  <add key="RustEditDLL_URL" value="$site/extensions/Oxide.Ext.RustEdit.dll" />
  <add key="Rust_IOWeblink" value="$site/extensions/Oxide.Ext.RustIO.dll" />
  <add key="discord_dllWeblink" value="$site/extensions/Oxide.Ext.Discord.dll" />
  <add key="PublicIP_URL" value="$site/ip" />
  <add key="RouteProbe_IP" value="127.0.0.1" />
</appSettings>
XML

display=90
while [ -e "/tmp/.X11-unix/X$display" ]; do display=$((display + 1)); done
Xvfb ":$display" -screen 0 1280x800x24 >/dev/null 2>&1 &
pids+=($!)
export DISPLAY=":$display" MONO_IOMAP=all ARSL_RUN_DIR="$run"

cd "$run"
mono "Advanced RustServer Launcher.exe" "$@" || true
# A bat still running, a launcher restarted by the self-update bat, or one started for another
# server keeps the run going.
while pgrep -f "mono.*Advanced RustServer Launcher.exe|$stubs/cmd.py" >/dev/null; do sleep 1; done
