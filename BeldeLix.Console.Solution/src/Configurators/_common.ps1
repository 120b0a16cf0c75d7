# Functions shared by the folder export scripts (_valfilmanager.export.ps1, _adxcreatesrfvalfil.export.ps1).
# Uploaded by the console beside them into the export (SVG) directory and dot-sourced by them.

# Loads the runtime's environment (bin\env.bat on Windows, .profile on Linux) into this process,
# so that valfil can be run, and jobs started from here inherit it.
function Import-RuntimeEnvironment([string]$RuntimeDirectory) {
    if ($IsLinux) {
        $lines = & sh -c ". '$RuntimeDirectory/.profile' >/dev/null 2>&1; env"
    } else {
        $lines = & cmd.exe /c "call `"$RuntimeDirectory\bin\env.bat`" >nul 2>&1 && set"
    }
    foreach ($line in $lines) {
        $i = $line.IndexOf('=')
        if ($i -gt 0) { Set-Item -Path ('env:' + $line.Substring(0, $i)) -Value $line.Substring($i + 1) }
    }
}

# The folder's tables (FIL\*.fde) and, among them, its views (those with a FIL\*.viw).
function Get-FolderTables([string]$FolderRootDirectory) {
    $fil = Join-Path $FolderRootDirectory 'FIL'
    $views = @(Get-ChildItem -Path (Join-Path $fil '*.viw') -ErrorAction SilentlyContinue | ForEach-Object { $_.BaseName })
    $tables = @(Get-ChildItem -Path (Join-Path $fil '*.fde') | ForEach-Object { $_.BaseName } | Where-Object { $views -notcontains $_ })
    [pscustomobject]@{ Tables = $tables; Views = @($views | Where-Object { Test-Path (Join-Path $fil ($_ + '.fde')) }) }
}

# Folder directory and name when the console does not give them: the SVG directory is <folder>\<SVG>.
function Resolve-Folder([string]$SVGDirectory, [string]$FolderRootDirectory, [string]$FolderName) {
    if (-not $FolderRootDirectory) { $FolderRootDirectory = Split-Path $SVGDirectory -Parent }
    if (-not $FolderName) { $FolderName = Split-Path $FolderRootDirectory -Leaf }
    return $FolderRootDirectory, $FolderName
}
