/*
 * Gives IP3DSimUtils its version-1 values: two registry key paths for the install folder and the
 * token used in app data folder names. Command building is delegated to P3dSimulator.
 */
using Microsoft.Win32;

namespace STB.SharedComponents
{
    public class P3DV1SimUtils : IP3DSimUtils
    {
        public string Get32BitInstallPathKey()
        {
            return @"SOFTWARE\LockheedMartin\Prepar3D";
        }

        public string Get64BitInstallPathKey()
        {
            // Wow6432Node is where 32-bit registrations appear when read from 64-bit Windows.
            return @"SOFTWARE\Wow6432Node\LockheedMartin\Prepar3D";
        }

        public string GetSimSpecificFileToken()
        {
            return "Prepar3D";
        }

        public string MakeP3dCommand()
        {
            return P3dSimulator.MakeP3dCommand();
        }
    }
}
