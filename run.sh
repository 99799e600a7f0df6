#!/bin/bash
# Starts the program: builds it, starts the fixture stand-in (stubs/fixture, a DL2 media server on 127.0.0.1),
# then runs the content management application under Mono on $DISPLAY, or on a new Xvfb where none is set.
set -e
cd "$(dirname "$0")"
dotnet build ValvinixDL2.slnx -nologo -v q
bash stubs/fixture/start.sh start
if [ -z "$DISPLAY" ]; then
	Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
	export DISPLAY=:99
	sleep 1
fi
cd Valvinix.DL2.Management.Server/bin/Debug
MONO_IOMAP=all exec mono Valvinix.DL2.Management.Server.exe
