# Writes the .srf files of the tables exported into the export (SVG) directory, after their data.
# Uploaded by the console into the SVG directory with _common.ps1 and _adxcreatesrf.ps1, and run on
# the runtime host when a folder is exported:
#   _adxcreatesrfvalfil.export.ps1 -SVGDirectory <dir> -NoData 0|1 -RuntimeDirectory <dir>
#                                  [-FolderRootDirectory <dir> -FolderName <folder>]
# For each <table>.sr_ left by the table export: _adxcreatesrf.ps1 writes <table>.srf; when NoData,
# valfil -n is run on the table's description; then the .sr_ file is removed.
param($SVGDirectory, $NoData = 0, $RuntimeDirectory, $FolderRootDirectory, $FolderName)

. (Join-Path $PSScriptRoot '_common.ps1')
$FolderRootDirectory, $FolderName = Resolve-Folder $SVGDirectory $FolderRootDirectory $FolderName
if ("$NoData" -eq '1') { Import-RuntimeEnvironment $RuntimeDirectory }
$failed = $false

foreach ($table in @(Get-ChildItem -Path (Join-Path $SVGDirectory '*.sr_') | ForEach-Object { $_.BaseName })) {
    try {
        & (Join-Path $PSScriptRoot '_adxcreatesrf.ps1') $SVGDirectory $table
    } catch {
        [Console]::Error.WriteLine("$table.srf: " + $_.Exception.Message); $failed = $true; continue
    }
    if ("$NoData" -eq '1') {
        & valfil -s -n $FolderName "$FolderName.$(Join-Path $SVGDirectory $table)"
        if ($LASTEXITCODE -ne 0) { [Console]::Error.WriteLine("valfil -n $FolderName.$table failed ($LASTEXITCODE)"); $failed = $true }
    }
    Remove-Item -LiteralPath (Join-Path $SVGDirectory "$table.sr_") -Force
}

if ($failed) { exit 1 }
exit 0
