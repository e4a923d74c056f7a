/*
 * Two implementations of the Prepar3D lookup interface, one for each version, each returning fixed
 * registry key paths and a file token.
 */
namespace RALNEVAN.SharedComponents
{
    public class P3dV1Simulator : IP3dSimulator
    {
        #region FUNCTIONS

        public string  Get32BitInstallPathKey()
        {
            // The vendor segment has no space here but has one in the V2 keys, so the paths cannot
            // be built from one template.
            return @"SOFTWARE\LockheedMartin\Prepar3D";
        } // Get32BitInstallPathKey

        public string  Get64BitInstallPathKey()
        {
            // Same path as the 32-bit key, placed under the Wow6432Node branch.
            return @"SOFTWARE\Wow6432Node\LockheedMartin\Prepar3D";
        } // Get64BitInstallPathKey

        public string GetSimSpecificFileToken()
        {
            return "Prepar3D";
        } // GetSimSpecificFileToken

        #endregion FUNCTIONS
    } // class P3dV1Simulator

    public class P3dV2Simulator : IP3dSimulator
    {
        #region FUNCTIONS

        public string Get32BitInstallPathKey()
        {
            return @"SOFTWARE\Lockheed Martin\Prepar3D V2";
        } // Get32BitInstallPathKey

        public string Get64BitInstallPathKey()
        {
            return @"SOFTWARE\Wow6432Node\Lockheed Martin\Prepar3D V2";
        } // Get64BitInstallPathKey

        public string GetSimSpecificFileToken()
        {
            return "Prepar3D V2";
        } // GetSimSpecificFileToken

        #endregion FUNCTIONS
    } // class P3dV2Simulator

} // namespace RALNEVAN.SharedComponents
