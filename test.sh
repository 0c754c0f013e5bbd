#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono, WinForms under Xvfb.
# Ends with the line "N passed, N failed" and a non-zero exit on any failure.
set -u
cd "$(dirname "$0")"

need=""
for p in mono-devel libmono-system-windows-forms4.0-cil libmono-i18n-cjk4.0-cil libgdiplus xvfb xauth fonts-wqy-microhei; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need || exit 1
fi

if ! dotnet build SyleNo.sln -c Release -nologo -v q; then
    echo "0 passed, 1 failed"
    exit 1
fi

runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=tests/SyleNo.Tests/bin/Release/net48

# The stand-in for the map data server (stubs/MapServer) on the first port from 5180 that it can
# take, with its own working copy of the seed; the tests' SystemConfig.json is pointed at it.
work=$(mktemp -d)
server=
trap 'kill $server 2>/dev/null; rm -rf "$work"' EXIT
for port in $(seq 5180 5199); do
    mono stubs/MapServer/bin/Release/net48/SyleNo.MapServer.exe "$port" stubs/MapServer/bin/Release/net48/Seed "$work/data" >"$work/log" 2>&1 &
    server=$!
    for i in $(seq 100); do
        grep -q listening "$work/log" || ! kill -0 $server 2>/dev/null && break
        sleep 0.1
    done
    grep -q listening "$work/log" && break
    kill $server 2>/dev/null
done
sed -i "s#http://127.0.0.1:[0-9]*/#http://127.0.0.1:$port/#" "$out/SystemConfig.json"

rm -f "$out/results.xml"
xvfb-run -a mono "$runner" "$out/SyleNo.Tests.dll" -noshadow -xml "$out/results.xml"
rc=$?

# The counts on the results' <assembly> element; no results, or a runner that failed with no test
# failed, count as a failure.
count() { grep -o '<assembly [^>]*' "$out/results.xml" 2>/dev/null | grep -o " $1=\"[0-9]*\"" | grep -o '[0-9]*' || echo 0; }
total=$(count total)
failed=$(( $(count failed) + $(count errors) ))
passed=$(( total - failed - $(count skipped) ))
[ "$total" -gt 0 ] || failed=$(( failed + 1 ))
[ "$rc" -eq 0 ] || [ "$failed" -gt 0 ] || failed=1
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
