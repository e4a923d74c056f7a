namespace STB.Utilities.Properties
{
  /// <summary>
  /// The user settings of this library's classes.
  /// </summary>
  internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
  {
    private static readonly Settings defaultInstance =
      ( Settings ) global::System.Configuration.ApplicationSettingsBase.Synchronized( new Settings() );

    public static Settings Default
    {
      get { return defaultInstance; }
    }

    // True once the user ticked "don't show again" on the FSX / FSX-SE co-existence warning.
    [global::System.Configuration.UserScopedSetting()]
    [global::System.Configuration.DefaultSettingValue( "False" )]
    public bool SteamCoExistanceWarning
    {
      get { return ( bool ) this["SteamCoExistanceWarning"]; }
      set { this["SteamCoExistanceWarning"] = value; }
    }
  }
}
