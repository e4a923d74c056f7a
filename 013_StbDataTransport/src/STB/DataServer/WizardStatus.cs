/*
 * Shows one row per deployable item and deploys the items that the configurator page chose. This
 * runs on the first activation, and again on the first activation after Previous. Items run in a
 * fixed order, and any failure clears the inherited _isDeployedSuccessfully without stopping later
 * items. UT2, the plug-in, the View AI camera and the database use base methods, which reach this
 * form's rows through proxy fields. SimConnect and autostart go through DeployComponent. Disabled
 * buttons mark a compile in progress and block closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FSObjects;
using STB.DeployableObjects;
using STB.Messages;
using STB.Simulator;
using STB.Wizard;
using StbDataTransport;

namespace STB.DataServer
{
    /// <summary>
    /// Step 2 of the data server's wizard: deploys what the configurator page selected when it is
    /// first shown, and shows each item's state. The airport database compile runs last, in the
    /// background, through the data server's CompilationBroker.
    /// </summary>
    public class WizardStatus : WizardStatusBase
    {
        /// <summary>
        /// The configurator is queried on every Deploy, so choices changed there before a second
        /// showing take effect.
        /// </summary>
        private WizardConfigurator _config;

        /// <summary>
        /// Cleared only by Previous; after Finished, further activations deploy nothing.
        /// </summary>
        private bool _hasActivatedOnce = false;
        public bool hasActivatedOnce { get { return _hasActivatedOnce; } }

        private GroupBox InstallGroup;
        private Label SimConnectLabel, Ut2Label, SimPluginLabel, ViewAiLabel, AutoStartLabel, AirportDatabaseLabel;
        private Label SimConnectStateLabel, Ut2StateLabel, SimPluginStateLabel, ViewAiStateLabel, AutoStartStateLabel, AirportDatabaseStateLabel;
        private PictureBox SimConnectStateIcon, Ut2StateIcon, SimPluginStateIcon, ViewAiStateIcon, AutoStartStateIcon, AirportDatabaseStateIcon;
        private PictureBox RestartSimIcon;
        private Label RestartSimMsg;
        private Button PreviousButton;
        private Button FinishedButton;

        public WizardStatus(WizardConfigurator config)
        {
            if (TraceLog.isActive) TraceLog.Write("> DataServer.WizardStatus.ctor()");
            _config = config;
            // ConfigureProxies copies these controls into the base fields, so it must follow
            // InitializeComponent, or it would copy nulls.
            InitializeComponent();
            // The base deploy methods update the rows through the proxies.
            ConfigureProxies();
            RestartSimIcon.Image = SystemIcons.Information.ToBitmap();
            if (TraceLog.isActive) TraceLog.Write("< DataServer.WizardStatus.ctor()");
        }

        /// <summary>
        /// The first argument is the PC name already in UT2's configuration; the second is the one
        /// entered in the wizard.
        /// </summary>
        protected override string GetUt2StbNameConflictMsg(string incumbantStbPc, string updatedStbPc)
        {
            return "UT2 appears to be configured to send data to another STB computer:" + Environment.NewLine + Environment.NewLine +
                   "Existing UT2 configuration value: " + incumbantStbPc + Environment.NewLine +
                   "Value entered in this wizard: " + updatedStbPc + Environment.NewLine + Environment.NewLine +
                   "Do you want to reconfigure UT2 to send data to " + updatedStbPc + "?";
        }

        /// <summary>
        /// Both buttons change together, because FormClosing reads FinishedButton.Enabled to tell
        /// whether a compile is running.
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
        /// Only four rows get proxies; the SimConnect and autostart rows are passed to
        /// DeployComponent directly.
        /// </summary>
        protected override void ConfigureProxies()
        {
            _airportDatabaseStateIcon = AirportDatabaseStateIcon;
            _airportDatabaseStateLabel = AirportDatabaseStateLabel;
            _ut2StateIcon = Ut2StateIcon;
            _ut2StateLabel = Ut2StateLabel;
            _stbPluginStateIcon = SimPluginStateIcon;
            _stbPluginStateLabel = SimPluginStateLabel;
            _viewAiStateIcon = ViewAiStateIcon;
            _viewAiStateLabel = ViewAiStateLabel;
        }

        /// <summary>
        /// The message text is rebuilt on each call with the current simulator name, and it stays
        /// visible once shown.
        /// </summary>
        protected override void NotifyUserToRestartSim()
        {
            RestartSimIcon.Visible = true;
            RestartSimMsg.Visible = true;
            RestartSimMsg.Text = "Please restart " + FlightSimulator.GetSimulatorName() + " if it is running.";
        }

        /// <summary>
        /// The compile goes through the broker, so that the data service sees it.
        /// </summary>
        protected override bool CompileAirportDatabase()
        {
            if (TraceLog.isActive) TraceLog.Write("> DataServer.WizardStatus.CompileAirportDatabase()");
            // The broker returns false when it does not start a compile, for instance when one is
            // already running.
            if (!CompilationBroker.Instance.Compile(this, new CompilationManager.StringEventHandler(HandleAirportCompilationEnded)))
            {
                // On refusal the row shows Failed and the buttons are re-enabled, since no compile
                // will end to re-enable them; without this the form could not be closed.
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Failed);
                SetButtonState(true);
                if (TraceLog.isActive) TraceLog.Write("< DataServer.WizardStatus.CompileAirportDatabase: not started.");
                return false;
            }
            if (TraceLog.isActive) TraceLog.Write("< DataServer.WizardStatus.CompileAirportDatabase()");
            return true;
        }

        /// <summary>
        /// Deploys a component that has no deploy method in the base: the SimConnect server and
        /// the data server's autostart with the simulator.
        /// </summary>
        private bool DeployComponent(IDeployableObjects deployer, PictureBox icon, Label label, string name)
        {
            // An item already in place is marked Complete without deploying, and no restart notice
            // is shown.
            if (deployer.IsDeployed())
            {
                _deployment.SetState(icon, label, Deployment.State.Complete);
                return true;
            }
            string reason = null;
            // The check short-circuits: if IsDeployable fails, Deploy never runs, and reason holds
            // whichever call filled it.
            if (!deployer.IsDeployable(ref reason) || !deployer.Deploy(ref reason))
            {
                _deployment.SetState(icon, label, Deployment.State.Failed);
                Language.Dialogue(string.Format("{0} cannot be deployed for the following reason:\n{1}", name, reason));
                if (TraceLog.isActive) TraceLog.Write("DataServer.WizardStatus.DeployComponent: " + name + " failed, " + reason);
                return false;
            }
            // Success is confirmed by checking again rather than trusting Deploy, and the restart
            // notice appears only when the check passes.
            bool deployed = deployer.IsDeployed();
            _deployment.SetState(icon, label, deployed);
            if (deployed) NotifyUserToRestartSim();
            return deployed;
        }

        private void Deploy()
        {
            if (TraceLog.isActive) TraceLog.Write("> DataServer.WizardStatus.Deploy()");
            // Starts true; each failing step clears it, and later steps still run.
            _isDeployedSuccessfully = true;
            // Hides every status from an earlier run before this run fills them in again.
            ResetDeploymentState();

            if (_config.IsSimConnectChecked())
                if (!DeployComponent(new SimConnectServerDeployer(), SimConnectStateIcon, SimConnectStateLabel, "The SimConnect server configuration"))
                    _isDeployedSuccessfully = false;

            if (_config.IsUt2Checked())
                if (!DeployUt2(_config.GetStbPc()))
                    _isDeployedSuccessfully = false;

            if (_config.IsSimPluginChecked())
                if (!DeploySimPlugin())
                    _isDeployedSuccessfully = false;

            if (_config.IsAiCameraChecked())
                if (!DeployViewAiCamera())
                    _isDeployedSuccessfully = false;

            if (_config.IsAutostartChecked())
                if (!DeployComponent(new StbDsDeployer(), AutoStartStateIcon, AutoStartStateLabel, "The STB-DS autostart"))
                    _isDeployedSuccessfully = false;

            // The database comes last; its result can arrive after Deploy has returned.
            if (_config.IsCompileChecked())
                if (!MakeRunways())
                    _isDeployedSuccessfully = false;

            if (TraceLog.isActive) TraceLog.Write("< DataServer.WizardStatus.Deploy() " + _isDeployedSuccessfully.ToString());
        }

        private void ResetDeploymentState()
        {
            foreach (Control control in InstallGroup.Controls)
            {
                // Matches on the names given by AddRow. "Ut2StateLabel" is hidden while "Ut2Label"
                // stays visible. RestartSimIcon sits on the form, not in the group, so it is not
                // hidden here.
                if (control is PictureBox || control.Name.EndsWith("StateLabel"))
                    control.Visible = false;
            }
            // Rows the user did not choose are shown greyed out.
            SimConnectLabel.Enabled = _config.IsSimConnectChecked();
            Ut2Label.Enabled = _config.IsUt2Checked();
            SimPluginLabel.Enabled = _config.IsSimPluginChecked();
            ViewAiLabel.Enabled = _config.IsAiCameraChecked();
            AutoStartLabel.Enabled = _config.IsAutostartChecked();
            AirportDatabaseLabel.Enabled = _config.IsCompileChecked();
        }

        private void WizardStatus_Activated(object sender, EventArgs e)
        {
            // Activated fires whenever the form regains focus; the deployment runs once per showing.
            if (_hasActivatedOnce == false)
            {
                // Set before Deploy, so an Activated raised while Deploy runs does not start it a
                // second time.
                _hasActivatedOnce = true;
                Deploy();
            }
        }

        private void FinishedButton_Click(object sender, EventArgs e)
        {
            // Stored before Close, so FormClosing sees which button was pressed.
            _lastClick = WizardBase.ButtonClick.Finished;
            Close();
        }

        private void PreviousButton_Click(object sender, EventArgs e)
        {
            _lastClick = WizardBase.ButtonClick.Previous;
            Close();
            // Cleared after Close, so showing the form again deploys again with the configurator's
            // current choices.
            _hasActivatedOnce = false;
        }

        private void WizardStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disabled buttons mean the compile is still running.
            if (FinishedButton.Enabled == false)
            {
                MessageBox.Show(this, "Please wait for the STB Airport Database Compilation to complete before closing the configuration wizard.",
                                "STB Data Server", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
                return;
            }
            // The closing message is skipped when going back to step 1; Finished and a title-bar
            // close both show it.
            if (_lastClick != WizardBase.ButtonClick.Previous)
                PresentClosingMsg("STB-DS");
        }

        /// <summary>
        /// For example, name "Ut2" at y 70 gives "Ut2Label" at (20,70), "Ut2StateIcon" at (420,68)
        /// and "Ut2StateLabel" at (452,70). The icon sits 2 pixels higher so that its 24-pixel
        /// height lines up with the text.
        /// </summary>
        private void AddRow(string text, int y, out Label label, out PictureBox icon, out Label state, string name)
        {
            label = new Label { AutoSize = true, Location = new Point(20, y), Text = text, Name = name + "Label" };
            icon = new PictureBox { Location = new Point(420, y - 2), Size = new Size(24, 24), SizeMode = PictureBoxSizeMode.StretchImage, Visible = false, Name = name + "StateIcon" };
            state = new Label { AutoSize = true, Location = new Point(452, y), Visible = false, Name = name + "StateLabel" };
            InstallGroup.Controls.Add(label);
            InstallGroup.Controls.Add(icon);
            InstallGroup.Controls.Add(state);
        }

        private void InitializeComponent()
        {
            string simName = FlightSimulator.GetSimulatorName();
            InstallGroup = new GroupBox();
            SuspendLayout();
            InstallGroup.Font = new Font("Microsoft Sans Serif", 12F);
            InstallGroup.Location = new Point(19, 20);
            InstallGroup.Size = new Size(919, 260);
            InstallGroup.Text = "Configuration Status";
            AddRow(string.Format("{0} SimConnect Server", simName), 35, out SimConnectLabel, out SimConnectStateIcon, out SimConnectStateLabel, "SimConnect");
            AddRow("Ultimate Traffic 2", 70, out Ut2Label, out Ut2StateIcon, out Ut2StateLabel, "Ut2");
            AddRow("STB Simulator Plug-in", 105, out SimPluginLabel, out SimPluginStateIcon, out SimPluginStateLabel, "SimPlugin");
            AddRow("View AI Camera", 140, out ViewAiLabel, out ViewAiStateIcon, out ViewAiStateLabel, "ViewAi");
            AddRow(string.Format("Start STB-DS with {0}", simName), 175, out AutoStartLabel, out AutoStartStateIcon, out AutoStartStateLabel, "AutoStart");
            AddRow("Airport Database", 210, out AirportDatabaseLabel, out AirportDatabaseStateIcon, out AirportDatabaseStateLabel, "AirportDatabase");

            RestartSimIcon = new PictureBox { Location = new Point(19, 300), Size = new Size(32, 32), Visible = false };
            RestartSimMsg = new Label { AutoSize = true, Location = new Point(60, 306), Font = new Font("Microsoft Sans Serif", 12F), Visible = false };

            Font buttonFont = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            PreviousButton = new Button { Location = new Point(690, 437), Size = new Size(120, 32), Text = "Previous", Font = buttonFont };
            PreviousButton.Click += new EventHandler(PreviousButton_Click);
            FinishedButton = new Button { Location = new Point(818, 437), Size = new Size(120, 32), Text = "Finished", Font = buttonFont };
            FinishedButton.Click += new EventHandler(FinishedButton_Click);

            ClientSize = new Size(954, 482);
            Controls.Add(InstallGroup);
            Controls.Add(RestartSimIcon);
            Controls.Add(RestartSimMsg);
            Controls.Add(PreviousButton);
            Controls.Add(FinishedButton);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WizardStatus";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "STB-DS Configuration Wizard, Step 2 of 2";
            Activated += new EventHandler(WizardStatus_Activated);
            FormClosing += new FormClosingEventHandler(WizardStatus_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
