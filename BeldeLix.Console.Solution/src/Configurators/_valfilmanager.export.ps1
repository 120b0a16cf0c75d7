# Exports all the tables and views of a folder into the export (SVG) directory, several tables at once.
# Uploaded by the console into the SVG directory with _common.ps1 and _valfil.export.ps1, and run on
# the runtime host (after the runtime's environment) when a folder is exported in multi-thread mode:
#   _valfilmanager.export.ps1 -DbType <type> -SVGDirectory <dir> -FolderName <folder> -NoData 0|1
#       -RuntimeDirectory <dir> -UseDBImport 0|1 -Async 1 [-FolderRootDirectory <dir>] [-MaxThreads <n>]
#       [-BcpPath <bcp> -Database <db> -DbLogin <login> -DbPassword <pwd> -DbConnectionStr <instance>]
# Each table goes through _valfil.export.ps1; each view's cfg, fde, srf and viw files are copied.
# Errors are written to standard error and the exit code is 1.
param($DbType, $SVGDirectory, $FolderName, $NoData = 0, $RuntimeDirectory, $UseDBImport = 0, $Async = 1,
      $FolderRootDirectory, $MaxThreads = 4, $BcpPath, $Database, $DbLogin, $DbPassword, $DbConnectionStr)

. (Join-Path $PSScriptRoot '_common.ps1')
$FolderRootDirectory, $FolderName = Resolve-Folder $SVGDirectory $FolderRootDirectory $FolderName
Import-RuntimeEnvironment $RuntimeDirectory
$list = Get-FolderTables $FolderRootDirectory
$worker = Join-Path $PSScriptRoot '_valfil.export.ps1'
$failed = $false

foreach ($view in $list.Views) {
    foreach ($ext in 'cfg', 'fde', 'srf', 'viw') {
        $file = Join-Path (Join-Path $FolderRootDirectory 'FIL') "$view.$ext"
        if (Test-Path -LiteralPath $file) { Copy-Item -LiteralPath $file (Join-Path $SVGDirectory "$view.$ext") -Force }
    }
}

foreach ($table in $list.Tables) {
    $arguments = @($table, $FolderName, $FolderRootDirectory, $SVGDirectory, $NoData, $UseDBImport,
                   $BcpPath, $Database, $DbLogin, $DbPassword, $DbConnectionStr)
    if ("$Async" -eq '1') {
        while (@(Get-Job -State Running).Count -ge [int]$MaxThreads) { Get-Job -State Running | Wait-Job -Any | Out-Null }
        Start-Job -FilePath $worker -ArgumentList $arguments | Out-Null
    } else {
        try { & $worker @arguments } catch { [Console]::Error.WriteLine($_.Exception.Message); $failed = $true }
    }
}
foreach ($job in @(Get-Job)) {
    Wait-Job $job | Out-Null
    try { Receive-Job $job -ErrorAction Stop } catch { [Console]::Error.WriteLine($_.Exception.Message); $failed = $true }
    if ($job.State -eq 'Failed') { $failed = $true }
    Remove-Job $job -Force
}

Write-Output "$($list.Tables.Count) table(s), $($list.Views.Count) view(s) exported to $SVGDirectory"
if ($failed) { exit 1 }
exit 0
