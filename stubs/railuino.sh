#!/usr/bin/env bash
# STAND-IN for the Railuino device (an Arduino that drives the track over CAN); it is not rebuilt.
# Makes a virtual serial port (default /dev/ttyACM0, or the path given) and prints each command
# line that RailuinoGUI writes to it, as the Arduino would receive it. Needs socat.
# Mono 6.8 opens the port only with ptyioctl.so preloaded (see ptyioctl.c and README.md).
port="${1:-/dev/ttyACM0}"
exec socat -u "pty,raw,echo=0,link=$port" STDOUT
