/*
 * Deploys and removes the simulator plugin by editing the simulator's dll.xml directly. Deploy
 * checks IsDeployed first so an existing entry is not added twice. It then checks that the file's
 * folder exists, seeds a missing dll.xml from a sample, appends a Launch.Addon entry built by
 * CreatePluginNode and writes the result with SaveXml. Remove reloads the file, deletes the entry
 * FindPluginNode locates and saves the same way. SaveXml writes to a temporary file, keeps a
 * backup of the current file, then copies the temporary file over the original.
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
    /// Deploys the simulator plugin to the simulator's dll.xml.
    /// </summary>
    class RALNEVANPluginFsxDeployment : RALNEVANPluginDeployment, IDeployableObjects
    {
        
        public RALNEVANPluginFsxDeployment()
            : base()
        {
        }

        /// <summary>
        /// Only the path and its folder are checked; the dll.xml file itself may be absent, because
        /// Deploy creates it from the sample.
        /// </summary>
        public bool IsDeployable( // IDeployableObjects member
            ref string errorMsg) // Error message if not deployable
        {
            if (TraceLog.isActive) TraceLog.Write("> RALNEVANPluginFsxDeployment.IsDeployable()");
           
            if (null == _dllConfigPath)
            {
                errorMsg = String.Format("Unable to determine the path to {0} dll.xml file",
                    FlightSimulator.GetSimulatorName());
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.IsDeployable(): False,  " + errorMsg);
                return false;
            }

            string dir = Path.GetDirectoryName(_dllConfigPath);
            if (!Directory.Exists(dir))
            {
                errorMsg = String.Format("Folder {0} does not exist.",
                    dir);
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.IsDeployable(): False,  " + errorMsg);
                return false;
            }

            if (TraceLog.isActive) TraceLog.Write(
                "< RALNEVANPluginFsxDeployment.IsDeployable(): True.");
            return true;
        }
        
        public bool Deploy( // IDeployableObjects member
            ref string errorMsg) // Error message if returning false
        {
            if (TraceLog.isActive) TraceLog.Write("> RALNEVANPluginFsxDeployment.Deploy()");

            // Returning true here leaves the file untouched, so repeated Deploy calls do not stack
            // duplicate entries.
            if (IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.Deploy(): True,  Already deployed.");
                return true; 
            }

            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.Deploy(): False, Not Deployable.");
                return false; 
            }

            // FSX will give a script runtime error when it starts if the dll.xml
            // doesn't exist. So, if necessary, create one from the sample.
            if (!File.Exists(_dllConfigPath))
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "RALNEVANPluginFsxDeployment.Deploy() Simulator dll.xml does not exist, copying RALNEVAN sample to " 
                    + _dllConfigPath);
                // The relative source path resolves against the current directory, as
                // MakePluginPath does; this copy also ensures SaveXml has an existing file to back
                // up.
                File.Copy(@"Samples\dll.xml",  _dllConfigPath);
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(_dllConfigPath);

            // Create the RALNEVAN plugin, insert it in the XML, and write out the file.
            XmlElement ralnevanNode = CreatePluginNode(xmlDoc);
            XmlNode dllNode = xmlDoc.DocumentElement;
            // The new entry becomes the last child of the root element, which is where
            // FindPluginNode looks for it.
            dllNode.AppendChild(ralnevanNode);
            // The Deploy command is passed only to form the backup file name.
            SaveXml(xmlDoc, Deployment.Command.Deploy);


            if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.Deploy() Complete.");
            return true;
        }

        /// <summary>
        /// Backup & save the existing file
        /// </summary>
        private void SaveXml   
            (XmlDocument doc,                 // Save the XML doc. 
             Deployment.Command action)        // Action causing the save. Used for the backup file name
        {
            string configTempFile = FileHelper.Instance.GetConfigTempPath("dll.xml");
            if (TraceLog.isActive) TraceLog.Write(
                    "> RALNEVANPluginFsxDeployment.SaveXml() Saving XML to " + configTempFile);
            // The new content is written to a temporary file first; if the backup copy below
            // throws, the original dll.xml is still unchanged and the temporary file remains.
            doc.Save(configTempFile);

            // Backup the existing file
            string backupPath = FileHelper.Instance.GetConfigBackupPath();
            string backupFile = String.Format("{0}\\dll.xml.{1}", backupPath,
                FileHelper.MakeBackupFileName(action.ToString(), null));
            if (TraceLog.isActive) TraceLog.Write(
                String.Format("RALNEVANPluginFsxDeployment:SaveXml() Backing up {0} to {1}",
                _dllConfigPath, backupFile));
            System.IO.Directory.CreateDirectory(backupPath);
            // File.Copy without the overwrite flag throws if a backup with the same name already
            // exists, which aborts the save before the original is replaced. The original must
            // exist here, which both Deploy and Remove ensure before calling.
            System.IO.File.Copy(_dllConfigPath, backupFile);
 
            // Copy the temporary file to the correct location
            if (TraceLog.isActive) TraceLog.Write(
                String.Format("RALNEVANPluginFsxDeployment:SaveXml() Renaming temporary {0} to {1}",
                configTempFile, _dllConfigPath));
            // The temporary copy overwrites the original and is then deleted, so the XML is never
            // serialized straight into dll.xml.
            System.IO.File.Copy(configTempFile, _dllConfigPath, true);
            System.IO.File.Delete(configTempFile);

            if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.SaveXml(): Complete.");
        }

        /// <summary>
        /// Builds a Launch.Addon entry containing Name 'RALNEVAN Sim Plugin', Disabled False,
        /// ManualLoad False and a Path from MakePluginPath. The Name text is what FindPluginNode
        /// matches and the Path text is what IsCorrectVersion compares. Both checks therefore
        /// succeed afterwards, as long as the current directory is unchanged.
        /// </summary>
        private XmlElement CreatePluginNode(XmlDocument doc)
        {
            // Create the Launch.Addon for the plug-in
            XmlElement addonNode = doc.CreateElement(ADD_ON_TAG);

                // Create the plugin's elements
                XmlElement name = doc.CreateElement(ADD_ON_ID_TAG);
                name.InnerText = PLUGIN_NAME;
                addonNode.AppendChild(name);

                XmlElement disabledNode = doc.CreateElement(DISABLED_TAG);
                disabledNode.InnerText = "False";
                addonNode.AppendChild(disabledNode);

                XmlElement manualLoadNode = doc.CreateElement(MANUAL_LOAD_TAG);
                manualLoadNode.InnerText = "False";
                addonNode.AppendChild(manualLoadNode);

                XmlElement pathNode = doc.CreateElement(PATH_TAG);
                pathNode.InnerText = MakePluginPath();
                addonNode.AppendChild(pathNode);
            
            return addonNode;
        }

        /// <summary>
        /// Remove RALNEVAN plugin from FSX.
        /// </summary>
        public void Remove()
        {
            if (TraceLog.isActive) TraceLog.Write("> RALNEVANPluginFsxDeployment.Remove()");

            // can't remove RALNEVAN if it doesn't exist....
            if (null == _dllConfigPath)
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.Remove() Path to simulator dll.xml file is unavailable.");
                return;
            }

            // A missing path has already returned before any file access; IsDeployed reloads the
            // file here, and Load below reads it once more for editing.
            if (!IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.Remove() Not deployed.");
                return;
            }

            if (!File.Exists(_dllConfigPath))
            {
                if (TraceLog.isActive) TraceLog.Write(
                    String.Format("< RALNEVANPluginFsxDeployment.Remove() Simulator dll.xml file {0} not found.",
                    _dllConfigPath));
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(_dllConfigPath);

            // Only the first matching entry is found, so if the file holds several, each Remove
            // call deletes one.
            XmlNode node = FindPluginNode(xmlDoc);
            if (null == node)
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginFsxDeployment.Remove() Could not locate plugin node.");
                return;
            }


            // Removing through ParentNode works for a node at any depth; FindPluginNode only
            // returns direct children of the root.
            node.ParentNode.RemoveChild   (node);
                                     
            SaveXml(xmlDoc, Deployment.Command.Remove);

            if (TraceLog.isActive) TraceLog.Write(
                "< RALNEVANPluginFSXDeployment.Remove() Complete.");
        }
    
        /// <summary>
        /// Returns a fixed name whatever the object's state.
        /// </summary>
        public override String ToString()
        {
            return "RALNEVANPluginFSXDeployment";
        }

    }
}
