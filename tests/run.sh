#!/bin/bash
# テストの実行: テストクラスごとに別の Mono プロセスで実行する
# (Windows Forms のウィンドウと Program の静的な状態が、別クラスのテストと混ざらないように)
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build tests/f_footmark.Tests.csproj -nologo -v q || exit 1
nPassed=0; nFailed=0
for sClass in $(grep -ho "public class [A-Za-z]*Tests" tests/*.cs | awk '{print $3}'); do
  sOut=$(xvfb-run -a -s "-screen 0 1280x800x24" timeout 600 dotnet test tests/f_footmark.Tests.csproj --no-build \
    --filter "FullyQualifiedName~f_footmark.Tests.$sClass." 2>&1)
  nRc=$?
  echo "$sOut" | grep -E "\[FAIL\]|Error Message|^\s+(Assert|Expected|Actual|Not found)|Passed!|Failed!|Aborted"
  p=$(echo "$sOut" | sed -n 's/.*Passed: *\([0-9]*\).*/\1/p' | tail -1); f=$(echo "$sOut" | sed -n 's/.*Failed: *\([0-9]*\),.*/\1/p' | tail -1)
  nPassed=$((nPassed + ${p:-0})); nFailed=$((nFailed + ${f:-0}))
  if [ $nRc -ne 0 ] && [ "${f:-0}" = "0" ]; then echo "$sClass: test run failed ($nRc)"; nFailed=$((nFailed + 1)); fi
done
echo "$nPassed passed, $nFailed failed"
[ $nFailed -eq 0 ]
