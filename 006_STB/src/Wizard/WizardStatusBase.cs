/*
 * Runs the wizard's deployment steps and shows each one's state in an icon and label pair:
 * building the airport database, pointing UT2 at the STB host, installing the simulator plugin and
 * installing the AI-viewing camera. The database step is asynchronous and chained: MakeRunways
 * launches the runway tool, that tool's callback starts the airport compilation, and the
 * compilation callback sets the final state and re-enables the buttons. The other three steps run
 * synchronously, checking whether their item is already deployed and deployable before deploying
 * it, and they report problems in dialogs. PresentClosingMsg builds the closing notes from the UT2
 * state and the plugin option.
 */
namespace Wizard {
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Text;

    using STB.SharedComponents;
    using SharedComponents = STB.SharedComponents;
    using FSObjects;

    /// <summary>
    /// The icon and label fields are never assigned in this class, so a derived form supplies them.
    /// Each step passes its pair to _deployment.SetState.
    /// </summary>
    public abstract class WizardStatusBase : WizardBase {


        /// <summary>
        /// Only ever set to false here, by failures in the runway and airport-compilation stages;
        /// nothing in this class sets it to true.
        /// </summary>
        protected bool _isDeployedSuccessfully;

        /// <summary>
        /// Created with storeStbHostInUt2Config set to true. DeployUt2 uses it to write the host,
        /// and PresentClosingMsg uses its IsDeployed result to decide whether to add the UT2 note.
        /// </summary>
        protected Ut2Deployer _ut2Deployer;
        /// <summary>
        /// Moves each step's icon and label through Busy, Ok and Error; the deploy methods also
        /// pass it a bool outcome.
        /// </summary>
        protected Deployment _deployment;

        /// <summary>
        /// Airport database step: set to Busy by MakeRunways, to Error on a launch or tool failure,
        /// and to Ok or Error by the compilation handler.
        /// </summary>
        protected PictureBox     _airportDatabaseStateIcon;
        protected Label          _airportDatabaseStateLabel;

        protected PictureBox _ut2StateIcon;
        protected Label _ut2StateLabel;

        protected PictureBox _stbPluginStateIcon;
        protected Label _stbPluginStateLabel;
        
        protected PictureBox _viewAiStateIcon;
        protected Label      _viewAiStateLabel;
        
        /// <summary>
        /// Read-only public view of _isDeployedSuccessfully.
        /// </summary>
        public bool isDeployedSuccessfully {
            get { return _isDeployedSuccessfully; }
        }


        /// <summary>
        /// Creates the UT2 deployer and the state helper once per form, so every step in this
        /// instance shares them.
        /// </summary>
        public WizardStatusBase() {
            if (TraceLog.isActive) {
                TraceLog.Write("> WizardStatusBase.ctor()");
            }
            _ut2Deployer = new Ut2Deployer( true /* storeStbHostInUt2Config */);

            _deployment = new Deployment();
           
            if (TraceLog.isActive) {
                TraceLog.Write("< WizardStatusBase.ctor()");
            }
        }


        #region Virtual Methods
        /// <summary>
        /// The default throws, so a derived form that forgets to override it fails at the first
        /// call. It is called with false when the long database step starts, and with true when
        /// that step ends or fails.
        /// </summary>
        protected virtual void SetButtonState( bool enabled) {
            throw new InvalidOperationException("WizardStatusBase.SetButtonState() Virtual method is not overridden in subclass.");
        }

        /// <summary>
        /// Consulted only by PresentClosingMsg, to decide whether to include the plugin security
        /// note.
        /// </summary>
        protected virtual bool IsSimPluginChecked() {
            throw new InvalidOperationException("WizardStatusBase.IsSimPluginChecked() Virtual method is not overridden in subclass.");
        }

        protected virtual void ConfigureProxies() {
            throw new InvalidOperationException("WizardStatusBase.ConfigureProxies() Virtual method is not overridden in subclass.");
        }

        /// <summary>
        /// Called only after the plugin or the camera has just been deployed, never on the
        /// already-deployed paths.
        /// </summary>
        protected virtual void NotifyUserToRestartSim() {
            throw new InvalidOperationException("WizardStatusBase.NotifyUserToRestartSim() Virtual method is not overridden in subclass.");
        }

        /// <summary>
        /// Supplies the Yes/No question that DeployUt2 shows when UT2 already points at a different
        /// STB host. Yes overwrites the host and No keeps it.
        /// </summary>
        protected abstract string GetUt2StbNameConflictMsg(string incumbantStbPc, string updatedStbPc);
        #endregion



        #region Make Runways
        /// <summary>
        /// Returning true means only that the runway tool launched. The outcome arrives later
        /// through HandleMakeRunwaysEnded, which on success starts CompileAirportDatabase, whose
        /// own handler sets the final state.
        /// </summary>
        protected bool MakeRunways() {
            if (TraceLog.isActive) {
                TraceLog.Write("> WizardStatusBase.MakeRunways");
            }
        
            // Busy and disabled buttons are set before the launch so no other step can start while
            // the tool runs. Every failure path in the chain re-enables the buttons.
            _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Busy);
            SetButtonState(false);

            MakeRunwaysManager makeRunwaysManager = new MakeRunwaysManager();

            bool launched = makeRunwaysManager.Run(this, null, new MakeRunwaysManager.StringEventHandler(this.HandleMakeRunwaysEnded));
            if (!launched) {
                if (TraceLog.isActive) {
                    TraceLog.Write("WizardStatusBase.MakeRunways: Failed to launch MakeRwys.");
                }
                // On a launch failure the callback is called directly with a message that is not
                // "OK", so the same error dialog, Error icon and button re-enable run as for a
                // failure of the tool itself.
                HandleMakeRunwaysEnded("Failed to launch MakeRwys.exe");
                return false;
            }

            if (TraceLog.isActive) {
                TraceLog.Write("< WizardStatusBase.MakeRunways");
            }
            return true;
        }


        /// <summary>
        /// Only the exact string "OK" counts as success. Any other text, including null, takes the
        /// failure branch and is placed in the error message.
        /// </summary>
        protected void HandleMakeRunwaysEnded(string msg) {
            if (TraceLog.isActive) {
                TraceLog.Write("> WizardStatusBase.HandleMakeRunwaysEnded() msg:" + msg);
            }


            if ("OK" == msg) {
                // On success the buttons stay disabled, because the compilation handler re-enables
                // them when it ends. If the launch fails, CompileAirportDatabase re-enables them
                // itself and returns false, which clears the success flag here.
                if (!CompileAirportDatabase()) {
                    _isDeployedSuccessfully = false;
                }
            } else {
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Error);

                // The three format arguments are the check-simulator-running hint, the tool's
                // message and a fixed detail text.
                string[] args = { Language.GetNLSText(Language.STRING_KEYS.WIZARD_CHECK_SIM_RUNNING), msg, "no further information available." };
                string error = Language.GetNLSText(Language.STRING_KEYS.COMMON_ERR_COMPILING_AIRPORT_FMT, args);
                MessageBox.Show(this, error, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                SetButtonState(true);
                _isDeployedSuccessfully = false;
                if (TraceLog.isActive) {
                    TraceLog.Write("WizardStatusBase.HandleMakeRunwaysEnded() Failed.");
                }
            }
            if (TraceLog.isActive) {
                TraceLog.Write("< WizardStatusBase.HandleMakeRunwaysEnded()");
            }
        }
        #endregion



        #region Compile Database
        /// <summary>
        /// Compiles airport data only (doAirport true, doFlights false). It runs asynchronously and
        /// reports through HandleAirportCompilationEnded, so true means only that compilation
        /// started.
        /// </summary>
        protected bool CompileAirportDatabase() {
            if (TraceLog.isActive) {
                TraceLog.Write("> WizardStatusBase.CompileAirportDatabase()");
            }
 
            CompilationManager airportDatabaseCompilationMgr = new CompilationManager(true /* doAirport */, false /* doFlights */);

            // The handler is subscribed before Compile starts, so the end event cannot be raised
            // before anything is listening.
            airportDatabaseCompilationMgr.CompilationEnded += HandleAirportCompilationEnded;
            bool launched = airportDatabaseCompilationMgr.Compile(this, null /* no compilation lock start as obtained asyn thru thread */);

            if (!launched) {
                // The Error icon and button re-enable happen here, but the success flag is left to
                // the caller, which clears it when this returns false.
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Error);
                SetButtonState(true);
                if (TraceLog.isActive) {
                    TraceLog.Write("< WizardStatusBase.CompileAirportDatabase: Failed to launch Compile Airports Database.");
                }
                return false;
            }
            if (TraceLog.isActive) {
                TraceLog.Write("< WizardStatusBase.CompileAirportDatabase()");
            }
            return true;
        }


        /// <summary>
        /// Last stage of the database chain; the buttons are re-enabled on both outcomes. The third
        /// format argument here is null rather than the fixed detail text used by the runway
        /// handler.
        /// </summary>
        protected void HandleAirportCompilationEnded(string msg) {
            if (TraceLog.isActive) {
                TraceLog.Write("> WizardStatusBase.HandleAirportCompilationEnded: " + msg);
            }
            if ("OK" == msg) {
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Ok);
            } else {
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Error);
                _isDeployedSuccessfully = false;
                string[] args = { Language.GetNLSText(Language.STRING_KEYS.WIZARD_CHECK_SIM_RUNNING), msg, null };
                string msgCompleted = Language.GetNLSText(Language.STRING_KEYS.COMMON_ERR_COMPILING_AIRPORT_FMT, args);

                MessageBox.Show(this, msgCompleted, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            SetButtonState( true);
            if (TraceLog.isActive) {
                TraceLog.Write("< WizardStatusBase.HandleAirportCompilationEnded");
            }
        }
        #endregion



        #region Present User with Summary
        /// <summary>
        /// Builds one numbered list. The UT2 note appears only if UT2 is deployed, the plugin note
        /// only if the plugin option is checked and the simulator is not MSFS_X_PLANE, and the
        /// firewall note always comes last. Example: with UT2 deployed and the plugin unchecked,
        /// the list is 1) UT2 note, 2) firewall note.
        /// </summary>
        protected void PresentClosingMsg(string appShortName) {
            if (TraceLog.isActive) {
                TraceLog.Write("> WizardStatusBase.PresentClosingMsg");
            }

            string ut2Msg = 
                string.Format( "UT2 Users: Press Ctrl+Shift+s in {0} after loading a flight to have UT2 send flight data to STB.  See User Guide for further information." ,SharedComponents.FlightSimulator.GetSimulatorName() );

            string simPluginMsg = null;
            // For MSFS_X_PLANE simPluginMsg stays null, which drops the plugin item below whatever
            // the checkbox says.
            if (FlightSimulator.GetSimulator() != FlightSimulator.SIMULTATOR_TYPE.MSFS_X_PLANE) {
                // Case-sensitive comparison: only "STB" gets the single-component wording. Any
                // other short name gets the text that names both STBServer.dll and
                // StbDataServer.exe.
                if (appShortName == "STB") {
                    simPluginMsg = 
                        string.Format( "The first time {0} is started after installing STB, you may see two simulator security messages regarding STBServer.dll.  Please enable STBServer to run with {0} by responding positively to both messages.  Note: Sometimes the messages are minimized to the Windows Taskbar; please look there if {0} appears to hang during startup." ,SharedComponents.FlightSimulator.GetSimulatorName());
                } else {
                    simPluginMsg =
                        string.Format( "The first time {0} is started after installing STB, you may see several simulator security messages regarding STBServer.dll and StbDataServer.exe  Please enable both to run with {0} by responding positively to both messages.  Note: Sometimes the messages are minimized to the Windows Taskbar; please look there if {0} appears to hang during startup." , SharedComponents.FlightSimulator.GetSimulatorName());
                }
            }

            // Uses the running executable's file name, so the note names the same file the
            // firewall prompt shows.
            string fireWallMsg =
                    String.Format("You may see a firewall message concerning {0}, this is {1} asking for permission to access " +
                    "your network so it can talk to {2}.  Please permit access to your private network.  Access to a public network is not recommended.",
                    System.IO.Path.GetFileName(System.Windows.Forms.Application.ExecutablePath), appShortName, SharedComponents.FlightSimulator.GetSimulatorName());

            // Starts at 1 and is incremented after each append, so the numbering has no gaps
            // whichever optional items are skipped.
            uint msgNo = 1;
            StringBuilder msg = new StringBuilder();
            msg.Append("Points to Note:\n\n");
            
            if (_ut2Deployer.IsDeployed()) { 
                msg.Append(msgNo++); msg.Append(") "); msg.Append(ut2Msg); msg.Append("\n\n");
            }
            // Both conditions must hold; .Equals(true) gives the same result as the bool itself.
            if ((IsSimPluginChecked().Equals(true)) && (simPluginMsg != null)) {
                msg.Append(msgNo++); msg.Append(") "); msg.Append(simPluginMsg); msg.Append("\n\n");
            }
            // The final item has no trailing blank lines.
            msg.Append(msgNo++); msg.Append(") "); msg.Append(fireWallMsg);
            Language.Dialogue(msg.ToString());
            if (TraceLog.isActive) {
                TraceLog.Write("< WizardStatusBase.PresentClosingMsg: " + msg.ToString());
            }
        }
        #endregion


        #region Deploy Ult2 Reference
        /// <summary>
        /// Returns true only if UT2 reports deployed after the host is written. It returns false if
        /// the user keeps a different existing host, if the deployer reports it is not deployable,
        /// or if Deploy fails, and each of these paths sets the UT2 icon.
        /// </summary>
        protected bool DeployUt2(string updatedStbPc) {
            if (TraceLog.isActive) {
                TraceLog.Write("> WizardStatus.DeployUt2 stbPc:" + updatedStbPc);
            }
            // Only an existing deployment with a different host triggers the question; an equal
            // host, or no earlier deployment, continues straight on. The comparison happens before
            // the empty-to-localhost substitution below, so an empty updatedStbPc against an
            // existing "localhost" still prompts.
            if (_ut2Deployer.IsDeployed()) {
                string incumbantStbPc = _ut2Deployer.GetStbHost();
                if (incumbantStbPc != updatedStbPc) {
                    string conflictMsg = GetUt2StbNameConflictMsg( incumbantStbPc, updatedStbPc);
                    if (TraceLog.isActive) {
                        TraceLog.Write("WizardStatus.DeployUt2: " + conflictMsg);
                    }
                    DialogResult answer = MessageBox.Show(this, conflictMsg, "SuperTrafficBoard", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (answer == DialogResult.No) {
                        // Declining leaves the existing configuration as it is and marks the step
                        // Ok, yet the method returns false.
                        _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Ok);
                        if (TraceLog.isActive) {
                            TraceLog.Write("< WizardStatus.DeployUt2: UT2 already deployed, user declined overwrite.");
                        }
                        return false;
                    } else {
                        if (TraceLog.isActive) {
                            TraceLog.Write("WizardStatus.DeployUt2: Elected to overwrite deployed values.");
                        }
                    }
                } else {
                    if (TraceLog.isActive) {
                        TraceLog.Write("WizardStatus.DeployUt2: Already deployed, but deployed values match wizard values.");
                    }
                }
            }
          


            string returnMsg = null;
            // The deployer fills returnMsg with the reason. The same variable is reused for the
            // Deploy call below.
            if (!_ut2Deployer.IsDeployable(ref returnMsg)) {
                _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Error);
                Language.Dialogue(String.Format("Ultimate Traffic 2 support cannot be deployed for the following reason:\n" + returnMsg));
                if (TraceLog.isActive) {
                    TraceLog.Write("< WizardStatus.DeployUt2: UT2 not deployable, " + returnMsg);
                }
                return false;
            }

            // Check that the STB PC has been assigned before deploying the UT2
            if (TraceLog.isActive) {
                TraceLog.Write("WizardStatus.DeployUt2: Deploying UT2");
            }
            _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Busy);
            // A null or empty host falls back to "localhost", meaning STB runs on the same
            // machine.
            if (string.IsNullOrEmpty(updatedStbPc)) {
               updatedStbPc="localhost";
            }
            _ut2Deployer.Set(updatedStbPc);
            if (!_ut2Deployer.Deploy(ref returnMsg)) {
                _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Error);
                Language.Dialogue(String.Format("Ultimate Traffic 2 support failed to deploy for the following reason:\n" + returnMsg));
                if (TraceLog.isActive) {
                    TraceLog.Write("< WizardStatus.DeployUt2: UT2 failed to deploy, " + returnMsg);
                }
                return false;
            }

            bool isDeployed = _ut2Deployer.IsDeployed();
            // The outcome is read again from the deployer instead of relying on Deploy's true, and
            // it is passed to the bool overload of SetState.
            _deployment.SetState(_ut2StateIcon, _ut2StateLabel, isDeployed);
            if (TraceLog.isActive) {
                TraceLog.Write("< WizardStatus.DeployUt2: Deployment Outcome:" + isDeployed);
            }
            return isDeployed;
        }
        #endregion



        #region
        
        /// <summary>
        /// Order: remove a wrong-version plugin, return early if a plugin is already deployed,
        /// check deployability, then deploy. Only exceptions from the version check and the removal
        /// are caught; they are shown as a possible dll.xml structure problem and the method
        /// returns false.
        /// </summary>
        protected bool DeploySimPlugin() {
            if (TraceLog.isActive) {
                TraceLog.Write("> WizardStatus.DeploySimPlugin");
            }


                // The factory chooses the plugin implementation; this method works only through
                // the IDeployableObjects interface.
                IDeployableObjects stbSimPlugin=STBPluginDeploymentFactory.Vend();

                try {
                    // Only an explicit False triggers removal. The other Tristate values fall
                    // through to the deployed check below.
                    if (stbSimPlugin.IsCorrectVersion() == DeployableObjects.Tristate.False) {
                        if (TraceLog.isActive) {
                            TraceLog.Write("WizardStatus.DeploySimPlugin: Removing incorrect version.");
                        }
                        stbSimPlugin.Remove();

                        
                        // If the plugin still reports deployed after Remove, the replacement is
                        // abandoned and false is returned.
                        if (stbSimPlugin.IsDeployed()) {
                           Language.Dialogue(
                                String.Format("Unable to replace the older version of the STB Simulator Plugin."));
                            if (TraceLog.isActive) {
                                TraceLog.Write("< WizardStatus.DeploySimPlugin: Unable to replace old version.");
                            }
                            _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Ok);
                            return false;
                        }
                    }
                } catch (Exception ex) {
                    string error = string.Format(
                        "An error occurred while checking the {0} dll.xml file, located in {1}.  The file may have an incorrect structure.  As a result of this error, the STB Simulator Plugin cannot be deployed which may lead to incorrect scheduled flight predictions and problems deleting AI aircraft.  The details of the error are:\n\n{2}",
                        SharedComponents.FlightSimulator.GetSimulatorName(), FileHelper.Instance.GetSimAppDataFolder(),
                        ex.ToString());
                    MessageBox.Show(this, error, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (TraceLog.isActive) {
                        TraceLog.Write("> WizardStatus.DeploySimPlugin: " + error);
                    }
                    _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Error);
                return false;
            }
       

            // Checked again after any removal. A plugin that is already deployed returns true
            // without the restart notice.
            if (stbSimPlugin.IsDeployed()) {
                if (TraceLog.isActive) {
                    TraceLog.Write("< WizardStatus.DeploySimPlugin: Already deployed.");
                }
                _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Ok);
                return true;
            }

            string returnMsg = null;
            if (!stbSimPlugin.IsDeployable(ref returnMsg)) {
                Language.Dialogue(String.Format("The STB Simulator Plug-in cannot be deployed for the following reason:\n" + returnMsg));
                
                _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Error);
                if (TraceLog.isActive) {
                    TraceLog.Write("< WizardStatus.DeploySimPlugin: Cannot be deployed.");
                }
                return false;
            }

            _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Busy);
            if (TraceLog.isActive)  {
                TraceLog.Write("WizardStatus.DeploySimPlugin: Deploying.");
            }

            // Deploy reuses returnMsg; on failure its text is appended to the dialog.
            if (!stbSimPlugin.Deploy(ref returnMsg)) {
                Language.Dialogue(String.Format("The STB Simulator Plug-in failed to deploy for the following reason:\n" + returnMsg));
                
                _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Error);
                return false;
            }

            bool isDeployed = stbSimPlugin.IsDeployed();
            _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, isDeployed);
            // Called whenever Deploy returned true, whatever isDeployed says.
            NotifyUserToRestartSim();
            if (TraceLog.isActive) {
                TraceLog.Write("< WizardStatus.DeploySimPlugin Deployment Outcome: " + isDeployed);
            }
            return isDeployed;
        }
        #endregion



        #region Deploy View AI camera
        /// <summary>
        /// Follows the same pattern as the plugin step. An already-deployed camera returns true at
        /// once; otherwise the method checks, deploys, and only on success sets Ok and asks for a
        /// simulator restart. Both failure paths show the same localized message with the
        /// deployer's reason.
        /// </summary>
        protected bool DeployViewAiCamera() {
            if (TraceLog.isActive) {
                TraceLog.Write("> WizardStatusBase.DeployViewAiCamera()");
            }
            FsCameraDeployer viewAiCamera=new FsCameraDeployer();

            if (viewAiCamera.IsDeployed()) {
                _deployment.SetState(_viewAiStateIcon, _viewAiStateLabel, Deployment.State.Ok);
                if (TraceLog.isActive) {
                    TraceLog.Write("< WizardStatusBase.DeployViewAiCamera() Already deployed.");
                }
                return true;
            }


            string returnMsg = null;
            if (!viewAiCamera.IsDeployable(ref returnMsg)) {
                _deployment.SetState(_viewAiStateIcon, _viewAiStateLabel, Deployment.State.Error);
                string[] args = {returnMsg};
                Language.Dialogue(Language.STRING_KEYS.CAM_ERR_CAMERA_CANNOT_BE_INSTALLED, args);
                if (TraceLog.isActive) {
                    TraceLog.Write("< WizardStatusBase.DeployViewAiCamera() Cannot deploy: " + returnMsg);
                }
                return false;
            }

            if (TraceLog.isActive) {
                TraceLog.Write("WizardStatusBase.DeployViewAiCamera() Deploying ViewAI camera.");
            }
            // Success is taken from Deploy's return value alone; IsDeployed is not read again,
            // unlike the UT2 and plugin steps.
            bool success = viewAiCamera.Deploy(ref returnMsg);
            if (!success) {
                _deployment.SetState(_viewAiStateIcon, _viewAiStateLabel, Deployment.State.Error);
                string[] args = {returnMsg};
                Language.Dialogue(Language.STRING_KEYS.CAM_ERR_CAMERA_CANNOT_BE_INSTALLED, args);
                if (TraceLog.isActive) {
                    TraceLog.Write("< WizardStatusBase.DeployViewAiCamera() Failed to deploy: " + returnMsg);
                }
                return false;
            }

            _deployment.SetState(_viewAiStateIcon, _viewAiStateLabel, Deployment.State.Ok);
            NotifyUserToRestartSim();
            if (TraceLog.isActive) {
                TraceLog.Write("< WizardStatusBase.DeployViewAiCamera() Camera deployed.");
            }
            return true;
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {

            SuspendLayout();
            ClientSize = new System.Drawing.Size(284, 262);
            MaximumSize = new System.Drawing.Size(300, 300);
            MinimumSize = new System.Drawing.Size(300, 300);
            Name = "WizardStatusBase";
           
            ResumeLayout(false);

        }
        #endregion
    }
}
