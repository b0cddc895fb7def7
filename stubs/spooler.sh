#!/usr/bin/env bash
# Starts (start) or stops (stop) a private CUPS spooler under $ALLPRINT_SPOOL (default /tmp/allprint-cups)
# with two local queues, AllPrint (the default) and AllPrint2, whose printer is stubs/cups/keep: every job
# ends up as a file in $ALLPRINT_SPOOL/out. Clients find it through CUPS_SERVER (see stubs/env.sh).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
D=${ALLPRINT_SPOOL:-/tmp/allprint-cups}
export CUPS_SERVER=$D/run/cups.sock
running() { [ -f "$D/run/cupsd.pid" ] && kill -0 "$(cat "$D/run/cupsd.pid")" 2>/dev/null; }
case "${1:-start}" in
start)
  running && exit 0
  mkdir -p "$D"/{etc,spool/tmp,cache,log,state,run,out,lib}
  chmod 777 "$D/out"; chown lp "$D/spool" "$D/spool/tmp" "$D/cache" "$D/state" 2>/dev/null || true
  cat > "$D/etc/cupsd.conf" <<CONF
Listen $D/run/cups.sock
LogLevel warn
<Location />
  Order allow,deny
  Allow all
</Location>
<Policy default>
  <Limit All>
  </Limit>
</Policy>
CONF
  cat > "$D/etc/cups-files.conf" <<CONF
FileDevice Yes
ServerRoot $D/etc
RequestRoot $D/spool
TempDir $D/spool/tmp
CacheDir $D/cache
StateDir $D/state
ErrorLog $D/log/error_log
AccessLog $D/log/access_log
PageLog $D/log/page_log
ServerBin $D/lib
User lp
Group lp
CONF
  for e in /usr/lib/cups/*; do [ "$(basename "$e")" = backend ] || ln -sfn "$e" "$D/lib/"; done
  mkdir -p "$D/lib/backend"; install -m 755 "$here/cups/keep" "$D/lib/backend/keep"
  /usr/sbin/cupsd -f -c "$D/etc/cupsd.conf" -s "$D/etc/cups-files.conf" </dev/null >/dev/null 2>&1 &
  echo $! > "$D/run/cupsd.pid"
  for i in $(seq 50); do [ -S "$D/run/cups.sock" ] && lpstat -r >/dev/null 2>&1 && break; sleep 0.2; done
  for q in AllPrint AllPrint2; do lpadmin -p $q -E -v "keep:$D/out" -m raw 2>/dev/null; done
  lpadmin -d AllPrint
  ;;
stop)
  running && kill "$(cat "$D/run/cupsd.pid")" && rm -f "$D/run/cupsd.pid"
  ;;
esac
