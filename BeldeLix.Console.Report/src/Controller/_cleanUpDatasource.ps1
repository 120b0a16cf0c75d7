# Removes ODBC system data sources from this print server.
# Uploaded and run by the console's report module after solutions are unpublished from the server:
#   _cleanUpDatasource.ps1 -DsnName "DSN1,DSN2" -64Bits 1|0
param([string]$DsnName, [string]${64Bits} = '1')

$platform = if (${64Bits} -eq '0') { '32-bit' } else { '64-bit' }
$failed = $false
foreach ($name in $DsnName.Split(',') | ForEach-Object { $_.Trim() } | Where-Object { $_ }) {
    if (-not (Get-OdbcDsn -Name $name -DsnType System -Platform $platform -ErrorAction SilentlyContinue)) {
        Write-Output "ODBC data source $name ($platform) not found"
        continue
    }
    try {
        Remove-OdbcDsn -Name $name -DsnType System -Platform $platform -ErrorAction Stop
        Write-Output "ODBC data source $name ($platform) removed"
    } catch {
        [Console]::Error.WriteLine("ODBC data source ${name}: " + $_.Exception.Message)
        $failed = $true
    }
}
if ($failed) { exit 1 }
exit 0
