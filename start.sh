#!/bin/bash
# Starts the server stand-in (stubs/youma-server) and the program, which reaches it through http_proxy.
# Port: YOUMA_STUB_PORT (default 8780). The stand-in stops when the program ends.
cd "$(dirname "$0")"
exe=src/bin/Release/net48/GurpsCharacterGenerator.exe
if [ ! -f "$exe" ]; then
	dotnet build src/GurpsCharacterGenerator.csproj -c Release -nologo -v q || exit 1
fi
port=${YOUMA_STUB_PORT:-8780}
python3 stubs/youma-server/youma_server.py --port "$port" --quiet > /dev/null &
stub=$!
trap 'kill $stub 2>/dev/null' EXIT
sleep 1
if [ -n "$DISPLAY" ]; then
	http_proxy=http://127.0.0.1:$port mono "$exe"
else
	http_proxy=http://127.0.0.1:$port xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe"
fi
