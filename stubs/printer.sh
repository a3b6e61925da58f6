#!/bin/sh
# Printer stand-in: the printer is a device that is not here. This starts CUPS with a default
# queue, HoningPrinter, that writes each job's PostScript to a file instead of paper.
# Run as root. The file is $HONING_PRINTOUT, by default /tmp/honing-printout/printout.ps.
set -e
out="${HONING_PRINTOUT:-/tmp/honing-printout/printout.ps}"
mkdir -p "$(dirname "$out")"
chmod 777 "$(dirname "$out")"
grep -q '^FileDevice Yes' /etc/cups/cups-files.conf || echo 'FileDevice Yes' >> /etc/cups/cups-files.conf
pgrep -x cupsd >/dev/null || cupsd
until lpstat -r >/dev/null 2>&1; do sleep 0.5; done
lpadmin -p HoningPrinter -E -v "file://$out" -m drv:///sample.drv/generic.ppd
lpadmin -d HoningPrinter
