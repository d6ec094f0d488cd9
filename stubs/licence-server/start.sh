#!/bin/bash
# Starts the licence server stand-in (server.py) on https://localhost, port 443, in the
# background, with a self-signed certificate for localhost added to the machine's trust store
# (Debian's hook copies it into Mono's). Needs root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
state=/var/tmp/licence-server
crt=/usr/local/share/ca-certificates/licence-server-localhost.crt
mkdir -p "$state"
if [ ! -f "$state/localhost.key" ] || [ ! -f "$crt" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
        -addext subjectAltName=DNS:localhost \
        -keyout "$state/localhost.key" -out "$state/localhost.crt" 2>/dev/null
    cp "$state/localhost.crt" "$crt"
    update-ca-certificates >/dev/null
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/443) 2>/dev/null; then
    nohup python3 "$here/server.py" "$state/localhost.crt" "$state/localhost.key" >"$state/server.log" 2>&1 &
    for i in $(seq 50); do
        (exec 3<>/dev/tcp/127.0.0.1/443) 2>/dev/null && break
        sleep 0.1
    done
fi
