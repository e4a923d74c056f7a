/*
 * Declares the strings a P3D-specific helper supplies: install path keys, a file token and a
 * command.
 */
namespace STB.SharedComponents
{
    public interface IP3DSimUtils
    {
        string Get32BitInstallPathKey();
        string Get64BitInstallPathKey();
        string GetSimSpecificFileToken();
        string MakeP3dCommand();
    }
}
