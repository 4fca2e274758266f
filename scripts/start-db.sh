#!/usr/bin/env bash
# 启动本机的 PostgreSQL 15，并建立 SQL Server 替代服务使用的角色和数据库 msrp
set -euo pipefail
pg_ctlcluster 15 main start 2>/dev/null || pg_ctlcluster 15 main status >/dev/null
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='msrp'\"" | grep -q 1 \
    || su postgres -c "psql -qc \"CREATE ROLE msrp LOGIN SUPERUSER PASSWORD 'msrp'\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='msrp'\"" | grep -q 1 \
    || su postgres -c "createdb -O msrp msrp"
