/*
 * Edits the .config file of UT2Services.exe, which sits under the folder returned by FileHelper's
 * GetSimInstallPath. The file holds two app settings for a hotkey and its menu text, plus a client
 * endpoint whose host and port are exposed here. Load finds the file, returns quietly when it is
 * absent, and caches the settings collection, the endpoint element and their values in fields.
 * Update changes those elements in place and saves the same configuration object, so it relies on
 * a Load that reached the settings. AreSettingsSaved compares the fields with a fresh instance,
 * and Reset clears the hotkey and sets a fixed host and port.
 */
using System;
using System.Configuration;
using System.ServiceModel.Configuration;

using STB.Utilities;
using STB.Messages;

namespace STB.ExeConfig
{
    /// <summary>
    /// Summary description for Ut2ExeConfigFile.
    /// </summary>
    public class Ut2ExeConfigFile
    {
        public const string UT2_EXE_FILE = "UT2Services.exe";

        public const string DEFAULT_STB_HOST = "localhost";
        public const int DEFAULT_TRANSMISSION_PORT = 31123;
        public const string DEFAULT_HOTKEY = "ctrl+shift+S";
        public const string DEFAULT_HOTKEY_TEXT = "Toggle Transmissions to STB";
        /// <summary>
        /// Load stores this in both the hotkey and menu fields when the settings are incomplete,
        /// and AreSettingsSaved then compares it like any other value.
        /// </summary>
        public const string MISSING_CONFIG = "Missing";

        private const string HOTKEY_CONFIG_KEY = "hkSendToSTB";
        private const string SIM_MENU_CONFIG_KEY = "STBMenuPrompt";

        /// <summary>
        /// When Load returns early, the strings stay null and the port stays 0. Host and port also
        /// stay unset when the settings are incomplete.
        /// </summary>
        private string _transmissionMenu;
        private string _transmissionHotKey;
        private string _stbHost;
        private int _transmissionPort;

        private KeyValueConfigurationCollection _settings;
        private ChannelEndpointElement _endPoint;

        private System.Configuration.Configuration _config;

        public string transmissionMenu { get { return _transmissionMenu; } }
        public string transmissionHotKey { get { return _transmissionHotKey; } }
        public string stbHost { get { return _stbHost; } }
        public int transmissionPort { get { return _transmissionPort; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public Ut2ExeConfigFile()
        {
            Load();
        }

        //
        // Does the file exist?
        //
        public bool Exists()
        {
            string ut2FilePath = GetPath();
            // Null means no install path was found. The check is on the executable file, not on
            // its .config.
            if (ut2FilePath == null) return false;
            return System.IO.File.Exists(ut2FilePath);
        }

        //
        // Get my path.  This is where the FileHelper comes in.
        //
        public static string GetPath()
        {
            FileHelper fileHelper = FileHelper.Instance;

            if (TraceLog.isActive) TraceLog.Write("UT2ExeConfigFile.GetPath(): FileHelperFactory vended type: " + fileHelper.ToString());
            string simPath = fileHelper.GetSimInstallPath();
            
            if (simPath == null)
                return null;

            // No separator is inserted after the install path, so the result is a usable path only
            // when that path ends with a backslash.
            return string.Format("{0}Flight One Software\\Ultimate Traffic 2\\{1}",simPath,UT2_EXE_FILE);
        }

        /// <summary>
        /// Load configuration file into class fields
        /// </summary>
        public void Load()
        {
            string ut2ConfigPath = GetPath();
            // Both early returns leave _config and _settings null. Update and isSettingsFileValid
            // read _settings, so Update must follow a Load that opened the file.
            if (ut2ConfigPath == null) return;

            if (!System.IO.File.Exists(ut2ConfigPath))
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("UT2ExeConfigFile.Load: Could not find UT2 Configuration File {0}", ut2ConfigPath));
                return;
            }

            if (TraceLog.isActive) TraceLog.Write(string.Format("UT2ExeConfigFile.Load: Loading UT2 Configuration File {0}", ut2ConfigPath));
            _config = System.Configuration.ConfigurationManager.OpenExeConfiguration(ut2ConfigPath);
            _settings = _config.AppSettings.Settings;

            // If this is a bad configuration file....
            if (!isSettingsFileValid())
            {
                _transmissionHotKey = MISSING_CONFIG;
                _transmissionMenu = MISSING_CONFIG;
                if (TraceLog.isActive) TraceLog.Write("UT2ExeConfigFile.Load:  Unable to locate application settings section.");
                return;
            }

            // Both keys are known to be present at this point, so neither indexer returns null.
            _transmissionHotKey = _settings[HOTKEY_CONFIG_KEY].Value;
            _transmissionMenu = _settings[SIM_MENU_CONFIG_KEY].Value;

            ConnectionStringSettingsCollection notUsed = _config.ConnectionStrings.ConnectionStrings;
            ClientSection clientSection = ServiceModelSectionGroup.GetSectionGroup(_config).Client;
            ChannelEndpointElementCollection endPoints = clientSection.Endpoints;
            // Only the first client endpoint is read, and Update rewrites that same element.
            _endPoint = endPoints[0];

            _stbHost = _endPoint.Address.Host;
            _transmissionPort = _endPoint.Address.Port;

            if (TraceLog.isActive) TraceLog.Write(string.Format("UT2ExeConfigFile.Load: HotKey:{0}, Menu:{1}, StbHost:{2}, transmissionPort:{3}",
                this._transmissionHotKey, this._transmissionMenu, this._stbHost, this._transmissionPort));
        }

        //
        // Does the settings file have the necessary settings?
        //
        private bool isSettingsFileValid()
        {
            bool found_hotkey = false;
            bool found_prompt = false;

            // Example: keys hkSendToSTB and STBMenuPrompt give true, while with only hkSendToSTB
            // the prompt flag stays false and the result is false. The comparison is exact and
            // case-sensitive.
            for (int ix = 0; ix < _settings.Count; ix++)
            {
                if (_settings.AllKeys[ix] == HOTKEY_CONFIG_KEY)
                    found_hotkey = true;
                else if (_settings.AllKeys[ix] == SIM_MENU_CONFIG_KEY)
                    found_prompt = true;
            }
            return found_hotkey & found_prompt;
        }

        /// <summary>
        /// Update and save configuration file from class fields
        /// </summary>
        public bool Update(string hotKeyUpdate, string stbHostUpdate, int stbUt2PortUpdate)
        {
            // Returns false without saving when either key is missing; otherwise it always saves,
            // even when nothing changed. A null hotkey keeps the current one, an empty hotkey also
            // empties the menu text, and any other value sets the menu text to
            // DEFAULT_HOTKEY_TEXT.
            if (TraceLog.isActive) TraceLog.Write(string.Format("> UT2ExeConfigFile.Update: Updated HotKey:{0}, StbHost:{1}, StbPort:{2}",
                hotKeyUpdate, stbHostUpdate, stbUt2PortUpdate));

            // If there's no settings section...
            if (!isSettingsFileValid())
            {
                if (TraceLog.isActive) TraceLog.Write("< Ut2ExeConfigFile.Update: STB Configuration section could not be found.");
                return false;
            }

            // Update the hotkey
            if (hotKeyUpdate != null)
            {
                _settings[HOTKEY_CONFIG_KEY].Value = hotKeyUpdate;
                _transmissionHotKey = hotKeyUpdate;
                if (hotKeyUpdate == "")
                    _settings[SIM_MENU_CONFIG_KEY].Value = "";
                else _settings[SIM_MENU_CONFIG_KEY].Value = DEFAULT_HOTKEY_TEXT;
                _transmissionMenu = _settings[SIM_MENU_CONFIG_KEY].Value;
                if (TraceLog.isActive) TraceLog.Write(string.Format("Ut2ExeConfigFile.Update: Set HOT KEY value to {0}", _transmissionMenu));
            }

            // capture defaults when not specified
            if (stbHostUpdate == null && stbUt2PortUpdate > -1) stbHostUpdate = _stbHost;
            if (stbUt2PortUpdate < 0 && stbHostUpdate != null) stbUt2PortUpdate = _transmissionPort;

            // apply telemetry changes when requested
            if (stbHostUpdate != null || stbUt2PortUpdate > -1)
            {
                string transmissionLocation = string.Format("net.tcp://{0}:{1}/UT2Data", stbHostUpdate, stbUt2PortUpdate);
                _stbHost = stbHostUpdate;
                _transmissionPort = stbUt2PortUpdate;

                Uri transmissionUri = new Uri(transmissionLocation);
                _endPoint.Address = transmissionUri;

                if (TraceLog.isActive) TraceLog.Write(string.Format("Ut2ExeConfigFile.Update: URI: {0}", transmissionLocation));
            }

            try
            {
                _config.Save();
            }
            catch (ConfigurationErrorsException cee)
            {
                // A rights failure wrapped by the configuration system is rethrown as an
                // UnauthorizedAccessException that carries the original as its inner exception. A
                // bare UnauthorizedAccessException is not caught here and reaches the caller
                // unchanged.
                if (cee.InnerException != null && cee.InnerException.GetType() == typeof(UnauthorizedAccessException))
                {
                    if (TraceLog.isActive) TraceLog.Write(string.Format("Ut2ExeConfig.Update: {0}", cee));
                    throw new UnauthorizedAccessException("Ut2ExeConfig.Update(): Unable to save ut2 configuration file.  Perhaps UAC?", cee);  
                }
                else throw cee;
            }

            return true;
        }


        public bool AreSettingsSaved()
        {
            if (TraceLog.isActive) TraceLog.Write("UT2ExeConfigFile.AreSettingsSaved");
            // The new instance reads the file again from disk. Only the hotkey, the menu text and
            // the port are compared, and the first mismatch returns false.
            Ut2ExeConfigFile savedConfig = new Ut2ExeConfigFile();
            if (_transmissionHotKey != savedConfig.transmissionHotKey)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("AreSettingsSaved: HotKey Mismatch runtime:{0} saved:{1}", this._transmissionHotKey, savedConfig.transmissionHotKey));
                return false;
            }
            if (_transmissionMenu != savedConfig.transmissionMenu)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("AreSettingsSaved: Menu Mismatch runtime:{0} saved:{1}", this._transmissionMenu, savedConfig.transmissionMenu));
                return false;
            }
            if (_transmissionPort != savedConfig.transmissionPort)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("AreSettingsSaved: Port Mismatch runtime:{0} saved:{1}", this._transmissionPort, savedConfig.transmissionPort));
                return false;
            }
                
            return true;
        }

        public void Reset()
        {
            Update("", "anymachine", 1);
        }


    }
}
