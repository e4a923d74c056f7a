/*
 * Gives the Prepar3D V2 install-path registry keys, whose vendor part contains a space, unlike V1.
 * Also gives the folder token "Prepar3D V2" used in app-data and My Documents paths.
 */
using STB.Simulator;
using STB.Messages;

namespace STB.Utilities
{
	/// <summary>
	/// Represents a Prepar3D V2 simulator.
	/// </summary>
    public class P3dV2Simulator : IP3dSimulator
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
            return "Prepar3D V2";
        }
    }
}
