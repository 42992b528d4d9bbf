#!/usr/bin/env bash
# Loads the program's schema into MariaDB: a fresh database Deliveries, the program's login
# (velrovo / velrovo) and every *.sql file here in name order. Usage: load.sh <socket> [files root]
# The seed's site paths lie under the files root (default: <socket's folder>/files); the seed
# employee is the user who runs this.
set -e
here=$(cd "$(dirname "$0")" && pwd)
sock=$1
root=${2:-$(dirname "$sock")/files}
mkdir -p "$root"
db="mariadb --no-defaults --socket=$sock -uroot"
$db -e "DROP DATABASE IF EXISTS Deliveries; CREATE DATABASE Deliveries;
CREATE USER IF NOT EXISTS 'velrovo'@'%' IDENTIFIED BY 'velrovo';
CREATE USER IF NOT EXISTS 'velrovo'@'localhost' IDENTIFIED BY 'velrovo';
GRANT ALL ON Deliveries.* TO 'velrovo'@'%'; GRANT ALL ON Deliveries.* TO 'velrovo'@'localhost';"
for f in "$here"/*.sql; do
    { echo "SET @files_root='$root'; SET @os_user='$(id -un)';"; cat "$f"; } | $db Deliveries || { echo "schema: $f failed"; exit 1; }
done
