/*
 * Supplies FSX Steam Edition paths to the FileHelper base: install folder, scenery configuration
 * file, simulator app-data folder, and STB's per-simulator folders. The install path comes from
 * the Install_Path value under the local-machine hive. The Wow6432Node key is tried first, then
 * the plain key, and both are opened read-only. CopyToSimSpecific migrates STB data files from the
 * shared folder into the per-simulator folder after telling the user.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using STB.Simulator;
using STB.Messages;

namespace STB.Utilities
{
	public class FsxSeSxsFileHelper : FileHelper
	{
		/// <summary>
		/// Two spellings of the same key: 32-bit processes see the plain path, and the Wow6432Node
		/// form holds it on 64-bit Windows.
		/// </summary>
		private const string HKEY_32 = @"Software\DovetailGames\FSX";
		private const string HKEY_64 = @"Software\Wow6432Node\DovetailGames\FSX";

        private const string CONFIG_SUB_FOLDER = "FSX-SE";

        protected override string MakeSimSpecificStbAppDataPath()
        {
            // Appends the simulator name and a trailing backslash straight after
            // _stbAppDataFolder, with no separator between.
            return string.Format(@"{0}{1}\", _stbAppDataFolder, FlightSimulator.GetSimulatorName());
        }

        protected override void CopyToSimSpecific()
        {
            string msg = string.Format("Migrating {1} application data files for{2}{0}.{2}{2}" +
                "If you will not being using STB (and STB-DS) V3.1 again, you may delete the files (but not the folders) in {3}"
                , FlightSimulator.GetSimulatorName(), Application.ProductName, Environment.NewLine, _stbAppDataFolder);
            // Modal box; the copy waits until the user closes it.
            MessageBox.Show(null, msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            foreach (string sourcePath in Directory.GetFiles(_stbAppDataFolder))
            {
                string fileName = Path.GetFileName(sourcePath);
                string destPath = string.Format(@"{0}\{1}", _simSpecificStbAppDataFolder, fileName);
                // Overwrites existing files in the per-simulator folder; subfolders are not
                // copied.
                File.Copy(sourcePath, destPath, true);
            }
        }

		public override string GetSceneryLibraryPath()
		{
            // NewScenery.cfg in the shared app-data FSX-SE folder wins over Scenery.cfg when
            // present.
            string sceneryCfgFolder = string.Format(@"{0}\Microsoft\{1}", FileHelper.GetSharedAppDataRootPath(), CONFIG_SUB_FOLDER);
            string newSceneryCfgPath = sceneryCfgFolder + @"\NewScenery.cfg";
            if (File.Exists(newSceneryCfgPath))
            {
                if (TraceLog.isActive) { TraceLog.Write("FsxSeSxsFileHelper.GetSceneryLibraryPath() Returning New Scenery Path: " + newSceneryCfgPath); }
                return newSceneryCfgPath;
            }

            string sceneryCfgPath = sceneryCfgFolder + @"\Scenery.cfg";
            if (TraceLog.isActive) { TraceLog.Write("FsxSeSxsFileHelper.GetSceneryLibraryPath() Returning Scenery Path: " + sceneryCfgPath); }
			return sceneryCfgPath;
		}

        /// <summary>
        /// Returns Install_Path from one machine-hive key when it names an existing directory,
        /// adjusted by AddLastSeparator; otherwise returns null.
        /// </summary>
        private string ReadInstallPathFromKey(string keyName)
        {
			if (TraceLog.isActive)
			{
                TraceLog.Write(string.Format("> FsxSeSxsFileHelper.ReadInstallPathFromKey() Key:{0}", keyName));
			}

			// OpenSubKey opens read-only and gives null for a missing key, so an absent key falls
			// through to the null return.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName);
			if (key != null)
			{
				object keyValue = key.GetValue("Install_Path");
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("FsxSeSxsFileHelper.ReadInstallPathFromKey(): Read {0} from {1}", keyValue, key));
				}
				if (keyValue != null)
				{
					string simInstallPath = (string)keyValue;
					// A stale registry value pointing at a deleted folder is treated the same as
					// no value.
					if (Directory.Exists(simInstallPath))
					{
						FileHelper.AddLastSeparator(ref simInstallPath);
						if (TraceLog.isActive)
						{
							TraceLog.Write(string.Format("< FsxSeSxsFileHelper.ReadInstallPathFromKey(): Using {0} from {1}", simInstallPath, key));
						}
						return simInstallPath;
					}
				}
			}
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< FsxSeSxsFileHelper.ReadInstallPathFromKey() Install Path not found."));
            }
            return null;
        }

		public override string GetSimInstallPath()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write(string.Format("> FsxSeSxsFileHelper.GetSimInstallPath"));
			}

            // Only UnauthorizedAccessException from either lookup is caught; other registry errors
            // propagate to the caller.
            try
            {
                // For 64 bit, it writes to Wow6432Node.  32 bit does not, but we can probably leave this in place.
                string path = ReadInstallPathFromKey(HKEY_64);
                // Stops at the first key that yields an existing directory.
                if (path != null) { return path; }

                // Looks like 32 bit system does not have the key we seek.
                path = ReadInstallPathFromKey(HKEY_32);

                // Returns the second lookup's result, null included, so the not-found trace below
                // runs only after an access exception.
                return path;
            }
            catch (System.UnauthorizedAccessException e)
            {
				if (TraceLog.isActive)
				{
                    TraceLog.Write(string.Format("FsxSeSxsFileHelper.GetSimInstallPath: Could not access registry key. UAC?\n{0}", e.ToString()));
				}
            }

			if (TraceLog.isActive)
			{
                TraceLog.Write(string.Format("< FsxSeSxsFileHelper.GetSimInstallPath: A valid installation path could not be found."));
			}

            return null;
        }

        public override string GetSimAppDataFolder()
        {
            // No separator is inserted after the root, so the result relies on GetAppDataRootPath
            // ending with one.
            return string.Format(@"{0}Microsoft\{1}", FileHelper.GetAppDataRootPath(), CONFIG_SUB_FOLDER);
        }

        protected override string GetSimSpecificStbAppDataFolder()
        {
            // Builds app-data root, company name, STB application name and simulator name.
            return string.Format(@"{0}{1}\{2}\{3}", FileHelper.GetAppDataRootPath(), Application.CompanyName, STB_APPLICATION_NAME, FlightSimulator.GetSimulatorName());
        }

        protected override string GetSimSpecificStbDsAppDataFolder()
        {
            return string.Format(@"{0}{1}\{2}\{3}", FileHelper.GetAppDataRootPath(), Application.CompanyName, STB_DS_APPLICATION_NAME, FlightSimulator.GetSimulatorName());
        }

        protected override string GetSimMyDocumentsToken()
        {
            // Folder name that identifies FSX Steam Edition data under My Documents.
            return "Flight Simulator X - Steam Edition Files";
        }
	}
}
