using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using STB.Utilities;
using STB.Messages;
using STB.Simulator;
using FSObjects;
using STRING_KEYS = STB.Messages.Language.STRING_KEYS;
namespace STB.Board
{
    public abstract partial class TrafficBoard : Form
    {
        #region AI Flight Objects Data Access

        #region Complex Value Updates
        #region Parking Updates
        /// <summary>
        /// Resolves a parking name to the Parking object at the flight's destination airport.
        /// DESTINATION_CODE must hold a string, because DBNull fails the cast.
        /// </summary>
        private Parking GetArrivalParkingObject(DataRow theFlight, string parkingName)
        {
            // Get the relevant airport using the FS code for the departing arrival
            string fsCode = (string)theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];

            // find the Airport entry for this code. The airport must already exist because it can't be the home base of an AI aircraft.
            Airport arrivalAirport = _cacheManager.airports.Get(fsCode, false);

            // Returns whatever GetParking gives for this name; no check is made here.
            return arrivalAirport.GetParking(parkingName);
        }
        #endregion


        #region Runway Updates
        /// <summary>
        /// Records the arrival runway text in the row and refreshes the matching Runway object in
        /// the flight's internal data. Unlike the departure update, it writes even when the value
        /// is unchanged and shows no change message.
        /// </summary>
        protected void FSArrivalRunway(uint aiObjectID, string runway)
        {
            // Runway data for an object ID with no row is traced and dropped.
            DataRow theFlight = _aiDataTable.Rows.Find(aiObjectID);
            if (theFlight == null)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("FSArrivalRunway SPOT: Received runway data {0} for missing flight {1}", runway, aiObjectID));
                return;
            }
            if (TraceLog.isActive) TraceLog.Write(string.Format("FSArrivalRunway: Flight {0} has arrival runway value {1}", aiObjectID, runway));
            theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = runway;

            FSObjects.Flights.InternalData internalData = (FSObjects.Flights.InternalData)theFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // Both the display column and the internal Runway object are updated, so the board
            // text and the object lookup stay in step.
            internalData.arrivalRunway = GetArrivalRunwayObject(theFlight, runway);
        }

        /// <summary>
        /// Updates the departure runway only when the value differs from what the row holds. The
        /// first setting is silent; a change from a non-empty value is announced in the message
        /// box.
        /// </summary>
        protected void FSDepartureRunway(uint aiObjectID, string runway)
        {
            DataRow theFlight = _aiDataTable.Rows.Find(aiObjectID);
            if (theFlight == null)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("FSDepartureRunway SPOT: Received runway data {0} for missing flight #{1}#.", runway, aiObjectID));
                return;
            }

            // DBNull in the column is read as null, so a first setting compares unequal to any
            // non-null runway.
            string oldRunway = null;
            object thisFlightOldRunway = theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY];
            if (thisFlightOldRunway != DBNull.Value)
            {
                oldRunway = (string)thisFlightOldRunway;
            }

            // The string comparison is ordinal and case-sensitive, so "09L" and "09l" count as a
            // change.
            if (runway != oldRunway)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("FSDepartureRunway: Flight #{0}# has departure new runway value {1} (old value {2}).", aiObjectID, runway, oldRunway));
                //Is this a change or an initial setting
                if (!string.IsNullOrEmpty(oldRunway))
                {
                    string message = string.Format("{0} Flight {1} has received a change in departure runway.", _simLocalTimeHHMM, FormatFlightDescription(theFlight));
                    DisplayBoxMessage(message);
                    if (TraceLog.isActive) TraceLog.Write(string.Format("AI #{0}# {1}", aiObjectID, message));
                }

                theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = runway;

                FSObjects.Flights.InternalData internalData = (FSObjects.Flights.InternalData)theFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                // Done only inside the change branch, so the Runway object is looked up again only
                // when the runway text actually changes.
                internalData.departureRunway = GetDepartureRunwayObject(theFlight, runway);
            }
        }

        #region Runway Object Fetch
        /// <summary>
        /// Resolves a runway name against the flight's departure airport. DEPARTURE_CODE must hold
        /// a string.
        /// </summary>
        private Runway GetDepartureRunwayObject(DataRow theFlight, string runway)
        {
            // Get the relevant airport using the FS code for the departing arrival
            string fsCode = (string)theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];

            // find the Airport entry for this code. The airport must already exist because it can't be the home base of an AI aircraft.
            Airport departureAirport = _cacheManager.airports.Get(fsCode, false);

            Runway departureRunway = departureAirport.GetRunway(runway);
            return departureRunway;
        }

        /// <summary>
        /// Same lookup as the departure case, but against DESTINATION_CODE.
        /// </summary>
        private Runway GetArrivalRunwayObject(DataRow theFlight, string runway)
        {
            // Get the relevant airport using the FS code for the departing arrival
            string fsCode = (string)theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];

            // find the Airport entry for this code. The airport must already exist because it can't be the home base of an AI aircraft.
            Airport arrivalAirport = _cacheManager.airports.Get(fsCode, false);

            Runway arrivalRunway = arrivalAirport.GetRunway(runway);
            return arrivalRunway;
        }
        #endregion
        #endregion

        #region State updates
        // Translates SimConnect state values through the Language class; only the three English
        // languages' strings are catered for.
        private string TranslateFSState(string fsState)
        {
            // Starts as the raw state so that an untranslatable state is still shown, folded to
            // upper case if that setting is on.
            string fsStateAdjusted = fsState;
            
            // SPOT SimConnect's FS state may be two words - SPOT doesn't have enums for two word
            string fsStateForEnum = fsState.Replace(' ', '_');

            try
            {
                // The key is built as "FS_STATE_" plus the state with spaces turned into
                // underscores, and the match ignores case. For example, "taxi out" looks up
                // FS_STATE_TAXI_OUT. fsState must not be null, because Replace above would throw
                // outside the try.
                var enumSearch = (STRING_KEYS)Enum.Parse(typeof(STRING_KEYS), string.Format("FS_STATE_{0}", fsStateForEnum), true);
                if(_liveSettings.foldToUpperCase)
                {
                    fsStateAdjusted = Language.GetNLSText(enumSearch).ToUpper();
                }
                else
                {
                    fsStateAdjusted = Language.GetNLSText(enumSearch);
                }
            }
            catch (ArgumentException ex)
            {
                // Enum.Parse throws ArgumentException when no key matches; that is the only
                // failure caught here.
                if (TraceLog.isActive) TraceLog.Write(string.Format("SPOT: No Translation enum found for the simulator State {0}.  Exception is {1}", fsState, ex));
            }

            if (_liveSettings.foldToUpperCase)
            {
                return fsStateAdjusted.ToUpper();
            }

            return fsStateAdjusted;
        }


        /// <summary>
        /// The normalised state is kept in internalData, while the row only gets the translated
        /// text. Code that reads the state must use internalData, not the description column.
        /// </summary>
        private void UpdateDepartureState(DataRow movement, ref FSObjects.Flights.InternalData internalData, FSObjects.Flights.NORMALISED_DEPARTURE_STATE newValue)
        {
            internalData.normalisedDepartureState = newValue;
            string departureStateText = TranslateDepartureState(newValue, internalData.flightType);
            movement[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = departureStateText;

            if (TraceLog.isActive) TraceLog.Write(string.Format("Update Object #{0}#: Column {1} Value {2}", movement[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION, departureStateText));
        }


        /// <summary>
        /// This is the arrival counterpart. The state is stored in internalData and the text goes
        /// in ARRIVAL_STATE_DESCRIPTION.
        /// </summary>
        private void UpdateArrivalState(DataRow movement, ref FSObjects.Flights.InternalData internalData, FSObjects.Flights.NORMALISED_ARRIVAL_STATE newValue)
        {
            internalData.normalisedArrivalState = newValue;
            string arrivalStateText = TranslateArrivalState(newValue, internalData.flightType);
            movement[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = arrivalStateText;

            if (TraceLog.isActive) TraceLog.Write(string.Format("Update Object #{0}#: Column {1} Value {2}", movement[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION, arrivalStateText));
        }
        #endregion

        #region Airline logo caching
        /// <summary>
        /// Create a datarow for the logo cache with a bitmap of the logo in it.
        /// </summary>
        /// <param name="airline">The airline to create the bitmap for</param>
        /// <returns>A datarow that can be added to the cache</returns>
        private DataRow CreateNewLogoCacheEntry(string airline)
        {


            // Builds a detached row. The caller adds it to _airlineLogoCache. Column 0 is the
            // airline key and column 1 is the logo as BMP bytes.
            DataRow logoRow = _airlineLogoCache.NewRow();

            // Set the ICAO code of the row
            logoRow[0] = airline;

            // Look for the logo that the user has configured for this airline
            string filePath = FileHelper.FindImageFile(string.Format("{0}/{1}", _liveSettings.userLogoPath, airline));

            // No user-configured logo, see if AI pack sent us one (does nothing if no AI pack is being used)
            if (filePath == null && _liveSettings.aiPackage != StbSettings.AI_PACKAGE.NONE)
            {
                // The AI package subfolder is named after the enum member's name, so renaming a
                // member changes the folder searched.
                string aiPackageString = _liveSettings.aiPackage.ToString();
                filePath = FileHelper.FindImageFile(string.Format("{0}/{1}/{2}", DEFAULT_AIRLINE_LOGO_DIRECTORY, aiPackageString, airline));
            }

            // Still no logo, try the default logo
            if (filePath == null)
            {
                // The search order is the user logo folder, then the AI package folder, then the
                // default folder. The first file found wins.
                filePath = FileHelper.FindImageFile(string.Format("{0}/{1}",DEFAULT_AIRLINE_LOGO_DIRECTORY, airline));
            }

            Bitmap bitmapToCache;

            // Create the sized logo for the grid to use
            // Is there a bitmap?
            if (filePath == null)
            {
                //  No, so create one from a unique background color and the first 4 letters of the callsign
                bitmapToCache =  CreateBitMapFromString(airline);
                if (TraceLog.isActive) TraceLog.Write(string.Format("CreateNewLogoCacheEntry: Creating Airline Cache record for {0}. No bitmap available.", airline));
            }
            else
            {
                //  Size and format it for the airline logo column
                Size logoSize = new Size((int) _liveSettings.airlineLogoWidth, (int) _liveSettings.airlineLogoHeight);
                Image image = Image.FromFile(filePath);
                // Every file-based logo is stretched to the configured width and height, whatever
                // its original aspect ratio.
                bitmapToCache = new Bitmap(image, logoSize);
                if (TraceLog.isActive) TraceLog.Write(string.Format("CreateNewLogoCacheEntry: Creating Airline Cache record for {0} using image {1}", airline, filePath));
            }

            // Convert to a byte array that can be put into the binary column of the airline cache's logo column
            MemoryStream ms = new MemoryStream();
            // The image is stored as BMP regardless of the source file format.
            bitmapToCache.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            // Save leaves the stream at its end, so it is rewound before the bytes are read back.
            ms.Position = 0;
            byte[] buffer = new byte[ms.Length];
            ms.Read(buffer, 0, (int) ms.Length);
            logoRow[1] = buffer;

            return logoRow;
        }

        /// <summary>
        /// Updates the cache for the airline
        /// </summary>
        /// <param name="airline">The airline to update the cache for</param>
        private void UpdateAirlineLogoCache(string airline)
        {
            // Rows.Contains searches the table's primary key, so the cache table must have its key
            // on the airline column. A logo is built only once per airline; later changes to the
            // logo files are not picked up for an airline already cached.
            if (!_airlineLogoCache.Rows.Contains(airline))
            {
                DataRow logoCacheEntry = CreateNewLogoCacheEntry(airline);
                _airlineLogoCache.Rows.Add(logoCacheEntry);
            }
        }
        #endregion

        #endregion
        #region Static Data Interogation
        /// <summary>
        /// Gate data may list airline preferences after commas, and only the first field is kept.
        /// For example, "GATE 12,BAW,EZY" gives "GATE 12". An empty string gives an empty string,
        /// and null throws.
        /// </summary>
        private string NormalizeParkingData(string gateData)
        {
            char[] splitter = { ',' };

            // Gate data may contain airline preferences - the relevant list is the first item
            string[] gateList = gateData.Split(splitter);

            if (_liveSettings.foldToUpperCase)
            {
                return gateList[0].ToUpper();
            }
            else
            {
                return gateList[0];
            }
        }
        #endregion
        #endregion

        #region Display Management

        #region Buttons
        /// <summary>
        /// CheckedChanged fires for both unchecking and checking, and only the checked side does
        /// any work.
        /// </summary>
        private void ArrivalsControl_CheckedChanged(object sender, EventArgs e)
        {
            if (ArrivalsControl.Checked)
            {
                if (TraceLog.isActive) TraceLog.Write("> ArrivalsControl_CheckedChanged() Arrivals checked.");

                // Save tree view settings
                if (_upperView.listType == VIEW_CONTEXT.DEPARTURES || _upperView.listType == VIEW_CONTEXT.ALL)
                {
                    // The upper view's settings are saved under its current list type before that
                    // type is replaced. It is skipped when the view already shows arrivals.
                    _liveSettings.CopyViewToSettings(_upperView);
                }
                if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE)
                {
                    _liveSettings.CopyViewToSettings(_lowerView);
                }

                // Make sure only one view is displayed
                splitContainer1.Panel2Collapsed = true;
                // Marking the lower view NO_VALUE stops later view switches from saving settings
                // for a hidden grid.
                _lowerView.listType = VIEW_CONTEXT.NO_VALUE;

                // Display the full details
                ShowAirportDetails();

                // Show Arrival Column Headings
                ApplyColumnHeadingTranslations();

                // Update the grid only if required
                if (_upperView.listType != VIEW_CONTEXT.ARRIVALS)
                {
                    // Filter and sort the data based on settings for this view
                    ApplyDataFilter(_upperView, VIEW_CONTEXT.ARRIVALS);
                    // Filtering, sorting, restoring settings and showing columns happen only when
                    // the list type changes, so re-checking Arrivals keeps the current grid state.
                    SetArrivalsSortOrder(_upperView);

                    // Apply previously saved visibility and width settings for this view
                    _liveSettings.CopySettingsToView(_upperView);

                    // Get Arrival columns
                    ShowArrivalsColumns(upperGrid);
                }

                if (TraceLog.isActive) TraceLog.Write("< ArrivalsControl_CheckedChanged()");
            }
        }

        /// <summary>
        /// Unlike the Arrivals and Departures handlers, this always refilters and re-sorts, even if
        /// ALL is already shown.
        /// </summary>
        private void ShowAllFlights()
        {
            if (TraceLog.isActive) TraceLog.Write("> ShowAllFlights.");

            // Save tree view settings
            if (_upperView.listType == VIEW_CONTEXT.ARRIVALS || _upperView.listType == VIEW_CONTEXT.DEPARTURES)
            {
                _liveSettings.CopyViewToSettings(_upperView);
            }
            if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE)
            {
                _liveSettings.CopyViewToSettings(_lowerView);
            }

            // Make sure only one view is displayed
            splitContainer1.Panel2Collapsed = true;
            _lowerView.listType = VIEW_CONTEXT.NO_VALUE;

           // Filter and sort the data based on settings for this view
            ApplyDataFilter(_upperView, VIEW_CONTEXT.ALL);
            // listType is set to ALL before predicted flights are removed and the grid is sorted,
            // so those steps see the new view type.
            _upperView.listType = VIEW_CONTEXT.ALL;
            RemovePredictedFlights(false, false);

            SetAllFlightsSortOrder(_upperView);

            // Position back to the top after any operation that updated the grid
            if (_upperView.grid.RowCount > 0 )
            {
                // Setting FirstDisplayedScrollingRowIndex on an empty DataGridView throws, hence
                // the row count check.
                _upperView.grid.FirstDisplayedScrollingRowIndex = 0;
            }


            // Show Column Headings
            ApplyColumnHeadingTranslations();

            // Get departure columns
            ShowAllFlightsColumns();


            // Show airport Details
            ShowAirportDetails();

            // Update statistics
            if (_liveSettings.areScrollBarsEnabled == false)
            {
                // The page summary is refreshed only when the grid is paged, that is, when scroll
                // bars are off.
                UpdatePageSummary();
            }

            if (TraceLog.isActive) TraceLog.Write("< ShowAllFlights");
        }

        #region Departures Button

        /// <summary>
        /// Mirror of the Arrivals handler, acting only on the checked side. The grid is rebuilt
        /// only when the upper view is not already showing departures.
        /// </summary>
        private void DeparturesControl_CheckedChanged(object sender, EventArgs e)
        {
            if (DeparturesControl.Checked)
            {
                if (TraceLog.isActive) TraceLog.Write("> DeparturesControl_CheckedChanged() Departures checked.");

                // Save tree view settings
                if (_upperView.listType == VIEW_CONTEXT.ARRIVALS || _upperView.listType == VIEW_CONTEXT.ALL)
                {
                    _liveSettings.CopyViewToSettings(_upperView);
                }
                if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE)
                {
                    _liveSettings.CopyViewToSettings(_lowerView);
                }

                // Make sure only one view is displayed
                splitContainer1.Panel2Collapsed = true;
                _lowerView.listType = VIEW_CONTEXT.NO_VALUE;

                // Display the full details
                ShowAirportDetails();

                // Show Column Headings
                ApplyColumnHeadingTranslations();

                // Update the grid only if required
                if (_upperView.listType != VIEW_CONTEXT.DEPARTURES)
                {
                    // Filter and sort the data based on settings for this view
                    ApplyDataFilter(_upperView, VIEW_CONTEXT.DEPARTURES);
                    SetDeparturesSortOrder(_upperView);

                    // Apply previously saved visibility and width settings for this view
                    _liveSettings.CopySettingsToView(_upperView);

                    // Get departure columns
                    ShowDeparturesColumns(upperGrid);
                }

                if (TraceLog.isActive) TraceLog.Write("< DeparturesControl_CheckedChanged()");
            }
        }
        #endregion

        #region Movements Button
        private void EverythingControl_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion
        #endregion

        #region Context Menu Management
        #region AI Aircraft Context Menu Actions
        /// <summary>
        /// Add entries made available by AI AIRCRAFT Packages that provide Configuration Support to this menu.
        /// CURRENTLY - this is only Traffic3D (Application 2).
        /// </summary>
        private void AddConfigureFlightToMenu()
        {
            // A submenu of three configure actions, by airline, callsign and model code.
            var menuItem = new MenuItem(Language.GetNLSText(STRING_KEYS.CM_CONFIGURE_FLIGHT));
            menuItem.MenuItems.Add(
                new
                MenuItem(Language.GetNLSText(STRING_KEYS.CM_CONFIGURE_AIRLINE),
                    new EventHandler(ConfigureFlight_Airline)));
            menuItem.MenuItems.Add(
                new
                MenuItem(Language.GetNLSText(STRING_KEYS.CM_CONFIGURE_CALLSIGN_OVERRIDE),
                    new EventHandler(ConfigureFlight_Callsign)));
            menuItem.MenuItems.Add(
                new
                MenuItem(Language.GetNLSText(STRING_KEYS.CM_CONFIGURE_AIRCRAFT),
                    new EventHandler(ConfigureFlight_Aircraft)));
            _flightContextMenu.MenuItems.Add(menuItem);
            // A "-" caption makes a separator item, which still takes a position in the menu.
            _flightContextMenu.MenuItems.Add("-");
        }
        /// <summary>
        /// The AI-Round command set provides alias commands specifically for use with AI Round supporting packages such as the In-Air engine.
        /// The Commands are passed directly to the Engine for execution via the STBTrafficIntegrationDll class 
        /// in its role as an AI Engine Communication Gateway.
        /// Checksum processing is handled by the STBTrafficIntegrationDLL class during the message transfer. 
        /// </summary>
        private void AddAIRoundToMenu()
        {
            var menuItem = new MenuItem(Language.GetNLSText(STRING_KEYS.CM_AIROUND));
            menuItem.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_AIROUND_FLYBY), new EventHandler(AIRound_FlyBy));
            menuItem.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_AIROUND_FORWARD), new EventHandler(AIRound_Forward));
            menuItem.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_AIROUND_LOCKED_SPOT), new EventHandler(AIRound_LockedSpot));
            menuItem.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_AIROUND_RUNWAY_FIXED), new EventHandler(AIRound_Runway_Fixed));
            menuItem.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_AIROUND_RUNWAY_MOBILE), new EventHandler(AIRound_Runway_Mobile));
            menuItem.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_AIROUND_TOPDOWN), new EventHandler(AIRound_TopDown));
            menuItem.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_AIROUND_RESET_PENDING), new EventHandler(AIRound_ResetPending));
            _flightContextMenu.MenuItems.Add(menuItem);
            // This index points at the AI-Round submenu itself, not at its child commands.
            _aiRoundIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
        }

        /// <summary>
        /// Adds in all the AI Aircraft view options to the menu. 
        /// </summary>
        private void AddViewsToMenu()
        {
            // Every stored index is the item's position in _flightContextMenu at the time it was
            // added. The call order in CreateContextMenus and the Add order within each method
            // therefore fix these values, and inserting an item earlier shifts every later index.
            // The positions are: configure submenu 0, separator 1, View AI 2, AI-Round 3, Return
            // to Cockpit 4, Flight Details 5, separator 6.
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.VIEW_AIRCRAFT_COMMAND), new EventHandler(ViewAI));
            _viewAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);

            // The AI-Round submenu sits between View AI and Return to Cockpit, so
            // _returnToCockpitIndex is always _viewAIIndex + 2.
            AddAIRoundToMenu();
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.RETURN_TO_COCKPIT_DEPARTURES), new EventHandler(ReturnToCockpitView));
            _returnToCockpitIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.VIEW_AIRCRAFT_DATA_COMMAND), new EventHandler(ViewFlightDetails));
            _flightContextMenu.MenuItems.Add("-");
        }

        /// <summary>
        /// Adds above and beyouond the root-Parent shadow entry (WITH/Without STB Server for FSX), most other AI Commands 
        /// </summary>
        private void AddAIUserAircraftCommandsToMenu()
        {
            // The shadow item is optional, so every index after it depends on this setting. Follow
            // is at 7 without shadow support and at 8 with it.
            if (_isShadowAiSupported)
            {
                _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_SHADOW_AI), new EventHandler(ShadowAI));
                _shadowAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            }
            else
            {
                _shadowAIIndex = 0;
            }
            // Indices are stored as byte, so a menu of more than 256 items would wrap them.
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_FOLLOW_AI), new EventHandler(FollowAI));
            _followIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.CM_CHASE_AI), new EventHandler(ChaseAI));
            _chaseIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.RETURN_TO_BASE_CONTEXT_MENU), new EventHandler(ReturnToBase));
            _returnToBaseIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            _flightContextMenu.MenuItems.Add("-");
        }

        private void AddListenAiToMenu()
        {
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.LISTEN_AI), new EventHandler(ListenAI));
            _listenToAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);

            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.LOCK_COM1), new EventHandler(LockCom1));
            _lockCom1Index = (byte)(_flightContextMenu.MenuItems.Count - 1);

            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.RESET_COM1), new EventHandler(ResetListenAI));
            _aiRadioOffIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            _flightContextMenu.MenuItems.Add("-");
        }

        private void AddAiInteractivesToMenu()
        {
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.ORDER_DEPARTURE_CONTEXT_MENU), new EventHandler(DepartNow));
            _departNowIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            _flightContextMenu.MenuItems.Add("Arrive Now", new EventHandler(ApproachNow));
            _arriveNowIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);

            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.MOVE_TO_ARRIVAL_STAND), new EventHandler(MoveToArrivalStand));
            _moveToStandIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.TOGGLE_SLEW_ON_CONTEXT_MENU), new EventHandler(ToggleAISlew));
            _slewAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);

            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.DELETE_AIRCRAFT_CONTEXT_MENU), new EventHandler(DeleteAI));
            _deleteAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
        }


        #endregion

        #region Column Commands
        private void AddColumnCommandsToMenu()
        {
        }
        #endregion

        /// <summary>
        /// Create the right click menu that appears when the user clicks on an AI flight in the grid
        /// </summary>
        private void CreateContextMenus()
        {
            // Create the header context menu (right-click over the header columns)
            CreateHeaderContextMenu();
            // Create flight record right-click context menu
            _flightContextMenu = new ContextMenu();
            // The order of these calls sets every stored menu index. See AddViewsToMenu.
            AddConfigureFlightToMenu();
            AddViewsToMenu();
            AddAIUserAircraftCommandsToMenu();
            AddListenAiToMenu();
            AddAiInteractivesToMenu();
        } // CreateContextMenus

        private void CreateHeaderContextMenu()
        {
            if (TraceLog.isActive) TraceLog.Write("> CreateHeaderContextMenu()");
            // Each grid type gets its own header menu, so Hide and Reset act on the columns of the
            // view in use.
            _depHeaderMenu = new ContextMenu();
            _depHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.HIDE_COLUMN_CONTEXT_MENU), new EventHandler(HideDepColumn));
            _depHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.RESET_COLUMNS_CONTEXT_MENU), new EventHandler(ResetDepColumns));

            _arrHeaderMenu = new ContextMenu();
            _arrHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.HIDE_COLUMN_CONTEXT_MENU), new EventHandler(HideArrColumn));
            _arrHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.RESET_COLUMNS_CONTEXT_MENU), new EventHandler(ResetArrColumns));

            _allHeaderMenu = new ContextMenu();
            _allHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.HIDE_COLUMN_CONTEXT_MENU), new EventHandler(HideAllFlightsColumn));
            _allHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.RESET_COLUMNS_CONTEXT_MENU), new EventHandler(ResetAllFlightsColumns));
            if (TraceLog.isActive) TraceLog.Write("< CreateHeaderContextMenu()");
        } // CreateHeaderContextMenu

        private MenuItem CreateMenuItem(AI_DATA_TABLE_COLUMNS columnEnum, EventHandler handler)
        {
            if (TraceLog.isActive) TraceLog.Write("> CreateMenuItem() column: " + columnEnum.ToString());
            string columnHeader = (string)_columnHeadingText[columnEnum.ToString()];
            MenuItem item = new MenuItem(columnHeader, handler);
            // The item's Name holds the column enum name, so a handler can recover the column from
            // the clicked item.
            item.Name = columnEnum.ToString();

            if (TraceLog.isActive) TraceLog.Write("< CreateMenuItem() Created caption: " + columnHeader);
            return item;
        } // CreateMenuItem
        #endregion
        #endregion

        #region Internal procedures

        #region Event Handlers
        private void HandleFormLoading(object sender, EventArgs e)
        {
            // Used when settings cannot be read. The assignment inside the try then never runs.
            int tmpGridContext = 2; // For use later on down the track, when we retain last grid context display
            // Retrieve Window Properties
            try
            {
                Size = Properties.Settings.Default.MySize;
                Location = Properties.Settings.Default.MyLoc;
                WindowState = Properties.Settings.Default.MyState;
                // Stored integers are cast to the enums without a range check, so any stored value
                // is accepted as a column or sort order.
                _departuresSort.column = (AI_DATA_TABLE_COLUMNS)Properties.Settings.Default.DeparturesSortColumn;
                _departuresSort.order = (SortOrder)Properties.Settings.Default.DeparturesSortOrder;
                _arrivalsSort.column = (AI_DATA_TABLE_COLUMNS)Properties.Settings.Default.ArrivalsSortColumn;
                _arrivalsSort.order = (SortOrder)Properties.Settings.Default.ArrivalsSortOrder;
                _allSort.column = (AI_DATA_TABLE_COLUMNS)Properties.Settings.Default.AllFlightsSortColumn;
                _allSort.order = (SortOrder)Properties.Settings.Default.AllFlightsSortOrder;
                tmpGridContext = Properties.Settings.Default.GridConfig;
                if (TraceLog.isActive) TraceLog.Write(string.Format("HandleFormLoading() Departures sort column:{0}, order:{1}", _departuresSort.column, _departuresSort.order));
                if (TraceLog.isActive) TraceLog.Write(string.Format("HandleFormLoading() Arrivals sort column:{0}, order:{1}", _arrivalsSort.column, _arrivalsSort.order));
                if (TraceLog.isActive) TraceLog.Write(string.Format("HandleFormLoading() All Flights sort column:{0}, order:{1}", _allSort.column, _allSort.order));
            }
            catch (NullReferenceException ex)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("Exception received from loading windows properties: {0}", ex));
            }
            // Runs whether or not loading succeeded. Any values assigned before a
            // NullReferenceException are kept, and the rest stay at their previous values.
            ApplyGridContext(tmpGridContext);

        }

        #endregion

        #region Dispatch Supporting Functions

        /// <summary>
        /// Follows the replacedBy chain from a flight. It returns 0 when a row in the chain is
        /// missing. Otherwise it returns the first replacedBy value that is 0 or below 2999999999;
        /// only values at or above that number are followed further.
        /// </summary>
        private uint FindReplacementAircraft(uint fsObjectId)
        {
            // Is this aircraft been superseded by another AI aircraft?
            // If the specified AI aircraft flight has been superseded by another (more that one level if reqd.), 
            // use it instead. The old one won't generally be shown to us anyway.
            byte loop = 1;
            uint newFsObjectId = 0;
            // This caps the walk at ten lookups, so a chain that loops back on itself still ends.
            while (loop <= 10)
            {
                // The ID looked up changes each pass, so a missing row part-way along the chain
                // also yields 0.
                DataRow flight = _aiDataTable.Rows.Find(fsObjectId);
                if (flight == null)
                {
                    newFsObjectId = 0;
                    break;
                }
                FSObjects.Flights.InternalData theInternalData = (FSObjects.Flights.InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                // Get the replacement flight ID (if any)
                newFsObjectId = theInternalData.replacedBy;

                // No supersession...
                if (newFsObjectId == 0 || newFsObjectId < 2999999999u)
                {
                    break;
                }

                loop++;
                fsObjectId = newFsObjectId;
            }

            if (loop == 10)
            {
                newFsObjectId = 0;
            }
            return newFsObjectId;
        }
        #endregion
        #region Administrative Functions


        /// <summary>
        /// Builds a list of AI flights to delete, shows the local and remote counts, and deletes
        /// only if the user confirms.
        /// </summary>
        private void OptimizeTraffic(ushort localDepartureLimit, OptimiseAIByType aDialogue)
        {
            if (TraceLog.isActive) TraceLog.Write(string.Format("OptimiseTraffic: LocalDepart {0}, LocalTaxi {1}, RemotePark {2}, RemoteTaxi {3}", aDialogue.DeleteLocalDepartingAI, aDialogue.DeleteLocalTaxis, aDialogue.DeleteRemoteParkedAi, aDialogue.DeleteRemoteTaxiAi));
            ushort counterLocalAi = 0, counterRemoteAi = 0;
            var deletionTargets = new List<uint>();
            AirportSummary airport = (AirportSummary)AirportSelectionControl.SelectedItem;
            string local = airport.Code;

            // A paused simulator stops the whole routine unless deletion through the STB server is
            // both available and enabled.
            if (_simState.isPaused())
            {
                if (_STBServerDeleteAIAvailable && _liveSettings.useSTBServerForDeleteAI)
                {
                    // Delete AI will work even when sim is paused...
                }
                else
                {
                    string[] dialogueParams = { FlightSimulator.GetSimulatorName() };
                    Language.Dialogue(STRING_KEYS.CANNOT_OPTIMIZE_AI_WHEN_SIM_PAUSED, dialogueParams);
                    return;
                }
            }

            // get a list of airports to exclude
            List<string> excludedAirports = new List<string>();
            // Excluded airports are matched against the departure code only, and they affect only
            // the two remote categories.
            foreach (AirportSummary apt in aDialogue.ExcludedAirportList.CheckedItems)
            {
                excludedAirports.Add(apt.Code);
            }


            // find the list of deletion candidates
            foreach (DataRow item in _aiDataTable.Rows)
            {
                // fsObjectID 1 is skipped below before any category is tested.
                var flightData = (FSObjects.Flights.InternalData)item[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                uint fsObjectID = (uint)item[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                //Do not delete the current user aircraft! (ObjectId = 1), the brain-dead client may keep
                //cycling the requests for this AI string, even if the client is not an AI Aircraft
                // It has been observed that p3Dv4 crash when trying to delete the user aircraft.

                if (fsObjectID == 1) continue; // no point trying to delete ourselves

                string from = (string)item[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
                string to = (string)item[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];

                // Each flight lands in at most one category. The local branches end with continue,
                // both remote branches need a departure other than local, and the two remote tests
                // use < and == on the same state, so they cannot both match. No ID is queued
                // twice.
                if (aDialogue.DeleteLocalDepartingAI.Checked)
                {
                    // "sleep" is compared exactly and with case.
                    if (from == local && flightData.fsState.Equals("sleep"))
                    {
                        // delete local flights that have a departure time in the future - to allow user to get rid of the whole use-once-and-throw-away paradigm
                        if ((uint)item[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] > _simTime.absoluteTime + localDepartureLimit * 60)
                        {
                            // localDepartureLimit is in minutes and is turned into seconds before
                            // being compared with absoluteTime. For example, a limit of 30 keeps
                            // any sleeping flight due within 1800 seconds and queues only the
                            // later ones. The ushort is widened to int, so 65535 × 60 does not
                            // overflow.
                            deletionTargets.Add(fsObjectID);
                            counterLocalAi++;
                            if (TraceLog.isActive) TraceLog.Write(string.Format("OptimizeTraffic: Parked local flight candidate: #{0}# from {1} to {2}.", fsObjectID, from, to));
                            continue;
                        }
                    }
                }


                if (aDialogue.DeleteLocalTaxis.Checked)
                {
                    // delete local flights that are about to depart and about to arrive
                    if (from == local)
                    {
                        // Only the departure code is checked, so a flight taxiing to parking is
                        // caught here only if it also departed from the local airport.
                        if (flightData.normalisedDepartureState.Equals(FSObjects.Flights.NORMALISED_DEPARTURE_STATE.TAXI) ||
                            flightData.normalisedArrivalState.Equals(FSObjects.Flights.NORMALISED_ARRIVAL_STATE.LANDED))
                        {
                            deletionTargets.Add(fsObjectID);
                            counterLocalAi++;
                            if (TraceLog.isActive) TraceLog.Write(string.Format("OptimiseTraffic: Taxiing local flight candidate: #{0}# from {1} to {2}.", fsObjectID, from, to));
                            continue;
                        }
                    }
                }

                if (aDialogue.DeleteRemoteParkedAi.Checked)
                {
                    // delete remote parked flights
                    if (from != local && to != local && !excludedAirports.Contains(from) && flightData.normalisedDepartureState < FSObjects.Flights.NORMALISED_DEPARTURE_STATE.TAXI)
                    {
                        // The < test relies on the declared order of NORMALISED_DEPARTURE_STATE.
                        // Reordering the enum changes which flights count as parked.
                        deletionTargets.Add(fsObjectID);
                        counterRemoteAi++;
                        if (TraceLog.isActive) TraceLog.Write(string.Format("OptimiseTraffic: Remote ground flight candidate: #{0}# from {1} to {2}.", fsObjectID, from, to));
                    }
                }

                if (aDialogue.DeleteRemoteTaxiAi.Checked)
                {
                    //delete remote taxiing flights
                    if (from != local && to != local && !excludedAirports.Contains(from) && flightData.normalisedDepartureState == FSObjects.Flights.NORMALISED_DEPARTURE_STATE.TAXI)
                    {
                        deletionTargets.Add(fsObjectID);
                        counterRemoteAi++;
                        if (TraceLog.isActive) TraceLog.Write(string.Format("OptimiseTraffic: Remote airbourne candidate: #{0}# from {1} to {2}.", fsObjectID, from, to));
                    }
                }
            }

            // The selected airport must be in the airport cache, because .description is read
            // without a null check.
            string Description = _cacheManager.airports.Get(local, false).description;
            string[] parms = { Description, counterLocalAi.ToString(), counterRemoteAi.ToString() };
            DialogResult choice = MessageBox.Show(Language.GetNLSText(STRING_KEYS.DELETE_AI_COUNT, parms), Application.ProductName, MessageBoxButtons.OKCancel);

            // Nothing is deleted before the user confirms. Cancel leaves the simulator untouched.
            if (choice == DialogResult.OK)
            {
                // ok lets get rid of the deletion candidates
                foreach (uint item in deletionTargets)
                {
                    DeleteAI(item);
                }
                // The view is returned to the cockpit after the deletions, so the camera is not
                // left on a removed aircraft.
                ReturnToCockpitView(null, null);
                DisplayBoxMessage(Language.GetNLSText(STRING_KEYS.OPTIMIZING_COUNT, parms));
            }
        }
        #endregion
        #region Clone an AI Flight

        /// <summary>
        /// Clones a flight data row
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private DataRow CloneFlight(DataRow source)
        {
            // NewRow gives a detached row, and the caller must add it to _aiDataTable.
            DataRow destination = _aiDataTable.NewRow();
            // Cloning ItemArray copies only references, so the new row would hold the very same
            // (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS object as the source.
            destination.ItemArray = (object[])source.ItemArray.Clone();

            FSObjects.Flights.InternalData sourceData = (FSObjects.Flights.InternalData)source[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            FSObjects.Flights.InternalData destData = sourceData.Clone();
            // Replacing it with sourceData.Clone() lets the two rows' internal data change
            // independently.
            destination[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = destData;
            
            return destination;
        }
        #endregion
        #region Divert/Redirect AI
        /// <summary>
        /// Divert AI advisory control in the context menu - the procedure to be implemented has not yet been defined
        /// </summary>
        public void DivertNow(object sender, EventArgs e)
        {
            if (TraceLog.isActive) TraceLog.Write(string.Format("> DivertNow: Rerouting AI {0} to a new destination.",_selectedObjectID));
            var Divert = new DivertNow();
            // ShowDialog is modal, so the board waits here until the divert dialog closes; no
            // result is read back.
            Divert.ShowDialog();

            if (TraceLog.isActive) TraceLog.Write("< DivertNow");
        }
        #endregion
#endregion
    }
}
