#!/bin/sh
# Starts DalroVik against the stand-in cloud server (stubs/CloudServer; not the real service):
# builds the stand-in if needed, starts it on 127.0.0.1 and a free port (or $PORT) with a data folder
# ($1, default ~/.dalrovik-data), writes DocumentRoot and TSID into Mono's registry (HKLM, kept under
# /etc/mono/registry), runs the client, and stops the stand-in when the client exits.
# Accounts come from the data folder: see README (seed command).
set -e
cd "$(dirname "$0")"
DATA="${1:-$HOME/.dalrovik-data}"
SERVER=stubs/CloudServer/bin/Debug/CloudServer.exe
[ -f "$SERVER" ] || dotnet build stubs/CloudServer/CloudServer.csproj >/dev/null
mkdir -p "$DATA"
rm -f "$DATA/url"
mono "$SERVER" serve --data "$DATA" --port "${PORT:-0}" --register &
SERVER_PID=$!
trap 'kill $SERVER_PID 2>/dev/null' EXIT INT TERM
while [ ! -s "$DATA/url" ]; do kill -0 $SERVER_PID; sleep 0.2; done
echo "stand-in cloud server at $(cat "$DATA/url"), data in $DATA"
# Acrobat Reader stand-in: registered under App Paths, where the print code looks for it. The client runs
# from its own folder, where it starts PdfInfo.exe by name.
mono DalroVik/bin/Debug/AcroRd32.exe --register
cd DalroVik/bin/Debug && MONO_IOMAP=all mono DalroVik.exe
