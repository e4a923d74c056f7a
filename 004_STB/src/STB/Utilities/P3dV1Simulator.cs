/*
 * Gives the Prepar3D V1 install-path registry keys (the Wow6432Node form for 64-bit Windows) and
 * the folder token "Prepar3D" used in app-data and My Documents paths.
 */
using STB.Simulator;
using STB.Messages;

namespace STB.Utilities
{
	/// <summary>
	/// Represents a Prepar3D V1 simulator.
	/// </summary>
    public class P3dV1Simulator : IP3dSimulator
    {
        public string Get32BitInstallPathKey()
        {
            return @"SOFTWARE\LockheedMartin\Prepar3D";
        }

        public string Get64BitInstallPathKey()
        {
            return @"SOFTWARE\Wow6432Node\LockheedMartin\Prepar3D";
        }

        public string GetSimSpecificFileToken()
        {
            return "Prepar3D";
        }
    }
}
