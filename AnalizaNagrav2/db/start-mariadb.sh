#!/usr/bin/env bash
# Stand-in for the vendor's MySQL licence and update server: starts MariaDB from Debian's
# packages on localhost:3306 with a data folder of its own and loads schema.sql beside this file.
# Usage: db/start-mariadb.sh [data folder]   (default /tmp/analiza-nagran-mariadb)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
data=${1:-/tmp/analiza-nagran-mariadb}
sock="$data/mariadb.sock"
user=$(id -un)

if ! mariadb-admin --socket="$sock" -u "$user" ping >/dev/null 2>&1; then
    if [ ! -d "$data/db/mysql" ]; then
        mkdir -p "$data/db"
        mariadb-install-db --datadir="$data/db" --user="$user" --skip-test-db >"$data/install.log" 2>&1
    fi
    mariadbd --datadir="$data/db" --socket="$sock" --pid-file="$data/mariadb.pid" \
        --bind-address=127.0.0.1 --port=3306 --user="$user" >"$data/mariadb.log" 2>&1 &
    for _ in $(seq 60); do
        mariadb-admin --socket="$sock" -u "$user" ping >/dev/null 2>&1 && break
        sleep 1
    done
fi

mariadb --socket="$sock" -u "$user" <"$here/schema.sql"
echo "MariaDB is running on localhost:3306 (data in $data)"
