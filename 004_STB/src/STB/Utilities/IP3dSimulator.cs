namespace STB.Utilities
{
  /// <summary>
  /// Implemented by Sim Specific classes to return their P3d Registry key.
  /// </summary>
  public interface IP3dSimulator
  {
    /// <summary>
    /// Returns the registry key for 32 bit installs.
    /// </summary>
    string Get32BitInstallPathKey();

    string Get64BitInstallPathKey();

    string GetSimSpecificFileToken();
  }
}
