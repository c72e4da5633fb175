#!/bin/sh
# Builds, then runs the program through stubs/start against the stand-ins.
cd "$(dirname "$0")"
dotnet build src -v q >/dev/null || exit 1
exe=src/bin/Debug/net48/Setup.exe
pass=0 fail=0
result() { if [ $? = 0 ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi; }

rm -f $exe
! SETUP_DOWNLOAD=http://127.0.0.1:8765/none stubs/start >/dev/null 2>&1 && pgrep -x -r R,S EXCEL >/dev/null
result "a failed download leaves EXCEL running"

stubs/EXCEL &
out=$(stubs/start 2>&1)
[ "$out" = "Setup.exe started" ] && cmp -s $exe stubs/Setup.exe && ! pgrep -x -r R,S EXCEL >/dev/null
result "downloads and starts Setup.exe, ends every EXCEL"

echo "$pass passed, $fail failed"
[ $fail = 0 ]
