#!/usr/bin/env bash
# 启动 MSRP 主程序：PostgreSQL、SQL Server 替代服务（端口 14330），再用 Mono 运行 MSRPMain.exe
# 用法: scripts/run-msrp.sh [--init]   （--init 新建数据库结构，会清空已有数据）
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/start-db.sh
dotnet stubs/SqlServer/bin/Debug/SqlServer.dll --port 14330 \
    --pg "Host=127.0.0.1;Port=5432;Database=msrp;Username=msrp;Password=msrp" \
    ${1:+--init Database/MSRP.sql} > /tmp/msrp-sqlserver.log 2>&1 &
SQLSERVER_PID=$!
trap 'kill $SQLSERVER_PID 2>/dev/null || true' EXIT
until grep -q "listening" /tmp/msrp-sqlserver.log; do
    kill -0 $SQLSERVER_PID 2>/dev/null || { cat /tmp/msrp-sqlserver.log; exit 1; }
    sleep 1
done
mono MSRPMain/bin/Debug/MSRPMain.exe
