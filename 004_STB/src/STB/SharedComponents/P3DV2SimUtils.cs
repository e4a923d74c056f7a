/*
 * Gives IP3DSimUtils its version-2 values: two install-path registry keys and the folder token.
 * MakeP3dCommand defers to P3dSimulator.
 */
using Microsoft.Win32;

namespace STB.SharedComponents
{
    public class P3DV2SimUtils : IP3DSimUtils
    {
        public string Get32BitInstallPathKey()
        {
            return @"SOFTWARE\Lockheed Martin\Prepar3D V2";
        }

        public string Get64BitInstallPathKey()
        {
            return @"SOFTWARE\Wow6432Node\Lockheed Martin\Prepar3D V2";
        }

        public string GetSimSpecificFileToken()
        {
            // Used as a folder name, both under the app data roots and in the documents token.
            return "Prepar3D V2";
        }

        public string MakeP3dCommand()
        {
            return P3dSimulator.MakeP3dCommand();
        }
    }
}
