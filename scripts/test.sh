#!/usr/bin/env bash
# Builds the solution and runs every test. Installs what a new machine lacks first.
set -euo pipefail
cd "$(dirname "$0")/.."

command -v socat || (apt-get update && apt-get install -y socat)
bash scripts/db.sh
dotnet build DALLALIN.sln -nologo -v q
dotnet test DALLALIN.sln --no-build -nologo --logger "console;verbosity=normal" "$@"
