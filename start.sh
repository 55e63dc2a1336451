#!/usr/bin/env bash
# Builds and starts the program on http://127.0.0.1:8080: the SQL Server stand-in on 127.0.0.1:1433
# with schema.sql and the data scripts given as arguments, then fastcgi-mono-server4 behind nginx.
# It stays in the foreground; Ctrl-C ends what it started.
# Usage: bash start.sh [DATA.sql ...]
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/WebApiElnevel/WebApiElnevel.csproj"
dotnet build "$root/stubs/SqlServer"
work=$(mktemp -d)
trap 'kill $(jobs -p) 2> /dev/null; rm -rf "$work"' EXIT
trap 'exit 130' INT TERM
dotnet "$root/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" 1433 "$root/WebApiElnevel.Persistance/Database/schema.sql" "$@" &
fastcgi-mono-server4 "/applications=/:$root/WebApiElnevel" /socket=tcp:127.0.0.1:9000 &
nginx -e stderr -p "$work" -c "$root/WebApiElnevel/nginx.conf" &
wait
