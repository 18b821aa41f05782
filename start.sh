#!/usr/bin/env bash
# Starts the synchronization service as its user would, on this machine: installs what is missing,
# builds, makes sure PostgreSQL runs and both sample databases exist (kept when they already do),
# starts the PA web API stand-in, then runs the service under mono-service in the foreground.
# Ctrl-C (or SIGTERM) stops the service, then the stand-in.
set -euo pipefail
cd "$(dirname "$0")"
source ./scripts/prepare.sh
prepare_machine
prepare_database pa_local local keep
prepare_database pa_central central keep
dotnet build PantheonSync.slnx -v q -nologo

stub_dir=stubs/PaApiStub/bin/Debug/net48
service_dir=PantheonSync.PaSynchronizationService/bin/Debug/net48
(cd "$stub_dir" && exec setsid mono PaApiStub.exe) &
stub=$!
(cd "$service_dir" && exec setsid mono-service --debug -l:"$PWD/PaSynchronizationService.lock" PaSynchronizationService.exe) &
service=$!

stop() {
    kill -TERM "$service" 2>/dev/null || true
    wait "$service" 2>/dev/null || true
    kill -TERM "$stub" 2>/dev/null || true
    wait "$stub" 2>/dev/null || true
}
trap stop INT TERM
wait "$service" || true
kill -TERM "$stub" 2>/dev/null || true
