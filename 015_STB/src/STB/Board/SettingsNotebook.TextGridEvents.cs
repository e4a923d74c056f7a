using System;
using System.Windows.Forms;
using System.Data;
using STB.Messages;
using FSObjects;
using System.Drawing;

namespace STB.Board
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
                    thisCell.Value = Aircraft.FLIGHT_TYPE.NO_VALUE;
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
            parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CALLSIGN_OVERRIDE_CONFIG_PAINT_COLUMN);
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
            parameter.ColumnName = parameter.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CALLSIGN_OVERRIDE_CONFIG_CALLSIGN_COLUMN);
            parameter.ReadOnly = false;
            parameter.Unique = false;
            _callsignOverridesTable.Columns.Add(parameter);
            parameter.SetOrdinal(1);   // set column ordinal to 1
        }

        #endregion Form Event Handlers

    }
}
