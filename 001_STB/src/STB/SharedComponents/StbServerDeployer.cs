/*
 * Adds, finds and removes the plug-in server's Launch.Addon entry in the simulator's dll.xml,
 * which sits in the same sim app data folder. This class keeps no document between calls.
 * IsDeployed, IsIncorrectVersion, Deploy and Remove each reload dll.xml from disk, and the fields
 * hold only the three paths fixed in the constructor. Deploy and Remove edit a freshly loaded
 * document and pass it to SaveXml. SaveXml writes a temporary file, backs up the original into
 * stb_backups and then copies the temporary file over dll.xml. IsIncorrectVersion compares the
 * stored Path with one built from the current working directory.
 */
using Deployment;
using System;
using System.IO;
using System.Xml;

namespace STB.SharedComponents {
    /// <summary>
    /// Class for installing STB Server into the simulator's dll.xml file.
    /// </summary>
    public class STBServerDeployer : IDeployableObjects {
        private const string ADD_ON_TAG = "Launch.Addon";
        private const string ADD_ON_ID_TAG = "Name";
        /// <summary>
        /// Name text that identifies the entry; FindPluginNode matches it exactly.
        /// </summary>
        private const string PLUGIN_NAME = "SuperTrafficBoard Server";
        private const string DISABLED_TAG = "Disabled";
        private const string MANUAL_LOAD_TAG = "ManualLoad";
        private const string PATH_TAG = "Path";

        /// <summary>
        /// Resolved once from FileHelper in the constructor; backups go in its stb_backups
        /// subfolder.
        /// </summary>
        private string _fsAppDataFolder;
        private string _fsDllConfigPath;
        /// <summary>
        /// A temporary output file in the same folder; each SaveXml writes it and deletes it after
        /// copying it over dll.xml.
        /// </summary>
        private string _fsDllConfigTmpPath;

        #region Public

        public STBServerDeployer()
        {
            FileHelper fileHelper = FileHelper.Instance;
            if (TraceLog.isActive) TraceLog.Write("STBServerDeployer.ctor(): FileHelperFactory vended type: " + fileHelper.ToString());
            
            _fsAppDataFolder = fileHelper.GetSimAppDataFolder();
            _fsDllConfigPath = String.Format("{0}\\dll.xml",_fsAppDataFolder);
            _fsDllConfigTmpPath = String.Format("{0}\\stb_tmp.xml", _fsAppDataFolder);

            if (TraceLog.isActive) TraceLog.Write(String.Format("< STBServerDeployment.ctor(): simulator dll.xml path is {0}.", _fsDllConfigPath));
        }

        /// <summary>
        /// Answers the question as to whether the STB Server plug-in is currently deployed to the simulator.
        /// </summary>
        public bool IsDeployed()
        {
            // Load the sim dll.xml
            if (TraceLog.isActive)  TraceLog.Write("> STBServerDeployer.isDeployed()");

            // LoadXml returns null if dll.xml is absent, and that is reported as not deployed.
            XmlDocument doc = LoadXml();
            if (doc == null) {
                if (TraceLog.isActive)  TraceLog.Write("< STBServerDeployer.isDeployed() False, no XML file.");
                return false;
            }

            // Load the dll.xml
            doc.Load(_fsDllConfigPath);

            // Find the STB Plugin Server within the various addons
            XmlNode node = FindPluginNode(doc);

            // If we found it, it's installed
            if (node != null) {
                if (TraceLog.isActive)  TraceLog.Write("< STBServerDeployer.isDeployed() True.");
                return true;
            }

            if (TraceLog.isActive)  TraceLog.Write("< STBServerDeployer.isDeployed() False.");
            return false;
        }

        private XmlNode FindPluginNode(XmlDocument doc) {
            // Find the STB Plugin Server within the various addons
            XmlElement rootElement = doc.DocumentElement;
            
            // A relative XPath evaluated from the root element:
            // Launch.Addon[Name='SuperTrafficBoard Server'] matches direct children of the root
            // with that Name text, whatever the root is called.
            string nodeValueToSearch = String.Format("{0}[{1}='{2}']", ADD_ON_TAG, ADD_ON_ID_TAG, PLUGIN_NAME);
            if (TraceLog.isActive) TraceLog.Write(String.Format("STBServerDeployer.isDeployed: Searching node {0} for {1}", rootElement, nodeValueToSearch));
            // Returns the first match or null; this needs the document to have a root element.
            XmlNode stbDsNode = rootElement.SelectSingleNode(nodeValueToSearch);
            return stbDsNode;
        }

        private XmlDocument LoadXml() {
            if (TraceLog.isActive) TraceLog.Write("> STBServerDeployer.LoadXml() _fsDllConfigPath: " + _fsDllConfigPath);

            // A null path and a missing file both give null, so callers treat "no file" the same
            // as "no entry".
            if (_fsDllConfigPath != null && System.IO.File.Exists(_fsDllConfigPath)) {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities that dll.xml refers to are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(_fsDllConfigPath);

                if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.LoadXml() Complete.");
                return doc;
            } else {
                if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.LoadXml() Unable to locate XML file.");
                return null;
            }
        }

        public bool IsIncorrectVersion()
        {
            if (TraceLog.isActive) TraceLog.Write("> STBServerDeployer.IsIncorrectVersion()");

            XmlDocument doc = LoadXml();
            if (doc == null) {
                if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.IsIncorrectVersion() False, can't load the XML.");
                return false;
            }

            XmlNode stbServerNode = FindPluginNode(doc);
            if (stbServerNode == null) {
                if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.IsIncorrectVersion() False, can't find STBServer node.");
                return false;
            }
            // Find the path tag and read out the path
            XmlNode pathNode = stbServerNode.SelectSingleNode(PATH_TAG);
            if (pathNode == null) {
                if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.IsIncorrectVersion() False, can't find PATH node.");
                return false;
            }
            // The text of the Path element, compared below as an exact, case-sensitive string.
            string uri = pathNode.FirstChild.Value;

            // Now compare
            string calculatedUri = MakePluginPath();
            // For example, a stored D:\Tools\STBServer\STBServer.dll with working directory
            // D:\Tools gives an equal path and false; from any other working directory the
            // computed path differs and the result is true.
            if (uri == calculatedUri) {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< STBServerDeployer.IsIncorrectVersion() False.  Expected: {0}, Actual:{1}", calculatedUri, uri));
                return false;
            }
            if (TraceLog.isActive) TraceLog.Write(String.Format("< STBServerDeployer.IsIncorrectVersion() True.  Expected: {0}, Actual:{1}", calculatedUri, uri));
            return true;
        }


        /// <summary>
        /// Gets if the STB Server is deployable (no errors).
        /// </summary>
        /// <returns>True if deployable</returns>
        public bool IsDeployable(ref string errorMsg) {
            if (TraceLog.isActive)  TraceLog.Write("> StbServerDeployer.IsDeployable()");
            
            // The folder checked is the sim app data folder itself, because dll.xml sits directly
            // in it.
            string folder = Path.GetDirectoryName(_fsDllConfigPath);
            if (_fsDllConfigPath == null) {
                errorMsg = String.Format("Unable to determine the path to {0} dll.xml file", FlightSimulator.GetSimulatorName());
                if (TraceLog.isActive) TraceLog.Write("< StbServerDeployer.IsDeployable(): " + errorMsg);
                return false;
            }

            // Only the folder has to exist; Deploy creates a missing dll.xml from the sample.
            if (Directory.Exists(folder) == false) {
                errorMsg = String.Format("Folder {0} does not exist.", folder);
                if (TraceLog.isActive) TraceLog.Write("< StbServerDeployer.IsDeployable(): " + errorMsg);
                return false;
            }

            if (TraceLog.isActive)  TraceLog.Write("< StbServerDeployer.IsDeployable(): True.");
            return true;
        }

        /// <summary>
        /// Deploys the STB Server plug-in to the current simulator's dll.xml file
        /// </summary>
        public bool Deploy(ref string errorMsg) {
            if (TraceLog.isActive) TraceLog.Write("> STBServerDeployer.Deploy()");

            // Here the folder check comes before the deployed check; errorMsg is filled only if
            // this check fails.
            if (IsDeployable(ref errorMsg) == false) {
                if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.Deploy() Not Deployable.");
                return false;
            }

            // An existing entry ends the call as success, so repeated Deploy calls do not add
            // duplicate entries.
            if (IsDeployed()) {
                if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.Deploy() Already deployed.");
                return true;
            }

            if (File.Exists(_fsDllConfigPath) == false) {
                if (TraceLog.isActive) TraceLog.Write("STBServerDeployer.Deploy() Simulator dll.xml does not exist, copying STB sample to " + _fsDllConfigPath);
                // The source is a relative path, resolved against the current working directory.
                // The copy is made without overwrite and only after the existence check above.
                File.Copy("Samples\\dll.xml", _fsDllConfigPath);
            }

            // Loaded fresh from disk, so the sample copy, if one was just made, is what gets
            // edited.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(_fsDllConfigPath);

            XmlElement plugin = CreatePluginNode(doc);
            XmlElement rootElement = doc.DocumentElement;
            // AppendChild puts the new entry after every existing child of the root.
            rootElement.AppendChild(plugin);

            SaveXml(doc, Command.Deploy);

            if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.Deploy() Complete.");
            return true;
        }

        /// <summary>
        /// Save the XML document
        /// </summary>
        /// <param name="doc">XML Document in memory</param>
        /// <param name="action">Deploy or Remove</param>
        private void SaveXml(XmlDocument doc, Command action)
        {
            // Save to tmp file
            if (TraceLog.isActive) TraceLog.Write("> STBServerDeployer.SaveXml() Saving XML to " + _fsDllConfigTmpPath);
            // The edited document goes to the temporary file first; dll.xml is not touched until
            // the backup below exists.
            doc.Save(_fsDllConfigTmpPath);

            // Backup dll.xml
            string backupDir = String.Format("{0}\\{1}", _fsAppDataFolder, "stb_backups");
            // Gives a name such as <folder>\stb_backups\dll.xml.<suffix>, where the suffix comes
            // from MakeBackupFileName given "Deploy" or "Remove". File.Copy without overwrite
            // throws if that name already exists.
            string backupFileName = String.Format("{0}\\dll.xml.{1}", backupDir, FileHelper.MakeBackupFileName(action.ToString(), null));
            if (TraceLog.isActive) TraceLog.Write(String.Format("STBServerDeployer:SaveXml() Backing up {0} to {1}", _fsDllConfigPath, backupFileName));
            Directory.CreateDirectory(backupDir);
            // The backup copies dll.xml as it still is on disk, which is the content from before
            // this change.
            File.Copy(_fsDllConfigPath, backupFileName);

            // Rename tmp file to dll.xml
            if (TraceLog.isActive) TraceLog.Write(String.Format("STBServerDeployer:SaveXml() Renaming {0} to {1}", _fsDllConfigTmpPath, _fsDllConfigPath));
            // Overwrite replaces dll.xml with the temporary file; the temporary file is deleted
            // only after that copy succeeds.
            File.Copy(_fsDllConfigTmpPath, _fsDllConfigPath, true);
            File.Delete(_fsDllConfigTmpPath);

            if (TraceLog.isActive) TraceLog.Write("> STBServerDeployer.SaveXml(): Complete.");
        }

        #endregion

        #region Private
        private XmlElement CreatePluginNode(XmlDocument doc) {
            XmlElement rootElement = doc.DocumentElement;
            // Children are appended in the order Name, Disabled=False, ManualLoad=False, Path. The
            // element is only returned here; Deploy attaches it to the root.
            XmlElement elementPluginName = doc.CreateElement(ADD_ON_TAG);

            XmlElement element = doc.CreateElement(ADD_ON_ID_TAG);
            element.InnerText = PLUGIN_NAME;
            elementPluginName.AppendChild(element);

            element = doc.CreateElement(DISABLED_TAG);
            element.InnerText = "False";
            elementPluginName.AppendChild(element);

            element = doc.CreateElement(MANUAL_LOAD_TAG);
            element.InnerText = "False";
            elementPluginName.AppendChild(element);

            element = doc.CreateElement(PATH_TAG);
            element.InnerText = MakePluginPath();
            elementPluginName.AppendChild(element);

            return elementPluginName;
        }

        private string MakePluginPath() {
            // Uses the current working directory, not the executable's folder, so both the written
            // path and IsIncorrectVersion depend on where the program was started; for example,
            // C:\App gives C:\App\STBServer\STBServer.dll.
            string pluginPath = System.IO.Directory.GetCurrentDirectory();
            string fullPath = String.Format("{0}\\STBServer\\STBServer.dll", pluginPath);

            return fullPath; 
        }

        /// <summary>
        /// Removes the STB Server from the current simulator's dll.xml file
        /// </summary>
        public void Remove() {
            // remove node
            if (TraceLog.isActive) TraceLog.Write("> STBServerDeployer.Remove()");

            // Each check below ends the call without writing: no path, no entry or no file.
            if (_fsDllConfigPath == null) {
                if (TraceLog.isActive)  TraceLog.Write("< STBServerDeployer.Remove() Path to simulator dll.xml file is unavailable.");
                return;
            }

            // IsDeployed reads the file on its own; the document edited here is the separate one
            // loaded below.
            if (IsDeployed() == false) {
                if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.Remove() Not deployed.");
                return;
            }

            if (File.Exists(_fsDllConfigPath) == false) {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< STBServerDeployer.Remove() Simulator dll.xml file {0} not found.", _fsDllConfigPath));
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(_fsDllConfigPath);
            XmlNode stbServerNode = FindPluginNode(doc);
            // Because the file is read again here, the entry is looked up once more before
            // anything is removed.
            if (stbServerNode == null) {
                if (TraceLog.isActive) TraceLog.Write("< STBServerDeployer.Remove() Could not locate plugin node.");
                return;
            }
            // Only the first matching entry is removed; any later entries with the same Name stay
            // in the file.
            stbServerNode.ParentNode.RemoveChild(stbServerNode);

            // Save it
            SaveXml(doc, Command.Remove);

            if (TraceLog.isActive) TraceLog.Write("> STBServerDeployer.Remove() Complete.");
        }

        /// <summary>
        /// Determines if the installation/removal requires elevation (UAC).  
        /// For the STB Server this is false
        /// </summary>
        /// <returns>False</returns>
        public bool requiresElevation() {
            // The result is the same constant false on every call.
            return false;
        }


 #endregion
    }
}
