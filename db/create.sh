#!/usr/bin/env bash
# Starts the PostgreSQL cluster (127.0.0.1:5432), makes the role gzexp and the database named by
# $1 (default gzexp) anew with db/schema.sql; loads db/seed.sql too with "--seed". Run as root.
set -euo pipefail
cd "$(dirname "$0")"
db=${1:-gzexp}
version=$(ls /etc/postgresql | sort -n | tail -1)
if ! pg_ctlcluster "$version" main status >/dev/null 2>&1; then
  # A machine stopped without shutting PostgreSQL down leaves its socket lock behind; with the cluster
  # down it is stale, and PostgreSQL refuses to start while its pid names any live process of postgres.
  rm -f /var/run/postgresql/.s.PGSQL.*.lock
  pg_ctlcluster "$version" main start
fi
psql_as_postgres() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
psql_as_postgres "-c \"do \\\$\\\$ begin if not exists (select from pg_roles where rolname = 'gzexp') then create role gzexp login password 'gzexp'; end if; end \\\$\\\$\""
psql_as_postgres "-c 'drop database if exists $db'"
psql_as_postgres "-c 'create database $db owner gzexp'"
export PGPASSWORD=gzexp
psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U gzexp -d "$db" -f schema.sql
if [ "${2:-}" = "--seed" ]; then
  psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U gzexp -d "$db" -f seed.sql
fi
echo "database $db ready"
