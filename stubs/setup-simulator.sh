#!/usr/bin/env bash
# Stand-in setup: writes the registry keys (Mono's registry) that point the programs at the
# stand-in simulator install (stubs/sim/FSX), at the programs' own install folder (out/) and at the
# C++ 2008 runtime that Windows lists as installed; puts
# the stand-in simulator's application data files (stubs/sim/AppData: Cameras.cfg, dll.xml,
# exe.xml, simconnect.xml, fsx.cfg) where the simulator keeps them, leaving files that are already
# there, and its Scenery.cfg in the shared application data folder; makes the stand-in traffic BGL and
# builds the sample UT2 schedule databases (stubs/ut2/*.sql) into the simulator's UT2 folder.
#   stubs/setup-simulator.sh [simulator folder] [install folder]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
sim=$(cd "${1:-$here/sim/FSX}" && pwd)
install=$(cd "${2:-$here/../out}" && pwd)
ut2="$sim/Flight One Software/Ultimate Traffic 2"
for db in UT2Daily UT2Weekly; do
  rm -f "$ut2/$db.db"
  cat "$here/ut2/schema.sql" "$here/ut2/$db.sql" | sqlite3 "$ut2/$db.db"
done
csharp -e "
var fsx = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@\"Software\\Microsoft\\Microsoft Games\\Flight Simulator\\10.0\");
fsx.SetValue(\"AppPath\", \"$sim\"); fsx.Close();
foreach (var app in new[] { \"STB\", \"STB-DS\" }) {
  var stb = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\PelroRo\\\" + app + @\"\\FSX\\V36\");
  stb.SetValue(\"InstallPath\", \"$install\"); stb.Close();
}
// The Microsoft C++ 2008 runtime, as Windows lists it installed (the simulator plug-in needs it).
var vc = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Microsoft Visual C++ 2008 Redistributable\");
vc.SetValue(\"DisplayName\", \"Microsoft Visual C++ 2008 Redistributable - x86\"); vc.Close();
print(\"Simulator: $sim\");
print(\"Install:   $install\");"
appdata="${XDG_CONFIG_HOME:-$HOME/.config}/Microsoft/FSX"
mkdir -p "$appdata" /usr/share/Microsoft/FSX
cp -n "$here"/sim/AppData/* "$appdata"/
cp "$here/sim/ProgramData/Microsoft/FSX/Scenery.cfg" /usr/share/Microsoft/FSX/
echo "App data:  $appdata"
mkdir -p "$sim/Addon Scenery/Traffic/scenery"
python3 "$here/make-traffic-bgl.py" "$sim/Addon Scenery/Traffic/traffic.txt" "$sim/Addon Scenery/Traffic/scenery/traffic.bgl"
