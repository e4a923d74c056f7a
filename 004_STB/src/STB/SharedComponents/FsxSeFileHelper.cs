/*
 * Supplies FileHelper's locations for the FSX-SE simulator type, in the same shape as
 * FsxFileHelper but with its own folder names and registry key. The dll.xml, exe.xml and backup
 * paths are built inline from the app data root. The scenery lookup falls back to the FSX folder
 * when the FSX-SE shared folder is absent. The registry lookup is a static method, so
 * IsFsxSeDualSimInstalled can probe for this install without creating a helper.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

namespace STB.SharedComponents
{
    public class FsxSeFileHelper : FileHelper
    {
        #region FSX Steam Edition Install
        /// <summary>
        /// Per-user key whose AppPath value holds the install folder for this variant.
        /// </summary>
        private const string FSXSE_INSTALL_KEY = @"Software\Microsoft\Microsoft Games\Flight Simulator - Steam Edition\10.0";
        private const string FSXSE_INSTALL_SUBKEY = "AppPath";

        /// <summary>
        /// Same construction as the FSX helper, with this variant's folder name, so both variants
        /// get separate subfolders under _stbAppDataFolder.
        /// </summary>
        protected override string MakeSimSpecificStbAppDataPath()
        {
            string simSpecificStbAppDataFolderPath = string.Format("{0}{1}\\",
                                                                   _stbAppDataFolder, "Flight Simulator X - Steam Edition");
            return simSpecificStbAppDataFolderPath;
        }

        /// <summary>
        /// Shows the migration notice, then copies only the top-level files from _stbAppDataFolder
        /// after the user dismisses it.
        /// </summary>
        protected override void CopyToSimSpecific()
        {
            string dlgMsg = string.Format("Migrating {1} application data files for{2}{0}.{2}{2}" +
                "If you will not being using STB (and STB-DS) V3.1 again, you may delete the files (but not the folders) in {3}",
                FlightSimulator.GetSimulatorName(),
                Application.ProductName, Environment.NewLine,
                _stbAppDataFolder);

            MessageBox.Show(null, dlgMsg,
                Application.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            string[] files = Directory.GetFiles(_stbAppDataFolder);
            foreach (string path in files)
            {
                string filename = Path.GetFileName(path);
                string destPath = string.Format("{0}\\{1}", _simSpecificStbAppDataFolder, filename);
                // Same-named files are overwritten, and the destination folder must already exist,
                // because File.Copy does not create it.
                File.Copy(path, destPath, true);
            }
        }


        /// <summary>
        /// With an app data root of "C:\R\" this gives "C:\R\Microsoft\FSX-SE\dll.xml".
        /// </summary>
        public override string GetDllConfigPath()
        {
            string dllConfigPath = string.Format("{0}\\dll.xml",
                                                 FileHelper.GetAppDataRootPath() + @"Microsoft\FSX-SE");
            return dllConfigPath;
        }

        public override string GetConfigBackupPath()
        {
            string configBckupPath = string.Format("{0}\\{1}",
                                                   FileHelper.GetAppDataRootPath() + @"Microsoft\FSX-SE", BACKUP_FOLDER);
            return configBckupPath;
        }

        public override string GetExeConfigPath()
        {
            string exeConfigPath = string.Format("{0}\\exe.xml",
                                                 FileHelper.GetAppDataRootPath() + @"Microsoft\FSX-SE");
            return exeConfigPath;
        }


        /// <summary>
        /// Chooses a root folder under the shared app data root, then prefers NewScenery.cfg over
        /// Scenery.cfg inside it.
        /// </summary>
        public override string GetSceneryLibraryPath()
        {
            string rootFolderPath = string.Format("{0}\\Microsoft\\{1}",
                                               FileHelper.GetSharedAppDataRootPath(), "FSX-SE");
            // If the FSX-SE folder is absent, the plain FSX folder is used instead, so a machine
            // with only that layout still gets a scenery path.
            if (!Directory.Exists(rootFolderPath))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("FsxSeFileHelper.GetSceneryLibraryPath() Unable to find FSX-SE Scenery Folder {0}.  Falling back to FSX.", rootFolderPath));
                }

                rootFolderPath = string.Format("{0}\\Microsoft\\{1}",
                                               FileHelper.GetSharedAppDataRootPath(), "FSX");
            }

            string newSceneryPath =  rootFolderPath + "\\NewScenery.cfg";
            // Only NewScenery.cfg is checked on disk; Scenery.cfg is returned unchecked, so the
            // caller may receive a path that does not exist.
            if (File.Exists(newSceneryPath))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("FsxSeFileHelper.GetSceneryLibraryPath() Returning New Scenery Path: " + newSceneryPath);
                }
                return newSceneryPath;
            }

            string sceneryPath = rootFolderPath + "\\Scenery.cfg";

            if (TraceLog.isActive)
            {
                TraceLog.Write("FsxSeFileHelper.GetSceneryLibraryPath() Returning Scenery Path: " + sceneryPath);
            }

            return sceneryPath;
        }

        /// <summary>
        /// Delegates to the static lookup, so this override and IsFsxSeDualSimInstalled share one
        /// code path.
        /// </summary>
        protected override string GetSimInstallPathFromRegistry()
        {
            return GetFsxSeInstallPathFromRegistry();
        }

        /// <summary>
        /// Static, so it needs no helper instance. It returns null when the per-user key or its
        /// AppPath value is missing.
        /// </summary>
        private static string GetFsxSeInstallPathFromRegistry()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format(
                    "> FsxSeFileHelper.GetFsxSeInstallPathFromRegistry(): Key {0}\\{1}.",
                    FSXSE_INSTALL_KEY, 
                    FSXSE_INSTALL_SUBKEY));
            }
            RegistryKey key = Registry.CurrentUser.OpenSubKey(FSXSE_INSTALL_KEY);
            if (key == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsxSeFileHelper.GetFsxSeInstallPathFromRegistry(): Returning null, the key could not be retrieved from the registry.");
                }
                return null;
            }
            string path = GetRegistryValue(key, FSXSE_INSTALL_SUBKEY);
            if (path == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsxSeFileHelper.GetFsxSeInstallPathFromRegistry(): Returning null, the Installation Path could not be retreived from key.");
                }
                return null;
            }
            // After trimming, a value of only spaces comes back as an empty string rather than
            // null.
            path = path.Trim();

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< FsxSeFileHelper.GetFsxSeInstallPathFromRegistry(): Returning path {0}.",
                    path));
            }
            return path;
        }

        /// <summary>
        /// True only when the registry lookup yields a non-empty path. A missing key, a missing
        /// value or a whitespace-only value trimmed to "" all give false, and the folder on disk is
        /// never checked.
        /// </summary>
        public static bool IsFsxSeDualSimInstalled()
        {
            string installPath = GetFsxSeInstallPathFromRegistry();
            if (string.IsNullOrEmpty(installPath))
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Unlike the FSX helper, this returns null when the folder does not exist. The dll.xml,
        /// exe.xml and backup paths do not use it, so they still point into that folder.
        /// </summary>
        public override string GetSimAppDataFolder()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsxSeFileHelper.GetSimAppDataFolder");
            }
            string simAppDataFolderPath = FileHelper.GetAppDataRootPath() + @"Microsoft\FSX-SE";
            if (!Directory.Exists(simAppDataFolderPath))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsxSeFileHelper.GetSimAppDataFolder() Returning null, folder does not exist.");
                }
                return null;
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsxSeFileHelper.GetSimAppDataFolder() Returning " + simAppDataFolderPath);
            }
            return simAppDataFolderPath;
        }

        /// <summary>
        /// Ends in this variant's own folder name, so its settings are kept apart from the FSX
        /// helper's.
        /// </summary>
        protected override string GetSimSpecificStbAppDataFolder()
        {
            string simAppDataFolderPath = string.Format("{0}{1}\\{2}\\{3}", 
                GetAppDataRootPath(),
                Application.CompanyName, 
                STB_APPLICATION_NAME, 
                "Flight Simulator X - Steam Edition");
            
            return simAppDataFolderPath;
        }

        protected override string GetSimSpecificStbDsAppDataFolder()
        {
            string simAppDataFolderPath = string.Format("{0}{1}\\{2}\\{3}", GetAppDataRootPath(),
                Application.CompanyName, STB_DS_APPLICATION_NAME, "Flight Simulator X - Steam Edition");
            return simAppDataFolderPath;
        }

        /// <summary>
        /// Follows the same "&lt;name&gt; Files" pattern as the FSX helper's token.
        /// </summary>
        protected override string GetSimMyDocumentsToken()
        {
            return "Flight Simulator X - Steam Edition Files";
        }
        #endregion
    }
}
