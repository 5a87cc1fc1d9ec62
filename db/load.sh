#!/bin/bash
# Creates the program's MariaDB user and loads schema.sql and seed.sql (run as root on this machine; safe to run again).
set -euo pipefail
cd "$(dirname "$0")"
M="mariadb --default-character-set=utf8mb4"
DBS=$(grep -oE 'CREATE DATABASE IF NOT EXISTS `[^`]+`' schema.sql | grep -oE '`[^`]+`' | tr '\n' ' ')
drop() { for d in $DBS; do echo "DROP DATABASE IF EXISTS $d;"; done | $M; }
# Table names are compared without case, as on the Windows servers the code was written for
# (it names EMRF/emrf and B2N/b2n alike); the setting needs a restart.
if [ "$($M -Nse 'SELECT @@lower_case_table_names')" != "1" ]; then
  drop
  printf '[mysqld]\nlower_case_table_names=1\n' > /etc/mysql/mariadb.conf.d/99-lanvinix.cnf
  service mariadb restart >/dev/null
fi
# --fresh: start from the schema and seed alone (the test command uses it).
if [ "${1:-}" = "--fresh" ]; then drop; fi
$M <<'SQL'
CREATE USER IF NOT EXISTS 'lanvinix'@'localhost' IDENTIFIED BY 'lanvinix';
CREATE USER IF NOT EXISTS 'lanvinix'@'127.0.0.1' IDENTIFIED BY 'lanvinix';
GRANT ALL PRIVILEGES ON *.* TO 'lanvinix'@'localhost' WITH GRANT OPTION;
GRANT ALL PRIVILEGES ON *.* TO 'lanvinix'@'127.0.0.1' WITH GRANT OPTION;
-- The B2N views name DEFINER `root`@`%`, as on the hospital servers; the account exists only as their
-- definer and is locked, so no one signs in with it.
CREATE USER IF NOT EXISTS 'root'@'%' ACCOUNT LOCK;
GRANT SELECT ON *.* TO 'root'@'%';
FLUSH PRIVILEGES;
SQL
$M < schema.sql
# Period tables for this year and the previous one, made from the templates in schema.sql.
Y=$(date +%Y)
{
  for y in $((Y - 1)) $Y; do
    for t in sn emrcert emrsign; do echo "CREATE TABLE IF NOT EXISTS cs2002.$t$y LIKE cs2002.$t;"; done
    for m in 01 02 03 04 05 06 07 08 09 10 11 12; do
      for t in ch la; do echo "CREATE TABLE IF NOT EXISTS cs2002.$t$y$m LIKE cs2002.$t;"; done
      for t in jr jy js jc sy ji kb; do echo "CREATE TABLE IF NOT EXISTS jin01.$t$y$m LIKE jin01.$t;"; done
      echo "CREATE TABLE IF NOT EXISTS mis01.jr$y$m LIKE jin01.jr;"
    done
  done
  echo "CREATE TABLE IF NOT EXISTS cs2002.d00001000 LIKE cs2002.d;"
} | $M
$M < seed.sql
echo "loaded"
