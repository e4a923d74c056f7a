using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using STB.Board.Properties;
using STB.DeployableObjects;
using STB.ExeConfig;
using STB.Messages;
using STB.Utilities;
using FSObjects;
using static FSObjects.Aircraft;
using static FSObjects.Airline;
using static FSObjects.Flights;
using STRING_KEYS = STB.Messages.Language.STRING_KEYS;

namespace STB.Board
{
    /// <summary>
    ///  Windows Form that manages changes to the  Aircraft, airline and airport object rules databases
    /// </summary>
    public sealed partial class SettingsNotebook : System.Windows.Forms.Form
    {
        //
        // flags to indicate the state of the form when it exits.
        private bool _changesCommitted = false;
        private bool _displayModeChanged = false;

        //
        // flag to supress CheckChanged events when values are loaded into the form
        private bool _supressEvents = false;

        //
        // flag to save UnSavedValues flag state when SettingsNotebook is opened 
        private bool _unsavedValuesOnEntry = false;

        //
        // a collection of tool tips attached to StbSettings forms
        private ToolTip _settingsTips = new ToolTip();


        /// <summary>
        /// configuration databases.  Make a reference object of the live databases to hold edits until / unless committed back to the main form.  
        /// </summary>
        private FSObjects.Aircraft.ConfigurationDatabase _liveAircraftDatabase = null;
        private System.Data.DataTable _aircraftDataTable = null;  // this is an output from the conversion to a DataTable

        private Dictionary<string, Airline.CONFIGURATION_DATA> _liveAirlinesDatabase = null;
        private System.Data.DataTable _airlinesDataTable = null;
        
        private System.Collections.Hashtable _liveHeadingsDatabase = null;
        private System.Data.DataTable _headingsDataTable = null;
        
        private System.Data.DataTable _arrivalStatesDataTable = null;

        private System.Data.DataTable _departureStatesDataTable = null;

        private Dictionary<string, string> _liveCallsignOverridesDatabase = null;
        private System.Data.DataTable _callsignOverridesTable = null;

        private System.Data.DataTable _selectedDataTable = null;
        private BindingSource _binding1 = new BindingSource();


        /// <summary>
        /// Flags to indicate that the transient data has been updated and must be returned to the parent form on exit
        /// </summary>
        private bool _aircraftDataHasChanged = false;
        private bool _airlinesDataHasChanged = false;
        private bool _headingDataHasChanged = false;
        private bool _arrivalDataHasChanged = false;
        private bool _departureDataHasChanged = false;
        private bool _callsignOverridesHasChanged = false;

        /// <summary>
        /// flag to indicate the user selected UT2 Supported, has been changed and must be resolved
        /// </summary>
        private bool _ut2Updated = false;
        private ContextMenu _contextMenu = new ContextMenu();

        //
        // Utilities program references.
        private InvisibleAircraftDeployer _invisibleUserAircraft = new InvisibleAircraftDeployer(true);
        private STBServerDeployer _stbServer = new STBServerDeployer();
        private Ut2Deployer _ut2 = new Ut2Deployer(true);
        private StbExeConfigFile _stbExeConfig = new StbExeConfigFile();
        private bool _restartStb = false;

        //
        // flags to indicate the state of the program
        private bool _isFsRemote = FileHelper.FindSimConnect() != null;

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// This form provides access to all settings file that can be manually updated.  These can then be easily "pushed out" to users by copying the settings folders for
        /// 1.  The database 
        /// 2.  Aircraft object rule
        /// 3.  Airlines object rule
        /// 4.  Airports object rule
        /// 5.  Heading values, state translation values and UI text strings held in labels 
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="liveAircraftDatabase"></param>
        /// <param name="liveAirlineDatabase"></param>
        /// <param name="liveHeadingsDatabase"></param>
        /// <param name="liveStateTranslationsDatabase"></param>
        /// <param name="liveCallsignOverridesDatabase"></param>
        /// <param name="selectedTable"></param>
        /// <param name="textObjectKey"></param>
        public SettingsNotebook(StbSettings settings, FSObjects.Aircraft.ConfigurationDatabase liveAircraftDatabase, Dictionary<string,Airline.CONFIGURATION_DATA> liveAirlineDatabase, Hashtable liveHeadingsDatabase, string[,,] liveStateTranslationsDatabase, Dictionary<string, string> liveCallsignOverridesDatabase, TEXT_TABLES selectedTable, string textObjectKey)
        {
            // fields set by the designer
            InitializeComponent();

            // copy passed references 
            _settings = settings;
            _liveAircraftDatabase = liveAircraftDatabase;
            _liveAirlinesDatabase = liveAirlineDatabase;
            _liveHeadingsDatabase = liveHeadingsDatabase;
            _liveStateTranslationsDatabase = liveStateTranslationsDatabase;
            _liveCallsignOverridesDatabase = liveCallsignOverridesDatabase;

            //
            // set tool tips to help explain options
            CreateToolTips();
            
            //
            // get context values
            LoadIcons();
            SetStbDsControlsState();
            //
            // Initialise the data for this form
            ClientComputerName.Text = SystemInformation.ComputerName;

            ClientConfigFile cc = ClientConfigFile.Instance;
            // UT2 controls are hidden before any values are shown, so the layout shifts happen
            // only once.
            if (!cc.isUt2Supported) HideUt2Controls();

            //
            // Take a note of whether there were unsaved values on entry (and whether the transient values have been saved with the 
            // UAC before production has updated anything)
            _unsavedValuesOnEntry = settings.unSavedValues;

            try  
            {
               // NO_VALUE means the caller asked for no particular table. In that case the table
               // and tab chosen last time are restored from the user settings.
               if (selectedTable.Equals(TEXT_TABLES.NO_VALUE))
               {
                    int selectedReadValue = Settings.Default.SelectedTextTable;
                    // The stored integer is turned back into the enum. A value with no matching
                    // member passes through and matches no case below.
                    selectedTable = (TEXT_TABLES)Enum.ToObject(typeof(TEXT_TABLES),selectedReadValue);
                    SettingsControl.SelectedIndex = Settings.Default.SelectedTab;
               }
                else
                    SettingsControl.SelectedTab = ObjectsTab;

                switch (selectedTable)
                {
                    case TEXT_TABLES.AIRCRAFT:
                        EditAircraftChoice.Checked = true;
                        if (textObjectKey != null) findRow(STRING_KEYS.AIRCRAFT_MODEL, textObjectKey);
                        break;
                    case TEXT_TABLES.AIRLINES:
                        EditAirlinesChoice.Checked = true;
                        if (textObjectKey != null) findRow(STRING_KEYS.AIRLINE_NAME, textObjectKey);
                        break;
                    case TEXT_TABLES.AIRPORTS:
                        EditAirportChoice.Checked = true;
                        break;
                    case TEXT_TABLES.ARRIVALS:
                        EditArrivalStatesChoice.Checked = true;
                        break;
                    case TEXT_TABLES.DEPARTURES:
                        EditDepartureStatesChoice.Checked = true;
                        break;
                    case TEXT_TABLES.HEADINGS:
                        EditHeadingsChoice.Checked = true;
                        break;
                    case TEXT_TABLES.CALLSIGN_OVERRIDES:
                        EditCallsignOverridesChoice.Checked = true;
                        if (textObjectKey != null) findRow(STRING_KEYS.CALLSIGN_OVERRIDE_CONFIG_PAINT_COLUMN, textObjectKey) ;
                        break;
                }
            }
            catch (System.NullReferenceException e)
            {
                // no previous settings
                EditAirlinesChoice.Checked = true;
                if (TraceLog.isActive) TraceLog.Write(String.Format("Exception received from loading notebook properties: {0}", e));
            }

            // The same menu serves every table, and the handlers act on whichever table is bound
            // at the time.
            _contextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.ADD_ROW),new System.EventHandler(AddRow));
            _contextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.DELETE_ROW), new System.EventHandler(DeleteRow));
        }

        //
        // Hide controls that are not applicable if UT2 is not detected
        private void HideUt2Controls()
        {
            if (TraceLog.isActive) TraceLog.Write("> SettingsNotebook.HideUt2Controls");

            ut2Group.Visible = false;
            ut2Statistics.Visible = false;

            ut2AiLogosCtrl.Visible = false;
            mtxUt2LogosCtrl.Visible = false;

            ShowArrUt2IdCtrl.Visible = false; 
            ShowDepUt2IdCtrl.Visible = false;
            ShowAllUt2IdCtrl.Visible = false;

            ShiftWidgetUp(trafficXLogosCtrl);
            ShiftWidgetUp(trafficGlobalLogosCtrl);
            ShiftWidgetUp(orbxLogosCtrl);
            ShiftWidgetUp(woaiLogosCtrl);
            ShiftWidgetUp(noAiLogosCtrl);
            ShiftWidgetUp(noAiLogosCtrl);


            ShrinkWidget(aiPackageGroup);

            ShrinkWidget(AirlineLogosGroup);
            ShrinkWidget(AirportLogosGroup);
            ut2InterpretationGroup.Visible = false;

            if (TraceLog.isActive) TraceLog.Write("< SettingsNotebook.HideUt2Controls");
        }

        private void ShiftWidgetUp(Control widget)
        {
            // This moves a control up by one 25-pixel row to close the gap left by the hidden UT2
            // controls.
            widget.Location = new Point(widget.Location.X, widget.Location.Y - 25);
        } 

        private void ShrinkWidget(Control widget)
        {
            // This shortens a group by two 25-pixel rows, matching the controls removed from it.
            widget.Size = new Size(widget.Size.Width, widget.Size.Height - 50);
        }

        private void SetAllignments()
        {
            // Centre alignment is applied in code for the numeric period boxes.
            DelayClosedFlightControl.SelectionAlignment = HorizontalAlignment.Center;
            ExtendFinalCallCtrl.SelectionAlignment = HorizontalAlignment.Center;

            NotInServicePeriodControl.SelectionAlignment = HorizontalAlignment.Center;
            RemoveDelayedFlightControl.SelectionAlignment = HorizontalAlignment.Center;
            RemainsInViewPeriodControl.SelectionAlignment = HorizontalAlignment.Center;
            RemoveDeparturesPeriodControl.SelectionAlignment = HorizontalAlignment.Center;
            DistancePrecisionControl.SelectionAlignment = HorizontalAlignment.Center;

            ArrivalScheduleOffsetControl.SelectionAlignment = HorizontalAlignment.Center;

            BaggageReclaimPeriodControl.SelectionAlignment = HorizontalAlignment.Center;
            TerminatedArrivalPeriodControl.SelectionAlignment = HorizontalAlignment.Center;
        }

        //
        // enable / disable based on 1. Is UT2 installed 2.  Is UT2 support enabled.
        // This was set to a separate function but then refreshing the state of the form in 3.6.20264 introduced a wierd bug where
        // empty strings were being placed in the WOAI text box.  For safety's sake sanity check updates are all done in this one place.
        private void SetUt2ControlState()
        {
            // IsDeployable requires a ref argument. Its text is not used here.
            string dummy = null;
            bool isDeployable = _ut2.IsDeployable(ref dummy);

            // The hot key only works with a local simulator and a deployable UT2, while the port
            // is also needed for a remote simulator.
            SetUt2XmitHotKeyState((_settings.ut2Enabled && isDeployable) && !_isFsRemote);
            SetUt2XmitPortState(_settings.ut2Enabled && (isDeployable || _isFsRemote)); 
            SetUt2MissingState();

            // "Missing" is the text the hot-key control shows when UT2 has no STB keys.
            if (ut2HotKeyControl.Text == "Missing") MessageBox.Show("Unable to locate configuration keys for STB in UT2.  Please ensure UT2 is updated to V2.07 or later.");
        }

        private void SetStbDsControlsState()
        {
            stbdsGroup.Enabled = _isFsRemote;
            SimHostnameLabel.Enabled  = _isFsRemote;
            SimHostNameCtrl.Enabled = _isFsRemote;
            StbDsPortLabel.Enabled = _isFsRemote;
            StbDsPortControl.Enabled = _isFsRemote;
        }

        private void SetUt2XmitHotKeyState(bool isEnabled)
        {
            ut2StartKeyLabel.Enabled = isEnabled;
            ut2HotKeyControl.Enabled = isEnabled;
        }

        private void SetUt2XmitPortState(bool isEnabled)
        {
            ut2StbPortLabel.Enabled = isEnabled;
            ut2XmitPortControl.Enabled = isEnabled;
        }

        private void SetUt2MissingState()
        {
            string dummy = null;
            // The warning only shows when support is ticked but UT2 cannot be deployed.
            bool showMissingWarning = EnableUT2Support.Checked && (_ut2.IsDeployable(ref dummy) == false);
            noUT2Label.Visible = showMissingWarning;
            noUT2Warning.Visible = showMissingWarning;
        }

        /// <summary>
        /// load icons programmatically.  If I do it in the designer, the form hangs on open. 
        /// </summary>
        private void LoadIcons()
        {
            // Icons are set in code, not in the designer, because the form hangs on open when they
            // are set in the designer.
            noUT2Warning.Image = SystemIcons.Information.ToBitmap();

            IANoFSIcon.Image = SystemIcons.Information.ToBitmap();
            SSNoFSIcon.Image = SystemIcons.Information.ToBitmap();

            UnsavedValuesLogo1.Image = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo2.Image = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo4.Image = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo5.Image = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo6.Image = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo7.Image = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo8.Image = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo9.Image = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo20.Image = SystemIcons.Warning.ToBitmap();

            ReconnectStateLogo1.Image =  SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo2.Image =  SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo4.Image =  SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo5.Image =  SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo6.Image =  SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo7.Image =  SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo8.Image =  SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo9.Image =  SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo20.Image = SystemIcons.Warning.ToBitmap();

            RestartFSIcon.Image = SystemIcons.Warning.ToBitmap();
       }

        /// <summary>
        /// Method to facilitate the return of committed changes back to the user if required
        /// </summary>
        /// <returns>StbSettings</returns>
        public StbSettings getCommittedSettings()
        {
            // This returns the current settings object, which may be the one replaced by Load
            // rather than the one passed in.
            return _settings;
        }

  
        /// <summary>
        /// Positions the binding source on the row whose key column holds the value, or fills a new row with it
        /// </summary>
        private void findRow(STB.Messages.Language.STRING_KEYS primaryKeyColumn, string value)
        {
            // Find searches by the column's localised heading text, so the key column name depends
            // on the current language. It returns -1 when no row matches.
            int result = _binding1.Find(Language.GetNLSText(primaryKeyColumn), value);
            if (result > -1)
                _binding1.Position = result;
            else
            {
                Language.Dialogue(String.Format("Object {0} is not configured.  Adding a new row", value));
                // A new record with the key value in the first column, and the binding stands on it.
                DataRow row = _selectedDataTable.NewRow();
                row[0] = value;
                _selectedDataTable.Rows.Add(row);
                _binding1.Position = _binding1.Find(Language.GetNLSText(primaryKeyColumn), value);
                // Marks the table changed, as typing the key would.
                TextGrid_ValueChanged(TextGrid, null);
            }
        }

        #region Button Handlers...

        /// <summary>
        /// Event handler to validate and commit the changes, then close the form
        /// </summary>
        private void OK_Click(object sender, System.EventArgs e)
        {
            // The live databases are only touched after every field passes. A failed check keeps
            // the dialog open and changes nothing on the board.
            if (ValidateAndStoreValues())
            {
                ReturnTransientData();
                // The flag is set after the transient data is returned, so the caller only sees
                // committed changes once they are in place.
                _changesCommitted = true;
                this.Close();
            }
        }

        /// <summary>
        /// function returns the changed text data and lookup hash tables if required
        /// </summary>
        private void ReturnTransientData()
        {
            //
            // Move any changes to the Headings hashtable to the live values
            if (_headingDataHasChanged)
            {
                if (TraceLog.isActive)  TraceLog.Write("SettingsNotebook: Heading data has changed.  Committing changes back to the board");
                // The live table is cleared before refilling, so if Add throws on a duplicate key
                // the board is left with only the rows copied so far.
                _liveHeadingsDatabase.Clear();
                DataRow[] dr = _headingsDataTable.Select();
                foreach (DataRow field in dr)
                {
                        _liveHeadingsDatabase.Add(field[0], field[1]);
                }
            }
            //
            // Move any changes to the inbound state translation to the live values
            if (_arrivalDataHasChanged)
            {
                if (TraceLog.isActive)  TraceLog.Write("SettingsNotebook: Arrival data has changed.  Committing changes back to the board");
              
                foreach (FLIGHT_TYPE contextValue in Enum.GetValues(typeof(FLIGHT_TYPE)))
                {
                    if (!contextValue.Equals(FLIGHT_TYPE.NO_VALUE))
                    {
                        foreach (NORMALISED_ARRIVAL_STATE state in Enum.GetValues(typeof(NORMALISED_ARRIVAL_STATE))) 
                        {
                            // The key order must match the table's primary key: flight type first,
                            // then state.
                            object[] findValues = {contextValue,state};
                            DataRow dr = _arrivalStatesDataTable.Rows.Find(findValues);
                            // Slot 0 of the first dimension holds arrival translations. Find
                            // throws away nothing here: a state missing from the table gives a
                            // null row, so every FLIGHT_TYPE and state pair except NOT_DEFINED
                            // must be present before commit.
                            _liveStateTranslationsDatabase[0, (int)contextValue, (int)state] = (string)dr[2];
                        }
                    }
                }
            }
            
            // Move any changes to the outbound loaed state translation to the live values
            if (_departureDataHasChanged)
            {
                if (TraceLog.isActive)  TraceLog.Write("SettingsNotebook: Departures data has changed.  Committing changes back to the board");

                foreach (FLIGHT_TYPE contextValue in Enum.GetValues(typeof(FLIGHT_TYPE)))
                {
                    if (!contextValue.Equals(FLIGHT_TYPE.NO_VALUE))
                    {
                        foreach (NORMALISED_DEPARTURE_STATE state in Enum.GetValues(typeof(NORMALISED_DEPARTURE_STATE)))
                        {
                            object[] findValues = {contextValue,state};
                            DataRow dr = _departureStatesDataTable.Rows.Find(findValues);
                            // Slot 1 of the first dimension holds departure translations, indexed
                            // the same way as arrivals by flight type and state.
                            _liveStateTranslationsDatabase[1, (int)contextValue, (int)state] = (string)dr[2];
                        }
                    }
                }
            }
 
            if (_aircraftDataHasChanged)
            {
                if (TraceLog.isActive)  TraceLog.Write("SettingsNotebook: Aircraft data has changed.  Committing changes back to the board");
                // Move any changes to the Aircraft live values
                _liveAircraftDatabase.ReloadConfigurationDatabase(_aircraftDataTable);
            }

            if (_airlinesDataHasChanged)
            {
                if (TraceLog.isActive) TraceLog.Write("SettingsNotebook: Airline data has changed.  Committing changes back to the board");
                // Move any changes to the Airline live database
                _liveAirlinesDatabase.Clear();
                DataRow[] dr = _airlinesDataTable.Select();
                foreach (DataRow field in dr)
                {
                    // Columns are expected in a fixed order: 0 is the key, 1 to 3 are strings, and
                    // 4 holds a FLIGHT_TYPE. A DBNull or a different type in any of them throws an
                    // invalid cast.
                    Airline.CONFIGURATION_DATA liveValue = new Airline.CONFIGURATION_DATA((string)field[1], (string)field[2], (string)field[3], (FLIGHT_TYPE)field[4]);
                    // Dictionary.Add throws on a duplicate key, so the table must not hold the
                    // same airline key twice, or the commit stops with the live dictionary only
                    // partly refilled.
                    _liveAirlinesDatabase.Add((string)field[0], liveValue);
                }
            }

            if (_callsignOverridesHasChanged)
            {
                if (TraceLog.isActive) TraceLog.Write("SettingsNotebook: Callsign Overrides data has changed.  Committing changes back to the board");
                // Move any changes to the Callsign Overrides live database
                _liveCallsignOverridesDatabase.Clear();
                DataRow[] dr = _callsignOverridesTable.Select();
                foreach (DataRow field in dr)
                {
                    // Add throws on a duplicate callsign. The live dictionary has already been
                    // cleared at that point.
                    _liveCallsignOverridesDatabase.Add((string)field[0], (string)field[1]);
                }
            }
        }

        /// <summary>
        /// Validate user input in text fields before saving changes.  
        /// </summary>
        private bool ValidateAndStoreValues()
        {

            // Validate numeric fields before unpacking
            ushort value;
            if (UInt16.TryParse(NotInServicePeriodControl.Text, out value))
                _settings.notInServicePeriod = (ushort)(value * 60); // minutes in config file, seconds internally.
            else
            {
                Language.Dialogue("An invalid minutes value was entered for the 'Remove Not in Service Aircraft after' period.");
                return false;
            }
            if (UInt16.TryParse(RemoveDelayedFlightControl.Text, out value))
                _settings.delayedFlightPeriod = (ushort)(value * 60); // minutes in config file, seconds internally
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_REMOVE_DELAYED_DEPARTURE_PERIOD);
                return false;
            }
            // check baggage section
            if (UInt16.TryParse(BaggageReclaimPeriodControl.Text, out value))
                _settings.baggageReclaimPeriod = (ushort)(value * 60); // minutes in config file, seconds internally.
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_BAGGAGE_CLAIM_PERIOD);
                return false;
            }
            // check departure section
            if (UInt16.TryParse(RemoveDeparturesPeriodControl.Text, out value))
                _settings.removeDeparturesPeriod = (ushort)(value * 60); // minutes in config file, seconds internally.
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_REMOVE_DEPARTURES_PERIOD);
                return false;
            }
            // check arrivals section
            if (UInt16.TryParse(RemainsInViewPeriodControl.Text, out value))
                _settings.remainsInViewPeriod = (ushort)(value * 60); // minutes in config file, seconds internally.
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_DEPARTURE_IN_VIEW_PERIOD);
                return false;
            }

            if (UInt16.TryParse(TerminatedArrivalPeriodControl.Text, out value))
                _settings.terminatedFlightPeriod = (ushort)(value * 60); // minutes in config file, seconds internally.
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_TERMINATED_ARRIVAL_PERIOD);
                return false;
            }

            if (UInt16.TryParse(ArrivalScheduleOffsetControl.Text, out value))
            {
                // The minutes are kept as entered, and the seconds form is kept alongside them.
                // For example, 15 minutes gives an offset of 900 seconds.
                _settings.arrivalOffsetMinutes = value;
                _settings.arrivalScheduleOffset = value * 60;
            }
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_ARRIVAL_SCHEDULE_OFFSET);
                return false;
            }

            if (UInt16.TryParse(AirportMovementThresholdControl.Text, out value))
                _settings.airportMovementThreshold = value;
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_AIRPORT_MOVEMENT_THRESHOLD);
                return false;
            }
            
            float fValue;
            short sValue;
            // TryParse uses the current culture, so the decimal separator follows the user's
            // regional settings. Zero and negative values are rejected.
            if (Single.TryParse(ChaseInitialDistance.Text, out fValue) && fValue > 0f)
                _settings.chaseInitialDistance = fValue;
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_CHASE_AI_INITIAL_DISTANCE);
                return false;
            }
            // The bearing must be from 0 to 359 degrees. 360 is rejected rather than taken as 0.
            if (UInt16.TryParse(ChaseInitialBearing.Text, out value) && value < 360)
                _settings.chaseInitialBearing = value;
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_CHASE_AI_INITIAL_BEARING);
                return false;
            }
            // A signed value, so the offset can place the chase aircraft below as well as above.
            if (Int16.TryParse(ChaseAltitudeOffsetControl.Text, out sValue))
                _settings.chaseAltitudeOffset = sValue;
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_CHASE_AI_ALTITUDE_OFFSET);
                return false;
            }

            if (UInt16.TryParse(DelayClosedFlightControl.Text, out value))
                _settings.closedFlightPeriod = (ushort)(value * 60); // minutes in config file, seconds internally
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_CLOSED_FLIGHT_PERIOD_WARNING);
                return false;
            }

            if (UInt16.TryParse(ExtendFinalCallCtrl.Text, out value))
                _settings.finalCallExtendedPeriod = (ushort)(value * 60); // minutes in config file, seconds internally
            else
            {
                Language.Dialogue("An invalid value was entered for the Final Call Extended Period.  Enter a value between 0 and 20.");
                return false;
            }

            // The precision must be a single digit, 0 to 9.
            if (UInt16.TryParse(DistancePrecisionControl.Text, out value) && value < 10 )
                _settings.distancePrecision = value;
            else
            {
                Language.Dialogue("An invalid value was entered for distance calculation precision.  Please enter a value between 0 and 9.");
                return false;
            }

            if (UInt16.TryParse(AirlineLogoWidthControl.Text, out value))
                _settings.airlineLogoWidth = value;
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_AIRLINE_LOGO_WIDTH);
                return false;
            }
            if (UInt16.TryParse(AirlineLogoHeightControl.Text, out value))
                _settings.airlineLogoHeight = value;
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_AIRLINE_LOGO_HEIGHT);
                return false;
            }
            if (UInt16.TryParse(AirportLogoWidthControl.Text, out value))
                _settings.airportLogoWidth = value;
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_AIRPORT_LOGO_WIDTH);
                return false;
            }
            if (UInt16.TryParse(AirportLogoHeightControl.Text, out value))
                _settings.airportLogoHeight = value;
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_AIRPORT_LOGO_HEIGHT);
                return false;
            }

            if (UInt16.TryParse(FollowAIInitialDistanceControl.Text,out value ))
                _settings.followAiDistance = value;
            else
            {
                Language.Dialogue(STRING_KEYS.INVALID_FOLLOW_AI_DISTANCE);
                return false;
            }

            if (UInt16.TryParse(DepartureFlapsCtrl.Text, out value))
                _settings.defaultFlapsHandle = value;
            else
            {
                Language.Dialogue("The value for default departure flaps control must be between 0 and 6.");
                return false;
             }


            // The separation fields are only checked and stored while separation is enforced.
            // Otherwise their text is ignored even if it is invalid.
            if (_settings.enforceApproachSeparation)
            {
                if (Single.TryParse(MinimumSeparationControl.Text, out fValue) && fValue > 0f)
                    _settings.minimumSeparation = fValue;
                else
                {
                    Language.Dialogue(STRING_KEYS.INVALID_MINIMUM_SEPARATION);
                    return false;
                }
                if (Single.TryParse(WarpDecisionPointControl.Text, out fValue) && fValue > 0f)
                    _settings.warpDecisionPoint = fValue;
                else
                {
                    Language.Dialogue(STRING_KEYS.INVALID_WARP_DECISION_POINT);
                    return false;
                }
            }

            // An empty or null path means no user logo folder. Only a non-empty path that does not
            // exist blocks the save.
            if ((_settings.userLogoPath != null) && !_settings.userLogoPath.Equals("") && !Directory.Exists(_settings.userLogoPath))
            {
                Language.Dialogue(STRING_KEYS.LOGO_PATH_NOT_FOUND);
                return false;
            }

           _settings.fsPreviousKey = FSPreviousKeyControl.Text;
            _settings.fsNextKey = FSNextKeyControl.Text;
            _settings.fsArrivalsKey = FSArrivalsKeyControl.Text;
            _settings.fsDeparturesKey = FSDeparturesKeyControl.Text;

            // The UT2 deployment runs last, after every field has passed, so a failed field never
            // triggers a deployment. A failed deployment keeps _ut2Updated set, so the next OK or
            // Save tries it again.
            if (_ut2Updated)
            {
                // deploy UT2 changes if configuration updated since this dialogue was opened
                bool success = DeployUt2StbChanges();
                if (!success) return false;

                _ut2Updated = false;
                // A successful UT2 change requires the program to restart before it takes effect.
                _restartStb = true;
            }

 
           return true; // must have worked;
        }
        #endregion

        #region ...Control Event Handlers

        private void RowTextFontButton_Click(object sender, System.EventArgs e)
        {
            Font newFont = FontButton_Click(RowTextFontControl, _settings.rowTextFont);
            if (newFont != null)
                _settings.rowTextFont = newFont;
        }


        private Font FontButton_Click(RichTextBox fontControl, Font currentFont)
        {
            aFontDialogue.Font = currentFont;
            if (aFontDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                fontControl.Text = FontToString(aFontDialogue.Font);
                // Choosing a font counts as an unsaved change even if the same font is picked.
                // Cancelling the font dialog leaves everything as it was.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                return aFontDialogue.Font;
            }
            return null;
        }

        private string FontToString(System.Drawing.Font aFont)
        {
            string bold = null;
            if (aFont.Bold) bold = " Bold";
            string italic = null;
            if (aFont.Italic) italic = " Italic";
            // Shows the family name, point size and any bold or italic, for example "Arial 9.75
            // Bold".
            return string.Format("{0} {1}{2}{3}", aFont.FontFamily.GetName(0), aFont.Size, bold, italic );
        }
        
        /// <summary>
        /// update scrollbars based on current scrollbars state
        /// </summary>
        private void ScrollBarsControl_CheckedChanged(object sender, System.EventArgs e)
        {
            // Events raised while values are being loaded into the form must not be counted as
            // user edits.
            if (!_supressEvents)
            {

                _settings.areScrollBarsEnabled = ScrollBarsControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        #endregion

        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            // Cancel clears the unsaved flag only if it was raised during this session, so a
            // pending unsaved state from before the dialog opened survives. Field values already
            // written to _settings by the edit handlers are not rolled back.
            if (!_unsavedValuesOnEntry && _settings.unSavedValues)
               _settings.unSavedValues = false;

            this.Close();
        }


        ///<summary >
        /// Writes the rows of a table as comma separated lines to a file in the application data folder
        /// </summary>
        private void SaveTextData(string file, System.Data.DataTable dt)
        {
            FileHelper fh = FileHelper.Instance;
            string textFile = fh.GetStbAppDataFile(file);
            StreamWriter s = new StreamWriter(textFile, false,Encoding.UTF8);
            DataRow[] dr = dt.Select();
            foreach (DataRow field in dr)
            {
                StringBuilder line = new StringBuilder();
                foreach (DataColumn column in dt.Columns)
                {
                    //
                    // Enumerations types have to be converted to the string rep of the integer value it represents.
                    // If we call Save As... before the FLIGHT_TYPE has been converted to a Sting
                    // (may happen in the course of editing the values) then the call is made with the context in the GUI thread and then
                    // the enum cannot be resolved.
                    //
                    Object fieldValue = field[column];
                    // Enum columns are cast back to their enum type so that the name is written,
                    // not the underlying number.
                    if (column.DataType.Equals(typeof(FLIGHT_TYPE)))
                        line.Append((FLIGHT_TYPE)fieldValue);
                    else if (column.DataType.Equals(typeof(NORMALISED_ARRIVAL_STATE)))
                        line.Append((NORMALISED_ARRIVAL_STATE)fieldValue);
                    else if (column.DataType.Equals(typeof(NORMALISED_DEPARTURE_STATE)))
                        line.Append((NORMALISED_DEPARTURE_STATE)fieldValue);
                    else
                        line.Append(fieldValue);
                    line.Append(',');
                }
                // Cutting the last character drops the trailing comma that follows the final
                // column. Because of this the table must have at least one column, or the length
                // becomes -1.
                s.WriteLine(line.ToString(0, line.Length-1));
            }
            // The writer is only closed on this path. An exception while writing leaves the file
            // open until the writer is finalised.
            s.Close();
        }


        /// <summary>
        /// Event handler to save changed values to disk in the current directory of the exe.  Overwrites the last saved value.
        /// </summary>
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            if (TraceLog.isActive) TraceLog.Write("> SaveButton_Click");

            //
            // validate all entered values before committing them as they may not have been committed
            if (ValidateAndStoreValues())
            {
                // Saving writes to disk but does not return data to the board. Only OK commits the
                // transient tables.
                SaveSettings();
                SetUnSavedValuesVisibility(false);
                Language.Dialogue(STRING_KEYS.SETTINGS_SAVED);
            }
            if (TraceLog.isActive) TraceLog.Write("< SaveButton_Click");
        }

        public void SaveSettings()
        {
            if (TraceLog.isActive) TraceLog.Write("> SaveSettings");

            // Columns in Aircraft and airlines tables are correctly ordered and
            // contain all values
            if (_aircraftDataTable != null)
                SaveTextData("Aircraft.txt", _aircraftDataTable);
            if (_airlinesDataTable != null)
                SaveTextData("Airlines.txt", _airlinesDataTable);
            // Unlike the other tables, callsign overrides are only written when they changed. The
            // others are written whenever they have been loaded.
            if (_callsignOverridesHasChanged)
                SaveTextData("CallsignOverrides.txt", _callsignOverridesTable);

            if (_headingsDataTable != null)
                SaveTextData(Language.getNLSFileName("ColumnHeadings.txt", _settings.languageCode), _headingsDataTable);

            if (_arrivalStatesDataTable != null)
                SaveTextData(Language.getNLSFileName("ArrivalStates.txt", _settings.languageCode),_arrivalStatesDataTable);
            if (_departureStatesDataTable != null)
                SaveTextData(Language.getNLSFileName("DepartureStates.txt", _settings.languageCode), _departureStatesDataTable);

            // The settings file is written after the tables, so a failure part way through still
            // leaves the earlier table files on disk.
            _settings.WriteToTextFile();
            if (TraceLog.isActive) TraceLog.Write("< SaveSettings");
        }

        /// <summary>
        /// Reload changes from disk
        /// </summary>
        private void LoadButton_Click(object sender, System.EventArgs e)
        {
            StbSettings loadedSettings = new StbSettings();
            if (loadedSettings.SettingsPathExists)
            {
                loadedSettings.ReadFromTextFile();

                //
                // concatenate Language specific and default values
                if (_aircraftDataTable == null) CreateAircraftTable();
                // Every table is created if needed and then filled from disk. Each is marked
                // changed so that OK pushes the reloaded content to the board.
                FSObjects.Aircraft.LoadAircraftData(_aircraftDataTable);
                _aircraftDataHasChanged = true;

                if (_airlinesDataTable == null) CreateAirlinesTable();
                StbFileHelper.LoadAirlineData(_airlinesDataTable);
                _airlinesDataHasChanged = true;

                if (_callsignOverridesTable == null) CreateCallsignOverridesTable();
                StbFileHelper.LoadCallsignOverridesData(_callsignOverridesTable);
                _callsignOverridesHasChanged = true;

                if (_headingsDataTable == null) CreateHeadersTable();
                // The tables that depend on language load with the language code of the settings
                // just read, before _settings is replaced by them.
                StbFileHelper.LoadColumnHeadings(_headingsDataTable, loadedSettings.languageCode);
                _headingDataHasChanged = true;

                if (_arrivalStatesDataTable == null) CreateArrivalStatesTable();
                StbFileHelper.LoadStateTranslations(_arrivalStatesDataTable, loadedSettings.languageCode, FSObjects.Aircraft.FLIGHT_CONTEXT.ARRIVALS);
                _arrivalDataHasChanged = true;

                if (_departureStatesDataTable == null) CreateDepartureStatesTable();
                StbFileHelper.LoadStateTranslations(_departureStatesDataTable, loadedSettings.languageCode, FSObjects.Aircraft.FLIGHT_CONTEXT.DEPARTURES);
                _departureDataHasChanged = true;

                // The form is refreshed from the new settings only after all the tables are
                // loaded.
                _settings = loadedSettings;
                ApplySettingsToForm();
                ApplyNLSToForm();
                //
                // list Transient Data and changes that must be returned to the board
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
                
                // The values just read match the disk, so nothing is left unsaved.
                _settings.unSavedValues = false;
                SetUnSavedValuesVisibility(false);
                Language.Dialogue(STRING_KEYS.SETTINGS_LOADED);
            }
            else
                Language.Dialogue(STRING_KEYS.SETTINGS_NOT_FOUND);
        }

        /// <summary>
        /// Clean up internal values that may be out of synch with the board now that the notebook 
        /// has been closed.
        /// </summary>
        public void ResetStateVariables()
        {
            // This is called after the dialog closes, so a later reopen does not report earlier
            // commits.
            _changesCommitted = false;
            SetFSReconnectState(TB_ACTION_REQUIRED.NO_ACTION);
        }



        private void AlwaysOnTopControl_CheckedChanged(object sender, System.EventArgs e)
        {
            // Loading values into the form raises CheckedChanged as well, which the suppress flag
            // filters out.
            if (!_supressEvents)
            {
                _settings.alwaysOnTopValue = AlwaysOnTopControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

 
    }
}
