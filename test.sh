#!/bin/bash
# Installs what is missing, builds the site and runs its tests.
set -e
cd "$(dirname "$0")"
dpkg -s mono-complete >/dev/null 2>&1 || { apt-get update && apt-get install -y mono-complete; }
dotnet test tests
