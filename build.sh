#!/usr/bin/env bash
# Installs the Debian packages that are missing, builds everything and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
packages="mono-complete g++ make libopencv-core-dev libopencv-imgproc-dev libopencv-imgcodecs-dev"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
	sudo=; [ "$(id -u)" = 0 ] || sudo=sudo
	$sudo apt-get update && $sudo apt-get install -y --no-install-recommends $missing
fi

dotnet build SWANApplication.sln -c Release
make -C stubs/SWANImageLib
for dir in 003_SWANApplication/bin/Release/net48 tests/bin/Release/net48; do
	cp stubs/SWANImageLib/libSWANImageLib.so "$dir/"
done

runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe)
status=0
rm -f tests/bin/Release/net48/TestResult.xml
(cd tests/bin/Release/net48 && mono "$runner" Tests.dll -noshadow -xml TestResult.xml) || status=$?
python3 - tests/bin/Release/net48/TestResult.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print("%s passed, %s failed" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors"))))
PY
exit $status
