/*
 * Implements the settings notebook dialog. The constructor keeps the caller's settings object and
 * live lookup tables. It either restores the last tab and text table, or opens a named table and
 * seeks or adds a keyed row. It then hides or enables the UT2 and remote-sim controls.
 * ValidateAndStoreValues parses the text boxes into _settings and stops at the first bad value. OK
 * validates, copies changed tables back into the live databases and closes; Save validates, then
 * writes the tables and settings to files; Cancel only resets the unsaved flag when this session
 * raised it. The has-changed flags and data tables, assigned elsewhere in the class, decide what
 * gets copied or written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using STB.SharedComponents;
using FSObjects;
using STB.ExeConfig;
using FSObjects.Aircraft;
using FSObjects.Airline;
using FSObjects.Flights;

namespace Traffic_Board
{
    public sealed partial class SettingsNotebook : Form
    {
        /// <summary>
        /// The caller's settings object; validation writes parsed values straight into it, and
        /// getCommittedSettings hands this same reference back.
        /// </summary>
        private StbSettings _settings;

        private readonly ToolTip _settingsTips = new ToolTip();
        /// <summary>
        /// _binding1 is what findRow searches and repositions; _contextMenu holds the add-row and
        /// delete-row items built in the constructor.
        /// </summary>
        private readonly BindingSource _binding1 = new BindingSource();
        private readonly ContextMenu _contextMenu = new ContextMenu();

        /// <summary>
        /// Editable copies of the text tables; each stays null until assigned elsewhere in the
        /// class, and SaveSettings writes only those that are no longer null.
        /// </summary>
        private DataTable _aircraftDataTable;
        private DataTable _airlinesDataTable;
        private DataTable _headingsDataTable;
        private DataTable _callsignOverridesTable;
        private DataTable _arrivalStatesDataTable;
        private DataTable _departureStatesDataTable;

        /// <summary>
        /// When true, change handlers such as ScrollBarsControl_CheckedChanged ignore control
        /// updates, so filling controls in code does not mark values unsaved.
        /// </summary>
        private bool _supressEvents;
        /// <summary>
        /// Records the settings' unsaved flag at open time so Cancel only clears a flag raised
        /// inside this dialog.
        /// </summary>
        private bool _unsavedValuesOnEntry;
        /// <summary>
        /// Set by OK only after validation passed and the live databases were refreshed.
        /// </summary>
        private bool _changesCommitted;
        /// <summary>
        /// Per-table change flags: ReturnTransientData copies a table back only when its flag is
        /// set, and SaveSettings uses the callsign flag instead of a null check to decide whether
        /// to write that file.
        /// </summary>
        private bool _airlinesDataHasChanged;
        private bool _aircraftDataHasChanged;
        private bool _callsignOverridesHasChanged;
        private bool _headingDataHasChanged;
        private bool _arrivalDataHasChanged;
        private bool _departureDataHasChanged;
        /// <summary>
        /// Raised once UT2 changes deploy successfully during validation.
        /// </summary>
        private bool _restartStb;
        /// <summary>
        /// Makes ValidateAndStoreValues deploy UT2 changes; it is cleared only after a successful
        /// deployment, so a failed one is tried again on the next OK or Save.
        /// </summary>
        private bool _ut2Updated;

        private InvisibleAircraftDeployer _invisibleUserAircraft = new InvisibleAircraftDeployer(true);

        /// <summary>
        /// _ut2 reports whether UT2 can be deployed locally; SetUt2ControlState and
        /// SetUt2MissingState both ask it.
        /// </summary>
        private Ut2Deployer _ut2 = new Ut2Deployer(true);
        private StbExeConfigFile _stbExeConfig = new StbExeConfigFile();


        /// <summary>
        /// Live lookup tables owned by the caller; ReturnTransientData clears and refills them in
        /// place, so the running board sees the edits through the references it already holds.
        /// </summary>
        private FSObjects.Aircraft.ConfigurationDatabase _liveAircraftDatabase;
        private Dictionary<string, CONFIGURATION_DATA> _liveAirlinesDatabase;
        private Dictionary<string, string> _liveCallsignOverridesDatabase;
        private Hashtable _liveHeadingsDatabase;
        /// <summary>
        /// State display text indexed as [direction, flight type, normalised state], where
        /// direction 0 holds arrivals and 1 holds departures.
        /// </summary>
        private string[,,] _liveStateTranslationsDatabase;

        /// <summary>
        /// Chosen by the factory at the end of the constructor, and its type is logged when tracing
        /// is active.
        /// </summary>
        private IStbSimPluginDeployer _stbSimPluginDeployer;

        // see whether FS is remote
        private bool _isFsRemote = FileHelper.FindSimConnect() != null;

        /// <summary>
        /// selectedTable and textObjectKey say where to open. NO_VALUE restores the last tab and
        /// text table from user settings. Any other value opens the objects tab on that table and,
        /// for aircraft, airlines and callsign overrides, seeks or adds the row keyed by
        /// textObjectKey.
        /// </summary>
        public SettingsNotebook(StbSettings            settings,
                                FSObjects.Aircraft.ConfigurationDatabase liveAircraftDatabase,
                                Dictionary<string,CONFIGURATION_DATA> liveAirlineDatabase,
                                Hashtable              liveHeadingsDatabase,
                                string[,,]             liveStateTranslationsDatabase,
                                Dictionary<string, string> liveCallsignOverridesDatabase,
                                TEXT_TABLES            selectedTable,
                                string                 textObjectKey)
        {
            InitializeComponent();

            _settings                    = settings;
            _liveAircraftDatabase        = liveAircraftDatabase;
            _liveAirlinesDatabase        = liveAirlineDatabase;
            _liveHeadingsDatabase        = liveHeadingsDatabase;
            _liveStateTranslationsDatabase = liveStateTranslationsDatabase;
            _liveCallsignOverridesDatabase = liveCallsignOverridesDatabase;

            // SetStbDsControlsState can read _isFsRemote here because field initializers run
            // before this constructor body.
            CreateToolTips();
            LoadIcons();
            SetStbDsControlsState();

            var cf = ClientConfigFile.Instance;

            // When the client config reports UT2 as unsupported, its controls are hidden and the
            // surrounding layout is compacted.
            if (!cf.isUt2Supported)
            {
                HideUt2Controls();
            }

            // Handle parameters
            _unsavedValuesOnEntry  = settings.unSavedValues;

            // Settings Notebook context menu?  
            try
            {
                if (selectedTable.Equals(TEXT_TABLES.NO_VALUE)) // Notebook is not opening to a specific tab.  Use last viewed
                {
                    // The stored number is converted to the TEXT_TABLES member with that
                    // underlying value, and the saved tab index is reapplied as is.
                    int lastViewed = Properties.Settings.Default.SelectedTextTable;
                    selectedTable = (TEXT_TABLES)Enum.ToObject(typeof(TEXT_TABLES), lastViewed);
                    SettingsControl.SelectedIndex = (Properties.Settings.Default.SelectedTab);

                } // Used context menu to open notebook
                else
                {
                    // Opened for a specific table, so the objects tab is forced regardless of
                    // which tab was viewed last.
                    SettingsControl.SelectedTab = ObjectsTab;
                }

                // Checking a radio choice picks the table being edited; findRow runs after it
                // because it searches _binding1, and a null key just opens the table without
                // seeking a row.
                switch (selectedTable)
                {
                    case TEXT_TABLES.AIRCRAFT:
                        EditAircraftChoice.Checked = true;
                        if (textObjectKey != null)
                        {
                            findRow(Language.STRING_KEYS.AIRCRAFT_COLUMN, textObjectKey);
                        }
                        break;

                    case TEXT_TABLES.AIRLINES:
                        EditAirlinesChoice.Checked = true;
                        if (textObjectKey != null)
                        {
                            findRow(Language.STRING_KEYS.AIRLINE_CODE_COLUMN, textObjectKey);
                        }
                        break;

                    // Airports, arrivals, departures and headings never seek a row, even when a
                    // key is passed.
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
                        if (textObjectKey != null)
                        {
                            findRow(Language.STRING_KEYS.CALLSIGN_COLUMN, textObjectKey);
                        }
                        break;

                }
            }
            catch (NullReferenceException ne)
            {
                // A NullReferenceException anywhere in restoring or seeking falls back to the
                // airline table, and is logged only when tracing is active.
                EditAirlinesChoice.Checked = true;
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Exception received from loading notebook properties: {0}", ne));
                }
            }

            // Initialise variables for grid context menu
            _contextMenu.MenuItems.Add(Language.GetNLSText(Language.STRING_KEYS.ADD_ROW), AddRow);
            // Both items share _contextMenu, which the grid shows for adding and deleting rows.
            _contextMenu.MenuItems.Add(Language.GetNLSText(Language.STRING_KEYS.DELETE_ROW), DeleteRow);

            _stbSimPluginDeployer = STBPluginDeploymentFactory.Vend();

            if (TraceLog.isActive)
            {
                TraceLog.Write("< SettingsNotebook.ctor STBSimPluginFactory vended type: " + _stbSimPluginDeployer);
            }
        }

        /// <summary>
        /// Hides every UT2 control and closes the gaps: the logo choices below move up 25 pixels
        /// and the enclosing groups lose 50 pixels of height.
        /// </summary>
        private void HideUt2Controls()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> SettingsNotebook.HideUt2Controls");
            }

            ut2Group.Visible                 = false;
            ut2Statistics.Visible            = false;
            ut2AiLogosCtrl.Visible           = false;
            mtxUt2LogosCtrl.Visible          = false;
            ShowArrUt2IdCtrl.Visible         = false;
            ShowDepUt2IdCtrl.Visible         = false;
            ShowAllUt2IdCtrl.Visible         = false;

            ShiftWidgetUp(trafficXLogosCtrl);
            ShiftWidgetUp(orbxLogosCtrl);
            ShiftWidgetUp(woaiLogosCtrl);
            ShiftWidgetUp(noAiLogosCtrl);
            ShiftWidgetUp(noAiLogosCtrl);
            ShrinkWidget(aiPackageGroup);
            ShrinkWidget(AirlineLogosGroup);
            ShrinkWidget(AirportLogosGroup);

            ut2InterpretationGroup.Visible = false;
            if (TraceLog.isActive)
            {
                TraceLog.Write("< SettingsNotebook.HideUt2Controls");
            }
        }

        /// <summary>
        /// Moves a control up 25 pixels and keeps its X; e.g. Y 120 becomes 95.
        /// </summary>
        private void ShiftWidgetUp(Control widget)
        {
            widget.Location = new Point(widget.Location.X, widget.Location.Y - 25);
        }

        /// <summary>
        /// Reduces height by 50 pixels and keeps width; e.g. a 200-pixel group becomes 150.
        /// </summary>
        private void ShrinkWidget(Control widget)
        {
            widget.Size = new Size(widget.Size.Width, widget.Size.Height - 50);
        }

        /// <summary>
        /// Centres the typed text in the numeric boxes that ValidateAndStoreValues later parses.
        /// </summary>
        private void SetAllignments()
        {
            DelayClosedFlightControl.SelectionAlignment         = HorizontalAlignment.Center;
            ExtendFinalCallCtrl.SelectionAlignment              = HorizontalAlignment.Center;
            NotInServicePeriodControl.SelectionAlignment        = HorizontalAlignment.Center;
            RemoveDelayedFlightControl.SelectionAlignment       = HorizontalAlignment.Center;
            RemainsInViewPeriodControl.SelectionAlignment       = HorizontalAlignment.Center;
            RemoveDeparturesPeriodControl.SelectionAlignment    = HorizontalAlignment.Center;
            DistancePrecisionControl.SelectionAlignment         = HorizontalAlignment.Center;
            ArrivalScheduleOffsetControl.SelectionAlignment     = HorizontalAlignment.Center;
            BaggageReclaimPeriodControl.SelectionAlignment      = HorizontalAlignment.Center;
            TerminatedArrivalPeriodControl.SelectionAlignment   = HorizontalAlignment.Center;
        }

        /// <summary>
        /// Enables the UT2 widgets from three inputs: the saved UT2 switch, whether UT2 can be
        /// deployed locally, and _isFsRemote.
        /// </summary>
        private void SetUt2ControlState()
        {
            ut2Statistics.Enabled = _settings.ut2Enabled;
            string fs_framework_dir = null;
            // IsDeployable also fills a framework directory through ref; only the boolean is used
            // here.
            var deployable               = _ut2.IsDeployable(ref fs_framework_dir);
            // The hot key needs UT2 on, a deployable install and a local sim; the port needs UT2
            // on plus either a deployable install or a remote sim. E.g. UT2 on, not deployable,
            // remote sim: hot key disabled, port enabled.
            SetUt2XmitHotKeyState(_settings.ut2Enabled && deployable && !_isFsRemote);
            SetUt2XmitPortState(_settings.ut2Enabled && (deployable || _isFsRemote));
            SetUt2MissingState();

            // The literal text Missing in the hot-key box triggers a message asking the user to
            // update UT2.
            if (ut2HotKeyControl.Text == "Missing")
            {
                MessageBox.Show("Unable to locate configuration keys for STB in UT2.  Please ensure UT2 is updated to V2.07 or later.");
            }
        }
        
        /// <summary>
        /// The sim host name and STB DS port controls are usable only when _isFsRemote is true.
        /// </summary>
        private void SetStbDsControlsState()
        {
            stbdsGroup.Enabled    = _isFsRemote;
            SimHostnameLabel.Enabled = _isFsRemote;
            SimHostNameCtrl.Enabled  = _isFsRemote;
            StbDsPortLabel.Enabled   = _isFsRemote;
            StbDsPortControl.Enabled = _isFsRemote;
        }

        private void SetUt2XmitHotKeyState(bool isEnabled)
        {
            ut2StartKeyLabel.Enabled = isEnabled;
            ut2HotKeyControl.Enabled = isEnabled;
        }

        private void SetUt2XmitPortState(bool isEnabled)
        {
            ut2StbPortLabel.Enabled  = isEnabled;
            ut2XmitPortControl.Enabled = isEnabled;            
        }

        /// <summary>
        /// The warning shows only when the UT2 box is ticked but IsDeployable returns false; in
        /// every other combination it is hidden.
        /// </summary>
        private void SetUt2MissingState()
        {
            string fs_framework_dir = null;
            bool isMissing = EnableUT2Support.Checked && !_ut2.IsDeployable(ref fs_framework_dir);
            noUT2Label.Visible   = isMissing;
            noUT2Warning.Visible = isMissing;
        }

        /// <summary>
        /// Loads stock system icons into picture boxes: information icons for notices, and warning
        /// icons for the unsaved-values, reconnect and restart markers.
        /// </summary>
        private void LoadIcons()
        {
            noUT2Warning.Image                  = SystemIcons.Information.ToBitmap();
            IANoFSIcon.Image                    = SystemIcons.Information.ToBitmap();
            SSNoFSIcon.Image                    = SystemIcons.Information.ToBitmap();
            UnsavedValuesLogo1.Image            = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo2.Image            = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo4.Image            = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo5.Image            = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo6.Image            = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo7.Image            = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo8.Image            = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo9.Image            = SystemIcons.Warning.ToBitmap();
            UnsavedValuesLogo20.Image           = SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo1.Image           = SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo2.Image           = SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo4.Image           = SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo5.Image           = SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo6.Image           = SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo7.Image           = SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo8.Image           = SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo9.Image           = SystemIcons.Warning.ToBitmap();
            ReconnectStateLogo20.Image          = SystemIcons.Warning.ToBitmap();
            RestartFSIcon.Image                 = SystemIcons.Warning.ToBitmap();
        }

        /// <summary>
        /// Returns the settings reference passed to the constructor, including any values a
        /// successful validation stored in it.
        /// </summary>
        public StbSettings getCommittedSettings()
        {
            return _settings;
        }

        /// <summary>
        /// Looks up value in the column whose localized header matches primaryKeyColumn. A match
        /// moves the binding position to that row. A miss tells the user, then scrolls to the last
        /// grid row and puts value in its first cell.
        /// </summary>
        private void findRow(Language.STRING_KEYS primaryKeyColumn, string value)
        {
            int index = _binding1.Find(Language.GetNLSText(primaryKeyColumn), value);
            
            // Record found... go to it!
            if (index > -1 )
            {
                _binding1.Position      = index;
                return;
            }
           
            // Record not found... Add it!             
            Language.Dialogue(string.Format("Object {0} is not configured.  Adding a new row", value));
            // The last grid row is the one that receives the new key.
            TextGrid.FirstDisplayedScrollingRowIndex        = TextGrid.Rows.Count - 1;
            TextGrid.Rows[TextGrid.Rows.Count-1].Cells[0].Selected = true;
            TextGrid.Rows[TextGrid.Rows.Count-1].Cells[0].Value    = value;
        }

        /// <summary>
        /// Validation runs first, so bad input keeps the dialog open and nothing is pushed to the
        /// live databases.
        /// </summary>
        private void OK_Click(System.Object sender, System.EventArgs e)
        {
            if (ValidateAndStoreValues())
            {
                ReturnTransientData();
                _changesCommitted = true;
                Close();
            }
        }

        /// <summary>
        /// Copies each changed table into its live database and leaves unchanged ones alone. The
        /// heading, airline and callsign tables replace their collections wholesale, while the
        /// state tables overwrite cells of the shared array.
        /// </summary>
        private void ReturnTransientData()
        {
            // Heading Column data
            if (_headingDataHasChanged)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("SettingsNotebook: Heading data has changed.  Committing changes back to the board");
                }
                // Cleared before refilling, so rows deleted in the grid also vanish from the live
                // table; a repeated key in the grid makes Hashtable.Add throw.
                _liveHeadingsDatabase.Clear();
                DataRow[] headings = _headingsDataTable.Select();
                foreach (DataRow heading in headings)
                {
                    _liveHeadingsDatabase.Add(heading[0], heading[1]);
                }
            }

            // Arrival State Tables
            if (_arrivalDataHasChanged)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("SettingsNotebook: Arrival data has changed.  Committing changes back to the board");
                }
                // UNREACHABLE is skipped. Every other type and arrival-state pair must have a row,
                // found by the composite key {type, state}, whose third column holds the display
                // text.
                foreach (FLIGHT_TYPE typ in Enum.GetValues(typeof(FLIGHT_TYPE)))
                {
                    if (!(typ.Equals(FLIGHT_TYPE.UNREACHABLE)))
                    {
                        foreach (NORMALISED_ARRIVAL_STATE nas in Enum.GetValues(typeof(NORMALISED_ARRIVAL_STATE)))
                        {
                            object[] cf = { typ, nas };
                            var stateRow = _arrivalStatesDataTable.Rows.Find(cf);
                            // The enum values serve directly as array indexes, so cell [0, type,
                            // state] receives the text.
                            _liveStateTranslationsDatabase[0, (int)typ, (int)nas] = (string)stateRow[2];
                        } 
                    }
                }
            }

            // Departure State Tables
            if (_departureDataHasChanged)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("SettingsNotebook: Departures data has changed.  Committing changes back to the board");
                }
                foreach (FLIGHT_TYPE typ in Enum.GetValues(typeof(FLIGHT_TYPE)))
                {
                    if (!(typ.Equals(FLIGHT_TYPE.UNREACHABLE)))
                    {
                        foreach (NORMALISED_DEPARTURE_STATE nds in Enum.GetValues(typeof(NORMALISED_DEPARTURE_STATE)))
                        {
                            object[] cf = { typ, nds };
                            DataRow stateRow = _departureStatesDataTable.Rows.Find(cf);
                            // Same walk as arrivals, but the cells go under first index 1.
                            _liveStateTranslationsDatabase[1, (int)typ, (int)nds] = (string)stateRow[2];
                        }
                    }
                }
            }


            // AircraftData Table
            if (_aircraftDataHasChanged)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("SettingsNotebook: Aircraft data has changed.  Committing changes back to the board");
                }
                // The aircraft database rebuilds itself from the edited table instead of being
                // refilled row by row here.
                _liveAircraftDatabase.ReloadConfigurationDatabase(_aircraftDataTable);
            }

            // Airline Data Table
            if (_airlinesDataHasChanged)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("SettingsNotebook: Airline data has changed.  Committing changes back to the board");
                }
                _liveAirlinesDatabase.Clear();
                DataRow[] airlines = _airlinesDataTable.Select();
                
                foreach (DataRow al in airlines)
                {
                    // Columns 1 to 3 are read as strings and column 4 as a FLIGHT_TYPE; column 0
                    // becomes the dictionary key.
                    CONFIGURATION_DATA airlineData = new CONFIGURATION_DATA((string)al[1], (string)al[2],(string)al[3], (FLIGHT_TYPE)al[4]);
                    // Dictionary.Add throws on a repeated code, so each airline code must appear
                    // only once in the table.
                    _liveAirlinesDatabase.Add((string)al[0], airlineData);
                }
            }

            // CallsignOverride Data Table
            if (_callsignOverridesHasChanged)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("SettingsNotebook: Callsign Overrides data has changed.  Committing changes back to the board");
                }
                _liveCallsignOverridesDatabase.Clear();
                DataRow[] cfRows = _callsignOverridesTable.Select();
                foreach (var cfRow in cfRows)
                {
                    // Column 0 is the key and column 1 its value; a repeated key throws, as with
                    // airlines.
                    _liveCallsignOverridesDatabase.Add((string)cfRow[0], (string)cfRow[1]);
                }
            }
        }
           
        /// <summary>
        /// Parses each text box in turn into _settings. At the first invalid one it shows a dialog
        /// and returns false; fields checked earlier have already been written, later ones keep
        /// their old values. UT2 deployment comes last, so it only runs when every field is valid.
        /// </summary>
        private bool ValidateAndStoreValues()
        {
            // Validate Controls
            UInt16 i;
            // Minute fields are stored as seconds: 5 becomes 300. The product is cast back to
            // UInt16, so entries above 1092 minutes wrap; e.g. 1093 gives 65580, stored as 44.
            if (UInt16.TryParse(NotInServicePeriodControl.Text, out i)) _settings.notInServicePeriod         = (UInt16)(i * 60);      else { Language.Dialogue("An invalid minutes value was entered for the 'Remove Not in Service Aircraft after' period."); return false; }
            if (UInt16.TryParse(RemoveDelayedFlightControl.Text, out i)) _settings.delayedFlightPeriod        = (UInt16)(i * 60);      else { Language.Dialogue(Language.STRING_KEYS.INVALID_REMOVE_DELAYED_FLIGHT_VALUE);     return false; }
            if (UInt16.TryParse(BaggageReclaimPeriodControl.Text, out i)) _settings.baggageReclaimPeriod      = (UInt16)(i * 60);      else { Language.Dialogue(Language.STRING_KEYS.INVALID_BAGGAGE_RECLAIM_PERIOD); return false; }
            if (UInt16.TryParse(RemoveDeparturesPeriodControl.Text, out i)) _settings.removeDeparturesPeriod   = (UInt16)(i * 60);      else { Language.Dialogue(Language.STRING_KEYS.UNABLE_TO_NOTIFY_A_REMOVE_DEPARTURES_PERIOD_INVALID); return false; }
            if (UInt16.TryParse(RemainsInViewPeriodControl.Text, out i)) _settings.remainsInViewPeriod         = (UInt16)(i * 60);      else { Language.Dialogue(Language.STRING_KEYS.INVALID_REMAINS_IN_VIEW_VALUE); return false; }
            if (UInt16.TryParse(TerminatedArrivalPeriodControl.Text, out i)) _settings.terminatedFlightPeriod  = (UInt16)(i * 60);      else { Language.Dialogue(Language.STRING_KEYS.INVALID_ARRIVAL_TERMINATION_TIME_VALUE); return false; }
            // The offset is kept in both units; e.g. 15 stores 15 minutes and 900 seconds.
            if (UInt16.TryParse(ArrivalScheduleOffsetControl.Text, out i)) { _settings.arrivalOffsetMinutes = i; _settings.arrivalScheduleOffset = i * 60; } else { Language.Dialogue(Language.STRING_KEYS.INVALID_SCHEDULE_OFFSET); return false; }
            // Stored as entered, without unit conversion.
            if (UInt16.TryParse(AirportMovementThresholdControl.Text, out i)) _settings.airportMovementThreshold = i;                     else { Language.Dialogue(Language.STRING_KEYS.INVALID_AIRPORT_MOVEMENT_THRESHOLD); return false; }

            float j;
            // The chase distance must parse as a float above zero, so 0 and negative values are
            // rejected.
            if (float.TryParse(ChaseInitialDistance.Text, out j) && j > 0) _settings.chaseInitialDistance      = j;                      else { Language.Dialogue(Language.STRING_KEYS.INVALID_CHASE_INITIAL_DISTANCE); return false; }
            // The bearing accepts 0 to 359 degrees.
            if (UInt16.TryParse(ChaseInitialBearing.Text, out i) && i < 360) _settings.chaseInitialBearing     = i;                      else { Language.Dialogue(Language.STRING_KEYS.INVALID_CHASE_INITIAL_BEARING); return false; }
            
            short k;
            // Parsed as a signed short, so negative altitude offsets are accepted.
            if (short.TryParse(ChaseAltitudeOffsetControl.Text, out k))   _settings.chaseAltitudeOffset   = k; else { Language.Dialogue(Language.STRING_KEYS.INVALID_CHASE_ALTITUDE_OFFSET); return false; }
            if (UInt16.TryParse(DelayClosedFlightControl.Text, out i))    _settings.closedFlightPeriod    = (UInt16)(i * 60);
            else { Language.Dialogue(Language.STRING_KEYS.INVALID_DELAY_CLOSED_FLIGHT_VALUE); return false; }
            if (UInt16.TryParse(ExtendFinalCallCtrl.Text, out i))         _settings.finalCallExtendedPeriod = (UInt16)(i*60) ; else { Language.Dialogue("An invalid value was entered for the Final Call Extended Period.  Enter a value between 0 and 20."); return false; }
            // Precision accepts 0 to 9 only.
            if (UInt16.TryParse(DistancePrecisionControl.Text, out i) && i < 10) _settings.distancePrecision    = i;               else { Language.Dialogue("An invalid value was entered for distance calculation precision.  Please enter a value between 0 and 9."); return false; }
            // Logo sizes, follow-AI distance and the flaps handle accept any value that parses as
            // UInt16.
            if (UInt16.TryParse(AirlineLogoWidthControl.Text, out i))     _settings.airlineLogoWidth      = i;                      else { Language.Dialogue(Language.STRING_KEYS.INVALID_AIRLINE_LOGO_WIDTH); return false; }
            if (UInt16.TryParse(AirlineLogoHeightControl.Text, out i))    _settings.airlineLogoHeight     = i;                      else { Language.Dialogue(Language.STRING_KEYS.INVALID_AIRLINE_LOGO_HEIGHT); return false; }
            if (UInt16.TryParse(AirportLogoWidthControl.Text, out i))     _settings.airportLogoWidth      = i;                      else { Language.Dialogue(Language.STRING_KEYS.INVALID_AIRPORT_LOGO_WIDTH); return false; }
            if (UInt16.TryParse(AirportLogoHeightControl.Text, out i))    _settings.airportLogoHeight     = i;                      else { Language.Dialogue(Language.STRING_KEYS.INVALID_AIRPORT_LOGO_HEIGHT); return false; }
            if (UInt16.TryParse(FollowAIInitialDistanceControl.Text, out i)) _settings.followAiDistance  = i;                             else { Language.Dialogue(Language.STRING_KEYS.INVALID_FOLLOW_AI_DISTANCE); return false; }
            if (UInt16.TryParse(DepartureFlapsCtrl.Text, out i)) _settings.defaultFlapsHandle  = i;                                       else { Language.Dialogue("The value for default departure flaps control must be between 0 and 6."); return false; }

            // check Approach Separation values
            if (_settings.enforceApproachSeparation)
            {
                // These two values are read only while approach separation is enforced, and both
                // must be above zero.
                if (float.TryParse(MinimumSeparationControl.Text, out j) && j > 0f) _settings.minimumSeparation =   j;                     else { Language.Dialogue(Language.STRING_KEYS.INVALID_MINIMUM_SEPARATION); return false; }
                if (float.TryParse(WarpDecisionPointControl.Text, out j) && j > 0f) _settings.warpDecisionPoint =  j;                     else { Language.Dialogue(Language.STRING_KEYS.INVALID_WARP_DECISION_POINT); return false; }
            }

            // Check if User Create Logos folder is correct
            if (_settings.userLogoPath != null && !_settings.userLogoPath.Equals("") && !Directory.Exists(_settings.userLogoPath))
            {
                // A null or empty logo path is accepted; any other path must name an existing
                // directory.
                Language.Dialogue(Language.STRING_KEYS.INVALID_USER_LOGO_PATH);
                return false;
            }
            
            // Key names are copied as typed, without checks.
            _settings.fsPreviousKey   = FSPreviousKeyControl.Text;
            _settings.fsNextKey       = FSNextKeyControl.Text;
            _settings.fsArrivalsKey   = FSArrivalsKeyControl.Text;
            _settings.fsDeparturesKey = FSDeparturesKeyControl.Text;

            if (_ut2Updated)
            {
                // A failed deployment returns false and leaves _ut2Updated set, so the next
                // attempt deploys again.
                var ut2Status = DeployUt2StbChanges();
                if (!ut2Status)
                {
                    return false;
                }
                _ut2Updated = false;
                _restartStb = true;
            }

            return true;
        }

        /// <summary>
        /// Keeps the current font when the dialog is cancelled, because FontButton_Click returns
        /// null then.
        /// </summary>
        private void RowTextFontButton_Click(System.Object sender, System.EventArgs e)
        {
            Font current_font = FontButton_Click(RowTextFontControl, _settings.rowTextFont);
            if (current_font != null)
            {
                _settings.rowTextFont = current_font;
            }
        }

        /// <summary>
        /// Opens the font dialog seeded with currentFont. On OK it writes a readable description
        /// into fontControl, marks settings unsaved and returns the chosen font.
        /// </summary>
        private Font FontButton_Click(RichTextBox fontControl, Font currentFont)
        {
            aFontDialogue.Font = currentFont;
            DialogResult result = aFontDialogue.ShowDialog(this);
            if (result.Equals(DialogResult.OK))
            {
                fontControl.Text = FontToString(aFontDialogue.Font);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                return aFontDialogue.Font;
            }
            return null;
        }

        /// <summary>
        /// Builds "family size" with optional " Bold" and " Italic"; e.g. a 10-point bold italic
        /// Arial gives "Arial 10 Bold Italic". Parts left null format as empty text.
        /// </summary>
        private string FontToString(Font aFont)
        {
            string bold = null, italic = null;
            if (aFont.Bold) bold = " Bold";
            if (aFont.Italic) italic = " Italic";
            return (string.Format("{0} {1}{2}{3}", aFont.FontFamily.GetName(0), aFont.Size, bold, italic));
        }

        
        /// <summary>
        /// Stores the new scroll-bar choice and shows the unsaved markers, unless _supressEvents is
        /// set.
        /// </summary>
        private void ScrollBarsControl_CheckedChanged(Object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.areScrollBarsEnabled = ScrollBarsControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Clears the unsaved flag only when this session raised it; a flag already set on entry is
        /// kept, so earlier unsaved work is still reported.
        /// </summary>
        private void CancelButton_Click(System.Object sender, System.EventArgs e)
        {
            if (!_unsavedValuesOnEntry && _settings.unSavedValues)  // if view has unsaved changes clear the flag
            {
                _settings.unSavedValues = false;
            }
            Close();
        }

        /// <summary>
        /// Writes dt to the named file in the app data folder as UTF-8 text, replacing any earlier
        /// contents. Each row becomes one line, with its columns in table order joined by commas;
        /// enum columns appear by member name.
        /// </summary>
        private void SaveTextData(string file, DataTable dt)
        {
            var fileHelper = FileHelper.Instance;
            var stbFile    = fileHelper.GetStbAppDataFile(file);
            var st = new StreamWriter(stbFile, false, Encoding.UTF8);

            DataRow[] rows = dt.Select();

            foreach (DataRow r in rows)
            {        
                var thisline = new StringBuilder();
                foreach (DataColumn c in dt.Columns)
                {
                    // A DBNull value appends as empty text, which leaves two adjacent commas in
                    // the line.
                    var value = r[c];
                    if (c.DataType.Equals(typeof(FLIGHT_TYPE)))
                        thisline.Append((FLIGHT_TYPE)value);
                    else if (c.DataType.Equals(typeof(NORMALISED_ARRIVAL_STATE)))
                        thisline.Append((NORMALISED_ARRIVAL_STATE)value);
                    else if (c.DataType.Equals(typeof(NORMALISED_DEPARTURE_STATE)))
                        thisline.Append((NORMALISED_DEPARTURE_STATE)value);
                    else
                        thisline.Append(value);
                    thisline.Append(',');
                }

                // E.g. values A, B, C build "A,B,C," and are written as "A,B,C".
                st.WriteLine(thisline.ToString(0,thisline.Length - 1));    // drop trailing ','
            }
            st.Close();
        }

        /// <summary>
        /// Save writes to disk but doesn't push tables to the live databases; only OK does that.
        /// </summary>
        private void SaveButton_Click(System.Object sender, System.EventArgs e)
        {
            if (TraceLog.isActive) TraceLog.Write("> SaveButton_Click");

            if (ValidateAndStoreValues())
            {
                SaveSettings();
                SetUnSavedValuesVisibility(false);
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_SAVED);
            }
            if (TraceLog.isActive) TraceLog.Write("< SaveButton_Click");
        }

        /// <summary>
        /// Writes each loaded table to its file, then the settings. The headings and state files
        /// get language-specific names from the settings' language code, and the callsign file is
        /// written only when its change flag is set.
        /// </summary>
        public void SaveSettings()
        {
            if (TraceLog.isActive) TraceLog.Write("> SaveSettings");

            if (_aircraftDataTable != null)            SaveTextData("Aircraft.txt", _aircraftDataTable);
            if (_airlinesDataTable != null)            SaveTextData("Airlines.txt", _airlinesDataTable);
            if (_callsignOverridesHasChanged)          SaveTextData("CallsignOverrides.txt", _callsignOverridesTable);
            if (_headingsDataTable != null)            SaveTextData(Language.getNLSFileName("ColumnHeadings.txt", _settings.languageCode), _headingsDataTable);
            if (_arrivalStatesDataTable != null)       SaveTextData(Language.getNLSFileName("ArrivalStates.txt", _settings.languageCode), _arrivalStatesDataTable);
            if (_departureStatesDataTable != null)     SaveTextData(Language.getNLSFileName("DepartureStates.txt", _settings.languageCode), _departureStatesDataTable);
            _settings.WriteToTextFile();
            
            if (TraceLog.isActive) TraceLog.Write("< SaveSettings");
        }
    }
}
