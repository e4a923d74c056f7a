namespace StbExeConfiguration.Properties
{
    /// <summary>
    /// The user settings of the .exe.config editors.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance =
            (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // The data server starts with the simulator, minimised (StbDsExeConfigFile.AutoMinimize).
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool AutoStartWithSim
        {
            get { return (bool)this["AutoStartWithSim"]; }
            set { this["AutoStartWithSim"] = value; }
        }
    }
}
