#!/usr/bin/env bash
# Starts the services and the web server on a fresh Lorlanix database loaded from WDS.sql, lays out
# the PDA client's Config.xml in \Program Files\WDSClient\, and builds and runs the tests under Mono
# (MONO_IOMAP=all, an Xvfb display for the forms, osql.exe on the PATH as stubs/osql/osql).
set -e
cd "$(dirname "$0")/.."
bash scripts/services.sh
mysql -e "DROP DATABASE IF EXISTS Lorlanix; CREATE DATABASE Lorlanix"
mysql Lorlanix < 008_WDSDataBaseInstall/src/WDS.sql
bash scripts/start.sh
mkdir -p "/Program Files/WDSClient"
[ -f "/Program Files/WDSClient/Config.xml" ] || cp 006_PELVAVIOWDSWDSClient/Config.xml "/Program Files/WDSClient/"
. scripts/desktop.sh
MONO_IOMAP=all dotnet test WDS.slnx -m:1
