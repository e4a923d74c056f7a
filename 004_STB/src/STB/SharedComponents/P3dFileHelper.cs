/*
 * Supplies FileHelper's locations for all three P3D simulator types in one class. Each
 * version-specific piece, such as the folder token and the registry keys, comes from
 * P3DSimUtilsSingleton.Instance. Paths are composed from the base's app data roots, the
 * manufacturer folder and that token. The install path is read from the machine-wide registry,
 * trying the Wow6432Node key first and then the plain key. The singleton's factory throws for
 * non-P3D types, so these members work only when the current simulator is a P3D type.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace STB.SharedComponents
{
    public class P3dFileHelper : FileHelper
    {
        #region P3D Install
        public const string RESULTS_FILE = "GetP3dInstallPath.txt";
        /// <summary>
        /// Registry value name that holds the install folder under either version key.
        /// </summary>
        private const string P3D_Install_SubKey = "SetupPath";
        private const string SimManufacturer = @"Lockheed Martin";

        /// <summary>
        /// The folder name comes from FlightSimulator.GetSimulatorName() at call time, so each
        /// version gets its own subfolder.
        /// </summary>
        protected override string MakeSimSpecificStbAppDataPath()
        {
            string simSpecificStbAppDataFolderPath = string.Format("{0}{1}\\",
                _stbAppDataFolder, FlightSimulator.GetSimulatorName());
            return simSpecificStbAppDataFolderPath;
        }

        protected override void CopyToSimSpecific()
        {
        }

        /// <summary>
        /// Builds on GetSimAppDataFolder, which never checks the disk for these types, so a path is
        /// always produced.
        /// </summary>
        public override string GetDllConfigPath()
        {
            string dllConfigPath = string.Format("{0}\\dll.xml",
                                                 GetSimAppDataFolder());
            return dllConfigPath;
        }

        public override string GetConfigBackupPath()
        {
            string configBckupPath = string.Format("{0}\\{1}",
                                                   GetSimAppDataFolder(), BACKUP_FOLDER);
            return configBckupPath;
        }

        public override string GetExeConfigPath()
        {
            string exeConfigPath = string.Format("{0}\\exe.xml",
                                                 GetSimAppDataFolder());
            return exeConfigPath;
        }

        /// <summary>
        /// Path.Combine inserts the separators: a shared root R and a token T give
        /// R\&lt;manufacturer&gt;\T.
        /// </summary>
        private string GetSharedAppDataPath()
        {
            IP3DSimUtils pUtils = P3DSimUtilsSingleton.Instance;
            
            string appDataPath = Path.Combine(FileHelper.GetSharedAppDataRootPath(), SimManufacturer);
            appDataPath = Path.Combine(appDataPath, pUtils.GetSimSpecificFileToken());
            return appDataPath;
        }

        /// <summary>
        /// Prefers NewScenery.cfg when it exists; otherwise it returns Scenery.cfg from the same
        /// folder without checking it.
        /// </summary>
        public override string GetSceneryLibraryPath()
        {
            string newSceneryPath = Path.Combine(GetSharedAppDataPath(), "NewScenery.cfg");
            if (File.Exists(newSceneryPath))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("GetSceneryLibraryPath() Returning New Scenery Path: " + newSceneryPath);
                }
                return newSceneryPath;
            }
            string sceneryPath = Path.Combine(GetSharedAppDataPath(), "Scenery.cfg");
            return sceneryPath;
        }

        /// <summary>
        /// Lives in the same shared folder as the scenery files and is not checked for existence.
        /// </summary>
        public string GetSimObjectsCfgPath()
        {
            string simObjectsCfgPath = Path.Combine(GetSharedAppDataPath(), "simobjects.cfg");
            return simObjectsCfgPath;
        }


        /// <summary>
        /// Unlike GetSharedAppDataPath, this concatenates the per-user root directly and ends
        /// without a backslash, so the dll.xml and exe.xml builders add one.
        /// </summary>
        public override string GetSimAppDataFolder()
        {
            IP3DSimUtils pUtils = P3DSimUtilsSingleton.Instance;

            string simAppDataFolderPath = string.Format("{0}Lockheed Martin\\{1}", FileHelper.GetAppDataRootPath(),
                pUtils.GetSimSpecificFileToken());
            return simAppDataFolderPath;
        }

        protected override string GetSimSpecificStbAppDataFolder()
        {
            string simAppDataFolderPath = string.Format("{0}{1}\\{2}\\{3}", GetAppDataRootPath(),
                Application.CompanyName, STB_APPLICATION_NAME,  FlightSimulator.GetSimulatorName());
            
            return simAppDataFolderPath;
        }

        protected override string GetSimSpecificStbDsAppDataFolder()
        {
            string simAppDataFolderPath = string.Format("{0}{1}\\{2}\\{3}", 
                GetAppDataRootPath(),
                Application.CompanyName, 
                STB_DS_APPLICATION_NAME, 
                FlightSimulator.GetSimulatorName());

            return simAppDataFolderPath;
        }

        /// <summary>
        /// A token T gives "T Files", matching the fixed tokens the FSX helpers return.
        /// </summary>
        protected override string GetSimMyDocumentsToken()
        {
            IP3DSimUtils pUtils = P3DSimUtilsSingleton.Instance;
            return pUtils.GetSimSpecificFileToken() + " Files";
        }

        /// <summary>
        /// Reads SetupPath from HKEY_LOCAL_MACHINE and returns the first non-null value, trimmed;
        /// it returns null when neither key yields one.
        /// </summary>
        protected override string GetSimInstallPathFromRegistry()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> P3DFileHelper.GetSimInstallPathFromRegistry()");
            }

            IP3DSimUtils pUtils = P3DSimUtilsSingleton.Instance;
            if (TraceLog.isActive)
            {
                TraceLog.Write("P3DFileHelper.GetSimInstallPathFromRegistry(): Trying " + pUtils.Get64BitInstallPathKey());
            }

            string path = null;
            RegistryKey key;

            /// Try the 64 bit values first.
            key = Registry.LocalMachine.OpenSubKey(pUtils.Get64BitInstallPathKey());
            // A missing key leaves path null, so the next key is still tried.
            if (key != null)
            {
                path = GetRegistryValue(key, P3D_Install_SubKey);
            }

            // Also reached when the first key exists but has no SetupPath value.
            if (path == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("GetSimInstallPathFromRegistry(): Trying " + pUtils.Get32BitInstallPathKey());
                }

                /// Try the 32 bit values second.
                key = Registry.LocalMachine.OpenSubKey(pUtils.Get32BitInstallPathKey());
                if (key != null)
                {
                    path = GetRegistryValue(key, P3D_Install_SubKey);
                }
            }

            if (path == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("P3DFileHelper.GetSimInstallPathFromRegistry(): Unable to obtain a path from the registry.  Returning null.");
                }
                return null;
            }

            path = path.Trim();

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< P3dFileHelper.GetSimInstallPathFromRegistry(): Returning path {0}.",
                    path));
            }

            return path;
        }
        #endregion
    }
}
