using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using STB.Utilities;
using STB.Simulator;
using STB.Messages;

namespace STB.DeployableObjects
{
    /// <summary>
    /// StbDsDeployer provides the logic required to deploy and undeploy the STB Data Server
    /// across a simulator, through the exe.xml manipulation that makes it run automatically.
    
    /// This object relies heavily on the SimExeXml utility.
    
    /// Be tidy only remove items that you've deployed, keep families library items safe!
    
    /// </summary>
    public class StbDsDeployer : SimExeXml, IDeployableObjects
    {
        /// <summary>
        /// Used both as the Name element written and as the XPath match key, so changing it orphans
        /// entries already written.
        /// </summary>
        private const string STB_DS_NAME = "SuperTrafficBoard Data Server";
        private const string PATH_TAG = "Path";

        /// <summary>
        /// The simulator-specific object for managing any exe.xml file.  This holds all of the critical
        /// information about exe.xml and provides most of the management.  However, this object needs to
        /// pull the information it requires from the simulator independant layer.
        /// </summary>
        public StbDsDeployer()
            : base()
        {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.ctor()");

            // Loads the existing exe.xml now so IsDeployed and FindStbDsNode can query _xmldoc;
            // otherwise it stays null until Deploy creates the file.
            if (Exists())
            {
                Load();
            }

            if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.ctor()");
        }

        /// <summary>
        /// Determine if the installation files are deployed, we do this to ensure we don't try to re-deploy.
        /// </summary>
        public bool IsDeployed()
        {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.isDeployed()");

            if (!Exists())
            {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.isDeployed() Simulator exe.xml cannot be found.  Returning False.");
                return false;
            }

            // Only our own named entry counts, so other add-ons in exe.xml are never touched.
            if (FindStbDsNode() == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.isDeployed() STB-DS not found in simulator exe.xml. Returning False.");
                return false;
            }
            
            if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.isDeployed() True.");
            return true;
        }

        private XmlNode FindStbDsNode()
        {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.FindStbDsNode()");

            if (_xmldoc == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.FindStbDsNode() No XML Document, perhaps exe.xml does not exist.");
                return null;
            }
 
            XmlElement root = _xmldoc.DocumentElement;
            // The name goes into the XPath unescaped; the constant must not contain a single
            // quote.
            string s = String.Format("/SimBase.Document/Launch.Addon[Name='{0}']", STB_DS_NAME);
            if (TraceLog.isActive) TraceLog.Write(string.Format("StbDsDeployer.FindStbDsNode(): Searching node {0} for {1}", root, s));


            XmlNode node = root.SelectSingleNode(s);
            if (TraceLog.isActive) TraceLog.Write(string.Format("< StbDsDeployer.FindStbDsNode() node: {0}", node));


            return node;
        }

        /// <summary>
        /// Provides a status on whether an object is deployable.  This could mean that it's already deployed or in a state that doesn't require
        /// or can't support a redeployment at the current time.
        /// </summary>

        public bool IsDeployable(ref string errorMsg)
        {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.IsDeployable()");


            // Only the folder must exist; a missing exe.xml is created by Deploy.
            if (FolderExists())
            {
                if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.IsDeployable() True");
                return true;
            }

            errorMsg = String.Format("Folder {0} could not be found for {1}.", folder, FlightSimulator.GetSimulatorName());
            if (TraceLog.isActive) TraceLog.Write("<  StbDsDeployer.IsDeployable() " + errorMsg);
            return false;
        }

        /// <summary>
        /// This is the heart of the Deployer object.  The goal of this method is to add the STB Data Server deployment to any simulator.
        /// The logic is as follows:
        ///   1.  The system checks to see if data server already exists in the XML; if so returns True.
        ///   2.  The system checks for the existence of the exe.xml file; if there (eg FSX) it will be loeaded into memory.  If not, it is created and loaded.
        ///   3.  Finally, an XmlNode is created for the Data Server, appended and saved.
        /// </summary>
        public bool Deploy(ref string errorMsg)
        {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.Deploy()");

            // Checked first so a second call does not add a duplicate entry.
            if (IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Deploy() Already deployed.");
                return true;
            }

            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Deploy() Already deployed.");
                return false;
            }

            // Create then Load so _xmldoc is valid before the node is appended.
            if (!Exists())
            {
                Create();
                Load();
            }

            CreateStbDsNode();

            // Saves even when CreateStbDsNode bailed out because the root was missing, so true is
            // returned without adding an entry.
            Save(Deployment.Command.Deploy);
            if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Deploy() Complete.");
            return true;
        }

        private string MakeDeploymentPath() 
        {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.MakeDeploymentPath()");
            // Uses the program's folder, so the path does not depend on how the program was
            // started.
            string currentDirectory = System.Windows.Forms.Application.StartupPath;
            string ret = String.Format("{0}\\StbDataServer.exe", currentDirectory);
            if (TraceLog.isActive) TraceLog.Write(string.Format("< StbDsDeployer.MakeDeploymentPath(): Current directory is {0}", currentDirectory));
            return ret;
        }

        private void CreateStbDsNode()
        {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.CreateStbDsNode()");

            XmlElement addonNode = _xmldoc.CreateElement("Launch.Addon");
            XmlElement element = _xmldoc.CreateElement("Name");
            element.InnerText = STB_DS_NAME;
            addonNode.AppendChild(element);

            element = _xmldoc.CreateElement("Disabled");
            element.InnerText = "False";
            addonNode.AppendChild(element);

            element = _xmldoc.CreateElement(PATH_TAG);
            element.InnerText = MakeDeploymentPath();
            addonNode.AppendChild(element);
            

            // Guard clause against exe.xml not having a valid root node.
            if (TraceLog.isActive) TraceLog.Write(string.Format("AddStbDataServer: Adding XML:{0}", addonNode.ToString()));

            if (_xmldoc.DocumentElement == null)
            {
                Language.Dialogue(string.Format("Could not set STB Data Server to Autostart due to problem with {0} exe.xml file.", FlightSimulator.GetSimulatorName()));
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.CreateStbDsNode() No Document Element");
                return;
            }

            // Appending after LastChild places the entry at the end, leaving existing add-ons in
            // order; a root with no children gets it as its only child.
            _xmldoc.DocumentElement.InsertAfter(addonNode, _xmldoc.DocumentElement.LastChild);
            if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.CreateStbDsNode() Complete.");
        }

        /// <summary>
        /// This method removes the STB system from the simulator by deleting the simulator-specific components.
        /// </summary>
        public void Remove()
        {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.Remove()");

            if (!Exists())
            {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Remove() Simulator exe.xml file is not avaialable.");
                return;
            }

            // Checked after Exists so FindStbDsNode below is known to return a node.
            if (!IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Remove() Not deployed.");
                return;
            }

            XmlNode node = FindStbDsNode();

            if (TraceLog.isActive) TraceLog.Write(string.Format("RemoveStbDataServer: Removing XML:{0}", node.ToString()));

            node.ParentNode.RemoveChild(node);

            Save(Deployment.Command.Remove);
            if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.Remove() Complete.");
        }

        /// <summary>
        /// Asks whether elevation is required for intended operation on this object.
        /// </summary>
        public bool requiresElevation()
        {
            // exe.xml is edited in place without elevation, unlike MakeRwys.exe in the simulator
            // folder.
            return false;
        }

        /// <summary>
        /// Determine if the deployed data server path differs from the path this installation would deploy.
        /// </summary>
        public bool IsIncorrectVersion()
        {
            if (TraceLog.isActive) TraceLog.Write("> StbDsDeployer.IsIncorrectVersion()");

            XmlNode stbServer = FindStbDsNode();
            if (stbServer == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.IsIncorrectVersion() False, can't find STBServer node.");
                return false;
            }

            XmlNode stbServerPath  = stbServer.SelectSingleNode(PATH_TAG);

            if (stbServerPath == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< StbDsDeployer.IsIncorrectVersion() False, can't find PATH node.");
                return false;
            }

            // An empty Path element has no FirstChild, so this throws instead of returning a
            // result.
            string actual = stbServerPath.FirstChild.Value;
            string expected = MakeDeploymentPath();
            // Exact, case-sensitive string comparison; the same folder written in different case
            // or form counts as incorrect.
            if (actual == expected)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("< StbDsDeployer.IsIncorrectVersion() False.  Expected: {0}, Actual:{1}", expected, actual));
                return false;
            }
            
            if (TraceLog.isActive) TraceLog.Write(string.Format("< StbDsDeployer.IsIncorrectVersion() True.  Expected: {0}, Actual:{1}", expected, actual));
            return true;
        }
    }
}
