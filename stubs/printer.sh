#!/bin/sh
# Printer stand-in: the printer is a device that is not here. This starts CUPS with a default
# queue, HoningPrinter, that writes each job's PostScript to a file instead of paper.
# Run as root. The file is $HONING_PRINTOUT, by default /tmp/honing-printout/printout.ps.
set -e
out="${HONING_PRINTOUT:-/tmp/honing-printout/printout.ps}"
mkdir -p "$(dirname "$out")"
chmod 777 "$(dirname "$out")"
if ! grep -q '^FileDevice Yes' /etc/cups/cups-files.conf; then
    echo 'FileDevice Yes' >> /etc/cups/cups-files.conf
    # A running cupsd reads the setting only when it starts again.
    while pkill -x cupsd; do sleep 0.5; done
fi
pgrep -x cupsd >/dev/null || cupsd
until lpstat -r | grep -qx 'scheduler is running'; do sleep 0.5; done
lpadmin -p HoningPrinter -E -v "file://$out" -m drv:///sample.drv/generic.ppd
lpadmin -d HoningPrinter
