# Stand-in: an update script of solution SOL1's main runtime for SQL Server (listed by the
# Maintenance panel and run there with PowerShell on the runtime host, with the arguments that
# update_sql_12_0_0.json describes). It only prints what it was given.
param([string]$database_name, [string]$root_folder)
Write-Output "update_sql_12_0_0 (stand-in): database $database_name, folder $root_folder, nothing to update"
