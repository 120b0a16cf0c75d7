-- Stand-in for a database creation script of solution SOL1 (run by create_db.sh through sqlcmd on
-- the SQL Server host): creates the database SOL1 if it is not there.
IF DB_ID('SOL1') IS NULL CREATE DATABASE SOL1;
GO
