/*
 * Supplies the file and registry locations that FileHelper needs for the FSX simulator type. Most
 * overrides only build strings from a root the base class provides, such as the per-user or shared
 * app data root or the base's own app data folder fields, plus fixed folder and file names. They
 * do not touch the disk. The scenery lookup checks the disk to choose between two config files,
 * and the install lookup reads a per-user registry value. CopyToSimSpecific tells the user about
 * the migration, then copies existing app data files into the per-simulator folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace STB.SharedComponents
{
    public class FsxFileHelper : FileHelper
    {
        #region FSX Install
        /// <summary>
        /// Per-user key read by GetSimInstallPathFromRegistry; its AppPath value holds the install
        /// folder.
        /// </summary>
        private const string FSX_INSTALL_KEY = @"Software\Microsoft\Microsoft Games\Flight Simulator\10.0";
        private const string FSX_INSTALL_SUBKEY = "AppPath";

        /// <summary>
        /// Appends the folder name and a trailing backslash to _stbAppDataFolder with no separator
        /// in between, so a folder of "C:\Data\" yields "C:\Data\" plus the name plus "\"; the
        /// result is only well formed when _stbAppDataFolder ends in a backslash.
        /// </summary>
        protected override string MakeSimSpecificStbAppDataPath()
        {
            string simSpecificStbAppDataFolderPath = string.Format("{0}{1}\\",
                _stbAppDataFolder, "Flight Simulator X");
            return simSpecificStbAppDataFolderPath;
        }


        /// <summary>
        /// Inserts the separator itself between the folder from GetSimAppDataFolder and dll.xml;
        /// the file is not checked for existence, and the exe.xml and backup paths below follow the
        /// same rule.
        /// </summary>
        public override string GetDllConfigPath()
        {
            string dllConfigPath = string.Format("{0}\\dll.xml",
                                                 GetSimAppDataFolder());
            return dllConfigPath;
        }

        /// <summary>
        /// Names the base's BACKUP_FOLDER under the simulator app data folder; no directory is
        /// created here.
        /// </summary>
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
        /// The modal message box blocks until the user dismisses it, and only then are the files
        /// copied.
        /// </summary>
        protected override void CopyToSimSpecific()
        {
            // Placeholders: {0} simulator name, {1} product name, {2} a line break, {3} the old
            // folder the user may clear.
            string dlgMsg = string.Format("Migrating {1} application data files for{2}{0}.{2}{2}" +
                "If you will not being using STB (and STB-DS) V3.1 again, you may delete the files (but not the folders) in {3}",
                FlightSimulator.GetSimulatorName(),
                Application.ProductName, Environment.NewLine,
                _stbAppDataFolder);

            MessageBox.Show(null, dlgMsg,
                Application.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Only top-level files are taken, because GetFiles is not recursive here, so
            // subfolders and their contents stay behind.
            string[] files = Directory.GetFiles(_stbAppDataFolder);
            foreach (string path in files)
            {
                string filename = Path.GetFileName(path);
                // File.Copy does not create folders, so _simSpecificStbAppDataFolder must already
                // exist; the overwrite flag replaces same-named files, so running the migration
                // twice re-copies everything.
                string destPath = string.Format("{0}\\{1}", _simSpecificStbAppDataFolder, filename);
                File.Copy(path, destPath, true);
            }

        }


        /// <summary>
        /// Prefers NewScenery.cfg under the shared app data root when it exists on disk; otherwise
        /// it returns the Scenery.cfg path without checking that it exists.
        /// </summary>
        public override string GetSceneryLibraryPath()
        {
            string newSceneryPath = string.Format("{0}\\Microsoft\\FSX\\NewScenery.cfg",
                                               FileHelper.GetSharedAppDataRootPath());
            if (File.Exists(newSceneryPath))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("GetSceneryLibraryPath() Returning New Scenery Path: " + newSceneryPath);
                }
                return newSceneryPath;
            }
            string sceneryPath = string.Format("{0}\\Microsoft\\FSX\\Scenery.cfg",
                                               FileHelper.GetSharedAppDataRootPath());
            return sceneryPath;
        }


        /// <summary>
        /// The root is concatenated directly, so a root of "C:\Users\a\AppData\Roaming\" yields
        /// "C:\Users\a\AppData\Roaming\Microsoft\FSX" with no trailing backslash, which is why the
        /// config path builders add one.
        /// </summary>
        public override string GetSimAppDataFolder()
        {
            string simAppDataFolderPath = FileHelper.GetAppDataRootPath() + @"Microsoft\FSX";
            return simAppDataFolderPath;
        }

        /// <summary>
        /// Unlike MakeSimSpecificStbAppDataPath, which starts from _stbAppDataFolder, this builds
        /// from the app data root, company name and STB_APPLICATION_NAME, and ends without a
        /// backslash.
        /// </summary>
        protected override string GetSimSpecificStbAppDataFolder()
        {
            string simAppDataFolderPath = string.Format("{0}{1}\\{2}\\{3}", GetAppDataRootPath(),
                Application.CompanyName, STB_APPLICATION_NAME, "Flight Simulator X");
            return simAppDataFolderPath;
        }

        /// <summary>
        /// Same layout as the folder above but under STB_DS_APPLICATION_NAME, so the two
        /// applications keep separate folders.
        /// </summary>
        protected override string GetSimSpecificStbDsAppDataFolder()
        {
            string simAppDataFolderPath = string.Format("{0}{1}\\{2}\\{3}", GetAppDataRootPath(),
                Application.CompanyName, STB_DS_APPLICATION_NAME, "Flight Simulator X");
            return simAppDataFolderPath;
        }

        protected override string GetSimMyDocumentsToken()
        {
            return "Flight Simulator X Files";
        }

        /// <summary>
        /// Returns null when the key or its AppPath value is missing; otherwise it returns the
        /// value with surrounding whitespace trimmed, so " C:\Sim\ " becomes "C:\Sim\".
        /// </summary>
        protected override string GetSimInstallPathFromRegistry()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format(
                    "> FsxFileHelper.GetSimInstallPathFromRegistry(): Key {0}\\{1}.",
                    FSX_INSTALL_KEY,
                    FSX_INSTALL_SUBKEY));
            }
            RegistryKey key = Registry.CurrentUser.OpenSubKey(FSX_INSTALL_KEY);
            if (key == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsxFileHelper.GetSimInstallPathFromRegistry(): Returning null, the key could not be retrieved from the registry.");
                }
                return null;
            }
            string path = GetRegistryValue(key, FSX_INSTALL_SUBKEY);
            if (path == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsxFileHelper.GetSimInstallPathFromRegistry(): Returning null, the Installation Path could not be retreived from key.");
                }
                return null;
            }
            path = path.Trim();

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< FsxFileHelper.GetSimInstallPathFromRegistry(): Returning path {0}.",
                    path));
            }

            return path;
        }
        #endregion
    }
}
