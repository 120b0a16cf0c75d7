# Gives a SQL Server instance a server certificate, so that the encrypted ODBC connections of the
# runtimes (Encrypt, HostNameInCertificate, TrustServerCertificate) can be made.
# Saved by the console for the administrator, who runs it as an administrator on the SQL Server host:
#   .\SqlCertMgr.ps1 [-InstanceName MSSQLSERVER] [-DnsName <host FQDN>] [-ExportFile <file.cer>]
# It creates a certificate for the host name in LocalMachine\My, lets the instance's service account
# read its private key, sets it as the instance's certificate, exports its public part (to import
# into the Trusted Root store of the runtime servers) and restarts the instance.
param(
    [string]$InstanceName = 'MSSQLSERVER',
    [string]$DnsName = [System.Net.Dns]::GetHostEntry($env:COMPUTERNAME).HostName,
    [string]$ExportFile = (Join-Path (Get-Location) ($DnsName + '.cer'))
)
$ErrorActionPreference = 'Stop'

$cert = New-SelfSignedCertificate -DnsName $DnsName, $env:COMPUTERNAME -CertStoreLocation Cert:\LocalMachine\My `
    -KeyExportPolicy Exportable -KeySpec KeyExchange -KeyLength 2048 -NotAfter (Get-Date).AddYears(5) `
    -Provider 'Microsoft RSA SChannel Cryptographic Provider' -TextExtension @('2.5.29.37={text}1.3.6.1.5.5.7.3.1')
Write-Output "Certificate $($cert.Thumbprint) created for $DnsName"

$serviceName = if ($InstanceName -eq 'MSSQLSERVER') { 'MSSQLSERVER' } else { 'MSSQL$' + $InstanceName }
$account = (Get-CimInstance Win32_Service -Filter "Name='$serviceName'").StartName
$keyFile = Join-Path $env:ProgramData ('Microsoft\Crypto\RSA\MachineKeys\' + $cert.PrivateKey.CspKeyContainerInfo.UniqueKeyContainerName)
icacls $keyFile /grant "${account}:R" | Out-Null
Write-Output "Private key readable by $account"

$instanceId = (Get-ItemProperty 'HKLM:\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL').$InstanceName
Set-ItemProperty "HKLM:\SOFTWARE\Microsoft\Microsoft SQL Server\$instanceId\MSSQLServer\SuperSocketNetLib" `
    -Name Certificate -Value $cert.Thumbprint.ToLower()
Write-Output "Certificate set for instance $InstanceName ($instanceId)"

Export-Certificate -Cert $cert -FilePath $ExportFile | Out-Null
Write-Output "Public certificate exported to $ExportFile"

Restart-Service -Name $serviceName -Force
Write-Output "Service $serviceName restarted"
