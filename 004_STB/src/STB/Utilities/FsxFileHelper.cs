/*
 * Supplies FSX paths to the FileHelper base: the install folder from the registry, the scenery
 * configuration file, the simulator's app-data folder, and STB's per-simulator data folders.
 * GetSimInstallPath tries the per-user AppPath value first. It then tries the machine-wide
 * SetupPath value and returns the first one that names an existing directory, or null if neither
 * does. CopyToSimSpecific tells the user about the migration, then copies STB data files from the
 * shared STB folder into the per-simulator folder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using STB.Simulator;
using STB.Messages;

namespace STB.Utilities
{
	public class FsxFileHelper : FileHelper
	{
		/// <summary>
		/// Subkey paths opened under the current-user and local-machine hives; the constant names
		/// are hive names, not registry handles.
		/// </summary>
		private const string HKEY_CURRENT_USER = @"Software\Microsoft\Microsoft Games\Flight Simulator\10.0";
		private const string HKEY_LOCAL_MACHINE = @"SOFTWARE\Microsoft\microsoft games\flight simulator\10.0";

        private const string CONFIG_SUB_FOLDER = "FSX";

        protected override string MakeSimSpecificStbAppDataPath()
        {
          // Appends the simulator name and a trailing backslash straight after _stbAppDataFolder,
          // with no separator inserted between them.
          return string.Format(@"{0}{1}\", _stbAppDataFolder, FlightSimulator.GetSimulatorName());
        }

        protected override void CopyToSimSpecific()
        {
            string msg = string.Format("Migrating {1} application data files for{2}{0}.{2}{2}" +
                "If you will not being using STB (and STB-DS) V3.1 again, you may delete the files (but not the folders) in {3}"
                , FlightSimulator.GetSimulatorName(), Application.ProductName, Environment.NewLine, _stbAppDataFolder);
            // The box is modal, so the copy below starts only after the user dismisses it.
            MessageBox.Show(null, msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            foreach (string sourcePath in Directory.GetFiles(_stbAppDataFolder))
            {
                string fileName = Path.GetFileName(sourcePath);
                string destPath = string.Format(@"{0}\{1}", _simSpecificStbAppDataFolder, fileName);
                // Overwrite is true, so files already in the per-simulator folder are replaced.
                // Only top-level files are enumerated, so subfolders are not copied.
                File.Copy(sourcePath, destPath, true);
            }
        }

		public override string GetSceneryLibraryPath()
		{
            // NewScenery.cfg in the shared app-data folder takes priority over Scenery.cfg when it
            // exists.
            string sceneryCfgFolder = string.Format(@"{0}\Microsoft\{1}", FileHelper.GetSharedAppDataRootPath(), CONFIG_SUB_FOLDER);
            string newSceneryCfgPath = sceneryCfgFolder + @"\NewScenery.cfg";
            if (File.Exists(newSceneryCfgPath))
            {
                if (TraceLog.isActive) { TraceLog.Write("FsxSeSxsFileHelper.GetSceneryLibraryPath() Returning New Scenery Path: " + newSceneryCfgPath); }
                return newSceneryCfgPath;
            }

            // Returned whether or not Scenery.cfg exists.
            string sceneryCfgPath = sceneryCfgFolder + @"\Scenery.cfg";
            if (TraceLog.isActive) { TraceLog.Write("FsxSeSxsFileHelper.GetSceneryLibraryPath() Returning Scenery Path: " + sceneryCfgPath); }
			return sceneryCfgPath;
		}

		public override string GetSimInstallPath()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write(string.Format("> FsxFileHelper.GetSimInstallPath"));
			}

			// CreateSubKey opens the key or creates it when absent. A missing per-user FSX key
			// therefore gives an empty key and a null AppPath, not a null key.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(HKEY_CURRENT_USER);
			if (key != null)
			{
                object keyValue = key.GetValue("AppPath");
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("FsxFileHelper.GetSimInstallPath: Read {0} from {1}", keyValue, key));
				}
				if (keyValue != null)
				{
					string simInstallPath = (string)keyValue;
					if (Directory.Exists(simInstallPath))
					{
						// Passed by ref, so the path is adjusted in place before it is returned.
						FileHelper.AddLastSeparator(ref simInstallPath);
						if (TraceLog.isActive)
						{
							TraceLog.Write(string.Format("< FsxFileHelper.GetSimInstallPath: Using {0} from {1}", simInstallPath, key));
						}
						return simInstallPath;
					}
				}
			}

            // Only the machine-hive lookup is guarded. CreateSubKey there asks for write access
            // and can throw UnauthorizedAccessException without elevated rights; that case is
            // logged and treated as not found.
            try
            {
			    key = Registry.LocalMachine.CreateSubKey(HKEY_LOCAL_MACHINE);
			    if (key != null)
                {
				    // The machine-wide key stores the folder under SetupPath rather than AppPath.
				    object keyValue = key.GetValue("SetupPath");
				    if (TraceLog.isActive)
				    {
					    TraceLog.Write(string.Format("FsxFileHelper.GetSimInstallPath: Read {0} from {1}", keyValue, key));
				    }
				    if (keyValue != null)
				    {
					    string simInstallPath = (string)keyValue;
					    if (Directory.Exists(simInstallPath))
					    {
                            FileHelper.AddLastSeparator(ref simInstallPath);
						    if (TraceLog.isActive)
						    {
							    TraceLog.Write(string.Format("< FsxFileHelper.GetSimInstallPath: Using {0} from {1}", simInstallPath, key));
						    }
						    return simInstallPath;
					    }
                    }
                }
			}
            catch (System.UnauthorizedAccessException e)
            {
                // Writing to HKEY_LOCAL_MACHINE with CreateSubKey needs ADMIN privileges.
				if (TraceLog.isActive)
				{
                    TraceLog.Write(string.Format("FsxFileHelper.GetSimInstallPath Could not access HKEY_LOCAL_MACHINE, UAC?\n{0}", e.ToString()));
				}
            }

			if (TraceLog.isActive)
			{
                TraceLog.Write(string.Format("FsxFileHelper.GetSimInstallPath: A valid installation path could not be found in the registry."));
			}

			// Reached when neither hive gives an existing directory, or when the machine hive
			// could not be opened.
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
            // Builds app-data root, company name, STB application name and simulator name, so each
            // simulator gets its own STB folder.
            return string.Format(@"{0}{1}\{2}\{3}", FileHelper.GetAppDataRootPath(), Application.CompanyName, STB_APPLICATION_NAME, FlightSimulator.GetSimulatorName());
        }

        protected override string GetSimSpecificStbDsAppDataFolder()
        {
            return string.Format(@"{0}{1}\{2}\{3}", FileHelper.GetAppDataRootPath(), Application.CompanyName, STB_DS_APPLICATION_NAME, FlightSimulator.GetSimulatorName());
        }

        protected override string GetSimMyDocumentsToken()
        {
            // Folder name that identifies FSX data under My Documents.
            return "Flight Simulator X Files";
        }
	}
}
