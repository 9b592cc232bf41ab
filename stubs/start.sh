#!/usr/bin/env bash
# Starts the stand-ins in the background and returns once they answer:
# - the club's check-in web service (webservice.py) on localhost:18080;
# - the serial devices as socat pseudo-terminal pairs, the program's end linked where
#   SerialPort.GetPortNames lists it: /dev/ttyUSB0 card reader, /dev/ttyUSB1 relay board,
#   /dev/ttyUSB2 receipt printer. Write a card line to $OUT/reader; read what the program sent
#   to the relay and the printer in $OUT/relay.out and $OUT/printer.out;
# - $OUT/libptyserial.so (ptyserial.c), which the program needs in LD_PRELOAD to open them,
#   and $OUT/SerialEvents.exe (SerialEvents.cs), which starts the program and raises the serial
#   events that Mono doesn't.
# A second run stops the first one's stand-ins. Needs root for the links in /dev.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
OUT=${OUT:-/tmp/checkin-stubs}
mkdir -p "$OUT"
if [ -f "$OUT/pids" ]; then kill $(cat "$OUT/pids") 2>/dev/null || true; sleep 0.5; fi
: > "$OUT/pids"

gcc -shared -fPIC -O2 -o "$OUT/libptyserial.so" "$here/ptyserial.c" -ldl
mcs -out:"$OUT/SerialEvents.exe" "$here/SerialEvents.cs"
: > "$OUT/relay.out"
: > "$OUT/printer.out"

socat pty,link=/dev/ttyUSB0,raw,echo=0 pty,link="$OUT/reader",raw,echo=0,ignoreeof 2>>"$OUT/socat.log" & echo $! >> "$OUT/pids"
socat -u pty,link=/dev/ttyUSB1,raw,echo=0,ignoreeof OPEN:"$OUT/relay.out",append 2>>"$OUT/socat.log" & echo $! >> "$OUT/pids"
socat -u pty,link=/dev/ttyUSB2,raw,echo=0,ignoreeof OPEN:"$OUT/printer.out",append 2>>"$OUT/socat.log" & echo $! >> "$OUT/pids"
python3 "$here/webservice.py" 18080 >"$OUT/webservice.log" 2>&1 & echo $! >> "$OUT/pids"

for i in $(seq 50); do
  if [ -e /dev/ttyUSB0 ] && [ -e /dev/ttyUSB1 ] && [ -e /dev/ttyUSB2 ] && [ -e "$OUT/reader" ] \
     && python3 -c 'import urllib.request; urllib.request.urlopen("http://localhost:18080/images/logo.png")' 2>/dev/null; then
    echo "stand-ins running; LD_PRELOAD=$OUT/libptyserial.so"
    exit 0
  fi
  sleep 0.2
done
echo "stand-ins did not start" >&2
exit 1
