# Exports one table of a folder into the export (SVG) directory.
# Uploaded by the console beside _valfilmanager.export.ps1, which runs it (as a job) once per table:
#   _valfil.export.ps1 <table> <folder name> <folder directory> <SVG directory> <NoData 0|1>
#                      <UseDBImport 0|1> [<bcp path> <database> <login> <password> <SQL instance>]
# Writes <table>.cfg and <table>.sr_ (copied from FIL), <table>.dat (valfil, empty when NoData) and,
# in native dump mode, <table>.dmp and <table>.fmt (bcp).
param($Table, $FolderName, $FolderRootDirectory, $SVGDirectory, $NoData, $UseDBImport,
      $BcpPath, $Database, $DbLogin, $DbPassword, $DbConnectionStr)
$ErrorActionPreference = 'Stop'

$fil = Join-Path $FolderRootDirectory 'FIL'
$svg = Join-Path $SVGDirectory $Table
foreach ($ext in 'cfg', 'dat', 'fde', 'ora', 'seq', 'srf', 'sr_', 'ss7', 'viw') {
    Remove-Item -LiteralPath "$svg.$ext" -Force -ErrorAction SilentlyContinue
}
if (Test-Path -LiteralPath (Join-Path $fil "$Table.cfg")) { Copy-Item -LiteralPath (Join-Path $fil "$Table.cfg") "$svg.cfg" }
Copy-Item -LiteralPath (Join-Path $fil "$Table.srf") "$svg.sr_"

if ("$NoData" -eq '1') {
    New-Item -ItemType File -Path "$svg.dat" -Force | Out-Null
} else {
    & valfil -s -c -t2 $FolderName "$FolderName.$Table" "$FolderName.$svg"
    if ($LASTEXITCODE -ne 0) { throw "valfil $FolderName.$Table failed ($LASTEXITCODE)" }
}

if ("$UseDBImport" -eq '1') {
    & $BcpPath "$Database.$FolderName.$Table" out "$svg.dmp" -U $DbLogin -P $DbPassword -S $DbConnectionStr -N -b 2000
    if ($LASTEXITCODE -ne 0) { throw "bcp out $Database.$FolderName.$Table failed ($LASTEXITCODE)" }
    & $BcpPath "$Database.$FolderName.$Table" format nul -f "$svg.fmt" -U $DbLogin -P $DbPassword -S $DbConnectionStr -N
    if ($LASTEXITCODE -ne 0) { throw "bcp format $Database.$FolderName.$Table failed ($LASTEXITCODE)" }
}
Write-Output "$Table exported"
