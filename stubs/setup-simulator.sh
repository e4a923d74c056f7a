#!/usr/bin/env bash
# Stand-in setup: writes the registry keys (Mono's registry) that point the programs at the
# stand-in simulator install (stubs/sim/FSX) and at the programs' own install folder (out/), and
# puts the stand-in simulator's application data files (stubs/sim/AppData) where the simulator
# keeps them, leaving files that are already there.
#   stubs/setup-simulator.sh [simulator folder] [install folder]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
sim=$(cd "${1:-$here/sim/FSX}" && pwd)
install=$(cd "${2:-$here/../out}" && pwd)
csharp -e "
var fsx = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@\"Software\\Microsoft\\Microsoft Games\\Flight Simulator\\10.0\");
fsx.SetValue(\"AppPath\", \"$sim\"); fsx.Close();
foreach (var app in new[] { \"STB\", \"STB-DS\" }) {
  var stb = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\PelroRo\\\" + app + @\"\\FSX\\V36\");
  stb.SetValue(\"InstallPath\", \"$install\"); stb.Close();
}
print(\"Simulator: $sim\");
print(\"Install:   $install\");"
appdata="${XDG_CONFIG_HOME:-$HOME/.config}/Microsoft/FSX"
mkdir -p "$appdata"
cp -n "$here"/sim/AppData/* "$appdata"/
echo "App data:  $appdata"
