/*
 * Shows one wizard step where the user ticks configuration actions in one group and picks a main
 * AI package from a set of radio buttons in another. ShowDialog first runs SetWidgetsState, which
 * enables and checks the options from the mode panel's IsSimLocal, whether a simulator is
 * installed, deployer checks and the client config's UT2 flag. It then saves IsSimLocal in
 * _isSimLocal, so the next call can tell the mode changed and re-check the options. On the first
 * call, defaults are loaded from the settings file, and the UT2 widgets are hidden and the rest
 * moved up if UT2 is unsupported. Previous and Next store the pressed button in _lastClick and
 * close, after which the caller reads the choices through the accessors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard
{
    /// <summary>
    /// Widgets are built by InitializeComponent, and their enabled and checked states are
    /// recomputed each time the dialog is shown.
    /// </summary>
    public class WizardConfigurator : WizardBase
    {
        /// <summary>
        /// Other wizard panel, queried through IsSimLocal each time the state is computed; it is
        /// stored here but not disposed here.
        /// </summary>
        private WizardModeSelector _modePanel;
        // Remember last state to track changes
        private bool _isSimLocal;

        public WizardConfigurator( WizardModeSelector modePanel )
        {
            if( STB.SharedComponents.TraceLog.isActive ) 
                STB.SharedComponents.TraceLog.Write( "> WizardConfigurator.ctor()" ) ;

            _modePanel = modePanel;

            this.InitializeComponent();
            // InitializeComponent sets ConfigureAiWidget.Checked before it attaches the
            // CheckedChanged handler, so the handler never runs for that first value; this line
            // brings the package group into line with it by hand.
            this.SelectAiPackageGroup.Enabled = this.ConfigureAiWidget.Checked;
            this.CreateToolTips();

			string v2AppDataPath = STB.SharedComponents.FileHelper.GetV2AppDataFolder();
            // First snapshot of the mode, compared against in SetWidgetsState until ShowDialog
            // replaces it.
            _isSimLocal = _modePanel.IsSimLocal() ;

            if( STB.SharedComponents.TraceLog.isActive ) 
                STB.SharedComponents.TraceLog.Write( "< WizardConfigurator.ctor()" ) ;
        }

        /// <summary>
        /// Runs only when UT2 is unsupported, after the UT2 widgets are hidden, to close the gaps
        /// they leave. Action column: ConfigureUT2Widget at y=55 is hidden, InstallSimPluginWidget
        /// moves 85→55, camera 115→85, compile 145→115 and upgrade icons 175→145. Package column:
        /// TrafficX moves 85→55, Orbx 115→85 and World of AI 145→115.
        /// </summary>
        private void RepositionWidgets()
        {
            if( STB.SharedComponents.TraceLog.isActive ) 
                STB.SharedComponents.TraceLog.Write( "> WizardConfigurator.RepositionWidgets()" ) ;

            this.ShiftWidgetUp( this.InstallSimPluginWidget );
            this.ShiftWidgetUp( this.ConfigureAiCameraWidget );
            this.ShiftWidgetUp( this.CompileDatabaseWidget );
            this.ShiftWidgetUp( this.UpgradeIconsWidget);

            this.ShiftWidgetUp(this.TrafficXAiWidget);
            this.ShiftWidgetUp(this.OrbxAiWidget);
            this.ShiftWidgetUp(this.WoaiWidget);
            this.ShiftWidgetUp(this.NoneAiWidget);
            // Called twice, so NoneAiWidget moves 60 px, from 205 to 145, into the place below
            // World of AI.
            this.ShiftWidgetUp(this.NoneAiWidget);

            // Each group loses 60 px of height (239→179), which is the two rows freed in each
            // column.
            this.ShrinkWidget( this.ConfigGroup );
            this.ShrinkWidget( this.SelectAiPackageGroup );

            if( STB.SharedComponents.TraceLog.isActive ) 
                STB.SharedComponents.TraceLog.Write( "< WizardConfigurator.RepositionWidgets()" ) ;
        }

        /// <summary>
        /// 30 px is the gap between rows in the designer layout (25, 55, 85, ...).
        /// </summary>
        private void ShiftWidgetUp( Control widget )
        {
            widget.Location = new Point( widget.Location.X, widget.Location.Y - 30 ) ;
        }

        private void ShrinkWidget( Control widget )
        {
            widget.Size = new Size( widget.Size.Width, widget.Size.Height - 60 ) ;
        }

        // Changes widget state according to underlying package state: ready to be deployed or already deployed
        public void SetWidgetsState()
        {
            if( STB.SharedComponents.TraceLog.isActive ) 
                STB.SharedComponents.TraceLog.Write( "> WizardConfigurator.SetWidgetsState()" ) ;

            // The non-short-circuit & runs both calls every time; the result is true only when the
            // mode panel says local and a simulator is installed.
            bool useLocalSim = ( ( _modePanel.IsSimLocal() & STB.SharedComponents.FileHelper.Instance.IsSimInstalled() ) ) ;

            STB.SharedComponents.Ut2Deployer ut2Dep = new STB.SharedComponents.Ut2Deployer( false ) ;
            if( STB.SharedComponents.TraceLog.isActive ) 
                STB.SharedComponents.TraceLog.Write( "WizardConfigurator.SetWidgetsState() useLocalSim:" + useLocalSim) ;

            // Enable mandatory options when needed (ie user switches to customisation mode).
            // In some cases additional checks might be needed (i.e. requirements not entirely fulfilled).
            this.InstallSimPluginWidget.Enabled = useLocalSim ;
            this.ConfigureAiCameraWidget.Enabled = useLocalSim;
            this.CompileDatabaseWidget.Enabled = useLocalSim;
            Traffic_Board.ClientConfigFile clientConfig = Traffic_Board.ClientConfigFile.Instance;
            string temp = null;
            // temp takes whatever IsDeployable writes back and is then ignored. UT2 is offered
            // only when it is deployable, the simulator is local and the client config supports
            // it. Setting Checked to the enabled value means a disabled option is never left
            // ticked.
            bool ut2Enabled = ut2Dep.IsDeployable(ref temp ) && (useLocalSim == true) && clientConfig.isUt2Supported == true;
            this.ConfigureUT2Widget.Enabled = ut2Enabled;
            this.ConfigureUT2Widget.Checked = ut2Enabled;

            // Runs after the Enabled flags above are set, because the first-time defaults copy
            // each Enabled into Checked.
            if (_firstTime == true)
            {
                this.DeployFirstTimeFormConfiguration();
                _firstTime = false;
            }

            // the upgrade icons option is disabled if there is nothing to upgrade (pre V2.4 v1.11.1.0 versions)
            // or it is the same already
            STB.SharedComponents.ShortcutUpdateDeployer upgradeIconsDep = new STB.SharedComponents.ShortcutUpdateDeployer();
            // Offered only if it can be deployed, has not been deployed yet, and the detected
            // simulator equals the enum's default value.
            bool upgradeIcons = upgradeIconsDep.IsDeployable(ref temp)
                && ( ! upgradeIconsDep.IsDeployed() )
                && STB.SharedComponents.FlightSimulator.GetSimulator() == default(STB.SharedComponents.FlightSimulator.SIMULTATOR_TYPE);
            this.UpgradeIconsWidget.Enabled = upgradeIcons;
            this.UpgradeIconsWidget.Checked = upgradeIcons;

            // On a mode change since the last ShowDialog, the three simulator options are forced
            // to match useLocalSim, throwing away any earlier manual unticking. UT2 follows its
            // own enabled state.
            if( _isSimLocal != _modePanel.IsSimLocal() )
            {
                // UI used to pop-up mode is changing, check all relevant options
                this.InstallSimPluginWidget.Checked = useLocalSim;
                this.ConfigureAiCameraWidget.Checked = useLocalSim;
                this.CompileDatabaseWidget.Checked = useLocalSim;
                this.ConfigureUT2Widget.Checked = this.ConfigureUT2Widget.Enabled;
            }

            if( STB.SharedComponents.TraceLog.isActive ) 
                STB.SharedComponents.TraceLog.Write( "< WizardConfigurator.SetWidgetsState()" ) ;
        }

        // Default AI choice is based on configuration done in stb.ini
        private void DeployFirstTimeFormConfiguration()
        {
            if (STB.SharedComponents.TraceLog.isActive)
                STB.SharedComponents.TraceLog.Write("> WizardConfigurator.DeployFirstTimeFormConfiguration()");

            // The flag is also cleared here, so this method runs at most once even if it is called
            // directly.
            _firstTime = false;
            Traffic_Board.ClientConfigFile clientConfig = Traffic_Board.ClientConfigFile.Instance;
            // Once hidden, these widgets are not shown again on later calls.
            if (clientConfig.isUt2Supported == false)
            {
                if (STB.SharedComponents.TraceLog.isActive)
                    STB.SharedComponents.TraceLog.Write("WizardConfigurator.DeployFirstTimeFormConfiguration() UT2 not supported.");

                this.ConfigureUT2Widget.Visible = false;
                this.Ut2AiWidget.Visible = false;
                this.MtxUt2AiWidget.Visible = false;
                this.RepositionWidgets();
            }
            // First-time default: every option that is available is ticked.
            this.InstallSimPluginWidget.Checked = this.InstallSimPluginWidget.Enabled;
            this.ConfigureAiCameraWidget.Checked = this.ConfigureAiCameraWidget.Enabled;
            this.CompileDatabaseWidget.Checked = this.CompileDatabaseWidget.Enabled;
            this.ConfigureUT2Widget.Checked = this.ConfigureUT2Widget.Enabled;

            // SetDefaults runs first, so a missing settings file leaves aiPackage at its default;
            // the file's values overwrite those defaults only when the path exists.
            Traffic_Board.StbSettings stbSettings = new Traffic_Board.StbSettings();
            stbSettings.SetDefaults();
            if (stbSettings.SettingsPathExists)
                stbSettings.ReadFromTextFile();
            // All package radio buttons share SelectAiPackageGroup, so checking one unchecks the
            // rest. UT2-based choices fall back to None when UT2 is unsupported, because their
            // buttons are hidden. Unknown values also map to None.
            switch (stbSettings.aiPackage)
            {
                case Traffic_Board.StbSettings.AI_PACKAGE.MTX_UT2:
                    // Did UT2 get disabled, but possibly combined Mtx/Ut2 previously sel...
                    if (clientConfig.isUt2Supported == true)
                        this.MtxUt2AiWidget.Checked = true;
                    else
                        this.NoneAiWidget.Checked = true;
                    break;
                case Traffic_Board.StbSettings.AI_PACKAGE.MY_TRAFFIC_X:
                    this.MtxAiWidget.Checked = true;
                    break;
                case Traffic_Board.StbSettings.AI_PACKAGE.ORBX_FTX:
                    this.OrbxAiWidget.Checked = true;
                    break;
                case Traffic_Board.StbSettings.AI_PACKAGE.TRAFFIC_X:
                    this.TrafficXAiWidget.Checked = true;
                    break;
                case Traffic_Board.StbSettings.AI_PACKAGE.UT2:
                    // Did UT2 get disabled, but Ut2 previously sel...
                    if (clientConfig.isUt2Supported == true)
                        this.Ut2AiWidget.Checked = true;
                    else
                        this.NoneAiWidget.Checked = true;
                    break;
                case Traffic_Board.StbSettings.AI_PACKAGE.WOAI:
                    this.WoaiWidget.Checked = true;
                    break;
                default:
                    this.NoneAiWidget.Checked = true;
                    break;
            }
            if (STB.SharedComponents.TraceLog.isActive)
                STB.SharedComponents.TraceLog.Write("< WizardConfigurator.DeployFirstTimeFormConfiguration()");
        }

        public override DialogResult ShowDialog( IWin32Window parent )
        {
            if( STB.SharedComponents.TraceLog.isActive ) 
                STB.SharedComponents.TraceLog.Write( "> WizardConfigurator.ShowDialog()" ) ;

            // Must run before the snapshot below, so it compares the current mode against the
            // value saved at the previous show.
            this.SetWidgetsState();

            // Saves the mode that this showing was built for.
            _isSimLocal = _modePanel.IsSimLocal() ;

            if( STB.SharedComponents.TraceLog.isActive ) 
                STB.SharedComponents.TraceLog.Write( "< WizardConfigurator.ShowDialog()" ) ;

            return base.ShowDialog( parent ) ;
        }

        /// <summary>
        /// Package choices can be changed only while AI configuration is ticked.
        /// </summary>
        private void ConfigureAiWidget_CheckedChanged( object sender, EventArgs e )
        {
            this.SelectAiPackageGroup.Enabled = this.ConfigureAiWidget.Checked;
        }

        private void PreviousButton_Click( object sender, EventArgs e )
        {
            // The caller tells Previous from Next through _lastClick, since neither handler sets
            // DialogResult.
            _lastClick = ButtonClick.eWizardPrevious;
            this.Close();
        }

        private void NextButton_Click( object sender, EventArgs e )
        {
            _lastClick = ButtonClick.eWizardNext;
            this.Close();
        }

        /// <summary>
        /// One ToolTip serves all widgets: it stays up 5000 ms and waits 1000 ms before showing
        /// again. The AI package text goes on the group and on five of its buttons; MtxUt2AiWidget
        /// and NoneAiWidget get none. The action texts come from WizardConfiguratorHelper.
        /// </summary>
        private void CreateToolTips()
        {
            ToolTip baseAircraftToolTip = new ToolTip();
            baseAircraftToolTip.AutoPopDelay = 5000;
            baseAircraftToolTip.ReshowDelay = 1000;

            string aiConfigTT = "Choose the AI Package you use the most; STB will import the corresponding aircraft and airline configuration files, and airline logos.";
            baseAircraftToolTip.SetToolTip(this.ConfigureAiWidget, aiConfigTT);
            baseAircraftToolTip.SetToolTip(this.SelectAiPackageGroup, aiConfigTT);
            baseAircraftToolTip.SetToolTip(this.MtxAiWidget, aiConfigTT);
            baseAircraftToolTip.SetToolTip(this.OrbxAiWidget, aiConfigTT);
            baseAircraftToolTip.SetToolTip(this.TrafficXAiWidget, aiConfigTT);
            baseAircraftToolTip.SetToolTip(this.WoaiWidget, aiConfigTT);
            baseAircraftToolTip.SetToolTip(this.Ut2AiWidget, aiConfigTT);

            baseAircraftToolTip.SetToolTip(this.ConfigureUT2Widget, WizardConfiguratorHelper.ut2TT);
            baseAircraftToolTip.SetToolTip(this.InstallSimPluginWidget, WizardConfiguratorHelper.simPluginTT);
            baseAircraftToolTip.SetToolTip(this.ConfigureAiCameraWidget, WizardConfiguratorHelper.viewAiTT);
            baseAircraftToolTip.SetToolTip(this.CompileDatabaseWidget, WizardConfiguratorHelper.compileDbTT);
            baseAircraftToolTip.SetToolTip(this.UpgradeIconsWidget, WizardConfiguratorHelper.upgradeIconsTT);
        }


        #region Accessors

        /// <summary>
        /// These accessors give the raw Checked value, whatever the Enabled or Visible state.
        /// SetWidgetsState keeps disabled action boxes unchecked, but a hidden one can still report
        /// its last value.
        /// </summary>
        public bool IsAiConfigChecked()
        {
            return ( this.ConfigureAiWidget.Checked );
        }
        public bool IsUt2Checked()
        {
            return (this.ConfigureUT2Widget.Checked);
        }

        public bool IsSimPluginChecked()
        {
            return ( this.InstallSimPluginWidget.Checked );
        }

        public bool IsAiCameraChecked()
        {
            return ( this.ConfigureAiCameraWidget.Checked ) ;
        }

        public bool IsCompileChecked()
        {
            return( this.CompileDatabaseWidget.Checked ) ;
        }

        public bool IsUpgradeIconsChecked()
        {
            return (this.UpgradeIconsWidget.Checked);
        }


        /// <summary>
        /// The package accessors share one radio group, so in normal use only one of them is true.
        /// </summary>
        public bool IsMtxAiChecked()
        {
            return ( this.MtxAiWidget.Checked ) ;
        }

        public bool IsTrafficXChecked()
        {
            return ( this.TrafficXAiWidget.Checked ) ;
        }

        public bool IsOrbxChecked()
        {
            return ( this.OrbxAiWidget.Checked ) ;
        }

        public bool IsWoaiChecked()
        {
            return ( this.WoaiWidget.Checked ) ;
        }

        public bool IsUt2AiChecked()
        {
            return (this.Ut2AiWidget.Checked);
        }
        public bool IsMtxUt2AiChecked()
        {
            return (this.MtxUt2AiWidget.Checked);
        }

        public bool IsNoAiPackageChecked()
        {
            return ( this.NoneAiWidget.Checked ) ;
        }


        #endregion


#region Widget Declarations

        private System.Windows.Forms.GroupBox ConfigGroup;
        private System.Windows.Forms.CheckBox ConfigureAiWidget;
        private System.Windows.Forms.CheckBox InstallSimPluginWidget;
        private System.Windows.Forms.CheckBox ConfigureAiCameraWidget;
        public System.Windows.Forms.CheckBox CompileDatabaseWidget;
        private System.Windows.Forms.CheckBox ConfigureUT2Widget;
        private System.Windows.Forms.GroupBox SelectAiPackageGroup;
        private System.Windows.Forms.Button PreviousButton;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.RadioButton NoneAiWidget;
        private System.Windows.Forms.RadioButton OrbxAiWidget;
        private System.Windows.Forms.RadioButton TrafficXAiWidget;
        private System.Windows.Forms.RadioButton MtxAiWidget;
        private System.Windows.Forms.RadioButton Ut2AiWidget;
        private System.Windows.Forms.RadioButton WoaiWidget;
        public System.Windows.Forms.CheckBox UpgradeIconsWidget;

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stays true until the first SetWidgetsState applies the settings-file defaults.
        /// </summary>
        private bool _firstTime = true;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: action boxes and package buttons sit 30 px apart. The minimum and
        /// maximum size are both 700x330, so the form has a fixed size, and the 60 px taken off in
        /// RepositionWidgets leaves empty space at the bottom instead of changing the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard.WizardConfigurator));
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
            this.ConfigGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.ConfigGroup.Location = new System.Drawing.Point(12, 12);
            this.ConfigGroup.Name = "ConfigGroup";
            this.ConfigGroup.Size = new System.Drawing.Size(278, 239);
            this.ConfigGroup.TabIndex = 36;
            this.ConfigGroup.TabStop = false;
            this.ConfigGroup.Text = "STB Configuration Actions";
            // 
            // UpgradeIconsWidget
            // 
            this.UpgradeIconsWidget.AutoSize = true;
            this.UpgradeIconsWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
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
            this.ConfigureAiWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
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
            this.InstallSimPluginWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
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
            this.ConfigureAiCameraWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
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
            this.CompileDatabaseWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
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
            this.ConfigureUT2Widget.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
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
            this.SelectAiPackageGroup.Controls.Add(this.MtxUt2AiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.NoneAiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.OrbxAiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.TrafficXAiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.MtxAiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.Ut2AiWidget);
            this.SelectAiPackageGroup.Controls.Add(this.WoaiWidget);
            this.SelectAiPackageGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.SelectAiPackageGroup.Location = new System.Drawing.Point(326, 12);
            this.SelectAiPackageGroup.Name = "SelectAiPackageGroup";
            this.SelectAiPackageGroup.Size = new System.Drawing.Size(346, 239);
            this.SelectAiPackageGroup.TabIndex = 35;
            this.SelectAiPackageGroup.TabStop = false;
            this.SelectAiPackageGroup.Text = "Select your main AI package";
            // 
            // MtxUt2AiWidget
            // 
            this.MtxUt2AiWidget.AutoSize = true;
            this.MtxUt2AiWidget.Location = new System.Drawing.Point(7, 175);
            this.MtxUt2AiWidget.Name = "MtxUt2AiWidget";
            this.MtxUt2AiWidget.Size = new System.Drawing.Size(333, 24);
            this.MtxUt2AiWidget.TabIndex = 23;
            this.MtxUt2AiWidget.Text = "Combined MyTrafficX and Ultimate Traffic 2";
            this.MtxUt2AiWidget.UseVisualStyleBackColor = true;
            // 
            // NoneAiWidget
            // 
            this.NoneAiWidget.AutoSize = true;
            this.NoneAiWidget.Checked = true;
            this.NoneAiWidget.Location = new System.Drawing.Point(7, 205);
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
            this.OrbxAiWidget.Location = new System.Drawing.Point(7, 115);
            this.OrbxAiWidget.Name = "OrbxAiWidget";
            this.OrbxAiWidget.Size = new System.Drawing.Size(160, 24);
            this.OrbxAiWidget.TabIndex = 21;
            this.OrbxAiWidget.Text = "Orbx FTX Australia";
            this.OrbxAiWidget.UseVisualStyleBackColor = true;
            // 
            // TrafficXAiWidget
            // 
            this.TrafficXAiWidget.AutoSize = true;
            this.TrafficXAiWidget.Location = new System.Drawing.Point(7, 85);
            this.TrafficXAiWidget.Name = "TrafficXAiWidget";
            this.TrafficXAiWidget.Size = new System.Drawing.Size(267, 24);
            this.TrafficXAiWidget.TabIndex = 16;
            this.TrafficXAiWidget.Text = "Just Flight TrafficX or TrafficX 360";
            this.TrafficXAiWidget.UseVisualStyleBackColor = true;
            // 
            // MtxAiWidget
            // 
            this.MtxAiWidget.AutoSize = true;
            this.MtxAiWidget.Location = new System.Drawing.Point(7, 25);
            this.MtxAiWidget.Name = "MtxAiWidget";
            this.MtxAiWidget.Size = new System.Drawing.Size(247, 24);
            this.MtxAiWidget.TabIndex = 17;
            this.MtxAiWidget.Text = "Aerosoft/SimMarket MyTrafficX";
            this.MtxAiWidget.UseVisualStyleBackColor = true;
            // 
            // Ut2AiWidget
            // 
            this.Ut2AiWidget.AutoSize = true;
            this.Ut2AiWidget.Location = new System.Drawing.Point(7, 55);
            this.Ut2AiWidget.Name = "Ut2AiWidget";
            this.Ut2AiWidget.Size = new System.Drawing.Size(199, 24);
            this.Ut2AiWidget.TabIndex = 19;
            this.Ut2AiWidget.Text = "Flight1 Ultimate Traffic 2";
            this.Ut2AiWidget.UseVisualStyleBackColor = true;
            // 
            // WoaiWidget
            // 
            this.WoaiWidget.AutoSize = true;
            this.WoaiWidget.Location = new System.Drawing.Point(7, 145);
            this.WoaiWidget.Name = "WoaiWidget";
            this.WoaiWidget.Size = new System.Drawing.Size(106, 24);
            this.WoaiWidget.TabIndex = 18;
            this.WoaiWidget.Text = "World of AI";
            this.WoaiWidget.UseVisualStyleBackColor = true;
            // 
            // PreviousButton
            // 
            this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviousButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.PreviousButton.Location = new System.Drawing.Point(493, 257);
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
            this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.NextButton.Location = new System.Drawing.Point(586, 257);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(86, 23);
            this.NextButton.TabIndex = 37;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // WizardConfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 292);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.ConfigGroup);
            this.Controls.Add(this.SelectAiPackageGroup);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(700, 330);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 330);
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
        /// <summary>
        /// Made in InitializeComponent and placed in SelectAiPackageGroup at y=175. It is hidden,
        /// and never shifted, when UT2 is unsupported.
        /// </summary>
        private RadioButton MtxUt2AiWidget;


#endregion
    }
}
