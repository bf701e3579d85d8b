#!/usr/bin/env bash
# Installs Debian's 32-bit Mono into .mono32/ (once), builds, then runs under it:
#   ./run.sh test             the xunit tests
#   ./run.sh start ARGS...    the program (example/)
set -euo pipefail
cd "$(dirname "$0")"
m=$PWD/.mono32 a=i386
[ "$(dpkg --print-architecture)" = arm64 ] && a=armhf
if [ ! -x "$m/usr/bin/mono-sgen" ]; then
	dpkg --add-architecture $a
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete libc6:$a libgcc-s1:$a zlib1g:$a libgssapi-krb5-2:$a >/dev/null
	mkdir -p "$m"
	(cd "$m" && apt-get download -qq mono-runtime-sgen:$a mono-runtime-common:$a && for d in *.deb; do dpkg-deb -x "$d" .; done)
	sed "s|\$mono_libdir|$m/usr/lib|g" /etc/mono/config >"$m/config"
fi
dotnet build tests -c Release -v q -nologo >&2
mono() { MONO_IOMAP=all "$m/usr/bin/mono-sgen" --config "$m/config" "$@"; }
case "${1:-}" in
test) mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net462/xunit.console.exe tests/bin/Release/net48/Tests.dll -noappdomain ;;
start) shift; mono example/bin/Release/net48/Example.exe "$@" ;;
*) echo "usage: ./run.sh test | start DIALOG [ACTION ...]" >&2; exit 2 ;;
esac
