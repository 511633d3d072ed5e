#!/usr/bin/env bash
# Installs what the program needs on this machine and starts its services on 127.0.0.1 (sourced by
# start.sh and test.sh). PostgreSQL runs as the postgres user on a cluster in .pgdata (git-ignored).
set -e
root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
export MONO_IOMAP=all

need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v xvfb-run >/dev/null || need+=(xvfb)
command -v wkhtmltopdf >/dev/null || need+=(wkhtmltopdf)
command -v pdftotext >/dev/null || need+=(poppler-utils)
command -v rabbitmq-server >/dev/null || need+=(rabbitmq-server)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

pgdata="$root/.pgdata"
pgbin=$(dirname "$(command -v initdb || ls /usr/lib/postgresql/*/bin/initdb | tail -1)")
aspg() { runuser -u postgres -- "$@"; }
if [ ! -f "$pgdata/PG_VERSION" ]; then
    mkdir -p "$pgdata" && chown postgres "$pgdata"
    aspg "$pgbin/initdb" -D "$pgdata" -U postgres --auth=trust -E UTF8 >/dev/null
fi
if ! aspg "$pgbin/pg_ctl" -D "$pgdata" status >/dev/null 2>&1; then
    aspg "$pgbin/pg_ctl" -D "$pgdata" -l "$pgdata/server.log" -w \
        -o "-c listen_addresses=127.0.0.1 -c port=5432 -c unix_socket_directories=''" start >/dev/null
fi
export PGOPTIONS="-c client_min_messages=warning"
psql() { command psql -h 127.0.0.1 -p 5432 -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
psql -d postgres -tAc "select 1 from pg_database where datname='galbevia'" | grep -q 1 \
    || psql -d postgres -c "create database galbevia" -c "alter database galbevia set search_path = mbiz, public"
psql -d galbevia -f "$root/db/schema.sql" >/dev/null

# RabbitMQ (Debian's rabbitmq-server, guest/guest) on 127.0.0.1:5672, node rabbit@localhost, if
# nothing answers there yet; rabbitmqctl needs the same variables (e.g. rabbitmqctl list_queues).
export RABBITMQ_NODENAME=rabbit@localhost RABBITMQ_NODE_IP_ADDRESS=127.0.0.1 ERL_EPMD_ADDRESS=127.0.0.1
export RABBITMQ_SERVER_ADDITIONAL_ERL_ARGS="-kernel inet_dist_use_interface {127,0,0,1}"
rabbit_up() { (exec 3<>/dev/tcp/127.0.0.1/5672) 2>/dev/null; }
if ! rabbit_up; then
    nohup rabbitmq-server >"$pgdata/rabbitmq.log" 2>&1 &
    for _ in $(seq 120); do rabbit_up && break; sleep 1; done
    rabbit_up || { echo "rabbitmq-server did not start, see $pgdata/rabbitmq.log" >&2; exit 1; }
fi

# The stand-in outside HTTP services (stubs/Servers), on 127.0.0.1:5080.
servers="$root/stubs/Servers/bin/Debug/net48/Servers.exe"
if [ ! -f "$servers" ] || [ -n "$(find "$root/stubs/Servers" -name '*.cs*' -not -path '*/obj/*' -newer "$servers" | head -1)" ]; then
    pkill -f "mono $servers" || true
    dotnet build -nologo -v q "$root/stubs/Servers/Servers.csproj" >&2
fi
if ! pgrep -f "mono $servers" >/dev/null; then
    nohup mono "$servers" http://127.0.0.1:5080/ >"$root/.pgdata/servers.log" 2>&1 &
    sleep 1
fi
