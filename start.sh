#!/usr/bin/env bash
# Starts the Library site: PostgreSQL, the database (made from db/ when absent, or anew with --fresh),
# fastcgi-mono-server4 and nginx on 127.0.0.1:$PORT (8080 by default). "start.sh stop" stops the site.
# CAP_DB names the database (caplibrary by default); each port has its own run folder .run/$PORT.
set -euo pipefail
cd "$(dirname "$0")"
top=$(pwd)
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-$((PORT + 1000))}
CAP_DB=${CAP_DB:-caplibrary}
export CAP_DB
run=$top/.run/$PORT
mkdir -p "$run"

stop() {
    for f in "$run/nginx.pid" "$run/mono.pid"; do
        [ -f "$f" ] || continue
        pid=$(cat "$f")
        kill "$pid" 2>/dev/null || true
        # wait until it is gone: a new server takes the same ports
        while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
        rm -f "$f"
    done
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi

pg_ctlcluster 15 main start >/dev/null 2>&1 || true
psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt $*"; }
until su postgres -c "pg_isready -q"; do sleep 1; done
if [ -z "$(psql_admin "-c \"SELECT 1 FROM pg_roles WHERE rolname = 'caplibrary'\"")" ]; then
    psql_admin "-c \"CREATE ROLE caplibrary LOGIN PASSWORD 'caplibrary'\""
fi
if [ "${1:-}" = --fresh ]; then psql_admin "-c \"DROP DATABASE IF EXISTS $CAP_DB WITH (FORCE)\""; fi
if [ -z "$(psql_admin "-c \"SELECT 1 FROM pg_database WHERE datname = '$CAP_DB'\"")" ]; then
    psql_admin "-c \"CREATE DATABASE $CAP_DB OWNER caplibrary\""
    # the pages count days in Indian time (General.ConvertUTCTimeToIndianTime): so does the database's current_date
    psql_admin "-c \"ALTER DATABASE $CAP_DB SET timezone TO 'Asia/Kolkata'\""
    for f in db/*.sql; do
        PGPASSWORD=caplibrary psql -h 127.0.0.1 -U caplibrary -d $CAP_DB -v ON_ERROR_STOP=1 -q -f "$f" >/dev/null
    done
fi

[ -f src/bin/CAPDAL.dll ] && [ -f src/javascript/jquery.pack.js ] || ./build.sh

stop
sed -e "s#@RUN@#$run#g" -e "s#@PORT@#$PORT#g" -e "s#@FASTCGI_PORT@#$FASTCGI_PORT#g" -e "s#@ROOT@#$top/src#g" \
    conf/nginx.conf > "$run/nginx.conf"
# a temp folder of its own: Mono compiles the pages there, and several sites may run from this tree
mkdir -p "$run/tmp"
# Mono's OleDb stand-in throws from its finalizer (booksoffline's import): the legacy policy in the server's own
# config (read beside the exe, so a copy) keeps an exception of the finalizer thread from ending the server
cp /usr/lib/mono/4.5/fastcgi-mono-server4.exe "$run/"
sed 's#</configuration>#<runtime><legacyUnhandledExceptionPolicy enabled="1"/></runtime></configuration>#' \
    /usr/lib/mono/4.5/fastcgi-mono-server4.exe.config > "$run/fastcgi-mono-server4.exe.config"
TMPDIR=$run/tmp nohup mono "$run/fastcgi-mono-server4.exe" /applications=/:"$top/src/" /socket=tcp:127.0.0.1:$FASTCGI_PORT /printlog=false \
    > "$run/mono.log" 2>&1 &
echo $! > "$run/mono.pid"
nginx -c "$run/nginx.conf" -p "$run"
echo "CAP Library: http://127.0.0.1:$PORT/Signin.aspx"
