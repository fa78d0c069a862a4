#!/usr/bin/env bash
# Installs what the Library site needs on a new Debian machine (the .NET SDK and Node.js are there already).
set -euo pipefail
need=""
for p in mono-devel mono-fastcgi-server4 nginx-light postgresql chromium; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
