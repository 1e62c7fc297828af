#!/usr/bin/env bash
# Starts the site: the SQL Server stand-in, fastcgi-mono-server4 on the site root and nginx on
# 127.0.0.1, with nginx's config in a temporary folder. Ctrl-C (or TERM) stops all three.
# Settings: PORT (nginx, default 8080); DB_FILE (default App_Data/Program.db in the site).
# The stand-in's port is the one in the site's Web.config connection string ApplicationServices.
set -euo pipefail
top=$(cd "$(dirname "$0")" && pwd)
site=$top/001_H/src/CoWebSite
port=${PORT:-8080}
db_file=${DB_FILE:-$site/App_Data/Program.db}
db_port=$(grep -o 'Data Source=127.0.0.1,[0-9]*' "$site/Web.config" | cut -d, -f2)

if [ ! -f "$site/bin/H.CoWebSite.dll" ] || [ ! -f "$top/stubs/SqlServer/bin/SqlServer.exe" ]; then
  dotnet build "$top/Program.sln" >&2
fi

tmp=$(mktemp -d)
pids=()
stop() {
  trap - EXIT INT TERM
  for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
  wait 2>/dev/null || true
  rm -rf "$tmp"
}
trap stop EXIT
trap 'exit 0' INT TERM

mono "$top/stubs/SqlServer/bin/SqlServer.exe" "$db_port" "$db_file" "$site/App_Data/Schema.sql" &
pids+=($!)

MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$tmp/fcgi.sock" >"$tmp/fastcgi.log" 2>&1 &
pids+=($!)

mkdir -p "$tmp/nginx"
[ "$(id -u)" = 0 ] && user="user root;" || user=""
cat >"$tmp/nginx.conf" <<CONF
$user
daemon off;
worker_processes 1;
pid $tmp/nginx.pid;
error_log $tmp/nginx/error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_body_temp_path $tmp/nginx/body;
  fastcgi_temp_path $tmp/nginx/fastcgi;
  proxy_temp_path $tmp/nginx/proxy;
  uwsgi_temp_path $tmp/nginx/uwsgi;
  scgi_temp_path $tmp/nginx/scgi;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location /fckeditor2.3.6/ { alias $top/stubs/fckeditor/; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass unix:$tmp/fcgi.sock;
    }
  }
}
CONF
nginx -c "$tmp/nginx.conf" -e "$tmp/nginx/error.log" &
pids+=($!)

echo "Program is at http://127.0.0.1:$port/CMS/Index"
wait
