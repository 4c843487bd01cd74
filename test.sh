#!/usr/bin/env bash
# Builds every part and runs all tests under Mono; the Windows Forms ones need a display, so Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Enterprise.slnx -c Release
packages="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"
export MONO_IOMAP=all
# Mono's app domains break now and then on shadow copies and on types loaded by tests running side by side.
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/*/bin/Release/net48/*.Tests.dll -noshadow -parallel none
