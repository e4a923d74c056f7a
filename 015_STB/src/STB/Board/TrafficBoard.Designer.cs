using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace STB.Board
{
    /// <summary>
    /// The board's controls and their wiring (the designer half of the form).
    /// </summary>
    public abstract partial class TrafficBoard
    {
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem airportsToolStripMenuItem;
        private ToolStripMenuItem compileAirportsToolStripMenuItem;
        private ToolStripMenuItem makeRunwaysToolStripMenuItem;
        private ToolStripMenuItem optimiseTrafficVolumesToolStripMenuItem;
        private ToolStripMenuItem userAircraftToolStripMenuItem;
        private ToolStripMenuItem describeStateToolStripMenuItem;
        private ToolStripMenuItem resetStateToolStripMenuItem;
        private ToolStripMenuItem recalculateScheduleToolStripMenuItem;
        private ToolStripMenuItem recalculateRunwayToolStripMenuItem;
        private ToolStripMenuItem automaticRunwayToolStripMenuItem;
        private ToolStripMenuItem userSpecifiedRunwayToolStripMenuItem;
        private ToolStripMenuItem recalculateParkingToolStripMenuItem;
        private ToolStripMenuItem automaticParkingToolStripMenuItem;
        private ToolStripMenuItem userSpecifiedParkingToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem dumpDatabaseToolStripMenuItem;
        private ToolStripMenuItem toggleActionBarToolStripMenuItem;
        private ToolStripMenuItem updaterToolStripMenuItem;
        private ToolStripMenuItem rearmConfigWizardToolStripMenuItem;
        private ToolStripMenuItem runUnitTestsToolStripMenuItem;
        private ToolStripMenuItem test1ToolStripMenuItem;
        private ToolStripMenuItem test2ToolStripMenuItem;

        private Label BoardHeaderText;
        private PictureBox BoardAirportLogo;
        private Label BoardDateNow;
        private Label BoardTimeNow;
        private ComboBox AirportSelectionControl;
        private RadioButton ArrivalsControl;
        private RadioButton DeparturesControl;
        private RadioButton SplitAD;
        private RadioButton SplitDA;
        private CheckBox ActivateCustomFilterControl;
        private SplitContainer splitContainer1;
        private DataGridView upperGrid;
        private DataGridView lowerGrid;
        private Button ConnectButton;
        private Button PreviousButton;
        private Label PageCounter;
        private Button NextButton;
        private TextBox MessageControl;
        private ProgressBar BoardLoadBar;
        private Label UserAircraftInUseLabel;
        private Label Com1InUseLabel;
        private Label AIRoundPendingLabel;
        private Label AutoAirportSelectLabel;
        private Label UserFlightController;

        private static ToolStripMenuItem MenuItem(string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            if (click != null) item.Click += click;
            return item;
        }

        private static DataGridView FlightGrid()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoGenerateColumns = true,
                ScrollBars = ScrollBars.None
            };
        }

        private void InitializeComponent()
        {
            components = new Container();
            SuspendLayout();

            settingsToolStripMenuItem = MenuItem("Settings", settingsToolStripMenuItem_Click);
            compileAirportsToolStripMenuItem = MenuItem("Compile airports", compileAirportsToolStripMenuItem_Click);
            makeRunwaysToolStripMenuItem = MenuItem("Make runways", makeRunwaysToolStripMenuItem_Click);
            optimiseTrafficVolumesToolStripMenuItem = MenuItem("Optimise traffic volumes", optimiseTrafficVolumesToolStripMenuItem_Click);
            airportsToolStripMenuItem = new ToolStripMenuItem("Airports", null,
                compileAirportsToolStripMenuItem, makeRunwaysToolStripMenuItem, optimiseTrafficVolumesToolStripMenuItem);
            describeStateToolStripMenuItem = MenuItem("Describe state", describeStateToolStripMenuItem_Click);
            resetStateToolStripMenuItem = MenuItem("Reset state", (sender, e) => _userAircraft.ResetState());
            recalculateScheduleToolStripMenuItem = MenuItem("Recalculate schedule", null);
            automaticRunwayToolStripMenuItem = MenuItem("Automatic", automaticRunwayToolStripMenuItem_Click);
            userSpecifiedRunwayToolStripMenuItem = MenuItem("Choose...", userSpecifiedRunwayToolStripMenuItem_Click);
            recalculateRunwayToolStripMenuItem = new ToolStripMenuItem("Recalculate runway", null,
                automaticRunwayToolStripMenuItem, userSpecifiedRunwayToolStripMenuItem);
            automaticParkingToolStripMenuItem = MenuItem("Automatic", automaticParkingToolStripMenuItem_Click);
            userSpecifiedParkingToolStripMenuItem = MenuItem("Choose...", userSpecifiedParkingToolStripMenuItem_Click);
            recalculateParkingToolStripMenuItem = new ToolStripMenuItem("Recalculate parking", null,
                automaticParkingToolStripMenuItem, userSpecifiedParkingToolStripMenuItem);
            userAircraftToolStripMenuItem = new ToolStripMenuItem("User aircraft", null,
                describeStateToolStripMenuItem, resetStateToolStripMenuItem, recalculateScheduleToolStripMenuItem,
                recalculateRunwayToolStripMenuItem, recalculateParkingToolStripMenuItem);
            dumpDatabaseToolStripMenuItem = MenuItem("Dump database", null);
            toggleActionBarToolStripMenuItem = MenuItem("Hide action bar", toggleActionBarToolStripMenuItem_Click);
            updaterToolStripMenuItem = MenuItem("Check for updates", UpdaterMenuItem_Click);
            rearmConfigWizardToolStripMenuItem = MenuItem("Re-arm configuration wizard", RearmConfigWizard);
            runUnitTestsToolStripMenuItem = MenuItem("Run unit tests", runUnitTestsToolStripMenuItem_Click);
            test1ToolStripMenuItem = MenuItem("Test 1", test1ToolStripMenuItem_Click);
            test2ToolStripMenuItem = MenuItem("Test 2", Test2ToolStripMenuItem_Click);
            toolsToolStripMenuItem = new ToolStripMenuItem("Tools", null,
                dumpDatabaseToolStripMenuItem, toggleActionBarToolStripMenuItem, updaterToolStripMenuItem,
                rearmConfigWizardToolStripMenuItem, runUnitTestsToolStripMenuItem, test1ToolStripMenuItem, test2ToolStripMenuItem);
            menuStrip1 = new MenuStrip { Dock = DockStyle.Top };
            menuStrip1.Items.AddRange(new ToolStripItem[] { settingsToolStripMenuItem, airportsToolStripMenuItem,
                userAircraftToolStripMenuItem, toolsToolStripMenuItem });

            BoardHeaderText = new Label { Location = new Point(12, 30), Size = new Size(560, 32),
                Font = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Bold), Text = "Traffic Board" };
            BoardAirportLogo = new PictureBox { Location = new Point(680, 28), Size = new Size(100, 36),
                SizeMode = PictureBoxSizeMode.Zoom };
            BoardDateNow = new Label { Location = new Point(560, 28), Size = new Size(115, 14), TextAlign = ContentAlignment.MiddleRight };
            BoardTimeNow = new Label { Location = new Point(560, 40), Size = new Size(115, 28), TextAlign = ContentAlignment.MiddleRight };

            AnchorStyles bottomLeft = AnchorStyles.Bottom | AnchorStyles.Left;
            AirportSelectionControl = new ComboBox { Location = new Point(202, 504), Size = new Size(460, 21), Anchor = bottomLeft };
            AirportSelectionControl.SelectionChangeCommitted += AirportSelectionControl_SelectionChangeCommitted;
            AirportSelectionControl.TextUpdate += AirportSelectionControl_TextUpdate;
            ArrivalsControl = new RadioButton { Location = new Point(12, 454), Size = new Size(90, 18), Anchor = bottomLeft, Text = "Arrivals", ForeColor = Color.White };
            ArrivalsControl.CheckedChanged += ArrivalsControl_CheckedChanged;
            DeparturesControl = new RadioButton { Location = new Point(12, 472), Size = new Size(90, 18), Anchor = bottomLeft, Text = "Departures", ForeColor = Color.White };
            DeparturesControl.CheckedChanged += DeparturesControl_CheckedChanged;
            SplitAD = new RadioButton { Location = new Point(12, 490), Size = new Size(90, 18), Anchor = bottomLeft, Text = "A/D", ForeColor = Color.White };
            SplitAD.CheckedChanged += SplitAD_CheckedChanged;
            SplitDA = new RadioButton { Location = new Point(12, 508), Size = new Size(90, 18), Anchor = bottomLeft, Text = "D/A", ForeColor = Color.White };
            SplitDA.CheckedChanged += SplitDA_CheckedChanged;
            ActivateCustomFilterControl = new CheckBox { Location = new Point(670, 504), Size = new Size(90, 21), Anchor = bottomLeft, Text = "Filter", ForeColor = Color.White };
            ActivateCustomFilterControl.CheckedChanged += ActivateCustomFilterControl_CheckedChanged;

            upperGrid = FlightGrid();
            upperGrid.CellPainting += HandleUpperCellPaint;
            upperGrid.MouseClick += HandleUpperMouseClick;
            upperGrid.MouseDoubleClick += HandleUpperMouseDoubleClick;
            upperGrid.Scroll += upperGrid_Scroll;
            lowerGrid = FlightGrid();
            lowerGrid.CellPainting += HandleLowerCellPaint;
            lowerGrid.MouseClick += HandleLowerMouseClick;
            lowerGrid.MouseDoubleClick += HandleLowerMouseDoubleClick;
            lowerGrid.Scroll += lowerGrid_Scroll;
            splitContainer1 = new SplitContainer { Location = new Point(12, 68), Size = new Size(768, 380),
                Orientation = Orientation.Horizontal, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
            splitContainer1.Panel1.Controls.Add(upperGrid);
            splitContainer1.Panel2.Controls.Add(lowerGrid);

            ConnectButton = new Button { Location = new Point(107, 454), Size = new Size(90, 23), Text = "Connect", Anchor = bottomLeft };
            ConnectButton.Click += ConnectButton_Click;
            PreviousButton = new Button { Location = new Point(107, 479), Size = new Size(75, 23), Text = "Previous", Anchor = bottomLeft, BackColor = SystemColors.Control };
            PreviousButton.Click += PreviousButton_Click;
            PageCounter = new Label { Location = new Point(572, 481), Size = new Size(90, 16), TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White, Anchor = bottomLeft };
            NextButton = new Button { Location = new Point(107, 504), Size = new Size(75, 23), Text = "Next", Anchor = bottomLeft, BackColor = SystemColors.Control };
            NextButton.Click += NextButton_Click;
            MessageControl = new TextBox { Location = new Point(202, 455), Size = new Size(578, 20), ReadOnly = true, Anchor = bottomLeft };
            BoardLoadBar = new ProgressBar { Location = new Point(12, 531), Size = new Size(768, 10), Visible = false, Anchor = bottomLeft };
            UserAircraftInUseLabel = new Label { Location = new Point(12, 549), Size = new Size(140, 16), Text = "User aircraft", Anchor = bottomLeft };
            Com1InUseLabel = new Label { Location = new Point(158, 549), Size = new Size(100, 16), Text = "COM1", Anchor = bottomLeft };
            AIRoundPendingLabel = new Label { Location = new Point(264, 549), Size = new Size(120, 16), Text = "AI-Round", Anchor = bottomLeft };
            AIRoundPendingLabel.Click += AIRoundPendingLabel_Click;
            AutoAirportSelectLabel = new Label { Location = new Point(390, 549), Size = new Size(120, 16), Text = "Auto airport", Anchor = bottomLeft };
            UserFlightController = new Label { Location = new Point(516, 549), Size = new Size(140, 16), Text = "User flight control", Anchor = bottomLeft };

            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(792, 573);
            KeyPreview = true;
            MainMenuStrip = menuStrip1;
            Text = "Traffic Board";
            Controls.AddRange(new Control[] { splitContainer1, BoardHeaderText, BoardAirportLogo, BoardDateNow, BoardTimeNow,
                AirportSelectionControl, ArrivalsControl, DeparturesControl, SplitAD, SplitDA, ActivateCustomFilterControl,
                ConnectButton, PreviousButton, PageCounter, NextButton, MessageControl, BoardLoadBar,
                UserAircraftInUseLabel, Com1InUseLabel, AIRoundPendingLabel, AutoAirportSelectLabel, UserFlightController, menuStrip1 });
            Load += HandleFormLoading;
            Resize += TB_Resize;
            KeyDown += HandleKeyPress;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
