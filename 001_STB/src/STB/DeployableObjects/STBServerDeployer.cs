/*
 * Adds or removes this program's add-on entry in the simulator's dll.xml, so that the simulator
 * loads the server DLL from this program's own folder. The constructor derives the config path and
 * a temporary-file path from the simulator's app-data folder, and SaveXml later adds a backup
 * folder under it. IsDeployed, IsIncorrectVersion and Remove all locate the entry through
 * FindPluginNode, while Deploy builds a new one with CreatePluginNode. Deploy and Remove both
 * finish through SaveXml, which writes the temporary file, backs up the current dll.xml, then
 * overwrites it and deletes the temporary file.
 */
using Microsoft.Win32;

using System.Collections.Generic;
using System.IO;
using System.Xml;

using STB.Messages;
using STB.Simulator;
using STB.Utilities;


namespace STB.DeployableObjects
{
    public class STBServerDeployer : IDeployableObjects
    {

        /// <summary>
        /// Element name of each add-on entry; FindPluginNode's XPath is relative to the root
        /// element, so only direct children of the root are matched.
        /// </summary>
        private const string ADD_ON_TAG = "Launch.Addon";
        private const string ADD_ON_ID_TAG = "Name";

        /// <summary>
        /// Identity of this add-on's entry: every lookup and the entry Deploy creates use this
        /// exact text, so changing it leaves entries written under the old name unfound.
        /// </summary>
        private const string PLUGIN_NAME = "SuperTrafficBoard Server";
        /// <summary>
        /// Both this flag and ManualLoad are written as the text "False" by CreatePluginNode.
        /// </summary>
        private const string DISABLED_TAG = "Disabled";
        private const string MANUAL_LOAD_TAG = "ManualLoad";

        /// <summary>
        /// Child holding the DLL path; IsIncorrectVersion compares its text with MakePluginPath.
        /// </summary>
        private const string PATH_TAG = "Path";

        /// <summary>
        /// Parent of dll.xml, the temporary file and the stb_backups folder.
        /// </summary>
        private string _fsAppDataFolder;
        private string _fsDllConfigPath;
        /// <summary>
        /// Scratch file that SaveXml writes before copying it over the real config, then deletes.
        /// </summary>
        private string _fsDllConfigTmpPath;


        public STBServerDeployer()
        {

            FileHelper fileIo = FileHelper.Instance;

            if (TraceLog.isActive) { TraceLog.Write("STBServerDeployer.ctor(): FileHelperFactory vended type: " + fileIo.ToString()); }

            // String concatenation treats a null folder as empty, so these paths are never null; a
            // missing folder instead yields a path such as \dll.xml.
            _fsAppDataFolder = fileIo.GetSimAppDataFolder();
            _fsDllConfigPath = _fsAppDataFolder + @"\dll.xml";
            _fsDllConfigTmpPath = _fsAppDataFolder + @"\stb_tmp.xml";
            if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployment.ctor(): simulator dll.xml path is " + _fsDllConfigPath + "."); }

        }

        #region SERVER_INTERFACE

        /** Returns true if the STB server Addon is deployed in the simulator. */
        public bool IsDeployed()
        {

            if (TraceLog.isActive) { TraceLog.Write("> STBServerDeployer.isDeployed()"); }

            // LoadXml returns null when the config file is absent, and that counts as not
            // deployed.
            XmlDocument xmlDoc = LoadXml();

            if (xmlDoc == null)
            {
                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.isDeployed() False, no XML file."); }
                return false;
            }

            // load the dll.xml and look for a STBServer node
            xmlDoc.Load(_fsDllConfigPath);

            // Only the Name match decides; the entry's Path and flags are not checked here, and
            // IsIncorrectVersion checks the Path.
            if (FindPluginNode(xmlDoc) != null)
            {
                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.isDeployed() True."); }

                return true;

            }
            else
            {
                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.isDeployed() False."); }

                return false;
            }
        }


        /// <summary>
        /// Returns the first root child matching the XPath, or null; with duplicate entries only
        /// the first is seen.
        /// </summary>
        private XmlNode FindPluginNode(XmlDocument doc)
        {

            XmlElement rootNode = doc.DocumentElement;

            // Produces Launch.Addon[Name='SuperTrafficBoard Server']; the name is inserted
            // unescaped, so it must not contain an apostrophe.
            string xPathString = string.Format("{0}[{1}='{2}']", ADD_ON_TAG, ADD_ON_ID_TAG, PLUGIN_NAME);

            if (TraceLog.isActive) { TraceLog.Write(string.Format("STBServerDeployer.isDeployed: Searching node {0} for {1}", rootNode, xPathString)); }

            return rootNode.SelectSingleNode(xPathString);

        }


        // Returns an XmlDocument containing the simulator's
        // dll.xml file or null if the FS is not installed
        // or the file cannot be found.

        private XmlDocument LoadXml()
        {

            if (TraceLog.isActive) { TraceLog.Write("> STBServerDeployer.LoadXml() _fsDllConfigPath: " + _fsDllConfigPath); }


            // Only a missing file gives null; a malformed file still makes Load throw
            // XmlException.
            if (_fsDllConfigPath != null && File.Exists(_fsDllConfigPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(_fsDllConfigPath);
                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.LoadXml() Complete."); }
                return xmlDoc;
            }

            if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.LoadXml() Unable to locate XML file."); }

            return null;
        }


        /** Returns true if the STB server addon appears to be incorrect.
        */
        public bool IsIncorrectVersion()
        {

            if (TraceLog.isActive) { TraceLog.Write("> STBServerDeployer.IsIncorrectVersion()"); }

            // Each lookup failure (no file, no entry, no Path child) returns false, so true means
            // an entry exists whose Path differs from this program's DLL path.
            XmlDocument simDllDoc = LoadXml();

            // if we cannot load the Simulator Dll config then return false
            if (simDllDoc == null)
            {

                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.IsIncorrectVersion() False, can't load the XML."); }
                return false;
            }

            XmlNode pluginNode = FindPluginNode(simDllDoc);

            if (pluginNode == null)
            {

                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.IsIncorrectVersion() False, can't find STBServer node."); }

                return false;
            }

            XmlNode pathNode = pluginNode.SelectSingleNode(PATH_TAG);

            if (pathNode == null)
            {

                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.IsIncorrectVersion() False, can't find PATH node."); }

                return false;
            }

            // The comparison below is exact and case-sensitive: C:\STB\STBServer\STBServer.dll and
            // c:\stb\STBServer\STBServer.dll count as different.
            string simDllPath = pathNode.FirstChild.Value;


            string currentStbPluginPath = MakePluginPath();

            // Does the plugin path match the current position?
            if (simDllPath == currentStbPluginPath)
            {
                if (TraceLog.isActive) { TraceLog.Write(string.Format("< STBServerDeployer.IsIncorrectVersion() False.  Expected: {0}, Actual:{1}", currentStbPluginPath, simDllPath)); }
                return false;
            }

            if (TraceLog.isActive) { TraceLog.Write(string.Format("< STBServerDeployer.IsIncorrectVersion() True.  Expected: {0}, Actual:{1}", currentStbPluginPath, simDllPath)); }

            return true;
        }

        /// <summary>
        /// Checks only that the folder holding dll.xml exists; the file itself may be absent,
        /// because Deploy then copies in a sample.
        /// </summary>
        public bool IsDeployable(ref string errorMsg)
        {

            if (TraceLog.isActive) { TraceLog.Write("> StbServerDeployer.IsDeployable()"); }

            // Path.GetDirectoryName returns null for a null path rather than throwing, so
            // computing this before the null check is harmless.
            string fsDllConfigFolderPath = Path.GetDirectoryName(_fsDllConfigPath);

            // if the FS dll path is null return false
            if (_fsDllConfigPath == null)
            {
                errorMsg = string.Format("Unable to determine the path to {0} dll.xml file", FlightSimulator.GetSimulatorName());
                if (TraceLog.isActive) { TraceLog.Write("< StbServerDeployer.IsDeployable(): " + errorMsg); }
                return false;
            }

            // if the folder containing the DLL path does not exist return false
            if (!Directory.Exists(fsDllConfigFolderPath))
            {
                errorMsg = string.Format("Folder {0} does not exist.", fsDllConfigFolderPath);
                if (TraceLog.isActive) { TraceLog.Write("< StbServerDeployer.IsDeployable(): " + errorMsg); }
                return false;
            }

            if (TraceLog.isActive) { TraceLog.Write("< StbServerDeployer.IsDeployable(): True."); }
            return true;

        }

        /** Installs the server configuration into the Simulator's DLL.XML file.
         *
         * */
        public bool Deploy(ref string errorMsg)
        {
            if (TraceLog.isActive) { TraceLog.Write("> STBServerDeployer.Deploy()"); }

            // first check if it is deployable.

            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.Deploy() Not Deployable."); }
                return false;
            }
            // An existing entry counts as success without comparing its Path, so a moved program
            // is not re-pointed by Deploy.
            if (IsDeployed())
            {
                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.Deploy() Already deployed."); }
                return true;

            }

            if (!File.Exists(_fsDllConfigPath))
            {
                if (TraceLog.isActive) { TraceLog.Write("STBServerDeployer.Deploy() Simulator dll.xml does not exist, copying STB sample to " + _fsDllConfigPath); }
                // The sample is looked up in the program's folder. File.Copy throws if it is absent.
                File.Copy(Path.Combine(System.Windows.Forms.Application.StartupPath, "Samples\\dll.xml"), _fsDllConfigPath);
            }

            XmlDocument xmlDoc = new XmlDocument();

            // Loads from disk after the possible sample copy, so the sample's content is what gets
            // edited.
            xmlDoc.Load(_fsDllConfigPath);

            XmlElement pluginElement = CreatePluginNode(xmlDoc);

            // The new entry is appended after all existing root children, which are left
            // untouched.
            xmlDoc.DocumentElement.AppendChild(pluginElement);

            // The action's name is handed to MakeBackupFileName to form the backup file name.
            SaveXml(xmlDoc, Deployment.Command.Deploy);

            if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.Deploy() Complete."); }

            return true;
        }

        /// <summary>
        /// Order matters: new content goes to the temp file first, the untouched dll.xml is then
        /// backed up, and only afterwards is it overwritten, so a failure before the final copy
        /// leaves dll.xml unchanged.
        /// </summary>
        private void SaveXml(XmlDocument doc, Deployment.Command action)
        {
            if (TraceLog.isActive) { TraceLog.Write("> STBServerDeployer.SaveXml() Saving XML to " + _fsDllConfigTmpPath); }

            doc.Save(_fsDllConfigTmpPath);



            string backupFolder = string.Format("{0}\\{1}", @_fsAppDataFolder, "stb_backups");
            // Example: for Remove the backup is <app-data>\stb_backups\dll.xml. followed by
            // MakeBackupFileName's result for "Remove".
            string destPath = string.Format("{0}\\dll.xml.{1}", @backupFolder, FileHelper.MakeBackupFileName(action.ToString(), null));

            if (TraceLog.isActive) { TraceLog.Write(string.Format("STBServerDeployer:SaveXml() Backing up {0} to {1}", _fsDllConfigPath, destPath)); }

            // CreateDirectory does nothing when the folder already exists, so repeated saves reuse
            // it.
            Directory.CreateDirectory(@backupFolder);
            // Copy without overwrite throws if a backup with that name already exists, which stops
            // the save before dll.xml changes.
            File.Copy(_fsDllConfigPath, destPath);


            if (TraceLog.isActive) { TraceLog.Write(string.Format("STBServerDeployer:SaveXml() Renaming {0} to {1}", _fsDllConfigTmpPath, _fsDllConfigPath)); }

            // copy over the original dll.xml
            File.Copy(_fsDllConfigTmpPath, _fsDllConfigPath, true);
            // Reached only after the overwrite succeeds; if the copy throws, the temp file is left
            // on disk.
            File.Delete(_fsDllConfigTmpPath);


            if (TraceLog.isActive) { TraceLog.Write("> STBServerDeployer.SaveXml(): Complete."); }

        }


        /// <summary>
        /// Builds a detached entry with Name, Disabled=False, ManualLoad=False and Path children in
        /// that order; the caller must append it to the document.
        /// </summary>
        private XmlElement CreatePluginNode(XmlDocument doc)
        {
            XmlElement rootNode = doc.DocumentElement;

            XmlElement launchAddOnElement = doc.CreateElement(ADD_ON_TAG);

            XmlElement addOnNameElement = doc.CreateElement(ADD_ON_ID_TAG);
            addOnNameElement.InnerText = PLUGIN_NAME;
            launchAddOnElement.AppendChild(addOnNameElement);


            XmlElement disabledElement = doc.CreateElement(DISABLED_TAG);
            disabledElement.InnerText = "False";
            launchAddOnElement.AppendChild(disabledElement);

            XmlElement manualLoadElement = doc.CreateElement(MANUAL_LOAD_TAG);
            manualLoadElement.InnerText = "False";
            launchAddOnElement.AppendChild(manualLoadElement);

            XmlElement pathElement = doc.CreateElement(PATH_TAG);
            pathElement.InnerText = MakePluginPath();
            launchAddOnElement.AppendChild(pathElement);

            return launchAddOnElement;

        }

        /// <summary>
        /// Example: a program started from C:\STB gives C:\STB\STBServer\STBServer.dll.
        /// </summary>
        private string MakePluginPath()
        {
            // Uses the program's folder, so the path does not depend on how the program was
            // started; IsIncorrectVersion compares against it.
            return System.Windows.Forms.Application.StartupPath + "\\STBServer\\STBServer.dll";
        }


        /// <summary>
        /// Returns silently in each failure case; dll.xml is rewritten and backed up only when an
        /// entry is found and removed.
        /// </summary>
        public void Remove()
        {

            if (TraceLog.isActive) { TraceLog.Write("> STBServerDeployer.Remove()"); }

            if (_fsDllConfigPath == null)
            {
                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.Remove() Path to simulator dll.xml file is unavailable."); }
                return;
            }
            // IsDeployed loads the file for its check, and the file is loaded again below to get
            // the document that will be edited.
            if (!IsDeployed())
            {
                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.Remove() Not deployed."); }
                return;
            }

            if (!File.Exists(_fsDllConfigPath))
            {
                if (TraceLog.isActive) { TraceLog.Write(string.Format("< STBServerDeployer.Remove() Simulator dll.xml file {0} not found.", _fsDllConfigPath)); }
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.Load(_fsDllConfigPath);


            XmlNode stbPluginNode = FindPluginNode(xmlDoc);

            if (stbPluginNode == null)
            {
                if (TraceLog.isActive) { TraceLog.Write("< STBServerDeployer.Remove() Could not locate plugin node."); }
                return;
            }

            // Removes only the first matching entry; any duplicates need further Remove calls.
            stbPluginNode.ParentNode.RemoveChild(stbPluginNode);

            SaveXml(xmlDoc, Deployment.Command.Remove);

            if (TraceLog.isActive) { TraceLog.Write("> STBServerDeployer.Remove() Complete."); }

        }

        /// <summary>
        /// Always false, so callers run this deployer without an elevated process.
        /// </summary>
        public bool requiresElevation()
        {
            return false;
        }
        #endregion

    }

}
