#!/bin/bash
# Builds and starts WELRINIX on http://127.0.0.1:8083 (fastcgi-mono-server4 behind nginx) until stopped with Ctrl+C.
# The GIS web service stand-in (stubs/GISWebService) is served by the same server under /GIS.
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
WEB="$ROOT/src/WELRINIX"
RUN="$ROOT/.run"
mkdir -p "$RUN" "$WEB/App_Data/mail" "$WEB"/UploadFiles/{Photo,Video,Avatar,Audio,Thumnail}
dotnet build "$WEB/WELRINIX.csproj" -nologo -v q
[ -f "$WEB/App_Data/welrinix.db" ] || sqlite3 "$WEB/App_Data/welrinix.db" < "$WEB/App_Data/schema.sql"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    client_max_body_size 50m;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    server {
        listen 127.0.0.1:8083;
        root $WEB;
        location / {
            fastcgi_pass unix:$RUN/fastcgi.sock;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
rm -f "$RUN/fastcgi.sock"
cd "$WEB"
fastcgi-mono-server4 /applications=/:"$WEB",/GIS:"$ROOT/stubs/GISWebService" /socket=unix:"$RUN/fastcgi.sock" > "$RUN/fastcgi.log" 2>&1 &
FCGI=$!
for i in $(seq 50); do [ -S "$RUN/fastcgi.sock" ] && break; sleep 0.2; done
chmod 666 "$RUN/fastcgi.sock"
nginx -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $NGINX $FCGI 2>/dev/null' EXIT INT TERM
echo "WELRINIX is serving http://127.0.0.1:8083 (Ctrl+C stops it)"
wait $NGINX
