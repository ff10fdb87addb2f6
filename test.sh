#!/usr/bin/env bash
# Installs what is missing (Debian), starts MariaDB, loads a fresh database, builds and runs every test.
set -euo pipefail
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v mariadbd >/dev/null || [ -x /usr/sbin/mariadbd ] || need+=(mariadb-server)
command -v xvfb-run >/dev/null || need+=(xvfb)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

service mariadb start >/dev/null
mariadb -e "DROP DATABASE IF EXISTS dorsario;
    CREATE DATABASE dorsario CHARACTER SET utf8mb4;
    CREATE USER IF NOT EXISTS 'dorsario'@'localhost' IDENTIFIED BY 'dorsario';
    GRANT ALL ON dorsario.* TO 'dorsario'@'localhost';"
if [ -f DorsaRio.Data/sql/dorsario.sql ]; then
    mariadb dorsario < DorsaRio.Data/sql/dorsario.sql
fi

dotnet build DorsaRio.sln -nologo -v q
rc=0
xvfb-run -a dotnet test DorsaRio.sln --no-build -nologo 2>&1 | tee /tmp/dorsario-test.log || rc=$?
# The closing line in the plain form: "N passed, N failed".
grep -oE 'Failed: +[0-9]+, Passed: +[0-9]+' /tmp/dorsario-test.log | tail -1 | awk -F'[:,] *' '{print $4 " passed, " $2 " failed"}'
exit $rc
