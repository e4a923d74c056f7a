/*
 * Handles the settings form's departure-column checkboxes, connection options and text-table
 * editor. Each Edit*Choice radio button selects one table. The first time a table is selected, its
 * DataTable is built and filled from the live data, and the same table is reused on later
 * selections. ConfigureTextTableSelection then rebinds the shared _binding1 and TextGrid to
 * _selectedDataTable. Editing, reloading and deleting each set the table's own changed flag, set
 * _settings.unSavedValues and call SetUnSavedValuesVisibility. _selectedTextTable decides which
 * table the reload, delete and context-menu code works on, and it is saved to application settings
 * when the form closes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;

using STB.Messages;
using FSObjects;

namespace STB.Board
{
	public sealed partial class SettingsNotebook : System.Windows.Forms.Form
	{
		/// <summary>
		/// When _supressEvents is false, copies the checkbox state into the visible flag of entry 4
		/// of _settings.depColProps and marks the settings as unsaved. The cast requires that entry
		/// to be an AIColumnProperties.
		/// </summary>
		private void ShowDepLogoCtrl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write("> ShowDepLogoCtrl_CheckedChanged()");

				AIColumnProperties column = (AIColumnProperties)_settings.depColProps[4];
				column.visible = ShowDepLogoCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);

				if (TraceLog.isActive)
					TraceLog.Write("< ShowDepLogoCtrl_CheckedChanged() Visible:" + column.visible);
			}
		}

		/// <summary>
		/// Same pattern as the logo handler, driving entry 14 of depColProps.
		/// </summary>
		private void ShowDepAircraftTypeCtrl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write("> ShowDepAircraftTypeCtrl_CheckedChanged()");

				AIColumnProperties column = (AIColumnProperties)_settings.depColProps[14];
				column.visible = ShowDepAircraftTypeCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);

				if (TraceLog.isActive)
					TraceLog.Write("< ShowDepAircraftTypeCtrl_CheckedChanged() Visible:" + column.visible);
			}
		}

		/// <summary>
		/// Same pattern, driving entry 15 of depColProps.
		/// </summary>
		private void ShowDepAircraftRegCtrl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write("> ShowDepAircraftRegCtrl_CheckedChanged()");

				AIColumnProperties column = (AIColumnProperties)_settings.depColProps[15];
				column.visible = ShowDepAircraftRegCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);

				if (TraceLog.isActive)
					TraceLog.Write("< ShowDepAircraftRegCtrl_CheckedChanged() Visible:" + column.visible);
			}
		}

		/// <summary>
		/// Same pattern, driving entry 25 of depColProps.
		/// </summary>
		private void ShowDepAircraftTitleCtrl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write("> ShowDepAircraftTitleCtrl_CheckedChanged()");

                AIColumnProperties column = (AIColumnProperties)_settings.depColProps[25];
				column.visible = ShowDepAircraftTitleCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);

				if (TraceLog.isActive)
					TraceLog.Write("< ShowDepAircraftTitleCtrl_CheckedChanged() Visible:" + column.visible);
			}
		}

		/// <summary>
		/// Same pattern, driving entry 16 of depColProps.
		/// </summary>
		private void ShowDepFsIdCtrl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write("> ShowDepFsIdCtrl_CheckedChanged()");

				AIColumnProperties column = (AIColumnProperties)_settings.depColProps[16];
				column.visible = ShowDepFsIdCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);

				if (TraceLog.isActive)
					TraceLog.Write("< ShowDepFsIdCtrl_CheckedChanged() Visible:" + column.visible);
			}
		}

		/// <summary>
		/// Same pattern, driving entry 23 of depColProps.
		/// </summary>
		private void ShowDepFsStateCtrl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_supressEvents)
			{
				if (TraceLog.isActive)
					TraceLog.Write("> ShowDepFsStateCtrl_CheckedChanged()");

				AIColumnProperties column = (AIColumnProperties)_settings.depColProps[23];
				column.visible = ShowDepFsStateCtrl.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);

				if (TraceLog.isActive)
					TraceLog.Write("< ShowDepFsStateCtrl_CheckedChanged() Visible:" + column.visible);
			}
		}

		/// <summary>
		/// Unlike the column handlers there is no _supressEvents guard, so a programmatic change of
		/// this checkbox also marks the settings unsaved. A reconnect is flagged as optional.
		/// </summary>
		private void AutoFollowAirportControl_CheckedChanged(object sender, System.EventArgs e)
		{
			_settings.autoFollowAirport = AutoFollowAirportControl.Checked;
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility(true);
			SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
		}

		/// <summary>
		/// Changing auto-connect asks for a restart (RESTART_TB) rather than an optional reconnect.
		/// </summary>
		private void AutoConnectControl_CheckedChanged(object sender, System.EventArgs e)
		{
			_settings.autoConnect = AutoConnectControl.Checked;
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility(true);
			SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
		}

		/// <summary>
		/// Only marks the settings as unsaved; the path text itself is not copied into _settings
		/// here.
		/// </summary>
		private void FSMyDocumentsControl_TextChanged(object sender, EventArgs e)
		{
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility(true);
		} // FSMyDocumentsControl_TextChanged()

		/// <summary>
		/// Sets the changed flag of the table whose radio button is checked, testing them in the
		/// order shown. If none of the six is checked, only the general unsaved flag is set.
		/// </summary>
		private void TextGrid_ValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			if (EditAirlinesChoice.Checked)
				_airlinesDataHasChanged = true;
			else if (EditAircraftChoice.Checked)
				_aircraftDataHasChanged = true;
			else if (EditCallsignOverridesChoice.Checked)
				_callsignOverridesHasChanged = true;
			else if (EditHeadingsChoice.Checked)
				_headingDataHasChanged = true;
			else if (EditArrivalStatesChoice.Checked)
				_arrivalDataHasChanged = true;
			else if (EditDepartureStatesChoice.Checked)
				_departureDataHasChanged = true;
		
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility(true);
		} // TextGrid_ValueChanged()

		/// <summary>
		/// Rebinds the grid to _selectedDataTable, so callers must assign that field first. The
		/// table needs at least two columns because columns 0 and 1 are read here. The first two
		/// flags set read-only on the first two grid columns, the third allows or blocks the
		/// new-row slot, and the fourth enables the filter box.
		/// </summary>
		private void ConfigureTextTableSelection(bool col1ReadOnly, bool col2ReadOnly, bool addRowsEnabled, bool filterEnabled)
		{
			// Unbind first (without the new-row slot: Mono's grid, moving its current cell onto that
			// slot while the source changes, throws "list position"; the slot is set again below)
			TextGrid.AllowUserToAddRows = false;
			// Clears the old filter before the source changes, since its expression names a column
			// of the previous table.
			_binding1.Filter = null;
			_binding1.DataSource = null;

			// Rebind
			_binding1.DataSource = _selectedDataTable;
			TextGrid.DataSource = _binding1;

			// Set the editing status of the grid columns.
			TextGrid.Columns[0].ReadOnly = col1ReadOnly;
			TextGrid.Columns[1].ReadOnly = col2ReadOnly;
			TextGrid.AllowUserToAddRows = addRowsEnabled;

			// The filter radio buttons are labelled with the selected table's own column names.
			FilterColumn1.Text = _selectedDataTable.Columns[0].ColumnName;
			FilterColumn2.Text = _selectedDataTable.Columns[1].ColumnName;
			if (filterEnabled)
			{
				// Clears any filter text left over from the previous table.
				FilterControl.Text = null;
				FilterGroup.Enabled = true;
			}
			else
			{
				// Disabling the group leaves FilterControl's text as it is; the binding filter was
				// already cleared above.
				FilterGroup.Enabled = false;
			}
		}

		/// <summary>
		/// The airlines table is built only once. Later selections reuse it, so edits that have not
		/// been saved survive switching between tables.
		/// </summary>
		private void EditAirlinesChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			if (EditAirlinesChoice.Checked)
			{
				// When we change the selected text table we need to load its current live values into the dataset
				if (_airlinesDataTable == null)
				{
					// First create the object to store the settings text
					CreateAirlinesTable();

					DataRow row;
					Airline.CONFIGURATION_DATA airlineData;
					// Now populate this table with the live values
					foreach (string icaoCode in _liveAirlinesDatabase.Keys)
					{
						row = _airlinesDataTable.NewRow();
						airlineData = _liveAirlinesDatabase[icaoCode];
						// Column layout: 0 is the dictionary key, 1 the public name, 2 the IATA
						// code, 3 the icaoCode field of the entry, 4 the flight type.
						row[0] = icaoCode;
						row[1] = airlineData.publicAirlineName;
						row[4] = airlineData.flightType;
						row[2] = airlineData.iataCode;
						row[3] = airlineData.icaoCode;
						_airlinesDataTable.Rows.Add(row);
					}
				}

				// Select the appropriate data table and set the flag that determines what we do when we press save.
				_selectedTextTable = TEXT_TABLES.AIRLINES;
				_selectedDataTable = _airlinesDataTable;
				ConfigureTextTableSelection(false, false, true, true);
			}
		}

		/// <summary>
		/// Built lazily like the airlines table, but the rows are filled by _liveAircraftDatabase
		/// itself.
		/// </summary>
		private void EditAircraftChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			if (EditAircraftChoice.Checked)
			{
				// When we change the selected text table we need to load its current live values into the dataset
				if (_aircraftDataTable == null)
				{
					// First create the object to store the settings text
					CreateAircraftTable();
					_liveAircraftDatabase.PopulateDataTable(_aircraftDataTable);
				}

				// Select the appropriate data table and set the flag that determines what we do when we press save.
				_selectedTextTable = TEXT_TABLES.AIRCRAFT;
				_selectedDataTable = _aircraftDataTable;
				ConfigureTextTableSelection(false, false, true, true);
			}
		}

		/// <summary>
		/// Stores the tab index and the selected table enum (as an int) in the application settings
		/// and saves them.
		/// </summary>
		private void TBSettingsForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Remember the active tab for next time
			STB.Board.Properties.Settings.Default.SelectedTab = SettingsControl.SelectedIndex;
			STB.Board.Properties.Settings.Default.SelectedTextTable = (int)_selectedTextTable;
			STB.Board.Properties.Settings.Default.Save();
		}


		private void EditAirportChoice_CheckedChanged(object sender, System.EventArgs e)
		{
		} // EditAirportChoice_CheckedChanged


		/// <summary>
		/// Headings table: the key column is read-only, new rows and the filter are disabled, and
		/// the view is re-sorted ascending by column 0 on each selection.
		/// </summary>
		private void EditHeadingsChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			if (EditHeadingsChoice.Checked)
			{
				// When we change the selected text table we need to load its current live values into the dataset
				if (_headingsDataTable == null)
				{
					// First create the object to store the settings text
					CreateHeadersTable();
					// Now populate this table with the live values
					LoadHeadersTable();
				}

				// Select the appropriate data table and set the flag that determines what we do when we press save.
				_selectedTextTable = TEXT_TABLES.HEADINGS;
				_selectedDataTable = _headingsDataTable;
				ConfigureTextTableSelection(true, false, false, false);
				// By default display in alphabetical order.
				TextGrid.Sort(TextGrid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
			}
		}

		/// <summary>
		/// State tables: both key columns are read-only and only the text column can be edited. New
		/// rows and the filter are disabled, because the rows come from every enum combination.
		/// </summary>
		private void EditArrivalStatesChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			if (EditArrivalStatesChoice.Checked)
			{
				// When we change the selected text table we need to load its current live values into the dataset
				if (_arrivalStatesDataTable == null)
				{
					// First create the object to store the settings text
					CreateArrivalStatesTable();
					// Now populate this table with the live values
					LoadArrivalStatesTable();
				}

				// Select the appropriate data table and set the flag that determines what we do when we press save.
				_selectedTextTable = TEXT_TABLES.ARRIVALS;
				_selectedDataTable = _arrivalStatesDataTable;
				ConfigureTextTableSelection(true, true, false, false);
			}
		}

		/// <summary>
		/// Same setup as the arrival states, using the departure table.
		/// </summary>
		private void EditDepartureStatesChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			if (EditDepartureStatesChoice.Checked)
			{
				// When we change the selected text table we need to load its current live values into the dataset
				if (_departureStatesDataTable == null)
				{
					// First create the object to store the settings text
					CreateDepartureStatesTable();
				
					// Now populate this table with the live values
					LoadDepartureStatesTable();
				}

				// Select the appropriate data table and set the flag that determines what we do when we press save.
				_selectedTextTable = TEXT_TABLES.DEPARTURES;
				_selectedDataTable = _departureStatesDataTable;
				ConfigureTextTableSelection(true, true, false, false);
			}
		}

		/// <summary>
		/// After a Yes answer, reloads the selected table from the bundled default file under Data.
		/// Heading and state files are chosen through Language.getNLSFileName with the current
		/// language code. A table with no case here gets no reload, but the unsaved flag is still
		/// set.
		/// </summary>
		private void LoadDefaultTextButton_Click(System.Object sender, System.EventArgs e)
		{
			DialogResult response = MessageBox.Show(Language.GetNLSText(Language.STRING_KEYS.MSG_LOAD_DEFAULT), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (response.Equals(DialogResult.Yes))
			{
				// We don't want to do this if the user says no!
				if (TraceLog.isActive)
					TraceLog.Write("LoadDefaultTextButton_CLick: Loading default text");

                int currentRow;
				switch (_selectedTextTable)
				{
					case TEXT_TABLES.AIRCRAFT:
						Aircraft.LoadAircraftData(_aircraftDataTable, "Data/Aircraft.txt", true);
						_aircraftDataHasChanged = true;
						break;
					case TEXT_TABLES.AIRLINES:
						StbFileHelper.LoadAirlineData(_airlinesDataTable, "Data/Airlines.txt", true);
						_airlinesDataHasChanged = true;
						break;
					case TEXT_TABLES.CALLSIGN_OVERRIDES:
						StbFileHelper.LoadStringCollection(_callsignOverridesTable, "Data/CallsignOverrides.txt", true, true);
						_callsignOverridesHasChanged = true;
						break;
					case TEXT_TABLES.HEADINGS:
                        // The first visible row is captured before the reload and restored after
                        // it, so the view does not jump back to the top.
                        currentRow = TextGrid.FirstDisplayedScrollingRowIndex;
                        StbFileHelper.LoadStringCollection(_headingsDataTable, Language.getNLSFileName("Data/NLS/ColumnHeadings.txt", _settings.languageCode), true, true);
						TextGrid.FirstDisplayedScrollingRowIndex = currentRow;
						_headingDataHasChanged = true;
						break;
					case TEXT_TABLES.ARRIVALS:
                        currentRow = TextGrid.FirstDisplayedScrollingRowIndex;
						StbFileHelper.LoadStateTranslations(_arrivalStatesDataTable, Language.getNLSFileName("Data//NLS//ArrivalStates.txt", _settings.languageCode), Aircraft.FLIGHT_CONTEXT.ARRIVALS, true, true);
						TextGrid.FirstDisplayedScrollingRowIndex = currentRow;
						_arrivalDataHasChanged = true;
						break;
					case TEXT_TABLES.DEPARTURES:
                        currentRow = TextGrid.FirstDisplayedScrollingRowIndex;
						StbFileHelper.LoadStateTranslations(_departureStatesDataTable, Language.getNLSFileName("Data//NLS//DepartureStates.txt", _settings.languageCode), Aircraft.FLIGHT_CONTEXT.DEPARTURES, true, true);
						TextGrid.FirstDisplayedScrollingRowIndex = currentRow;
						_departureDataHasChanged = true;
						break;
				}
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		} // LoadDefaultTextButton_Click()

		/// <summary>
		/// Only a right click on the aircraft, airlines, callsign-override or airport tables opens
		/// the context menu. The clicked grid row is stored in _selectedRow; HitTest gives -1 when
		/// the click is not on a row, and DeleteRow then does nothing.
		/// </summary>
		private void TextGrid_MouseUp(object sender, MouseEventArgs e)
		{
			// Only provide context menu for recognised tables.
			if (e.Button == MouseButtons.Right)
			{
				if (_selectedTextTable.Equals(TEXT_TABLES.AIRCRAFT) ||
					_selectedTextTable.Equals(TEXT_TABLES.AIRLINES) ||
					_selectedTextTable.Equals(TEXT_TABLES.CALLSIGN_OVERRIDES) ||
					_selectedTextTable.Equals(TEXT_TABLES.AIRPORTS))
				{
					DataGridView.HitTestInfo hitTest = TextGrid.HitTest(e.X, e.Y);
					_selectedRow = hitTest.RowIndex;
					_contextMenu.Show(TextGrid, new Point(e.X, e.Y)); 
				}
			}
		} // TextGrid_MouseUp()

		/// <summary>
		/// Finds the row by the primary key in cell 0 of the clicked grid row, not by grid index,
		/// because sorting or filtering can make grid order differ from table order. If no row
		/// matches the key, nothing changes and no flag is set.
		/// </summary>
		private void DeleteRow(object sender, System.EventArgs e)
		{
			string primaryKey;
			DataRow matchedRow;
			if (_selectedRow < 0)
				return;
			switch (_selectedTextTable)
			{
				case TEXT_TABLES.AIRCRAFT:
					primaryKey = (string)TextGrid.Rows[_selectedRow].Cells[0].Value;
					matchedRow = _aircraftDataTable.Rows.Find(primaryKey);
					if (matchedRow != null)
					{
						// Rows.Remove takes the row out of the table at once rather than marking
						// it deleted.
						_aircraftDataTable.Rows.Remove(matchedRow);
						_aircraftDataHasChanged = true;
					}
					break;
				case TEXT_TABLES.AIRLINES:
					primaryKey = (string)TextGrid.Rows[_selectedRow].Cells[0].Value;
					matchedRow = _airlinesDataTable.Rows.Find(primaryKey);
					if (matchedRow != null)
					{
						_airlinesDataTable.Rows.Remove(matchedRow);
						_airlinesDataHasChanged = true;
					}
					break;
				case TEXT_TABLES.CALLSIGN_OVERRIDES:
					primaryKey = (string)TextGrid.Rows[_selectedRow].Cells[0].Value;
					matchedRow = _callsignOverridesTable.Rows.Find(primaryKey);
					if (matchedRow != null)
					{
						_callsignOverridesTable.Rows.Remove(matchedRow);
						_callsignOverridesHasChanged = true;
					}
					break;
				case TEXT_TABLES.AIRPORTS:
					break;
				default:
					break;
			}
		} // DeleteRow()

		/// <summary>
		/// This depends on AllowUserToAddRows being true; otherwise the last grid row is an
		/// existing data row.
		/// </summary>
		private void AddRow(object sender, System.EventArgs e)
		{
			// Set current selection the be the first cell in the last row in the grid (this row is always blank because we add it!)
			TextGrid.FirstDisplayedScrollingRowIndex = TextGrid.Rows.Count - 1;
			TextGrid.Rows[TextGrid.Rows.Count - 1].Cells[0].Selected = true;
		}

		/// <summary>
		/// Asks for confirmation, then lets the user pick a file and loads it into the selected
		/// table. The dialog opens in the last folder used, or in Samples under the current
		/// directory if none is stored. A NullReferenceException while reading the stored path is
		/// treated as no stored path.
		/// </summary>
		private void LoadTextButton_Click(System.Object sender, System.EventArgs e)
		{
			DialogResult response = MessageBox.Show(Language.GetNLSText(Language.STRING_KEYS.MSG_LOAD_DEFAULT), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (response.Equals(DialogResult.Yes))
			{
				string defaultLocation;

				// First check whether there is a previously stored location.
				try
				{
					defaultLocation = STB.Board.Properties.Settings.Default.DefaultTextFilePath;
				}
				catch (NullReferenceException ex)
				{
					defaultLocation = null;
					if (TraceLog.isActive)
						TraceLog.Write(string.Format("Exception received from loading windows properties: {0}", ex));
				}

				if (string.IsNullOrEmpty(defaultLocation))
				{
					// Set the default file location to the Samples folder of Traffic Board
					defaultLocation = string.Format(@"{0}\Samples", Directory.GetCurrentDirectory());
				}

				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.CheckFileExists = true;
				openFileDialog.InitialDirectory = defaultLocation;

				// The file filter depends on the selected table; a table with no case keeps the
				// dialog's default filter.
				switch (_selectedTextTable)
				{
					case TEXT_TABLES.AIRCRAFT:
						openFileDialog.Filter = "Aircraft Text Files (Aircraft*.txt)|Aircraft*.txt|All Files (*.*)|*.*";
						break;
					case TEXT_TABLES.AIRLINES:
						openFileDialog.Filter = "Airline Text Files (Airlines*.txt)|Airlines*.txt|All Files (*.*)|*.*";
						break;
					case TEXT_TABLES.AIRPORTS:
						openFileDialog.Filter = "Airport Text Files (AirportNames*.txt)|AirportNames*.txt|All Files (*.*)|*.*";
						break;
					case TEXT_TABLES.CALLSIGN_OVERRIDES:
						openFileDialog.Filter = "Airline Text Files (CallsignsOverrides*.txt)|CallsignOverrides*.txt|All Files (*.*)|*.*";
						break;
					case TEXT_TABLES.ARRIVALS:
						openFileDialog.Filter = "Arrival States Text Files (ArrivalStates*.txt)|ArrivalStates*.txt|All Files (*.*)|*.*";
						break;
					case TEXT_TABLES.DEPARTURES:
						openFileDialog.Filter = "Departure States Text Files (DepartureStates*.txt)|DepartureStates*.txt|All Files (*.*)|*.*";
						break;
					case TEXT_TABLES.HEADINGS:
						openFileDialog.Filter = "Headings Text Files (ColumnHeadings*.txt)|ColumnHeadings*.txt|All Files (*.*)|*.*";
						break;
					default:
						break;
				}

				// The current directory is captured before the dialog and restored at the end of
				// this branch, because the file dialog can change it.
				string currentDirectory = Directory.GetCurrentDirectory();
				DialogResult dialogResult = openFileDialog.ShowDialog(this);
				if (dialogResult.Equals(DialogResult.OK))
				{
					string tempFolder = Path.GetDirectoryName(openFileDialog.FileName);
					// The chosen file's folder becomes the starting folder for the next load.
					STB.Board.Properties.Settings.Default.DefaultTextFilePath = tempFolder;
					STB.Board.Properties.Settings.Default.Save();

					if (TraceLog.isActive)
						TraceLog.Write("LoadTextButton_Click: Reading data from user selected file");

					switch (_selectedTextTable)
					{
						case TEXT_TABLES.AIRCRAFT:
							Aircraft.LoadAircraftData(_aircraftDataTable, openFileDialog.FileName, true);
							_aircraftDataHasChanged = true;
							break;
						case TEXT_TABLES.AIRLINES:
							StbFileHelper.LoadAirlineData(_airlinesDataTable, openFileDialog.FileName, true);
							_airlinesDataHasChanged = true;
							break;
						case TEXT_TABLES.CALLSIGN_OVERRIDES:
							StbFileHelper.LoadStringCollection(_callsignOverridesTable, openFileDialog.FileName, true, true);
							_callsignOverridesHasChanged = true;
							break;
						case TEXT_TABLES.HEADINGS:
							// Unlike the default reload, headings are loaded here with false as
							// the last argument.
							StbFileHelper.LoadStringCollection(_headingsDataTable, openFileDialog.FileName, true, false);
							_headingDataHasChanged = true;
							break;
						case TEXT_TABLES.ARRIVALS:
							StbFileHelper.LoadStateTranslations(_arrivalStatesDataTable, openFileDialog.FileName, Aircraft.FLIGHT_CONTEXT.ARRIVALS, true, true);
							_arrivalDataHasChanged = true;
							break;
						case TEXT_TABLES.DEPARTURES:
							StbFileHelper.LoadStateTranslations(_departureStatesDataTable, openFileDialog.FileName, Aircraft.FLIGHT_CONTEXT.DEPARTURES, true, true);
							_departureDataHasChanged = true;
							break;
						default:
							break;
					}

					Directory.SetCurrentDirectory(currentDirectory);
					_settings.unSavedValues = true;
					SetUnSavedValuesVisibility(true);
				}
			}
		} // LoadTextButton_Click()

		/// <summary>
		/// Two string columns. The first is unique and the primary key, so entering a duplicate ID
		/// raises a ConstraintException, which TextGrid_DataError reports. Column names come from
		/// Language text, so the filter and sorting use the localized names.
		/// </summary>
		private void CreateHeadersTable()
		{
			if (TraceLog.isActive)
				TraceLog.Write("SettingsNotebook: Creating Headers Table.");

			_headingsDataTable = new DataTable("Heading Text");
			DataColumn column;

			DataColumn[] PrimaryKeyColumns = new DataColumn[1];

			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.COLUMN_CTRL_ID);
			column.ReadOnly = false;
			column.Unique = true;
			_headingsDataTable.Columns.Add(column);
			column.SetOrdinal(0);
			PrimaryKeyColumns[0] = column;

			_headingsDataTable.PrimaryKey = PrimaryKeyColumns;

			// Create second column.
			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.COLUMN_HEADER);
			column.ReadOnly = false;
			column.Unique = false;
			_headingsDataTable.Columns.Add(column);
			column.SetOrdinal(1);
		}

		/// <summary>
		/// Adds one row per key of _liveHeadingsDatabase; the key goes in column 0 and its text in
		/// column 1.
		/// </summary>
		private void LoadHeadersTable()
		{
			foreach (string key in _liveHeadingsDatabase.Keys)
			{
				DataRow row = _headingsDataTable.NewRow();
				row[0] = key;
				row[1] = _liveHeadingsDatabase[key];
				_headingsDataTable.Rows.Add(row);
			}
		}

		private void CreateAirportsTable()
		{
		} // CreateAirportsTable()

		/// <summary>
		/// Builds a prefix match on the column chosen by the radio buttons. For example, typing BA
		/// with column ICAO selected gives [ICAO] like 'BA%'. The brackets allow column names that
		/// contain spaces.
		/// </summary>
		private void TextFilterControl_TextChanged(object sender, EventArgs e)
		{
			string columnName;

			if (FilterColumn1.Checked)
				columnName = _selectedDataTable.Columns[0].ColumnName;
			else
				columnName = _selectedDataTable.Columns[1].ColumnName;

			_binding1.Filter = string.Format("[{0}] like '{1}%'", columnName, EscapeFilterText(FilterControl.Text));
		}

		/// <summary>
		/// Wraps the LIKE wildcards and brackets in brackets and doubles single quotes; for example
		/// O'Hare* becomes O''Hare[*]. Null or empty text is returned unchanged, and string.Format
		/// turns null into an empty string, so the filter becomes like '%'.
		/// </summary>
		private static string EscapeFilterText(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			// Quotes and LIKE wildcards must be escaped in a filter expression.
			StringBuilder escaped = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					escaped.Append('[').Append(c).Append(']');
				else if (c == '\'')
					escaped.Append("''");
				else
					escaped.Append(c);
			}
			return escaped.ToString();
		}

		/// <summary>
		/// Reapplies the current filter text to the newly chosen column; the null arguments are
		/// never read by the handler.
		/// </summary>
		private void FilterColumn1_CheckedChanged(object sender, EventArgs e)
		{
			TextFilterControl_TextChanged(null, null);
		}

		/// <summary>
		/// Same as for the first column.
		/// </summary>
		private void FilterColumn2_CheckedChanged(object sender, EventArgs e)
		{
			TextFilterControl_TextChanged(null, null);
		}

		/// <summary>
		/// A ConstraintException (a duplicate key) shows a message and cancels the edit. Conversion
		/// failures in flight-type or ushort cells show a message naming the column header and the
		/// row's first-cell value, and ThrowException is cleared. Any other error keeps the grid's
		/// default handling.
		/// </summary>
		private void TextGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			DataGridView dataGrid = (DataGridView)sender;
			DataGridViewCell cell = dataGrid[e.ColumnIndex, e.RowIndex];

			if (e.Exception is ConstraintException)
			{
				Language.Dialogue(Language.STRING_KEYS.MSG_INVALID_STATE_NAME, new string[] { e.Exception.Message });
				e.Cancel = true;
			}
			else if (cell.ValueType.Equals(typeof(Aircraft.FLIGHT_TYPE)))
			{
				Language.Dialogue(Language.STRING_KEYS.MSG_INVALID_FLIGHT_TYPE, new string[] { dataGrid.Columns[e.ColumnIndex].HeaderText, dataGrid.Rows[e.RowIndex].Cells[0].Value.ToString() });
				e.ThrowException = false;
			}
			else if (cell.ValueType.Equals(typeof(ushort)))
			{
				Language.Dialogue(Language.STRING_KEYS.MSG_INVALID_LAYER, new string[] { dataGrid.Columns[e.ColumnIndex].HeaderText, dataGrid.Rows[e.RowIndex].Cells[0].Value.ToString() });
				e.ThrowException = false;
			}
		} // TextGrid_DataError()

		/// <summary>
		/// Builds the arrival table with a composite primary key of flight type and normalized
		/// state. Both key columns are read-only, and only the third string column can be edited.
		/// </summary>
		private void CreateArrivalStatesTable()
		{
			if (TraceLog.isActive)
				TraceLog.Write("SettingsNotebook: Creating Arrival States Table.");

			_arrivalStatesDataTable = new DataTable("Arrival States Table");
			DataColumn column;

			// Two key columns; a pair may repeat neither value alone but must be unique as a pair,
			// which is why Unique stays false on each.
			DataColumn[] PrimaryKeyColumns = new DataColumn[2];

			// Create first column.
			column = new DataColumn();
			column.DataType = typeof(Aircraft.FLIGHT_TYPE);
			column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.FLIGHT_TYPE);
            column.ReadOnly = true;
            column.Unique = false;
			_arrivalStatesDataTable.Columns.Add(column);
			column.SetOrdinal(0);
			PrimaryKeyColumns[0] = column;

			// Create second column.
			column = new DataColumn();
			column.DataType = typeof(Flights.NORMALISED_ARRIVAL_STATE);
			column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.FS_NORMALIZED_STATE);
            column.ReadOnly = true;
			column.Unique = false;
			_arrivalStatesDataTable.Columns.Add(column);
			column.SetOrdinal(1);
			PrimaryKeyColumns[1] = column;

			// Create third column.
			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_STATE_TEXT);
			column.ReadOnly = false;
			column.Unique = false;
			_arrivalStatesDataTable.Columns.Add(column);
			column.SetOrdinal(2);

			_arrivalStatesDataTable.PrimaryKey = PrimaryKeyColumns;
		}

		/// <summary>
		/// Same structure as the arrival table, using the departure state enum for the second key
		/// column.
		/// </summary>
		private void CreateDepartureStatesTable()
		{
			if (TraceLog.isActive)
				TraceLog.Write("SettingsNotebook: Creating Airports Table.");

			_departureStatesDataTable = new DataTable("Departure States Table");
			DataColumn column;

			DataColumn[] PrimaryKeyColumns = new DataColumn[2];

			// Create first column.
			column = new DataColumn();
			column.DataType = typeof(Aircraft.FLIGHT_TYPE);
			column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.FLIGHT_TYPE);
			column.ReadOnly = true;
			column.Unique = false;
			_departureStatesDataTable.Columns.Add(column);
			column.SetOrdinal(0);
			PrimaryKeyColumns[0] = column;

			// Create second column.
			column = new DataColumn();
			column.DataType = typeof(Flights.NORMALISED_DEPARTURE_STATE);
			column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.FS_NORMALIZED_STATE);
			column.ReadOnly = true;
			column.Unique = false;
			_departureStatesDataTable.Columns.Add(column);
			column.SetOrdinal(1);
			PrimaryKeyColumns[1] = column;

			// Create third column.
			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_STATE_TEXT);
			column.ReadOnly = false;
			column.Unique = false;
			_departureStatesDataTable.Columns.Add(column);
			column.SetOrdinal(2);

			_departureStatesDataTable.PrimaryKey = PrimaryKeyColumns;			
		}

		/// <summary>
		/// Adds one row for every pair of flight type (except NO_VALUE) and arrival state. For
		/// example, 3 flight types and 5 states give 15 rows. Each pair occurs once, so the
		/// composite key cannot clash. The text is read from _liveStateTranslationsDatabase indexed
		/// by context, flight type and state as ints.
		/// </summary>
		private void LoadArrivalStatesTable()
		{
			foreach (Aircraft.FLIGHT_TYPE flightType in Enum.GetValues(typeof(Aircraft.FLIGHT_TYPE)))
			{
				if (!flightType.Equals(Aircraft.FLIGHT_TYPE.NO_VALUE))
				{
					foreach (Flights.NORMALISED_ARRIVAL_STATE arrivalState in Enum.GetValues(typeof(Flights.NORMALISED_ARRIVAL_STATE)))
					{
						DataRow row = _arrivalStatesDataTable.NewRow();

						row[0] = flightType;
						row[1] = arrivalState;
						row[2] = _liveStateTranslationsDatabase[(int)Aircraft.FLIGHT_CONTEXT.ARRIVALS, (int)flightType, (int)arrivalState];

						_arrivalStatesDataTable.Rows.Add(row);
					}
				}
			}
		}

		/// <summary>
		/// Same as the arrival loader, but it uses the departure states and the DEPARTURES context
		/// index.
		/// </summary>
		private void LoadDepartureStatesTable()
		{
			foreach (Aircraft.FLIGHT_TYPE flightType in Enum.GetValues(typeof(Aircraft.FLIGHT_TYPE)))
			{
				if (!flightType.Equals(Aircraft.FLIGHT_TYPE.NO_VALUE))
				{
					foreach (Flights.NORMALISED_DEPARTURE_STATE departureState in Enum.GetValues(typeof(Flights.NORMALISED_DEPARTURE_STATE)))
					{
						DataRow row = _departureStatesDataTable.NewRow();

						row[0] = flightType;
						row[1] = departureState;
						row[2] = _liveStateTranslationsDatabase[(int)Aircraft.FLIGHT_CONTEXT.DEPARTURES, (int)flightType, (int)departureState];

						_departureStatesDataTable.Rows.Add(row);
					}
				}
			}
		}
	}
}
