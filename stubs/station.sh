#!/usr/bin/env bash
# Stand-in for the command station (a simulator, not the real device):
# starts a virtual serial cable (socat pty pair) and the simulated station on it.
# The program opens $SOLRIRO_APP_PORT (default /tmp/solriro-app), with
# LD_PRELOAD=<this folder>/ptyshim.so so its serial port can open a pty.
# Usage: stubs/station.sh [--state FILE]   then type layout actions (help lists them).
DIR=$(cd "$(dirname "$0")" && pwd)
APP=${SOLRIRO_APP_PORT:-/tmp/solriro-app}
ST=${SOLRIRO_STATION_PORT:-/tmp/solriro-station}

[ -f "$DIR/ptyshim.so" ] || gcc -shared -fPIC -O2 -o "$DIR/ptyshim.so" "$DIR/ptyshim.c" -ldl || exit 1
for l in "$APP" "$ST"; do [ -L "$l" ] && rm -f "$l"; done

socat -d pty,link="$APP",raw,echo=0 pty,link="$ST",raw,echo=0 &
SOCAT=$!
PY=
trap 'kill $PY $SOCAT 2>/dev/null' EXIT
trap 'exit 130' INT
trap 'exit 143' TERM HUP

for _ in $(seq 50); do [ -e "$APP" ] && [ -e "$ST" ] && break; sleep 0.1; done
[ -e "$APP" ] && [ -e "$ST" ] || { echo "station.sh: socat links did not appear" >&2; exit 1; }

# The station runs as a child (not exec) so this script's trap can stop socat;
# it keeps this terminal's stdin for the layout actions.
exec 3<&0
python3 "$DIR/station.py" "$ST" "$@" <&3 3<&- &
PY=$!
wait $PY
