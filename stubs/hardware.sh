#!/bin/bash
# Stand-in for what Windows writes at every boot under
# HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0: this machine's processor name
# and MHz, as lscpu shows them, written into Mono's machine registry (which has no HARDWARE hive).
set -euo pipefail
dir="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/hardware/description/system/centralprocessor/0"
cpu=$(LC_ALL=C lscpu)
name=$(sed -n 's/^Model name: *//p' <<< "$cpu" | head -n 1 | sed 's/&/\&amp;/g; s/</\&lt;/g; s/>/\&gt;/g')
mhz=$(sed -n 's/^CPU MHz: *//p' <<< "$cpu" | head -n 1)
if [ -z "$mhz" ]; then
    mhz=$(sed -n 's/^CPU max MHz: *//p' <<< "$cpu" | head -n 1)
fi
mkdir -p "$dir"
printf '<values>\n<value name="~MHz" type="int">%.0f</value>\n<value name="ProcessorNameString" type="string">%s</value>\n</values>\n' \
    "${mhz:-0}" "$name" > "$dir/values.xml"
