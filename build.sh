#!/usr/bin/env bash
# Builds every part (001, 002, 003 and the stand-ins under stubs/, all referenced by tests/) and the
# examples under examples/ with the dotnet SDK.
#   ./build.sh        build only
#   ./build.sh test   build, then run the xunit tests under Mono and Xvfb; prints "N passed, N failed"
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
for project in tests/Tests.csproj examples/*/*.csproj; do
    [ -f "$project" ] && dotnet build "$project" -nologo -v:q -clp:ErrorsOnly
done
[ "${1:-}" = "test" ] || exit 0

out=tests/bin/Debug
rm -f TestResults.xml
status=0
xvfb-run -a -s "-screen 0 1280x1024x24" mono tools/net48/xunit.console.exe "$out/TigerSwLoadUtils.Tests.dll" \
    -noshadow -xml TestResults.xml "${@:2}" || status=$?
[ -f TestResults.xml ] || { echo "0 passed, 0 failed"; exit 1; }
passed=$(grep -o 'passed="[0-9]*"' TestResults.xml | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' TestResults.xml | head -1 | tr -dc 0-9)
echo "${passed} passed, ${failed} failed"
exit $status
