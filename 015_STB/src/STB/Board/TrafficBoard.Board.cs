using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FSObjects;
using STB.Messages;
using STB.Simulator;
using STB.Utilities;

namespace STB.Board
{
    /// <summary>
    /// The board's start (constructor, first show, close) and the board methods that its pieces
    /// call and that no copy declared: messages, connection states, state texts, flight codes,
    /// boarding and delay rules, schedule associations, views, sort orders and layout.
    /// </summary>
    public abstract partial class TrafficBoard
    {
        /// <summary>
        /// Raised with a line for the trace panel (UT2 broker messages, ReportTraceMsg).
        /// </summary>
        protected event StringEventHandler ReportTraceMsgEvent;

        #region start and close

        protected TrafficBoard()
        {
            InitializeComponent();

            _config = ClientConfigFile.Instance;
            _cacheManager = CacheManager.Instance;
            // The settings file is written by the settings notebook; until then the defaults apply.
            if (_liveSettings.SettingsPathExists)
            {
                _liveSettings.ReadFromTextFile();
            }
            else
            {
                _liveSettings.SetDefaults();
            }
            _userAircraft = new UserAircraft();
            _aircraftDB = new Aircraft.ConfigurationDatabase();

            // The text tables: airlines, callsign overrides, column headings and the state texts.
            StbFileHelper.LoadAirlineData(_airlineDatabase);
            StbFileHelper.LoadCallsignOverridesData(_callSignOverridesDatabase);
            StbFileHelper.LoadColumnHeadings(_columnHeadingText, _liveSettings.languageCode);
            InitialiseStates();
            StbFileHelper.LoadStateTranslations(_stateTranslations, _liveSettings.languageCode, Aircraft.FLIGHT_CONTEXT.ARRIVALS);
            StbFileHelper.LoadStateTranslations(_stateTranslations, _liveSettings.languageCode, Aircraft.FLIGHT_CONTEXT.DEPARTURES);

            // The flight table and the two views of it that the grids show.
            CreateDataTables();
            _upperView = new FlightView("Upper view", upperGrid, AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME);
            _lowerView = new FlightView("Lower view", lowerGrid, AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME);
            _upperView.list.Table = _aiDataTable;
            _lowerView.list.Table = _aiDataTable;
            _upperView.list.RowFilter = FilterBuilder.NoRows();
            _lowerView.list.RowFilter = FilterBuilder.NoRows();
            upperGrid.DataSource = _upperView.list;
            lowerGrid.DataSource = _lowerView.list;
            AddTableColumnsMissingFromGrid(upperGrid);
            AddTableColumnsMissingFromGrid(lowerGrid);
            upperGrid.DataBindingComplete += (o, e) => AddTableColumnsMissingFromGrid(upperGrid);
            lowerGrid.DataBindingComplete += (o, e) => AddTableColumnsMissingFromGrid(lowerGrid);

            CreateToolTips();
            CreateContextMenus();
            CreateHeaderContextMenu();
            ApplyCulture();
            ApplyGUISettings();
            SetDefaultIndicatorState();
            SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
        }

        /// <summary>
        /// Once the board is on screen the UT2 link starts (its service thread and watchdog). The
        /// first time after installation (registry ConfigWizardHasRun unset, RearmConfigWizard clears
        /// it) the configuration wizard runs; then the board connects by itself when the settings
        /// ask for it.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ConfigureUt2Server();
            _reg = RegistryFactory.Vend(null);
            if (!_reg.IsSet(stbRegistry.SubKeyItemType.ConfigWizardHasRun))
            {
                WizardManager wizard = new WizardManager(this);
                wizard.Show();
                if (wizard.GetOutcome() == WizardManager.Outcome.Deployed)
                {
                    _reg.Set(stbRegistry.SubKeyItemType.ConfigWizardHasRun);
                    wizard.CopyAiToStbSettings(_liveSettings);
                    _liveSettings.WriteToTextFile();
                }
                if (wizard.IsStbRestartRequired())
                {
                    SetStbRestartRequired();
                }
            }
            if (_liveSettings.autoConnect && _fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED)
            {
                ConnectButton_Click(this, EventArgs.Empty);
            }
        }

        private static void SaveSortOrder(FlightView view)
        {
            DataGridViewColumn column = view.grid.SortedColumn;
            if (column == null) return;
            int order = (int)view.grid.SortOrder;
            switch (view.listType)
            {
                case VIEW_CONTEXT.ARRIVALS:
                    Properties.Settings.Default.ArrivalsSortColumn = column.Index;
                    Properties.Settings.Default.ArrivalsSortOrder = order;
                    break;
                case VIEW_CONTEXT.DEPARTURES:
                    Properties.Settings.Default.DeparturesSortColumn = column.Index;
                    Properties.Settings.Default.DeparturesSortOrder = order;
                    break;
                case VIEW_CONTEXT.ALL:
                    Properties.Settings.Default.AllFlightsSortColumn = column.Index;
                    Properties.Settings.Default.AllFlightsSortOrder = order;
                    break;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Properties.Settings.Default.GridConfig = CurrentGridContext();
            // The views' sorts as the user left them (a click on a column heading), which
            // HandleFormLoading restores.
            SaveSortOrder(_upperView);
            SaveSortOrder(_lowerView);
            // The window as the user left it, which HandleFormLoading restores.
            Properties.Settings.Default.MyState = WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState;
            if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.MySize = Size;
                Properties.Settings.Default.MyLoc = Location;
            }
            Properties.Settings.Default.Save();
            _cacheManager.CloseCaches();
            // The UT2 link's service closes with the board, as the data server's closes with its form.
            if (_ut2ServiceManager != null && _ut2ServiceManager.ReportState() == System.ServiceModel.CommunicationState.Opened)
                _ut2ServiceManager.Stop();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Set by the settings or the wizard when a change needs the board restarted.
        /// </summary>
        private void SetStbRestartRequired()
        {
            _restartStb = true;
            DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.RESTART_TB));
        }

        #endregion

        #region messages and connection state

        /// <summary>
        /// Shows a line in the message box under the board (from any thread).
        /// </summary>
        private void DisplayBoxMessage(string message)
        {
            if (MessageControl.InvokeRequired)
            {
                MessageControl.BeginInvoke(new Action<string>(DisplayBoxMessage), message);
                return;
            }
            MessageControl.Text = message;
            if (TraceLog.isActive) TraceLog.Write("DisplayBoxMessage: " + message);
        }

        private void ClearMessageBox()
        {
            MessageControl.Text = string.Empty;
        }

        /// <summary>
        /// Records the connection state and gives the board the look of that state: disconnected,
        /// busy (connecting or loading) or connected.
        /// </summary>
        private void SetConnectionState(StbSimConnect.FS_CONNECTION_STATE state)
        {
            if (TraceLog.isActive) TraceLog.Write(string.Format("SetConnectionState: {0} -> {1}", _fsConnectionState, state));
            _fsConnectionState = state;
            switch (state)
            {
                case StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED:
                case StbSimConnect.FS_CONNECTION_STATE.APPLICATION_CLOSING:
                    UpdateBoardForDisconState();
                    break;
                case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_STOPPED:
                case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING:
                case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING_FIRST_TIME:
                    ConnectButton.Text = Language.GetNLSText(Language.STRING_KEYS.CONNECT_BUTTON_DISCONNECT);
                    ConnectButton.ForeColor = Color.White;
                    ConnectButton.BackColor = Color.DarkGreen;
                    ConnectButton.Enabled = true;
                    SetControlsStatus(true);
                    AirportSelectionControl.Enabled = true;
                    SetUserAirportMenus(true);
                    dumpDatabaseToolStripMenuItem.Enabled = true;
                    optimiseTrafficVolumesToolStripMenuItem.Enabled = true;
                    // The loading header gives way to the board's or the chosen airport's name.
                    ShowAirportDetails();
                    // Connected: the page counter shows when scroll bars are off (Disconnect hides it).
                    SetPageCounterVisibility();
                    break;
                default:
                    UpdateBoardForConnState();
                    break;
            }
        }

        /// <summary>
        /// Enables or disables the controls that work on a loaded board.
        /// </summary>
        private void SetControlsStatus(bool enabled)
        {
            PreviousButton.Enabled = enabled;
            NextButton.Enabled = enabled;
            ArrivalsControl.Enabled = enabled;
            DeparturesControl.Enabled = enabled;
            SplitAD.Enabled = enabled;
            SplitDA.Enabled = enabled;
            ActivateCustomFilterControl.Enabled = enabled;
        }

        /// <summary>
        /// Board text in upper case when the settings fold to upper case.
        /// </summary>
        private string ChangeCase(string text)
        {
            if (text == null) return null;
            return _liveSettings.foldToUpperCase ? text.ToUpper() : text;
        }

        #endregion

        #region state texts, flight codes and descriptions

        /// <summary>
        /// The arrival state text for a flight type, from the state translations table.
        /// </summary>
        protected internal string TranslateArrivalState(Flights.NORMALISED_ARRIVAL_STATE state, Aircraft.FLIGHT_TYPE flightType)
        {
            return TranslateState(Aircraft.FLIGHT_CONTEXT.ARRIVALS, flightType, (int)state, state.ToString());
        }

        /// <summary>
        /// The departure state text for a flight type, from the state translations table.
        /// </summary>
        protected internal string TranslateDepartureState(Flights.NORMALISED_DEPARTURE_STATE state, Aircraft.FLIGHT_TYPE flightType)
        {
            return TranslateState(Aircraft.FLIGHT_CONTEXT.DEPARTURES, flightType, (int)state, state.ToString());
        }

        private string TranslateState(Aircraft.FLIGHT_CONTEXT context, Aircraft.FLIGHT_TYPE flightType, int state, string untranslated)
        {
            string text = null;
            if (_stateTranslations != null
                && (int)flightType < _stateTranslations.GetLength(1)
                && state < _stateTranslations.GetLength(2))
            {
                text = _stateTranslations[(int)context, (int)flightType, state];
            }
            // A state with no text in the table is shown by its name.
            if (string.IsNullOrEmpty(text)) text = untranslated;
            return ChangeCase(text);
        }

        /// <summary>
        /// The flight code shown on the board: the airline's code and the flight number; cargo and
        /// military flights take the prefix of their flight type when the airline gives no code.
        /// </summary>
        private string FormatFlightCode(Aircraft.FLIGHT_TYPE flightType, string airlineCode, string flightNumber)
        {
            string code = (airlineCode ?? string.Empty).Trim();
            string number = (flightNumber ?? string.Empty).Trim();
            if (code.Length == 0)
            {
                switch (flightType)
                {
                    case Aircraft.FLIGHT_TYPE.CARGO:
                        code = Language.GetNLSText(Language.STRING_KEYS.CARGO_FLIGHT_NUMBER);
                        break;
                    case Aircraft.FLIGHT_TYPE.MILITARY:
                        code = Language.GetNLSText(Language.STRING_KEYS.MILITARY_FLIGHT_NUMBER);
                        break;
                    default:
                        code = _config.defaultFlightPrefix ?? string.Empty;
                        break;
                }
            }
            return ChangeCase(code + number);
        }

        /// <summary>
        /// A flight in one line for messages and the trace: "#id# code from - to".
        /// </summary>
        private string FormatFlightDescription(DataRow flight)
        {
            if (flight == null) return "(no flight)";
            return string.Format("#{0}# {1} {2} - {3}",
                flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID],
                flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER],
                flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO],
                flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]);
        }

        /// <summary>
        /// The state of an aircraft as the simulator first reports it: a parked aircraft waits to
        /// depart, a moving one on the ground taxis, an airborne one is on its way. Only the row's
        /// texts: the flight keeps its recorded states, so the simulator's first update of the
        /// aircraft (FSAIObjectUpdated) is a state change and InterpretChangedAircraftState sets
        /// its remarks.
        /// </summary>
        private void InterpretIntitialAircraftState(DataRow flight, ref Aircraft.AI_FIXED_DATA_GROUP aiData, Flights.InternalData internalData)
        {
            Flights.NORMALISED_DEPARTURE_STATE depState;
            Flights.NORMALISED_ARRIVAL_STATE arrState;
            if (aiData.fsState == Aircraft.SLEEP_STATE || aiData.fsState == Aircraft.DEPARTURE_SLEEP
                || aiData.fsState == Aircraft.PREFLIGHT_STATE || aiData.fsState == Aircraft.FLIGHT_PLAN_STATE)
            {
                depState = Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED;
                arrState = Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED;
            }
            else if (aiData.onGround != 0 && aiData.fsState != Aircraft.TAXI_IN_STATE && aiData.fsState != Aircraft.ROLL_OUT_STATE
                     && aiData.fsState != Aircraft.SHUTDOWN_STATE && aiData.fsState != Aircraft.POSTFLIGHT_STATE && aiData.fsState != Aircraft.ARRIVAL_SLEEP)
            {
                depState = Flights.NORMALISED_DEPARTURE_STATE.TAXI;
                arrState = Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED;
            }
            else if (aiData.onGround != 0)
            {
                depState = Flights.NORMALISED_DEPARTURE_STATE.DEPARTED;
                arrState = Flights.NORMALISED_ARRIVAL_STATE.LANDED;
            }
            else
            {
                depState = Flights.NORMALISED_DEPARTURE_STATE.DEPARTED;
                arrState = Flights.NORMALISED_ARRIVAL_STATE.ON_TIME;
            }
            flight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState(aiData.fsState);
            flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(depState, internalData.flightType);
            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(arrState, internalData.flightType);
        }

        #endregion

        #region boarding and delay rules

        /// <summary>
        /// Pre-boarding runs from the pre-board start until boarding starts preboardPeriod later.
        /// </summary>
        private bool IsPreboarding(uint preBoardStartAbsTime)
        {
            return _simTime.absoluteTime >= preBoardStartAbsTime
                && _simTime.absoluteTime < preBoardStartAbsTime + _config.preboardPeriod;
        }

        /// <summary>
        /// Boarding starts preboardPeriod after the pre-board start.
        /// </summary>
        private bool IsBoarding(uint preBoardStartAbsTime)
        {
            return _simTime.absoluteTime >= preBoardStartAbsTime + _config.preboardPeriod;
        }

        /// <summary>
        /// Final call: the last ten minutes before the departure time of a flight still at its stand.
        /// </summary>
        private bool isFinalCall(uint departureAbsTime, Flights.InternalData internalData)
        {
            return IsAtStand(internalData.fsState)
                && _simTime.absoluteTime + SIXTY_TIMES_10 >= departureAbsTime
                && _simTime.absoluteTime < departureAbsTime;
        }

        /// <summary>
        /// An AI flight is delayed when it is still at its stand delayedFlightPeriod after its
        /// departure time.
        /// </summary>
        private bool IsDelayed(uint fsObjectId, uint departureAbsTime, string fsState)
        {
            return fsObjectId != FS_USER_ID
                && IsAtStand(fsState)
                && _simTime.absoluteTime > departureAbsTime + _config.delayedFlightPeriod;
        }

        /// <summary>
        /// The user's flight is delayed as soon as its departure time has passed at the stand.
        /// </summary>
        private bool IsUserDelayed(uint departureAbsTime, string fsState)
        {
            return IsAtStand(fsState) && _simTime.absoluteTime > departureAbsTime;
        }

        private static bool IsAtStand(string fsState)
        {
            return fsState == Aircraft.SLEEP_STATE || fsState == Aircraft.DEPARTURE_SLEEP
                || fsState == Aircraft.PREFLIGHT_STATE || fsState == Aircraft.FLIGHT_PLAN_STATE
                || fsState == Aircraft.START_UP_STATE || fsState == Aircraft.CLEARANCE_STATE;
        }

        #endregion

        #region flight rows and schedule associations

        /// <summary>
        /// Gives a row a new simulator object id (a prediction that materialises, a replacement),
        /// keeping the schedule association on the new id.
        /// </summary>
        private void ChangeObjectId(DataRow flight, uint oldObjectId, uint newObjectId, bool keepAssociation)
        {
            flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = newObjectId;
            Flights.InternalData internalData = (Flights.InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            uint owner;
            if (!keepAssociation && internalData != null && _scheduleAssociations.TryGetValue(internalData.scheduleId, out owner) && owner == oldObjectId)
            {
                _scheduleAssociations[internalData.scheduleId] = newObjectId;
            }
            if (_selectedObjectID == oldObjectId && oldObjectId != 0) _selectedObjectID = newObjectId;
        }

        /// <summary>
        /// Takes a flight off the board and out of the board's lists.
        /// </summary>
        private void RemoveFlight(uint fsObjectId, DataRow flight, Flights.InternalData internalData)
        {
            if (TraceLog.isActive) TraceLog.Write("RemoveFlight: " + FormatFlightDescription(flight));
            if (internalData != null) DeleteScheduleAssociation(internalData.scheduleId, fsObjectId);
            // Not _incompleteAI: its callers take a flight off that list themselves, some while
            // they walk it (Ut2CacheAgent_WorkComplete).
            _stbOperatedFlightIDs.Remove(fsObjectId);
            if (flight.RowState != DataRowState.Detached) _aiDataTable.Rows.Remove(flight);
            if (_selectedObjectID == fsObjectId) _selectedObjectID = 0;
        }

        /// <summary>
        /// Records that a schedule is flown by an object; the first owner keeps it.
        /// </summary>
        private void CreateScheduleAssociation(uint scheduleId, uint fsObjectId)
        {
            if (scheduleId == 0) return;
            if (!_scheduleAssociations.ContainsKey(scheduleId)) _scheduleAssociations.Add(scheduleId, fsObjectId);
        }

        /// <summary>
        /// Drops a schedule association, only when this object owns it.
        /// </summary>
        private void DeleteScheduleAssociation(uint scheduleId, uint fsObjectId)
        {
            uint owner;
            if (_scheduleAssociations.TryGetValue(scheduleId, out owner) && owner == fsObjectId)
            {
                _scheduleAssociations.Remove(scheduleId);
            }
        }

        /// <summary>
        /// Clears what a connection left: flights, associations, caches of AI data. With
        /// includeUser false the user's own flight stays.
        /// </summary>
        private void ClearRunTimeData(bool includeUser)
        {
            if (includeUser)
            {
                _aiDataTable.Clear();
            }
            else
            {
                ClearNonUserFlights();
            }
            _scheduleAssociations.Clear();
            _terminatedArrivals.Clear();
            _arrivalsParking.Clear();
            _incompleteAI.Clear();
            _stbOperatedFlightIDs.Clear();
            _ut2Cache.Clear();
            _ut2TurnArounds.Clear();
            _predictedFlightCount = 0;
        }

        /// <summary>
        /// Deletes the AI flight plan files that STB-created flights left (FlightPlanner.FormatFlightPlanPath).
        /// </summary>
        private void CleanUpFlightPlans()
        {
            string folder = Path.GetDirectoryName(FlightPlanner.FormatFlightPlanPath(0));
            if (folder == null || !Directory.Exists(folder)) return;
            string pattern = Path.GetFileName(FlightPlanner.FormatFlightPlanPath(0)).Replace("0", "*");
            foreach (string file in Directory.GetFiles(folder, pattern))
            {
                try { File.Delete(file); }
                catch (IOException ex) { if (TraceLog.isActive) TraceLog.Write("CleanUpFlightPlans: " + ex.Message); }
            }
        }

        /// <summary>
        /// The flights of the board that arrive at an airport.
        /// </summary>
        private int CalculateArrivalCount(string icaoCode)
        {
            return _aiDataTable.Select(string.Format("{0} = '{1}'", AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO, (icaoCode ?? string.Empty).Replace("'", "''"))).Length;
        }

        /// <summary>
        /// The flights of the board that depart from an airport.
        /// </summary>
        private int CalculateDepartureCount(string icaoCode)
        {
            return _aiDataTable.Select(string.Format("{0} = '{1}'", AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO, (icaoCode ?? string.Empty).Replace("'", "''"))).Length;
        }

        /// <summary>
        /// At local midnight the day's flights change: the predictions are refreshed.
        /// </summary>
        private void MidnightCrossed()
        {
            if (TraceLog.isActive) TraceLog.Write("MidnightCrossed: day " + _fsLocalWeekDay);
            _predictionTimers.refresh = 0;
        }

        #endregion

        #region views, sorting, columns

        private void ReapplyFilter()
        {
            if (_upperView.listType != VIEW_CONTEXT.NO_VALUE) ApplyDataFilter(_upperView, _upperView.listType);
            if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE) ApplyDataFilter(_lowerView, _lowerView.listType);
        }

        private void SetArrivalsSortOrder(FlightView view)
        {
            SetSortOrder(view, _arrivalsSort);
        }

        private void SetDeparturesSortOrder(FlightView view)
        {
            SetSortOrder(view, _departuresSort);
        }

        private void SetAllFlightsSortOrder(FlightView view)
        {
            SetSortOrder(view, _allSort);
        }

        private static void SetSortOrder(FlightView view, SORT sort)
        {
            view.hiddenSortColumn = sort.column;
            view.hiddenSortOrder = sort.order;
            view.list.Sort = string.Format("{0} {1}", sort.column, sort.order == SortOrder.Descending ? "DESC" : "ASC");
        }

        /// <summary>
        /// Column headings in the chosen language (column heading table, keyed by column name).
        /// </summary>
        private void ApplyColumnHeadingTranslations()
        {
            foreach (DataGridView grid in new[] { upperGrid, lowerGrid })
            {
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    string heading = _columnHeadingText[column.DataPropertyName] as string;
                    if (heading != null) column.HeaderText = ChangeCase(heading);
                }
            }
        }

        /// <summary>
        /// Shows the columns of a view for its list type.
        /// </summary>
        private void ConfigureColumns(FlightView view)
        {
            switch (view.listType)
            {
                case VIEW_CONTEXT.ARRIVALS: ShowArrivalsColumns(view.grid); break;
                case VIEW_CONTEXT.DEPARTURES: ShowDeparturesColumns(view.grid); break;
                case VIEW_CONTEXT.ALL: ShowAllFlightsColumns(); break;
            }
        }

        /// <summary>
        /// Shows the arrivals/departures view controls of the display mode.
        /// </summary>
        private void ConfigureDataContextCtrls()
        {
            bool split = _liveSettings.areScrollBarsEnabled;
            SplitAD.Visible = split;
            SplitDA.Visible = split;
        }

        /// <summary>
        /// Restores the grid arrangement saved on close: 0 arrivals, 1 departures, 2 arrivals over
        /// departures, 3 departures over arrivals.
        /// </summary>
        private void ApplyGridContext(int gridContext)
        {
            switch (gridContext)
            {
                case 0: ArrivalsControl.Checked = true; break;
                case 1: DeparturesControl.Checked = true; break;
                case 3: SplitDA.Checked = true; break;
                default: SplitAD.Checked = true; break;
            }
        }

        private int CurrentGridContext()
        {
            if (ArrivalsControl.Checked) return 0;
            if (DeparturesControl.Checked) return 1;
            if (SplitDA.Checked) return 3;
            return 2;
        }

        /// <summary>
        /// Arrivals in the upper grid, departures in the lower.
        /// </summary>
        private void SplitAD_CheckedChanged(object sender, EventArgs e)
        {
            if (sender != null && !SplitAD.Checked) return;
            ShowSplit(VIEW_CONTEXT.ARRIVALS, VIEW_CONTEXT.DEPARTURES);
        }

        /// <summary>
        /// Departures in the upper grid, arrivals in the lower.
        /// </summary>
        private void SplitDA_CheckedChanged(object sender, EventArgs e)
        {
            if (sender != null && !SplitDA.Checked) return;
            ShowSplit(VIEW_CONTEXT.DEPARTURES, VIEW_CONTEXT.ARRIVALS);
        }

        private void ShowSplit(VIEW_CONTEXT upper, VIEW_CONTEXT lower)
        {
            splitContainer1.Panel2Collapsed = false;
            ShowAirportDetails();
            ShowViewOf(_upperView, upper);
            ShowViewOf(_lowerView, lower);
            ApplyColumnHeadingTranslations();
        }

        private void ShowViewOf(FlightView view, VIEW_CONTEXT listType)
        {
            if (view.listType != VIEW_CONTEXT.NO_VALUE && view.listType != listType) _liveSettings.CopyViewToSettings(view);
            ApplyDataFilter(view, listType);
            if (listType == VIEW_CONTEXT.ARRIVALS)
            {
                SetArrivalsSortOrder(view);
                _liveSettings.CopySettingsToView(view);
                ShowArrivalsColumns(view.grid);
            }
            else
            {
                SetDeparturesSortOrder(view);
                _liveSettings.CopySettingsToView(view);
                ShowDeparturesColumns(view.grid);
            }
        }

        private void ActivateCustomFilterControl_CheckedChanged(object sender, EventArgs e)
        {
            ReapplyFilter();
        }

        #endregion

        #region airports

        /// <summary>
        /// The selected airport's name and logo in the board header.
        /// </summary>
        private void ShowAirportDetails()
        {
            AirportSummary airport = AirportSelectionControl.SelectedItem as AirportSummary;
            if (airport == null || airport.IsSpecial())
            {
                ShowDefaultAirportLogo();
                BoardHeaderText.Text = ChangeCase(Language.GetNLSText(Language.STRING_KEYS.BOARD_HEADER, new[] { FlightSimulator.GetSimulatorName() }));
                return;
            }
            BoardHeaderText.Text = ChangeCase(airport.AirportDescription);
        }

        /// <summary>
        /// Fills the airport list: all airports, then the airports of the cache.
        /// </summary>
        private void PopulateAirportSelectionList()
        {
            _ignoreUserAirportChange = true;
            AirportSelectionControl.Items.Clear();
            AirportSelectionControl.Items.Add(new AirportSummary("_ALL", Language.GetNLSText(Language.STRING_KEYS.ALL_AIRPORTS_DESCRIPTION)));
            if (_cacheManager.airports != null)
            {
                List<string> codes = new List<string>(_cacheManager.airports.GetAirports().Keys);
                codes.Sort(StringComparer.Ordinal);
                foreach (string code in codes)
                {
                    Airport airport = _cacheManager.airports.GetAirports()[code];
                    AirportSelectionControl.Items.Add(new AirportSummary(code, airport.description));
                }
            }
            _ignoreUserAirportChange = false;
        }

        private void ClearSelectedAirport()
        {
            _selectedAirportCode = null;
            _ignoreUserAirportChange = true;
            AirportSelectionControl.SelectedItem = null;
            AirportSelectionControl.Text = string.Empty;
            _ignoreUserAirportChange = false;
        }

        /// <summary>
        /// Selects an airport in the list (adding it when missing) and shows its flights. With
        /// refresh false an airport that is already selected is left as it is.
        /// </summary>
        private void UpdateUserSelectedAirport(string icaoCode, bool refresh, bool fromTimer)
        {
            if (string.IsNullOrEmpty(icaoCode)) return;
            if (!refresh && icaoCode == _selectedAirportCode && AirportSelectionControl.SelectedItem != null) return;
            if (fromTimer && AirportSelectionControl.DroppedDown) return;

            AirportSummary found = null;
            foreach (object item in AirportSelectionControl.Items)
            {
                AirportSummary summary = item as AirportSummary;
                if (summary != null && summary.Code == icaoCode) { found = summary; break; }
            }
            if (found == null)
            {
                Airport airport = icaoCode == "_ALL" ? null : _cacheManager.airports.Get(icaoCode, true);
                found = new AirportSummary(icaoCode, airport == null ? icaoCode : airport.description);
                AirportSelectionControl.Items.Add(found);
            }
            if (refresh && icaoCode == _selectedAirportCode) _selectedAirportCode = null;
            AirportSelectionControl.SelectedItem = found;
            AirportSelectionControl_SelectionChangeCommitted(null, null);
        }

        /// <summary>
        /// Auto-follow: selects the airport closest to the user's aircraft.
        /// </summary>
        private void SetUserSelectionToClosestAirport()
        {
            string closest = null;
            double best = double.MaxValue;
            if (_cacheManager.airports == null) return;
            foreach (KeyValuePair<string, Airport> entry in _cacheManager.airports.GetAirports())
            {
                // An airport with no location (one the simulator lacks) gives distance 0.
                if (entry.Value.latitude == 0 && entry.Value.longitude == 0) continue;
                double distance = entry.Value.GetDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude);
                if (distance < best) { best = distance; closest = entry.Key; }
            }
            if (closest != null) UpdateUserSelectedAirport(closest, false, true);
        }

        #endregion

        #region simulator actions that the pieces name

        /// <summary>
        /// Moves an arriving AI straight to its stand (taxi-in deadlock, separation, go-arounds):
        /// the simulator deletes it and the board keeps the arrival at its stand.
        /// </summary>
        private void WarpToParking(DataRow flight, uint fsObjectId, WARP_TO_PARKING_REASON reason)
        {
            string[] messageVariables = FormatFlightMsgVars(flight);
            Language.STRING_KEYS key;
            switch (reason)
            {
                case WARP_TO_PARKING_REASON.TAXI_IN_DEADLOCK: key = Language.STRING_KEYS.WARPED_TAXI_IN_DEADLOCK; break;
                case WARP_TO_PARKING_REASON.AIRSPACE_VIOLATION_USER: key = Language.STRING_KEYS.WARPED_APPROACH_SEPARATION_USER_AIRCRAFT; break;
                case WARP_TO_PARKING_REASON.TOO_MANY_GO_AROUNDS: key = Language.STRING_KEYS.WARPED_GO_AROUND; break;
                case WARP_TO_PARKING_REASON.USER_REQUESTED: key = Language.STRING_KEYS.WARPED_USER_REQUESTED; break;
                default: key = Language.STRING_KEYS.WARPED_APPROACH_SEPARATION; break;
            }
            DisplayBoxMessage(Language.GetNLSText(key, messageVariables));
            _stbWarpAircraft++;
            DeleteAI(fsObjectId);
        }

        /// <summary>
        /// Keeps arrivals apart on the approach: an arrival closer than the minimum separation
        /// behind another arrival to the same airport goes to its stand.
        /// </summary>
        private void EnforceAiApproachSeparation(uint fsObjectId, Aircraft.AI_EVENT_DATA_GROUP data)
        {
            DataRow flight = _aiDataTable.Rows.Find(fsObjectId);
            if (flight == null) return;
            string arrival = flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] as string;
            double myDistance = Convert.ToDouble(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE]);
            foreach (DataRow other in _aiDataTable.Rows)
            {
                uint otherId = (uint)other[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                if (otherId == fsObjectId || (other[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] as string) != arrival) continue;
                Flights.InternalData otherData = (Flights.InternalData)other[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                if (otherData.normalisedArrivalState != Flights.NORMALISED_ARRIVAL_STATE.LANDING) continue;
                double otherDistance = Convert.ToDouble(other[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE]);
                if (otherDistance < myDistance && myDistance - otherDistance < _liveSettings.minimumSeparation)
                {
                    WarpToParking(flight, fsObjectId, WARP_TO_PARKING_REASON.AIRSPACE_VIOLATION);
                    return;
                }
            }
        }

        /// <summary>
        /// Connects or disconnects the jetway at the user's stand (the simulator's own key event).
        /// </summary>
        private void ToggleJetway()
        {
            TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.TOGGLE_JETWAY, 0);
        }

        #endregion

        #region flight context menu and menu handlers that only the designer wired

        /// <summary>
        /// Views the selected AI through the simulator's camera (View AI).
        /// </summary>
        private void ViewAI(object sender, EventArgs e)
        {
            if (!IsSuitableForViewing(_selectedObjectID)) return;
            _viewObjectID = _selectedObjectID;
            TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.ACTIVATE_AI_CAMERA, _viewObjectID);
        }

        /// <summary>
        /// Shadows the selected AI with the user's aircraft (invisible, following it).
        /// </summary>
        private void ShadowAI(object sender, EventArgs e)
        {
            if (!_isShadowAiSupported) return;
            _trackedObjectID = _selectedObjectID;
            _rtbMode = RETURN_TO_BASE.FROM_SHADOW_AI;
            TransmitClientAIEvent(StbSimConnect.SYSTEM_EVENTS.SHADOW_AI_ON, _trackedObjectID, 0);
            SetIndicatorState(UserAircraftInUseLabel, true, Language.GetNLSText(Language.STRING_KEYS.INDICATOR_USER_AIRCRAFT_SHADOW_AI));
        }

        private void AIRound_Runway_Fixed(object sender, EventArgs e)
        {
            SetAiRoundPending(PENDING_AIROUND_VIEW_TYPE.FIXED_CAMERA);
        }

        private void AIRound_Runway_Mobile(object sender, EventArgs e)
        {
            SetAiRoundPending(PENDING_AIROUND_VIEW_TYPE.MOVING_CAMERA);
        }

        private void AIRound_TopDown(object sender, EventArgs e)
        {
            if (!IsSuitableForViewing(_selectedObjectID)) return;
            TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_TOP_DOWN, _selectedObjectID);
        }

        private void AIRound_ResetPending(object sender, EventArgs e)
        {
            ResetAIRoundPending();
        }

        /// <summary>
        /// An AI-Round view that starts when the selected flight takes off or lands.
        /// </summary>
        private void SetAiRoundPending(PENDING_AIROUND_VIEW_TYPE viewType)
        {
            if (!IsSuitableForViewing(_selectedObjectID)) return;
            _aiRoundViewPendingObjectID = _selectedObjectID;
            _pendingAiRoundViewType = viewType;
            SetIndicatorState(AIRoundPendingLabel, true, Language.GetNLSText(Language.STRING_KEYS.AIROUND_PENDING_RUNWAY));
        }

        private void ResetAIRoundPending()
        {
            _aiRoundViewPendingObjectID = 0;
            _pendingAiRoundViewType = PENDING_AIROUND_VIEW_TYPE.NO_VALUE;
            SetIndicatorState(AIRoundPendingLabel, false, Language.GetNLSText(Language.STRING_KEYS.INDICATOR_AIROUND_VIEW_OFF));
        }

        /// <summary>
        /// A click on the AI-Round indicator cancels the pending view.
        /// </summary>
        private void AIRoundPendingLabel_Click(object sender, EventArgs e)
        {
            if (_aiRoundViewPendingObjectID != 0)
            {
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.AIROUND_PENDING_RUNWAY_CANCEL));
            }
            ResetAIRoundPending();
        }

        /// <summary>
        /// Airports, Compile airports: the board disconnects, the airport database is compiled,
        /// then HandleAirportCompilationEnded reconnects. Compile tells the user itself why it
        /// does not start.
        /// </summary>
        private void compileAirportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserCompileWarning warning = new UserCompileWarning();
            if (!warning.IsSupressed() && warning.ShowDialog(this) != DialogResult.OK) return;
            CompilationManager compiler = new CompilationManager(true, false);
            compiler.CompilationEnded += new CompilationManager.StringEventHandler(HandleAirportCompilationEnded);
            compiler.Compile(this, delegate
            {
                if (_fsConnectionState != StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED)
                {
                    _autoReconnect = true;
                    Disconnect();
                }
                PrepareBoardForAirportCompile();
            });
        }

        /// <summary>
        /// Airports, Optimise traffic volumes: choose the categories of AI to delete at the
        /// selected airport.
        /// </summary>
        private void optimiseTrafficVolumesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (AirportSelectionControl.SelectedItem == null) return;
            List<AirportSummary> remote = new List<AirportSummary>();
            foreach (object item in AirportSelectionControl.Items)
            {
                AirportSummary summary = item as AirportSummary;
                if (summary != null && !summary.IsSpecial() && summary != AirportSelectionControl.SelectedItem) remote.Add(summary);
            }
            using (OptimiseAIByType dialogue = new OptimiseAIByType(remote))
            {
                if (dialogue.ShowDialog(this) == DialogResult.OK)
                {
                    OptimizeTraffic((ushort)dialogue.LocalDepartureLimit.Value, dialogue);
                }
            }
        }

        #endregion

        #region layout and pictures

        /// <summary>
        /// The grids' cells are read by the table's column indexes (AI_DATA_TABLE_COLUMNS). .NET makes
        /// a grid column for every table column; Mono makes none for a column of a list type (the
        /// airline logo's byte[]), so such a column is added, hidden, at its table index. Mono binds
        /// again when the grid's handle is made, keeping the added column but putting the columns it
        /// makes after it, so a column out of its table index is moved back (again when binding ends).
        /// </summary>
        private void AddTableColumnsMissingFromGrid(DataGridView grid)
        {
            foreach (DataColumn column in _aiDataTable.Columns)
            {
                DataGridViewColumn gridColumn = grid.Columns[column.ColumnName];
                if (gridColumn == null)
                    grid.Columns.Insert(column.Ordinal, new DataGridViewTextBoxColumn { Name = column.ColumnName, DataPropertyName = column.ColumnName, Visible = false });
                else if (gridColumn.Index != column.Ordinal)
                {
                    grid.Columns.Remove(gridColumn);
                    grid.Columns.Insert(column.Ordinal, gridColumn);
                }
            }
        }

        /// <summary>
        /// The top edge below which the grids start (under the board header; the view controls sit
        /// below the grids, so that hiding the menu moves only the header and the grids).
        /// </summary>
        private int LayoutTop()
        {
            return BoardHeaderText.Bottom + GROUP_MARGIN.Height;
        }

        /// <summary>
        /// The bottom edge above which the grids end (over the buttons and indicators).
        /// </summary>
        private int LayoutBottom()
        {
            int top = ConnectButton.Top;
            // Before the form is shown no child reports Visible, so only a button not yet placed
            // falls back to the client edge.
            if (ConnectButton.Top <= 0) top = ClientSize.Height - ConnectButton.Height - GROUP_MARGIN.Height;
            return top;
        }

        /// <summary>
        /// A colour written as "A,R,G,B" (or "R,G,B") as bytes.
        /// </summary>
        private static byte[] ConvertStringToBytes(string value)
        {
            string[] tokens = (value ?? string.Empty).Split(',');
            byte[] bytes = new byte[tokens.Length];
            for (int i = 0; i < tokens.Length; i++)
            {
                bytes[i] = byte.Parse(tokens[i].Trim());
            }
            return bytes;
        }

        /// <summary>
        /// An airline with no logo file: a picture of its name in the logo size.
        /// </summary>
        private Bitmap CreateBitMapFromString(string text)
        {
            int width = Math.Max(1, (int)_liveSettings.airlineLogoWidth);
            int height = Math.Max(1, (int)_liveSettings.airlineLogoHeight);
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, height / 2f), FontStyle.Bold, GraphicsUnit.Pixel))
            {
                graphics.Clear(Color.Transparent);
                StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                graphics.DrawString(text ?? string.Empty, font, Brushes.White, new RectangleF(0, 0, width, height), format);
            }
            return bitmap;
        }

        #endregion
    }
}
