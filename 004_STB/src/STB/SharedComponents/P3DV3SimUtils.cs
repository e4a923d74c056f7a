/*
 * Gives IP3DSimUtils its version-3 values: two install-path registry keys and the folder token.
 * MakeP3dCommand defers to P3dSimulator.
 */
using Microsoft.Win32;

namespace STB.SharedComponents
{
    public class P3DV3SimUtils : IP3DSimUtils
    {
        public string Get32BitInstallPathKey()
        {
            // Registry key names are case-insensitive, so the lowercase v here need not match the
            // token's V.
            return @"SOFTWARE\Lockheed Martin\Prepar3D v3";
        }

        public string Get64BitInstallPathKey()
        {
            return @"SOFTWARE\Wow6432Node\Lockheed Martin\Prepar3D v3";
        }

        public string GetSimSpecificFileToken()
        {
            return "Prepar3D V3";
        }

        public string MakeP3dCommand()
        {
            return P3dSimulator.MakeP3dCommand();
        }
    }
}
