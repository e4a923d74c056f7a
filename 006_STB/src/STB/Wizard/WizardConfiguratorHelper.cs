/*
 * Supplies descriptive text shared by several wizard panels as public static strings. Three of
 * them embed the simulator name from FlightSimulator.GetSimulatorName, inserted in place of {0}.
 */
using STB.Simulator;

namespace STB.Wizard
{
    /// <summary>
    /// Constants used across multiple wizard panels.
    /// </summary>

    public class WizardConfiguratorHelper
    {
        public static string ut2TT = "Configure Flight1 Ultimate Traffic 2 to talk to STB.  Requires UT2 V2.07 or later.";
        /// <summary>
        /// Static initializers run once, when the class is first used, so the simulator name is
        /// fixed at that moment and these strings are not rebuilt if it later changes.
        /// </summary>
        public static string simPluginTT = string.Format("Installs the STB {0} plugin, which provides services such as Delete AI and the traffic slider values.",
                                         FlightSimulator.GetSimulatorName());
        public static string viewAiTT = string.Format("Configures a simulator camera so AI aicraft may be selected for viewing in the main {0} display.",
                                         FlightSimulator.GetSimulatorName());

        public static string compileDbTT = string.Format("Compiles the airport database from the {0} facility description files and traffic schdudles.  The database contains runway and parking information, and traffic schedules and is used to calculate distances and display predicted flights.",
                                           FlightSimulator.GetSimulatorName());

        public static string upgradeIconsTT = "Renames the STB Desktop Icon and the STB Start Button Menu Group from V3.1 to V3.2 (for FSX only).";
    }
}
