/*
 * Runs the configuration steps chosen on the wizard's earlier pages and shows the progress of each
 * one beside its label. The first time the form is activated, Deploy resets the status widgets,
 * imports any STB Version 2 files, and then runs each checked step in a fixed order. Any failing
 * step clears the shared _isDeployedSuccessfully flag, but the remaining steps still run. The UT2,
 * plug-in, View AI camera and airport database steps run in the base class, which reaches this
 * form's widgets through the proxy fields filled by ConfigureProxies and calls back through
 * overrides such as SetButtonState and NotifyUserToRestartSim. The remote connection, AI package
 * and icon upgrade steps run here. The Finished and Previous buttons store their choice in
 * _lastClick before closing, and FormClosing reads it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using STB;
using STB.Wizard;
using STB.Messages;
using STB.Simulator;
using STB.Utilities;
using STB.DeployableObjects;


namespace STB.Board
{
	/// <summary>
	/// This dialog class presents the STB Status for first time SuperTrafficBoard execution.
	/// </summary>
	public partial class WizardStatus : WizardStatusBase
	{
		#region Constants
		/// <summary>
		/// Package file names, one per supported AI package. DeployAiConfiguration joins each with
		/// AIRCRAFT_PREFIX or AIRLINES_PREFIX under SOURCE_FOLDER, so MTX_FILES yields
		/// "Samples\Aircraft_MyTrafficX_Pro.txt" and "Samples\Airlines_MyTrafficX_Pro.txt".
		/// </summary>
		private const	    string	MTX_FILES       = "MyTrafficX_Pro.txt";
		private const		string	TRAFFICX_FILES	= "JFTrafficX_360.txt";
		private const		string	JF_TRAFFIC_GLOBAL_FILES	= "JustFlight_TrafficGlobal.txt";
		private const		string	ORBX_FILES		= "ORBX.txt";
		private const       string  WORLD_OF_AI_FILES   = "WOAI.txt";
		private const       string  UT2_FILES           = "UT2_UTLive.txt";
		private const       string  MTX_UT2_FILES       = "MTX_UT2_UTLive.txt";

		/// <summary>
		/// SOURCE_FOLDER is a relative path, so File.Copy resolves the sample files against the
		/// process's current directory.
		/// </summary>
		private const		string	AIRCRAFT_PREFIX	= "Aircraft_";
		private const		string	AIRLINES_PREFIX	= "Airlines_";
		private const		string	SOURCE_FOLDER	= "Samples";
		#endregion Constants

		#region Attributes
		/// <summary>
		/// Assigned in the constructor and used to build the Version 3 application-data paths for
		/// AI files and imports.
		/// </summary>
		private FileHelper              _fh;
		/// <summary>
		/// References to the wizard's earlier pages. They are queried at deployment time, so the
		/// user's selections are read when Deploy runs and not when this form is constructed.
		/// </summary>
		private WizardConfigurator	    _config;
        private WizardModeSelector      _mode;
        private WizardRemoteConnection  _remoteCon;

        /// <summary>
        /// Set only by NotifyUserToRestartStb, after a remote connection configuration has actually
        /// been written. Callers read it through restartRequired.
        /// </summary>
        private bool    _stbRestartRequired = false;
        public bool restartRequired	    { get	{return (_stbRestartRequired);}   }
        /// <summary>
        /// Computed by the field initializer, which runs before the constructor body.
        /// ImportFromStbV2 and Import use it as the source folder for every Version 2 file.
        /// </summary>
        private string			_v2AppDataFolder	= FileHelper.GetV2AppDataFolder();

        /// <summary>
        /// Makes the Activated handler run Deploy only once per showing. PreviousButton_Click
        /// clears it, so coming back to this page deploys again.
        /// </summary>
        private bool	_hasActivatedOnce	= false;
		public	bool	hasActivatedOnce { get {return (_hasActivatedOnce );} }

		#endregion Attributes


		/// <summary>
		/// Constructor.
		/// </summary>
		public WizardStatus( WizardConfigurator config
                           , WizardModeSelector mode
                           , WizardRemoteConnection remoteCon)
		{
			// InitializeComponent must come before ConfigureProxies and CreateToolTips, because
			// both of them read control fields that are null until the designer code creates them.
			if (TraceLog.isActive) TraceLog.Write("> WizardStatus.ctor()");
			_config		= config;
            _mode       = mode;
            _remoteCon  = remoteCon;

            InitializeComponent();
			ConfigureProxies();
			CreateToolTips();

            ClientConfigFile cfg = ClientConfigFile.Instance;
            // The UT2 row is removed once, here, by moving the rows below it. Calling
            // HideUt2Widget a second time would shift those rows up by another 33 pixels.
            if( false == cfg.isUt2Supported ) HideUt2Widget();

            _fh = FileHelper.Instance;
            if (TraceLog.isActive) TraceLog.Write("WizardStatus.ctor(): FileHelper instance is type: " + _fh.ToString());

            // Both restart notices use the system information icon. They stay hidden until
            // NotifyUserToRestartSim or NotifyUserToRestartStb makes them visible.
            RestartSimIcon.Image = SystemIcons.Information.ToBitmap();
            RestartStbIcon.Image = SystemIcons.Information.ToBitmap();

            if (TraceLog.isActive) TraceLog.Write("< WizardStatus.ctor()");
		}

        /// <summary>
        /// Hides the UT2 widget shifting all others up by 33 pixels and 
        /// re-sizing the group box.
        /// This method is called in the contructor when the configuration does not support UT2.
        /// </summary>
        private void HideUt2Widget()
        {
            // Only the rows below UT2 move. The remote connection and AI package rows above it
            // keep their places. For example, StbSimPluginLabel moves from y 128 to 95, which is
            // the UT2 row's old position.
            if (TraceLog.isActive) TraceLog.Write("> WizardStatus.HideUt2Widget()");
            Ut2StateIcon.Visible    = false;
            Ut2StateLabel.Visible   = false;
            Ut2Label.Visible        = false;
            ShiftWidgetUp(StbSimPluginStateIcon);
            ShiftWidgetUp(StbSimPluginStateLabel);
            ShiftWidgetUp(StbSimPluginLabel);
            ShiftWidgetUp(ViewAiLabel);
            ShiftWidgetUp(ViewAiStateIcon);
            ShiftWidgetUp(ViewAiStateLabel);
            ShiftWidgetUp(AirportDatabaseLabel);
            ShiftWidgetUp(AirportDatabaseStateIcon);
            ShiftWidgetUp(AirportDatabaseStateLabel);
            ShiftWidgetUp(UpgradeIconsLabel);
            ShiftWidgetUp(UpgradeIconsStateLabel);
            ShiftWidgetUp(UpgradeIconsStateIcon);
            // The group box shrinks by the same 33 pixels, from a height of 259 to 226, so no
            // empty band is left at its bottom.
            InstallGroup.Size = new System.Drawing.Size(InstallGroup.Width, InstallGroup.Height - 33);
            if (TraceLog.isActive) TraceLog.Write("< WizardStatus.HideUt2Widget()");
        }
        /// <summary>
        /// Utility function used by HideUt2Widget() moves a control 33 pixels up.
        /// </summary>
        /// <param name="widget"></param>
        private void ShiftWidgetUp(Control widget)
        {
            // The code builds a new Point because Location returns a struct copy, so setting Y on
            // it directly would not move the control. The X coordinate is kept.
            widget.Location = new Point(widget.Location.X, widget.Location.Y - 33);
        }

        /// <summary>
        /// Supplies a concrete implementation of the virtual function defined in the 
        /// base class.
        /// </summary>
        /// <param name="incumbantStbPc"></param>
        /// <param name="updatedStbPc"></param>
        /// <returns></returns>
        protected override string GetUt2StbNameConflictMsg(string incumbantStbPc, string updatedStbPc)
        {
            // This method only supplies the prompt text. Each computer name appears both in the
            // summary and beside its Yes or No choice, so the user can match each answer to its
            // value.
            string msg =    "UT2 appears to be configured to send data to another STB running on a separate computer:" +
                            "\n\n" +
                            "Existing UT2 configuration value: " + incumbantStbPc + "" + Environment.NewLine +
                            "Value required for local STB: " + updatedStbPc + "" + Environment.NewLine + Environment.NewLine +
                            "Do you want to reconfigure UT2 to send data to STB running on this computer?" + Environment.NewLine + Environment.NewLine +
                            "- Click 'Yes' to send data to this computer (" + updatedStbPc + ")." + Environment.NewLine +
                            "- Click 'No' to use the existing UT2 configuration value (" + incumbantStbPc + ")";
            return msg;
        }

        // <summary>
        // Sets the state of the widgets associated with the FinishedButton.
        // </summary>
        protected override void SetButtonState( bool enabled )
		{
			// Both navigation buttons are switched together. FormClosing refuses to close while
			// FinishedButton is disabled, so calling this with false also blocks closing the
			// window.
			PreviousButton.Enabled	= enabled;
			FinishedButton.Enabled	= enabled;
		}

        protected override bool IsSimPluginChecked()
        {
            // The check is delegated to the options page, which holds the checkbox.
            return _config.IsSimPluginChecked();
        }

        protected override void ConfigureProxies()
		{
            // Gives the base class the state icon and label of each step it runs, meaning the
            // airport database, UT2, plug-in and View AI rows. The remote, AI package and upgrade
            // rows are driven directly in this class and are not passed on.
            _airportDatabaseStateIcon       = AirportDatabaseStateIcon;
            _airportDatabaseStateLabel      = AirportDatabaseStateLabel;
            _ut2StateIcon                  	= Ut2StateIcon;
			_ut2StateLabel                 	= Ut2StateLabel;
			_stbPluginStateLabel           	= StbSimPluginStateLabel;
			_stbPluginStateIcon           	= StbSimPluginStateIcon;
			_viewAiStateIcon                = ViewAiStateIcon;
			_viewAiStateLabel              	= ViewAiStateLabel;
		}

        /// <summary>
        /// Concrete implementation of pure virtual in Base class, notifies user 
        /// that the simulator may need reseting.
        /// </summary>
        protected override void NotifyUserToRestartSim()
        {
            // The message text is built at call time from the simulator's name, replacing the
            // designer placeholder text "Restart Sim".
            RestartSimIcon.Visible = true;
            RestartSimMsg.Visible = true;
            RestartSimMsg.Text = "Please restart " + FlightSimulator.GetSimulatorName() + " if it is running.";
        }

        /// <summary>
        /// Configures the tool tip widgets.
        /// </summary>
        private void CreateToolTips()
		{
            // AutoPopDelay keeps a tip visible for 5000 ms, and ReshowDelay waits 1000 ms before
            // showing the next tip when the pointer moves to another control.
            ToolTip tips = new ToolTip();

            tips.AutoPopDelay   = 5000;
		    tips.ReshowDelay    = 1000;

            // The simulator name is passed as a format argument to the plug-in and camera texts.
            // The airport database text is fetched without arguments.
            string simName = FlightSimulator.GetSimulatorName();
            string[] tipArgs = new string[]{simName};
			string nlsText = Language.GetNLSText(Language.STRING_KEYS.TT_SIM_PLUGIN, tipArgs );
			tips.SetToolTip(StbSimPluginStateLabel, nlsText );
			tips.SetToolTip(StbSimPluginLabel, nlsText );

			nlsText = Language.GetNLSText(Language.STRING_KEYS.TT_VIEW_AI_CAMERA, tipArgs);
			tips.SetToolTip(ViewAiLabel, nlsText );
			tips.SetToolTip(ViewAiStateLabel, nlsText );

            nlsText = Language.GetNLSText(Language.STRING_KEYS.TT_COMPILE_AIRPORT_DATABASE);
            tips.SetToolTip(AirportDatabaseStateLabel, nlsText);
            tips.SetToolTip(AirportDatabaseLabel, nlsText);

			// Each tip is attached to both the description label and its state label, so hovering
			// over either part of a row shows the same text.
			nlsText = "Describes the progress of each item requiring configuration.";
			tips.SetToolTip(InstallGroup, nlsText );

            nlsText = "Renames STB Desktop Icon and Start Menu Group from V3.1 to V3.2";
            tips.SetToolTip(UpgradeIconsLabel, nlsText);
            tips.SetToolTip(UpgradeIconsStateLabel, nlsText);

			nlsText = "Configures UT2 to send flight data to STB.";
			tips.SetToolTip(Ut2Label, nlsText );
			tips.SetToolTip(Ut2StateLabel, nlsText );

			nlsText = "Installs aircraft and airline configuration files according to the selected AI package.";
			tips.SetToolTip(AiPackageState, nlsText );
			tips.SetToolTip(AiPackageLabel, nlsText );

			// Explains that the restart-simulator notice can be ignored on a remote install. The
			// simulator name is included in the text.
			nlsText = "Ignore this message if you are installing STB on a separate computer to " + simName + ".";
			tips.SetToolTip(RestartSimIcon, nlsText );
			tips.SetToolTip(RestartSimMsg, nlsText );

			nlsText = "Click Cancel and the Configuration Wizard will be shown again, next time STB is started.";
			tips.SetToolTip(FinishedButton, nlsText );
        }

        /// <summary>
        /// Deploys a STB executable configuration file from the data 
        /// provided by the WizardRemoteConnection form. This file is required
        /// whenever STB is being installed on a computer other than that
        /// running the simulator.
        /// </summary>
        private bool DeployRemoteConnectionConfig()
        {
            // Steps in order: mark the row in progress, save SimConnect.cfg if needed, obtain the
            // deployer, stop early if it is already deployed, check that it is deployable, then
            // deploy. Every failure marks the row Failed, shows an error box and returns false.
            if (TraceLog.isActive) TraceLog.Write("> WizardStatus.DeployRemoteConnectionConfig");

            _deployment.SetState(RemoteSimConnectionStateIcon, 
                                 RemoteSimConnectionState, 
                                 Deployment.State.InProgress);
            StbExeConfigDeployer deployer = null;
            string remoteErr = null;

            // The SimConnect client configuration file (SimConnect.cfg) may need updating and saving
            if (_remoteCon.SimConnectRequiresSave())
            {
                // If the save fails, the method stops before a deployer is ever requested, so no
                // executable configuration is written.
                bool commitsSimConnectCfg = _remoteCon.SaveSimConnectCfg();
                if (false == commitsSimConnectCfg)
                {
                    remoteErr = "Unable to save changes to the Simconnect client configuration file.  The remote simulator configuration is not successful.";
                    _deployment.SetState(RemoteSimConnectionStateIcon,
                                         RemoteSimConnectionState,
                                         Deployment.State.Failed);
                    MessageBox.Show(this,
                                    remoteErr,
                                    "SuperTrafficBoard",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Failed, " + remoteErr);
                    return false;
                }
            }

            // Get the deployer
            try
            {
                // Any exception from building the deployer is reported in full through
                // err.ToString(), which includes the stack trace, and the step then fails.
                deployer = _remoteCon.GetStbExeConfigDeployer();
            }
            catch (Exception err)
            {
                remoteErr = "The remote simulator configuration could not be completeted due to the following error:" + "\n\n" + err.ToString();
                _deployment.SetState(RemoteSimConnectionStateIcon, 
                                     RemoteSimConnectionState, 
                                     Deployment.State.Failed);
                 MessageBox.Show(this, 
                                 remoteErr, 
                                 "SuperTrafficBoard", 
                                 MessageBoxButtons.OK, 
                                 MessageBoxIcon.Error);
                if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Failed, " + err.ToString());
                return false;
            }
                    
            // If the configuration is already deployed, the row is marked complete without asking
            // for an STB restart, because nothing on disk changed.
            if (deployer.IsDeployed())
            {
                _deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.Complete);
                if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Deployed.");
                return true;
            }
            
            // The text is preset because it is passed by reference. If IsDeployable reports false
            // without filling in a reason, this generic message is shown instead.
            remoteErr = "Unable to determine why the remote configuration could not be deployed.";
            if( false == deployer.IsDeployable(ref remoteErr) )
            {
                _deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.Failed);
                MessageBox.Show(this, remoteErr, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Undeployable.");
                return false;
            }

            // Deploy receives the same reference, so any reason it writes replaces the earlier
            // text shown by the failure branch below.
            if (deployer.Deploy(ref remoteErr))
            {
                _deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.Complete);
                // Only a fresh deployment asks the user to restart STB. It also sets
                // _stbRestartRequired.
                NotifyUserToRestartStb();
                if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Complete.");
                return true;
            }

            _deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.Failed);
            MessageBox.Show(this, remoteErr, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Failed.");

            return false;
        }

        /// <summary>
        /// Shows both restart notices and sets the flag that callers read through restartRequired.
        /// </summary>
        private void NotifyUserToRestartStb()
        {
            RestartStbIcon.Visible = true;
            RestartStbText.Visible = true;
            _stbRestartRequired = true;
        }

        /// <summary>
        /// If the shortcuts are already upgraded, the row goes straight to Complete and never
        /// passes through the in-progress state.
        /// </summary>
        private bool DeployIconUpgrade()
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardStatus.DeployIconUpgrade()");
            ShortcutUpdateDeployer iconUpgrader = new ShortcutUpdateDeployer();
            string errMsg = null;

            if (iconUpgrader.IsDeployed())
            {
                _deployment.SetState(UpgradeIconsStateIcon, UpgradeIconsStateLabel, Deployment.State.Complete);
                if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployIconUpgrade() Already deployed.");
                return true;
            }

            _deployment.SetState(UpgradeIconsStateIcon, UpgradeIconsStateLabel, Deployment.State.InProgress);
            // Deploy reports failure through errMsg, which is passed by reference and then shown
            // verbatim in the error box.
            bool dplyResult = iconUpgrader.Deploy(ref errMsg);
            if (dplyResult == false)
            {
                _deployment.SetState(UpgradeIconsStateIcon, UpgradeIconsStateLabel, Deployment.State.Failed);
                MessageBox.Show(this, 
                                errMsg, 
                                "SuperTrafficBoard", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error);
                if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployIconUpgrade() False");
                return false;
            }

            _deployment.SetState(UpgradeIconsStateIcon, UpgradeIconsStateLabel, Deployment.State.Complete);
            if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployIconUpgrade() True");
            return true;
        }

        /// <summary>
        /// Collects the requirements as configured in the WizardOptions
        /// dialog box and deploys them to the file system.
        /// </summary>
        private void Deploy()
        {
            // The flag starts true, and each selected step that returns false clears it. Later
            // steps still run, so every selected row ends with a state.
            if (TraceLog.isActive) TraceLog.Write("> WizardStatus.Deploy()");
            _isDeployedSuccessfully = true;

            // ResetDeploymentState leaves InstallGroup disabled, so the group is enabled again
            // straight after it. The Version 2 import always runs first, whatever options are
            // selected.
            ResetDeploymentState();
            InstallGroup.Enabled = true;
            ImportFromStbV2();

            // The remote configuration is written only when the mode page reports a remote
            // simulator.
            if( _mode.IsSimRemote() )
                if( false == DeployRemoteConnectionConfig() )
                    _isDeployedSuccessfully  = false;
 
            // UT2 is configured to send its data to "localhost", the STB on this computer.
            if (_config.IsUt2Checked())
                if( false == base.DeployUt2("localhost") )
                    _isDeployedSuccessfully = false;

        	if( _config.IsSimPluginChecked() )
                if( false == base.DeploySimPlugin() )
                    _isDeployedSuccessfully = false;

            if (_config.IsAiCameraChecked())
                if( false == base.DeployViewAiCamera() )
                    _isDeployedSuccessfully = false;

            if (_config.IsAiConfigChecked())
                if( false == DeployAiConfiguration() )
                    _isDeployedSuccessfully = false;

            if (_config.IsUpgradeIconsChecked())
                if( false == DeployIconUpgrade() )
                    _isDeployedSuccessfully = false;

			// Airport database compilation runs last, after all file deployments have finished.
			if ( _config.IsCompileChecked() )
				if( false == base.MakeRunways() )
				    _isDeployedSuccessfully = false;

            if (TraceLog.isActive) TraceLog.Write("< WizardStatus.Deploy()");
        }

        private bool DeployAiConfiguration()
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardStatus.DeployAiConfiguration()");

            // Choosing no AI package counts as success: the row is marked Complete and no files
            // are copied.
            if (_config.IsNoAiPackageChecked())
            {
                _deployment.SetState(AiPackageStateIcon, AiPackageState, Deployment.State.Complete);
                if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployAiConfiguration() None Package Selected.");
                return true;
            }

            // When the AI option is off, the label is greyed and true is returned without changing
            // any state widget.
            if (!_config.IsAiConfigChecked())
            {
                AiPackageLabel.Enabled = false;
                if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployAiConfiguration() AI Deployment unchecked.");
                return true;
            }
            AiPackageLabel.Enabled = true;
            _deployment.SetState(AiPackageStateIcon, AiPackageState, Deployment.State.InProgress);

            string sourceAircraftCfgFile = null;
            string sourceAirlineCfgFile = null;

			// The first checked package in this chain wins. For example, TrafficX gives the
			// sources "Samples\Aircraft_JFTrafficX_360.txt" and
			// "Samples\Airlines_JFTrafficX_360.txt".
			if (_config.IsMtxAiChecked())
			{
				sourceAircraftCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, MTX_FILES);
				sourceAirlineCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, MTX_FILES);
			}
			else if (_config.IsOrbxChecked())
			{
				sourceAircraftCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, ORBX_FILES);
				sourceAirlineCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, ORBX_FILES);
			}
			else if (_config.IsTrafficXChecked())
			{
				sourceAircraftCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, TRAFFICX_FILES);
				sourceAirlineCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, TRAFFICX_FILES);
			}
			else if (_config.IsTrafficGlobalChecked())
			{
				sourceAircraftCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, JF_TRAFFIC_GLOBAL_FILES);
				sourceAirlineCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, JF_TRAFFIC_GLOBAL_FILES);
			}
            else if (_config.IsWoaiChecked())
            {
                sourceAircraftCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, WORLD_OF_AI_FILES);
                sourceAirlineCfgFile  = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, WORLD_OF_AI_FILES);
            }
            else if (_config.IsUt2AiChecked())
            {
                sourceAircraftCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, UT2_FILES);
                sourceAirlineCfgFile  = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, UT2_FILES);
            }
            else if (_config.IsMtxUt2AiChecked())
            {
                sourceAircraftCfgFile = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, MTX_UT2_FILES);
                sourceAirlineCfgFile  = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, MTX_UT2_FILES);
            }
			else
				throw new StbUserException("No AI Package selected");

            // The targets have fixed names in the Version 3 data folder, whichever package was
            // chosen.
            string targetAircraftCfgFile    = _fh.GetStbAppDataFile("Aircraft.txt");
            string targetAirlineCfgFile     = _fh.GetStbAppDataFile("Airlines.txt");

			// If either target already exists, the user is asked once about both files. Answering
			// No keeps the existing files and still marks the row Complete.
			if (File.Exists(targetAircraftCfgFile) || File.Exists(targetAirlineCfgFile))
			{
				DialogResult res = MessageBox.Show( this,
                                                    "AI Configuration files already exist in STB Version 3.  Do you wish to overwrite?",
												    "STB3 Configuration", 
                                                    MessageBoxButtons.YesNo,
												    MessageBoxIcon.Question);

				if (res == DialogResult.No)
				{
            		_deployment.SetState(AiPackageStateIcon, AiPackageState, Deployment.State.Complete);
					return true;
				}
			}

            if (TraceLog.isActive) TraceLog.Write(string.Format("WizardStatus.DeployAiConfiguration() Copying {0} to {1}", sourceAircraftCfgFile,targetAircraftCfgFile));
            if (TraceLog.isActive) TraceLog.Write(string.Format("WizardStatus.DeployAiConfiguration() Copying {0} to {1}", sourceAirlineCfgFile, targetAirlineCfgFile));

            try
            {
                // Both copies overwrite their targets. If the second copy fails, the aircraft file
                // has already been replaced.
                File.Copy(sourceAircraftCfgFile, targetAircraftCfgFile, true);
                File.Copy(sourceAirlineCfgFile, targetAirlineCfgFile, true);
            }
            catch (Exception err)
            {
                _deployment.SetState(AiPackageStateIcon, AiPackageState, Deployment.State.Failed);
                Language.Dialogue("The AI Package configuration could not be deployed due to the following error:" + "\n\n" + err.ToString());
                if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployAiConfiguration() Failed, " + err.ToString());
                return false;
            }

            // The icon reflects whether both target files now exist. The return value only reports
            // that neither copy threw an exception.
            bool deploymentWorked = File.Exists(targetAircraftCfgFile) && File.Exists(targetAirlineCfgFile);
            _deployment.SetState(AiPackageStateIcon, AiPackageState, deploymentWorked);

            if (TraceLog.isActive) TraceLog.Write("< WizardStatus.DeployAiConfiguration()");
            return true;
        }
		
		/// <summary>
		/// Resets the state of the widgets related to the options in the
		/// Configure Wizard.
		/// </summary>
        private void ResetDeploymentState()
        {
            // Hides every state label and icon so each row starts blank. It then greys out the
            // labels of options that were not selected, so only chosen rows look active.
            InstallGroup.Enabled = false;
            Ut2StateLabel.Visible = false;
            StbSimPluginStateLabel.Visible = false;
            ViewAiStateLabel.Visible = false;
            AiPackageState.Visible = false;
            RemoteSimConnectionState.Visible = false;
            AirportDatabaseStateLabel.Visible = false;
            UpgradeIconsStateLabel.Visible = false;

            Ut2StateIcon.Visible = false;
            StbSimPluginStateIcon.Visible = false;
            ViewAiStateIcon.Visible = false;
            AiPackageStateIcon.Visible = false;
            RemoteSimConnectionStateIcon.Visible = false;
            AirportDatabaseStateIcon.Visible = false;
            UpgradeIconsStateIcon.Visible = false;

            // The remote row's label is enabled whenever the mode page does not report a local
            // simulator.
            if (!_mode.IsSimLocal())
                RemoteSimConnectionLabel.Enabled = true;
            else
                RemoteSimConnectionLabel.Enabled = false;

            if (_config.IsUt2Checked())
                Ut2Label.Enabled = true;
            else
                Ut2Label.Enabled = false;

            if (_config.IsSimPluginChecked())
                StbSimPluginLabel.Enabled = true;
            else
                StbSimPluginLabel.Enabled = false;

            if (_config.IsAiCameraChecked())
                ViewAiLabel.Enabled = true;
            else
                ViewAiLabel.Enabled = false;

            if (_config.IsAiConfigChecked())
                AiPackageLabel.Enabled = true;
            else
                AiPackageLabel.Enabled = false;

            if (_config.IsCompileChecked())
                AirportDatabaseLabel.Enabled = true;
            else
                AirportDatabaseLabel.Enabled = false;

            if (_config.IsUpgradeIconsChecked())
                UpgradeIconsLabel.Enabled = true;
            else
                UpgradeIconsLabel.Enabled = false;
        }

		/// <summary>
		/// Handles the FINISH button being pressed indicating successful
		/// completion of the wizard.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FinishedButton_Click(object sender, EventArgs e)
		{
			// _lastClick is set before Close so that FormClosing sees Finished and shows the
			// closing message.
			_lastClick = WizardBase.ButtonClick.Finished;
			Close();
		}


        /// <summary>
        /// Checks if there are files in this installation's STB V2 application and data folders.
        /// If they exist, it queries user for permission from User to overwrite.
        /// </summary>
        private void ImportFromStbV2()
        {
            // Without a Version 2 data folder nothing is imported, and the settings conversion is
            // skipped as well.
            if (!Directory.Exists(_v2AppDataFolder))
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("WizardStatus.ImportFromStbV2: V2 App Data Folder {0} not found.  No import will take place.", _v2AppDataFolder));
                return;
            }

            // Create list of files to import
            string files = "";
            string callsignOverride = "CallsignOverrides.txt";
            if (V2FileExistsInV3(callsignOverride)) files += callsignOverride + "\n";

            // The language file names for the three locales come from Language.getNLSFileName, so
            // the same names are used for both the check and the import.
            string language_enUS = Language.getNLSFileName("ColumnHeadings.txt", "en-US");
            if (V2FileExistsInV3(language_enUS)) files += language_enUS + "\n";

            string language_enGB = Language.getNLSFileName("ColumnHeadings.txt", "en-GB");
            if (V2FileExistsInV3(language_enGB)) files += language_enGB + "\n";

            string language_svSE = Language.getNLSFileName("ColumnHeadings.txt", "sv-SE");
            if (V2FileExistsInV3(language_svSE)) files += language_svSE + "\n";

            string settings = "settings.txt";
            if (V2FileExistsInV3(settings)) files += settings + "\n";

            // Query user to overwrite
            bool overwrite = false;
            // One Yes/No answer applies to every file. If no Version 3 copies exist, overwrite
            // stays false, but nothing needs overwriting, so every Version 2 file present is
            // copied.
            if (files != "")
            {
                string msg = "The following files already exist in STB Version 3:\n\n";
                msg += files;
                msg += "\nDo you wish to overwrite them with data imported from STB Version 2?";

				DialogResult res = MessageBox.Show(this, msg, "STB3", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (res == DialogResult.Yes)
					overwrite = true;
            }
            if (TraceLog.isActive) TraceLog.Write("WizardStatus.ImportFromStbV2: Overwrite V3 files is " + overwrite);


            // settings.txt is not copied here. StbSettings.ConvertV2ToV3 handles it using the same
            // overwrite choice.
            Import(callsignOverride, overwrite);
            Import(language_enUS, overwrite);
            Import(language_enGB, overwrite);
            Import(language_svSE, overwrite);

            StbSettings settingsObj = new StbSettings();
            settingsObj.ConvertV2ToV3(overwrite);

        }

        private bool V2FileExistsInV3(string file)
        {
            // Checks the Version 3 location of the file, not the Version 2 one.
            string path = _fh.GetStbAppDataFile(file);
            return (File.Exists(path));
        }

        private void Import(string file, bool overwrite)
        {
            // The source path is the Version 2 folder plus a backslash plus the file name. The
            // target is the same name in the Version 3 data folder.
            string source = _v2AppDataFolder + @"\" + file;
            string target = _fh.GetStbAppDataFile(file);
            try
            {
                if (!File.Exists(source))
                {
                    if (TraceLog.isActive) TraceLog.Write(string.Format("WizardStatus.Import: Source file {0} does not exist and cannot be imported.", source));
                    return;
                }
                // An existing target is kept unless overwrite was granted. A missing source is
                // skipped quietly, with only a trace entry.
                if ((!overwrite) && (File.Exists(target)))
                {
                    if (TraceLog.isActive) TraceLog.Write(string.Format("WizardStatus.Import: Target file {0} already exists.  Source file {1} cannot be imported.", target, source));
                    return;
                }
                File.Copy(source, target, true);
                if (TraceLog.isActive) TraceLog.Write(string.Format("WizardStatus.Import: Copied {0} to {1}", source, target));
            }
            catch (Exception er)
            {
                // Errors are shown and not rethrown, so the caller moves on to the next file and
                // the wizard keeps going.
                Language.Dialogue(string.Format("An error occurred while importing STB Version 2 file:\n{0} to: \n{1}.  The first timSTBrd will continue configuring STB Version 3 without using the file that caused the problem.  The full details concerning the error are:\n\n{2}", source, target, er));
            }
        }

		/// <summary>
		/// Handles the PREVIOUS button being pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PreviousButton_Click(object sender, EventArgs e)
		{
			// _lastClick is set before Close, so FormClosing skips the closing message. Clearing
			// _hasActivatedOnce makes the next showing of this form run Deploy again.
			_lastClick = WizardBase.ButtonClick.Previous;
            Close();
			_hasActivatedOnce = false;
		}

		/// <summary>
		/// Asks the user to confirm the closing the wizard by clicking
		/// the X, Alt+F4, or the ESC key after the wizard has completed
		/// its deployment.  The prompt is not necessary if the 
		/// Previous button was used to invoke closing the wizard.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WizardStatus_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// While FinishedButton is disabled, every close attempt is cancelled with a warning.
			// This includes the title-bar X, Alt+F4 and ESC.
			if (FinishedButton.Enabled == false)
			{
                string msg = "Please wait for the STB Airport Database Compilation to complete before closing the configuration wizard.";
				MessageBox.Show( this, msg, 
					             "SuperTrafficBoard", 
					             MessageBoxButtons.OK, 
					             MessageBoxIcon.Exclamation);

				e.Cancel = true;
				return;
			}

			// Any close other than through Previous shows the closing message, including closes
			// from the title bar.
			if (_lastClick != WizardBase.ButtonClick.Previous)
				PresentClosingMsg("STB");
		}

		/// <summary>
		/// Fires when the wizard is first displayed.  This is an indication to
		/// start the deployment process.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WizardStatus_Activated(object sender, System.EventArgs e)
		{
			// Activated fires each time the form regains focus, so this flag makes Deploy run only
			// on the first activation of each showing.
			if (_hasActivatedOnce == false)
			{
				_hasActivatedOnce = true;
				Deploy();
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here, and only when disposing is
            // true. The base class then performs its own clean-up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
