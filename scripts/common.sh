# Shared by scripts/test and scripts/start: Debian packages, then the project's MariaDB.
set -euo pipefail
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
DB_DIR="$ROOT/.db"
RUN_DIR="$ROOT/.run"
DB_PORT=3407
export MONO_IOMAP=all

ensure_packages() {
    local missing=()
    for p in "$@"; do
        dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${missing[@]}"
    fi
}

sql() {
    mariadb --socket="$DB_DIR/mysqld.sock" -uroot "$@"
}

# Starts MariaDB on 127.0.0.1:$DB_PORT with its data in .db/, unless it is running;
# a new data folder gets the user mes and the database mes from src/db/schema.sql.
DB_STARTED=0
start_db() {
    mkdir -p "$RUN_DIR"
    if [ -S "$DB_DIR/mysqld.sock" ] && sql -e "SELECT 1" >/dev/null 2>&1; then
        return
    fi
    DB_STARTED=1
    local fresh=0
    if [ ! -d "$DB_DIR/data/mysql" ]; then
        mkdir -p "$DB_DIR/data"
        mariadb-install-db --no-defaults --datadir="$DB_DIR/data" --user=root \
            --auth-root-authentication-method=socket >"$RUN_DIR/db-install.log" 2>&1
        fresh=1
    fi
    mariadbd --no-defaults --datadir="$DB_DIR/data" --socket="$DB_DIR/mysqld.sock" \
        --pid-file="$DB_DIR/mysqld.pid" --port=$DB_PORT --bind-address=127.0.0.1 \
        --lower-case-table-names=1 --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
        --user=root --log-error="$RUN_DIR/db.log" &
    for _ in $(seq 60); do
        sql -e "SELECT 1" >/dev/null 2>&1 && break
        sleep 1
    done
    if [ $fresh = 1 ]; then
        sql -e "CREATE USER 'mes'@'127.0.0.1' IDENTIFIED BY 'mes'; GRANT ALL ON *.* TO 'mes'@'127.0.0.1';
                CREATE DATABASE mes;"
        sql mes < "$ROOT/src/db/schema.sql"
    fi
}

# Stops the service and the label stand-in that scripts/start started, where they run.
stop_service() {
    for p in label nginx fcgi; do
        [ -f "$RUN_DIR/$p.pid" ] && kill "$(cat "$RUN_DIR/$p.pid")" 2>/dev/null || true
    done
}

# Stops MariaDB, by its pid file, if start_db started it in this run; one that was running stays up.
stop_db() {
    [ $DB_STARTED = 1 ] && [ -f "$DB_DIR/mysqld.pid" ] || return 0
    local pid
    pid=$(cat "$DB_DIR/mysqld.pid")
    kill "$pid" 2>/dev/null || return 0
    while kill -0 "$pid" 2>/dev/null; do sleep 0.5; done
}
