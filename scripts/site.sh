# Shared steps of start.sh and test.sh: install the missing Debian packages, build, and start or
# stop one copy of the site (fastcgi-mono-server4 behind nginx, SQLite database in App_Data/).
set -euo pipefail
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)

ensure_packages() {
  local missing=()
  for p in mono-complete mono-fastcgi-server4 nginx-light sqlite3; do
    dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
  done
  if [ ${#missing[@]} -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
  fi
}

build() {
  dotnet build "$ROOT/comzaltaniawork.slnx" -nologo -v q
}

# start_site SITE_DIR PORT RUN_DIR: serves SITE_DIR on http://127.0.0.1:PORT, with its FastCGI
# server on PORT+1; pids, logs and nginx's temp files go to RUN_DIR.
start_site() {
  local site=$1 port=$2 run=$3 fcgi=$(($2 + 1))
  mkdir -p "$run"
  if [ ! -f "$site/App_Data/card.db" ]; then
    sqlite3 "$site/App_Data/card.db" < "$site/App_Data/schema.sql"
  fi
  cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi;
  scgi_temp_path $run/scgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
CONF
  LD_LIBRARY_PATH="$site/bin" nohup fastcgi-mono-server4 /applications=/:"$site"/ \
    /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 &
  echo $! > "$run/fastcgi.pid"
  nginx -c "$run/nginx.conf" -p "$run"
  for _ in $(seq 1 60); do
    curl -sf -o /dev/null "http://127.0.0.1:$port/Login/Index" && return 0
    sleep 1
  done
  echo "the site did not answer on port $port" >&2
  return 1
}

stop_site() {
  local run=$1 pid
  for f in nginx.pid fastcgi.pid; do
    [ -f "$run/$f" ] || continue
    pid=$(cat "$run/$f")
    kill "$pid" 2>/dev/null || true
    for _ in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    kill -9 "$pid" 2>/dev/null || true
    rm -f "$run/$f"
  done
}
