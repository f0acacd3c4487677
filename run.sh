#!/usr/bin/env bash
# Builds VibroMonitor and its stand-ins, then runs the tests (./run.sh test) or starts the
# window with the sensor stand-in at the other end of a socat pair (./run.sh start).
set -e
cd "$(dirname "$0")"

gcc -shared -fPIC -O2 -o stubs/SerialPty/libserialpty.so stubs/SerialPty/serialpty.c -ldl
# Lets Mono's SerialPort open a pseudo-terminal (see stubs/SerialPty/serialpty.c).
export LD_PRELOAD=$PWD/stubs/SerialPty/libserialpty.so
[ -n "$DISPLAY" ] || xvfb="xvfb-run -a"

case "$1" in
    test)
        $xvfb dotnet test tests/VibroMonitor.Tests.csproj
        ;;
    start)
        dotnet build -v q VibroMonitor.csproj
        dotnet build -v q stubs/Sensor/Sensor.csproj
        # The program's end is the link COM10 here, the Port box's default.
        rm -f COM10 sensor-port
        socat pty,raw,echo=0,link=COM10 pty,raw,echo=0,link=sensor-port &
        helpers=$!
        trap 'kill $helpers 2>/dev/null' EXIT
        while [ ! -e COM10 ] || [ ! -e sensor-port ]; do sleep 0.1; done
        mono stubs/Sensor/bin/Debug/net48/Sensor.exe sensor-port &
        helpers="$helpers $!"
        $xvfb mono bin/Debug/net48/VibroMonitor.exe
        ;;
    *)
        echo "usage: $0 test|start" >&2
        exit 2
        ;;
esac
