#!/usr/bin/env bash
# ./run.sh start|test: see README.md
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
RUN=/tmp/auditionbuilder-$PORT
PKGS="mono-complete mono-fastcgi-server4 nginx mariadb-server curl"
dpkg -s $PKGS >/dev/null 2>&1 || { apt-get update; DEBIAN_FRONTEND=noninteractive apt-get install -y $PKGS; }
service mariadb start
[ "$1" = test ] && mysql -e "drop database if exists auditionbuilder"
if mysql -e "create database auditionbuilder" 2>/dev/null; then mysql auditionbuilder < src/auditionbuilder.sql; fi
mysql -e "create user if not exists audition@127.0.0.1 identified by 'audition'; grant all on auditionbuilder.* to audition@127.0.0.1"
dotnet build stubs/stubs.csproj -o src/Bin
mkdir -p $RUN
cat > $RUN/nginx.conf <<CONF
user root; pid $RUN/nginx.pid; error_log $RUN/error.log;
events {}
http { access_log off; server { listen 127.0.0.1:$PORT; root $PWD/src; index Default.aspx;
  location / { fastcgi_pass 127.0.0.1:$((PORT+1)); include /etc/nginx/fastcgi_params;
    fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; } } }
CONF
nginx -c $RUN/nginx.conf
trap 'nginx -c $RUN/nginx.conf -s stop; kill %1' EXIT
fastcgi-mono-server4 /applications=/:$PWD/src/ /socket=tcp:127.0.0.1:$((PORT+1)) &
for i in $(seq 90); do curl -sf -o /dev/null 127.0.0.1:$PORT/Visitor/auditionbuilder.aspx && break; sleep 2; done
if [ "$1" = test ]; then SITE_URL=http://127.0.0.1:$PORT/ dotnet test tests; else wait; fi
