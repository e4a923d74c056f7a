/*
 * Reads a simulator camera configuration file to find the AI camera and the HotKeySelect values
 * the other cameras use, and can add a free hot key to the AI camera's stanza. Each constructor
 * calls LoadCfg at once, which fills the shared fields _aiCameraState, _aiCameraStanzaIndex,
 * _viewAiHotKey, _availableHotKey and _hotKeySelectsUsed. IsDeployable then turns those fields
 * into a yes/no answer with a message. Deploy runs IsDeployable, then ModifyFsCameraCfg (back up,
 * write a temporary copy with the new line, swap it in), then LoadCfg again so the fields describe
 * the changed file. Every line is classified through CameraCfgItem.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace STB.SharedComponents
{
    public class FsCameraDeployer : IDeployableObjects
    {
        /// <summary>
        /// Records what LoadCfg found for the AI camera's hot key. UNDEFINED is the first member
        /// and so the default of _aiCameraState: either no HotKeySelect followed the AI marker or
        /// the file was missing. DEFINED_AND_INVALID means one did, but it fell outside 0 to 9.
        /// </summary>
        private enum ViewAiCameraState
        {
            UNDEFINED,
            DEFINED_AND_INVALID,
            DEFINED_AND_VALID
        };

        /// <summary>
        /// Used both to build the default path and to name backup copies.
        /// </summary>
        private const string FS_CAMERA_FILE = "Cameras.cfg";

        /// <summary>
        /// Full path of the configuration file; every read, backup and replace goes through it.
        /// </summary>
        private string _cameraCfgPath;
        /// <summary>
        /// Stays -1 until LoadCfg sees an in-range HotKeySelect inside the AI stanza;
        /// MakeAiCameraCommand and the already-configured message report this value.
        /// </summary>
        private int _viewAiHotKey = -1;
        /// <summary>
        /// Lowest unused key from 1 to 9, as text. It is set only when the AI camera has no
        /// HotKeySelect, and is null when all keys are taken or it was never computed. Deploy
        /// writes this value into the file.
        /// </summary>
        private string _availableHotKey;
        /// <summary>
        /// Index of the stanza that holds the AI marker, as returned by
        /// CameraCfgItem.GetStanzaIndex, or null when no AI camera was found. ModifyFsCameraCfg
        /// uses it to find where to insert the key.
        /// </summary>
        private string _aiCameraStanzaIndex;
        private ViewAiCameraState _aiCameraState;
        /// <summary>
        /// Slot n is true when a non-AI camera already uses HotKeySelect n. The length of 10 also
        /// sets the accepted range of 0 to 9.
        /// </summary>
        private Boolean[] _hotKeySelectsUsed = new Boolean[10];

        /// <summary>
        /// Joins the folder from FileHelper.Instance.GetSimAppDataFolder with Cameras.cfg, then
        /// loads that file.
        /// </summary>
        public FsCameraDeployer()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.ctor()");
            }

            Initialise(String.Format("{0}\\{1}", FileHelper.Instance.GetSimAppDataFolder(), FS_CAMERA_FILE));
            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsCameraDeployer.ctor()");
            }
        }

        /// <summary>
        /// Loads a camera file at an explicit path; UnitTest uses this to point at fixture files.
        /// </summary>
        public FsCameraDeployer(string cameraPath)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.ctor() cameraPath:" + cameraPath);
            }
            Initialise(cameraPath);
            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsCameraDeployer.ctor()");
            }
        }

        /// <summary>
        /// Stores the path and parses the file immediately. Every later query reflects the file as
        /// it was at construction or at the last Deploy.
        /// </summary>
        private void Initialise(String cameraPath)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.Initialise() cameraPath:" + cameraPath);
            }
            _cameraCfgPath = cameraPath;
            LoadCfg();
            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsCameraDeployer.Initialise()");
            }
        }

        /// <summary>
        /// Camera state carries no version, so the answer is always Unknown.
        /// </summary>
        public DeployableObjects.Tristate IsCorrectVersion()
        {
            return DeployableObjects.Tristate.Unknown;
        }

        /// <summary>
        /// True for both defined states, so an AI camera with an out-of-range key still counts as
        /// deployed.
        /// </summary>
        public Boolean IsDeployed()
        {
            return (_aiCameraState != ViewAiCameraState.UNDEFINED);
        }

        /// <summary>
        /// Checks run in order and the first failure wins. errorMsg is written only on failure, so
        /// callers must clear it first if they test it for null. The already-configured check must
        /// come before the free-key check: LoadCfg computes _availableHotKey only when the AI
        /// camera is undefined, so for a configured camera it is null and would otherwise be
        /// reported as no free keys.
        /// </summary>
        public Boolean IsDeployable(ref String errorMsg)
        {
            if(null == _cameraCfgPath)
            {
                errorMsg = String.Format(
                    @"Unable to locate the {0} Camera Configuration file path {1} ", 
                    FlightSimulator.GetSimulatorName(), FS_CAMERA_FILE);
                return false;
            }

            // A missing file leaves every field at its default after LoadCfg, so this has to be
            // checked before the state checks below.
            if(! File.Exists(_cameraCfgPath))
            {
                errorMsg = String.Format(
                    "Unable to locate the {0} Camera Configuration file:\n\n{1}", 
                    FlightSimulator.GetSimulatorName(), _cameraCfgPath);
                return false;
            }

            if(ViewAiCameraState.DEFINED_AND_VALID == _aiCameraState)
            {
                errorMsg = "No further action is required, the AI Camera is already configured with HotKeySelect " + _viewAiHotKey;
                return false;
            }

            if(ViewAiCameraState.DEFINED_AND_INVALID == _aiCameraState)
            {
                errorMsg = "The AI Camera is defined with a HotKeySelect value that is not supported by STB.  The value must be between 0 and 9.  Please review your camera configuration file:\n\n" + _cameraCfgPath;
                return false;
            }

            if(null == _availableHotKey)
            {
                errorMsg = "All available hot keys are already in use.  None are available for the AI Camera.  Please review your camera configuration file:\n\n" + _cameraCfgPath;
                return false;
            }

            // Reached when a key is free but no stanza carried the AI marker.
            if(null == _aiCameraStanzaIndex)
            {
                errorMsg = "The AI Camera Definition cannot be found.  Please review your camera configuration file:\n\n" + _cameraCfgPath;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Deploys the camera configuration file.
        /// </summary>
        /// <param name="errorMsg"></param>
        /// <returns>true if the deployment completes successfully; otherwise false.</returns>
        public Boolean Deploy(ref String errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.Deploy()");
            }
            // The file is modified only when every deployability check passes.
            if (IsDeployable(ref errorMsg))
            {
                ModifyFsCameraCfg();
                // Re-reading the changed file updates _aiCameraState and _viewAiHotKey from the
                // key just written, so a later IsDeployable reports the camera as configured.
                LoadCfg();
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsCameraDeployer.Deploy()");
                }
                return true;
            }
            else
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsCameraDeployer.Deploy():  Cannot Deploy, the camera is not deployable.  Error Message: " + errorMsg);
                }
                return false;
            }
        }

        public void Remove()
        {
            throw new System.NotImplementedException("FsCameraDeployer.Remove()");
        }

        /// <summary>
        /// Makes a single pass over the file. A stanza header starts a new stanza and clears the AI
        /// flag, and an AI marker line flags the current stanza. A HotKeySelect line counts as the
        /// AI camera's key only if it follows the marker within the same stanza; otherwise it marks
        /// that key as used by another camera.
        /// </summary>
        public void LoadCfg()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> FsCameraDeployer.LoadCfg: Loading Camera file {0}", _cameraCfgPath));
            }
            // On a missing file the method returns with every field untouched; IsDeployable later
            // reports this through its own File.Exists check.
            if (!File.Exists(_cameraCfgPath))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< FSCameraDeployer.LoadCfg: Camera file {0} not found.", _cameraCfgPath));
                }
                return;
            }
            String line = null;
            Boolean isCurrentStanzaAi = false;
            String currentStanzaIndex = null;
            String cfgPath = _cameraCfgPath;
            FileStream cfgFile = new FileStream(cfgPath, FileMode.Open);
            StreamReader stream = new StreamReader(cfgFile, Encoding.ASCII);

            while ((line = stream.ReadLine()) != null)
            {
                CameraCfgItem cfgItem = new CameraCfgItem(line);

                if (cfgItem.isCameraStanza())
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("FSCameraDeployer.LoadCfg: Processing " + line);
                    }
                    currentStanzaIndex = cfgItem.GetStanzaIndex();
                    isCurrentStanzaAi = false;
                }
                else if (cfgItem.isAiCamera())
                {
                    // Later HotKeySelect lines in this stanza now belong to the AI camera; one
                    // that came before this line was already recorded as another camera's key.
                    isCurrentStanzaAi = true;
                    _aiCameraStanzaIndex = currentStanzaIndex;
                }
                else
                {
                    int hotKey = -1;
                    if (cfgItem.isHotKeySelect(ref hotKey))
                    {
                        if (isCurrentStanzaAi)
                        {
                            // Each HotKeySelect in the AI stanza overwrites the state, so the last
                            // one decides. Example: HotKeySelect 12 gives DEFINED_AND_INVALID and
                            // leaves _viewAiHotKey at -1.
                            if (isHotKeySelectInRange(hotKey))
                            {
                                _aiCameraState = ViewAiCameraState.DEFINED_AND_VALID;
                                _viewAiHotKey = hotKey;
                                if (TraceLog.isActive)
                                {
                                    TraceLog.Write("FSCameraDeployer.LoadCfg: Valid AI Camera HotKeySelect: " + hotKey);
                                }
                            }
                            else
                            {
                                _aiCameraState = ViewAiCameraState.DEFINED_AND_INVALID;
                                if (TraceLog.isActive)
                                {
                                    TraceLog.Write("FSCameraDeployer.LoadCfg: Invalid AI Camera HotKeySelect: " + hotKey);
                                }
                            }
                        }
                        else
                        {
                            if (isHotKeySelectInRange(hotKey))
                            {
                                // Out-of-range keys on other cameras are ignored and cannot block
                                // any key.
                                _hotKeySelectsUsed[hotKey] = true;
                            }
                        }
                    }
                }
            }
            stream.Close();
            // A free key is looked for only when the AI camera has none, which is why IsDeployable
            // checks the defined states first.
            if (ViewAiCameraState.UNDEFINED == _aiCameraState)
            {
                _availableHotKey = FindAvailableHotKey();
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format(
                    "< FsCameraDeployer.LoadCfg: Available hotKey:{0}, AI Camera HotKey:{1}",
                    _availableHotKey, _viewAiHotKey));
            }
        }

        /// <summary>
        /// Accepts 0 to 9, the indices of _hotKeySelectsUsed.
        /// </summary>
        private Boolean isHotKeySelectInRange(int value)
        {
            return ((value >= 0) &&
                    (value < _hotKeySelectsUsed.Length));
        }

        /// <summary>
        /// Scans from 1, so key 0 is never offered even when it is free. Example: if other cameras
        /// use 1, 2 and 4, this returns "3"; if all of 1 to 9 are used, it returns null.
        /// </summary>
        private String FindAvailableHotKey()
        {
            String key = null;
            for (byte i = 1; i < _hotKeySelectsUsed.Length; i++)
            {
                if (! _hotKeySelectsUsed[i])
                {
                    key = Convert.ToString(i);
                    break;
                }
            }
            return key;
        }

        /// <summary>
        /// Copies the file into stb_backups beside it, named Cameras.cfg plus a suffix from
        /// FileHelper.MakeBackupFileName, whatever the real file is called. CreateDirectory does
        /// nothing if the folder exists. File.Copy without overwrite throws if that backup name
        /// already exists, which stops the deployment before the file is touched.
        /// </summary>
        private void BackupCameraCfg()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.BackupCameraCfg()");
            }
            String cfgFolder = Path.GetDirectoryName(_cameraCfgPath);
            String backupFolder = String.Format(@"{0}\{1}", cfgFolder, DeployableObjects.BACKUP_FOLDER);
            String cfgBackupFile = String.Format(
                @"{0}\{1}.{2}",
                backupFolder,
                FS_CAMERA_FILE,
                FileHelper.MakeBackupFileName(Deployment.Command.Deploy.ToString(), null));
            
            if (TraceLog.isActive)
            {
                TraceLog.Write(
                    String.Format("FsCameraDeployer.BackupCameraCfg: Backing up {0} to {1}",
                    _cameraCfgPath, cfgBackupFile));
            }
            
            Directory.CreateDirectory(backupFolder);
            File.Copy(_cameraCfgPath, cfgBackupFile);
            
            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsCameraDeployer.BackupCameraCfg()");
            }
        }

        /// <summary>
        /// The delete must come first, because FileInfo.MoveTo throws when the destination already
        /// exists. Between the two calls, only the backup and the temporary file hold the content.
        /// </summary>
        private void ReplaceCameraCfg(String fsCameraTempPath)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.ReplaceCameraCfg()");
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format(
                    "FsCameraDeployer.ReplaceCameraCfg(): Deleting camera file {0}",
                    _cameraCfgPath));
            }
            File.Delete(_cameraCfgPath);
            
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format(
                    "FsCameraDeployer.ReplaceCameraCfg(): Renaming {0} to {1}",
                    fsCameraTempPath, _cameraCfgPath));
            }
            FileInfo file = new FileInfo(fsCameraTempPath);
            file.MoveTo(_cameraCfgPath);
            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsCameraDeployer.ReplaceCameraCfg()");
            }
        }

        /// <summary>
        /// Copies every line to the file path plus .stb_tmp. Once the AI stanza's header has
        /// passed, it writes a HotKeySelect line with _availableHotKey right after the next line
        /// that CameraCfgItem reports as the end of a stanza. If the file ends before such a line,
        /// no key is written. The temporary file then replaces the original.
        /// </summary>
        private void ModifyFsCameraCfg()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.ReplaceCameraCfg()");
            }
            // The backup is taken before anything is written, so the original content exists
            // elsewhere before ReplaceCameraCfg deletes it.
            BackupCameraCfg();

            Boolean writeHotKey = false;
            String line;
            String replacementCfg = String.Format("{0}.stb_tmp", _cameraCfgPath);
            StreamReader readStream = new StreamReader(_cameraCfgPath, Encoding.ASCII);
            StreamWriter writeStream = new StreamWriter(replacementCfg, false, Encoding.ASCII);
            while ((line = readStream.ReadLine()) != null)
            {
                // Each original line is written before it is classified, so the new key lands
                // after the end-of-stanza line rather than before it.
                writeStream.WriteLine(line);
                CameraCfgItem csItem = new CameraCfgItem(line);
                if (csItem.isAiCameraStanza(_aiCameraStanzaIndex))
                {
                    writeHotKey = true;
                }
                if (csItem.isEndOfStanza())
                {
                    // The flag clears after one insertion, so only the AI stanza receives the new
                    // key.
                    if (writeHotKey)
                    {
                        writeStream.WriteLine(CameraCfgItem.CreateHotKeySelect(_availableHotKey));
                        writeHotKey = false;
                    }
                }

            }
            // Both streams are closed before ReplaceCameraCfg deletes and moves the files, because
            // open handles would block those operations.
            readStream.Close();
            writeStream.Close();

            ReplaceCameraCfg(replacementCfg);
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format(
                    "< FsCameraDeployer.ReplaceCameraCfg(): Set AI Camera Key to value {0}",
                    _availableHotKey));
            }
        }

        /// <summary>
        /// Creates the camera select command string for the hot key that is
        /// configured for the AI camera.
        /// </summary>
        /// <returns>The command string selecting the AI camera</returns>
        public String MakeAiCameraCommand()
        {
            String cmd;
            // Example: key 5 gives VIEW_CAMERA_SELECT_5. Before a valid AI key is loaded, the
            // value is still -1, giving VIEW_CAMERA_SELECT_-1.
            cmd = String.Format("VIEW_CAMERA_SELECT_{0}", _viewAiHotKey);
            return cmd;
        }

        /// <summary>
        /// Always false; Deploy edits the file directly and has no elevated path.
        /// </summary>
        public Boolean requiresElevation()
        {
            return false;
        }

        /// <summary>
        /// Provides all the camera parsing and determination unit tests.
        /// </summary>
        /// <returns>null if successful; otherwise a string with the reason.</returns>
        public static String UnitTest()
        {
            // The fixture folder is resolved relative to the current working directory.
            String path = @"..\..\..\..\..\DeployableObjects\DeployableObjects\Test Files\";
            String newFilePath;
            String data;

            // These test files will need to be updated if the merged camera definition file is changed.
            newFilePath = path + "Cameras.Deployed_1.cfg";
            FsCameraDeployer deployed1 = new FsCameraDeployer(newFilePath);
            // data is reset before each case because IsDeployable leaves it unchanged on success;
            // a null result means the file was judged deployable.
            data = null;
            deployed1.IsDeployable(ref data);
            if (data != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            // These test files will need to be updated if the merged camera definition file is changed.
            newFilePath = path + "Cameras.Deployed_2.cfg";
            FsCameraDeployer deployed2 = new FsCameraDeployer(newFilePath);
            data = null;
            deployed2.IsDeployable(ref data);
            if (data != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.InvalidAi.cfg";
            FsCameraDeployer invalidAi = new FsCameraDeployer(newFilePath);
            data = null;
            invalidAi.IsDeployable(ref data);
            if (!data.StartsWith("The AI Camera is defined with a HotKeySelect value that is not supported by STB.  The value must be between 0 and 9."))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.InvalidOther.cfg";
            FsCameraDeployer invalidOther = new FsCameraDeployer(newFilePath);
            data = null;
            invalidOther.IsDeployable(ref data);
            if (data != null)
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.missingAi.cfg";
            FsCameraDeployer missingAi = new FsCameraDeployer(newFilePath);
            data = null;
            missingAi.IsDeployable(ref data);
            if (!data.StartsWith("The AI Camera Definition cannot be found."))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.NoFreeKey.cfg";
            FsCameraDeployer noFreeKey = new FsCameraDeployer(newFilePath);
            data = null;
            noFreeKey.IsDeployable(ref data);
            if (!data.StartsWith("All available hot keys are already in use.  None are available for the AI Camera."))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.UnDeployed.cfg";
            FsCameraDeployer unDeployed = new FsCameraDeployer(newFilePath);
            data = null;
            unDeployed.IsDeployable(ref data);
            if (data != null)
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.JaneDoe.cfg";
            FsCameraDeployer userFileOne = new FsCameraDeployer(newFilePath);
            data = null;
            userFileOne.IsDeployable(ref data);
            if (data != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.JohnSmith.cfg";
            FsCameraDeployer userFileTwo = new FsCameraDeployer(newFilePath);
            data = null;
            userFileTwo.IsDeployable(ref data);
            if (!data.StartsWith("The AI Camera Definition cannot be found.  Please review your camera configuration file"))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.DoesNotExist.cfg";
            FsCameraDeployer doesNotExist = new FsCameraDeployer(newFilePath);
            data = null;
            doesNotExist.IsDeployable(ref data);
            if (!data.StartsWith(String.Format(@"Unable to locate the {0} Camera Configuration file:", FlightSimulator.GetSimulatorName())))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            // A missing folder fails the same File.Exists check as a missing file.
            newFilePath = @"c:\PathDoesNotExist\DoesNotExist.cfg";
            FsCameraDeployer pathDoesNotExist = new FsCameraDeployer(newFilePath);
            data = null;
            pathDoesNotExist.IsDeployable(ref data);
            if (!data.StartsWith(String.Format(@"Unable to locate the {0} Camera Configuration file:", FlightSimulator.GetSimulatorName())))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.NoAi.cfg";
            FsCameraDeployer noAi = new FsCameraDeployer(newFilePath);
            data = null;
            noAi.IsDeployable(ref data);
            if (!data.StartsWith("The AI Camera Definition cannot be found.  Please review your camera configuration file"))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            newFilePath = path + "Cameras.NoHotKeysAvailable.cfg";
            FsCameraDeployer noHotKeysAvailable = new FsCameraDeployer(newFilePath);
            data = null;
            noHotKeysAvailable.IsDeployable(ref data);
            if (!data.StartsWith("All available hot keys are already in use.  None are available for the AI Camera.  Please review your camera configuration file:"))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }

            // Let's test deployment
            String originalFilePath = path + "Cameras.ToDeploy.Original.cfg";
            newFilePath = path + "Cameras.ToDeploy.cfg";
            // The working copy is rebuilt from the untouched original on each run because Deploy
            // rewrites the file in place. File.Delete does not throw when the file is absent.
            File.Delete(newFilePath);
            File.Copy(originalFilePath, newFilePath);

            FsCameraDeployer toDeploy = new FsCameraDeployer(newFilePath);
            data = null;
            toDeploy.IsDeployable(ref data);
            if (null != data)
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", newFilePath, data);
            }
            toDeploy.Deploy(ref data);
            if (null != data)
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed to deploy on {0}, unexpected error message\n {1}", newFilePath, data);
            }
            // After Deploy reloads the file, the same deployer now reports the AI camera as
            // configured.
            toDeploy.IsDeployable(ref data);
            if (data != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on post deploy of {0}, unexpected error message\n {1}", newFilePath, data);
            }
            // Only the working file is removed; the backup written into stb_backups beside the
            // fixtures remains.
            File.Delete(newFilePath);   // Clean up after ourselves

            return null;
        }
    }
}
