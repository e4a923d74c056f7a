/*
 * Deploys and removes the data server add-on by editing the simulator's exe.xml. The config path,
 * IsDeployed, FindRalnevanDsNode, the add-on name and MakeDeploymentPath come from
 * STBDS_Deployment. Deploy checks the folder first and returns early if an entry already exists.
 * It then seeds a missing exe.xml from a sample, appends a Launch.Addon entry built by
 * CreateRalnevanDsNode and saves with SaveXml. Remove reloads the file and deletes the entry
 * FindRalnevanDsNode locates. SaveXml backs up the current file into a ralnevan_backups folder
 * before writing the new content through a temporary file.
 */
#region usings

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

using Win32;

#endregion

namespace RALNEVAN.SharedComponents
{
    /// <summary>
    /// Deploys the data server add-on to the simulator's exe.xml.
    /// </summary>
    sealed class STBDS_FSX_Deployment : STBDS_Deployment, IDeployableObjects
    {
        /// <summary>
        /// The base class constructor runs implicitly before this body.
        /// </summary>
        public STBDS_FSX_Deployment()
        {
            if (TraceLog.isActive) TraceLog.Write(">< STBDS_FSX_Deployment.ctor()");
        }

       
        /// <summary>
        /// Only the path and its folder are checked; a missing exe.xml is acceptable because Deploy
        /// creates it from the sample.
        /// </summary>
        public bool IsDeployable( // IDeployableObjects member
            ref string errorMsg) // Error message if not deployable
        {
            if (TraceLog.isActive) TraceLog.Write("> STBDS_FSX_Deployment.IsDeployable()");
           
            if (null == _exeConfigPath)
            {
                errorMsg = String.Format("Unable to determine the path to {0} exe.xml file",
                    FlightSimulator.GetSimulatorName());
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.IsDeployable() False, : " + errorMsg);
                return false;
            }

            string dir = Path.GetDirectoryName(_exeConfigPath);
            if (!Directory.Exists(dir))
            {
                errorMsg = String.Format("Folder {0} does not exist.",
                    dir);
                if (TraceLog.isActive) TraceLog.Write(
                    "< STBDS_FSX_Deployment.IsDeployable(): False, " + errorMsg);
                return false;
            }

            if (TraceLog.isActive) TraceLog.Write(
                "< STBDS_FSX_Deployment.IsDeployable(): True.");
            return true;
        }

        public bool Deploy( // IDeployableObjects member
            ref string errorMsg) // Error message if returning false
        {
            if (TraceLog.isActive) TraceLog.Write("> STBDS_FSX_Deployment.Deploy()");

            // Here the folder check runs before IsDeployed, so a null path is reported as not
            // deployable before any lookup.
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< STBDS_FSX_Deployment.Deploy(): False, Not Deployable.");
                return false; 
            }

            if (IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< STBDS_FSX_Deployment.Deploy() True, Already deployed.");
                return true; 
            }

            // FSX will give a script runtime error when it starts if the exe.xml
            // doesn't exist. So, if necessary, create one from the sample.
            if (!File.Exists(_exeConfigPath))
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "STBDS_FSX_Deployment.Deploy() Simulator exe.xml does not exist, copying RALNEVAN sample to " 
                    + _exeConfigPath);
                // The sample path is relative, so it resolves against the process's current
                // directory; the copy also guarantees SaveXml has a file to back up.
                File.Copy(@"Samples\exe.xml",  _exeConfigPath);
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(_exeConfigPath);
          
            // Create the RALNEVAN data server add-on, insert it in the XML, and write out the file.
            XmlElement ralnevanNode = CreateRalnevanDsNode(xmlDoc);
           
            XmlNode exeNode = xmlDoc.DocumentElement;
            // The entry is appended as the last child of the root element.
            exeNode.AppendChild(ralnevanNode);
            SaveXml(xmlDoc, Deployment.Command.Deploy);
    

            if (TraceLog.isActive) TraceLog.Write(
                    "< STBDS_FSX_Deployment.Deploy() Complete.");
            return true;
        }

        
        /// <summary>
        /// Builds a Launch.Addon entry with Name from STBDS_NAME, Disabled False, a Path from
        /// MakeDeploymentPath and a CommandLine. Unlike the plugin entry, it has no ManualLoad
        /// element. Its tag names are written as literals with the same text as the plugin
        /// constants.
        /// </summary>
        private XmlElement CreateRalnevanDsNode(                     // Create the RALNEVAN data svr add-on node
            XmlDocument xmlDoc)                                 // XML doc into which the node will be inserted
        {
            if (TraceLog.isActive) TraceLog.Write(
                "> STBDS_FSX_Deployment.CreateRalnevanDsNode()");

            // Create the Launch.Addon element
            XmlElement addonNode = xmlDoc.CreateElement("Launch.Addon");

                // Create the add-on's elements
                XmlElement name = xmlDoc.CreateElement("Name");
                name.InnerText = STBDS_NAME;
                addonNode.AppendChild(name);

                XmlElement disabledNode = xmlDoc.CreateElement("Disabled");
                disabledNode.InnerText = "False";
                addonNode.AppendChild(disabledNode);

                XmlElement pathNode = xmlDoc.CreateElement("Path");
                pathNode.InnerText = MakeDeploymentPath();
                addonNode.AppendChild(pathNode);

                XmlElement cmdlineNode = xmlDoc.CreateElement("CommandLine");
                // If GetShortSimulatorName returns X, the CommandLine text is Sim=X.
                cmdlineNode.InnerText = String.Format("{0}={1}",
                    "Sim", FlightSimulator.GetShortSimulatorName());
                addonNode.AppendChild(cmdlineNode);
            
            if (TraceLog.isActive) TraceLog.Write(
                "< STBDS_FSX_Deployment.CreateRalnevanDsNode() Complete.");
            return addonNode;
        }

        /// <summary>
        /// Remove RALNEVAN plugin from Simulator.
        /// </summary>
        public void Remove()
        {
            if (TraceLog.isActive) TraceLog.Write("> STBDS_FSX_Deployment.Remove()");

            // can't remove RALNEVAN if it doesn't exist....
            if (null == _exeConfigPath)
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< STBDS_FSX_Deployment.Remove() Path to simulator exe.xml file is unavailable.");
                return;
            }

            // A null path has already returned; IsDeployed now decides whether there is anything
            // to remove, and the File.Exists check below also ensures SaveXml can back up the
            // file.
            if (!IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< STBDS_FSX_Deployment.Remove() Not deployed.");
                return;
            }

            if (!File.Exists(_exeConfigPath))
            {
                if (TraceLog.isActive) TraceLog.Write(
                    String.Format("< STBDS_FSX_Deployment.Remove() Simulator exe.xml file {0} not found.",
                    _exeConfigPath));
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(_exeConfigPath);

            // Only the first matching entry is found, so each call removes at most one.
            XmlNode node = FindRalnevanDsNode(xmlDoc);
            if (null == node)
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< STBDS_FSX_Deployment.Remove() Could not locate RALNEVAN-DS node.");
                return;
            }

            node.ParentNode.RemoveChild(node);
            SaveXml(xmlDoc, Deployment.Command.Remove);
            if (TraceLog.isActive) TraceLog.Write(
                "< STBDS_FSX_Deployment.Remove() Complete.");
        }

        /// <summary>
        /// Backup existing file & save XML file before returning
        /// </summary>
        private void SaveXml(
            XmlDocument xmlDoc,
            Deployment.Command action)
        {
            // Unlike the plugin's SaveXml, the backup is taken first, so if it fails nothing has
            // been written. Backups go to a ralnevan_backups folder under the simulator's app-data
            // folder, not to FileHelper's config backup path.
            if (TraceLog.isActive) TraceLog.Write("> STBDS_FSX_Deployment.Save()");

            // Backup existing file
            string backupDir = String.Format("{0}\\{1}", FileHelper.Instance.GetSimAppDataFolder(),
                "ralnevan_backups");
            // The file is named exe.xml. followed by MakeBackupFileName's result for the action
            // name, Deploy or Remove.
            string backupFile = String.Format("{0}\\exe.xml.{1}", backupDir,
                FileHelper.MakeBackupFileName(action.ToString(), null));
            if (TraceLog.isActive) TraceLog.Write(
                String.Format("STBDS_FSX_Deployment.Save(): Backing up {0} to {1}",
                _exeConfigPath, backupFile));
            System.IO.Directory.CreateDirectory(backupDir);
            // Copy without overwrite throws if that backup name already exists, aborting the save
            // with exe.xml unchanged.
            System.IO.File.Copy(_exeConfigPath, backupFile);

            // Save to a temporary file
            string configTempFile = FileHelper.Instance.GetConfigTempPath("exe.xml");
             if (TraceLog.isActive) TraceLog.Write(
                 String.Format("STBDS_FSX_Deployment.Save(): Saving to:{0}", configTempFile));
            // The XML is written to a temporary file, copied over exe.xml with overwrite, then
            // deleted, so a failure while serializing leaves exe.xml unchanged.
            xmlDoc.Save(configTempFile);

            // Copy the temporary file to the correct location
            if (TraceLog.isActive) TraceLog.Write(
                String.Format("STBDS_FSX_Deployment.Save(): Renaming temporary {0} to {1}",
                configTempFile, _exeConfigPath));
            System.IO.File.Copy(configTempFile, _exeConfigPath, true);
            System.IO.File.Delete(configTempFile);
 
            if (TraceLog.isActive) TraceLog.Write("< STBDS_FSX_Deployment.Save()");
        }
    
        public override String ToString()
        {
            return "STBDS_FSX_Deployment";
        }

    }
}
