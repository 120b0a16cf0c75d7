#!/usr/bin/env bash
# Stand-in: prepares, for a -local run of the console, a fresh APPDATA folder holding a copy of the
# stand-in administration installation kept beside this script, plus a console config home, and
# prints the APPDATA folder. Start (from the repo root, after the console is built into bin/):
#   export APPDATA=$(bash stubs/adxadmin-home/appdata.sh)
#   cd bin && xvfb-run -a mono Console.exe -local -confighome:$APPDATA/console
# - The admin home is where the console's own code looks for it under this APPDATA
#   (LocalFSServer.AdxAdminHomeDir, asked through mono's csharp shell from bin/Console.exe), so no
#   folder name is written here.
# - Everything beside this script except appdata.sh and console/ (inst/, tmp/, the component
#   folders) is copied there; console/ (adxaccounts.xml and the modules' lists) is copied to
#   $APPDATA/console. A copy, not a link: the console writes into both (scripts in tmp/, saved
#   lists), and the repo stays untouched.
# - In the copies @ADMINHOME@ becomes the admin home, @HOSTNAME@ this machine's name (the account
#   that ClientBuilder.UseLocal treats as local) and @USER@ the current user.
set -eu
here=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
bin=$(cd "$here/../.." && pwd)/bin
if [ ! -f "$bin/Console.exe" ]; then
  echo "appdata.sh: $bin/Console.exe not found; build the console first" >&2
  exit 1
fi

appdata=$(mktemp -d "${TMPDIR:-/tmp}/console-appdata.XXXXXX")

# Ask the console's code where the admin home lies under this APPDATA. The object is made without
# running a constructor, so nothing connects or writes; the csharp shell runs in bin/ so that the
# console finds its log4net.xml there, and its start-up lines are filtered out.
adminhome=$(cd "$bin" && APPDATA="$appdata" csharp -r:Console.exe -e '
  var fs = (BeldeLix.Console.Comm.Client.LocalFSServer)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(BeldeLix.Console.Comm.Client.LocalFSServer));
  System.Console.WriteLine("ADMINHOME=" + fs.AdxAdminHomeDir);' </dev/null | sed -n 's/^ADMINHOME=//p' | tail -n 1)
case "$adminhome" in
  "$appdata"/*) ;;
  "")
    echo "appdata.sh: could not ask bin/Console.exe for the admin home (csharp failed)" >&2
    rm -rf "$appdata"
    exit 1;;
  *)
    # A bootstrap file on this machine names another admin home: leave that installation alone.
    echo "appdata.sh: the console takes its admin home from '$adminhome', not from under $appdata" >&2
    rm -rf "$appdata"
    exit 1;;
esac

mkdir -p "$adminhome" "$appdata/console"
for f in "$here"/*; do
  case "${f##*/}" in
    appdata.sh|console) ;;
    *) cp -R "$f" "$adminhome/";;
  esac
done
cp "$here"/console/*.xml "$appdata/console/"

# Fill in the templates (sed replacement text: escape \, & and the | delimiter).
esc() { printf '%s' "$1" | sed -e 's/[\\&|]/\\&/g'; }
host=$(uname -n)
user=$(id -un)
grep -rlE '@(ADMINHOME|HOSTNAME|USER)@' "$adminhome" "$appdata/console" | while IFS= read -r f; do
  sed -i -e "s|@ADMINHOME@|$(esc "$adminhome")|g" -e "s|@HOSTNAME@|$(esc "$host")|g" \
         -e "s|@USER@|$(esc "$user")|g" "$f"
done

echo "$appdata"
