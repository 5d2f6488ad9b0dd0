#!/usr/bin/env bash
# The shop database: installs MariaDB (Debian's mariadb-server) when absent, starts it when it is
# not running, creates the database and its user, and loads the app's schema and the demo shop's
# rows. Safe to run again. The app's connection string is then:
#   Server=localhost;Port=3306;Database=dallalin;Uid=dallalin;Pwd=dallalin
set -euo pipefail
cd "$(dirname "$0")/.."

if ! command -v mariadbd >/dev/null; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  setsid mysqld_safe </dev/null >/dev/null 2>&1 &
  for _ in $(seq 60); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb --default-character-set=utf8mb4 <<'SQL'
CREATE DATABASE IF NOT EXISTS dallalin CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'dallalin'@'localhost' IDENTIFIED BY 'dallalin';
CREATE USER IF NOT EXISTS 'dallalin'@'127.0.0.1' IDENTIFIED BY 'dallalin';
GRANT SELECT ON dallalin.* TO 'dallalin'@'localhost', 'dallalin'@'127.0.0.1';
SQL
mariadb --default-character-set=utf8mb4 dallalin < 002_DALLALINPOSEMenu/db/schema.sql
mariadb --default-character-set=utf8mb4 dallalin < stubs/PosServer/seed.sql
