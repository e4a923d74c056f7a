/*
 * Lets callers get registry install keys and a file token for each Prepar3D version.
 */
namespace RALNEVAN.SharedComponents
{
    public interface IP3dSimulator
    {
        string Get32BitInstallPathKey();
        string Get64BitInstallPathKey();
        string GetSimSpecificFileToken();
    }
} // namespace RALNEVAN.SharedComponents
