# Sourced by run.sh and test.sh: points Mono and the CUPS clients at the stand-ins in stubs/.
stubs_dir=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
export ALLPRINT_SPOOL=${ALLPRINT_SPOOL:-/tmp/allprint-cups}
export CUPS_SERVER=$ALLPRINT_SPOOL/run/cups.sock
export MONO_CONFIG=$stubs_dir/out/mono.config
export MONO_IOMAP=all
export PATH=$stubs_dir/bin:$PATH
