#!/usr/bin/env bash
# Builds the solution and runs every test: installs what is missing from Debian's packages,
# starts PostgreSQL and makes the test role and databases, then runs dotnet test.
set -euo pipefail
cd "$(dirname "$0")"
source ./scripts/prepare.sh
prepare_machine
prepare_database pa_local_test local
prepare_database pa_central_test central
dotnet test PantheonSync.slnx
