#!/usr/bin/env bash
# Starts the services, loads a fresh Lorlanix database from WDS.sql, builds and runs the tests.
set -e
cd "$(dirname "$0")/.."
bash scripts/services.sh
mysql -e "DROP DATABASE IF EXISTS Lorlanix; CREATE DATABASE Lorlanix"
mysql Lorlanix < 008_WDSDataBaseInstall/src/WDS.sql
dotnet test WDS.slnx
