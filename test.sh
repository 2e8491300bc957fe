#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono with a virtual display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Converter.Tests.csproj -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
set +e
# Now and then a run stalls under Mono (a test's BackgroundWorker completion is posted to the thread
# that made the first form, which no longer pumps): such a run is stopped and run once more. Only
# this script's run is stopped, by the process id it writes to $pidfile.
pidfile="$(mktemp)"
for attempt in 1 2; do
  # The program keeps its settings under the user's configuration folder: each run starts from none.
  export XDG_CONFIG_HOME="$(mktemp -d)"
  timeout 600 xvfb-run -a sh -c 'echo $$ >"$0"; exec mono "$@"' "$pidfile" "$runner" tests/bin/Debug/net48/Converter.Tests.dll -noshadow | tee test-output.log
  status=${PIPESTATUS[0]}
  [ "$status" -ne 124 ] && break
  echo "The test run stalled; running it once more."
  kill "$(cat "$pidfile")" 2>/dev/null || true
done
set -e
summary=$(grep -E 'Total: [0-9]+' test-output.log | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
exit "$status"
