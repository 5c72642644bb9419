#!/usr/bin/env bash
# Serves this folder's page on http://127.0.0.1:PORT/ImageGenegator.aspx (PORT: the first argument, 8080 if none):
# ASP.NET on Mono's fastcgi-mono-server4 (on PORT+1, under xvfb-run: Mono's Windows Forms needs a display)
# behind nginx with ./nginx.conf. Build first (dotnet build); Ctrl+C stops both.
set -e
cd "$(dirname "$0")"
PORT=${1:-8080}
FCGI_PORT=$((PORT + 1))
RUN=$(mktemp -d)
sed -e "s/@PORT@/$PORT/g; s/@FCGI_PORT@/$FCGI_PORT/g; s|@ROOT@|$PWD|g; s|@RUN@|$RUN|g" nginx.conf > "$RUN/nginx.conf"
trap 'rm -rf "$RUN"; kill 0' EXIT
xvfb-run -a fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:$FCGI_PORT &
nginx -c "$RUN/nginx.conf"
