/*
 * Shows the first wizard step, where the user picks which data-server setup actions to run and
 * enters the STB computer name. The constructor builds the designer controls. It then presets each
 * action checkbox from whether the simulator is installed, and presets the UT2 checkbox from the
 * config file and a deployer check. Finally it adds tooltips and puts the simulator name into the
 * label texts. The UT2 checkbox decides whether the STB computer-name row is shown; hiding that
 * row moves the controls below it up and shrinks the group box. Next closes the form, after which
 * the caller reads the choices through the public getters.
 */
using System;
using System.Windows.Forms;
using Wizard = STB.Wizard;
using DeployableObjects = STB.DeployableObjects;
using Transport = StbDataTransport;
using Messages = STB.Messages;
using Utilities = STB.Utilities;
using SimObjs = STB.Simulator;
using System.Drawing;

namespace STB.DataServer
{
    public class WizardConfigurator : STB.Wizard.WizardBase
    {
        /// <summary>
        /// Designer container released in Dispose; the form's own components are built in
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button NextButton;
        private PictureBox SimInstalledIcon;
        private Label SimInstalledMsg;
        private CheckBox SimConnectWidget;
        private CheckBox ConfigureUT2Widget;
        private CheckBox InstallSimPluginWidget;
        private CheckBox ConfigureAiCameraWidget;
        private CheckBox CompileDatabaseWidget;
        private CheckBox AutoStartWidget;
        private Label SimComputerNameWidget;
        private Label SimComputerNameLabel;
        private System.Windows.Forms.GroupBox configBox;
        /// <summary>
        /// Text box for the STB host; it is shown and enabled only while the UT2 checkbox is
        /// checked, and GetStbPc reads it.
        /// </summary>
        private System.Windows.Forms.TextBox stbPcCtrl;
        private System.Windows.Forms.Label stbPcLabel;
        private System.Windows.Forms.PictureBox STBComputerNameHelp;

        public WizardConfigurator()
        {
            if( Messages.TraceLog.isActive)
            {
                Messages.TraceLog.Write("> WizardConfigurator.ctor");
            }

            // InitializeComponent must run first because every later step reads or changes the
            // controls it creates.
            InitializeComponent();
            SetCtrlsState();
            CreateToolTips();

            // The warning icon is only visible when SetCtrlsState found no simulator installed.
            SimInstalledIcon.Image = SystemIcons.Warning.ToBitmap();

            // The designer texts hold a {0} placeholder, so this formatting must happen once; a
            // second call would find no placeholder left.
            SimConnectWidget.Text = string.Format(SimConnectWidget.Text, SimObjs.FlightSimulator.GetSimulatorName());
            AutoStartWidget.Text = string.Format(AutoStartWidget.Text, SimObjs.FlightSimulator.GetSimulatorName());
            SimInstalledMsg.Text = string.Format(SimInstalledMsg.Text, SimObjs.FlightSimulator.GetSimulatorName());
            SimComputerNameLabel.Text = string.Format(SimComputerNameLabel.Text, SimObjs.FlightSimulator.GetSimulatorName());
            SimComputerNameWidget.Text = SystemInformation.ComputerName;
            if (Messages.TraceLog.isActive)
            {
                Messages.TraceLog.Write("< WizardConfigurator.ctor SimComputerName:" + SimComputerNameWidget.Text);
            }
        }

        private void SetCtrlsState()
        {
            if( Messages.TraceLog.isActive)
            {
                Messages.TraceLog.Write("> WizardConfigurator.SetCtrlsState");
            }
            // When the simulator is installed, each action checkbox starts enabled and checked;
            // otherwise it starts disabled and unchecked, so none of them can be chosen.
            bool simInstalled = Utilities.FileHelper.Instance.IsSimInstalled();
            SetCtrlState(SimConnectWidget, simInstalled);
            // UT2 is handled separately because its state depends on the config file and the
            // deployer check, not on simInstalled.
            SetInitialUt2CtrlState();
            SetCtrlState(InstallSimPluginWidget, simInstalled);
            SetCtrlState(ConfigureAiCameraWidget, simInstalled);
            SetCtrlState(CompileDatabaseWidget, simInstalled);
            SetCtrlState(AutoStartWidget, simInstalled);

            SimInstalledIcon.Visible = ! simInstalled;
            SimInstalledMsg.Visible = ! simInstalled;

            if( Messages.TraceLog.isActive)
            {
                Messages.TraceLog.Write("< WizardConfigurator.SetCtrlsState");
            }        
         }

        private void SetInitialUt2CtrlState()
        {
            if( Messages.TraceLog.isActive)
            {
                Messages.TraceLog.Write("> WizardConfigurator.SetInitialUt2CtrlState()");
            }

            // When UT2 is unsupported, Checked is already false, so SetCtrlState raises no
            // CheckedChanged; the explicit UpdateUt2CtrlState call is what hides the host row and
            // moves the controls.
            if( ! Transport.StbDsConfigFile.Instance.isUt2Supported)
            {
                SetCtrlState(ConfigureUT2Widget, false);
                // Hidden because UT2 is unsupported; the reposition also removes the
                // checkbox's own 28-pixel row.
                ConfigureUT2Widget.Visible = false;
                UpdateUt2CtrlState();
                if (Messages.TraceLog.isActive)
                {
                    Messages.TraceLog.Write("< WizardConfigurator.SetInitialUt2CtrlState() Ut2 is not supported");
                }
                return;
            }

            DeployableObjects.Ut2Deployer ut2 = new DeployableObjects.Ut2Deployer(false);
            string msg = null;
            // The checkbox is enabled and pre-checked only when IsDeployable returns true.
            bool isWritable = ut2.IsDeployable(ref msg);
            SetCtrlState(ConfigureUT2Widget, isWritable);
            UpdateUt2CtrlState();
            if (isWritable)
            {
                string stbPc = ut2.GetStbHost();
                // An existing host of "anymachine" is not copied, so the text box keeps its
                // designer value.
                if (stbPc != "anymachine")
                {
                    stbPcCtrl.Text = stbPc;
                }
                if (Messages.TraceLog.isActive)
                {
                    Messages.TraceLog.Write("WizardConfigurator.SetInitialUt2CtrlState stbPC:" + stbPc);
                }
            }
            if(Messages.TraceLog.isActive)
            {
                Messages.TraceLog.Write("< WizardConfigurator.SetInitialUt2CtrlState");
            }
        }

        private void UpdateUt2CtrlState()
        {
            // The label's Enabled flag records which layout is currently applied, so the move runs
            // only when the checked state really changes. Without this guard the controls would
            // drift. For example, when UT2 starts checked, Enabled and Checked are both true and
            // nothing moves.
            if (stbPcLabel.Enabled != ConfigureUT2Widget.Checked)
            {
                stbPcLabel.Enabled = ConfigureUT2Widget.Checked;
                stbPcLabel.Visible = ConfigureUT2Widget.Checked;

                stbPcCtrl.Enabled = ConfigureUT2Widget.Checked;
                stbPcCtrl.Visible = ConfigureUT2Widget.Checked;

                RepositionCtrlsBelowUt2();
            }
        }

        private void RepositionCtrlsBelowUt2()
        {
            if (Messages.TraceLog.isActive)
            {
                Messages.TraceLog.Write("> WizardConfigurator.RepositionCtrlsBelowUt2");
            }
            int offset;
            // Worked example: if UT2 is supported but not deployable, the offset is -42, so the
            // plug-in checkbox goes from Y 155 to 113 and the group height from 306 to 264. If UT2
            // is unsupported, the offset is -70, giving Y 85 and height 236.
            if (ConfigureUT2Widget.Checked)
            {
                offset = 42;
            }
            else
            {
                offset = -42;
            }
            if( ! Transport.StbDsConfigFile.Instance.isUt2Supported)
            {
                offset -= 28;
            }

            // Only the controls below the UT2 row move; the SimConnect checkbox above it stays
            // where it is.
            InstallSimPluginWidget.Location = new Point(InstallSimPluginWidget.Location.X, InstallSimPluginWidget.Location.Y + offset);
            ConfigureAiCameraWidget.Location = new Point(ConfigureAiCameraWidget.Location.X, ConfigureAiCameraWidget.Location.Y + offset);
            CompileDatabaseWidget.Location = new Point(CompileDatabaseWidget.Location.X, CompileDatabaseWidget.Location.Y + offset);
            AutoStartWidget.Location = new Point(AutoStartWidget.Location.X, AutoStartWidget.Location.Y + offset);
            // The group box grows or shrinks by the same offset so that no empty band is left
            // below the last checkbox.
            configBox.Height = configBox.Height + offset;
            if (Messages.TraceLog.isActive)
            {
                Messages.TraceLog.Write("< WizardConfigurator.RepositionCtrlsBelowUt2 offset:" + offset);
            }
        }

        /// <summary>
        /// Ties Enabled to Checked. Setting Checked raises CheckedChanged when the value changes,
        /// which for the UT2 checkbox runs UpdateUt2CtrlState.
        /// </summary>
        private void SetCtrlState(CheckBox ctrl, bool state)
        {
            ctrl.Enabled = state;
            ctrl.Checked = state;
        }
        private void NextButton_Click(object sender, EventArgs e)
        {
            // Records in the base class's _lastClick that Next closed the form, before Close.
            this._lastClick = ButtonClick.Next;
             Close();
        }

        /// <summary>
        /// The getters simply report the checkbox states as they are when the caller reads them.
        /// </summary>
        public bool IsSimConnectChecked()
        {
            return SimConnectWidget.Checked;
        }

        public bool IsUt2Checked()
        {
            return ConfigureUT2Widget.Checked;
        }

        public bool IsSimPluginChecked()
        {
            return InstallSimPluginWidget.Checked;
        }

        public bool IsAiCameraChecked()
        {
            return ConfigureAiCameraWidget.Checked;
        }

        public bool IsCompileChecked()
        {
            return CompileDatabaseWidget.Checked;
        }
        public bool IsAutostartChecked()
        {
            return AutoStartWidget.Checked;
        }
        /// <summary>
        /// Returns the text even when the host row is hidden because UT2 is unchecked, so it may be
        /// a value read from the UT2 config or the designer default.
        /// </summary>
        public string GetStbPc()
        {
            return stbPcCtrl.Text;
        }

        /// <summary>
        /// The CheckedChanged handler for the UT2 checkbox, wired up in InitializeComponent.
        /// </summary>
        private void Ut2Ctrl_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUt2CtrlState();
        }

        private void CreateToolTips()
        {
            // One shared ToolTip serves every control. AutoPopDelay keeps a tip up for 10 seconds,
            // and ReshowDelay waits 1 second between tips.
            ToolTip tooltip = new ToolTip();
            tooltip.AutoPopDelay = 10000;
            tooltip.ReshowDelay = 1000;

            // The help icon gets a tooltip, and clicking it opens the PDF.
            tooltip.SetToolTip(this.STBComputerNameHelp, "Click for help with the STB Computer Name");
            tooltip.SetToolTip(this.ConfigureUT2Widget, Wizard.WizardConfiguratorHelper.ut2TT);
            tooltip.SetToolTip(this.InstallSimPluginWidget, Wizard.WizardConfiguratorHelper.simPluginTT);
            tooltip.SetToolTip(this.ConfigureAiCameraWidget, Wizard.WizardConfiguratorHelper.viewAiTT);
            tooltip.SetToolTip(this.CompileDatabaseWidget, Wizard.WizardConfiguratorHelper.compileDbTT);


            tooltip.SetToolTip(this.SimConnectWidget, string.Format("Configures the Simconnect Server (simconnect.xml) so {0} can talk to client applications on other computers such as STB.  If the configuration already exists, it is not changed.", STB.Simulator.FlightSimulator.GetSimulatorName()));
            // The same message is attached to both the host text box and its label.
            string ttMsg = "Enter the TCP/IP IP address or the Windows computer name of the client computer that is running STB.  If a value is already present, then it was provided to this wizard on a previous occasion.  Click the information button for further help.";
            tooltip.SetToolTip(this.stbPcCtrl, ttMsg);
            tooltip.SetToolTip(this.stbPcLabel, ttMsg);
            tooltip.SetToolTip(this.AutoStartWidget, string.Format("Automatically starts STB-DS when {0} is started, so you can connect from STB on the client computer as soon as the simulator has finished loading.  Note that by default, STB-DS minimizes itself to the windows taskbar after starting.", STB.Simulator.FlightSimulator.GetSimulatorName()));
            string pcNameMsg = string.Format("This is the name of the {0} computer, i.e. the one you are using now!  The STB configuration wizard on the client computer will require this information.", STB.Simulator.FlightSimulator.GetSimulatorName());
            tooltip.SetToolTip(this.SimComputerNameLabel, pcNameMsg);
            tooltip.SetToolTip(this.SimComputerNameWidget, pcNameMsg);

        }

        private void STBComputerNameHelp_Click(object sender, EventArgs e)
        {
            // The relative path is resolved against the process's working directory, and the shell
            // opens the file with its associated application.
            System.Diagnostics.Process.Start(@"Documentation\STB Computer Name.pdf");
        }




        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the controls themselves.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardConfigurator));
            this.NextButton = new System.Windows.Forms.Button();
            this.SimInstalledIcon = new System.Windows.Forms.PictureBox();
            this.SimInstalledMsg = new System.Windows.Forms.Label();
            this.SimConnectWidget = new System.Windows.Forms.CheckBox();
            this.ConfigureUT2Widget = new System.Windows.Forms.CheckBox();
            this.InstallSimPluginWidget = new System.Windows.Forms.CheckBox();
            this.ConfigureAiCameraWidget = new System.Windows.Forms.CheckBox();
            this.CompileDatabaseWidget = new System.Windows.Forms.CheckBox();
            this.AutoStartWidget = new System.Windows.Forms.CheckBox();
            this.SimComputerNameWidget = new System.Windows.Forms.Label();
            this.SimComputerNameLabel = new System.Windows.Forms.Label();
            this.configBox = new System.Windows.Forms.GroupBox();
            this.STBComputerNameHelp = new System.Windows.Forms.PictureBox();
            this.stbPcCtrl = new System.Windows.Forms.TextBox();
            this.stbPcLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SimInstalledIcon)).BeginInit();
            this.configBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.STBComputerNameHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextButton.Location = new System.Drawing.Point(818, 437);
            this.NextButton.Margin = new System.Windows.Forms.Padding(4);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(120, 32);
            this.NextButton.TabIndex = 53;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = false;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // SimInstalledIcon
            // 
            this.SimInstalledIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SimInstalledIcon.Location = new System.Drawing.Point(16, 427);
            this.SimInstalledIcon.Margin = new System.Windows.Forms.Padding(4);
            this.SimInstalledIcon.Name = "SimInstalledIcon";
            this.SimInstalledIcon.Size = new System.Drawing.Size(52, 42);
            this.SimInstalledIcon.TabIndex = 51;
            this.SimInstalledIcon.TabStop = false;
            this.SimInstalledIcon.Visible = false;
            // 
            // SimInstalledMsg
            // 
            this.SimInstalledMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SimInstalledMsg.AutoSize = true;
            this.SimInstalledMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimInstalledMsg.Location = new System.Drawing.Point(69, 434);
            this.SimInstalledMsg.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SimInstalledMsg.Name = "SimInstalledMsg";
            this.SimInstalledMsg.Size = new System.Drawing.Size(107, 20);
            this.SimInstalledMsg.TabIndex = 50;
            this.SimInstalledMsg.Text = "{0} Not Found";
            this.SimInstalledMsg.Visible = false;
            // 
            // SimConnectWidget
            // 
            this.SimConnectWidget.AutoSize = true;
            this.SimConnectWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimConnectWidget.Location = new System.Drawing.Point(20, 31);
            this.SimConnectWidget.Margin = new System.Windows.Forms.Padding(4);
            this.SimConnectWidget.Name = "SimConnectWidget";
            this.SimConnectWidget.Size = new System.Drawing.Size(288, 24);
            this.SimConnectWidget.TabIndex = 54;
            this.SimConnectWidget.Text = "Configure the {0} SimConnect Server";
            this.SimConnectWidget.UseVisualStyleBackColor = true;
            // 
            // ConfigureUT2Widget
            // 
            this.ConfigureUT2Widget.AutoSize = true;
            this.ConfigureUT2Widget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConfigureUT2Widget.Location = new System.Drawing.Point(19, 68);
            this.ConfigureUT2Widget.Margin = new System.Windows.Forms.Padding(4);
            this.ConfigureUT2Widget.Name = "ConfigureUT2Widget";
            this.ConfigureUT2Widget.Size = new System.Drawing.Size(345, 24);
            this.ConfigureUT2Widget.TabIndex = 55;
            this.ConfigureUT2Widget.Text = "Configure Ultimate Traffic 2 for use  with STB";
            this.ConfigureUT2Widget.UseVisualStyleBackColor = true;
            this.ConfigureUT2Widget.CheckedChanged += new System.EventHandler(this.Ut2Ctrl_CheckedChanged);
            // 
            // InstallSimPluginWidget
            // 
            this.InstallSimPluginWidget.AutoSize = true;
            this.InstallSimPluginWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InstallSimPluginWidget.Location = new System.Drawing.Point(19, 155);
            this.InstallSimPluginWidget.Margin = new System.Windows.Forms.Padding(4);
            this.InstallSimPluginWidget.Name = "InstallSimPluginWidget";
            this.InstallSimPluginWidget.Size = new System.Drawing.Size(270, 24);
            this.InstallSimPluginWidget.TabIndex = 56;
            this.InstallSimPluginWidget.Text = "Activate the STB Simulator Plug-in";
            this.InstallSimPluginWidget.UseVisualStyleBackColor = true;
            // 
            // ConfigureAiCameraWidget
            // 
            this.ConfigureAiCameraWidget.AutoSize = true;
            this.ConfigureAiCameraWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConfigureAiCameraWidget.Location = new System.Drawing.Point(19, 192);
            this.ConfigureAiCameraWidget.Margin = new System.Windows.Forms.Padding(4);
            this.ConfigureAiCameraWidget.Name = "ConfigureAiCameraWidget";
            this.ConfigureAiCameraWidget.Size = new System.Drawing.Size(242, 24);
            this.ConfigureAiCameraWidget.TabIndex = 57;
            this.ConfigureAiCameraWidget.Text = "Configure the View AI Camera";
            this.ConfigureAiCameraWidget.UseVisualStyleBackColor = true;
            // 
            // CompileDatabaseWidget
            // 
            this.CompileDatabaseWidget.AutoSize = true;
            this.CompileDatabaseWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompileDatabaseWidget.Location = new System.Drawing.Point(19, 229);
            this.CompileDatabaseWidget.Margin = new System.Windows.Forms.Padding(4);
            this.CompileDatabaseWidget.Name = "CompileDatabaseWidget";
            this.CompileDatabaseWidget.Size = new System.Drawing.Size(237, 24);
            this.CompileDatabaseWidget.TabIndex = 58;
            this.CompileDatabaseWidget.Text = "Compile the Airport Database";
            this.CompileDatabaseWidget.UseVisualStyleBackColor = true;
            // 
            // AutoStartWidget
            // 
            this.AutoStartWidget.AutoSize = true;
            this.AutoStartWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoStartWidget.Location = new System.Drawing.Point(19, 266);
            this.AutoStartWidget.Margin = new System.Windows.Forms.Padding(4);
            this.AutoStartWidget.Name = "AutoStartWidget";
            this.AutoStartWidget.Size = new System.Drawing.Size(276, 24);
            this.AutoStartWidget.TabIndex = 59;
            this.AutoStartWidget.Text = "Automatically start STB-DS with {0}";
            this.AutoStartWidget.UseVisualStyleBackColor = true;
            // 
            // SimComputerNameWidget
            // 
            this.SimComputerNameWidget.AutoSize = true;
            this.SimComputerNameWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimComputerNameWidget.Location = new System.Drawing.Point(13, 48);
            this.SimComputerNameWidget.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SimComputerNameWidget.Name = "SimComputerNameWidget";
            this.SimComputerNameWidget.Size = new System.Drawing.Size(83, 20);
            this.SimComputerNameWidget.TabIndex = 61;
            this.SimComputerNameWidget.Text = "Unknown";
            // 
            // SimComputerNameLabel
            // 
            this.SimComputerNameLabel.AutoSize = true;
            this.SimComputerNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimComputerNameLabel.Location = new System.Drawing.Point(16, 11);
            this.SimComputerNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SimComputerNameLabel.Name = "SimComputerNameLabel";
            this.SimComputerNameLabel.Size = new System.Drawing.Size(482, 20);
            this.SimComputerNameLabel.TabIndex = 60;
            this.SimComputerNameLabel.Text = "{0} Computer Name (Required by STB Client Configuration Wizard):";
            // 
            // configBox
            // 
            this.configBox.Controls.Add(this.STBComputerNameHelp);
            this.configBox.Controls.Add(this.stbPcCtrl);
            this.configBox.Controls.Add(this.stbPcLabel);
            this.configBox.Controls.Add(this.SimConnectWidget);
            this.configBox.Controls.Add(this.ConfigureUT2Widget);
            this.configBox.Controls.Add(this.InstallSimPluginWidget);
            this.configBox.Controls.Add(this.AutoStartWidget);
            this.configBox.Controls.Add(this.ConfigureAiCameraWidget);
            this.configBox.Controls.Add(this.CompileDatabaseWidget);
            this.configBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.configBox.Location = new System.Drawing.Point(19, 112);
            this.configBox.Margin = new System.Windows.Forms.Padding(4);
            this.configBox.Name = "configBox";
            this.configBox.Padding = new System.Windows.Forms.Padding(4);
            this.configBox.Size = new System.Drawing.Size(919, 306);
            this.configBox.TabIndex = 62;
            this.configBox.TabStop = false;
            this.configBox.Text = "Configuration Actions";
            // 
            // STBComputerNameHelp
            // 
            this.STBComputerNameHelp.Image = ((System.Drawing.Image)(resources.GetObject("STBComputerNameHelp.Image")));
            this.STBComputerNameHelp.Location = new System.Drawing.Point(587, 102);
            this.STBComputerNameHelp.Margin = new System.Windows.Forms.Padding(4);
            this.STBComputerNameHelp.Name = "STBComputerNameHelp";
            this.STBComputerNameHelp.Size = new System.Drawing.Size(33, 31);
            this.STBComputerNameHelp.TabIndex = 65;
            this.STBComputerNameHelp.TabStop = false;
            this.STBComputerNameHelp.Click += new System.EventHandler(this.STBComputerNameHelp_Click);
            // 
            // stbPcCtrl
            // 
            this.stbPcCtrl.Location = new System.Drawing.Point(277, 101);
            this.stbPcCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.stbPcCtrl.Name = "stbPcCtrl";
            this.stbPcCtrl.Size = new System.Drawing.Size(299, 26);
            this.stbPcCtrl.TabIndex = 64;
            // 
            // stbPcLabel
            // 
            this.stbPcLabel.AutoSize = true;
            this.stbPcLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stbPcLabel.Location = new System.Drawing.Point(51, 103);
            this.stbPcLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.stbPcLabel.Name = "stbPcLabel";
            this.stbPcLabel.Size = new System.Drawing.Size(164, 20);
            this.stbPcLabel.TabIndex = 63;
            this.stbPcLabel.Text = "STB Computer Name:";
            // 
            // WizardConfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(954, 482);
            this.Controls.Add(this.configBox);
            this.Controls.Add(this.SimComputerNameWidget);
            this.Controls.Add(this.SimComputerNameLabel);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.SimInstalledIcon);
            this.Controls.Add(this.SimInstalledMsg);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(970, 521);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(970, 521);
            this.Name = "WizardConfigurator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB-DS Configuration Wizard, Step 1 of 2";
            ((System.ComponentModel.ISupportInitialize)(this.SimInstalledIcon)).EndInit();
            this.configBox.ResumeLayout(false);
            this.configBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.STBComputerNameHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
