/*
 * Supplies Prepar3D paths to the FileHelper base, using P3dSimulatorSingleton to pick the
 * version-specific registry keys and folder token. GetSimInstallPath reads SetupPath from the
 * Wow6432Node key and, failing that, from the plain key, then trims and validates the value, or
 * returns null. Scenery, simobjects and app-data paths are built under a Lockheed Martin folder
 * plus the version token, in the shared or per-user app-data root. CopyToSimSpecific does nothing
 * for this simulator.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using STB.Simulator;
using STB.Messages;

namespace STB.Utilities
{
    /// <summary>
    /// Performs file operations for the Prepar3D simulator.
    /// </summary>
    public class P3dFileHelper : FileHelper
    {
        public const string RESULTS_FILE = "GetP3dInstallPath.txt";

        // Name of the registry value that holds the install path
        private const string P3D_Install_SubKey = "SetupPath";

        // Name of the sim manufacturer
        private const string SimManufacturer = "Lockheed Martin";

        protected override string MakeSimSpecificStbAppDataPath()
        {
            return string.Format(@"{0}{1}\", _stbAppDataFolder, FlightSimulator.GetSimulatorName());
        }

        protected override void CopyToSimSpecific()
        {
            // Should not be called for P3d.
        }

        public override string GetSimInstallPath()
        {
            if (TraceLog.isActive)
			{
				TraceLog.Write("> P3DFileHelper.GetSimInstallPath");
			}

            // The singleton's initializer calls the factory, which throws for non-P3D simulator
            // types, so this helper works only when the current simulator is P3D or P3DV2.
            IP3dSimulator simulator = P3dSimulatorSingleton.Instance;

            // Try 64 bit first, then test if this is a 32 bit OS.
            if (TraceLog.isActive) { TraceLog.Write("P3DFileHelper.GetSimInstallPath: Trying " + simulator.Get64BitInstallPathKey()); }

            string simInstallPath = null;

            // Open install key
            RegistryKey key = Registry.LocalMachine.OpenSubKey(simulator.Get64BitInstallPathKey());
            if (key != null)
            {
                simInstallPath = FileHelper.GetRegistryValue(key, P3D_Install_SubKey);
            }

            // Falls back to the plain key when the Wow6432Node key is absent or has no SetupPath
            // value.
            if (simInstallPath == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("P3DFileHelper.GetSimInstallPath: Trying " + simulator.Get32BitInstallPathKey());
                }

                // Open install key
                key = Registry.LocalMachine.OpenSubKey(simulator.Get32BitInstallPathKey());
                if (key != null)
                {
                    simInstallPath = FileHelper.GetRegistryValue(key, P3D_Install_SubKey);
                }
            }

            if (simInstallPath == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("P3DFileHelper.GetSimInstallPath: Unable to obtain a path from the registry.  Returning null.");
                }
                return null;
            }

            // Surrounding whitespace is removed before the path is validated in place.
            simInstallPath = simInstallPath.Trim();
            FileHelper.ValidateInstallPath(ref simInstallPath);

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< P3DFileHelper.GetSimInstallPath: Returning {0}", simInstallPath));
            }

            return simInstallPath;
        }

        private string GetSharedAppDataPath()
        {
            IP3dSimulator simulator = P3dSimulatorSingleton.Instance;

            // Path.Combine inserts separators, e.g. shared root, then Lockheed Martin, then
            // Prepar3D V2 for the V2 simulator.
            string sharedAppDataPath = Path.Combine(Path.Combine(FileHelper.GetSharedAppDataRootPath(), SimManufacturer),
                simulator.GetSimSpecificFileToken());

            return sharedAppDataPath;
        }

		public override string GetSceneryLibraryPath()
		{
            // NewScenery.cfg is preferred when it exists.
            string fileName = Path.Combine(GetSharedAppDataPath(), "NewScenery.cfg");
            if (File.Exists(fileName))
            {
                if (TraceLog.isActive) { TraceLog.Write("GetSceneryLibraryPath() Returning New Scenery Path: " + fileName); }
                return fileName;
            }

            // Returned without checking that Scenery.cfg exists.
            return Path.Combine(GetSharedAppDataPath(), "Scenery.cfg");
		}

        /// <summary>
        /// Returns the path to simobjects.cfg.
        /// </summary>
		public string GetSimObjectsCfgPath()
        {
            return Path.Combine(GetSharedAppDataPath(), "simobjects.cfg");
        }

        /// <summary>
        /// Returns the App Data folder for this simulator.
        /// </summary>
        public override string GetSimAppDataFolder()
        {
            IP3dSimulator simulator = P3dSimulatorSingleton.Instance;

            // No separator is inserted after the root, so the result relies on GetAppDataRootPath
            // ending with one.
            return string.Format(@"{0}Lockheed Martin\{1}", FileHelper.GetAppDataRootPath(), simulator.GetSimSpecificFileToken());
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
            // E.g. "Prepar3D V2 Files" for the V2 simulator.
            return P3dSimulatorSingleton.Instance.GetSimSpecificFileToken() + " Files";
        }
	}
}
