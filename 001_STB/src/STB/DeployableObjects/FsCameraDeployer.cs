/*
 * Reads a simulator camera configuration file to find the AI camera's stanza and any HotKeySelect
 * it has, and records which keys 0 to 9 the other cameras use. On deploy it writes a free key into
 * the AI stanza. Construction calls LoadCfg at once, so every later call works from the state that
 * scan left in the private fields. IsDeployable checks those fields in a fixed order and reports
 * the first problem. Deploy calls it, then backs up the file, rewrites it through a temporary copy
 * and rescans. UnitTest runs the checks against sample files and returns null when all of them
 * pass.
 */
using System;
using System.IO;
using System.Text;

using STB.Utilities;
using STB.Messages;
using STB.Simulator;

namespace STB.DeployableObjects
{
    public class FsCameraDeployer : IDeployableObjects
    {
        const string FS_CAMERA_FILE = "Cameras.cfg";

        /// <summary>
        /// Uses the Cameras.cfg file inside the simulator's app-data folder, joined with a
        /// backslash.
        /// </summary>
        public FsCameraDeployer()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.ctor()");
            }

            String path = String.Format("{0}\\{1}", FileHelper.Instance.GetSimAppDataFolder(), FS_CAMERA_FILE);
            Initialise(path);

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsCameraDeployer.ctor()");
            }
        }

        /// <summary>
        /// Takes an explicit file path, which UnitTest uses to point at sample files. The path is
        /// not checked here.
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
        /// Stores the path and scans it straight away. A missing file leaves every field at its
        /// default, so the AI camera state stays UNDEFINED and no free key is recorded.
        /// </summary>
        private void Initialise(string cameraPath)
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
        /// True once a scan saw a HotKeySelect for the AI camera, whether or not its value lies in
        /// 0 to 9. An AI camera with an out-of-range key therefore also counts as deployed.
        /// </summary>
        public Boolean IsDeployed()
        {
            return (_aiCameraState != ViewAiCameraState.UNDEFINED);
        }

        /// <summary>
        /// Returns true only when nothing blocks deployment, and leaves errorMsg untouched in that
        /// case, so a caller that passes null can test it for null afterwards. The checks run in
        /// this order and the first failing one sets the message: no path, file missing, AI key
        /// already valid, AI key out of range, no free key, AI stanza not found. For example, a
        /// file with no AI stanza and keys 1 to 9 all taken reports the hot-key message, not the
        /// missing-definition one.
        /// </summary>
        public Boolean IsDeployable(ref string errorMsg)
        {

            if (_cameraCfgPath == null)
            {
                errorMsg = String.Format("Unable to locate the {0} Camera Configuration file path {1} ", FlightSimulator.GetSimulatorName(), FS_CAMERA_FILE);
                return false;
            }

            // This check comes before the AI-state checks because a missing file leaves the state
            // UNDEFINED, which would otherwise fall through to the later checks.
            if (!File.Exists(_cameraCfgPath))
            {
                errorMsg = String.Format("Unable to locate the {0} Camera Configuration file:\n\n{1}", FlightSimulator.GetSimulatorName(), _cameraCfgPath);
                return false;
            }

            // An AI key already in 0 to 9 means there is nothing to do, and the message names that
            // key.
            if (_aiCameraState == ViewAiCameraState.DEFINED_AND_VALID)
            {
                errorMsg = "No further action is required, the AI Camera is already configured with HotKeySelect " + _viewAiHotKey;
                return false;
            }

            if (_aiCameraState == ViewAiCameraState.DEFINED_AND_INVALID)
            {
                errorMsg = "The AI Camera is defined with a HotKeySelect value that is not supported by STB.  The value must be between 0 and 9.  Please review your camera configuration file:\n\n" + _cameraCfgPath;
                return false;
            }

            // The free key is only looked up when the AI camera had no HotKeySelect, so null here
            // means keys 1 to 9 are all in use.
            if (_availableHotKey == null)
            {
                errorMsg = "All available hot keys are already in use.  None are available for the AI Camera.  Please review your camera configuration file:\n\n" + _cameraCfgPath;
                return false;
            }

            if (_aiCameraStanzaIndex == null)
            {
                errorMsg = "The AI Camera Definition cannot be found.  Please review your camera configuration file:\n\n" + _cameraCfgPath;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the IsDeployable checks first and leaves errorMsg as they set it. When they pass,
        /// the file is rewritten and then rescanned.
        /// </summary>
        public Boolean Deploy(ref string errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.Deploy()");
            }

            if (IsDeployable(ref errorMsg))
            {
                ModifyFsCameraCfg();
                // The rescan updates the fields from the rewritten file, so later calls see the
                // key just written rather than the pre-deploy state.
                LoadCfg();

                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsCameraDeployer.Deploy()");
                }

                return true;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsCameraDeployer.Deploy():  Cannot Deploy, the camera is not deployable.  Error Message: " + errorMsg);
            }

            return false;
        }

        public void Remove()
        {
            throw new System.NotImplementedException("FsCameraDeployer.Remove()");
        }

        /// <summary>
        /// Scans the file line by line, tracking the index of the stanza currently open. A line
        /// marking the AI camera records that index, and a HotKeySelect line counts as the AI
        /// camera's only if it follows that marker within the same stanza. In-range keys of other
        /// cameras are marked used and out-of-range ones are ignored. No field is reset before the
        /// scan, so a rescan adds to what an earlier scan found.
        /// </summary>
        public void LoadCfg()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> FsCameraDeployer.LoadCfg: Loading Camera file {0}", _cameraCfgPath));
            }

            // A missing file returns without touching any field.
            if (!File.Exists(_cameraCfgPath))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< FSCameraDeployer.LoadCfg: Camera file {0} not found.", _cameraCfgPath));
                }

                return;
            }

            string line = null;
            Boolean isAiCamera = false;
            string currentStanzaIndex = null;

            // The file is read as ASCII, and ModifyFsCameraCfg writes with the same encoding so
            // the rewritten file matches.
            var sourceCameraFile = new StreamReader(new FileStream(_cameraCfgPath, System.IO.FileMode.Open), Encoding.ASCII);
            while ((line = sourceCameraFile.ReadLine()) != null)
            {
                CameraCfgItem cfgItem = new CameraCfgItem(line);

                // A new stanza header clears the AI flag, so a HotKeySelect in a later stanza is
                // never credited to the AI camera.
                if (cfgItem.isCameraStanza())
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("FSCameraDeployer.LoadCfg: Processing " + line);
                    }

                    currentStanzaIndex = cfgItem.GetStanzaIndex();
                    isAiCamera = false;
                    continue;
                }

                if (cfgItem.isAiCamera())
                {
                    isAiCamera = true;
                    // If several stanzas carry the AI marker, the last one seen wins.
                    _aiCameraStanzaIndex = currentStanzaIndex;
                    continue;
                }

                // Starts at -1, which is outside 0 to 9, before isHotKeySelect may set it.
                int hotKeySelect = -1;
                if (cfgItem.isHotKeySelect(ref hotKeySelect))
                {
                    if (isAiCamera)
                    {
                        // For example, a value of 5 under the AI marker gives DEFINED_AND_VALID
                        // with key 5, while 12 gives DEFINED_AND_INVALID and leaves _viewAiHotKey
                        // at -1.
                        if (isHotKeySelectInRange(hotKeySelect))
                        {
                            _aiCameraState = ViewAiCameraState.DEFINED_AND_VALID;
                            _viewAiHotKey = hotKeySelect;

                            if (TraceLog.isActive)
                            {
                                TraceLog.Write("FSCameraDeployer.LoadCfg: Valid AI Camera HotKeySelect: " + hotKeySelect);
                            }
                        }
                        else
                        {
                            _aiCameraState = ViewAiCameraState.DEFINED_AND_INVALID;

                            if (TraceLog.isActive)
                            {
                                TraceLog.Write("FSCameraDeployer.LoadCfg: Invalid AI Camera HotKeySelect: " + hotKeySelect);
                            }
                        }
                    }
                    else
                    {
                        // Out-of-range keys on other cameras are dropped here. That is why a file
                        // whose only bad key belongs to another camera still passes IsDeployable.
                        if (isHotKeySelectInRange(hotKeySelect))
                        {
                            _hotKeySelectsUsed[hotKeySelect] = true;
                        }
                    }
                }
            }
            sourceCameraFile.Close();

            // A free key is only looked for when the AI camera has none, because an existing AI
            // key, valid or not, is never replaced.
            if (_aiCameraState == ViewAiCameraState.UNDEFINED)
            {
                _availableHotKey = FindAvailableHotKey();
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("< FsCameraDeployer.LoadCfg: Available hotKey:{0}, AI Camera HotKey:{1}", _availableHotKey, _viewAiHotKey));
            }
        }

        /// <summary>
        /// Valid keys are 0 through 9, the indices of _hotKeySelectsUsed.
        /// </summary>
        private bool isHotKeySelectInRange(int value)
        {
            return ((value >= 0) && (value < _hotKeySelectsUsed.Length));
        }

        /// <summary>
        /// Returns the lowest unused key from 1 to 9 as a string, or null when all nine are taken.
        /// Key 0 is never offered, even if free. For example, used keys 1, 2, 3 and 4 give "5".
        /// </summary>
        private String FindAvailableHotKey()
        {
            string keySelect = null;
            for (byte key = 1; key < _hotKeySelectsUsed.Length; key++)
            {
                if (!_hotKeySelectsUsed[key])
                {
                    keySelect = Convert.ToString(key);
                    break;
                }
            }
            return keySelect;
        }

        /// <summary>
        /// Copies the current file into a stb_backups folder beside it, named Cameras.cfg plus a
        /// suffix from FileHelper.MakeBackupFileName for the Deploy command.
        /// </summary>
        private void BackupCameraCfg()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.BackupCameraCfg()");
            }

            string backupFolder = String.Format("{0}\\{1}", Path.GetDirectoryName(_cameraCfgPath), DeployableObjects.BACKUP_FOLDER);
            string backupFilePath = String.Format("{0}\\{1}.{2}", backupFolder, FS_CAMERA_FILE, FileHelper.MakeBackupFileName(Deployment.Command.Deploy.ToString(), null));

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FsCameraDeployer.BackupCameraCfg: Backing up {0} to {1}", _cameraCfgPath, backupFilePath));
            }

            // CreateDirectory does nothing if the folder exists. File.Copy without overwrite
            // throws if a backup of the same name exists, and it does so before the original is
            // changed.
            Directory.CreateDirectory(backupFolder);
            File.Copy(_cameraCfgPath, backupFilePath);

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsCameraDeployer.BackupCameraCfg()");
            }
        }

        /// <summary>
        /// Puts the rewritten temporary file in place by deleting the original and then moving the
        /// temporary file to its name. Between these two steps no file exists at the path, and the
        /// earlier backup is the only other copy.
        /// </summary>
        private void ReplaceCameraCfg(String fsCameraTempPath)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.ReplaceCameraCfg()");
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("FsCameraDeployer.ReplaceCameraCfg(): Deleting camera file {0}", _cameraCfgPath));
            }
            File.Delete(_cameraCfgPath);

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("FsCameraDeployer.ReplaceCameraCfg(): Renaming {0} to {1}", fsCameraTempPath, _cameraCfgPath));
            }
            FileInfo info = new FileInfo(fsCameraTempPath);
            info.MoveTo(_cameraCfgPath);

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsCameraDeployer.ReplaceCameraCfg()");
            }
        }

        /// <summary>
        /// Relies on _aiCameraStanzaIndex and _availableHotKey having been set, which a passing
        /// IsDeployable guarantees. The backup is taken first so the original survives if the
        /// rewrite fails.
        /// </summary>
        private void ModifyFsCameraCfg()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FsCameraDeployer.ReplaceCameraCfg()");
            }

            BackupCameraCfg();

            bool inAiStanza = false;
            string line;

            // The temporary file sits next to the original with a .stb_tmp suffix, and any
            // leftover one is overwritten.
            string fsCameraTempPath = string.Format("{0}.stb_tmp", _cameraCfgPath);

            var sourceCameraFile = new StreamReader(_cameraCfgPath, Encoding.ASCII);
            var tempCameraFile = new StreamWriter(fsCameraTempPath, false, Encoding.ASCII);
            while ((line = sourceCameraFile.ReadLine()) != null)
            {
                // Every source line is copied unchanged, so the new key is only ever added, never
                // substituted.
                tempCameraFile.WriteLine(line);

                CameraCfgItem cfgItem = new CameraCfgItem(line);

                if (cfgItem.isAiCameraStanza(_aiCameraStanzaIndex))
                {
                    inAiStanza = true;
                }

                // The HotKeySelect line is written after the line that CameraCfgItem treats as
                // ending the AI stanza. The flag is then cleared so no other stanza gets one.
                if (cfgItem.isEndOfStanza() && inAiStanza)
                {
                    tempCameraFile.WriteLine(CameraCfgItem.CreateHotKeySelect(_availableHotKey));
                    inAiStanza = false;
                }  
            }
            // Both streams are closed before the swap, because the files cannot be deleted or
            // moved while they are open.
            sourceCameraFile.Close();
            tempCameraFile.Close();

            ReplaceCameraCfg(fsCameraTempPath);

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("< FsCameraDeployer.ReplaceCameraCfg(): Set AI Camera Key to value {0}", _availableHotKey));
            }
        }

        /// <summary>
        /// Builds the simulator event name for the AI view from _viewAiHotKey, for example
        /// VIEW_CAMERA_SELECT_5. The value is only meaningful after a scan found a valid AI key.
        /// </summary>
        public String MakeAiCameraCommand()
        {
            return String.Format("VIEW_CAMERA_SELECT_{0}", _viewAiHotKey);
        }

        /// <summary>
        /// Returns false: this deployer works in-process and never calls an elevated helper.
        /// </summary>
        public Boolean requiresElevation()
        {
            return false;
        }

        /// <summary>
        /// Runs each sample file through a fresh deployer and compares the IsDeployable message
        /// with the expected one. It returns a description of the first mismatch, or null when all
        /// pass. The paths are relative to the working directory.
        /// </summary>
        public static String UnitTest()
        {
            string path = "..\\..\\..\\..\\..\\DeployableObjects\\DeployableObjects\\Test Files\\";

            // 1. A previously deployed Cameras.cfg. There are several variations of the deployed state.
            string file1 = path + "Cameras.Deployed_1.cfg";
            FsCameraDeployer camera1 = new FsCameraDeployer(file1);

            string msg1 = null;
            camera1.IsDeployable(ref msg1);
            if (msg1 != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file1, msg1);
            }

            // 1. A previously deployed Cameras.cfg, alternative format.
            string file2 = path + "Cameras.Deployed_2.cfg";
            FsCameraDeployer camera2 = new FsCameraDeployer(file2);

            string msg2 = null;
            camera2.IsDeployable(ref msg2);
            if (msg2 != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file2, msg2);
            }

            // 2.a AI Camera defined with an invalid view key.
            string file3 = path + "Cameras.InvalidAi.cfg";
            FsCameraDeployer camera3 = new FsCameraDeployer(file3);

            string msg3 = null;
            camera3.IsDeployable(ref msg3);
            if (!msg3.StartsWith("The AI Camera is defined with a HotKeySelect value that is not supported by STB.  The value must be between 0 and 9."))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file3, msg3);
            }

            // 2.b Another camera is defined with an invalid view key.
            string file4 = path + "Cameras.InvalidOther.cfg";
            FsCameraDeployer camera4 = new FsCameraDeployer(file4);

            string msg4 = null;
            camera4.IsDeployable(ref msg4);
            // Null here means IsDeployable passed, since it leaves the message untouched on
            // success.
            if (msg4 != null)
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file4, msg4);
            }

            // 3. Test missing AI Camera definition
            string file5 = path + "Cameras.missingAi.cfg";
            FsCameraDeployer camera5 = new FsCameraDeployer(file5);

            string msg5 = null;
            camera5.IsDeployable(ref msg5);
            if (!msg5.StartsWith("The AI Camera Definition cannot be found."))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file5, msg5);
            }

            // 4. No free hot keys exist.
            string file6 = path + "Cameras.NoFreeKey.cfg";
            FsCameraDeployer camera6 = new FsCameraDeployer(file6);

            string msg6 = null;
            camera6.IsDeployable(ref msg6);
            if (!msg6.StartsWith("All available hot keys are already in use.  None are available for the AI Camera."))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file6, msg6);
            }

            // 5. Undeployed cameras.cfg with typical camera definitions
            string file7 = path + "Cameras.UnDeployed.cfg";
            FsCameraDeployer camera7 = new FsCameraDeployer(file7);

            string msg7 = null;
            camera7.IsDeployable(ref msg7);
            if (msg7 != null)
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file7, msg7);
            }

            // 6. A user's format that is deployed already.
            string file8 = path + "Cameras.AlexMorgan.cfg";
            FsCameraDeployer camera8 = new FsCameraDeployer(file8);

            string msg8 = null;
            camera8.IsDeployable(ref msg8);
            if (msg8 != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file8, msg8);
            }

            // 7. A user's deployed format, missing AI Camera Definition.
            string file9 = path + "Cameras.ChrisTaylor.cfg";
            FsCameraDeployer camera9 = new FsCameraDeployer(file9);

            string msg9 = null;
            camera9.IsDeployable(ref msg9);
            if (!msg9.StartsWith("The AI Camera Definition cannot be found.  Please review your camera configuration file"))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file9, msg9);
            }

            // 8. File does not exist
            string file10 = path + "Cameras.DoesNotExist.cfg";
            FsCameraDeployer camera10 = new FsCameraDeployer(file10);

            string msg10 = null;
            camera10.IsDeployable(ref msg10);
            if (!msg10.StartsWith(String.Format("Unable to locate the {0} Camera Configuration file:", FlightSimulator.GetSimulatorName())))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file10, msg10);
            }

            // 9. Path does not exist
            string file11 = "c:\\PathDoesNotExist\\DoesNotExist.cfg";
            FsCameraDeployer camera11 = new FsCameraDeployer(file11);

            string msg11 = null;
            camera11.IsDeployable(ref msg11);
            if (!msg11.StartsWith(String.Format("Unable to locate the {0} Camera Configuration file:", FlightSimulator.GetSimulatorName())))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file11, msg11);
            }

            // 10. Deployed file without the AI Camera Definition
            string file12 = path + "Cameras.NoAi.cfg";
            FsCameraDeployer camera12 = new FsCameraDeployer(file12);

            string msg12 = null;
            camera12.IsDeployable(ref msg12);
            if (!msg12.StartsWith("The AI Camera Definition cannot be found.  Please review your camera configuration file"))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file12, msg12);
            }

            // 11. Deployed file with all hot keys in use.
            string file13 = path + "Cameras.NoHotKeysAvailable.cfg";
            FsCameraDeployer camera13 = new FsCameraDeployer(file13);

            string msg13 = null;
            camera13.IsDeployable(ref msg13);
            if (!msg13.StartsWith("All available hot keys are already in use.  None are available for the AI Camera.  Please review your camera configuration file:"))
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file13, msg13);
            }

            // 12. Test the deployment
            string file14 = path + "Cameras.ToDeploy.Original.cfg";
            string file15 = path + "Cameras.ToDeploy.cfg";

            // The deploy test works on a fresh copy so the original sample stays undeployed for
            // later runs. The copy is deleted at the end.
            File.Delete(file15);
            File.Copy(file14, file15);

            FsCameraDeployer camera14 = new FsCameraDeployer(file15);

            String msg14 = null;
            camera14.IsDeployable(ref msg14);

            if (msg14 != null)
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", file15, msg14);
            }

            // Deploy leaves msg14 null when it succeeds, so any text means it refused.
            camera14.Deploy(ref msg14);
            if (msg14 != null)
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed to deploy on {0}, unexpected error message\n {1}", file15, msg14);
            }

            // The same deployer is reused, and its rescan after Deploy must now report the AI key
            // as already configured.
            camera14.IsDeployable(ref msg14);
            if (msg14 != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
            {
                return String.Format("FsCameraDeployer.UnitTest.  Failed on post deploy of {0}, unexpected error message\n {1}",
                    file15, msg14);
            }

            File.Delete(file15);

            return null;
        }

        #region Members

        //private members
        private enum ViewAiCameraState { UNDEFINED, DEFINED_AND_INVALID, DEFINED_AND_VALID };

        /// <summary>
        /// Set once by Initialise and used by every scan, backup and rewrite.
        /// </summary>
        private string _cameraCfgPath;

        /// <summary>
        /// The index is the key value, and true means some non-AI camera already uses that key. The
        /// array's length of 10 also sets the valid key range.
        /// </summary>
        private bool[] _hotKeySelectsUsed = new bool[10];
        /// <summary>
        /// The lowest free key as text. It is null when no key is free or when the AI camera
        /// already has a key.
        /// </summary>
        private string _availableHotKey;
        /// <summary>
        /// Stays -1 until a scan finds an in-range AI key.
        /// </summary>
        private int _viewAiHotKey = -1;
        /// <summary>
        /// Index of the stanza holding the AI marker, as CameraCfgItem reports it. It is null if no
        /// marker was seen, which blocks deployment.
        /// </summary>
        private string _aiCameraStanzaIndex;
        /// <summary>
        /// UNDEFINED means no HotKeySelect followed the AI marker. The other two values split on
        /// whether that key lies in 0 to 9.
        /// </summary>
        private ViewAiCameraState _aiCameraState = ViewAiCameraState.UNDEFINED;

        #endregion
    }
}
