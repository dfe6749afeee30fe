#!/usr/bin/env bash
# Installs what the library's tests need (Mono, Xvfb, MariaDB) from Debian's packages, starts
# MariaDB, and creates the database mirevik, its user and its tables. Run as root; safe to rerun.
set -euo pipefail
cd "$(dirname "$0")"
missing=""
for p in mono-complete xvfb mariadb-server; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
mysqladmin ping >/dev/null 2>&1 || service mariadb start
mysql -e "CREATE DATABASE IF NOT EXISTS mirevik;
CREATE USER IF NOT EXISTS 'mirevik'@'localhost' IDENTIFIED BY 'mirevik';
CREATE USER IF NOT EXISTS 'mirevik'@'127.0.0.1' IDENTIFIED BY 'mirevik';
GRANT ALL ON mirevik.* TO 'mirevik'@'localhost';
GRANT ALL ON mirevik.* TO 'mirevik'@'127.0.0.1';"
mysql mirevik < src/schema.sql
