#!/usr/bin/env bash
# Installs the PDA client (006) and its config tool (007) where the device keeps them,
# \Program Files\WDSClient\ (/Program Files/WDSClient here), and runs one of them with mono:
#   bash scripts/client.sh          the ordering client, WDSClient.exe
#   bash scripts/client.sh config   the config tool, WDSClientConfig.exe
# It starts the services first (scripts/services.sh) and, without a DISPLAY, Xvfb on :99. Config.xml points at this machine's web server
# (scripts/start.sh) until the config tool changes it.
set -e
cd "$(dirname "$0")/.."
bash scripts/services.sh
dotnet build 006_PELVAVIOWDSWDSClient/WDSClient.csproj -v q -nologo >/dev/null
dotnet build 007_WDSClientConfig/WDSClientConfig.csproj -v q -nologo >/dev/null
DIR="/Program Files/WDSClient"
mkdir -p "$DIR"
cp 007_WDSClientConfig/bin/Debug/*.exe 007_WDSClientConfig/bin/Debug/*.dll "$DIR/"
cp 006_PELVAVIOWDSWDSClient/bin/Debug/*.exe 006_PELVAVIOWDSWDSClient/bin/Debug/*.dll "$DIR/"
[ -f "$DIR/Config.xml" ] || cp 006_PELVAVIOWDSWDSClient/Config.xml "$DIR/"
. scripts/desktop.sh
cd "$DIR"
if [ "$1" = "config" ]; then exec env MONO_IOMAP=all mono WDSClientConfig.exe; fi
exec env MONO_IOMAP=all mono WDSClient.exe
