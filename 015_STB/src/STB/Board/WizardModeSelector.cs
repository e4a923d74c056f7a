using System;
using System.IO;
using System.Windows.Forms;

using STB.DeployableObjects;
using STB.Messages;
using STB.Utilities;

using STB.Wizard;
using STB.Simulator;

namespace STB.Board
{
    public partial class WizardModeSelector : WizardBase
    {
        const string title = "Configuration Wizard, Step 1 of {0}";

        /// <summary>
        /// Both radio button texts hold a {0} placeholder, filled here with the full simulator
        /// name, so the designer text must keep it.
        /// </summary>
        public WizardModeSelector()
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardModeSelector.ctor()");
            InitializeComponent();

            // Customise radio button contents.
            LocalSimButton.Text = string.Format(LocalSimButton.Text, FlightSimulator.GetFullSimulatorName());
            RemoteSimButton.Text = string.Format(RemoteSimButton.Text, FlightSimulator.GetFullSimulatorName());

            // Runs after InitializeComponent because it sets the radio buttons, and it always
            // checks exactly one of them.
            SetDefaults();
            if (TraceLog.isActive) TraceLog.Write("< WizardModeSelector.ctor()");
        }

        /// <summary>
        /// If the simulator is installed, default the local radio button value to true.
        /// </summary>
        private void SetDefaults()
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardModeSelector.SetDefaults()");

            // If we didn't find the simulator assume remote. There's not a question of if we have simconnect or not, if we do we might need to change hostnames.
            if (!FileHelper.Instance.IsSimInstalled())
            {
                RemoteSimButton.Checked = true;
                if (TraceLog.isActive) TraceLog.Write("< WizardModeSelector.SetDefaults() No local simulator found, assuming remote connection.");
            }
            else // It's installed.
            {
                // If there is a SimConnect.cfg, user already had set this up, default to remote.
                if (FileHelper.FindSimConnect() != null)
                {
                    // An existing SimConnect client file means a remote link was set up before, so
                    // remote wins even when the simulator is installed here.
                    RemoteSimButton.Checked = true;
                    if (TraceLog.isActive) TraceLog.Write("< WizardModeSelector.ctor() Found Simconnect client configuration file, assuming remote connection.");
                }
                else
                {
                    LocalSimButton.Checked = true;
                    if (TraceLog.isActive) TraceLog.Write("< WizardModeSelector.ctor() Local simulator and no simconnect client configuration file, assuming local connection.");
                }
            }
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            _lastClick = ButtonClick.Next;
            this.Close();
        }

        /// <summary>
        /// Only a local choice is checked. OK on the warning lets the form close with local still
        /// chosen. Cancel keeps the form open.
        /// </summary>
        private void WizardModeSelector_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardModeSelector_FormClosing()");

            // If we have chosen local mode, check if there is a local path at all to the simulator.
            if (LocalSimButton.Checked)
            {
                var fileHelper = FileHelper.Instance;
                var path = fileHelper.GetSimInstallPath();

                if (TraceLog.isActive) TraceLog.Write("WizardModeSelector_FormClosing(): Path To Sim is: " + path);
                // A null path and a path whose folder is gone both count as not installed.
                if (path == null || !Directory.Exists(path))
                {
                    // Production log 505
                    string msg = string.Format("Unable to locate {0} on this computer.  Did you mean to configure SuperTrafficBoard for a simulator running on another computer?  Click OK to continue, or Cancel to return to the dialog and change your settings.",
                        FlightSimulator.GetFullSimulatorName());

                    DialogResult result = MessageBox.Show(msg, "SuperTrafficBoard", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        // _lastClick stays Null while the form remains open, until Next sets it
                        // again.
                        _lastClick = ButtonClick.Null;
                        if (TraceLog.isActive) TraceLog.Write("WizardModeSelector_FormClosing(): Cancel");
                    }
                }
            }

            if (TraceLog.isActive) TraceLog.Write(string.Format("WizardModeSelector_FormClosing: Local is {0}, Button Clicked is {1}", LocalSimButton.Checked.ToString(), _lastClick.ToString()));
        }

        #region Public methods
        public bool IsSimLocal()
        {
            return LocalSimButton.Checked;
        }

        public bool IsSimRemote()
        {
            return RemoteSimButton.Checked;
        }

        public override void SetTitle(int index, int totalPanels)
        {
            this.Text = string.Format("{0}, Step {1} ", "STB Configuration Wizard", index);
        }
        #endregion
    }
}
