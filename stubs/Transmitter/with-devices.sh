#!/usr/bin/env bash
# Starts the stand-in transmitter (stubs/Transmitter, standing in for the flow transmitters) on
# /tmp/ttyMODBUS with a model 300 at address 1, a 370 at 2 and a 360 (T1) at 3, runs the command
# given as arguments while it serves, and stops it when that command ends.
set -euo pipefail
cd "$(dirname "$0")/../.."
dotnet build stubs/Transmitter -nologo -v q >/dev/null
out="$(mktemp)"
dotnet stubs/Transmitter/bin/Debug/net10.0/TransmitterStandIn.dll /tmp/ttyMODBUS 1=stubs/Transmitter/Devices/M300.txt \
    2=stubs/Transmitter/Devices/M370.txt 3=stubs/Transmitter/Devices/M360.txt >"$out" &
pid=$!
trap 'kill $pid; rm -f "$out"' EXIT
until grep -q ready "$out"; do sleep 0.2; done
"$@"
