/*
 * Adds, finds and removes a Launch.Addon entry for the data server in the simulator's exe.xml,
 * using the file access and in-memory document inherited from SimExeXml. The constructor loads
 * exe.xml only if it already exists. Later lookups search that one in-memory document and do not
 * reread the file. Deploy creates the file from a sample if needed, adds the entry and saves.
 * Remove deletes the entry and saves. Both write through the inherited Save, which backs up the
 * file first. IsIncorrectVersion compares the stored Path with the path this process would write
 * now.
 */
using Deployment;
using System;
using System.Xml;

namespace STB.SharedComponents {
    /// <summary>
    /// Class to install the STB Data Server into the exe.xml file for various simulators
    /// </summary>
    public class StbDsDeployer : SimExeXml, IDeployableObjects {
        /// <summary>
        /// Text of the Name child that identifies the entry; the lookup XPath matches it exactly,
        /// so changing it hides existing entries from IsDeployed and Remove.
        /// </summary>
        private const string STB_DS_NAME = "SuperTrafficBoard Data Server";
        private const string PATH_TAG = "Path";

        /// <summary>
        /// Constructor that loads the XML for the STB Data Server
        /// </summary>
        public StbDsDeployer() {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.ctor()");
            // Skipping Load leaves _xmldoc null, and FindStbDsNode treats that as no entry.
            if (Exists()) {
                Load();
            }
            if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.ctor()");
        }
		
        /// <summary>
        /// Determines if the STB Data server is deployed
        /// </summary>
        /// <returns>bool True if Deployed</returns>
        public bool IsDeployed() {
            if (TraceLog.isActive)  TraceLog.Write("> StbDsDeployer.isDeployed()");

            // Exists looks at the disk, but the search below uses the document already in memory,
            // so the answer reflects in-memory edits that may not be saved yet.
            if (Exists() == false) {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.isDeployed() Simulator exe.xml cannot be found.  Returning False.");
                return false;
            }

            if (FindStbDsNode() == null) {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.isDeployed() STB-DS not found in simulator exe.xml. Returning False.");
                return false;
            } else {
                if (TraceLog.isActive)  TraceLog.Write("< StbDsDeployer.isDeployed() True.");
                return true;
            }
        }

        private XmlNode FindStbDsNode() {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.FindStbDsNode()");

            if (_xmldoc == null) {
                if (TraceLog.isActive) TraceLog.Write("StbDsDeployer.FindStbDsNode() No XML Document, perhaps exe.xml does not exist.");
                return null;
            }

            // Find the STB-DS within the various addons
            XmlElement rootElement = _xmldoc.DocumentElement;
            // An absolute XPath: it matches only Launch.Addon elements that sit directly under a
            // root named SimBase.Document and have a Name child with exactly this text.
            // SelectSingleNode returns the first match or null.
            string nodeValueToSearch = String.Format("/SimBase.Document/Launch.Addon[Name='{0}']", STB_DS_NAME);
            if (TraceLog.isActive)  TraceLog.Write(String.Format("StbDsDeployer.FindStbDsNode(): Searching node {0} for {1}", rootElement, nodeValueToSearch));
            XmlNode stbDsNode = rootElement.SelectSingleNode(nodeValueToSearch);

            if (TraceLog.isActive) TraceLog.Write(String.Format("< StbDsDeployer.FindStbDsNode() node: {0}", stbDsNode));
            return stbDsNode;
        }

        /// <summary>
        /// Gets if the STB DS is deployable (no errors).
        /// </summary>
        /// <returns>bool True if deployable</returns>
        public bool IsDeployable(ref string errorMsg) {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.IsDeployable()");
            
            // Only the folder has to exist; a missing exe.xml is allowed because Deploy creates
            // it.
            bool canDeploy = FolderExists();
            if (canDeploy) {
                if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.IsDeployable() True");
            } else {
                // errorMsg is written only on failure, so a true result leaves the caller's
                // earlier value in place.
                errorMsg = String.Format("Folder {0} could not be found for {1}.", folder, FlightSimulator.GetSimulatorName());
                if (TraceLog.isActive) TraceLog.Write("<  StbDsDeployer.IsDeployable() " + errorMsg);
            }
            return canDeploy;
        }

        /// <summary>
        /// Deploys the STB Data Server to the current simulator's exe.xml file
        /// </summary>
        public bool Deploy(ref string errorMsg) {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.Deploy()");

            // An existing entry counts as success without any folder check or write, so repeated
            // Deploy calls do not add duplicate entries.
            if (IsDeployed()) {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Deploy() Already deployed.");
                return true;
            }

            if (IsDeployable(ref errorMsg) == false){
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Deploy() Already deployed.");
                return false;
            }

            // If the file is missing, Create copies the sample and Load reads it. If it exists,
            // the document loaded by the constructor is edited instead.
            if (!Exists()) {
                Create();
                Load();
            }

            CreateStbDsNode();

            // Save writes whatever _xmldoc holds, so the node must be added before this call.
            Save(Command.Deploy);

            if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Deploy() Complete.");
            return true;
        }

        private string MakeDeploymentPath() {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.MakeDeploymentPath()");
            // The result depends on the application's base directory, and IsIncorrectVersion repeats this
            // same computation. For base directory D it yields "D\StbDataServer.exe".
            string currentPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
            String fullPath = string.Format("{0}\\StbDataServer.exe", currentPath);

            if (TraceLog.isActive) TraceLog.Write(String.Format("< StbDsDeployer.MakeDeploymentPath(): Application directory is {0}", currentPath));
            return fullPath;
        }

        private void CreateStbDsNode() {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.CreateStbDsNode()");

            // Builds an entry of the form
            // <Launch.Addon><Name/><Disabled>False</Disabled><Path/><CommandLine/></Launch.Addon>,
            // with the children in the order they are appended.
            XmlElement element1 = _xmldoc.CreateElement("Launch.Addon");

            XmlElement subElement1 = _xmldoc.CreateElement("Name");
            subElement1.InnerText = STB_DS_NAME;
            element1.AppendChild(subElement1);

            subElement1 = _xmldoc.CreateElement("Disabled");
            subElement1.InnerText = "False";
            element1.AppendChild(subElement1);

            subElement1 = _xmldoc.CreateElement(PATH_TAG);
            subElement1.InnerText = MakeDeploymentPath();
            element1.AppendChild(subElement1);

            subElement1 = _xmldoc.CreateElement("CommandLine");
            // The CommandLine text is "Sim=" followed by the simulator's short name; for example,
            // short name X gives Sim=X.
            subElement1.InnerText = String.Format("{0}={1}", "Sim", FlightSimulator.GetShortSimulatorName());
            element1.AppendChild(subElement1);

            if (TraceLog.isActive)  TraceLog.Write(String.Format("AddStbDataServer: Adding XML:{0}", element1.ToString()));

            // Insert it after the last child
            if (_xmldoc.DocumentElement == null) {
                // A document with no root element cannot take the entry, so the user is told and
                // the method returns without changing _xmldoc.
                Language.Dialogue(String.Format("Could not set STB Data Server to Autostart due to problem with {0} exe.xml file.", FlightSimulator.GetSimulatorName()));
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.CreateStbDsNode() No Document Element");
                return;
            }

            // If the root has no children, LastChild is null and InsertAfter puts the node first,
            // which is also last. Otherwise it goes after the current last child, and existing
            // entries keep their order.
            _xmldoc.DocumentElement.InsertAfter(element1, _xmldoc.DocumentElement.LastChild);

            if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.CreateStbDsNode() Complete.");
        }


        /// <summary>
        /// Removes the STB Data Server from the current simulator's exe.xml file
        /// </summary>
        public void Remove() {
            // remove node
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.Remove()");

            // Removal needs both the file on disk and an entry in the loaded document; if either
            // is missing, the call ends without writing.
            if (!Exists()) {
                if (TraceLog.isActive)  TraceLog.Write("< StbDsDeployer.Remove() Simulator exe.xml file is not avaialable.");
                return;
            }

            if (IsDeployed() == false) {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Remove() Not deployed.");
                return;
            }

            // IsDeployed has just found the entry in the same in-memory document, so this lookup
            // returns a non-null node.
            XmlNode stbDs = FindStbDsNode();

            if (TraceLog.isActive) TraceLog.Write(String.Format("RemoveStbDataServer: Removing XML:{0}", stbDs.ToString()));
            // Only the first matching entry is removed; any later entries with the same Name stay
            // in the document.
            stbDs.ParentNode.RemoveChild(stbDs);

            // Save backs up the file before this removal, passing the Remove action to the backup
            // naming, and then writes the whole in-memory document.
            Save(Command.Remove);

            if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Remove() Complete.");
        }

        /// <summary>
        /// Determines if the installation/removal requires elevation (UAC).  
        /// For the STB-DS this is false
        /// </summary>
        /// <returns>bool False</returns>
        public bool requiresElevation() {
            // The result is the same constant false on every call.
            return false;
        }

        /**
         * Determines if the deployed data server path differs from the current one
         **/
        public bool IsIncorrectVersion() {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.IsIncorrectVersion()");
            XmlNode stbDs = FindStbDsNode();
            // A missing entry or a missing Path child both give false, so false covers "not
            // deployed" as well as "current".
            if (stbDs == null) {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.IsIncorrectVersion() False, can't find STBServer node.");
                return false;
            }

            // Find the path tag and read out the path
            XmlNode pathNode = stbDs.SelectSingleNode(PATH_TAG);
            if (pathNode == null) {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.IsIncorrectVersion() False, can't find PATH node.");
                return false;
            }
            // Reads the text node under Path, which is compared below as an exact, case-sensitive
            // string.
            string uri = pathNode.FirstChild.Value;

            // Now compare
            string calculatedUri = MakeDeploymentPath();
            
            // For example, a stored C:\Old\StbDataServer.exe against base directory C:\New gives
            // C:\New\StbDataServer.exe, so the two differ and the result is true. A difference
            // only in letter case also returns true.
            if (uri == calculatedUri) {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< StbDsDeployer.IsIncorrectVersion() False.  Expected: {0}, Actual:{1}", calculatedUri, uri));
                return false;
            }
            if (TraceLog.isActive) TraceLog.Write(String.Format("< StbDsDeployer.IsIncorrectVersion() True.  Expected: {0}, Actual:{1}", calculatedUri, uri));
            return true;
        }
    }
}
