# Lists the drives of this server and the sub-folders of one folder, as JSON on standard output.
# Uploaded to the admin temporary folder and run by the console's remote folder browser:
#   _adxBuildTreeview.ps1 -Source <folder>
# Output: { source, showFiles, logFile, drives: [{name, root, description}],
#           content: [{name, fullname, parent, attributes}] }
param([string]$Source)

$drives = @(Get-PSDrive -PSProvider FileSystem | ForEach-Object {
    [pscustomobject]@{ name = $_.Name; root = $_.Root; description = $_.Description }
})
if ([string]::IsNullOrEmpty($Source) -or -not (Test-Path -LiteralPath $Source -PathType Container)) {
    $Source = $drives[0].root
}
$content = @(Get-ChildItem -LiteralPath $Source -Directory -ErrorAction SilentlyContinue | ForEach-Object {
    [pscustomobject]@{ name = $_.Name; fullname = $_.FullName; parent = $Source; attributes = $_.Attributes.ToString() }
})

[pscustomobject]@{
    source    = $Source
    showFiles = 'false'
    logFile   = ''
    drives    = $drives
    content   = $content
} | ConvertTo-Json -Depth 4 -Compress
