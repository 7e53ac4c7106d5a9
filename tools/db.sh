#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1:33061 with its own data dir under .run/, creates the relax database
# and user and loads db/schema.sql the first time. Does nothing when it is already running.
set -e
root="$(cd "$(dirname "$0")/.." && pwd)"
run="$root/.run/mariadb"
sql() { mariadb --socket="$run/mysqld.sock" -uroot "$@"; }
if mariadb -h127.0.0.1 -P33061 -urelax -prelaxpw relax -e 'SELECT 1' >/dev/null 2>&1; then exit 0; fi
mkdir -p "$run"
if [ ! -d "$run/data/mysql" ]; then
  mariadb-install-db --user=root --datadir="$run/data" --auth-root-authentication-method=socket >"$run/install.log" 2>&1
fi
setsid /usr/sbin/mariadbd --no-defaults --user=root --datadir="$run/data" --port=33061 --bind-address=127.0.0.1 \
  --socket="$run/mysqld.sock" --pid-file="$run/mysqld.pid" --log-error="$run/error.log" \
  --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci </dev/null >/dev/null 2>&1 &
for i in $(seq 1 60); do sql -e 'SELECT 1' >/dev/null 2>&1 && break; sleep 0.5; done
if ! sql -e 'USE relax' >/dev/null 2>&1; then
  sql -e "CREATE DATABASE relax CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
    CREATE USER IF NOT EXISTS 'relax'@'127.0.0.1' IDENTIFIED BY 'relaxpw';
    GRANT ALL ON relax.* TO 'relax'@'127.0.0.1';"
  sql relax < "$root/db/schema.sql"
fi
