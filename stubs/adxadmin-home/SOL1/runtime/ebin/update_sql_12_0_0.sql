-- Stand-in: an update script of solution SOL1's main runtime for SQL Server (listed by the
-- Maintenance panel, run with sqlcmd on the database host). It reads only the server's version.
SELECT @@VERSION;
