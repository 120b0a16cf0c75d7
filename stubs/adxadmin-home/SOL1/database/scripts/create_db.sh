#!/bin/sh
# Stand-in for a database creation script of solution SOL1 (as the database configurator uploads
# into the script folder, database.lornetro.sqldirscr, and runs there): it hands create_db.sql to
# SQL Server's sqlcmd, which this machine does not have, and writes its log into the trace folder.
dir=$(cd "$(dirname "$0")" && pwd)
sqlcmd -b -i "$dir/create_db.sql" -o "$dir/../traces/create_db.log"
