#!/usr/bin/env bash
# Builds everything and runs the tests under Mono, Xvfb and the zh_CN.GB2312 locale.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build ERP.slnx -nologo -v q
export LANG=zh_CN.GB2312 LC_ALL=zh_CN.GB2312 MONO_IOMAP=all
runner=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe
status=0
xvfb-run -a mono "$runner" bin/Tests.dll -noshadow -xml bin/results.xml "$@" || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as t
a = t.parse("bin/results.xml").getroot().find("assembly")
print(f"{int(a.get('passed'))} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
exit $status
