#!/usr/bin/env bash
# The printer: Debian's CUPS with the cups-pdf virtual printer as the default queue "PDF".
# A print lands as a PDF file in ~/PDF of the printing user (cups-pdf.conf: Out ${HOME}/PDF).
# Needs root and the packages cups, cups-client and printer-driver-cups-pdf.
set -e
lpstat -r 2>/dev/null | grep -q "scheduler is running" || cupsd
for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "scheduler is running" && break; sleep 0.1; done
lpstat -v PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E
lpadmin -d PDF
