#!/bin/sh
# Stand-in for the transmitter's USB drive (a device, not rebuilt): copies the sample drive
# in stubs/drive to a fresh temporary folder, bind-mounts that at /mnt/transmitter inside its
# own mount namespace (unshare -m), and runs the given command there; the mount ends with the
# command. Needs root. The command gets TX_DRIVE (the mount point) and TX_SAMPLE (stubs/drive).
# Usage: stubs/plug-in.sh COMMAND [ARGS...]
here=$(cd "$(dirname "$0")" && pwd)
copy=$(mktemp -d)
cp -R "$here/drive/." "$copy"
mkdir -p /mnt/transmitter
export TX_DRIVE=/mnt/transmitter TX_SAMPLE="$here/drive"
unshare -m sh -c 'mount --bind "$0" "$TX_DRIVE" && "$@"' "$copy" "$@"
rc=$?
rm -rf "$copy"
exit $rc
