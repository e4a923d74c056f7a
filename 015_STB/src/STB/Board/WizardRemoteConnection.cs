/*
 * Collects the name or IP address of the remote simulator computer and prepares it for the
 * SimConnect client configuration and the local STB config. The constructor loads the existing
 * SimConnect settings, fills the text box from them and sets the save flag; TextChanged then keeps
 * that flag in step with edits. Next runs ValidateStbPc, which can reject the name, accept it, or
 * replace it with the file's value, and only closes the form when validation passes.
 * SimConnectRequiresSave, SaveSimConnectCfg and GetStbExeConfigDeployer all read the text box at
 * the moment they are called, so they reflect any replacement made during validation.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using STB.DeployableObjects;
using STB.Messages;
using STB.Simulator;
using STB.Utilities;
using STB.Wizard;

namespace STB.Board
{
    public partial class WizardRemoteConnection : WizardBase
    {
        /// <summary>
        /// Holds the loaded SimConnect client settings; its simComputerName is the baseline that
        /// both TextChanged and ValidateStbPc compare the text box against.
        /// </summary>
        private FSObjects.SimConnectClientConfig _simConnectCfg = new FSObjects.SimConnectClientConfig();
        /// <summary>
        /// True when the typed name differs from the loaded one, or when Load reported defaults;
        /// TextChanged can clear it again if the text is set back to the loaded name, even in the
        /// defaults case.
        /// </summary>
        private bool _requiresSave;
        private string _originalSimPcName;
        private ToolTip _toolTips = new ToolTip();

        public WizardRemoteConnection()
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardRemoteConnection.ctor()");
            InitializeComponent();
            // Add simulator names to dialogue
            Title.Text = string.Format(Title.Text, FlightSimulator.GetSimulatorName());
            ComputerNameLabel.Text = string.Format(ComputerNameLabel.Text, FlightSimulator.GetShortSimulatorName());
            Prerequisite.Text = string.Format(Prerequisite.Text, FlightSimulator.GetShortSimulatorName());

            // Setup Tool Tips
            _toolTips.SetToolTip(ComputerNameHelpIcon, "Click for help with the STB-DS Computer Name.");
            string toolTipString = string.Format("Enter the Computer Name (recommended) or the IP Address of the {0} computer.  Press the information button for further assistance.", FlightSimulator.GetSimulatorName());
            _toolTips.SetToolTip(ComputerNameLabel, toolTipString);
            _toolTips.SetToolTip(SimComputerNameCtrl, toolTipString);

            bool usesDefaults = _simConnectCfg.Load();
            _simConnectCfg.InitialiseSimComputerWidget(SimComputerNameCtrl);

            _originalSimPcName = SimComputerNameCtrl.Text;
            // Set after the widget is filled, so this value wins over any TextChanged raised
            // meanwhile. Load returns true when no file exists (defaults in use), so the file is
            // then flagged for writing even if nothing is edited.
            _requiresSave = usesDefaults;
            if (TraceLog.isActive) TraceLog.Write("< WizardRemoteConnection.ctor()");
        }

        private void SimComputerNameCtrl_TextChanged(object sender, EventArgs e)
        {
            // This comparison is case-sensitive, unlike the one in ValidateStbPc: changing "simpc"
            // to "SIMPC" flags a save, yet validation treats the two as the same name and does not
            // prompt.
            if (_simConnectCfg.simComputerName != SimComputerNameCtrl.Text)
                _requiresSave = true;
            else
                _requiresSave = false;
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardRemoteConnection.NextButton()");
            // Validation runs before _lastClick is set because it may show dialogs or rewrite the
            // text box; on failure the form stays open and _lastClick keeps whatever value it had.
            bool validated = ValidateStbPc();
            if (!validated)
            {
                if (TraceLog.isActive) TraceLog.Write("< WizardRemoteConnection.NextButton() Returning to Dialogue.");
                return; // Problem: Configuration to the computer is missing or simconnect doesn't like the computer name.
            }
            _lastClick = ButtonClick.Next;
            // _lastClick is assigned before Close so the Next result is already in place while the
            // form closes.
            this.Close();
            if (TraceLog.isActive) TraceLog.Write("< WizardRemoteConnection.NextButton()");
        }

        private void PreviousButton_Click(object sender, EventArgs e)
        {
            _lastClick = ButtonClick.Previous;
            this.Close();
        }

        public override void SetTitle(int index, int totalPanels)
        {
            this.Text = string.Format("{0}, Step {1} of {2}", "STB Configuration Wizard", index, totalPanels);
        }

        public bool SimConnectRequiresSave()
        {
            return _requiresSave;
        }

        public bool SaveSimConnectCfg()
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardRemoteConnection.SaveSimConnectCfg() RequiresSave:" + _requiresSave.ToString());
            // Writes whatever is in the text box now, whether or not _requiresSave is set; the
            // flag is only logged here.
            _simConnectCfg.SetSimComputerName(SimComputerNameCtrl);
            bool saved = _simConnectCfg.Save();
            if (TraceLog.isActive) TraceLog.Write(string.Format("WizardRemoteConnection.SaveSimConnectCfg() SimComputer:{0}, Saved:{1}.", SimComputerNameCtrl.Text, saved));
            return saved;
        }

        /// <summary>
        /// Return values from the Wizard that I need to build the local StbExeConfig.xml file.
        /// </summary>
        public StbExeConfigDeployer GetStbExeConfigDeployer()
        {
            // Uses the current text box value, so if the user picked No during validation this is
            // the name taken from the SimConnect file.
            StbExeConfigDeployer cfg = new StbExeConfigDeployer(SimComputerNameCtrl.Text);
            return cfg;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only two simulator types have a guide; any other type throws
            // InvalidOperationException out of the click handler. The relative paths are resolved
            // against the process working directory.
            switch (FlightSimulator.GetSimulator())
            {
                case FlightSimulator.SIMULTATOR_TYPE.FSX:
                    System.Diagnostics.Process.Start(@"Documentation\Client Server User Guide FSX FSX-SE-SA.pdf");
                    break;
                case FlightSimulator.SIMULTATOR_TYPE.FSXSE_SXS:
                    System.Diagnostics.Process.Start(@"Documentation\Client Server User Guide FSX-SE-SXS.pdf");
                    break;
                default:
                    throw new InvalidOperationException(string.Format("WizardRemoteConnection: Unexpected simulator type {0} encountered when clicking Remote Configuration Guide link.", FlightSimulator.GetSimulator()));
            }
        }

        /// <summary>
        /// Checks SimConnect.cfg on validation; with no SimConnect.cfg only the name is checked.
        /// If they didn't enter a value in the Configuration Wizard, stop them from proceeding.
        /// </summary>
        /// <returns>
        /// True if the form validated or false is the user cancelled.
        /// </returns>
        private bool ValidateStbPc()
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardRemoteConnection.Validate()");
            // Checks run in this order: empty name, name with a space, no SimConnect file
            // (accept), then comparison with the file's name.
            if (string.IsNullOrEmpty(SimComputerNameCtrl.Text))
            {
                MessageBox.Show(this, string.Format("You must specify a value for the {0} computer name before you can continue.", FlightSimulator.GetSimulatorName()), "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else if (SimComputerNameCtrl.Text.Contains(" "))
            {
                MessageBox.Show(this, string.Format("The {0} computer name cannot contain spaces.", FlightSimulator.GetSimulatorName()), "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else if (!_simConnectCfg.Exists())
            {
                // With no SimConnect file there is nothing to conflict with, so any non-empty name
                // without spaces is accepted.
                if (TraceLog.isActive) TraceLog.Write("< WizardRemoteConnection.Validate() true, No Simconnect.cfg");
                return true;
            }
            else
            {
                // If STB Pc is different from what is in the SimConnect.cfg then ask user if they want to overwrite or cancel back to the wizard.
                string simconnectPC  = _simConnectCfg.simComputerName;
                string wizardProvidedPc = SimComputerNameCtrl.Text;
                // Both names are upper-cased, so a case-only difference counts as a match: "SimPC"
                // against "SIMPC" skips the prompt and returns true at the end.
                if (simconnectPC.ToUpper() != wizardProvidedPc.ToUpper())
                {
                    string msg = string.Format("The SimConnect client configuration file already has a {0} computer name value that is different to the one you just provided in the Configuration Wizard.\n\nExisting {0} computer name in the file: {1} \nNew computer name you entered in theSTBd: {2} \n\nDo you wish the use your new value , the existing value from the client configuration file, or return to the previous dialog?\n\n- Click Yes use the computer name name you provided ({2}).\n- Click No to use the existing value from the configuration file ({1}).\n- Click Cancel to return to the previous dialog.", FlightSimulator.GetShortSimulatorName(), simconnectPC, wizardProvidedPc);
                    if (TraceLog.isActive) TraceLog.Write("WizardRemoteConnection.Validate() User choose ");
                    DialogResult configPcChoice = MessageBox.Show(this, msg, "SuperTrafficBoard", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    switch (configPcChoice)
                    {
                        case DialogResult.Yes:
                            // Yes keeps the typed name; since it differs from the file,
                            // TextChanged has already left _requiresSave true, so a later save
                            // overwrites the file's name.
                            if (TraceLog.isActive) TraceLog.Write("< WizardRemoteConnection.Validate() Yes, true"); return true;
                        case DialogResult.No:
                            if (TraceLog.isActive) TraceLog.Write("< WizardRemoteConnection.Validate() No, true");
                            // Writing the file's name into the text box raises TextChanged, which
                            // now sees equal strings and clears _requiresSave; control then falls
                            // out of the switch to the final return true.
                            SimComputerNameCtrl.Text = _simConnectCfg.simComputerName;
                            break;
                        case DialogResult.Cancel:
                            // Cancel returns false, so NextButton_Click leaves the form open for
                            // the user to edit the name.
                            if (TraceLog.isActive) TraceLog.Write("< WizardRemoteConnection.Validate() Cancel, false"); return false;
                    }
                }
            }
            if (TraceLog.isActive) TraceLog.Write("< WizardRemoteConnection.Validate() true, values match");
            return true;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(@"Documentation\STB-DS Computer Name.pdf");
        }

    }
}
