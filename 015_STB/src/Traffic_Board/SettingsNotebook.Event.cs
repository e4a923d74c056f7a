using System;
using System.Windows.Forms;
using System.Data;
using STB.SharedComponents;
using FSObjects;
using System.Drawing;

namespace Traffic_Board
{
    public sealed partial class SettingsNotebook : Form
    {
        #region Form Event Handlers

        /// <summary>
        /// Update the properties as values get replaced
        /// </summary>
        private void TextGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView textGrid = (DataGridView)sender;
            DataGridViewCell thisCell = textGrid[e.ColumnIndex, e.RowIndex];

            // Empty cells will lead to a null value, need to detect and correct that
            if (thisCell.Value == System.DBNull.Value || thisCell.Value == null)
            {
                // DBNull and null both become an empty string here, so the ToString() and IndexOf
                // calls below never run on a null value.
                thisCell.Value = "";
            }

            // We don't allow commas in any text columns.
            string thisValue = thisCell.Value.ToString();
            if (thisValue.IndexOf(',') > -1)   // Contains a comma
            {
                // The warning is shown and CancelEdit is called, but no early return follows, so
                // the upper-casing step below still runs on the same cell.
                Language.Dialogue(Language.STRING_KEYS.COMMAS_IN_TEXT_TABLE);
                textGrid.CancelEdit();
            }

            // Automatically promote the first column to UpperCase.
            if (e.ColumnIndex == 0)
            {
                if (_selectedTextTable.Equals(TEXT_TABLES.AIRLINES) || _selectedTextTable.Equals(TEXT_TABLES.AIRPORTS))
                {
                    // Only column 0 of the airlines and airports tables is upper-cased. Callsign
                    // override and aircraft keys keep the case the user typed, and those tables
                    // compare case-sensitively, so "abc" and "ABC" stay separate rows.
                    thisCell.Value = thisCell.Value.ToString().ToUpper();
                }
            }
        }

        /// <summary>
        /// Checkbox event handler to change the hidden or expose flight data
        /// </summary>
        private void hideDuplicatesControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.hideDuplicates = hideDuplicatesControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Event handler used to create a blank row when adding a new row.
        /// </summary>
        private void TextGrid_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            foreach (DataGridViewCell thisCell in e.Row.Cells)
            {
                // New grid rows are seeded according to each cell's ValueType. Any type not listed
                // here keeps its null default.
                if (thisCell.ValueType == typeof(string))
                {
                    thisCell.Value = "";
                }
                else if (thisCell.ValueType == typeof(Aircraft.FLIGHT_TYPE))
                {
                    thisCell.Value = Aircraft.FLIGHT_TYPE.NotSpecified;
                }
                else if (thisCell.ValueType == typeof(ushort))
                {
                    // The seed is the int 0, boxed, for ushort cells. Conversion to the ushort
                    // column happens when the value is written back to the DataTable.
                    thisCell.Value = 0;
                }
            }
        }

        /// <summary>
        /// This helper routine examines the state of the board mode buttons and interpret them ready for conversion to text.
        /// </summary>
        private void InterpretModeButtons()
        {
            // Only the first checked button is used. If none is checked, displayMode stays as it
            // was.
            if (SummaryModeButton.Checked)
            {
                _settings.displayMode = StbSettings.DISPLAY_MODE.SUMMARY;
            }
            else if (HistoricalModeButton.Checked)
            {
                _settings.displayMode = StbSettings.DISPLAY_MODE.DETAIL;
            }
            else if (PredictionModeButton.Checked)
            {
                _settings.displayMode = StbSettings.DISPLAY_MODE.PREDICTIONS;
            }
        }

        /// <summary>
        /// Checkbox event handler to change the board mode
        /// </summary>
        private void SummaryModeButton_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the Detailed and Prediction handlers, this one marks values unsaved even
            // while events are suppressed, because those lines sit outside the guard.
            if (!_supressEvents)
            {
                InterpretModeButtons();
                SetPredictionControlsState(false);

                // Force regeneration of all entries
                _displayModeChanged = true;
            }

            // Summary mode disables the terminated-arrival and remove-departure period controls.
            // Detailed and Prediction modes enable them again.
            SetTerminatedVisibility(false);
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Event handler for Callsign Overrides Radio Button.
        /// </summary>
        private void CallsignOverridesButton_CheckedChanged(object sender, EventArgs e)
        {
            // This handler also fires when the radio button is unchecked. The Checked test ignores
            // that case.
            if (EditCallsignOverridesChoice.Checked)   // Only deal with code for 'Checking' the button, if the user looks at something else, we don't need to update it.
            {
                // The table is built and filled from the live overrides only the first time this
                // choice is checked. Later selections reuse it, so edits made in the grid survive
                // switching between tables.
                if (_callsignOverridesTable == null)
                {
                    CreateCallsignOverridesTable();

                    // Now copy callsign overrides into our table.
                    DataRow thisRow;
                    foreach (string thisKey in _liveCallsignOverridesDatabase.Keys)
                    {
                        thisRow = _callsignOverridesTable.NewRow();
                        // Column 0 holds the callsign key and column 1 the replacement. This
                        // depends on the column order that CreateCallsignOverridesTable sets.
                        thisRow[0] = thisKey;
                        thisRow[1] = _liveCallsignOverridesDatabase[thisKey];
                        // Rows.Add enforces the primary key, so a duplicate key would throw here.
                        // Keys taken from a dictionary are already distinct.
                        _callsignOverridesTable.Rows.Add(thisRow);
                    }
                }
                _selectedTextTable = TEXT_TABLES.CALLSIGN_OVERRIDES;
                _selectedDataTable = _callsignOverridesTable;

                // The four flags are passed by position to ConfigureTextTableSelection, so their
                // order matters.
                ConfigureTextTableSelection(false, false, true, true);   // Control the buttons and membership of table blocks
            }
        }

        /// <summary>
        /// Use this function to totally create a new CallsignOverridesTable as completely as possible (used from multiple places).
        /// </summary>
        private void CreateCallsignOverridesTable()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("SettingsNotebook: Creating Callsign Overrides Table.");
            }

            // Now build the overrides table
            _callsignOverridesTable = new DataTable("CallSign Overrides Table");
            // Case-sensitive comparison means keys differing only in letter case count as distinct
            // primary-key values.
            _callsignOverridesTable.CaseSensitive = true;

            // Define columns for the overrides table
            DataColumn parameter = new DataColumn();

            // Add key as 1st column.
            parameter.DataType = System.Type.GetType("System.String");
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONFIG_COL_OVERRIDE_CALLSIGN);
            parameter.ReadOnly = false;
            // Unique is left false, but setting PrimaryKey below makes ADO.NET enforce uniqueness
            // and non-null on this column anyway. Adding a row with a duplicate or null callsign
            // throws.
            parameter.Unique = false;
            _callsignOverridesTable.Columns.Add(parameter);
            parameter.SetOrdinal(0);   // set column ordinal to 0
            DataColumn[] keys = new DataColumn[1];
            keys[0] = parameter;
            // The primary key must be set after the column has been added to the table, because a
            // PrimaryKey column has to belong to this table.
            _callsignOverridesTable.PrimaryKey = keys;

            parameter = new DataColumn();
            // Add value as 2nd column
            parameter.DataType = System.Type.GetType("System.String");
            // The column name is assigned twice in a chain, which gives the same result as a
            // single assignment.
            parameter.ColumnName = parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONFIG_COL_OVERRIDE_CALLSIGN_WITH);
            parameter.ReadOnly = false;
            parameter.Unique = false;
            _callsignOverridesTable.Columns.Add(parameter);
            parameter.SetOrdinal(1);   // set column ordinal to 1
        }

        /// <summary>
        /// Use this function to create a new AircraftTable as completely as possible (used from multiple places).
        /// </summary>
        private void CreateAircraftTable()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("SettingsNotebook: Creating Aircraft Table.");
            }

            // Now build the aircraft data table
            _aircraftDataTable = new DataTable("Aircraft Data");
            _aircraftDataTable.CaseSensitive = true;

            // Define columns for the aircraft table
            DataColumn parameter = new DataColumn();

            // Add key as 1st column
            parameter.DataType = System.Type.GetType("System.String");
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONFIG_COL_AIRCRAFT_TYPE);
            parameter.ReadOnly = false;
            parameter.Unique = true;
            _aircraftDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(0);   // set column ordinal to 0
            DataColumn[] keys = new DataColumn[1];
            keys[0] = parameter;
            // The aircraft-type key is unique and non-null through both Unique and PrimaryKey, and
            // matching follows CaseSensitive set above.
            _aircraftDataTable.PrimaryKey = keys;

            // Add livery
            parameter = new DataColumn();
            parameter.DataType = System.Type.GetType("System.String");
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.AIRCRAFT_COL_LIVERY);
            parameter.ReadOnly = false;
            parameter.Unique = false;
            _aircraftDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(1);   // set column ordinal to 1

            // Add NumberInBlocks
            parameter = new DataColumn();
            // UInt16 columns accept values from 0 to 65535, so larger altitudes or separations
            // cannot be stored.
            parameter.DataType = System.Type.GetType("System.UInt16");
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONFIG_COL_NUM_IN_BLOCKS_SIZE);
            parameter.ReadOnly = false;
            parameter.Unique = false;
            // Per the existing note, the default of 3 is one more than a block size of 2. Rows
            // added through the grid get the default values from DefaultValuesNeeded rather than
            // from this column default.
            parameter.DefaultValue = 3;   // default one above amount in a block of 2.
            _aircraftDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(2);   // set column ordinal to 2

            // Add minAltitude for climbing
            parameter = new DataColumn();
            parameter.DataType = System.Type.GetType("System.UInt16");
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONFIG_COL_MIN_ROLLING_ALTITUDE);
            parameter.ReadOnly = false;
            parameter.Unique = false;
            parameter.DefaultValue = 10000;
            _aircraftDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(3);   // set column ordinal to 3

            // Add minSeparation for climbing
            parameter = new DataColumn();
            parameter.DataType = System.Type.GetType("System.UInt16");
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONFIG_COL_MIN_SEPARATION);
            parameter.ReadOnly = false;
            parameter.Unique = false;
            parameter.DefaultValue = 300;
            _aircraftDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(4);   // set column ordinal to 4
        }

        /// <summary>
        /// Use this function to create a new AirlinesTable as completely as possible (used from multiple places).
        /// </summary>
        private void CreateAirlinesTable()
        {
            // Now build the airlines data table
            if (TraceLog.isActive)
            {
                TraceLog.Write("SettingsNotebook: Creating Airlines Table.");
            }

            _airlinesDataTable = new DataTable("Airline Data");
            _airlinesDataTable.CaseSensitive = true;

            // Define columns for the airlines table
            DataColumn parameter = new DataColumn();

            // Add key as 1st column.
            parameter.DataType = System.Type.GetType("System.String");
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONFIG_COL_AIRLINE_CODE);
            parameter.ReadOnly = false;
            parameter.Unique = true;
            _airlinesDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(0);   // set column ordinal to 0
            DataColumn[] keys = new DataColumn[1];
            keys[0] = parameter;
            // The airline code is the primary key. Together with the upper-casing in
            // TextGrid_CellEndEdit, codes typed in different case fold to one key.
            _airlinesDataTable.PrimaryKey = keys;

            // Add airline name as 2nd column
            parameter = new DataColumn();
            parameter.DataType = System.Type.GetType("System.String");
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONFIG_COL_AIRLINE_NAME);
            parameter.ReadOnly = false;
            parameter.Unique = false;
            _airlinesDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(1);   // set column ordinal to 1

            // Add IATA code as 3rd column
            parameter = new DataColumn();
            parameter.DataType = System.Type.GetType("System.String");
            // Unlike the other headers, the IATA and ICAO headers are fixed English text rather
            // than localised strings.
            parameter.ColumnName = "IATA Code";
            parameter.ReadOnly = false;
            parameter.Unique = false;
            _airlinesDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(2);   // set column ordinal to 2

            // Add ICAO code as 4th column
            parameter = new DataColumn();
            parameter.DataType = System.Type.GetType("System.String");
            parameter.ColumnName = "ICAO Code";
            parameter.ReadOnly = false;
            parameter.Unique = false;
            _airlinesDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(3);   // set column ordinal to 3

            // Add airline type as 5th column
            parameter = new DataColumn();
            // This column holds the enum type itself. TextGrid_DefaultValuesNeeded matches on this
            // type to seed NotSpecified in new rows.
            parameter.DataType = typeof(Aircraft.FLIGHT_TYPE);
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONFIG_COL_AIRLINE_TYPE);
            parameter.ReadOnly = false;
            parameter.Unique = false;
            _airlinesDataTable.Columns.Add(parameter);
            parameter.SetOrdinal(4);   // set column ordinal to 4
        }

        /// <summary>
        /// Event handler to handle user changes to the FoldToUpper control.  In other centralised simulators there is no chance that flightplan callsigns will match those in the simulator, hence we can have a strong set of conventions for callsigns, this is a user facility to fold them to agreed forms.
        /// </summary>
        private void FoldToUpperControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)   // No need to set this when redrawing the notebook 
            {
                _settings.foldToUpperCase = FoldToUpperControl.Checked;
            }
            // The reconnect state and the unsaved flag are set even when events are suppressed,
            // that is, during a notebook reload. Only the stored setting is skipped.
            SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Event handler to trigger re-entry to sim if we become stuck after a "Taxi In" instruction.
        /// </summary>
        private void RecoverTaxiInKillControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)   // No need to set this when redrawing the notebook
            {
                _settings.recoverTaxiInKill = RecoverTaxiInKillControl.Checked;
                // Changing this option makes an FS reconnect optional rather than mandatory.
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Event handler when the user selects the Detailed Mode button
        /// </summary>
        private void DetailedModeButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)   // No need to set this when reloading the notebook
            {
                InterpretModeButtons();
                SetPredictionControlsState(false);

                // Force regeneration of all entries
                _displayModeChanged = true;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
            SetTerminatedVisibility(true);
        }

        /// <summary>
        /// Helper function to control visibility of Terminated controls as elsewhere.
        /// </summary>
        private void SetTerminatedVisibility(bool enabled)
        {
            TerminatedArrivalPeriodControl.Enabled = enabled;
            RemoveDeparturesPeriodControl.Enabled = enabled;
        }

        /// <summary>
        /// Event handler for signaling unsaved values.
        /// </summary>
        private void RemoveDeparturesPeriodControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Event handler to trigger re-entry to sim if we become stuck after a "Taxi" instruction.
        /// </summary>
        private void RecoverStuckAircraftControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.recoverStuckAircraft = RecoverStuckAircraftControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Event handler in case user wants to manually change main sim window when the AI shadow is selected.
        /// </summary>
        private void SwitchOnShadowControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.switchViewForShadow = SwitchOnShadowControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// This function is used for the SettingsNotebook Deployment page it determines when it should show which buttons and labels depending on whether the appropriate files are installed and whether they are deployed.
        /// </summary>
        private void UpdateDeploymentLabelsVisibilty()
        {
            string reason = null;

            // The same reason variable is passed by ref to both IsDeployable calls, so after the
            // second call it holds the plugin's result, not the aircraft's.
            if (_invisibleUserAircraft.IsDeployable(ref reason))
            {
                InvisibleAircraftGroup.Enabled = true;
                IANoFSIcon.Visible = false;
                IANoFSLabel.Visible = false;

                if (_invisibleUserAircraft.IsDeployed())
                {
                    IAInstalledLabel.Visible = true;
                    IANotInstalledLabel.Visible = false;
                    IADeployButton.Enabled = false;
                    IARemoveButton.Enabled = true;
                }
                else
                {
                    IAInstalledLabel.Visible = false;
                    IANotInstalledLabel.Visible = true;
                    IADeployButton.Enabled = true;
                    IARemoveButton.Enabled = false;
                }
            }
            else
            {
                // When the add-on cannot be deployed, only the group is disabled. The installed
                // and not-installed labels keep whatever state they had.
                InvisibleAircraftGroup.Enabled = false;
                IANoFSIcon.Visible = true;
                IANoFSLabel.Visible = true;
            }

            if (_stbSimPluginDeployer.IsDeployable(ref reason))
            {
                STBServerGroup.Enabled = true;
                SSNoFSIcon.Visible = false;
                SSNoFSLabel.Visible = false;

                // The plugin's deploy state is only queried once deployability is confirmed.
                // SetStbPluginControlsState handles any read failure on its own.
                SetStbPluginControlsState();
            }
            else
            {
                STBServerGroup.Enabled = false;
                SSNoFSIcon.Visible = true;
                SSNoFSLabel.Visible = true;
            }
        }

        /// <summary>
        /// This routine determines the state for the remote application deployment "remove" button that is common to both FS9 and FSX.
        /// </summary>
        private void SetStbPluginControlsState()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> WizardStatus.SetStbPluginControlsState");
            }

            // IsDeployed reads the simulator's dll.xml, which may be malformed. This try block
            // turns that failure into a message and a disabled state instead of letting the
            // exception reach the caller.
            try
            {
                if (_stbSimPluginDeployer.IsDeployed())
                {
                    SSInstalledLabel.Visible = true;
                    SSNotInstalledLabel.Visible = false;
                    SSDeployButton.Enabled = false;
                    SSRemoveButton.Enabled = true;
                }
                else
                {
                    SSInstalledLabel.Visible = false;
                    SSNotInstalledLabel.Visible = true;
                    SSDeployButton.Enabled = true;
                    SSRemoveButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("An error occurred while checking the {0} dll.xml file, located in {1}.  The file may have an incorrect structure.  As a result of this error, the deployment status of the STB Simulator Plugin cannot be determined which may lead to incorrect scheduled flight predictions and problems deleting AI aircraft.  The details of the error are:\n\n{2}", FlightSimulator.GetSimulatorName(), FileHelper.Instance.GetSimAppDataFolder(), ex.ToString());
                System.Windows.Forms.MessageBox.Show(this, errorMessage, "SuperTrafficBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                
                // Also log it as well for the Programmers' sake.
                if (TraceLog.isActive)
                {
                    TraceLog.Write("WizardStatus.SetStbPluginControlsState: " + errorMessage);
                }

                // Just for good measure we disable the input options so we can't act on reading the file - as the state is probably undefined anyway.
                SSInstalledLabel.Visible = false;
                SSNotInstalledLabel.Visible = false;
                SSDeployButton.Enabled = false;
                SSRemoveButton.Enabled = false;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< WizardStatus.SetStbPluginControlsState");
            }
        }

        /// <summary>
        /// Event handler for the deploy button for the invisible user aircraft so that the file is copied into position, and the user's aircraft.cfg is updated as well.
        /// </summary>
        private void IADeployButton_Click(object sender, EventArgs e)
        {
            string failMessage = null;
            if (_invisibleUserAircraft.Deploy(ref failMessage))
            {
                UpdateDeploymentLabelsVisibilty();
                // A restart of the simulator is flagged because the add-on and aircraft.cfg
                // changes take effect only then.
                SetRestartFSState(true);
            }
            else
            {
                // The failure text is joined onto the format string itself. A brace in failMessage
                // would therefore be read as a format item by string.Format.
                Language.Dialogue(string.Format("The WeltaTor Invisible User Aircraft cannot be deployed for the following reason:\n" + failMessage));
            }
        }

        /// <summary>
        /// Event handler for the remove button for the invisible user aircraft so that the file is removed, and the user's aircraft.cfg is updated as well.
        /// </summary>
        private void IARemoveButton_Click(object sender, EventArgs e)
        {
            // Remove returns no status, so the labels are refreshed from the actual deployed state
            // rather than assumed.
            _invisibleUserAircraft.Remove();
            UpdateDeploymentLabelsVisibilty();
            SetRestartFSState(true);
        }

        /// <summary>
        /// Event handler for the deploy button for the STB Sim Plugin so that the file is copied into position, and the user's dll.xml file is updated as well.
        /// </summary>
        private void SSDeployButton_Click(object sender, EventArgs e)
        {
            string failMessage = null;
            if (_stbSimPluginDeployer.Deploy(ref failMessage))
            {
                UpdateDeploymentLabelsVisibilty();
                SetRestartFSState(true);
            }
            else
            {
                Language.Dialogue(string.Format("The STB Simulator Plug-in cannot be deployed for the following reason:\n" + failMessage));
            }
        }

        /// <summary>
        /// Event handler for the remove button for the STB Sim Plugin so that the file is removed, and the user's dll.xml file is updated as well.
        /// </summary>
        private void SSRemoveButton_Click(object sender, EventArgs e)
        {
            _stbSimPluginDeployer.Remove();
            UpdateDeploymentLabelsVisibilty();
            SetRestartFSState(true);
        }

        /// <summary>
        /// Event handler for the UseSTBServerForDeleteAI checkbox which signals that we should use the STB Server comms to delete AI
        /// </summary>
        private void UseSTBServerDeleteAIControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.useSTBServerForDeleteAI = UseSTBServerDeleteAIControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                // This option needs a reconnect to take effect, which is why the reconnect
                // indicator is shown.
                SetFSReconnectVisibility(true);
            }
        }

        /// <summary>
        /// Event handler for the Prediction Mode button
        /// </summary>
        private void PredictionButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                InterpretModeButtons();
                // Only Prediction mode enables the prediction controls. Summary and Detailed
                // disable them.
                SetPredictionControlsState(true);

                // Force regeneration of all entries
                _displayModeChanged = true;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
            SetTerminatedVisibility(true);
        }

        /// <summary>
        /// Event handler for the radio button and indicators Font selection.
        /// </summary>
        private void RadioAndIndicatorsFontButton_Click(object sender, EventArgs e)
        {
            Font newFont = FontButton_Click(RadioAndIndicatorsFontControl, _settings.rbiFont);
            // A null result means the font choice was cancelled, and the stored font is kept.
            if (newFont != null)
            {
                _settings.rbiFont = newFont;
            }
        }

        /// <summary>
        /// Event handler for the FS Date Font Button.
        /// </summary>
        private void FSDateFontButton_Click(object sender, EventArgs e)
        {
            Font newFont = FontButton_Click(FSDateFontCtrl, _settings.fsDateFont);
            if (newFont != null)
            {
                _settings.fsDateFont = newFont;
            }
        }

        /// <summary>
        /// Event handler for the Airport selection font button.
        /// </summary>
        private void AirportFontButton_Click(object sender, EventArgs e)
        {
            Font newFont = FontButton_Click(AirportFontControl, _settings.airportSelectionFont);
            if (newFont != null)
            {
                _settings.airportSelectionFont = newFont;
            }
        }

        /// <summary>
        /// Event handler for the DeployUt2StbChanges Button.
        /// </summary>
        private void ut2DeployButton_Click(object sender, EventArgs e)
        {
            // This guard stops a deploy during a notebook reload. Save calls DeployUt2StbChanges
            // directly, without it.
            if (!_supressEvents)
            {
                DeployUt2StbChanges();
            }
        }

        /// <summary>
        /// This function also gets called during a settings save operation and via the <see cref="ut2DeployButton_Click"/>
        /// </summary>
        /// <returns>A boolean True for success and False for a problem...</returns>
        private bool DeployUt2StbChanges()
        {
            int l_port = 0;
            // TryParse is tested first, so the range checks only see a parsed value. For example,
            // "0", "70000" and "abc" are all rejected and nothing is written.
            if (!Int32.TryParse(ut2XmitPortControl.Text, out l_port) || (l_port < 1) || (l_port > 65535))
            {
                Language.Dialogue(string.Format("Value {0} is invalid for the UT2 Transmission port number.  Please select a value between 1 and 65535.", ut2XmitPortControl.Text));
                return false;
            }

            // Validate that there is a hotkey specified
            if (ut2HotKeyControl.Enabled && ut2HotKeyControl.Text.Trim() == "")
            {
                Language.Dialogue("You must specify a non-blank value for the UT2 Start Transmission Hotkey.");
                return false;
            }

            // The host name is trimmed before it is both validated and saved.
            string simHost = SimHostNameCtrl.Text.Trim();

            // Validate that there is a computer name specified
            if (SimHostNameCtrl.Enabled && simHost == "")
            {
                Language.Dialogue(string.Format("You must specify a non-blank value for the {0} Computer Name.", FlightSimulator.GetSimulatorName()));
                return false;
            }

            int l_stbDsPort = 0;
            if (!Int32.TryParse(StbDsPortControl.Text, out l_stbDsPort) || (l_stbDsPort < 1) || (l_stbDsPort > 65535))
            {
                Language.Dialogue(string.Format("Value {0} is invalid for the STB Data Server port number.  Please select a value between 1 and 65535.", StbDsPortControl.Text));
                return false;
            }

            // Sim elevated elements - these are set up by the routines called within and are then executed by the elevated process to modify the elevated parameters.
            string simElevated = "";
            // If no SimConnect is found, UT2 is assumed to carry the packets, so its hotkey and
            // port settings have to be pushed.
            if (FileHelper.FindSimConnect() == null)
            {
                // If we are using UT2 then we need to set its' properties, that affect how it sends the packets which don't use the SimConnect channel, these are things like the HotKey and Port number hence this block is not executed (the if block) when we are using SimConnect.
                _ut2.Set(ut2HotKeyControl.Text, l_port);

                string reason = null;
                // The deploy result and reason are not checked. Validation has already passed, so
                // the method goes on and still returns true.
                _ut2.Deploy(ref reason);

                // This will only work in Vista or later as we need to elevate
                if (Platform.GetOsVersion() > 5)
                {
                    // UT2 is always addressed as localhost here, whatever host name is in
                    // SimHostNameCtrl.
                    simElevated = STB.UAC.Helper.BuildUt2DeploymentString(ut2HotKeyControl.Text, "localhost", l_port);
                }
            }

            // Update the updatable properties of the STB Pacakge Config.
            _stbExeConfig.Update(l_port, simHost, l_stbDsPort);

            // These operations require an elevated datafile to be written, we will do this if in Vista or Newer OS (don't need to do this for XP or older).
            if (Platform.GetOsVersion() > 5)
            {
                // Set the UT2 port depending on whether we are using the sim.
                simElevated += STB.UAC.Helper.BuildStbDeploymentString(simHost, l_stbDsPort, l_port);
                // We call the configurator to do something in an elevated mode:
                STB.UAC.UacElevated.ApplyConfiguration(simElevated);
            }
            return true;
        }

        /// <summary>
        /// Event handler for the UT2 Start Transmission hot key selection event.
        /// </summary>
        private void ut2HotKeyControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _ut2Updated = true;
                // Hotkey changes are read by the simulator, so they need a simulator restart.
                SetRestartFSState(true); // Needs the above.
            }
        }

        /// <summary>
        /// Event handler for the UT2 transmission port control.
        /// </summary>
        private void ut2XmitPortControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _ut2Updated = true;
                // A port change always needs the board restarted. The simulator also needs a
                // restart only when UT2 is in use.
                SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
                // Restart sim if we are using UT2, no such thing if we are using SimConnect
                if (FileHelper.FindSimConnect() == null)
                {
                    SetRestartFSState(true);
                }
            }
        }

        /// <summary>
        /// Event handler for the SimHostname selection event.
        /// </summary>
        private void FsxHostnameControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _ut2Updated = true;
                SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
            }
        }

        /// <summary>
        /// Event handler for the STB Data Server port control.
        /// </summary>
        private void StbDsPortControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _ut2Updated = true;
                SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
            }
        }

        /// <summary>
        /// Event handler to update the user's settings file when the user turns on or off the ShowDepUt2IdCtrl checkbox.
        /// </summary>
        private void ShowDepUt2IdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents) 
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("> ShowDepUt2IdCtrl_CheckedChanged()");
                }

                // Index 36 into depColProps is fixed, so this checkbox relies on that column's
                // position in the departures column list.
                AIColumnProperties thisColumn = (AIColumnProperties)_settings.depColProps[36];
                thisColumn.visible = ShowDepUt2IdCtrl.Checked;

                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);

                if (TraceLog.isActive)
                {
                    TraceLog.Write("< ShowDepUt2IdCtrl_CheckedChanged() Visible:" + thisColumn.visible);
                }
            }
        }

        private void hideNISAircraftControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // Unlike most handlers here, this one does not set unSavedValues. Only the
                // indicator is shown.
                _settings.hideNotInService = hideNISAircraftControl.Checked;

                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// checkbox event handler for hiding incomplete flights.
        /// </summary>
        private void HideIncompleteFlightsControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The unSavedValues flag is not set here either, only the indicator.
                _settings.hideIncomplete = HideIncompleteFlightsControl.Checked;

                SetUnSavedValuesVisibility(true);

            }
        }

        /// <summary>
        /// Event handler for text changed event to change the prediction period.
        /// </summary>
        private void PredictionPeriodControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // An empty box is skipped, so clearing the text leaves the previous period in
                // place. Non-numeric or negative text makes Convert.ToUInt32 throw.
                if (PredictionPeriodControl.Text != "")
                {
                    uint hours = Convert.ToUInt32(PredictionPeriodControl.Text);
                    // The period is stored in seconds. For example, 6 hours times SECONDS_PER_HOUR
                    // gives 21600 if that constant is 3600.
                    _settings.predictionPeriod = hours * STBDefns.SECONDS_PER_HOUR;

                    // Force regeneration of all entries
                    _displayModeChanged = true;
                    _settings.unSavedValues = true;
                    SetUnSavedValuesVisibility(true);
                }
            }
        }

        /// <summary>
        /// Event handler for airport threshold control when text is changed => unsaved change.
        /// </summary>
        private void AirportThresholdControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// This event handler watches for selection changes to the list airports outside reality bubble control and then applies the changes to the settings.
        /// </summary>
        private void checkBox8_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.listAirportsOutsideBubble = AirportRealityBubbleControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// This event handler watches for changes to the ShowTodaysDataOnly checkbox so that we can update the setting appropriately.
        /// </summary>
        private void checkBox9_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.showTodaysDataOnly = ShowTodaysDataOnly.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// This event handler watches for changes to the EnableUT2Support checkbox so that we can set the appropriate visibility.
        /// </summary>
        private void EnableUT2Support_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.ut2Enabled = EnableUT2Support.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                SetUt2ControlState();
            }
        }

        /// <summary>
        /// Event handler for the PredictionPeriodControl combo box selection changed event.
        /// This gets fired when a different item is chosen - and when a new item is added.
        /// </summary>
        private void PredictionPeriodControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // Changing the selection only forces regeneration. The value itself is stored by
                // the TextChanged handler.
                _displayModeChanged = true;
            }
        }

        /// <summary>
        /// This event handler watches for changes to the Honour IFR Sliders checkbox so that we can update the setting appropriately and then apply the changes.
        /// </summary>
        private void HonourIfrSliders_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.honourIfrSliders = HonourIfrSliders.Checked;
                // The Honour IFR and VFR handlers force regeneration and show the indicator but
                // leave unSavedValues unset.
                _displayModeChanged = true;  // Force regeneration
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// This event handler watches for changes to the Honour VFR Sliders checkbox so that we can update the setting appropriately and then apply the changes.
        /// </summary>
        private void HonourVfrSliders_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.honourVfrSliders = HonourVfrSliders.Checked;
                _displayModeChanged = true;  // Force regeneration
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Simple helper function to set the state of the 'alternate colour' controls to a value passed in. Saves a lot of code fiddling with it.
        /// </summary>
        /// <param name="enabled">Set to true to enable the CAC controls, false to disable controls</param>
        private void SetCacControlState(bool enabled)
        {
            CAC_Colour.Enabled = enabled;
            CAC_ColourButton.Enabled = enabled;
        }

        /// <summary>
        /// Event handler to handle the change when we no longer want it
        /// </summary>
        private void CAC_Off_CheckedChanged(object sender, EventArgs e)
        {
            // The CAC radio handlers have no _supressEvents guard and never set unSavedValues.
            // They also fire when their button is unchecked, so the last handler to run decides
            // the value.
            SetCacControlState(false);
            _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.OFF;
        }

        /// <summary>
        /// Event handler to handle the change we need to alternate the colour on airports
        /// </summary>
        private void CAC_Airport_CheckedChanged(object sender, EventArgs e)
        {
            // Every choice except OFF enables the colour picker.
            SetCacControlState(true);
            _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.AIRPORTS;
        }
        /// <summary>
        /// Event handler to handle the change when we need to alternate the colour in schedule times
        /// </summary>
        private void CAC_Schedule_CheckedChanged(object sender, EventArgs e)
        {
            SetCacControlState(true);
            _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.TIMES;
        }

        /// <summary>
        /// Event handler to handle the change we need for alternating flight numbers.
        /// </summary>
        private void CAC_Code_CheckedChanged(object sender, EventArgs e)
        {
            SetCacControlState(true);
            _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.FLIGHT_NUMBER;

        }

        /// <summary>
        /// Event handler to handle the "Alternate when Text Changes" function.
        /// </summary>
        private void CAC_Remark_CheckedChanged(object sender, EventArgs e)
        {
            SetCacControlState(true);
            _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.STATES;
        }

        /// <summary>
        /// Event handler for the "alternate rows" colour change button
        /// </summary>
        private void CAC_ColourButton_Click(object sender, EventArgs e)
        {
            aColourDialogue.Color = _settings.alternateColumnColour;
            DialogResult choice = aColourDialogue.ShowDialog(this);
            if (choice.Equals(DialogResult.OK))
            {
                CAC_Colour.BackColor = aColourDialogue.Color;
                _settings.alternateColumnColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Event Handler for the sample button click
        /// </summary>
        private void CAC_Colour_Click(object sender, EventArgs e)
        {
            // Clicking the sample swatch opens the same dialogue as the button.
            CAC_ColourButton_Click(sender, e);       // Just forward the request to the button click handler
        }

        /// <summary>
        /// Event handler to handle the state changes to the context colours enable button
        /// </summary>
        private void CC_EnableControl_CheckedChanged(object sender, EventArgs e)
        {
            // Control enabling runs even while events are suppressed, so the controls follow the
            // checkbox during a reload as well.
            SetContextColourControlsState();
            if (!_supressEvents)
            {
                _settings.enableContextColours = CC_EnableControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Another helper routine to manage the state of the context colours controls - they are all activated when the header button is pressed
        /// </summary>
        private void SetContextColourControlsState()
        {
            // Every context-colour control follows the master checkbox. This also re-enables fill
            // buttons that a transparent-fill option had disabled.
            CC_ArrivedFillButton.Enabled = CC_EnableControl.Checked;
            CC_ArrivedLabel.Enabled = CC_EnableControl.Checked;
            CC_ArrivedSample.Enabled = CC_EnableControl.Checked;
            CC_ArrivedTextButton.Enabled = CC_EnableControl.Checked;
            CC_ArrivedTFill.Enabled = CC_EnableControl.Checked;
            CC_BoardingFillButton.Enabled = CC_EnableControl.Checked;
            CC_BoardingLabel.Enabled = CC_EnableControl.Checked;
            CC_BoardingSample.Enabled = CC_EnableControl.Checked;
            CC_BoardingTextButton.Enabled = CC_EnableControl.Checked;
            CC_BoardingTFill.Enabled = CC_EnableControl.Checked;
            CC_CancelledFillButton.Enabled = CC_EnableControl.Checked;
            CC_CancelledLabel.Enabled = CC_EnableControl.Checked;
            CC_CancelledSample.Enabled = CC_EnableControl.Checked;
            CC_CancelledTextButton.Enabled = CC_EnableControl.Checked;
            CC_CancelledTFill.Enabled = CC_EnableControl.Checked;
            CC_DelayedFillButton.Enabled = CC_EnableControl.Checked;
            CC_DelayedLabel.Enabled = CC_EnableControl.Checked;
            CC_DelayedSample.Enabled = CC_EnableControl.Checked;
            CC_DelayedTextButton.Enabled = CC_EnableControl.Checked;
            CC_DelayedTFill.Enabled = CC_EnableControl.Checked;
            CC_DepartedLabel.Enabled = CC_EnableControl.Checked;
            CC_DepartedSample.Enabled = CC_EnableControl.Checked;
            CC_DepartedTextButton.Enabled = CC_EnableControl.Checked;
            CC_DepartedFillButton.Enabled = CC_EnableControl.Checked;
            CC_DepartedTFill.Enabled = CC_EnableControl.Checked;
        }

        /// <summary>
        /// A helper routine to display the colour dialogue for context colours.
        /// </summary>
        /// <param name="currentColour">The TextColour object we are changing</param>
        /// <param name="sample">The textbox we are changing</param>
        /// <param name="isForeColour">Set to true if we are doing the foreground colour, false if background</param>
        private void PresentCCDialogue(ref StbSettings.TextColour currentColour, TextBox sample, bool isForeColour)
        {
            if (isForeColour)
            {
                aColourDialogue.Color = currentColour.fore;
            }
            else
            {
                aColourDialogue.Color = currentColour.fill;
            }

            // Cancelling the dialogue leaves both the sample and the setting unchanged.
            DialogResult choice = aColourDialogue.ShowDialog(this);
            if (choice.Equals(DialogResult.OK))
            {
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (isForeColour)
                {
                    sample.ForeColor = aColourDialogue.Color;
                    currentColour.fore = aColourDialogue.Color;
                }
                else
                {
                    sample.BackColor = aColourDialogue.Color;
                    currentColour.fill = aColourDialogue.Color;
                }
            }

        }

        /// <summary>
        /// Event handler when user invokes "Boarding Text" colour change control
        /// </summary>
        private void CC_BoardingTextButton_Click(object sender, EventArgs e)
        {
            PresentCCDialogue(ref _settings.boardingTextColours, CC_BoardingSample, true);
        }

        /// <summary>
        /// Event handler when user invokes "Boarding Fill" colour change control
        /// </summary>
        private void CC_BoardingFillButton_Click(object sender, EventArgs e)
        {
            PresentCCDialogue(ref _settings.boardingTextColours, CC_BoardingSample, false);
        }

        /// <summary>
        /// Event handler when user invokes "Boarding Transparent Fill" colour change control
        /// </summary>
        private void CC_BoardingTFill_CheckedChanged(object sender, EventArgs e)
        {
            // These transparent-fill handlers have no suppression guard and do not mark values
            // unsaved.
            _settings.boardingTextColours.transparentFill = CC_BoardingTFill.Checked;
            if (CC_BoardingTFill.Checked)
            {
                // A transparent fill is previewed using the row 1 background colour, and the fill
                // button is disabled while it is on.
                CC_BoardingSample.BackColor = _settings.row1BackColour;
                CC_BoardingFillButton.Enabled = false;
            }
            else
            {
                // When transparency is turned off, the stored fill colour is shown again and can
                // be edited.
                CC_BoardingSample.BackColor = _settings.boardingTextColours.fill;
                CC_BoardingFillButton.Enabled = true;
            }
        }

        /// <summary>
        /// Event handler when user invokes "Departed Text" colour change control
        /// </summary>
        private void CC_DepartedTextButton_Click(object sender, EventArgs e)
        {
            PresentCCDialogue(ref _settings.departedTextColours, CC_DepartedSample, true);
        }

        /// <summary>
        /// Event handler when user invokes "Departed Fill" colour change control
        /// </summary>
        private void CC_DepartedFillButton_Click(object sender, EventArgs e)
        {
            PresentCCDialogue(ref _settings.departedTextColours, CC_DepartedSample, false);
        }

        /// <summary>
        /// Event handler when user invokes "Departed Transparent Fill" colour change control
        /// </summary>
        private void CC_DepartedTFill_CheckedChanged(object sender, EventArgs e)
        {
            _settings.departedTextColours.transparentFill = CC_DepartedTFill.Checked;
            if (CC_DepartedTFill.Checked)
            {
                CC_DepartedSample.BackColor = _settings.row1BackColour;
                CC_DepartedFillButton.Enabled = false;
            }
            else
            {
                CC_DepartedSample.BackColor = _settings.departedTextColours.fill;
                CC_DepartedFillButton.Enabled = true;
            }

        }

        /// <summary>
        /// Event handler when user invokes "Arrived Text" colour change control
        /// </summary>
        private void CC_ArrivedText_Click(object sender, EventArgs e)
        {
            PresentCCDialogue(ref _settings.arrivedTextColours, CC_ArrivedSample, true);
        }

        /// <summary>
        /// Event handler when user invokes "Arrived Fill" colour change control
        /// </summary>
        private void CC_ArrivedFill_Click(object sender, EventArgs e)
        {
            PresentCCDialogue(ref _settings.arrivedTextColours, CC_ArrivedSample, false);
        }

        #endregion Form Event Handlers

    }
}
