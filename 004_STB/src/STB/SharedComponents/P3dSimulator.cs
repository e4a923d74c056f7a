/*
 * Builds the simulator launch command from the shared FileHelper's install path with the
 * executable name appended; it returns null when no install path is known.
 */
using Microsoft.Win32;

namespace STB.SharedComponents
{
    public class P3dSimulator
    {
        #region P3D Command Construction.
        public static string MakeP3dCommand()
        {
            FileHelper fileHelper = FileHelper.Instance;
            
            string p3dInstallPath = fileHelper.GetSimInstallPath();
            if (p3dInstallPath == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("P3dSimulatorUtilities.MakeP3dCommand: Cannot find simulator install path.");
                }
                return null;
            }

            // Plain concatenation, so the install path must already end with a separator:
            // "C:\Sim\" plus "app.exe" gives "C:\Sim\app.exe".
            string command = p3dInstallPath + FlightSimulator.GetSimulatorExe();
            return command;
        }
        #endregion
    }
}
