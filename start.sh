#!/usr/bin/env bash
# DBMask を、SQL Server と Oracle の代わり（stubs/）とサンプルデータベースとともに起動する。
# サンプルは run/ に一度だけ作る（消せば作り直す）。プログラムが終わると SQL Server の代わりも止める。
set -euo pipefail
cd "$(dirname "$0")"
dotnet build DBMask.sln -nologo -v q
mkdir -p run
[ -f run/MASKDB.db ] || sqlite3 run/MASKDB.db < stubs/SqlServer/sample.sql
[ -f run/ORCL.db ] || sqlite3 run/ORCL.db < stubs/OracleClient/sample.sql
PORT="${DBMASK_SQL_PORT:-14330}"
mono stubs/SqlServer/bin/Debug/net48/SqlServerStub.exe "$PORT" "$PWD/run" sa 'Mask#2026' &
STUB=$!
trap 'kill $STUB' EXIT
export TNS_ADMIN="$PWD/run"
MONO_IOMAP=all mono "$PWD/DBMask/bin/Debug/net48/DBMask.exe"
