#!/bin/bash
# Builds the program and the tests, then runs every test under mono in a virtual display.
set -e
cd "$(dirname "$0")"
dotnet build src/GurpsCharacterGenerator.csproj -c Release -nologo -v q
dotnet build tests/GurpsCharacterGenerator.Tests/GurpsCharacterGenerator.Tests.csproj -c Release -nologo -v q
out=tests/GurpsCharacterGenerator.Tests/bin/Release/net48
# the server stand-in on a free port with a temporary store; the program reaches it through http_proxy
store=$(mktemp -d)
coproc STUB { exec python3 stubs/youma-server/youma_server.py --port 0 --store "$store" --quiet; }
read -r port <&"${STUB[0]}"
trap 'kill $STUB_PID 2>/dev/null; rm -rf "$store"' EXIT
export http_proxy=http://127.0.0.1:$port YOUMA_STUB_STORE=$store
set +e
(cd "$out" && timeout 1800 xvfb-run -a -s "-screen 0 1280x1024x24" mono xunit.console.exe GurpsCharacterGenerator.Tests.dll -noshadow -parallel none) | tee /tmp/ho-ycg-test.log
rc=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" /tmp/ho-ycg-test.log | tail -1)
if [ -n "$summary" ]; then
	total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
	failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
	errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
	skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
	echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
fi
exit $rc
