#!/usr/bin/env bash
# Stand-in for the federal portal and regional centre (РЦОИ) servers: trusts the localhost
# certificate, builds StandInServers and runs it in the foreground (Ctrl+C stops it).
# Usage: start.sh [--data DIR] [--seed FILE] [--federal-port N] [--reserve-port N]
#                 [--full-packages-port N] [--region-port N]
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"

bash "$here/trust-localhost.sh"
dotnet build "$here/StandInServers.csproj" -nologo -clp:ErrorsOnly -v quiet
exec mono "$here/bin/Debug/net48/StandInServers.exe" "$@"
