/*
 * Defines install-time helpers that each check, apply and confirm one piece of setup through a
 * shared interface: IsDeployable says whether the change can be made, Deploy makes it, and
 * IsDeployed confirms it. Three classes implement that interface. One renames an old desktop
 * shortcut and Start Menu group. One adds a global entry to the SimConnect server XML file, or
 * creates the file from defaults. One writes a host name and ports into the application's .config
 * file. A parser for key=value camera configuration lines and a form helper that shows each step's
 * state with a coloured label and icon sit alongside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using STB.ExeConfig;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using FSObjects;


namespace STB.SharedComponents
{
    /// <summary>
    /// Wraps one line of a camera configuration file split into keyword and value. Callers use
    /// GetStanzaIndex on a stanza header to get its suffix, then isAiCameraStanza with that suffix
    /// to find the same header again. isEndOfStanza marks the last key of a camera block. All
    /// keyword tests are case-sensitive.
    /// </summary>
    class CameraCfgItem
    {
        /// <summary>
        /// Positions in the array from splitting a line on '='. The keyword is on the left and the
        /// value on the right.
        /// </summary>
        const int KEYWORD_INDEX = 0;
        const int VALUE_INDEX = 1;
        /// <summary>
        /// Prefix of a stanza header line. GetStanzaIndex keeps everything from the first dot of
        /// the keyword onward.
        /// </summary>
        const string CAMERA_DEFINITION_STANZA = "[CameraDefinition.";
        const string HOT_KEY_SELECT_KEY = "HotKeySelect";
        /// <summary>
        /// A keyword starting with this is treated as the end of a camera definition block.
        /// </summary>
        const string END_OF_CAMERA_KEY = "CycleHidden";

        string _keyword;
        string _value;

        /// <summary>
        /// A line with no '=' or more than one '=' is kept whole and untrimmed as the keyword, and
        /// _value stays null. For example, "[CameraDefinition.002]" has one token, so the keyword
        /// is the full header. "HotKeySelect = 3" has two tokens and gives keyword "HotKeySelect"
        /// and value "3".
        /// </summary>
        public CameraCfgItem(string line)
        {
            string[] tokens = line.Split ('=');
            if (tokens.Length != 2)
            {
                _keyword = line;
                return;
            }
            // Both sides are trimmed, so spaces around '=' do not affect the keyword matches that
            // follow.
            _keyword=tokens[KEYWORD_INDEX].Trim();
            _value=tokens[VALUE_INDEX].Trim();
        }
        public bool isCameraStanza()
        {
            return _keyword.StartsWith(CAMERA_DEFINITION_STANZA);
        }
        /// <summary>
        /// Returns true only when the keyword is exactly "HotKeySelect". Only then is the ref
        /// argument written; otherwise the caller's value is left as it was.
        /// </summary>
        public bool isHotKeySelect(ref int hotKeySelectValue)
        {
            if (!_keyword.Equals(HOT_KEY_SELECT_KEY))
            {
                return false;
            }
            // Convert.ToInt32 throws on a value that is not an integer, and that exception reaches
            // the caller. A null value, from a line that was stored whole, converts to 0.
            hotKeySelectValue = Convert.ToInt32(_value);
            return true;
        }
        /// <summary>
        /// True only for a "Guid" line whose value matches this fixed string exactly, including
        /// braces and letter case.
        /// </summary>
        public bool isAiCamera()
        {
            return ((_keyword=="Guid") && (_value=="{75A8357E-AB58-4294-9416-90C73FAFDD90}"));
        }
        /// <summary>
        /// Returns null for any line that is not a stanza header. For "[CameraDefinition.002]" it
        /// returns ".002]", with the dot and the closing bracket still attached.
        /// </summary>
        public string GetStanzaIndex()
        {
            if (!isCameraStanza())
            {
                return null;
            }
            // IndexOf finds the first dot, so the suffix includes the dot itself and everything
            // after it.
            int startIndex = _keyword.IndexOf(".");
            return _keyword.Substring(startIndex);
        }
        /// <summary>
        /// Matches a header by suffix, so it is meant to take the exact string GetStanzaIndex
        /// returned for that header. With ".002]", the line "[CameraDefinition.002]" matches and
        /// "[CameraDefinition.003]" does not.
        /// </summary>
        public bool isAiCameraStanza(string aiCameraStanzaIndex)
        {
            if (!isCameraStanza())
            {
                return false;
            }
            return _keyword.EndsWith(aiCameraStanzaIndex);
        }
        public bool isEndOfStanza()
        {
            return _keyword.StartsWith(END_OF_CAMERA_KEY);
        }
        /// <summary>
        /// Builds a replacement line with no spaces around '='. For example, "5" gives
        /// "HotKeySelect=5".
        /// </summary>
        public static string CreateHotKeySelect(string hotKeySelect)
        {
            string result = string.Format("{0}={1}", HOT_KEY_SELECT_KEY, hotKeySelect);
            return result;
        }
    }

    /// <summary>
    /// Moves the previous version's desktop shortcut and Start Menu group to the new names. All
    /// four paths are fixed when the object is constructed, from the current user's Start Menu and
    /// desktop folders.
    /// </summary>
    public class ShortcutUpdateDeployer : IDeployableObjects
    {

        string _oldStbStartMenuFolder;
        string _newStbStartMenuFolder;
        string _oldStbDesktopShortcut;
        string _newStbDesktopShortcut;

        public ShortcutUpdateDeployer ()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> ShortcutUpdateDeployer.ctor()");
            }
            // SpecialFolder.StartMenu is the current user's Start Menu, not the all-users one, so
            // only that user's group is examined and moved.
            string commonProgs = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
            _oldStbStartMenuFolder = string.Format("{0}\\Programs\\SuperTrafficBoard V3.1", commonProgs);
            _newStbStartMenuFolder = string.Format("{0}\\Programs\\SuperTrafficBoard for FSX", commonProgs);
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            _oldStbDesktopShortcut = string.Format("{0}\\Super Traffic Board V3.1.lnk", desktop);
            _newStbDesktopShortcut = string.Format("{0}\\STB V3.2 for FSX.lnk", desktop);
            if (TraceLog.isActive)
            {
                TraceLog.Write("< ShortcutUpdateDeployer.ctor()");
            }
        }
        #region IDeployableObjects Members

        /// <summary>
        /// No version check is done, so the state is always Unknown.
        /// </summary>
        public DeployableObjects.Tristate IsCorrectVersion()
        {
            return DeployableObjects.Tristate.Unknown;
        }

        /// <summary>
        /// Counts as deployed when neither old item is left. Whether the new items exist is not
        /// checked. An exception in the checks is logged and also treated as deployed, through the
        /// final return true.
        /// </summary>
        public bool IsDeployed()
        {
            try
            {
                bool oldMenuExists = Directory.Exists(_oldStbStartMenuFolder);
                bool oldShortcutExists = File.Exists(_oldStbDesktopShortcut);
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< ShortcutUpdateDeployer.IsDeployed() oldMenu:{0}, oldShortcut:{1}", oldMenuExists, oldShortcutExists));
                }
                bool result = !oldMenuExists && !oldShortcutExists;
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< ShortcutUpdateDeployer.IsDeployed() " + result.ToString());
                }
                return result;
            }
            catch (Exception e)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< ShortcutUpdateDeployer.IsDeployed() Exception: " + e);
                }
            }
            return true;
        }
        /// <summary>
        /// Deployable when at least one old item exists and neither new name is already taken. A
        /// move must never overwrite an existing shortcut or folder. On false, errorMsg gets a
        /// description; on an exception it gets the exception text instead.
        /// </summary>
        public bool IsDeployable(ref string errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> ShortcutUpdateDeployer.IsDeployable()");
            }
            try
            {
                bool oldMenuExists = Directory.Exists(_oldStbStartMenuFolder);
                bool oldShortcutExists = File.Exists(_oldStbDesktopShortcut);
                bool newMenuExists = Directory.Exists(_newStbStartMenuFolder);
                bool newShortcutExists = File.Exists(_newStbDesktopShortcut);
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("ShortcutUpdateDeployer.IsDeployable() oldMenu:{0}, oldShortcut:{1}, newMenu:{2}, newShortcut:{3}", oldMenuExists, oldShortcutExists, newMenuExists, newShortcutExists));
                }
                bool result = (oldMenuExists || oldShortcutExists)
                           && !newMenuExists
                           && !newShortcutExists;
                if (!result)
                {
                    errorMsg = string.Format("Unable to locate the desktop shortcut and Start Menu group for STB V3.1, or the upgraded shortcut and start menu group already exist\\n" +
                                             "V3.1 Shortcut: {0}\n" +
                                             "V3.1 Start Menu Group: {1},  V3.2 Shortcut: {2}\n" +
                                             "V3.2 Start Menu Group: {3}"
                                             , _oldStbDesktopShortcut, _oldStbStartMenuFolder, newMenuExists, !newShortcutExists);
                }
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< ShortcutUpdateDeployer.IsDeployable() " + result.ToString());
                }
                return result;
            }
            catch (Exception e)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< ShortcutUpdateDeployer.IsDeployable() Exception: " + e);
                }
                errorMsg = e.ToString();
            }
            return false;
        }
        /// <summary>
        /// Checks deployability first, then moves the shortcut and then the group. Each Upgrade
        /// method checks again whether its own old item exists, because only one of them may be
        /// present. Those methods report errors in a message box and do not return them. So once
        /// the check passes, Deploy returns true even if a move then fails.
        /// </summary>
        public bool Deploy(ref string errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> ShortcutUpdateDeployer.Deploy()");
            }
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< ShortcutUpdateDeployer.Deploy():  Not Deployable: "+errorMsg);
                }
                return false;
            }
            UpgradeShortcut();
            UpgradeStartMenu();
            if (TraceLog.isActive)
            {
                TraceLog.Write("< ShortcutUpdateDeployer.Deploy():  Complete");
            }
            return true;
        }
        /// <summary>
        /// Runs in three steps: skip quietly when there is no old shortcut, warn and stop when the
        /// new name is taken, otherwise rename with File.Move. Any exception is shown to the user
        /// in a dialog and logged, and the method still returns normally.
        /// </summary>
        public void UpgradeShortcut()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> ShortcutUpdateDeployer.UpgradeShortcut()");
            }
            try {
                if (!File.Exists(_oldStbDesktopShortcut))
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("< ShortcutUpdateDeployer.UpgradeShortcut() No old shortcut to migrate.");
                    }
                    return;
                }
                if (File.Exists(_newStbDesktopShortcut))
                {
                    string message = string.Format("The upgraded shortcut {0} already exists. Shortcut {1} cannot be upgraded.", _newStbDesktopShortcut, _oldStbDesktopShortcut);
                    MessageBox.Show((IWin32Window)null, message, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("< ShortcutUpdateDeployer.UpgradeShortcut() " + message);
                    }
                    return;
                }
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("ShortcutUpdateDeployer.UpgradeShortcut(): Moving {0} to {1}", _oldStbDesktopShortcut, _newStbDesktopShortcut));
                }
                // File.Move renames the .lnk file in place on the desktop, so the shortcut's
                // target and settings carry over unchanged.
                File.Move(_oldStbDesktopShortcut, _newStbDesktopShortcut);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("ShortcutUpdateDeployer.UpgradeShortcut(): Moved!");
                }
            }
            catch (Exception e)
            {
                string message = string.Format("The following eror occurred when trying to upgrade shortcut {0} to {1}\n\n{2}", _oldStbDesktopShortcut, _newStbDesktopShortcut, e.ToString());
                MessageBox.Show((IWin32Window)null, message, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("ShortcutUpdateDeployer.UpgradeShortcut(): " + message);
                }
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write("< ShortcutUpdateDeployer.UpgradeShortcut()");
            }
        }
            
        /// <summary>
        /// Same pattern as UpgradeShortcut, for the Start Menu group folder. Directory.Move renames
        /// the whole folder with its contents. It throws if the destination exists, which the check
        /// before it rules out.
        /// </summary>
        public void UpgradeStartMenu()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> ShortcutUpdateDeployer.UpgradeStartMenu()");
            }
            try
            {
                if (!Directory.Exists(_oldStbStartMenuFolder))
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("< ShortcutUpdateDeployer.UpgradeStartMenu() No old shortcut to migrate.");
                    }
                    return;
                }
                if (Directory.Exists(_newStbStartMenuFolder))
                {
                    string message = string.Format("The upgraded start menu group {0} already exists. Group {1} cannot be upgraded.", _newStbStartMenuFolder, _oldStbStartMenuFolder);
                    MessageBox.Show((IWin32Window)null, message, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("< ShortcutUpdateDeployer.UpgradeStartMenu() " + message);
                    }
                    return;
                }
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("ShortcutUpdateDeployer.UpgradeStartMenu(): Moving {0} to {1}", _oldStbStartMenuFolder, _newStbStartMenuFolder));
                }
                Directory.Move(_oldStbStartMenuFolder, _newStbStartMenuFolder);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("ShortcutUpdateDeployer.UpgradeStartMenu(): Moved!");
                }
            }
            catch (Exception e)
            {
                string message = string.Format("The following eror occurred when trying to upgrade start menu group {0} to {1}\n\n{2}", _oldStbStartMenuFolder, _newStbStartMenuFolder, e.ToString());
                MessageBox.Show((IWin32Window)null, message, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("ShortcutUpdateDeployer.UpgradeStartMenu(): " + message);
                }
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write("< ShortcutUpdateDeployer.UpgradeStartMenu()");
            }
        }

        /// <summary>
        /// Removal is not supported, and calling it throws.
        /// </summary>
        public void Remove()
        {
            throw new NotImplementedException("ShortcutUpdateDeployer.Remove()");
        }
        public bool requiresElevation()
        {
            return false;
        }
        #endregion
    }
    /// <summary>
    /// Deploys the SimConnect server configuration by relying on the base config class for file
    /// access and XML handling. Deployed means the file loads and contains a global entry.
    /// Deploying either creates the file from defaults or adds the global entry and saves.
    /// </summary>
    public class SimConnectServerDeployer : SimConnectServerConfig, IDeployableObjects
    {
        public SimConnectServerDeployer ()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(">< SimConnectServerDeployer.ctor()");
            }
        }
        /// <summary>
        /// Points the object at any folder and file name, which UnitTest uses to run against sample
        /// files.
        /// </summary>
        public SimConnectServerDeployer(string folder, string file) : base(folder, file)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(">< SimConnectServerDeployer.ctor() for unit test.");
            }
        }
        /// <summary>
        /// Runs the checks in a fixed order and returns the first failure message, or null if all
        /// pass. The sample folder is a relative path, so it depends on the working directory. It
        /// deletes and recreates New.SimConnect.Deployed.xml, and it overwrites
        /// New.SimConnect.NoGlobal.xml from a copy. That lets repeated runs start from the same
        /// files. The corrupt-file check expects Load's XmlException text to come back through
        /// Deploy's errorMsg.
        /// </summary>
        public static string UnitTest()
        {
            //Test IsDeployed.
            //Check for non-existant file.
            SimConnectServerDeployer thisFile = new SimConnectServerDeployer ("rubbish", "and some more");
            if (thisFile.IsDeployed())
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on a non existant XML file representing a deployed state.";
            }

            string testfileFolder = @"..\..\..\..\..\DeployableObjects\DeployableObjects\Test Files\";
            //Check for a file without a global configuration.
            thisFile = new SimConnectServerDeployer(testfileFolder, "SimConnect.NoGlobal.xml");
            if (thisFile.IsDeployed())
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on an XML file without a global configuration representing a deployed state.";
            }
            //Check for a file with a global configuration.
            thisFile = new SimConnectServerDeployer(testfileFolder, "SimConnect.Deployed.xml");
            if (!thisFile.IsDeployed())
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on an XML file with a global configuration not representing a deployed state.";
            }

            //Test IsDeployable
            //Check for non-existant folder.
            string errorMsg = null;
            thisFile = new SimConnectServerDeployer ("rubbish", "and some more");
            if (thisFile.IsDeployable(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting as deployable.";
            }
            if (!errorMsg.StartsWith("Unable to determine or locate the folder required to contain the simconnect server configuration file"))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting unexpected error msg "+errorMsg;
            }

            //Check for a non-existant file.
            errorMsg = null;
            thisFile = new SimConnectServerDeployer (testfileFolder, "rubbish");
            if (!thisFile.IsDeployable(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existant file reporting as not deployable.";
            }
            if (errorMsg!=null)
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existant file reporting unexpected isDeployable error msg "+errorMsg;
            }

            //Check for a existing file with a global configuration
            errorMsg = null;
            thisFile = new SimConnectServerDeployer (testfileFolder, "SimConnect.Deployed.xml");
            if (thisFile.IsDeployable(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting as deployable.";
            }
            if (errorMsg != "The Simconnect server configuration file simconnect.xml is already deployed and contains a global configuration entry.")
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting unexpected isDeployable error msg " + errorMsg;
            }

            //Check for a existing file without a global configuration
            errorMsg = null;
            thisFile = new SimConnectServerDeployer (testfileFolder, "SimConnect.NoGlobal.xml");
            if (!thisFile.IsDeployable(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file without a global configuration reporting as not deployable.";
            }
            if (errorMsg != null)
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file without a global configuration reporting unexpected isDeployable error msg " + errorMsg;
            }

            //Test deployment
            //Check that an already deployed file does not appear to deploy successfully.
            errorMsg = null;
            thisFile = new SimConnectServerDeployer (testfileFolder, "SimConnect.Deployed.xml");
            if (thisFile.Deploy(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on existing XML file with global configuration reporting successful deployment.";
            }
            if (errorMsg != "The Simconnect server configuration file simconnect.xml is already deployed and contains a global configuration entry.")
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on existing XML file with global configuration reporting unexpected Deploy error msg "+errorMsg;
            }
            //Check that a non-existant containing folder does not appear to deploy successfully.
            errorMsg = null;
            thisFile = new SimConnectServerDeployer ("rubbish", "and some more");
            if (thisFile.Deploy(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting as successful deployment.";
            }
            if (!errorMsg.StartsWith("Unable to determine or locate the folder required to contain the simconnect server configuration file"))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting unexpected Deploy error msg " + errorMsg;
            }

            //Check deployment of a non-existant file.
            errorMsg = null;
            //Delete for the test
            string nonExistantFile = testfileFolder + "\\New.SimConnect.Deployed.xml";
            if (File.Exists(nonExistantFile))
            {
                File.Delete(nonExistantFile);
            }
            thisFile = new SimConnectServerDeployer (testfileFolder, "New.SimConnect.Deployed.xml");
            if (!thisFile.Deploy(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existing XML file reporting deployment failure.";
            }
            if (errorMsg != null)
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existing XML file reporting unexpected Deploy error msg " + errorMsg;
            }
            if (!thisFile.IsDeployed())
            {
                return "SimConnectServerDeployer.UnitTest(): Deployment of default XML file successful, however it does not report as IsDeployed()";
            }

            //Check deployment of an alternatively badly formed deployed version or file.
            errorMsg = null;
            thisFile = new SimConnectServerDeployer(testfileFolder, "SimConnect.Corrupt.xml");
            if (thisFile.Deploy(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on corrupt XML reporting as successful deployment.";
            }
            if (!errorMsg.StartsWith("System.Xml.XmlException: The 'SimConnect.Comm' start tag on line 6 does not match the end tag of 'SimBase.Document'. Line 15, position 3."))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on corrupt XML reporting unexpected Deploy error msg " + errorMsg;
            }

            //Check that a deployed file already results in a warning, despite a deployed damaged simconnect.xml being there.
            errorMsg = null;
            thisFile = new SimConnectServerDeployer(testfileFolder, "SimConnect.Deployed.xml");
            if (thisFile.Deploy(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting as successfully deployed.";
            }
            if (errorMsg != "The Simconnect server configuration file simconnect.xml is already deployed and contains a global configuration entry.")
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting unexpected deploy error msg " + errorMsg;
            }

            //Check deployment to a file that exists with the wrong config options.
            errorMsg = null;
            string source = testfileFolder + "\\SimConnect.NoGlobal.xml";
            string workingFile = testfileFolder + "\\New.SimConnect.NoGlobal.xml";
            // Copying with overwrite set to true resets the working file to its no-global state,
            // so the Deploy call below has an entry to add on every run.
            File.Copy(source, workingFile, true);
            thisFile = new SimConnectServerDeployer (testfileFolder, "New.SimConnect.NoGlobal.xml");
            if (!thisFile.Deploy(ref errorMsg))
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file without global reporting deployment failure.";
            }
            if (errorMsg != null)
            {
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file without global reporting unexpected Deploy error msg " + errorMsg;
            }
            if (!thisFile.IsDeployed())
            {
                return "SimConnectServerDeployer.UnitTest(): Deployment to XML file without global successful, however it does not report as IsDeployed()";
            }

            return null;
        }
        #region IDeployableObjects Members

        public DeployableObjects.Tristate IsCorrectVersion()
        {
            return DeployableObjects.Tristate.Unknown;
        }

        /// <summary>
        /// False when the file is missing or fails to load; Load's error text is thrown away here.
        /// Otherwise the result is whatever ContainsGlobal reports.
        /// </summary>
        public bool IsDeployed()
        {
            if (!FileExists())
            {
                return false;
            }
            string unusedErrorMsg=null;
            if (!Load(ref unusedErrorMsg))
            {
                return false;
            }

            return ContainsGlobal();
        }
        /// <summary>
        /// Checked in this order: folder missing gives false with a message; file missing gives
        /// true, since Deploy will create it; load failure gives false, with errorMsg set by Load;
        /// existing global entry gives false with a message. Only a file that loads and has no
        /// global entry gives true.
        /// </summary>
        public bool IsDeployable(ref string errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> SimConnectServerDeployer.IsDeployable()");
            }
            if (!FolderExists())
            {
                // The format arguments are in reverse order, so {1} takes the file name and {0}
                // the simulator name.
                errorMsg = string.Format("Unable to determine or locate the folder required to contain the simconnect server configuration file {1}.  This is usually the {0} installation folder.", FlightSimulator.GetSimulatorName(), "simconnect.xml");
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.IsDeployable() False, " + errorMsg);
                }
                return false;
            }
            //The file has not yet been deployed, so there are no contents to check.
            if (!FileExists())
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.IsDeployable() True.");
                }
                return true;
            }
            if (!Load(ref errorMsg))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.IsDeployable() false.");
                }
                return false;
            }
            if (ContainsGlobal())
            {
                errorMsg = string.Format("The Simconnect server configuration file {0} is already deployed and contains a global configuration entry.", "simconnect.xml");
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.IsDeployable() false.");
                }
                return false;
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write("< SimConnectServerDeployer.IsDeployable() True.");
            }
            return true;
        }
        /// <summary>
        /// IsDeployed runs first, so a file that already has a global entry gets its own message
        /// before the deployability checks. For a corrupt file, IsDeployed returns false, and then
        /// IsDeployable's Load puts the XML error into errorMsg. Because of this the file can be
        /// loaded up to three times in one call. When no file exists, CreateDefaults' result is not
        /// checked and the method returns true.
        /// </summary>
        public bool Deploy(ref string errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> SimConnectServerDeployer.Deploy()");
            }
            if (IsDeployed())
            {
                errorMsg = string.Format("The Simconnect server configuration file {0} is already deployed and contains a global configuration entry.", "simconnect.xml");
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.Deploy() Already deployed.");
                }
                return false;
            }
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.Deploy() UnDeployable.");
                }
                return false;
            }
            if (!FileExists())
            {
                CreateDefaults();
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.Deploy() Deployed from default file.");
                }
                return true;
            }
            // This reload happens after IsDeployed and IsDeployable have each loaded the file
            // already. It gives the config a fresh state for AddGlobal to change.
            if (!Load(ref errorMsg))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.Deploy() Unable to load.");
                }
                return false;
            }
            // A false result here means the global entry could not be added. That is reported as
            // already deployed, and nothing is saved.
            if (!AddGlobal())
            {
                errorMsg = string.Format("The Simconnect server configuration file {0} is already deployed.", "simconnect.xml");
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.Deploy() Already deployed.");
                }
                return false;
            }
            if (!Save())
            {
                errorMsg = string.Format("The Simconnect server configuration file {0} could not be saved.", "simconnect.xml");
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< SimConnectServerDeployer.Deploy() Unable to save.");
                }
                return false;
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write("< SimConnectServerDeployer.Deploy() Deployed by adding global configuration.");
            }
            return true;
        }
        public void Remove()
        {
            throw new NotImplementedException("SimConnectServerDeployer.Remove()");
        }
        public bool requiresElevation()
        {
            return false;
        }
        #endregion
    }
    /// <summary>
    /// Makes the application's .config file name the given simulator computer and, optionally,
    /// specific data server and transmission ports. Deploy writes the values through the base
    /// class, then reloads the file to confirm them.
    /// </summary>
    public class StbExeConfigDeployer : StbExeConfigFile, IDeployableObjects
    {
        /// <summary>
        /// Stored in lower case. IsDeployed compares it case-sensitively with the loaded host, so a
        /// stored "SimPC" does not match a required "simpc".
        /// </summary>
        string _requiredSimComputerName;
        /// <summary>
        /// Both ports stay -1 unless the three-argument constructor sets them. -1 means IsDeployed
        /// ignores that port.
        /// </summary>
        int _requiredUt2Port = -1;
        int _requriedStbdsPort = -1;

        public StbExeConfigDeployer(string simComputerName)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format(">< StbExeConfigDeployer.ctor(): SimComputerName:{0}", simComputerName));
            }
            // For example, "SIMPC" is stored as "simpc". A null name throws here.
            _requiredSimComputerName = simComputerName.ToLower();
        }
        public StbExeConfigDeployer(string simComputerName, int stbDsPort, int ut2Port) :
            this( simComputerName)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format(">< StbExeConfigDeployer.ctor(): SimComputerName:{0}, stbds:{1}, ut2:{2}", simComputerName, stbDsPort, ut2Port));
            }
            _requriedStbdsPort = stbDsPort;
            _requiredUt2Port = ut2Port;
        }
        #region IDeployableObjects Members

        public DeployableObjects.Tristate IsCorrectVersion()
        {
            return DeployableObjects.Tristate.Unknown;
        }

        /// <summary>
        /// Reloads the file every time, so it reflects what is on disk and not earlier in-memory
        /// changes. The host must match exactly. Each port is compared only if it was given. For
        /// example, with ports left at -1, only the host is tested.
        /// </summary>
        public bool IsDeployed()
        {
            Load();
            if (StbDataServerHost != _requiredSimComputerName)
            {
                return false;
            }
            if ((_requriedStbdsPort!=-1)
                &&(StbDataServerPort != _requriedStbdsPort))
            {
                return false;
            }
            if ((_requiredUt2Port!=-1)
                && (ut2TransmissionPort != _requiredUt2Port))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks only that the file exists, at GetPath() with ".config" appended. For example,
        /// "C:\App\stb.exe" gives "C:\App\stb.exe.config". msg is set only on failure.
        /// </summary>
        public bool IsDeployable(ref string msg)
        {
            //It's always deployable if the config file exists.
            string configFile = GetPath() + ".config";
            if (File.Exists(configFile))
            {
                return true; //That's it.
            }
            msg = string.Format("Configuration file {0} cannot be found.", configFile);
            return false;
        }
        /// <summary>
        /// Load runs before Update so that fields not being changed keep their values from disk.
        /// Update is given the stored values even when a port is -1. Exceptions become msg, holding
        /// the message and the stack trace. Success is decided by IsDeployed rereading the file,
        /// not by Update finishing without error.
        /// </summary>
        public bool Deploy(ref string msg)
        {

            if (TraceLog.isActive)
            {
                TraceLog.Write("> StbExeConfigDeployer.Deploy");
            }
            Load();
            try
            {
                Update(_requiredUt2Port, _requiredSimComputerName, _requriedStbdsPort);
            }
            catch (Exception e)
            {
                msg = string.Format("{0}\n\n{1}", e.Message, e.StackTrace);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< StbExeConfigDeployer.Deploy Exception:" + msg);
                }
                return false;
            }
            bool result = IsDeployed();
            if (TraceLog.isActive)
            {
                TraceLog.Write("< StbExeConfigDeployer.Deploy State:" + result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Reports that writing this file needs elevated rights, unlike the other two deployers.
        /// </summary>
        public bool requiresElevation()
        {
            return true;
        }
        [Obsolete("Not implemented, no alternative.")]
        public void Remove()
        {
            throw new StbUserException("StbExeConfigDeployer.Remove() not implemented.");
        }
        #endregion
    }

    /// <summary>
    /// Shows deployment progress on form controls using two bitmaps that every control updated by
    /// this instance shares. It also checks the simulator executable path before any launch.
    /// </summary>
    public class Deployment
    {
        Bitmap _goodIcon;
        Bitmap _badIcon;

        public enum State
        {
            None,
            InProgress,
            Complete,
            Failed
        }

        public enum Command
        {
            Deploy,
            Remove
        }

        /// <summary>
        /// The icon paths are relative to the current working directory. Construction fails if
        /// either image cannot be loaded.
        /// </summary>
        public Deployment ()
        {
            _goodIcon = new Bitmap("Icons//good.png");
            _badIcon = new Bitmap("Icons//bad.png");
        }

        /// <summary>
        /// Maps a success flag to Complete or Failed, with a green OK or a red Fail.
        /// </summary>
        public void SetState(PictureBox icon, Label stateLabel, bool isComplete)
        {
            if (isComplete)
            {
                SetState(icon, stateLabel, State.Complete);
                return;
            }
            SetState(icon,stateLabel,State.Failed);
        }
        /// <summary>
        /// InProgress changes only the label, so an icon from an earlier state stays visible. None
        /// hides both the label and the icon and clears the image. Any other value leaves the
        /// controls as they are.
        /// </summary>
        public void SetState(PictureBox stateIcon, Label stateLabel, State state)
        {
            switch (state)
            {
                case State.InProgress:
                    stateLabel.ForeColor = Color.OrangeRed;
                    stateLabel.Text = "In Progress";
                    stateLabel.Visible = true;
                    break;
                case State.Complete:
                    stateLabel.ForeColor = Color.Green;
                    stateLabel.Text = "OK";
                    stateLabel.Visible = true;
                    stateIcon.Image = _goodIcon;
                    stateIcon.Visible = true;
                    break;
                case State.Failed:
                    stateLabel.ForeColor = Color.Red;
                    stateLabel.Text = "Fail";
                    stateLabel.Visible = true;
                    stateIcon.Image = _badIcon;
                    stateIcon.Visible = true;
                    break;
                case State.None:
                    stateLabel.Visible = false;
                    stateIcon.Image = null;
                    stateIcon.Visible = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns null when the path is set and the file exists; otherwise it returns a message
        /// for the user. A null path means the install folder was not found, which gets a different
        /// message from an existing path with no executable.
        /// </summary>
        public static string CheckP3DCommand(string p3dCommandPath)
        {
            if (p3dCommandPath == null)
            {
                return "Unable to locate Prepar3D Installation Folder.";
            }
            if (!File.Exists(p3dCommandPath))
            {
                return "Unable to find prepar3d.exe at " + p3dCommandPath;
            }
            return null;
        }
    }
}
