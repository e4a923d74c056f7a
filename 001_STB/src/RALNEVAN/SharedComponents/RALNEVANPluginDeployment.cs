/*
 * Holds the dll.xml handling shared by the simulator plugin deployments. The constructor resolves
 * the simulator's dll.xml path once through FileHelper. IsDeployed and IsCorrectVersion each
 * reload that file and search it with FindPluginNode. IsDeployed only asks whether a Launch.Addon
 * entry named for the plugin exists. IsCorrectVersion also compares that entry's Path text with
 * the server dll path that MakePluginPath builds from the current directory. Derived deployments
 * use _dllConfigPath, the lookup and the path builder, so an entry they write matches what these
 * checks search for.
 */
#region usings

using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

using Win32;

#endregion

namespace RALNEVAN.SharedComponents
{
    /// <summary>
    /// Base class with the functionality shared by the simulator plugin deployments.
    /// </summary>
    public class RALNEVANPluginDeployment
    {
        protected const string ADD_ON_TAG = "Launch.Addon";
        protected const string ADD_ON_ID_TAG = "Name"; // AddOn Id attribute
        protected const string PLUGIN_NAME = "RALNEVAN Sim Plugin";
        protected const string DISABLED_TAG = "Disabled";
        protected const string MANUAL_LOAD_TAG = "ManualLoad";
        protected const string PATH_TAG = "Path";

        /// <summary>
        /// Set once by the constructor and not changed here; derived classes treat null as meaning
        /// the path is unknown and check for it before touching the file.
        /// </summary>
        protected string _dllConfigPath;
        
        public RALNEVANPluginDeployment()
        {
            FileHelper fileHelper = FileHelper.Instance;
            if (TraceLog.isActive) TraceLog.Write(
                "> RALNEVANPluginDeployment.ctor(): FileHelperFactory vended type: " + fileHelper);

            // A base constructor runs before any derived constructor body, so derived constructors
            // can already use this field.
            _dllConfigPath = fileHelper.GetDllConfigPath();
            if (TraceLog.isActive) TraceLog.Write(String.Format(
                "< RALNEVANPluginDeployment.ctor(): simulator dll.xml path is {0}.",
                _dllConfigPath));
        }     

      
        public bool IsDeployed()
        {
            if (TraceLog.isActive) TraceLog.Write(
                "> RALNEVANPluginDeployment.isDeployed()");
            // The file is reread on every call, so the answer reflects the disk at that moment; a
            // null document is reported as not deployed rather than as an error.
            XmlDocument xmlDoc = FileHelper.LoadXml(_dllConfigPath);
            if (null == xmlDoc)
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginDeployment.isDeployed() False, no XML file.");
                return false;
            }

            XmlNode node = FindPluginNode(xmlDoc);
            if (null != node)
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginDeployment.isDeployed() True.");
                return true;
            }

            if (TraceLog.isActive) TraceLog.Write(
                "< RALNEVANPluginDeployment.isDeployed() False.");
            return false;
        }

         /// <summary>
         /// Returns Unknown when the document, the plugin entry or its Path element is missing. It
         /// returns No only when a Path is present but differs from the expected one.
         /// </summary>
         public DeployableObjects.Tristate IsCorrectVersion()
         {
             if (TraceLog.isActive) TraceLog.Write(
                 "> RALNEVANPluginDeployment.IsCorrectVersion()");

             XmlDocument xmlDoc = FileHelper.LoadXml(_dllConfigPath);
             if (null == xmlDoc)
             {
                 if (TraceLog.isActive) TraceLog.Write(
                     "< RALNEVANPluginDeployment.IsCorrectVersion() Tristate.Unknown, can't load the XML.");
                 return DeployableObjects.Tristate.Unknown;
             }

             XmlNode pluginNode = FindPluginNode(xmlDoc);
             if (null == pluginNode)
             {
                 if (TraceLog.isActive) TraceLog.Write(
                     "< RALNEVANPluginDeployment.IsCorrectVersion() Tristate.Unknown, can't find RALNEVANSimPlugin node.");
                 return DeployableObjects.Tristate.Unknown;               
             }

             XmlNode pathNode = pluginNode.SelectSingleNode(PATH_TAG);
             if (null == pathNode)
             {
                 if (TraceLog.isActive) TraceLog.Write(
                     "< RALNEVANPluginDeployment.IsCorrectVersion() Tristate.Unknown, can't find PATH node.");
                 return DeployableObjects.Tristate.Unknown;  
             }
             
             string pluginPath = pathNode.FirstChild.Value;
             string expectedPath = MakePluginPath();
             
             // This is an exact, case-sensitive string match: with current directory D, only the
             // text D\STBServer\RALNEVANServer.dll yields Yes, so a differently cased path or a
             // process started from another directory gives No.
             if (pluginPath == expectedPath)
             {
                 if (TraceLog.isActive) TraceLog.Write(String.Format(
                     "< RALNEVANPluginDeployment.IsCorrectVersion() Tristate.Yes,  Expected: {0}, Actual:{1}",
                     expectedPath, pluginPath));
                 return DeployableObjects.Tristate.Yes;
             }

             if (TraceLog.isActive) TraceLog.Write(String.Format(
                 "< RALNEVANPluginDeployment.IsCorrectVersion() Tristate.No, Expected: {0}, Actual:{1}",
                  expectedPath, pluginPath));
             return DeployableObjects.Tristate.No;
         }

        /// <summary>
        /// Locate the RALNEVAN Sim Plugin node in the xml.
        /// </summary>
        protected XmlNode FindPluginNode(
            XmlDocument doc)
        {
            // The query below is relative to the root element, so only Launch.Addon elements that
            // are direct children of the root are considered.
            XmlElement root = doc.DocumentElement;

            // Try to find any previous deployment of the plugin
            string target = (
                ADD_ON_TAG +
                "[" +
                    ADD_ON_ID_TAG +
                    "='" +
                    PLUGIN_NAME +
                    "']");
            if (TraceLog.isActive) TraceLog.Write(String.Format(
                "RALNEVANPluginDeployment.isDeployed: Searching node {0} for {1}", root, target));
            // With the constants, the query reads Launch.Addon[Name='RALNEVAN Sim Plugin']. The
            // predicate compares the text of a child element called Name, the form
            // CreatePluginNode writes. SelectSingleNode returns only the first match, or null.
            XmlNode node = root.SelectSingleNode(target);

            return node;
        }

        /// <summary>
        /// Create the path to the RALNEVAN server dll under the current directory.
        /// </summary>
        protected string MakePluginPath()
        {
            // The result depends on the process's current directory at call time, not on where the
            // assembly lives; with current directory D it yields D\STBServer\RALNEVANServer.dll.
            return String.Format(@"{0}\STBServer\RALNEVANServer.dll",Directory.GetCurrentDirectory());
        }

        /// <summary>
        /// Deploying the plugin does not require elevation.
        /// </summary>
        public bool requiresElevation()
        {
            return false;
        }

        /// <summary>
        /// Install the C++ runtime if it is not already installed.
        /// </summary>
        protected int DeployCRunTime()
        {
            // Returns 0 when the runtime is already present, otherwise whatever InstallCRunTime
            // reports; the P3Dv3 deployment treats any nonzero value as failure.
            if (!Platform.IsCRunTimeInstalled())
            {
                int result = Platform.InstallCRunTime();
                return result;
            }
            return 0;
        }
    }
}
