/*
 * Builds and drives one step of a configuration wizard: checkboxes for setup actions and radio
 * buttons for the main AI traffic package, with Previous and Next buttons that close the dialog.
 * Each ShowDialog call first runs SetWidgetsState, which enables or disables the actions from the
 * local simulator state, the UT2 deployer, the client config and the shortcut deployer. On the
 * first call it also preloads the choices from saved STB settings and hides the UT2 options when
 * UT2 is unsupported. Callers read the user's choices afterwards through the Is...Checked getters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using STB.DeployableObjects;
using STB.Messages;
using STB.Simulator;
using STB.Utilities;
using STB.Wizard;
using STB.Board;

namespace STB.Board
{
	public class WizardConfigurator : WizardBase
	{
		System.Windows.Forms.GroupBox ConfigGroup;
		System.Windows.Forms.CheckBox ConfigureAiWidget;
		System.Windows.Forms.CheckBox InstallSimPluginWidget;
		System.Windows.Forms.CheckBox ConfigureAiCameraWidget;
		public System.Windows.Forms.CheckBox CompileDatabaseWidget;
        System.Windows.Forms.CheckBox ConfigureUT2Widget;
        System.Windows.Forms.GroupBox SelectAiPackageGroup;
        System.Windows.Forms.RadioButton NoneAiWidget;
        System.Windows.Forms.RadioButton OrbxAiWidget;
        System.Windows.Forms.RadioButton TrafficXAiWidget;
        System.Windows.Forms.RadioButton MtxAiWidget;
        System.Windows.Forms.RadioButton Ut2AiWidget;
        System.Windows.Forms.RadioButton WoaiWidget;
		System.Windows.Forms.Button PreviousButton;
		System.Windows.Forms.Button NextButton;
		private System.ComponentModel.IContainer components = null;

		WizardModeSelector _modePanel;
        public System.Windows.Forms.CheckBox UpgradeIconsWidget;
        System.Windows.Forms.RadioButton MtxUt2AiWidget;
		/// <summary>
		/// Snapshot of the mode panel's IsSimLocal answer, taken in the constructor and after each
		/// SetWidgetsState in ShowDialog; a later mismatch means the user changed mode since the
		/// last display.
		/// </summary>
		Boolean _isSimLocal;
		/// <summary>
		/// Ensures the saved settings and UT2 hiding are applied once, on the first SetWidgetsState
		/// call only.
		/// </summary>
		private bool _firstTime = true;
        System.Windows.Forms.RadioButton TrafficGlobalAiWidget;

		public WizardConfigurator(WizardModeSelector modePanel)
		{
			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("> WizardConfigurator.ctor()");

			_modePanel = modePanel;
			// Designer defaults leave ConfigureAiWidget checked, so the package group starts
			// enabled.
			InitializeComponent();

			// set default widget states and positionning
			SelectAiPackageGroup.Enabled = ConfigureAiWidget.Checked;

			CreateToolTips();

			string str = FileHelper.GetV2AppDataFolder();

			_isSimLocal = _modePanel.IsSimLocal();

			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("< WizardConfigurator.ctor()");
		}

		/// <summary>
		/// Closes the gaps left by the hidden UT2 widgets; only called when UT2 is unsupported. For
		/// example, InstallSimPluginWidget moves from y 85 to 55, into the hidden
		/// ConfigureUT2Widget slot. WoaiWidget moves from 174 to 144, into the Ut2AiWidget slot.
		/// </summary>
		private void RepositionWidgets()
		{
			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("> WizardConfigurator.RepositionWidgets()");

			ShiftWidgetUp(InstallSimPluginWidget);
			ShiftWidgetUp(ConfigureAiCameraWidget);
			ShiftWidgetUp(CompileDatabaseWidget);
			ShiftWidgetUp(UpgradeIconsWidget);
			ShiftWidgetUp(WoaiWidget);
			ShiftWidgetUp(NoneAiWidget);
			// Shifted twice, 60 in all: from 234 to 174, filling the slot WoaiWidget left after
			// both UT2 radios were hidden.
			ShiftWidgetUp(NoneAiWidget);

			// Both groups go from height 269 to 209, matching the two removed 30-pixel rows.
			ShrinkWidget(ConfigGroup);
			ShrinkWidget(SelectAiPackageGroup);
		
			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("< WizardConfigurator.RepositionWidgets()");
		}
		
		// shift up by 30
		private void ShiftWidgetUp(Control widget)
		{
			widget.Location = new Point(widget.Location.X, widget.Location.Y-30);
		}

		// shrink by 60
		private void ShrinkWidget(Control widget)
		{
			widget.Size = new Size(widget.Size.Width, widget.Size.Height-60);
		}

		public void SetWidgetsState()
		{
			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("> WizardConfigurator.SetWidgetsState()");
	
			// The non-short-circuit & calls IsSimInstalled even when the mode is not local; both
			// must be true.
			bool useLocalSim = _modePanel.IsSimLocal() & FileHelper.Instance.IsSimInstalled();
            Ut2Deployer ut2 = new Ut2Deployer(false);
            if (STB.Messages.TraceLog.isActive)
                TraceLog.Write("WizardConfigurator.SetWidgetsState() useLocalSim:"+useLocalSim.ToString());

			InstallSimPluginWidget.Enabled = useLocalSim;
            ConfigureAiCameraWidget.Enabled = useLocalSim;
            CompileDatabaseWidget.Enabled = useLocalSim;

            ClientConfigFile aFile = ClientConfigFile.Instance;
			string info = null;
			// UT2 server support is offered and pre-checked only when the deployer accepts it, the
			// simulator is local and the client config supports UT2.
			bool useUt2 = ut2.IsDeployable(ref info) && useLocalSim && aFile.isUt2Supported;
			ConfigureUT2Widget.Enabled = useUt2;
			ConfigureUT2Widget.Checked = useUt2;

			// Runs after the Enabled flags above are set, because the first-time setup copies each
			// action's Enabled state into its Checked state.
			if (_firstTime == true)
			{
				DeployFirstTimeFormConfiguration();
				_firstTime = false;
			}

            ShortcutUpdateDeployer upgradeShortcut = new ShortcutUpdateDeployer();
            // Icons are offered only when deployable, not yet deployed, and the simulator type is
            // FSX. info is reused from the UT2 check.
            bool upgradeIcons = upgradeShortcut.IsDeployable(ref info)
                                && !upgradeShortcut.IsDeployed()
                                && FlightSimulator.GetSimulator() == FlightSimulator.SIMULTATOR_TYPE.FSX;

            UpgradeIconsWidget.Enabled = upgradeIcons;
            UpgradeIconsWidget.Checked = upgradeIcons;
			// When the local/remote mode changed since the last display, the local-only actions
			// are re-checked to match the new availability. This overrides any unchecking the user
			// did earlier.
			if (_isSimLocal != _modePanel.IsSimLocal())
			{
                InstallSimPluginWidget.Checked = useLocalSim;
                ConfigureAiCameraWidget.Checked = useLocalSim;
                CompileDatabaseWidget.Checked = useLocalSim;
				ConfigureUT2Widget.Checked = ConfigureUT2Widget.Enabled;
			}

			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("< WizardConfigurator.SetWidgetsState()");
		}

		/// <summary>
		/// Preloads the form once: hides the UT2 widgets when unsupported, checks every action that
		/// is currently enabled, then selects the AI package radio saved in STB settings. Defaults
		/// apply when no settings file exists.
		/// </summary>
		private void DeployFirstTimeFormConfiguration()
		{
			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("> WizardConfigurator.DeployFirstTimeFormConfiguration()");

			_firstTime = false;
            ClientConfigFile aFile = ClientConfigFile.Instance;

			if (!aFile.isUt2Supported)
			{
				if (STB.Messages.TraceLog.isActive)
					TraceLog.Write("WizardConfigurator.DeployFirstTimeFormConfiguration() UT2 not supported.");
				ConfigureUT2Widget.Visible = false;
				Ut2AiWidget.Visible = false;
				MtxUt2AiWidget.Visible = false;
			    RepositionWidgets();
			}

            // Disabled actions end up unchecked, so they cannot be requested from a step where
            // they are unavailable.
            InstallSimPluginWidget.Checked = InstallSimPluginWidget.Enabled;
            ConfigureAiCameraWidget.Checked = ConfigureAiCameraWidget.Enabled;
            CompileDatabaseWidget.Checked = CompileDatabaseWidget.Enabled;
            ConfigureUT2Widget.Checked = ConfigureUT2Widget.Enabled;

			StbSettings stbSettings = new StbSettings();
			stbSettings.SetDefaults();

			if(stbSettings.SettingsPathExists)
			{
				stbSettings.ReadFromTextFile();
			}

			// Checking one radio in SelectAiPackageGroup clears the others, including the
			// designer's default NoneAiWidget. The two UT2 packages fall back to None when UT2 is
			// unsupported, because their radios are hidden.
			switch (stbSettings.aiPackage)
			{
				case StbSettings.AI_PACKAGE.MTX_UT2:
                    {
                        if (aFile.isUt2Supported)
                            MtxUt2AiWidget.Checked = true;
                        else
                            NoneAiWidget.Checked = true;
						break;
                    }
				case StbSettings.AI_PACKAGE.MY_TRAFFIC_X:
                    {
						MtxAiWidget.Checked = true;
						break;
                    }
				case StbSettings.AI_PACKAGE.ORBX_FTX:
                    {
						OrbxAiWidget.Checked = true;
						break;
                    }
				case StbSettings.AI_PACKAGE.TRAFFIC_X:
                    {
						TrafficXAiWidget.Checked = true;
						break;
                    }
				case StbSettings.AI_PACKAGE.JF_TRAFFIC_GLOBAL:
                    {
                        TrafficGlobalAiWidget.Checked = true;
						break;
                    }
				case StbSettings.AI_PACKAGE.UT2:
                    {
                        if (aFile.isUt2Supported)
                            Ut2AiWidget.Checked = true;
                        else
                            NoneAiWidget.Checked = true;
						break;
                    }
				case StbSettings.AI_PACKAGE.WOAI:
                    {
						WoaiWidget.Checked = true;
						break;
                    }
				// Any package value without a radio here leaves None selected.
				default:
                    {
						NoneAiWidget.Checked = true;
						break;
                    }
			}

			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("< WizardConfigurator.DeployFirstTimeFormConfiguration()");
		}

		public override DialogResult ShowDialog(IWin32Window parent)
		{
			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("> WizardConfigurator.ShowDialog()");

                // SetWidgetsState runs before _isSimLocal is refreshed, so its mode comparison
                // sees the value from the previous display.
                SetWidgetsState();
	    		_isSimLocal = _modePanel.IsSimLocal();

			if (STB.Messages.TraceLog.isActive)
				TraceLog.Write("< WizardConfigurator.ShowDialog()");

			return base.ShowDialog(parent);
		}

		/// <summary>
		/// Disabling the group greys out the radios but keeps their Checked state, so the package
		/// getters still report the last choice.
		/// </summary>
		private void ConfigureAiWidget_CheckedChanged(object sender, System.EventArgs e)
		{
			SelectAiPackageGroup.Enabled = ConfigureAiWidget.Checked;
		}

		private void PreviousButton_Click(object sender, System.EventArgs e)
		{
			// The click is recorded before Close, which ends the modal ShowDialog call, so it is
			// set by the time that call returns.
			_lastClick = ButtonClick.Previous;
			this.Close();
		}

		private void NextButton_Click(object sender, System.EventArgs e)
		{
			_lastClick = ButtonClick.Next;
			this.Close();
		}

		private void CreateToolTips()
		{
			// Create the ToolTip.
			ToolTip toolTip1 = new ToolTip();
		 
			// Set up the delays for the ToolTip.
			toolTip1.AutoPopDelay = 5000;
			// Delays are in milliseconds: the tooltip stays 5 seconds and waits 1 second before
			// reappearing when moving between controls.
			toolTip1.ReshowDelay = 1000;
			
			string tt = "Choose the AI Package you use the most; STB will import the corresponding aircraft and airline configuration files, and airline logos.";
			toolTip1.SetToolTip(ConfigureAiWidget, tt);
			toolTip1.SetToolTip(SelectAiPackageGroup, tt);
			toolTip1.SetToolTip(MtxAiWidget, tt);
            toolTip1.SetToolTip(OrbxAiWidget, tt);
			toolTip1.SetToolTip(TrafficXAiWidget, tt);
			toolTip1.SetToolTip(TrafficGlobalAiWidget, tt);
            toolTip1.SetToolTip(WoaiWidget, tt);
			toolTip1.SetToolTip(Ut2AiWidget, tt);

			toolTip1.SetToolTip(ConfigureUT2Widget, WizardConfiguratorHelper.ut2TT);
			toolTip1.SetToolTip(InstallSimPluginWidget, WizardConfiguratorHelper.simPluginTT);
            toolTip1.SetToolTip(ConfigureAiCameraWidget, WizardConfiguratorHelper.viewAiTT);
            toolTip1.SetToolTip(CompileDatabaseWidget, WizardConfiguratorHelper.compileDbTT);
            toolTip1.SetToolTip(UpgradeIconsWidget, WizardConfiguratorHelper.upgradeIconsTT);

		}

		/// <summary>
		/// True when the user asked for aircraft types and airlines to be configured. The package
		/// getters below stay meaningful only alongside this flag.
		/// </summary>
		public bool IsAiConfigChecked()
		{
			return ConfigureAiWidget.Checked;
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

        public bool IsUpgradeIconsChecked()
        {
            return UpgradeIconsWidget.Checked;
        }

		/// <summary>
		/// The package getters read radios in one group, so at most one of them returns true.
		/// </summary>
		public bool IsMtxAiChecked()
		{
			return MtxAiWidget.Checked;
		}

		public bool IsTrafficXChecked()
		{
			return TrafficXAiWidget.Checked;
		}

		public bool IsTrafficGlobalChecked()
		{
			return TrafficGlobalAiWidget.Checked;
		}

		public bool IsOrbxChecked()
		{
			return OrbxAiWidget.Checked;
		}

		public bool IsWoaiChecked()
		{
			return WoaiWidget.Checked;
		}

		public bool IsUt2AiChecked()
		{
			return Ut2AiWidget.Checked;
		}

		public bool IsMtxUt2AiChecked()
		{
			return MtxUt2AiWidget.Checked;
		}

		/// <summary>
		/// True when no package is selected. It is also true after a saved UT2-based choice fell
		/// back to None.
		/// </summary>
		public bool IsNoAiPackageChecked()
		{
			return NoneAiWidget.Checked;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when called from Dispose; the base class
			// handles the rest either way.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Action checkboxes start checked but disabled until SetWidgetsState decides availability.
		/// Equal minimum and maximum sizes fix the form at 725 by 360. The title keeps {0} and {1}
		/// placeholders that are not filled here.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardConfigurator));
            this.ConfigGroup = new System.Windows.Forms.GroupBox();
            this.UpgradeIconsWidget = new System.Windows.Forms.CheckBox();
            this.ConfigureAiWidget = new System.Windows.Forms.CheckBox();
            this.InstallSimPluginWidget = new System.Windows.Forms.CheckBox();
            this.ConfigureAiCameraWidget = new System.Windows.Forms.CheckBox();
            this.CompileDatabaseWidget = new System.Windows.Forms.CheckBox();
            this.ConfigureUT2Widget = new System.Windows.Forms.CheckBox();
            this.SelectAiPackageGroup = new System.Windows.Forms.GroupBox();
            this.MtxUt2AiWidget = new System.Windows.Forms.RadioButton();
            this.NoneAiWidget = new System.Windows.Forms.RadioButton();
            this.OrbxAiWidget = new System.Windows.Forms.RadioButton();
            this.TrafficXAiWidget = new System.Windows.Forms.RadioButton();
            this.MtxAiWidget = new System.Windows.Forms.RadioButton();
            this.Ut2AiWidget = new System.Windows.Forms.RadioButton();
            this.WoaiWidget = new System.Windows.Forms.RadioButton();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.TrafficGlobalAiWidget = new System.Windows.Forms.RadioButton();
            this.ConfigGroup.SuspendLayout();
            this.SelectAiPackageGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConfigGroup
            // 
            this.ConfigGroup.Controls.Add(this.UpgradeIconsWidget);
            this.ConfigGroup.Controls.Add(this.ConfigureAiWidget);
            this.ConfigGroup.Controls.Add(this.InstallSimPluginWidget);
            this.ConfigGroup.Controls.Add(this.ConfigureAiCameraWidget);
            this.ConfigGroup.Controls.Add(this.CompileDatabaseWidget);
            this.ConfigGroup.Controls.Add(this.ConfigureUT2Widget);
            this.ConfigGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConfigGroup.Location = new System.Drawing.Point(12, 12);
            this.ConfigGroup.Name = "ConfigGroup";
            this.ConfigGroup.Size = new System.Drawing.Size(278, 269);
            this.ConfigGroup.TabIndex = 36;
            this.ConfigGroup.TabStop = false;
            this.ConfigGroup.Text = "STB Configuration Actions";
            // 
            // UpgradeIconsWidget
            // 
            this.UpgradeIconsWidget.AutoSize = true;
            this.UpgradeIconsWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpgradeIconsWidget.Location = new System.Drawing.Point(7, 175);
            this.UpgradeIconsWidget.Name = "UpgradeIconsWidget";
            this.UpgradeIconsWidget.Size = new System.Drawing.Size(247, 24);
            this.UpgradeIconsWidget.TabIndex = 31;
            this.UpgradeIconsWidget.Text = "Upgrade Icons and Start Menu";
            this.UpgradeIconsWidget.UseVisualStyleBackColor = true;
            // 
            // ConfigureAiWidget
            // 
            this.ConfigureAiWidget.AutoSize = true;
            this.ConfigureAiWidget.Checked = true;
            this.ConfigureAiWidget.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ConfigureAiWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConfigureAiWidget.Location = new System.Drawing.Point(6, 25);
            this.ConfigureAiWidget.Name = "ConfigureAiWidget";
            this.ConfigureAiWidget.Size = new System.Drawing.Size(211, 24);
            this.ConfigureAiWidget.TabIndex = 30;
            this.ConfigureAiWidget.Text = "Aircraft Types and Airlines";
            this.ConfigureAiWidget.UseVisualStyleBackColor = true;
            this.ConfigureAiWidget.CheckedChanged += new System.EventHandler(this.ConfigureAiWidget_CheckedChanged);
            // 
            // InstallSimPluginWidget
            // 
            this.InstallSimPluginWidget.AutoSize = true;
            this.InstallSimPluginWidget.Checked = true;
            this.InstallSimPluginWidget.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InstallSimPluginWidget.Enabled = false;
            this.InstallSimPluginWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InstallSimPluginWidget.Location = new System.Drawing.Point(6, 85);
            this.InstallSimPluginWidget.Name = "InstallSimPluginWidget";
            this.InstallSimPluginWidget.Size = new System.Drawing.Size(208, 24);
            this.InstallSimPluginWidget.TabIndex = 14;
            this.InstallSimPluginWidget.Text = "Activate Simulator Plug-in";
            this.InstallSimPluginWidget.UseVisualStyleBackColor = true;
            // 
            // ConfigureAiCameraWidget
            // 
            this.ConfigureAiCameraWidget.AutoSize = true;
            this.ConfigureAiCameraWidget.Checked = true;
            this.ConfigureAiCameraWidget.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ConfigureAiCameraWidget.Enabled = false;
            this.ConfigureAiCameraWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConfigureAiCameraWidget.Location = new System.Drawing.Point(6, 115);
            this.ConfigureAiCameraWidget.Name = "ConfigureAiCameraWidget";
            this.ConfigureAiCameraWidget.Size = new System.Drawing.Size(142, 24);
            this.ConfigureAiCameraWidget.TabIndex = 15;
            this.ConfigureAiCameraWidget.Text = "View AI Camera";
            this.ConfigureAiCameraWidget.UseVisualStyleBackColor = true;
            // 
            // CompileDatabaseWidget
            // 
            this.CompileDatabaseWidget.AutoSize = true;
            this.CompileDatabaseWidget.Checked = true;
            this.CompileDatabaseWidget.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CompileDatabaseWidget.Enabled = false;
            this.CompileDatabaseWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompileDatabaseWidget.Location = new System.Drawing.Point(6, 145);
            this.CompileDatabaseWidget.Name = "CompileDatabaseWidget";
            this.CompileDatabaseWidget.Size = new System.Drawing.Size(210, 24);
            this.CompileDatabaseWidget.TabIndex = 27;
            this.CompileDatabaseWidget.Text = "Compile Airport Database";
            this.CompileDatabaseWidget.UseVisualStyleBackColor = true;
            // 
            // ConfigureUT2Widget
            // 
            this.ConfigureUT2Widget.AutoSize = true;
            this.ConfigureUT2Widget.Checked = true;
            this.ConfigureUT2Widget.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ConfigureUT2Widget.Enabled = false;
            this.ConfigureUT2Widget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConfigureUT2Widget.Location = new System.Drawing.Point(6, 55);
            this.ConfigureUT2Widget.Name = "ConfigureUT2Widget";
            this.ConfigureUT2Widget.Size = new System.Drawing.Size(266, 24);
            this.ConfigureUT2Widget.TabIndex = 29;
            this.ConfigureUT2Widget.Text = "Activate UT2 Server Side Support";
            this.ConfigureUT2Widget.UseVisualStyleBackColor = true;
            // 
            // SelectAiPackageGroup
            // 
            this.SelectAiPackageGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectAiPackageGroup.Controls.Add(this.TrafficGlobalAiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.MtxUt2AiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.NoneAiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.OrbxAiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.TrafficXAiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.MtxAiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.Ut2AiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.WoaiWidget);
            this.SelectAiPackageGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SelectAiPackageGroup.Location = new System.Drawing.Point(324, 12);
            this.SelectAiPackageGroup.Name = "SelectAiPackageGroup";
            this.SelectAiPackageGroup.Size = new System.Drawing.Size(373, 269);
            this.SelectAiPackageGroup.TabIndex = 35;
            this.SelectAiPackageGroup.TabStop = false;
            this.SelectAiPackageGroup.Text = "Select your main AI package";
            // 
            // MtxUt2AiWidget
            // 
            this.MtxUt2AiWidget.AutoSize = true;
            this.MtxUt2AiWidget.Location = new System.Drawing.Point(6, 205);
            this.MtxUt2AiWidget.Name = "MtxUt2AiWidget";
            this.MtxUt2AiWidget.Size = new System.Drawing.Size(314, 24);
            this.MtxUt2AiWidget.TabIndex = 23;
            this.MtxUt2AiWidget.Text = "Combined MyTrafficX and UT2 or UTLive";
            this.MtxUt2AiWidget.UseVisualStyleBackColor = true;
            // 
            // NoneAiWidget
            // 
            this.NoneAiWidget.AutoSize = true;
            this.NoneAiWidget.Checked = true;
            this.NoneAiWidget.Location = new System.Drawing.Point(6, 234);
            this.NoneAiWidget.Name = "NoneAiWidget";
            this.NoneAiWidget.Size = new System.Drawing.Size(157, 24);
            this.NoneAiWidget.TabIndex = 22;
            this.NoneAiWidget.TabStop = true;
            this.NoneAiWidget.Text = "None of the above";
            this.NoneAiWidget.UseVisualStyleBackColor = true;
            // 
            // OrbxAiWidget
            // 
            this.OrbxAiWidget.AutoSize = true;
            this.OrbxAiWidget.Location = new System.Drawing.Point(6, 84);
            this.OrbxAiWidget.Name = "OrbxAiWidget";
            this.OrbxAiWidget.Size = new System.Drawing.Size(160, 24);
            this.OrbxAiWidget.TabIndex = 21;
            this.OrbxAiWidget.Text = "Orbx FTX Australia";
            this.OrbxAiWidget.UseVisualStyleBackColor = true;
            // 
            // TrafficXAiWidget
            // 
            this.TrafficXAiWidget.AutoSize = true;
            this.TrafficXAiWidget.Location = new System.Drawing.Point(6, 55);
            this.TrafficXAiWidget.Name = "TrafficXAiWidget";
            this.TrafficXAiWidget.Size = new System.Drawing.Size(179, 24);
            this.TrafficXAiWidget.TabIndex = 16;
            this.TrafficXAiWidget.Text = "Just Flight Traffic 360";
            this.TrafficXAiWidget.UseVisualStyleBackColor = true;
            // 
            // MtxAiWidget
            // 
            this.MtxAiWidget.AutoSize = true;
            this.MtxAiWidget.Location = new System.Drawing.Point(6, 114);
            this.MtxAiWidget.Name = "MtxAiWidget";
            this.MtxAiWidget.Size = new System.Drawing.Size(247, 24);
            this.MtxAiWidget.TabIndex = 17;
            this.MtxAiWidget.Text = "Aerosoft/SimMarket MyTrafficX";
            this.MtxAiWidget.UseVisualStyleBackColor = true;
            // 
            // Ut2AiWidget
            // 
            this.Ut2AiWidget.AutoSize = true;
            this.Ut2AiWidget.Location = new System.Drawing.Point(6, 144);
            this.Ut2AiWidget.Name = "Ut2AiWidget";
            this.Ut2AiWidget.Size = new System.Drawing.Size(360, 24);
            this.Ut2AiWidget.TabIndex = 19;
            this.Ut2AiWidget.Text = "Tellania Ultimate Traffic 2 or Ultimate Traffic Live";
            this.Ut2AiWidget.UseVisualStyleBackColor = true;
            // 
            // WoaiWidget
            // 
            this.WoaiWidget.AutoSize = true;
            this.WoaiWidget.Location = new System.Drawing.Point(6, 174);
            this.WoaiWidget.Name = "WoaiWidget";
            this.WoaiWidget.Size = new System.Drawing.Size(106, 24);
            this.WoaiWidget.TabIndex = 18;
            this.WoaiWidget.Text = "World of AI";
            this.WoaiWidget.UseVisualStyleBackColor = true;
            // 
            // PreviousButton
            // 
            this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviousButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousButton.Location = new System.Drawing.Point(518, 287);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(87, 23);
            this.PreviousButton.TabIndex = 38;
            this.PreviousButton.Text = "Previous";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextButton.Location = new System.Drawing.Point(611, 287);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(86, 23);
            this.NextButton.TabIndex = 37;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // TrafficGlobalAiWidget
            // 
            this.TrafficGlobalAiWidget.AutoSize = true;
            this.TrafficGlobalAiWidget.Location = new System.Drawing.Point(6, 25);
            this.TrafficGlobalAiWidget.Name = "TrafficGlobalAiWidget";
            this.TrafficGlobalAiWidget.Size = new System.Drawing.Size(198, 24);
            this.TrafficGlobalAiWidget.TabIndex = 24;
            this.TrafficGlobalAiWidget.Text = "Just Flight Traffic Global";
            this.TrafficGlobalAiWidget.UseVisualStyleBackColor = true;
            // 
            // WizardConfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(709, 321);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.ConfigGroup);
            this.Controls.Add(this.SelectAiPackageGroup);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(725, 360);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(725, 360);
            this.Name = "WizardConfigurator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB V3.2 Configuration Wizard, Step {0} of {1}";
            this.ConfigGroup.ResumeLayout(false);
            this.ConfigGroup.PerformLayout();
            this.SelectAiPackageGroup.ResumeLayout(false);
            this.SelectAiPackageGroup.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
