/*
 * Decides whether the SuperTrafficBoard Data Server is registered to launch with the simulator by
 * reading the simulator's exe.xml. The factory picks a simulator-specific subclass from
 * FlightSimulator.GetSimulator, and each subclass inherits the base class's path lookup and
 * checks. IsDeployed looks only for a Launch.Addon entry named by STBDS_NAME, while
 * IsCorrectVersion also compares that entry's Path with the StbDataServer.exe location built from
 * the current directory. Both reload the XML on every call, so they reflect any change a
 * deployment step made in between.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace STB.SharedComponents
{
    public sealed class STBDS_DeploymentFactory
    {
        /// <summary>
        /// The four FSX variants share one implementation and P3D v3 has its own; any other
        /// simulator type throws InvalidOperationException, so callers must handle unsupported
        /// simulators.
        /// </summary>
        public static IDeployableObjects Vend()
        {
            FlightSimulator.SIMULTATOR_TYPE simType = FlightSimulator.GetSimulator();

            switch (simType)
            {
                case FlightSimulator.SIMULTATOR_TYPE.FSX_ACCELERATION_DEKSTOP:
                case FlightSimulator.SIMULTATOR_TYPE.FSX_ACCELERATION_DEKSTOP_STEAM:
                case FlightSimulator.SIMULTATOR_TYPE.FSX_ACCELERATION_DVD:
                case FlightSimulator.SIMULTATOR_TYPE.FSX_SE:
                    return new STBDS_FSX_Deployment();

                case FlightSimulator.SIMULTATOR_TYPE.P3D_V3:
                    return new STBDS_P3DV3_Deployment();          
                 
                default:
                    throw new InvalidOperationException("STBDS_PluginDeploymentFactory.Vend(): Unrecognised simulator type: " + simType);                    
            }
        }
    }


    /// <summary>
    /// Base for the per-simulator deployments; it declares no interface itself, and subclasses such
    /// as the P3D v3 one add IDeployableObjects while supplying IsDeployable, Deploy and Remove.
    /// </summary>
    public class STBDS_Deployment
    {
        /// <summary>
        /// Matched against the Name child of Launch.Addon entries and, in the P3D subclass, passed
        /// as the entry Title, so changing it makes existing entries unfindable.
        /// </summary>
        protected const String STBDS_NAME = "SuperTrafficBoard Data Server";

        private const String PATH_TAG = "Path";

        /// <summary>
        /// Location of the simulator's exe.xml as reported by FileHelper; each check reloads the
        /// file from here rather than caching a document.
        /// </summary>
        protected String _exeConfigPath;

        public STBDS_Deployment()
        {
            FileHelper fh = FileHelper.Instance;    // vendor of the platform abstraction for finding directories.


            if (TraceLog.isActive) TraceLog.Write("> STBPluginDeployment.ctor(): FileHelperFactory vended type: " + fh.ToString());

            _exeConfigPath = fh.GetExeConfigPath();

            if (TraceLog.isActive) TraceLog.Write(String.Format("< STBPluginDeployment.ctor(): simulator exe.xml path is {0}.", _exeConfigPath ));
        }


        /// <summary>
        /// Work out if the STBDS is fully up to date.
        ///  The STBDS in fsx is controlled by an entry in the exe.xml file (in the FSX directory)
        ///  If the STBDS is not deployed, then the exe.xml file may not exist.
        /// </summary>
        /// <returns>Yes if the exe.xml file contains a correct entry for the 
        /// current STBDS location</returns>
        public DeployableObjects.Tristate IsCorrectVersion()
        {
            if (TraceLog.isActive) TraceLog.Write("> STBPluginDeployment.IsCorrectVersion()");

            // A file that cannot be loaded, a missing entry or a missing Path child all give
            // Unknown rather than No, so No means an entry exists but points somewhere else.
            XmlDocument xmldoc = FileHelper.LoadXml(_exeConfigPath);

            if (xmldoc == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< STBPluginDeployment.IsCorrectVersion() Tristate.Unknown, can't load the XML.");
                return DeployableObjects.Tristate.Unknown;
            }

            XmlNode stbsimPluginNode = FindStbDsNode(xmldoc);

            if (stbsimPluginNode == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< STBPluginDeployment.IsCorrectVersion() Tristate.Unknown, can't find STBSimPlugin node.");
                return DeployableObjects.Tristate.Unknown;
            }

            XmlNode pathNode = stbsimPluginNode.SelectSingleNode(PATH_TAG);

            if (pathNode == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< STBPluginDeployment.IsCorrectVersion() Tristate.Unknown, can't find PATH node.");
                return DeployableObjects.Tristate.Unknown;
            }

            // This is a plain case-sensitive string comparison. With current directory C:\STB the
            // expected value is C:\STB\StbDataServer.exe, and an entry of c:\stb\StbDataServer.exe
            // still gives No.
            String existingPath = pathNode.FirstChild.Value;
            String newPath = MakeDeploymentPath();

            if (existingPath == newPath)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< STBPluginDeployment.IsCorrectVersion() Tristate.Yes,  Expected: {0}, Actual:{1}", newPath, existingPath));
                return DeployableObjects.Tristate.Yes;
            }

            if (TraceLog.isActive) TraceLog.Write(String.Format("< STBPluginDeployment.IsCorrectVersion() Tristate.No, Expected: {0}, Actual:{1}", newPath, existingPath));
            return DeployableObjects.Tristate.No;
        }


        /// <summary>
        /// The STBDS path is always relative to the current directory.
        /// </summary>
        protected String MakeDeploymentPath()
        {
            if (TraceLog.isActive) TraceLog.Write("> STBDS_Deployment.MakeDeploymentPath()");

            // Depends on the working directory at call time rather than on the executable's
            // folder, so starting the program from another directory changes the expected path and
            // can turn a Yes into No.
            String dir = System.IO.Directory.GetCurrentDirectory();
            String path = String.Format("{0}\\StbDataServer.exe", dir);

            if (TraceLog.isActive) TraceLog.Write(String.Format("< STBDS_Deployment.MakeDeploymentPath(): Current directory is {0}", dir));

            return path;
        }

        /// <summary>
        /// Returns false; the P3D subclass inherits it unchanged.
        /// </summary>
        public bool requiresElevation()
        {
            return false;
        }

        #region IDeployableObjects
 
        /// <summary>
        /// Checks presence only: an entry pointing at an old path still counts as deployed, and
        /// IsCorrectVersion is what distinguishes that case.
        /// </summary>
        public bool IsDeployed()
        {
            if (TraceLog.isActive) TraceLog.Write("> STBDS_Deployment.isDeployed()");

            XmlDocument xmldoc = FileHelper.LoadXml(_exeConfigPath);

            if (xmldoc == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< STBDS_Deployment.isDeployed() False, no XML file.");
                return false;
            }

            XmlNode stbPluginNode = FindStbDsNode(xmldoc);

            if (stbPluginNode != null)
            {
                if (TraceLog.isActive) TraceLog.Write("< STBDS_Deployment.isDeployed() True.");
                return true;
            }

            if (TraceLog.isActive) TraceLog.Write("< STBPluginDeployment.isDeployed() False, Node not found.");
            return false;
        }

        #endregion



        protected XmlNode FindStbDsNode(XmlDocument xmldoc)
        {
            if (TraceLog.isActive) TraceLog.Write("> STBDS_Deployment.FindStbDsNode()");

            if (xmldoc == null)
            {
                if (TraceLog.isActive) TraceLog.Write("STBDS_Deployment.FindStbDsNode() No XML Document, perhaps exe.xml does not exist.");
                return null;
            }

            XmlElement root = xmldoc.DocumentElement;
            // An absolute XPath from the document root that selects a Launch.Addon child of
            // SimBase.Document whose Name child text equals STBDS_NAME; SelectSingleNode returns
            // only the first match, or null when there is none.
            String xPath = String.Format("/SimBase.Document/Launch.Addon[Name='{0}']", STBDS_NAME);

            if (TraceLog.isActive) TraceLog.Write(String.Format("STBDS_FSX_Deployment.FindStbDsNode(): Searching node {0} for {1}", root, xPath));

            XmlNode stbdsNode = root.SelectSingleNode(xPath);

            if (TraceLog.isActive) TraceLog.Write(String.Format("< STBDS_FSX_Deployment.FindStbDsNode() node: {0}", stbdsNode));

            return stbdsNode;
        }
    }

}
