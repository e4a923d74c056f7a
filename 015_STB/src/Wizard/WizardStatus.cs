/*
 * Runs the final page of a configuration wizard: when the form is first activated it performs
 * every deployment step the user picked on earlier pages and shows a state icon and label for each
 * row of the status group. Deploy drives the sequence: it imports STB Version 2 data, then runs
 * remote connection, UT2, simulator plug-in, camera, AI package, icon upgrade and airport database
 * steps in a fixed order. Each failed step clears the shared success flag without stopping later
 * steps. Restart notices, tool tips and the Previous/Finished buttons record how the user leaves.
 * The activation guard is reset when the user goes back, so the next visit deploys again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SimCustom;
using STB.SharedComponents;


namespace Wizard
{
	/// <summary>
	/// Displays install status and notification of completion.
	/// </summary>
	public class WizardStatus : WizardStatusBase
	{
		/// <summary>
		/// Package file names, each joined with AIRCRAFT_PREFIX or AIRLINES_PREFIX under
		/// SOURCE_FOLDER; for example ORBX_FILES gives "Samples\Aircraft_ORBX.txt" and
		/// "Samples\Airlines_ORBX.txt".
		/// </summary>
		private const string MTX_FILES		= "MyTrafficX_Pro.txt";
		private const string TRAFFICX_FILES = "JFTrafficX_360.txt";
		private const string ORBX_FILES		= "ORBX.txt";
		private const string WORLD_OF_AI_FILES = "WOAI.txt";
		private const string UT2_FILES			= "UT2.txt";
		private const string MTX_UT2_FILES		= "MTX_UT2.txt";

		private const string AIRCRAFT_PREFIX		= "Aircraft_";
		private const string AIRLINES_PREFIX		= "Airlines_";

		/// <summary>
		/// Relative folder, so the joined source paths resolve against the process's current
		/// directory when File.Copy runs.
		/// </summary>
		private const string SOURCE_FOLDER	= "Samples";

		/// <summary>
		/// Set only by NotifyUserToRestartStb, which runs only after the remote configuration is
		/// newly deployed, not when it was already in place.
		/// </summary>
		private bool _stbRestartRequired	= false;
		/// <summary>
		/// Guards WizardStatus_Activated so Deploy runs once per forward visit;
		/// PreviousButton_Click clears it.
		/// </summary>
		private bool _hasActivatedOnce		= false;

		private STB.SharedComponents.FileHelper		_fh						= null;
		private WizardConfigurator					_config					= null;
		private WizardModeSelector					_mode					= null;
		private WizardRemoteConnection				_remoteCon				= null;
		/// <summary>
		/// Field initializer, so the Version 2 folder is resolved before the constructor body runs;
		/// ImportFromStbV2 and Import both read it.
		/// </summary>
		private string								_v2AppDataFolder		= FileHelper.GetV2AppDataFolder();

		/// <summary>
		/// Read by the caller after the form closes to decide whether STB must be restarted.
		/// </summary>
		public bool restartRequired
		{
			get { return _stbRestartRequired; }
		}

		public bool hasActivatedOnce
		{
			get { return _hasActivatedOnce; }
		}

		/// <summary>
		/// Main widget for displaying and interacting with the configuration wizard.
		/// </summary>
		/// <param name="config">WizardConfigurator instance.</param>
		/// <param name="mode">WizardModeSelectore instance.</param>
		/// <param name="remoteCon">WizardRemoteConnection instance.</param>
		public WizardStatus(WizardConfigurator config, WizardModeSelector mode, WizardRemoteConnection remoteCon)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> WizardStatus.ctor()");
			}

			// Inject dependencies.
			_config			= config;
			_mode			= mode;
			_remoteCon		= remoteCon;

			// InitializeComponent must come first: ConfigureProxies, CreateToolTips and
			// HideUt2Widget all read controls it creates, which are null before it.
			InitializeComponent();
			ConfigureProxies();
			CreateToolTips();

			Traffic_Board.ClientConfigFile config2 = Traffic_Board.ClientConfigFile.Instance;
			// When UT2 is unsupported its row is removed before the form is shown, so Deploy's UT2
			// step still depends only on the configurator checkbox.
			if (!config2.isUt2Supported)
			{
				HideUt2Widget();
			}

			// Get the global file helper instance.
			_fh = FileHelper.Instance;

			if (TraceLog.isActive)
			{
				TraceLog.Write("WizardStatus.ctor(): FileHelper instance is type: " + _fh.ToString());
			}

			// Both restart icons get the same system information image but stay hidden until
			// NotifyUserToRestartSim or NotifyUserToRestartStb reveals them.
			RestartSimIcon.Image	= SystemIcons.Information.ToBitmap();
			RestartStbIcon.Image	= SystemIcons.Information.ToBitmap();

			if (TraceLog.isActive)
			{
				TraceLog.Write("< WizardStatus.ctor()");
			}
		}

		/// <summary>
		/// Removes the UT2 row and closes the gap: every row below it moves up 33 pixels and the
		/// group shrinks by 33. The remote connection and AI package rows sit above UT2 and stay
		/// put. For example StbSimPluginLabel moves from Y 128 to 95 and InstallGroup's height goes
		/// from 259 to 226.
		/// </summary>
		private void HideUt2Widget()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> WizardStatus.HideUt2Widget()");
			}
			Ut2StateIcon.Visible		= false;
			Ut2StateLabel.Visible		= false;
			Ut2Label.Visible			= false;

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

			// Size is rebuilt as a whole because Size is a struct, so setting its Height member
			// directly on the property would not compile.
			InstallGroup.Size = new Size(InstallGroup.Width, InstallGroup.Height - 33);
			if (TraceLog.isActive)
			{
				TraceLog.Write("< WizardStatus.HideUt2Widget()");
			}
		}

		/// <summary>
		/// Keeps X and subtracts 33 from Y; callers must pass every control of each row, or that
		/// row's parts end up misaligned.
		/// </summary>
		private void ShiftWidgetUp(Control widget)
		{
			widget.Location = new Point(widget.Location.X, widget.Location.Y - 33);
		}

		/// <summary>
		/// Placeholder {0} is the host UT2 already sends to and {1} the one the local STB needs;
		/// with "PC1" and "PC2" the Yes line reads "send data to this computer (PC2)".
		/// </summary>
		protected override string GetUt2StbNameConflictMsg(string incumbantStbPc, string updatedStbPc)
		{
			string msg = string.Format("UT2 appears to be configured to send data to another STB running on a separate computer" +
										":\n\n" +
										"Existing UT2 configuration value: {0}" + Environment.NewLine +
										"Value required for local STB: {1}" + Environment.NewLine + Environment.NewLine +
										"Do you want to reconfigure UT2 to send data to STB running on this computer?" + Environment.NewLine + Environment.NewLine +
										"- Click 'Yes' to send data to this computer ({1})." + Environment.NewLine +
										"- Click 'No' to use the existing UT2 configuration value ({0})",
										incumbantStbPc,
										updatedStbPc);
			return msg;
		}

		/// <summary>
		/// Disabling both buttons also blocks closing the form, because WizardStatus_FormClosing
		/// cancels any close while FinishedButton is disabled.
		/// </summary>
		protected override void SetButtonState(bool enabled)
		{
			PreviousButton.Enabled = enabled;
			FinishedButton.Enabled = enabled;
		}

		protected override bool IsSimPluginChecked()
		{
			return _config.IsSimPluginChecked();
		}

		/// <summary>
		/// Copies this form's controls into the inherited fields so the shared base logic updates
		/// these widgets; it must run after InitializeComponent or those fields stay null.
		/// </summary>
		protected override void ConfigureProxies()
		{
			_airportDatabaseStateIcon	= AirportDatabaseStateIcon;
			_airportDatabaseStateLabel	= AirportDatabaseStateLabel;
			_ut2StateIcon				= Ut2StateIcon;
			_ut2StateLabel				= Ut2StateLabel;
			_stbPluginStateLabel		= StbSimPluginStateLabel;
			_stbPluginStateIcon			= StbSimPluginStateIcon;
			_viewAiStateIcon			= ViewAiStateIcon;
			_viewAiStateLabel			= ViewAiStateLabel;
		}

		/// <summary>
		/// Shows the restart notice and fills in the detected simulator name, replacing the
		/// designer text "Restart Sim".
		/// </summary>
		protected override void NotifyUserToRestartSim()
		{
			RestartSimIcon.Visible = true;
			RestartSimMsg.Visible = true;

			RestartSimMsg.Text = string.Format("Please restart {0} if it is running.",
				FlightSimulator.GetSimulatorName());
		}

		/// <summary>
		/// One ToolTip instance serves every control: it hides after 5000 ms and waits 1000 ms
		/// before showing again when the pointer moves to another control.
		/// </summary>
		private void CreateToolTips()
		{
			ToolTip toolTip = new ToolTip();
			toolTip.AutoPopDelay = 5000;
			toolTip.ReshowDelay = 1000;

			// Simulator Plugin label name changes depending on the detected simulator presence and
			// the appropriate tool tip must be used.
			string simName = FlightSimulator.GetSimulatorName();
			// The simulator name is passed as a parameter array so the localised plug-in and
			// camera texts can include it.
			string[] parms = new string[] { simName };

			string msg = Language.GetNLSText(Language.STRING_KEYS.TOOLTIP_STATUS_BOX_SIM_PLUGIN, parms);
			toolTip.SetToolTip(this.StbSimPluginStateLabel, msg);
			toolTip.SetToolTip(this.StbSimPluginLabel, msg);

			// VIEW.AI camera name changes depending on the detected simulator presence and
			// the appropriate tool tip must be used.
			msg = Language.GetNLSText(Language.STRING_KEYS.TOOLTIP_STATUS_BOX_VIEW_AI, parms);
			toolTip.SetToolTip(this.ViewAiLabel, msg);
			toolTip.SetToolTip(this.ViewAiStateLabel, msg);

			// Airport database tool tip.
			msg = Language.GetNLSText(Language.STRING_KEYS.TOOLTIP_STATUS_BOX_AIRPORT_DATABASE);
			toolTip.SetToolTip(this.AirportDatabaseStateLabel, msg);
			toolTip.SetToolTip(this.AirportDatabaseLabel, msg);

			// Status box tool tip.
			msg = "Describes the progress of each item requiring configuration.";
			toolTip.SetToolTip(this.InstallGroup, msg);

			// Upgrade icons tool tip.
			msg = "Renames STB Desktop Icon and Start Menu Group from V3.1 to V3.2";
			toolTip.SetToolTip(this.UpgradeIconsLabel, msg);
			toolTip.SetToolTip(this.UpgradeIconsStateLabel, msg);

			// UT2 tool tip.
			msg = "Configures UT2 to send flight data to STB.";
			toolTip.SetToolTip(this.Ut2Label, msg);
			toolTip.SetToolTip(this.Ut2StateLabel, msg);

			// AI package tool tip.
			msg = "Installs aircraft and airline configuration files according to the selected AI package.";
			toolTip.SetToolTip(this.AiPackageState, msg);
			toolTip.SetToolTip(this.AiPackageLabel, msg);

			// Restart sim tool tip

			msg = string.Format("Ignore this message if you are installing STB on a separate computer to {0}.", simName);

			toolTip.SetToolTip(this.RestartSimIcon, msg);
			toolTip.SetToolTip(this.RestartSimMsg, msg);

			// Cancel button tool tip.
			msg = "Click Cancel and the Configuration Wizard will be shown again, next time STB is started.";
			toolTip.SetToolTip(this.FinishedButton, msg);
		}

		/// <summary>
		/// Brings the remote simulator connection into place and reports it on its row. It saves
		/// the SimConnect client file if needed, then asks the deployer whether the configuration
		/// is already present, whether it can be deployed, and finally deploys it. Every false
		/// return first marks the row FAILED and shows a modal error. Only a fresh deployment asks
		/// for an STB restart.
		/// </summary>
		private bool DeployRemoteConnectionConfig()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> WizardStatus.DeployRemoteConnectionConfig");
			}

			// Harmless to repeatedly show this one so don't wait for it to be done completly before continuing.
			_deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.DEPLOYING);

			string errMsg = null;

			// The save is attempted only when the remote connection object reports pending
			// changes; otherwise the existing file is used as is.
			if (_remoteCon.SimConnectRequiresSave())
			{
				bool isSaved = _remoteCon.SaveSimConnectCfg();

				if (!isSaved)
				{
					errMsg = "Unable to save changes to the Simconnect client configuration file.  " +
							"The remote simulator configuration is not successful.";

					_deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.FAILED);
					MessageBox.Show(this, errMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);

					if (TraceLog.isActive)
					{
						TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Failed, " + errMsg);
					}
					return false;
				}
			}

			// Any exception from building the deployer is caught and shown in full, so a bad
			// remote setup fails this row without stopping Deploy.
			StbExeConfigDeployer deployer = null;

			try
			{
				deployer = _remoteCon.GetStbExeConfigDeployer();
			}
			catch (Exception ex)
			{
				errMsg = "The remote simulator configuration could not be completeted due to the following error:\n\n" +
						ex.ToString();

				_deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.FAILED);
				MessageBox.Show(this, errMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);

				if (TraceLog.isActive)
				{
					TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Failed, " + ex.ToString());
				}
				return false;
			}

			// An already deployed configuration ends as DONE without NotifyUserToRestartStb, so
			// restartRequired stays false on this path.
			if (deployer.IsDeployed())
			{
				_deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.DONE);

				if (TraceLog.isActive)
				{
					TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Deployed.");
				}
				return true;
			}

			// The default text is set before the ref calls, so a deployer that leaves errMsg
			// untouched still yields a readable error box.
			errMsg = "Unable to determine why the remote configuration could not be deployed.";

			// It isn't already deployed.  Can it be deployed?
			if (!deployer.IsDeployable(ref errMsg))
			{
				// Nope.
				_deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.FAILED);
				MessageBox.Show(this, errMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);

				if (TraceLog.isActive)
				{
					TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Undeployable.");
				}
				return false;
			}

			// Yes so try to deploy it.
			if (deployer.Deploy(ref errMsg))
			{
				_deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.DONE);
				NotifyUserToRestartStb();

				if (TraceLog.isActive)
				{
					TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Complete.");
				}
				return true;
			}

			_deployment.SetState(RemoteSimConnectionStateIcon, RemoteSimConnectionState, Deployment.State.FAILED);
			MessageBox.Show(this, errMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);

			if (TraceLog.isActive)
			{
				TraceLog.Write("< WizardStatus.DeployRemoteConnectionConfig: Failed.");
			}
			return false;
		}

		/// <summary>
		/// Shows the restart notice and sets the flag that the restartRequired property exposes.
		/// </summary>
		private void NotifyUserToRestartStb()
		{
			RestartStbIcon.Visible = true;
			RestartStbText.Visible = true;
			_stbRestartRequired = true;
		}

		/// <summary>
		/// Renames existing desktop shortcuts and start menu group to conform with V3.2.
		/// </summary>
		/// <returns>True when upgrade is successful, false otherwise.</returns>
		private bool DeployIconUpgrade()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> WizardStatus.DeployIconUpgrade()");
			}

			// Unlike the remote step, an already deployed upgrade goes straight to DONE without
			// passing through DEPLOYING.
			ShortcutUpdateDeployer deployer = new ShortcutUpdateDeployer();

			// Is already deployed?
			string msg = null;
			if (deployer.IsDeployed())
			{
				_deployment.SetState(UpgradeIconsStateIcon, UpgradeIconsStateLabel, Deployment.State.DONE);

				if (TraceLog.isActive)
				{
					TraceLog.Write("< WizardStatus.DeployIconUpgrade() Already deployed.");
				}
				return true;
			}

			// No so try to deploy.
			_deployment.SetState(UpgradeIconsStateIcon, UpgradeIconsStateLabel, Deployment.State.DEPLOYING);
			// msg stays null unless Deploy fills it, and it becomes the body of the error box on
			// failure.
			bool isDeployed = deployer.Deploy(ref msg);

			if (!isDeployed)
			{
				_deployment.SetState(UpgradeIconsStateIcon, UpgradeIconsStateLabel, Deployment.State.FAILED);
				MessageBox.Show(this, msg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);

				if (TraceLog.isActive)
				{
					TraceLog.Write("< WizardStatus.DeployIconUpgrade() False");
				}
				return false;
			}
			_deployment.SetState(UpgradeIconsStateIcon, UpgradeIconsStateLabel, Deployment.State.DONE);

			if (TraceLog.isActive)
			{
				TraceLog.Write("< WizardStatus.DeployIconUpgrade() True");
			}

			return true;
		}


		/// <summary>
		/// Invoke all of the configuration deployment submodules.
		/// </summary>
		private void Deploy()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> WizardStatus.Deploy()");
			}

			// Until proven otherwise.
			_isDeployedSuccessfully = true;

			// ResetDeploymentState disables InstallGroup, so it is enabled again straight
			// afterwards for the results to show.
			ResetDeploymentState();
			InstallGroup.Enabled = true;

			// Runs on every Deploy, whatever was selected, and before any other step, so imported
			// Version 2 files are in place first.
			ImportFromStbV2();
			if (_mode.IsSimRemote())
			{
				if (!DeployRemoteConnectionConfig())
				{
					_isDeployedSuccessfully = false;
				}
			}

			// The UT2 configuration MUST be done after the remote configuration because it
			// relies on a situation that is created while deploying the remote configuration - namely
			// the IP Address to use is placed into the ClientConfigFile.  In short WizardUt2Configuration is
			// order dependent.
			if (_config.IsUt2Checked())
			{
				// UT2 is always pointed at "localhost" here.
				if (!DeployUt2("localhost"))
				{
					_isDeployedSuccessfully = false;
				}
			}
			if (_config.IsSimPluginChecked())
			{
				if (!DeploySimPlugin())
				{
					_isDeployedSuccessfully = false;
				}
			}
			if (_config.IsAiCameraChecked())
			{
				if (!DeployViewAiCamera())
				{
					_isDeployedSuccessfully = false;
				}
			}

			if (_config.IsAiConfigChecked())
			{
				if (!DeployAiConfiguration())
				{
					_isDeployedSuccessfully = false;
				}
			}

			if (_config.IsUpgradeIconsChecked())
			{
				if (!DeployIconUpgrade())
				{
					_isDeployedSuccessfully = false;
				}
			}

			// The order of the next two methods (DeploySimPlugin and MakeRunways) is important.
			// Manipulating the runways requires a particular set of SimConnect messages which
			// seem to be sent out of the correct sequence if the simPlugin is installed after
			// the compile of the airportDatabase.
			if (_config.IsCompileChecked())
			{
				if (!MakeRunways())
				{
					_isDeployedSuccessfully = false;
				}
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("< WizardStatus.Deploy()");
			}
		}

		/// <summary>
		/// Installs AI configuration files for the selected AI package.
		/// </summary>
		/// <returns>True if deployment was successful, false otherwise.</returns>
		private bool DeployAiConfiguration()
		{
			// Copies the aircraft and airline files of the first selected package into the STB
			// data folder. Packages are tested in a fixed order and the first match wins; with
			// none selected it throws StbUserException, which is not caught here. Declining to
			// overwrite still counts as success, and any copy exception marks the row FAILED and
			// returns false.
			if (TraceLog.isActive)
			{
				TraceLog.Write("> WizardStatus.DeployAiConfiguration()");
			}

			// A return of true is specified on the next two just to be defensive.  In fact the
			// calling code checks for no-AI support and does not even call this method if that
			// situation exists.

			if (_config.IsNoAiPackageChecked())
			{
				_deployment.SetState(AiPackageStateIcon, AiPackageState, Deployment.State.DONE);
				if (TraceLog.isActive)
				{
					TraceLog.Write("< WizardStatus.DeployAiConfiguration() None Package Selected.");
				}
				return true;
			}

			// This is a bit of no-op. The user did not check the Ai package one.  Defensively handle it.
			if (!_config.IsAiConfigChecked())
			{
				AiPackageLabel.Enabled = false;

				if (TraceLog.isActive)
				{
					TraceLog.Write("< WizardStatus.DeployAiConfiguration() AI Deployment unchecked.");
				}

				return true;
			}
			// Re-enabled here because the unchecked branch above disables the label.
			AiPackageLabel.Enabled = true;

			_deployment.SetState(AiPackageStateIcon, AiPackageState, Deployment.State.DEPLOYING);

			// Calculate full source paths for the AI config files.
			// These will reside under |<STB_INSTALL_ROOT>|\Samples\
			string sourceAi			= null;
			string sourceAirlines	= null;

			if (_config.IsMtxAiChecked())
			{
				sourceAi = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, MTX_FILES);
				sourceAirlines = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, MTX_FILES);
			}
			else if (_config.IsOrbxChecked())
			{
				sourceAi = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, ORBX_FILES);
				sourceAirlines = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, ORBX_FILES);
			}
			else if (_config.IsTrafficXChecked())
			{
				sourceAi = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, TRAFFICX_FILES);
				sourceAirlines = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, TRAFFICX_FILES);
			}
			else if (_config.IsWoaiChecked())
			{
				sourceAi = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, WORLD_OF_AI_FILES);
				sourceAirlines = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, WORLD_OF_AI_FILES);
			}
			else if (_config.IsUt2AiChecked())
			{
				sourceAi = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, UT2_FILES);
				sourceAirlines = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, UT2_FILES);
			}
			else if (_config.IsMtxUt2AiChecked())
			{
				sourceAi = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRCRAFT_PREFIX, MTX_UT2_FILES);
				sourceAirlines = string.Format("{0}\\{1}{2}", SOURCE_FOLDER, AIRLINES_PREFIX, MTX_UT2_FILES);
			}
			else
			{
				// This exception leaves Deploy and the Activated handler uncaught, so later steps
				// such as the icon upgrade and airport database are skipped.
				throw new StbUserException("No AI Package selected");
			}

			// Calculate AI file targets.
			string targetAi = _fh.GetStbAppDataFile("Aircraft.txt");
			// Targets are fixed names, so every package overwrites the same two files.
			string targetAirlines = _fh.GetStbAppDataFile("Airlines.txt");

			// Overwrite existing?
			if (File.Exists(targetAi) || File.Exists(targetAirlines))
			{
				DialogResult result = MessageBox.Show(this, "AI Configuration files already exist in STB Version 3.  Do you wish to overwrite?",
					"STB3 Configuration",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);

				// No so nothing to do here.
				if (result == DialogResult.No)
				{
					_deployment.SetState(AiPackageStateIcon, AiPackageState, Deployment.State.DONE);
					// Declining leaves the existing files untouched and still shows DONE.
					return true;
				}
			}

			// Yes so copy them.
			if (TraceLog.isActive)
			{
				TraceLog.Write(string.Format("WizardStatus.DeployAiConfiguration() Copying {0} to {1}",
					sourceAi, targetAi));

				TraceLog.Write(string.Format("WizardStatus.DeployAiConfiguration() Copying {0} to {1}",
					sourceAirlines, targetAirlines));
			}

			try
			{
				// Overwrite is true because the user has already agreed above; if the first copy
				// succeeds and the second throws, the aircraft file is already replaced.
				File.Copy(sourceAi, targetAi, true);
				File.Copy(sourceAirlines, targetAirlines, true);
			}
			catch (Exception ex)
			{
				_deployment.SetState(AiPackageStateIcon, AiPackageState, Deployment.State.FAILED);
				Language.Dialogue("The AI Package configuration could not be deployed due to the following error:\n\n" + ex.ToString());

				if (TraceLog.isActive)
				{
					TraceLog.Write("< WizardStatus.DeployAiConfiguration() Failed, " + ex.ToString());
				}

				return false;
			}

			// Copy successful?
			bool success = (File.Exists(targetAi) && File.Exists(targetAirlines));

			// The existence check decides only the state shown; the method returns true whenever
			// both copies finish without an exception.
			_deployment.SetState(AiPackageStateIcon, AiPackageState, success);

			if (TraceLog.isActive)
			{
				TraceLog.Write("< WizardStatus.DeployAiConfiguration()");
			}

			return true;
		}

		/// <summary>
		/// Clear status.
		/// </summary>
		private void ResetDeploymentState()
		{
			// Since there are several status groups, this one is not enabled until we get
			// to deployment.
			InstallGroup.Enabled = false;

			// Every state label and icon is hidden so only the steps that run in this pass show a
			// result.
			Ut2StateLabel.Visible					= false;
			StbSimPluginStateLabel.Visible			= false;
			ViewAiStateLabel.Visible				= false;
			AiPackageState.Visible					= false;
			RemoteSimConnectionState.Visible		= false;
			AirportDatabaseStateLabel.Visible		= false;
			UpgradeIconsStateLabel.Visible			= false;

			Ut2StateIcon.Visible					= false;
			StbSimPluginStateIcon.Visible			= false;
			ViewAiStateIcon.Visible					= false;
			AiPackageStateIcon.Visible				= false;
			RemoteSimConnectionStateIcon.Visible	= false;
			AirportDatabaseStateIcon.Visible		= false;
			UpgradeIconsStateIcon.Visible			= false;

			// Gray out the non-actionable widgets.

			if (!_mode.IsSimLocal())
			{
				// The remote row is active for any mode other than local, which matches Deploy
				// running that step when IsSimRemote is true.
				RemoteSimConnectionLabel.Enabled = true;
			}
			else
			{
				RemoteSimConnectionLabel.Enabled = false;
			}

			if (_config.IsUt2Checked())
			{
				Ut2Label.Enabled = true;
			}
			else
			{
				Ut2Label.Enabled = false;
			}

			if (_config.IsSimPluginChecked())
			{
				StbSimPluginLabel.Enabled = true;
			}
			else
			{
				StbSimPluginLabel.Enabled = false;
			}

			if (_config.IsAiCameraChecked())
			{
				ViewAiLabel.Enabled = true;
			}
			else
			{
				ViewAiLabel.Enabled = false;
			}

			if (_config.IsAiConfigChecked())
			{
				AiPackageLabel.Enabled = true;
			}
			else
			{
				AiPackageLabel.Enabled = false;
			}

			if (_config.IsCompileChecked())
			{
				AirportDatabaseLabel.Enabled = true;
			}
			else
			{
				AirportDatabaseLabel.Enabled = false;
			}

			if (_config.IsUpgradeIconsChecked())
			{
				UpgradeIconsLabel.Enabled = true;
			}
			else
			{
				UpgradeIconsLabel.Enabled = false;
			}
		}

		/// <summary>
		/// WizardStatus FinishedButton clicked.  Notify WizardStateMachine.
		/// </summary>
		/// <param name="sender">Standard usage.</param>
		/// <param name="e">Standard usage.</param>
		private void FinishedButton_Click(object sender, EventArgs e)
		{
			// The recorded click is checked in WizardStatus_FormClosing, so it must be set before
			// Close raises FormClosing.
			_lastClick = ButtonClick.FINISHED;
			this.Close();
		}

		/// <summary>
		/// Imports the user data files of STB Version 2, asking first whether existing Version 3 files
		/// may be overwritten.
		/// </summary>
		private void ImportFromStbV2()
		{
			// Returns quietly when there is no Version 2 folder, so a fresh install sees no import
			// prompt.
			if (!Directory.Exists(_v2AppDataFolder))
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("WizardStatus.ImportFromStbV2: V2 App Data Folder {0} not found.  No import will take place.",
						_v2AppDataFolder));
				}
				return;
			}

			// Collect the files that already exist in Version 3.
			string existingFiles = "";

			// Builds a newline-separated list of Version 3 files that would be replaced; if
			// CallsignOverrides.txt and settings.txt exist it becomes
			// "CallsignOverrides.txt\nsettings.txt\n".
			if (V2FileExistsInV3("CallsignOverrides.txt"))
			{
				existingFiles = string.Format("{0}{1}\n", existingFiles, "CallsignOverrides.txt");
			}

			string usHeadings = Language.getNLSFileName("ColumnHeadings.txt", "en-US");
			if (V2FileExistsInV3(usHeadings))
			{
				existingFiles = string.Format("{0}{1}\n", existingFiles, usHeadings);
			}

			string gbHeadings = Language.getNLSFileName("ColumnHeadings.txt", "en-GB");
			if (V2FileExistsInV3(gbHeadings))
			{
				existingFiles = string.Format("{0}{1}\n", existingFiles, gbHeadings);
			}

			string seHeadings = Language.getNLSFileName("ColumnHeadings.txt", "sv-SE");
			if (V2FileExistsInV3(seHeadings))
			{
				existingFiles = string.Format("{0}{1}\n", existingFiles, seHeadings);
			}

			if (V2FileExistsInV3("settings.txt"))
			{
				existingFiles = string.Format("{0}{1}\n", existingFiles, "settings.txt");
			}

			// Stays false when no Version 3 file exists (no prompt is shown) or the user answers
			// No, so existing files are then kept.
			bool overwrite = false;

			if (existingFiles != "")
			{
				string msg = string.Format("The following files already exist in STB Version 3:\n\n{0}\nDo you wish to overwrite them with data imported from STB Version 2?",
					existingFiles);

				DialogResult result = MessageBox.Show(this, msg, "STB3", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					overwrite = true;
				}
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("WizardStatus.ImportFromStbV2: Overwrite V3 files is " + overwrite);
			}

			// settings.txt is not copied here; the same overwrite answer goes to
			// StbSettings.ConvertV2ToV3 instead.
			Import("CallsignOverrides.txt", overwrite);
			Import(usHeadings, overwrite);
			Import(gbHeadings, overwrite);
			Import(seHeadings, overwrite);

			Traffic_Board.StbSettings settings = new Traffic_Board.StbSettings();
			settings.ConvertV2ToV3(overwrite);
		}

		/// <summary>
		/// Checks the Version 3 location under the same file name the Version 2 file has.
		/// </summary>
		private bool V2FileExistsInV3(string file)
		{
			string target = _fh.GetStbAppDataFile(file);
			return File.Exists(target);
		}

		/// <summary>
		/// Copies a single file from the STB Version 2 data folder to the Version 3 data folder.
		/// </summary>
		/// <param name="file">Name of the file to import.</param>
		/// <param name="overwrite">True to replace an existing Version 3 file.</param>
		private void Import(string file, bool overwrite)
		{
			// The source is the Version 2 folder joined with the bare file name, and the target is
			// the same name in the Version 3 data folder.
			string source = string.Format("{0}\\{1}", _v2AppDataFolder, file);
			string target = _fh.GetStbAppDataFile(file);

			try
			{
				// A missing source is only logged, so the user's Version 2 install may lack any of
				// these files.
				if (!File.Exists(source))
				{
					if (TraceLog.isActive)
					{
						TraceLog.Write(string.Format("WizardStatus.Import: Source file {0} does not exist and cannot be imported.", source));
					}
					return;
				}

				if (!overwrite && File.Exists(target))
				{
					if (TraceLog.isActive)
					{
						TraceLog.Write(string.Format("WizardStatus.Import: Target file {0} already exists.  Source file {1} cannot be imported.",
							target, source));
					}
					return;
				}

				// Overwrite is true here because the check above has already stopped the copy when
				// the target exists and overwriting was declined.
				File.Copy(source, target, true);

				if (TraceLog.isActive)
				{
					TraceLog.Write(string.Format("WizardStatus.Import: Copied {0} to {1}", source, target));
				}
			}
			catch (Exception ex)
			{
				// The error is shown and swallowed so the remaining imports and the rest of Deploy
				// still run.
				Language.Dialogue(string.Format("An error occurred while importing STB Version 2 file:\n{0} to: \n{1}.  " +
					"The first time Wizard will continue configuring STB Version 3 without using the file that caused the problem.  " +
					"The full details concerning the error are:\n\n{2}",
					source, target, ex));
			}
		}

		/// <summary>
		/// WizardStatus Previous button clicked.  Notify WizardStateMachine.
		/// </summary>
		/// <param name="sender">Standard usage.</param>
		/// <param name="e">Standard usage.</param>
		private void PreviousButton_Click(object sender, EventArgs e)
		{
			_lastClick = ButtonClick.PREVIOUS;
			this.Close();

			// When the user rewinds through the previous widgets, reset this in preparation for
			// the forward trip.
			_hasActivatedOnce = false;
		}

		private void WizardStatus_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Disabled buttons mean a step is still running; cancelling the close keeps the form
			// open until SetButtonState enables them again.
			if (!FinishedButton.Enabled)
			{
				MessageBox.Show(this, "Please wait for the STB Airport Database Compilation to complete before closing the configuration wizard.",
					"SuperTrafficBoard",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				e.Cancel = true;
				return;
			}
			// Going back shows no closing message; Finished and the window's close box both do.
			if (_lastClick != ButtonClick.PREVIOUS)
			{
				PresentClosingMsg("STB");
			}
		}

		private void WizardStatus_Activated(object sender, EventArgs e)
		{
			// Under some Windows versions (XP) this event gets called several times when
			// the widget is closed and then revealed again during rewind.  The call then gets
			// the widget into an odd situation (all of its control are missing - perhaps they
			// have been cached but not shown by .NET?).  It appears to be ok under other windows
			// environments (versions).  Anyway, it should be safe to put a guard in here since
			// non of the methods it calls should ever have to be called in an odd order.
			if (!_hasActivatedOnce)
			{
				_hasActivatedOnce = true;
				Deploy();
			}
		}

		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base form
		/// release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardStatus));
			this.Ut2Label = new System.Windows.Forms.Label();
			this.StbSimPluginLabel = new System.Windows.Forms.Label();
			this.ViewAiLabel = new System.Windows.Forms.Label();
			this.Ut2StateLabel = new System.Windows.Forms.Label();
			this.StbSimPluginStateLabel = new System.Windows.Forms.Label();
			this.ViewAiStateLabel = new System.Windows.Forms.Label();
			this.InstallGroup = new System.Windows.Forms.GroupBox();
			this.AirportDatabaseStateIcon = new System.Windows.Forms.PictureBox();
			this.AirportDatabaseStateLabel = new System.Windows.Forms.Label();
			this.AirportDatabaseLabel = new System.Windows.Forms.Label();
			this.UpgradeIconsStateIcon = new System.Windows.Forms.PictureBox();
			this.ViewAiStateIcon = new System.Windows.Forms.PictureBox();
			this.StbSimPluginStateIcon = new System.Windows.Forms.PictureBox();
			this.Ut2StateIcon = new System.Windows.Forms.PictureBox();
			this.AiPackageStateIcon = new System.Windows.Forms.PictureBox();
			this.RemoteSimConnectionStateIcon = new System.Windows.Forms.PictureBox();
			this.RemoteSimConnectionState = new System.Windows.Forms.Label();
			this.RemoteSimConnectionLabel = new System.Windows.Forms.Label();
			this.UpgradeIconsStateLabel = new System.Windows.Forms.Label();
			this.UpgradeIconsLabel = new System.Windows.Forms.Label();
			this.AiPackageState = new System.Windows.Forms.Label();
			this.AiPackageLabel = new System.Windows.Forms.Label();
			this.RestartSimMsg = new System.Windows.Forms.Label();
			this.RestartSimIcon = new System.Windows.Forms.PictureBox();
			this.FinishedButton = new System.Windows.Forms.Button();
			this.RestartStbIcon = new System.Windows.Forms.PictureBox();
			this.RestartStbText = new System.Windows.Forms.Label();
			this.PreviousButton = new System.Windows.Forms.Button();
			this.InstallGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AirportDatabaseStateIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.UpgradeIconsStateIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ViewAiStateIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.StbSimPluginStateIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Ut2StateIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AiPackageStateIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RemoteSimConnectionStateIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RestartSimIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RestartStbIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// Ut2Label
			// 
			this.Ut2Label.AutoSize = true;
			this.Ut2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Ut2Label.Location = new System.Drawing.Point(144, 97);
			this.Ut2Label.Name = "Ut2Label";
			this.Ut2Label.Size = new System.Drawing.Size(190, 20);
			this.Ut2Label.TabIndex = 1;
			this.Ut2Label.Text = "Ultimate Traffic 2 Support";
			// 
			// StbSimPluginLabel
			// 
			this.StbSimPluginLabel.AutoSize = true;
			this.StbSimPluginLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.StbSimPluginLabel.Location = new System.Drawing.Point(144, 128);
			this.StbSimPluginLabel.Name = "StbSimPluginLabel";
			this.StbSimPluginLabel.Size = new System.Drawing.Size(128, 20);
			this.StbSimPluginLabel.TabIndex = 3;
			this.StbSimPluginLabel.Text = "Simulator Plug-in";
			// 
			// ViewAiLabel
			// 
			this.ViewAiLabel.AutoSize = true;
			this.ViewAiLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ViewAiLabel.Location = new System.Drawing.Point(144, 159);
			this.ViewAiLabel.Name = "ViewAiLabel";
			this.ViewAiLabel.Size = new System.Drawing.Size(123, 20);
			this.ViewAiLabel.TabIndex = 4;
			this.ViewAiLabel.Text = "View AI Camera";
			// 
			// Ut2StateLabel
			// 
			this.Ut2StateLabel.AutoSize = true;
			this.Ut2StateLabel.BackColor = System.Drawing.Color.Transparent;
			this.Ut2StateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Ut2StateLabel.ForeColor = System.Drawing.Color.Red;
			this.Ut2StateLabel.Location = new System.Drawing.Point(37, 97);
			this.Ut2StateLabel.Name = "Ut2StateLabel";
			this.Ut2StateLabel.Size = new System.Drawing.Size(48, 20);
			this.Ut2StateLabel.TabIndex = 8;
			this.Ut2StateLabel.Text = "FAIL";
			this.Ut2StateLabel.Visible = false;
			// 
			// StbSimPluginStateLabel
			// 
			this.StbSimPluginStateLabel.AutoSize = true;
			this.StbSimPluginStateLabel.BackColor = System.Drawing.Color.Transparent;
			this.StbSimPluginStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.StbSimPluginStateLabel.ForeColor = System.Drawing.Color.Green;
			this.StbSimPluginStateLabel.Location = new System.Drawing.Point(37, 128);
			this.StbSimPluginStateLabel.Name = "StbSimPluginStateLabel";
			this.StbSimPluginStateLabel.Size = new System.Drawing.Size(33, 20);
			this.StbSimPluginStateLabel.TabIndex = 9;
			this.StbSimPluginStateLabel.Text = "OK";
			this.StbSimPluginStateLabel.Visible = false;
			// 
			// ViewAiStateLabel
			// 
			this.ViewAiStateLabel.AutoSize = true;
			this.ViewAiStateLabel.BackColor = System.Drawing.Color.Transparent;
			this.ViewAiStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ViewAiStateLabel.ForeColor = System.Drawing.Color.Green;
			this.ViewAiStateLabel.Location = new System.Drawing.Point(37, 159);
			this.ViewAiStateLabel.Name = "ViewAiStateLabel";
			this.ViewAiStateLabel.Size = new System.Drawing.Size(33, 20);
			this.ViewAiStateLabel.TabIndex = 10;
			this.ViewAiStateLabel.Text = "OK";
			this.ViewAiStateLabel.Visible = false;
			// 
			// InstallGroup
			// 
			this.InstallGroup.Controls.Add(this.AirportDatabaseStateIcon);
			this.InstallGroup.Controls.Add(this.UpgradeIconsStateIcon);
			this.InstallGroup.Controls.Add(this.ViewAiStateIcon);
			this.InstallGroup.Controls.Add(this.AirportDatabaseStateLabel);
			this.InstallGroup.Controls.Add(this.StbSimPluginStateIcon);
			this.InstallGroup.Controls.Add(this.AirportDatabaseLabel);
			this.InstallGroup.Controls.Add(this.Ut2StateIcon);
			this.InstallGroup.Controls.Add(this.AiPackageStateIcon);
			this.InstallGroup.Controls.Add(this.RemoteSimConnectionStateIcon);
			this.InstallGroup.Controls.Add(this.RemoteSimConnectionState);
			this.InstallGroup.Controls.Add(this.RemoteSimConnectionLabel);
			this.InstallGroup.Controls.Add(this.UpgradeIconsStateLabel);
			this.InstallGroup.Controls.Add(this.UpgradeIconsLabel);
			this.InstallGroup.Controls.Add(this.AiPackageState);
			this.InstallGroup.Controls.Add(this.AiPackageLabel);
			this.InstallGroup.Controls.Add(this.Ut2StateLabel);
			this.InstallGroup.Controls.Add(this.Ut2Label);
			this.InstallGroup.Controls.Add(this.ViewAiStateLabel);
			this.InstallGroup.Controls.Add(this.StbSimPluginLabel);
			this.InstallGroup.Controls.Add(this.StbSimPluginStateLabel);
			this.InstallGroup.Controls.Add(this.ViewAiLabel);
			this.InstallGroup.Enabled = false;
			this.InstallGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.InstallGroup.Location = new System.Drawing.Point(12, 12);
			this.InstallGroup.Name = "InstallGroup";
			this.InstallGroup.Size = new System.Drawing.Size(516, 259);
			this.InstallGroup.TabIndex = 13;
			this.InstallGroup.TabStop = false;
			this.InstallGroup.Text = "Configuration Status";
			// 
			// AirportDatabaseStateIcon
			// 
			this.AirportDatabaseStateIcon.Location = new System.Drawing.Point(6, 189);
			this.AirportDatabaseStateIcon.Name = "AirportDatabaseStateIcon";
			this.AirportDatabaseStateIcon.Size = new System.Drawing.Size(25, 25);
			this.AirportDatabaseStateIcon.TabIndex = 41;
			this.AirportDatabaseStateIcon.TabStop = false;
			// 
			// AirportDatabaseStateLabel
			// 
			this.AirportDatabaseStateLabel.AutoSize = true;
			this.AirportDatabaseStateLabel.BackColor = System.Drawing.Color.Transparent;
			this.AirportDatabaseStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AirportDatabaseStateLabel.ForeColor = System.Drawing.Color.Green;
			this.AirportDatabaseStateLabel.Location = new System.Drawing.Point(37, 191);
			this.AirportDatabaseStateLabel.Name = "AirportDatabaseStateLabel";
			this.AirportDatabaseStateLabel.Size = new System.Drawing.Size(57, 20);
			this.AirportDatabaseStateLabel.TabIndex = 40;
			this.AirportDatabaseStateLabel.Text = "To Do";
			this.AirportDatabaseStateLabel.Visible = false;
			// 
			// AirportDatabaseLabel
			// 
			this.AirportDatabaseLabel.AutoSize = true;
			this.AirportDatabaseLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AirportDatabaseLabel.Location = new System.Drawing.Point(144, 191);
			this.AirportDatabaseLabel.Name = "AirportDatabaseLabel";
			this.AirportDatabaseLabel.Size = new System.Drawing.Size(217, 20);
			this.AirportDatabaseLabel.TabIndex = 39;
			this.AirportDatabaseLabel.Text = "Airport Database Compilation";
			// 
			// UpgradeIconsStateIcon
			// 
			this.UpgradeIconsStateIcon.Location = new System.Drawing.Point(6, 222);
			this.UpgradeIconsStateIcon.Name = "UpgradeIconsStateIcon";
			this.UpgradeIconsStateIcon.Size = new System.Drawing.Size(25, 25);
			this.UpgradeIconsStateIcon.TabIndex = 38;
			this.UpgradeIconsStateIcon.TabStop = false;
			// 
			// ViewAiStateIcon
			// 
			this.ViewAiStateIcon.Location = new System.Drawing.Point(6, 157);
			this.ViewAiStateIcon.Name = "ViewAiStateIcon";
			this.ViewAiStateIcon.Size = new System.Drawing.Size(25, 25);
			this.ViewAiStateIcon.TabIndex = 37;
			this.ViewAiStateIcon.TabStop = false;
			// 
			// StbSimPluginStateIcon
			// 
			this.StbSimPluginStateIcon.Location = new System.Drawing.Point(6, 126);
			this.StbSimPluginStateIcon.Name = "StbSimPluginStateIcon";
			this.StbSimPluginStateIcon.Size = new System.Drawing.Size(25, 25);
			this.StbSimPluginStateIcon.TabIndex = 36;
			this.StbSimPluginStateIcon.TabStop = false;
			// 
			// Ut2StateIcon
			// 
			this.Ut2StateIcon.Location = new System.Drawing.Point(6, 95);
			this.Ut2StateIcon.Name = "Ut2StateIcon";
			this.Ut2StateIcon.Size = new System.Drawing.Size(25, 25);
			this.Ut2StateIcon.TabIndex = 35;
			this.Ut2StateIcon.TabStop = false;
			// 
			// AiPackageStateIcon
			// 
			this.AiPackageStateIcon.Location = new System.Drawing.Point(6, 64);
			this.AiPackageStateIcon.Name = "AiPackageStateIcon";
			this.AiPackageStateIcon.Size = new System.Drawing.Size(25, 25);
			this.AiPackageStateIcon.TabIndex = 34;
			this.AiPackageStateIcon.TabStop = false;
			// 
			// RemoteSimConnectionStateIcon
			// 
			this.RemoteSimConnectionStateIcon.Location = new System.Drawing.Point(6, 33);
			this.RemoteSimConnectionStateIcon.Name = "RemoteSimConnectionStateIcon";
			this.RemoteSimConnectionStateIcon.Size = new System.Drawing.Size(25, 25);
			this.RemoteSimConnectionStateIcon.TabIndex = 33;
			this.RemoteSimConnectionStateIcon.TabStop = false;
			// 
			// RemoteSimConnectionState
			// 
			this.RemoteSimConnectionState.AutoSize = true;
			this.RemoteSimConnectionState.BackColor = System.Drawing.Color.Transparent;
			this.RemoteSimConnectionState.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RemoteSimConnectionState.ForeColor = System.Drawing.Color.Red;
			this.RemoteSimConnectionState.Location = new System.Drawing.Point(37, 35);
			this.RemoteSimConnectionState.Name = "RemoteSimConnectionState";
			this.RemoteSimConnectionState.Size = new System.Drawing.Size(101, 20);
			this.RemoteSimConnectionState.TabIndex = 31;
			this.RemoteSimConnectionState.Text = "In Progress";
			this.RemoteSimConnectionState.Visible = false;
			// 
			// RemoteSimConnectionLabel
			// 
			this.RemoteSimConnectionLabel.AutoSize = true;
			this.RemoteSimConnectionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RemoteSimConnectionLabel.Location = new System.Drawing.Point(144, 35);
			this.RemoteSimConnectionLabel.Name = "RemoteSimConnectionLabel";
			this.RemoteSimConnectionLabel.Size = new System.Drawing.Size(222, 20);
			this.RemoteSimConnectionLabel.TabIndex = 30;
			this.RemoteSimConnectionLabel.Text = "Remote Simulator Connection";
			// 
			// UpgradeIconsStateLabel
			// 
			this.UpgradeIconsStateLabel.AutoSize = true;
			this.UpgradeIconsStateLabel.BackColor = System.Drawing.Color.Transparent;
			this.UpgradeIconsStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.UpgradeIconsStateLabel.ForeColor = System.Drawing.Color.Green;
			this.UpgradeIconsStateLabel.Location = new System.Drawing.Point(37, 224);
			this.UpgradeIconsStateLabel.Name = "UpgradeIconsStateLabel";
			this.UpgradeIconsStateLabel.Size = new System.Drawing.Size(57, 20);
			this.UpgradeIconsStateLabel.TabIndex = 14;
			this.UpgradeIconsStateLabel.Text = "To Do";
			this.UpgradeIconsStateLabel.Visible = false;
			// 
			// UpgradeIconsLabel
			// 
			this.UpgradeIconsLabel.AutoSize = true;
			this.UpgradeIconsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.UpgradeIconsLabel.Location = new System.Drawing.Point(144, 224);
			this.UpgradeIconsLabel.Name = "UpgradeIconsLabel";
			this.UpgradeIconsLabel.Size = new System.Drawing.Size(273, 20);
			this.UpgradeIconsLabel.TabIndex = 13;
			this.UpgradeIconsLabel.Text = "Upgrade Icons and Start Menu group";
			// 
			// AiPackageState
			// 
			this.AiPackageState.AutoSize = true;
			this.AiPackageState.BackColor = System.Drawing.Color.Transparent;
			this.AiPackageState.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AiPackageState.ForeColor = System.Drawing.Color.Green;
			this.AiPackageState.Location = new System.Drawing.Point(37, 66);
			this.AiPackageState.Name = "AiPackageState";
			this.AiPackageState.Size = new System.Drawing.Size(33, 20);
			this.AiPackageState.TabIndex = 12;
			this.AiPackageState.Text = "OK";
			this.AiPackageState.Visible = false;
			// 
			// AiPackageLabel
			// 
			this.AiPackageLabel.AutoSize = true;
			this.AiPackageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AiPackageLabel.Location = new System.Drawing.Point(144, 66);
			this.AiPackageLabel.Name = "AiPackageLabel";
			this.AiPackageLabel.Size = new System.Drawing.Size(190, 20);
			this.AiPackageLabel.TabIndex = 11;
			this.AiPackageLabel.Text = "AI Package Configuration";
			// 
			// RestartSimMsg
			// 
			this.RestartSimMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.RestartSimMsg.AutoSize = true;
			this.RestartSimMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RestartSimMsg.Location = new System.Drawing.Point(57, 297);
			this.RestartSimMsg.Name = "RestartSimMsg";
			this.RestartSimMsg.Size = new System.Drawing.Size(93, 20);
			this.RestartSimMsg.TabIndex = 24;
			this.RestartSimMsg.Text = "Restart Sim";
			this.RestartSimMsg.Visible = false;
			// 
			// RestartSimIcon
			// 
			this.RestartSimIcon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.RestartSimIcon.Location = new System.Drawing.Point(12, 288);
			this.RestartSimIcon.Name = "RestartSimIcon";
			this.RestartSimIcon.Size = new System.Drawing.Size(39, 34);
			this.RestartSimIcon.TabIndex = 26;
			this.RestartSimIcon.TabStop = false;
			this.RestartSimIcon.Visible = false;
			// 
			// FinishedButton
			// 
			this.FinishedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.FinishedButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FinishedButton.Location = new System.Drawing.Point(442, 337);
			this.FinishedButton.Name = "FinishedButton";
			this.FinishedButton.Size = new System.Drawing.Size(86, 23);
			this.FinishedButton.TabIndex = 28;
			this.FinishedButton.Text = "Finished";
			this.FinishedButton.UseVisualStyleBackColor = true;
			this.FinishedButton.Click += new System.EventHandler(this.FinishedButton_Click);
			// 
			// RestartStbIcon
			// 
			this.RestartStbIcon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.RestartStbIcon.Location = new System.Drawing.Point(12, 328);
			this.RestartStbIcon.Name = "RestartStbIcon";
			this.RestartStbIcon.Size = new System.Drawing.Size(39, 34);
			this.RestartStbIcon.TabIndex = 32;
			this.RestartStbIcon.TabStop = false;
			this.RestartStbIcon.Visible = false;
			// 
			// RestartStbText
			// 
			this.RestartStbText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.RestartStbText.AutoSize = true;
			this.RestartStbText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RestartStbText.Location = new System.Drawing.Point(57, 337);
			this.RestartStbText.Name = "RestartStbText";
			this.RestartStbText.Size = new System.Drawing.Size(241, 20);
			this.RestartStbText.TabIndex = 31;
			this.RestartStbText.Text = "Please restart SuperTrafficBoard";
			this.RestartStbText.Visible = false;
			// 
			// PreviousButton
			// 
			this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PreviousButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PreviousButton.Location = new System.Drawing.Point(349, 337);
			this.PreviousButton.Name = "PreviousButton";
			this.PreviousButton.Size = new System.Drawing.Size(87, 23);
			this.PreviousButton.TabIndex = 31;
			this.PreviousButton.Text = "Previous";
			this.PreviousButton.UseVisualStyleBackColor = true;
			this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
			// 
			// WizardStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(534, 375);
			this.Controls.Add(this.PreviousButton);
			this.Controls.Add(this.RestartStbIcon);
			this.Controls.Add(this.RestartStbText);
			this.Controls.Add(this.FinishedButton);
			this.Controls.Add(this.RestartSimIcon);
			this.Controls.Add(this.RestartSimMsg);
			this.Controls.Add(this.InstallGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(540, 403);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(540, 403);
			this.Name = "WizardStatus";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "STB V3.2 Configuration Wizard";
			this.Activated += new System.EventHandler(this.WizardStatus_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardStatus_FormClosing);
			this.InstallGroup.ResumeLayout(false);
			this.InstallGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.AirportDatabaseStateIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.UpgradeIconsStateIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ViewAiStateIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.StbSimPluginStateIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Ut2StateIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AiPackageStateIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RemoteSimConnectionStateIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RestartSimIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RestartStbIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Designer-created controls; each status row pairs a state icon at X 6, a state label at X
		/// 37 and a name label at X 144, with rows from Y 35 (remote) down to Y 224 (icon upgrade).
		/// </summary>
		private System.Windows.Forms.Label Ut2Label;
		private System.Windows.Forms.Label StbSimPluginLabel;
		private System.Windows.Forms.Label ViewAiLabel;
		private System.Windows.Forms.Label Ut2StateLabel;
		private System.Windows.Forms.Label StbSimPluginStateLabel;
		private System.Windows.Forms.Label ViewAiStateLabel;
		private System.Windows.Forms.GroupBox InstallGroup;
		private System.Windows.Forms.Label RestartSimMsg;
		private System.Windows.Forms.Label AiPackageState;
		private System.Windows.Forms.Label AiPackageLabel;
		private System.Windows.Forms.PictureBox RestartSimIcon;
		private System.Windows.Forms.Label UpgradeIconsStateLabel;
		private System.Windows.Forms.Label UpgradeIconsLabel;
		/// <summary>
		/// Its Enabled state doubles as the "busy" signal that WizardStatus_FormClosing checks.
		/// </summary>
		private System.Windows.Forms.Button FinishedButton;
		private System.Windows.Forms.PictureBox RestartStbIcon;
		private System.Windows.Forms.Label RestartStbText;
		private System.Windows.Forms.Button PreviousButton;
		private System.Windows.Forms.Label RemoteSimConnectionState;
		private System.Windows.Forms.Label RemoteSimConnectionLabel;
		private System.Windows.Forms.PictureBox RemoteSimConnectionStateIcon;
		private System.Windows.Forms.PictureBox AiPackageStateIcon;
		/// <summary>
		/// Hidden for good by HideUt2Widget when UT2 is unsupported; ResetDeploymentState also
		/// hides it at the start of each run.
		/// </summary>
		private System.Windows.Forms.PictureBox Ut2StateIcon;
		private System.Windows.Forms.PictureBox UpgradeIconsStateIcon;
		private System.Windows.Forms.PictureBox ViewAiStateIcon;
		private System.Windows.Forms.PictureBox StbSimPluginStateIcon;
		private System.Windows.Forms.PictureBox AirportDatabaseStateIcon;
		private System.Windows.Forms.Label AirportDatabaseStateLabel;
		private System.Windows.Forms.Label AirportDatabaseLabel;

	}
}
