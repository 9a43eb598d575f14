#!/usr/bin/env bash
# The README's test command: installs the Debian packages, builds both programs and the tests,
# and runs the tests under Xvfb with Mono.
set -euo pipefail
cd "$(dirname "$0")"
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-runtime mono-devel libmono-system-windows-forms4.0-cil libgdiplus \
    xvfb xauth ffmpeg gcc fonts-dejavu-core fonts-wqy-microhei poppler-utils >/dev/null
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
out=tests/bin/Debug/net48
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe)
export MONO_IOMAP=all ZENVITOR_DATA="$(mktemp -d)" PATH="$PWD/stubs/explorer:$PATH"
status=0
(cd "$out" && xvfb-run -a -s "-screen 0 1280x800x24" mono "$runner" Tests.dll -noshadow -xml "$ZENVITOR_DATA/results.xml") || status=$?
python3 - "$ZENVITOR_DATA/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors'))} failed, {a.get('skipped')} skipped")
PY
exit $status
