# Shared by test.sh and start.sh: installs what is missing and prepares PostgreSQL on loopback.

# Installs the Debian packages that are missing and starts the PostgreSQL cluster.
prepare_machine() {
    local missing=()
    command -v mono >/dev/null || missing+=(mono-complete)
    command -v mono-service >/dev/null || missing+=(mono-4.0-service)
    command -v pg_ctlcluster >/dev/null || missing+=(postgresql)
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update
        DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
    fi
    local cluster
    cluster=$(pg_lsclusters -h | head -n 1)
    if [ -z "$cluster" ]; then
        pg_createcluster "$(ls /usr/lib/postgresql | sort -V | tail -n 1)" main
        cluster=$(pg_lsclusters -h | head -n 1)
    fi
    set -- $cluster
    [ "$4" = online ] || pg_ctlcluster "$1" "$2" start
    su postgres -c "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname = 'pantheon'\"" | grep -q 1 ||
        su postgres -c "psql -qc \"CREATE ROLE pantheon LOGIN PASSWORD 'pantheon'\""
}

# prepare_database NAME local|central [keep]: creates the database when missing and loads its SQL;
# with keep, an existing database is left as it is.
prepare_database() {
    local name=$1 kind=$2 keep=${3:-}
    if su postgres -c "psql -qtAc \"SELECT 1 FROM pg_database WHERE datname = '$name'\"" | grep -q 1; then
        [ -n "$keep" ] && return 0
    else
        su postgres -c "psql -qc \"CREATE DATABASE $name OWNER pantheon\""
    fi
    local files=(stubs/sql/local.sql PantheonApi/sql/SyncTables.sql)
    [ "$kind" = central ] && files=(stubs/sql/local.sql stubs/sql/central.sql)
    for f in "${files[@]}"; do
        PGPASSWORD=pantheon PGOPTIONS="-c client_min_messages=warning" psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U pantheon -d "$name" -f "$f" >/dev/null
    done
}
