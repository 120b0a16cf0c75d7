# Writes the .srf file of one exported table from its .sr_ copy: line 4 gets the number of lines (2)
# and the size of the table's .dat file (1K when empty, in K up to 10 MB, else in M, at most 2047M);
# for lines holding AdxFJ, the .sr_ file name is added to <table>.sr_.v130.
# Uploaded by the console into the export (SVG) directory and run by _adxcreatesrfvalfil.export.ps1:
#   _adxcreatesrf.ps1 <SVG directory> <table>
param($SVGDirectory, $Table)

$base = Join-Path $SVGDirectory $Table
$size = '1K'
$dat = Get-Item -LiteralPath "$base.dat" -ErrorAction SilentlyContinue
if ($dat -and $dat.Length -gt 0) {
    if ($dat.Length -gt 10485760) {
        $mb = if ($dat.Length -ge 2147483648) { 2047 } else { [Math]::Ceiling($dat.Length / 1048576) }
        $size = "${mb}M"
    } else {
        $size = "$([Math]::Ceiling($dat.Length / 1024))K"
    }
}

$latin1 = [System.Text.Encoding]::GetEncoding(28591)
$lines = [System.IO.File]::ReadAllLines("$base.sr_", $latin1)
if ($lines.Count -ge 4) { $lines[3] = "2`t$size`t`t" }
[System.IO.File]::WriteAllLines("$base.srf", $lines, $latin1)
foreach ($line in $lines) {
    if ($line -match 'AdxFJ') { Add-Content -LiteralPath "$base.sr_.v130" -Value "$base.sr_" }
}
