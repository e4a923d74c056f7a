/*
 * Manages a simulator's exe.xml file in the sim app data folder that FileHelper resolves when the
 * object is built. The constructor fixes the folder and file path once. Every other member checks
 * those paths before it touches the disk, so an empty folder makes Exists and FolderExists return
 * false and Create return without copying. Load reads the file into the protected _xmldoc, which
 * derived classes edit in memory and then pass to Save. Save backs up the file on disk into an
 * stb_backups subfolder and then replaces it through a temporary copy, so Load must have run
 * before Save.
 */
using Deployment;
using System;
using System.IO;
using System.Xml;

namespace STB.SharedComponents {

    /// <summary>
    /// Class for accessing the exe.xml file for various simulators
    /// </summary>
    public class SimExeXml {
        /// <summary>
        /// File name used to build the full path, the backup name and the message shown when the
        /// file is missing.
        /// </summary>
        const string ExeXml = "exe.xml";

        /// <summary>
        /// Stays null until Load succeeds; a Load that finds no file leaves whatever it held
        /// before.
        /// </summary>
        protected XmlDocument _xmldoc;
        /// <summary>
        /// Null when the app data folder could not be resolved; Exists and Create test for that
        /// instead of touching the disk.
        /// </summary>
        private string _exePath;
        private string _folder;

        public string folder {
            get { return _folder; }
        }

        /**
         * Constructor
         */
        public SimExeXml() {
            if (TraceLog.isActive) TraceLog.Write("> FsObjects.SimExeXml.ctor()");
            FileHelper fileHelper = FileHelper.Instance;

            _folder = fileHelper.GetSimAppDataFolder();
            if (String.IsNullOrEmpty(_folder) == false) {
                // The path is the folder plus "\exe.xml"; for example, folder C:\Data gives
                // C:\Data\exe.xml.
                _exePath = string.Format("{0}\\{1}", fileHelper.GetSimAppDataFolder(), ExeXml);
                if (TraceLog.isActive) TraceLog.Write("< FsObjects.SimExeXml.ctor() exePath:" + _exePath);
            } else {
                if (TraceLog.isActive) TraceLog.Write("< FsObjects.SimExeXml.ctor() exePath is null.");
            }
        }

        public bool FolderExists() {
            if (String.IsNullOrEmpty(_folder)) {
                return false;
            } else {
                // Checks the disk on each call, so the result can change between calls if the
                // folder is created or deleted.
                return System.IO.Directory.Exists(_folder);
            }
        }

        /**
         * Determines if exe.xml exists
         * 
         * @return bool false if exe.xml does not exist
         **/
        public bool Exists() {
            if (String.IsNullOrEmpty(_exePath))  {
                return false;
            } else {
                bool exists = System.IO.File.Exists(_exePath);

                return exists;
            }
            
        }

        /**
         * Creates a new exe.xml
         * 
         **/
        public void Create() {
            if (TraceLog.isActive)  TraceLog.Write("> FsObjects.SimExeXml.Create");

            // Both early returns give no error to the caller, so callers cannot tell a skipped
            // Create from a finished one.
            if (String.IsNullOrEmpty(_exePath)) {
                if (TraceLog.isActive) TraceLog.Write("< FsObjects.SimExeXml.Create: No Path to sim app data folder.");
                return;
            }

            if (FolderExists() == false) {
                if (TraceLog.isActive) TraceLog.Write("< FsObjects.SimExeXml.Create: Application data folder does not exist.");
                return;
            }

            // A relative path, so File.Copy resolves it against the process's current working
            // directory, not the executable's folder. Copy without overwrite throws if exe.xml
            // already exists, so Create only suits a missing file.
            String fileFromName = "Samples\\exe.xml";
            if (TraceLog.isActive)  TraceLog.Write(String.Format("FsObjects.SimExeXml.Create: Copying {0} to {1}", fileFromName, _exePath));
            System.IO.File.Copy(fileFromName, _exePath);

            if (TraceLog.isActive)  TraceLog.Write("< FsObjects.SimExeXml.Create");
        }

        /**
         * Loads the contents of an exe.xml file
         **/
        public void Load() {
            if (TraceLog.isActive)  TraceLog.Write("> FsObjects.SimExeXml.Load");

            // When the file is missing, the user gets a message such as "<full sim name> exe.xml
            // file could not be found at <path>." and _xmldoc is left unchanged.
            if (!Exists()) {
                Language.Dialogue(String.Format("{0} {2} file could not be found at {1}.", FlightSimulator.GetFullSimulatorName(), _exePath, ExeXml));
                return;
            }

            if (TraceLog.isActive)  TraceLog.Write(String.Format("SimExeXml.Load: Loading from:{0}", _exePath));
            _xmldoc = new XmlDocument();
            // With no resolver, external DTDs or entities that the file refers to are not fetched
            // during the load.
            _xmldoc.XmlResolver = null;
            _xmldoc.Load(_exePath);

            if (TraceLog.isActive)  TraceLog.Write("< FsObjects.SimExeXml.Load");
        }

        /**
         * Saves the xml doc to disk.
         * 
         **/
        protected void Save(Command action) {
            if (TraceLog.isActive) TraceLog.Write("> FsObjects.SimExeXml.Save");

            // Backup runs first and copies the file as it is on disk, so the backup holds the
            // content from before this save's changes.
            Backup(action);

            // Save to a temporary file with a stb suffix
            string stbXmlPath = _exePath + "stb";
            if (TraceLog.isActive) TraceLog.Write(String.Format("SimExeXml.Save: Saving to:{0}", stbXmlPath));
            // Writes to the path plus "stb"; for example, C:\Data\exe.xml is written first as
            // C:\Data\exe.xmlstb.
            _xmldoc.Save(stbXmlPath);

            if (TraceLog.isActive) TraceLog.Write(String.Format("SimExeXml.Save: Renaming XML:{0} to {1}", stbXmlPath, _exePath));
            // Overwrite is on, so the copy replaces the existing exe.xml; the temporary file is
            // deleted only after the copy succeeds.
            System.IO.File.Copy(stbXmlPath, _exePath, true);
            System.IO.File.Delete(stbXmlPath);

            if (TraceLog.isActive) TraceLog.Write("< FsObjects.SimExeXml.Save");
        }

        /**
         * Backup exe.xml
         **/
        private void Backup(Command action) {
            if (TraceLog.isActive)  TraceLog.Write("> FsObjects.SimExeXml.Backup");

            // Backup the file before saving changes
            FileHelper fileHelper = FileHelper.Instance;
            if (TraceLog.isActive) TraceLog.Write("FsCameraDeployer.ctor(): FileHelperFactory vended type: " + fileHelper.ToString());
            
            // The backup folder is stb_backups under the sim app data folder, taken again from
            // FileHelper rather than from _folder.
            String backupDir = String.Format("{0}\\{1}", fileHelper.GetSimAppDataFolder(), "stb_backups");
            // Gives a name such as <folder>\stb_backups\exe.xml.<suffix>, where the suffix comes
            // from MakeBackupFileName given the action's text. File.Copy without overwrite throws
            // if a backup with that name already exists.
            String backupPath = String.Format("{0}\\{1}.{2}", backupDir, ExeXml, FileHelper.MakeBackupFileName(action.ToString(), null));
            if (TraceLog.isActive) TraceLog.Write(String.Format("FsObjects.SimExeXml.Backup: Backing up {0} to {1}", _exePath, backupPath));
            // CreateDirectory does nothing if the folder already exists, so repeated backups share
            // one folder.
            Directory.CreateDirectory(backupDir);
            File.Copy(_exePath, backupPath);

            if (TraceLog.isActive)  TraceLog.Write("< FsObjects.SimExeXml.Backup");
        }
    }
}
