# Exports all the tables and views of a folder into the export (SVG) directory, one table after another.
# Uploaded by the console into the SVG directory and run on the runtime host when a folder is exported:
#   _valfilbat.export.ps1 -SVGDirectory <dir> -NoData 0|1 -RuntimeDirectory <dir>
#                         [-FolderRootDirectory <dir> -FolderName <folder>]
# Without a folder directory, the SVG directory is taken as <folder directory>\<SVG>.
# For each table: <table>.cfg and <table>.sr_ copied from FIL, <table>.dat written by valfil (empty
# when NoData); for each view: its cfg, fde, srf and viw files copied.
# Errors are written to standard error and the exit code is 1.
param($SVGDirectory, $NoData = 0, $RuntimeDirectory, $FolderRootDirectory, $FolderName)

if (-not $FolderRootDirectory) { $FolderRootDirectory = Split-Path $SVGDirectory -Parent }
if (-not $FolderName) { $FolderName = Split-Path $FolderRootDirectory -Leaf }
$fil = Join-Path $FolderRootDirectory 'FIL'

# The runtime's environment, so that valfil can be run
if ($IsLinux) { $envLines = & sh -c ". '$RuntimeDirectory/.profile' >/dev/null 2>&1; env" }
else { $envLines = & cmd.exe /c "call `"$RuntimeDirectory\bin\env.bat`" >nul 2>&1 && set" }
foreach ($line in $envLines) {
    $i = $line.IndexOf('=')
    if ($i -gt 0) { Set-Item -Path ('env:' + $line.Substring(0, $i)) -Value $line.Substring($i + 1) }
}

$views = @(Get-ChildItem -Path (Join-Path $fil '*.viw') -ErrorAction SilentlyContinue | ForEach-Object { $_.BaseName })
$failed = $false
$count = 0
foreach ($table in @(Get-ChildItem -Path (Join-Path $fil '*.fde') | ForEach-Object { $_.BaseName })) {
    $count++
    $svg = Join-Path $SVGDirectory $table
    if ($views -contains $table) {
        foreach ($ext in 'cfg', 'fde', 'srf', 'viw') {
            if (Test-Path -LiteralPath (Join-Path $fil "$table.$ext")) { Copy-Item -LiteralPath (Join-Path $fil "$table.$ext") "$svg.$ext" -Force }
        }
        continue
    }
    foreach ($ext in 'cfg', 'dat', 'fde', 'ora', 'seq', 'srf', 'sr_', 'ss7', 'viw') {
        Remove-Item -LiteralPath "$svg.$ext" -Force -ErrorAction SilentlyContinue
    }
    if (Test-Path -LiteralPath (Join-Path $fil "$table.cfg")) { Copy-Item -LiteralPath (Join-Path $fil "$table.cfg") "$svg.cfg" }
    Copy-Item -LiteralPath (Join-Path $fil "$table.srf") "$svg.sr_"
    if ("$NoData" -eq '1') {
        New-Item -ItemType File -Path "$svg.dat" -Force | Out-Null
    } else {
        & valfil -s -c -t2 $FolderName "$FolderName.$table" "$FolderName.$svg"
        if ($LASTEXITCODE -ne 0) { [Console]::Error.WriteLine("valfil $FolderName.$table failed ($LASTEXITCODE)"); $failed = $true }
    }
}

Write-Output "$count table(s) and view(s) exported to $SVGDirectory"
if ($failed) { exit 1 }
exit 0
