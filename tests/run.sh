#!/usr/bin/env bash
# Builds the library, its example and its tests, then runs the tests under Mono (installed from Debian's
# packages when missing). Ends with the line "N passed, N failed, N skipped".
set -uo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete >/dev/null || exit 1
fi
dotnet build DeviceIOWrapper.slnx -nologo -v q || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
cd tests/DeviceIOWrapper.Tests/bin/Debug/net48
mono "$runner" DeviceIOWrapper.Tests.dll -noappdomain | tee /tmp/deviceio-tests.log
status=${PIPESTATUS[0]}
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/deviceio-tests.log |
    while read -r total errors failed skipped; do
        echo "$((total - errors - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
    done
exit "$status"
