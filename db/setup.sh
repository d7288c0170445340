#!/bin/sh
# Starts the PostgreSQL 15 cluster when it is down, creates the login role and the databases of
# the program and of the tests when missing, and loads schema.sql into both. Run as root.
set -e
cd "$(dirname "$0")"
pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start
as_postgres() { runuser -u postgres -- psql -qtAc "$1"; }
[ -n "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'facturas'")" ] ||
	as_postgres "CREATE ROLE facturas LOGIN PASSWORD 'facturas'"
for db in facturas facturas_test; do
	[ -n "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = '$db'")" ] ||
		as_postgres "CREATE DATABASE $db OWNER facturas"
	PGPASSWORD=facturas PGOPTIONS="-c client_min_messages=warning" psql -q -h localhost -U facturas -d $db -f schema.sql
done
