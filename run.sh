#!/bin/bash
# Starts the site on http://127.0.0.1:8080/ with its mail server; Ctrl-C stops all.
set -e
cd "$(dirname "$0")"
packages="mono-complete mono-fastcgi-server4 nginx-light sqlite3 python3-aiosmtpd"
dpkg -s $packages >/dev/null 2>&1 || { apt-get update && apt-get install -y $packages; }
dotnet build src/Campaign.csproj
mkdir -p tmp src/App_Data
[ -f src/App_Data/Campaign.db ] || sqlite3 src/App_Data/Campaign.db < src/Models/DonateModel.sql
trap 'kill $(jobs -p) 2>/dev/null' INT TERM EXIT
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 &
fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/tmp/" -c "$PWD/nginx.conf" &
echo "Serving http://127.0.0.1:8080/ (Ctrl-C stops)"
wait
