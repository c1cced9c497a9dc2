#!/usr/bin/env bash
# Starts WDS on this machine: MariaDB and CUPS (scripts/services.sh), then builds the system and serves
# the web service (and the admin site) through nginx and fastcgi-mono-server4 at
# http://localhost/WDSWebService/WDSWebServiceManage.asmx. The sites are laid out where the installer
# writes their Web.Config: C:/Inetpub/wwwroot below the repository root. Safe to run again.
set -e
cd "$(dirname "$0")/.."
bash scripts/services.sh
mysql -e "SELECT 1 FROM Lorlanix.U_User LIMIT 1" >/dev/null 2>&1 || {
	mysql -e "CREATE DATABASE IF NOT EXISTS Lorlanix"
	mysql Lorlanix < 008_WDSDataBaseInstall/src/WDS.sql
}
dotnet build WDS.slnx -v q -nologo

mkdir -p "C:/Inetpub/wwwroot"
ln -sfn "$PWD/011_WDSWebService/site" "C:/Inetpub/wwwroot/WDSWebService"
ln -sfn "$PWD/005_PELVAVIOWDSWDSAdmin/site" "C:/Inetpub/wwwroot/WDSAdmin"
apps="/WDSWebService:$PWD/011_WDSWebService/site,/WDSAdmin:$PWD/005_PELVAVIOWDSWDSAdmin/site"

if pkill -9 -f fastcgi-mono-server4; then
	for i in $(seq 30); do pgrep -f fastcgi-mono-server4 >/dev/null || break; sleep 1; done
fi
rm -f /tmp/wds-fastcgi.socket
(MONO_IOMAP=all setsid fastcgi-mono-server4 /applications=$apps /socket=unix:/tmp/wds-fastcgi.socket >/tmp/wds-fastcgi.log 2>&1 &)
for i in $(seq 30); do [ -S /tmp/wds-fastcgi.socket ] && break; sleep 1; done
chmod 666 /tmp/wds-fastcgi.socket
[ -f /tmp/wds-nginx.pid ] && nginx -p "$PWD" -c scripts/nginx.conf -s stop 2>/dev/null || true
sleep 1
nginx -p "$PWD" -c scripts/nginx.conf
for i in $(seq 60); do
	curl -s -o /dev/null -w "%{http_code}" "http://localhost/WDSWebService/WDSWebServiceManage.asmx?wsdl" | grep -q 200 && break
	sleep 1
done
echo "WDS web service: http://localhost/WDSWebService/WDSWebServiceManage.asmx"
