#!/usr/bin/env bash
# Runs the database installer (008) as its users do: the services and the web sites up
# (scripts/start.sh), the installer under Xvfb (when there is no DISPLAY) with MONO_IOMAP=all from the
# repository root, so that C:\Inetpub\wwwroot\... reaches the sites' Web.Config, and osql.exe on the
# PATH as the stand-in stubs/osql/osql.
set -e
cd "$(dirname "$0")/.."
bash scripts/start.sh
. scripts/desktop.sh
exec env MONO_IOMAP=all mono 008_WDSDataBaseInstall/bin/Debug/WDSDataBaseInstall.exe
