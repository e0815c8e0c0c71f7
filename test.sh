#!/usr/bin/env bash
# Builds every project into bin/ and runs the tests under Mono inside a virtual X display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Garvavia.EmailService.slnx -nologo -v quiet
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/Garvavia.Tests.dll -parallel none -noshadow
