using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Data;

using STB.Utilities;
using STB.Messages;
using FSObjects;
using static FSObjects.Flights;


namespace STB.Board
{
    /// <summary>
    /// Base class for displaying Traffic Board.  Contains all constants, communications components
    /// and standard views and reacts to configuration changes and simulator state.  Classes that
    /// inherit from this base add code that processes simulator data for presentation here.
    /// </summary>
    public abstract partial class TrafficBoard : Form
    {
        #region DIAGNOSTICS
        /// <summary>
        /// Records key data to the Application Log for diagnostic purpuses
        /// </summary>
        private void ReportIntegrity()
        {
            // Runs only trace writes, except for the Select queries below. It changes no state, so
            // it can be called at any time to take a snapshot.
            TraceLog.Write(string.Format("ReportIntegrity: Current directory: {0}", Directory.GetCurrentDirectory()));
            TraceLog.Write(string.Format("ReportIntegrity: Total Memory Consumption reported by GC: {0}", GC.GetTotalMemory(false)));

            TraceLog.Write(string.Format("ReportIntegrity: aiDataTable Rows {0}", _aiDataTable.Rows.Count));

            String selectString;
            // Predicted Flights;
            selectString = string.Format("{0} >= {1} AND {2} < {3}", AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(), FlightIdRange.PREDICTED_ID_MIN, AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(), FlightIdRange.PREDICTED_ID_MAX);
            // DataTable.Select with a filter string returns a new array of matching rows. An empty
            // table gives a zero-length array, not null.
            DataRow[] predictedFlights = _aiDataTable.Select(selectString);
            TraceLog.Write(string.Format("ReportIntegrity: predictedFlights {0}", predictedFlights.Length));

            // Materialised Flights
            selectString = string.Format("{0} >= {1} AND {2} < {3}", AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(), FlightIdRange.AI_MIN, AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(), FlightIdRange.AI_MAX);
            DataRow[] materialisedFlights = _aiDataTable.Select(selectString);
            TraceLog.Write(string.Format("ReportIntegrity: materialisedFlights {0}", materialisedFlights.Length));

            // Terminated Flights;
            selectString = string.Format("{0} >= {1}", AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(), FlightIdRange.TERMINATED_FLIGHT_MIN);
            DataRow[] terminatedFlights = _aiDataTable.Select(selectString);
            TraceLog.Write(string.Format("ReportIntegrity: terminatedFlights {0}", terminatedFlights.Length));

            // User Aircraft;
            DataRow userAircraft = _aiDataTable.Rows.Find((uint)1);
            if (userAircraft == null)
            {
                TraceLog.Write("ReportIntegrity: user aircraft 0");
            }
            else
            {                
                TraceLog.Write("ReportIntegrity: user aircraft 1");
            }

            // Terminated Arrivals ;
            TraceLog.Write(string.Format("ReportIntegrity: terminatedArrivals count {0}", _terminatedArrivals.Count));

            TraceLog.Write(string.Format("ReportIntegrity: aiLogoTable Rows {0}", _airlineLogoCache.Rows.Count));

            TraceLog.Write(string.Format("ReportIntegrity: aiEventRegistrationCounter {0}", _aiEventRegistrationCounter));

            TraceLog.Write(string.Format("ReportIntegrity: aiAircraftCount {0}", _aiAircraftCount));
            TraceLog.Write(string.Format("ReportIntegrity: stbWarpAircraft {0}", _stbWarpAircraft));
            TraceLog.Write(string.Format("ReportIntegrity; stbNowAircraft {0}", _stbNowAircraft));

            TraceLog.Write(string.Format("ReportIntegrity: stbOperatedFlightIds Count {0}", _stbOperatedFlightIDs.Count));

            TraceLog.Write(String.Format("ReportIntegrity: duplicateFlights {0}",GetDuplicateCount()));

            TraceLog.Write(string.Format("ReportIntegrity: stbAiBroker Count {0}", _stbAiBroker.Count));

            TraceLog.Write(string.Format("ReportIntegrity: stbAiRequestId {0}", _stbAiRequestId));

            TraceLog.Write(string.Format("ReportIntegrity: scheduleAssociations Count {0}", _scheduleAssociations.Count));

            TraceLog.Write(string.Format("ReportIntegrity: arrivalsParking Count {0}", _arrivalsParking.Count));

            TraceLog.Write(string.Format("ReportIntegrity: workQueue Count {0}", _workQueue.Count));

            TraceLog.Write(string.Format("ReportIntegrity: ut2Cache Count {0}",_ut2Cache.Count));

            TraceLog.Write(string.Format("ReportIntegrity: ut2TurnArounds Count {0}",_ut2TurnArounds.Count));

            TraceLog.Write(string.Format("ReportIntegrity: incompeteAI Count {0}", _incompleteAI.Count));

            TraceLog.Write(string.Format("ReportIntegrity: notInService Count {0}", _notInService));

            // The airport cache may not exist yet, so its count is logged only when it does.
            if (_cacheManager.airports != null)
            {
                TraceLog.Write(string.Format("ReportIntegrity:  Airport Cache Count {0}", _cacheManager.airports.GetCount()));
            }
            
        }

        /// <summary>
        /// Returns the number of duplicate flights being managed within Traffic Board.  This number should normally stay low.
        /// </summary>
        /// <returns></returns>
        private string GetDuplicateCount()
        {
            // Returns a string, not a number, because the result goes straight into the trace log
            // and into a text box on the settings dialog.
            string selectString = string.Format("{0} = TRUE", AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE.ToString());
            DataRow[] duplicateFlights = _aiDataTable.Select(selectString);

            return duplicateFlights.Length.ToString();
        }

        /// <summary>
        /// Executes a consistency check against _scheduleAssociations and reports a count of unmatched entried in the Trace Log.
        /// </summary>
        private void VerifyScheduleAssociations()
        {
            // Checks both directions. First, every association must point at a row whose
            // scheduleId matches it. Then every eligible row must have an association pointing
            // back at it.
            TraceLog.Write("> VerifyScheduleAssoications");

            foreach (KeyValuePair<UInt32,UInt32> x in _scheduleAssociations)
            {

                // The user aircraft and predicted flights have no row to check against, so they
                // are only logged here. Here the predicted range includes PREDICTED_AI_END_ID.
                if (x.Value == FS_USER_ID)
                {
                    TraceLog.Write(string.Format("VerifyScheduleAssociations: SPOT User Aircraft for schedule id {0}, fsObjectId #{1}#", x.Key, x.Value));
                }
                else if (x.Value >= FlightIdRange.PREDICTED_ID_MIN && x.Value <= FlightIdRange.PREDICTED_ID_MAX)
                {
                    TraceLog.Write(string.Format("VerifyScheduleAssociations: SPOT Predidcted Flight for schedule id {0}, fsObjectId #{1}#", x.Key, x.Value));
                }
                else
                {
                    // Any other id must be present in the table. If it is not, the association is
                    // left over from a flight that has gone.
                    DataRow aircraft = _aiDataTable.Rows.Find(x.Value);

                    if (aircraft == null)
                    {
                        TraceLog.Write(string.Format("VerifyScheduleAssociations: SPOT Flight missing for schedule id {0}, fsObjectId #{1}#", x.Key, x.Value));
                    }
                    else
                    {

                        InternalData flightData = (InternalData)aircraft[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                        // Flights operated now, on approach or departure, and flights not in
                        // service are reported, not compared. Only the remaining flights are
                        // expected to carry the association's schedule id.
                        if (flightData.stbOperatedFlight == STB_OPERATED_TYPE.APPROACH_NOW)
                        {
                            TraceLog.Write(string.Format("VerifyScheduleAssociations: SPOT STB Approach Now flight for schedule id {0}, fsObjectId #{1}#", x.Key, x.Value));
                        }
                        else if (flightData.stbOperatedFlight == STB_OPERATED_TYPE.DEPART_NOW)
                        {
                            TraceLog.Write(string.Format("VerifyScheduleAssociations: SPOT STB Depart Now flight for schedule id {0}, fsObjectId #{1}#", x.Key, x.Value));
                        }
                        else if (flightData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.NOT_IN_SERVICE)
                        {
                            TraceLog.Write(string.Format("VerifyScheduleAssociations: SPOT Not In Service flight for schedule id {0}, fsObjectId #{1}#", x.Key, x.Value));
                        }
                        else if (flightData.scheduleId != x.Key)
                        {
                            TraceLog.Write(string.Format("VerifyScheduleAssociations: SPOT Schedule Id Mismatch for association schedule id {0}, fsObjectId #{1}#, flight schedule id {2}.", x.Key, x.Value, flightData.scheduleId));
                        }                        
                    }
                }
            }


            // Check the other way around.  Check that each association exists.

            foreach (DataRow aircraft in _aiDataTable.Select())
            {
                uint fsObjectId = (uint)aircraft[(Int32)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                // Skips the same cases as the first pass, so the two passes judge the same set of
                // flights.
                if (fsObjectId != FS_USER_ID &&
                    (fsObjectId < FlightIdRange.PREDICTED_ID_MIN || fsObjectId > FlightIdRange.PREDICTED_ID_MAX))
                {
                    InternalData flightData = (InternalData)aircraft[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                    // A scheduleId of 0 means the flight has no schedule, so there is nothing to
                    // look up.
                    if (flightData.stbOperatedFlight != STB_OPERATED_TYPE.APPROACH_NOW &&
                        flightData.stbOperatedFlight != STB_OPERATED_TYPE.DEPART_NOW &&
                        flightData.normalisedDepartureState != NORMALISED_DEPARTURE_STATE.NOT_IN_SERVICE &&
                        flightData.scheduleId != 0)
                    {
                        uint associatedFsObjectId;

                        if (!_scheduleAssociations.TryGetValue(flightData.scheduleId, out associatedFsObjectId))
                        {
                            TraceLog.Write(string.Format("VerifyScheduleAssociations: SPOT Association missing for ScheduleId {0}, fsObjectId #{1}#.",flightData.scheduleId, fsObjectId));
                        }
                        else
                        { 
                            // Both halves of the pair must agree. An association found under the
                            // right schedule id but pointing at another object is still reported.
                            if(associatedFsObjectId != fsObjectId)
                            {
                                TraceLog.Write(string.Format("VerifyScheduleAssociations: SPOT FsObjectId Mismatch for schedule id {0}, fsObjectId #{1}#, associatedObjectId #{2}#.",flightData.scheduleId,fsObjectId,associatedFsObjectId));
                            }
                        }
                    }
                }

            }

            TraceLog.Write("< VerifyScheduleAssoications");
        }

        /// <summary>
        /// Executes a consistency check against flights and airports caches and reports any unmatched entries to the Trace Log
        /// </summary>
        private void CheckAirportCounts()
        {
            TraceLog.Write("> CheckAirportCounts");

            // Builds per-airport totals from the flight rows alone. These totals are then compared
            // with the counters held by the airport cache.
            Dictionary<String, AirportCount> departuresArrivals = new Dictionary<string, AirportCount>();

            // Count the arrivals and departures from all flights
            string expression = "({0} >= {1} AND {2} <= {3}) OR {4} = {5}";
            // Counts materialised flights and the user aircraft, and nothing else. Both range
            // bounds are inclusive here.
            string selectString = String.Format(expression, AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, FlightIdRange.AI_MIN, AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, FlightIdRange.AI_MAX, AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, FS_USER_ID);
            DataRow[] flightSet = _aiDataTable.Select(selectString);


            foreach (DataRow flight in flightSet)
            {
                String arrivalsKey = null;
                String departuresKey = null;

                // A DBNull code leaves the key null, and that airport is skipped below.
                if (flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] != DBNull.Value)
                {
                    // A flight's departure code is counted under arrivals, and its arrival code
                    // under departures. For example, a row with DEPARTURE_CODE "X" and
                    // ARRIVAL_CODE "Y" adds one arrival to "X" and one departure to "Y". The cache
                    // counters are compared on the same terms.
                    arrivalsKey = (string)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
                }

                if (flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] != DBNull.Value)
                {
                    departuresKey = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                }

                // Empty codes are skipped as well as nulls, so they never become dictionary keys.
                if (!String.IsNullOrEmpty(departuresKey))
                { 
                    AirportCount counter;

                    if (departuresArrivals.TryGetValue(departuresKey, out counter))
                    {
                        counter.departures++;
                    }
                    else
                    {
                        // A new counter starts at zero, so one increment records this first
                        // flight.
                        counter = new AirportCount();
                        counter.departures++;
                        departuresArrivals.Add(departuresKey, counter);
                    }
                }

                if (!String.IsNullOrEmpty(arrivalsKey))
                {
                    AirportCount counter;

                    if (departuresArrivals.TryGetValue(arrivalsKey, out counter))
                    {
                        counter.arrivals++;
                    }
                    else
                    {
                        counter = new AirportCount();
                        counter.arrivals++;
                        departuresArrivals.Add(arrivalsKey, counter);
                    }
                }                
            }

            // For every flights that are on the board, confirm that airport counts are correct
            foreach (KeyValuePair<string, AirportCount> ap in departuresArrivals)
            {
                // Looks up each airport with the second argument false. This assumes every airport
                // seen on a flight is already in the cache.
                Airport airport = _cacheManager.airports.Get(ap.Key,false);

                if (airport.arrivalsCount != ap.Value.arrivals || airport.departuresCount != ap.Value.departures)
                {
                    TraceLog.Write(string.Format("CheckAirportCounts: SPOT1 Mismatch: Airport {0}, Flight Arrivals {1}, Airport Arrivals {2}, Flight Departures {3}, Airport Departures {4}", ap.Key, ap.Value.arrivals, airport.arrivalsCount, ap.Value.departures, airport.departuresCount));
                }
            }

            // For airports set up in the cache, confirm that counts match
            if (_cacheManager.airports != null)
            {
                List<String> cachedAirportsNoLongerNeeded = new List<string>();

                // Checks in the reverse direction: every cached, non-special airport must have
                // flights on the board.
                foreach (KeyValuePair<String,Airport> ap in _cacheManager.airports.GetAirports())
                {
                    // Skip special airports
                    if (!ap.Value.IsSpecial())
                    {
                        AirportCount counter;

                        if (!departuresArrivals.TryGetValue(ap.Key, out counter))
                        {
                            TraceLog.Write(string.Format("CheckAirportCount: SPOT Airport {0} is cached, but no flights are on the board.  Removing from cache",ap.Key));
                            // Removals are collected and applied after the loop, because changing
                            // the cache while enumerating GetAirports() could break the
                            // enumeration.
                            cachedAirportsNoLongerNeeded.Add(ap.Key);
                        }
                        else if (counter.arrivals != ap.Value.arrivalsCount || counter.departures != ap.Value.departuresCount)
                        {
                            TraceLog.Write(string.Format("CheckAirportCounts: SPOT2 Mismatch: Airport {0}, Flight Arrivals {1}, Airport Arrivals {2}, Flight Departures {3}, Airport Departures {4}", ap.Key, counter.arrivals, ap.Value.arrivalsCount, counter.departures, ap.Value.departuresCount));
                        }
                    }
                }

                foreach (String apToRemove in cachedAirportsNoLongerNeeded)
                {
                    // Removal goes through CacheManager.Instance, while the loop above reads
                    // _cacheManager.
                    CacheManager.Instance.airports.RemoveFromCache(apToRemove);
                }
            }

            TraceLog.Write("< CheckAirportCounts");
        }



        #endregion

        /// <summary>
        /// When settings are changed, this function updates the display of the flight view.  Examples of use are changing the airline
        /// (to rename the airline) or changing the way departures/arrivals states are rendered either because of settings changes or
        /// because of a change of language.
        /// </summary>
        /// <param name="updateAircraft">Only change the aircraft data</param>
        /// <param name="updateAirlines">Only change the airline data</param>
        /// <param name="updateStates">Only change the state data</param>
        private void UpdateTableText(bool updateAircraft, bool updateAirlines, bool updateStates)
        {

            // The format call is skipped when tracing is off, so it costs nothing on every
            // settings change.
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("UpdateTableText: Aircraft={0}, Airlines={1}, States={2}", updateAircraft, updateAirlines, updateStates));
            }            

            // Every row is rewritten, whatever its flight category. The three flags choose which
            // columns are recalculated.
            DataRow[] flightSet = _aiDataTable.Select();

            foreach (DataRow row in flightSet)
            {
                InternalData flightData = (InternalData)row[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                if (updateAircraft)
                {
                    // Shows the configured override name for the simulator aircraft title.
                    row[(Int32)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = _aircraftDB.OverrideName(flightData.fsAircraftName);
                }

                if (updateAirlines)
                {
                    string lookup;

                    // Override callsigns will render in preference to the matched airline code
                    if (row[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] != System.DBNull.Value && _callSignOverridesDatabase.TryGetValue((string)row[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME],out lookup))
                    {
                        UpdateAirlineLogoCache(lookup);
                        row[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = lookup;
                    }
                    else
                    {
                        // With no usable override, the existing ICAO code is the lookup key. This
                        // cast assumes the column is never DBNull.
                        lookup = (string)row[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
                    }

                    FSObjects.Airline.CONFIGURATION_DATA airlineLookup;

                    // Try to find the aircraft type from the airline code
                    if (_airlineDatabase.TryGetValue(lookup, out airlineLookup))
                    {
                        row[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = airlineLookup.publicAirlineName;

                        // The internal data for flights that are missing from the database may have to be recalculated.
                        flightData.flightType = airlineLookup.flightType;

                        row[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = FormatFlightCode(airlineLookup.flightType, airlineLookup.iataCode, flightData.fsFlightNumber);
                    }
                    else
                    {
                        // If we don't have the airline in our database, just write out the ICAO code, keeping in mind it may be an override for a normal airline code.
                        row[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = lookup;

                        // The internal data for flights that are missing from the database may have to be recalculated.
                        string unused1, unused2;
                        FSObjects.Aircraft.FLIGHT_TYPE flightType;

                        // With no airline record, the flight type is derived from the code and the
                        // aircraft name. The flight number then uses the configured default prefix
                        // instead of an IATA code.
                        EvaluateFlightData(lookup, flightData.fsAircraftName, null, out unused1, out unused2, out flightType);
                        row[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = FormatFlightCode(flightType, _config.defaultFlightPrefix, flightData.fsFlightNumber);
                        flightData.flightType = flightType;
                    }
                }

                // These things change regardless of configuration.  Include these checks for when things change, but not when commands are repeated.
                if (updateStates || updateAirlines)
                {
                    // Uses the flight type just recalculated above, when airlines were updated.
                    FSObjects.Aircraft.FLIGHT_TYPE flightType = flightData.flightType;

                    // Render arrival data
                    if (flightData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.LANDED))
                    {
                        string remarks = (string)row[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];

                        // A ':' in the remarks means a time is shown after the state text. The
                        // time is kept, and only the state word is re-translated.
                        if (remarks.Contains(":"))
                        {
                            // If we are showing time, we must have landed
                            string stateTime = remarks.Substring(remarks.Length - DEPARTURES_STATE_TIME_STRING_LEN);
                            row[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = string.Format("{0} {1}", TranslateArrivalState(flightData.normalisedArrivalState, flightType), stateTime);
                        }
                        else
                        {
                            row[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(flightData.normalisedArrivalState, flightType);
                        }
                    }
                    else
                    {
                        row[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(flightData.normalisedArrivalState, flightType);
                    }

                    // Render departure data
                    if (flightData.normalisedDepartureState.Equals(NORMALISED_DEPARTURE_STATE.CLOSED) ||
                        flightData.normalisedDepartureState.Equals(NORMALISED_DEPARTURE_STATE.FINAL_CALL) ||
                        flightData.normalisedDepartureState.Equals(NORMALISED_DEPARTURE_STATE.DEPARTED))
                    {
                        string remarks = (string)row[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];

                        if (remarks.Contains(":"))
                        {
                            // If we are showing time, we must have departed successfully
                            string stateTime = remarks.Substring(remarks.Length - DEPARTURES_STATE_TIME_STRING_LEN);
                            row[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = string.Format("{0} {1}", TranslateDepartureState(flightData.normalisedDepartureState, flightType), stateTime);
                        }
                        else
                        {
                            row[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(flightData.normalisedDepartureState, flightType);
                        }
                    }
                    else
                    {
                        row[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(flightData.normalisedDepartureState, flightType);
                    }
                }
            }

        }

        #region SETTINGS

        /// <summary>
        /// Raised when the Configure button is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the dialog with no particular table or object preselected.
            SettingsDialogue(SettingsNotebook.TEXT_TABLES.NO_VALUE,null);
        }

        private void SettingsDialogue(SettingsNotebook.TEXT_TABLES tableType, string objectKey)
        {
            // When configuring, make sure that the flight lists are preserved in settings
            if (_upperView.listType != VIEW_CONTEXT.NO_VALUE)
            {
                _liveSettings.CopyViewToSettings(_upperView);
            }

            if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE)
            {
                _liveSettings.CopyViewToSettings(_lowerView);
            }

            // Create a clone of the active settings which will be the basis for changes
            StbSettings configuring = _liveSettings.Clone();

            SettingsNotebook stbSettings = new SettingsNotebook(configuring, _aircraftDB, _airlineDatabase, _columnHeadingText, _stateTranslations, _callSignOverridesDatabase, tableType, objectKey);

            // Size of the screen that traffic board occupies
            Rectangle screenSize = Screen.FromControl(this).Bounds;

            // Maximise the notebook if it won't fit on the screen
            if (stbSettings.MaximumSize.Height > screenSize.Height | stbSettings.MaximumSize.Width > screenSize.Width)
            {
                stbSettings.WindowState = FormWindowState.Maximized;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("SettingsDialogue: ScreenSize:{0}, NotebookMax:{1}, State:{2}",screenSize,stbSettings.MaximumSize,stbSettings.WindowState));
            }

            // The board is taken off top-most so it cannot cover the modal dialog. The old value
            // is kept so that cancelling can restore it.
            bool preConfigTopMost = this.TopMost;
            this.TopMost = false;

            // temporarily clear FS key mappings, they will be
            // restored to the live settings after the user has finished adjusting settings
            ClearFsKeyMappings(_liveSettings);

            stbSettings.FSAICount.Text = _aiAircraftCount.ToString();
            // Aircraft operated by this board are the sum of the "now" and "warp" counts.
            int stbOperatedAircraft = _stbNowAircraft + _stbWarpAircraft;
            stbSettings.STBOperatedAircraftControl.Text = stbOperatedAircraft.ToString();
            stbSettings.STBFlightCount.Text = _aiDataTable.Rows.Count.ToString();


            if (_cacheManager.airports != null)
            {
                stbSettings.AirportCount.Text = _cacheManager.airports.GetCount().ToString();
                stbSettings.CacheHitCount.Text = _cacheManager.airports.CacheHits.ToString();
                stbSettings.CacheMissCount.Text = _cacheManager.airports.CacheMisses.ToString();
                stbSettings.CacheDeletionsCount.Text = _cacheManager.airports.CacheDeletions.ToString();
            }                      

            stbSettings.DuplicateFlightsControl.Text = GetDuplicateCount();

            stbSettings.ut2Callbacks.Text = _ut2Callbacks.ToString();
            stbSettings.ut2LastCallback.Text = _ut2LastCallBackTime;
            stbSettings.ut2DroppedPackets.Text = _ut2DroppedCallbacks.ToString();
            stbSettings.ut2StateControl.Text = _ut2ComState.ToString();

            // Get the client version only from loaded assemblies
            foreach (Assembly check in Thread.GetDomain().GetAssemblies())
            {
                if (check.FullName.StartsWith("Microsoft.Flight") || check.FullName.StartsWith("BeatlesBlog.SimConnect"))
                {
                    string[] assemblyName = check.FullName.Split(',');
                    string[] assemblyVersion = assemblyName[0].Split('.');
                    string[] v = assemblyName[1].Split('=');

                    stbSettings.FSClientVersion.Text = String.Format("{0} {1}", assemblyVersion[0], v[1]);
                }
            }

            // Version number of the SimConnect instance running on the Server (probably server) box
            stbSettings.FSServerVersion.Text = _fsVersion;

            stbSettings.MTBVersion.Text = VRMF.getVersion().ToString();

            // Settings are applied to the form before state is reset. ResetStateVariables then
            // clears the change flags that this filling-in may have set.
            stbSettings.ApplySettingsToForm();
            stbSettings.ApplyNLSToForm();

            stbSettings.ResetStateVariables();
            

            if (_restartStb)
            {
                stbSettings.SetFSReconnectState(SettingsNotebook.TB_ACTION_REQUIRED.RESTART_TB);
            }

            // Modal. Everything below runs only after the dialog has closed.
            stbSettings.ShowDialog(this);

            // Change flags are acted on before checking for a commit, so text edited in the dialog
            // is redrawn even when the user cancels.
            if (stbSettings.AircraftDataHasChanged || stbSettings.AirlinesDataHasChanged || stbSettings.ArrivalDataHasChanged || stbSettings.DepartureDataHasChanged || stbSettings.CallsignOverridesHasChanged)
            {
                UpdateTableText(stbSettings.AircraftDataHasChanged, stbSettings.AirlinesDataHasChanged || stbSettings.CallsignOverridesHasChanged, stbSettings.ArrivalDataHasChanged || stbSettings.DepartureDataHasChanged);
            }

            if (stbSettings.HeadersDataHasChagned)
            {
                 ApplyColumnHeadingTranslations();
            }

            if (!stbSettings.ChangesCommitted)
            {
                // Take credit for unsaved edits made by the communications portions of this form
                if (!stbSettings.getCommittedSettings().unSavedValues && _liveSettings.unSavedValues)
                {
                    _liveSettings.unSavedValues = false;
                }

                if (stbSettings.AircraftDataHasChanged || stbSettings.AirlinesDataHasChanged || stbSettings.ArrivalDataHasChanged || stbSettings.DepartureDataHasChanged || stbSettings.CallsignOverridesHasChanged)
                {
                    UpdateTableText(stbSettings.AircraftDataHasChanged, stbSettings.AirlinesDataHasChanged || stbSettings.CallsignOverridesHasChanged, stbSettings.ArrivalDataHasChanged || stbSettings.DepartureDataHasChanged);
                }

                // Restore the previous topmost state
                TopMost = preConfigTopMost;

                // Restore the old culture from the backup copy
                Language.setCulture(_liveSettings.languageCode);
            }
            else
            {
                StbSettings liveSettings = stbSettings.getCommittedSettings();

                // Predictions are re-evaluated only while the simulator is flying. Otherwise only
                // the settings are replaced below.
                if (stbSettings.predictionChanged && _fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING)
                {
                    // A couple of settings are not available for external change, make sure they are not randomly applied to the running application
                    _liveSettings.displayMode = liveSettings.displayMode;
                    _liveSettings.predictionPeriod = liveSettings.predictionPeriod;

                    // Evaluate the effect of setting changes on predicted aircraft if we are flying
                    if (liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
                    {
                        PredictFlights(null);
                    }
                    else
                    {
                        // Turning off predictions, removing predictions.  This must happen after the evaluation functions
                        // because the instance in that context is an older one required for comparison
                        RemovePredictedFlights(true, false);
                    }
                }

                // The committed copy becomes live here. Every call after this point reads the new
                // settings.
                _liveSettings = liveSettings;

                // This sets the flight filter and schedules a data refresh
                ReapplyFilter();

                ApplyCulture();

                // ApplyGUISetting will call ConfigureVerticalScroll();
                ApplyGUISettings();

                ConfigureDataContextCtrls();

                // If the user has changed the airline database, an
                // update of the columns based on it's contents is required.
                // This function will not do anything if the database was not changed.
                ConfigureColumns(_upperView);
                ConfigureColumns(_lowerView);

                SetConnectionState(_fsConnectionState);

                // Check that the presentation of the airport details is enabled or disabled
                ShowAirportDetails();

                // Force a refresh of the auto-airport state - permitted type of selection may have changed
                SetAutoAirportIndicator();

            }

            // Write out temporarily cleared FS key mappings to the live settings
            MapFsKeysToTB();

            // Runs on both paths, so the selected airport is refreshed against whatever settings
            // are now live.
            UpdateUserSelectedAirport(_selectedAirportCode, true, true);
            SetUserFlightControlIndicator();

            // A restart request is sticky. It is only ever set to true here, never cleared.
            if (stbSettings.restartStb)
            {
                _restartStb = true;
                SetStbRestartRequired();
            }

            stbSettings = null;

            // Forces a collection after the dialog is released, so the resources held by the large
            // settings form are reclaimed promptly.
            GC.Collect();
        }

        /// <summary>
        /// Sets the fonts for the main traffic board controls
        /// </summary>
        private void SetSmallTextFont()
        {
            ArrivalsControl.Font = _liveSettings.rbiFont;
            DeparturesControl.Font = _liveSettings.rbiFont;
            SplitAD.Font = _liveSettings.rbiFont;
            SplitDA.Font = _liveSettings.rbiFont;
            ConnectButton.Font = _liveSettings.rbiFont;
            PreviousButton.Font = _liveSettings.rbiFont;
            NextButton.Font = _liveSettings.rbiFont;
            UserAircraftInUseLabel.Font = _liveSettings.rbiFont;
            Com1InUseLabel.Font = _liveSettings.rbiFont;
            AIRoundPendingLabel.Font = _liveSettings.rbiFont;
            AutoAirportSelectLabel.Font = _liveSettings.rbiFont;
            UserFlightController.Font = _liveSettings.rbiFont;
            PageCounter.Font = _liveSettings.rbiFont;
            MessageControl.Font = _liveSettings.msgBoxFont;
        }

        /// <summary>
        /// Sets the fonts and other settings for flight table display
        /// </summary>
        private void SetFlightDisplayConfig()
        {
            // Parse and set the colours;
            this.BackColor = _liveSettings.boardBackColour;

            DataGridViewCellStyle row1Style = new DataGridViewCellStyle();
            row1Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row1Style.Font = _liveSettings.rowTextFont;
            row1Style.ForeColor = _liveSettings.rowTextColour;
            row1Style.BackColor = _liveSettings.row1BackColour;
            // Selection colours are the row colours swapped, so a selected row shows in inverted
            // colours.
            row1Style.SelectionForeColor = _liveSettings.row1BackColour;
            row1Style.SelectionBackColor = _liveSettings.rowTextColour;

            DataGridViewCellStyle row2Style = new DataGridViewCellStyle();
            row2Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row2Style.Font = _liveSettings.rowTextFont;
            row2Style.ForeColor = _liveSettings.rowTextColour;
            row2Style.BackColor = _liveSettings.row2BackColour;
            row2Style.SelectionForeColor = _liveSettings.row2BackColour;
            row2Style.SelectionBackColor = _liveSettings.rowTextColour;

            // Allow transients to create all the columns for upper and lower grids
            // which will allow us to unconditiionally access them later.
            upperGrid.RowsDefaultCellStyle = row1Style;
            upperGrid.AlternatingRowsDefaultCellStyle = row2Style;
            lowerGrid.RowsDefaultCellStyle = row1Style;
            lowerGrid.AlternatingRowsDefaultCellStyle = row2Style;
        }

        /// <summary>
        /// Sets column header style for the flight tables
        /// </summary>
        private void SetColumnHeaderDisplayConfig()
        {
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            columnHeaderStyle.Font = _liveSettings.columnHeadingFont;
            columnHeaderStyle.ForeColor = _liveSettings.columnHeadingColour;
            columnHeaderStyle.BackColor = _liveSettings.flightHeadingBackColour;
            // Wrapping lets long translated headings use more than one line instead of being
            // clipped.
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;

            upperGrid.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            lowerGrid.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
        }

        /// <summary>
        /// Sets up the Clock Date/Time Header, Airport Name & Logo style
        /// </summary>
        private void SetBoardHeaderDisplayConfig()
        {
            BoardTimeNow.ForeColor = _liveSettings.boardHeadingColour;
            BoardDateNow.ForeColor = _liveSettings.boardHeadingColour;
            BoardHeaderText.Font = _liveSettings.boardHeadingFont;
            BoardHeaderText.ForeColor = _liveSettings.boardHeadingColour;
            BoardTimeNow.BackColor = _liveSettings.boardBackColour;
            BoardHeaderText.BackColor = _liveSettings.boardBackColour;
            BoardDateNow.Font = _liveSettings.fsDateFont;
            BoardTimeNow.Font = _liveSettings.fsTimeFont;
        }

        /// <summary>
        /// Sets style for the cycle buttons
        /// </summary>
        private void SetButtonDisplayConfiguration()
        {
            // Vertical choice
            PreviousButton.UseVisualStyleBackColor = _config.buttonUseVisualStyleBackColor;
            NextButton.UseVisualStyleBackColor = _config.buttonUseVisualStyleBackColor;

            if (!_config.buttonUseVisualStyleBackColor)
            {
                // Only the first three bytes are used, as red, green and blue. Color.FromArgb with
                // three arguments gives an opaque colour. The string must convert to at least
                // three bytes.
                byte[] ctrlBackColor = ConvertStringToBytes(_config.buttonBackColor);
                Color backColor = Color.FromArgb(ctrlBackColor[0], ctrlBackColor[1], ctrlBackColor[2]);
                PreviousButton.BackColor = backColor;
                NextButton.BackColor = backColor;
            }
        }

        /// <summary>
        /// Sets all GUI controls to the styles indicated in the settings file, and adjusts the size and layout of the controls to take account
        /// of changes in the settings.
        /// </summary>
        private void ApplyGUISettings()
        {
            // Ensure that non-flight rows are carried forward
            _liveSettings.CopySettingsToView(_upperView);
            _liveSettings.CopySettingsToView(_lowerView);

            // Always-on-top comes from the settings, which replaces any value held over from
            // before the dialog.
            TopMost = _liveSettings.alwaysOnTopValue;
            AirportSelectionControl.Font = _liveSettings.airportSelectionFont;

            // Makes the groove visible
            splitContainer1.Panel2.BackColor = _liveSettings.controlsBackColour;

            // Causes the GROUP_MARGIN to adjust by the size of the scroll bar
            ConfigureVerticalScroll();

            SetFlightDisplayConfig();
            SetSmallTextFont();
            SetColumnHeaderDisplayConfig();
            SetBoardHeaderDisplayConfig();
            SetButtonDisplayConfiguration();

            // Set the airport logo size
            BoardAirportLogo.Size = new Size((int)_liveSettings.airportLogoWidth, (int)_liveSettings.airportLogoHeight);

            // Set the row height and the airline logo size based on the contents of the settings
            DataGridViewRow upperRow = upperGrid.RowTemplate;
            // The row height is set from the airline logo height, so each logo fits in one row.
            upperRow.Height = (int)_liveSettings.airlineLogoHeight;

            DataGridViewRow lowerRow = lowerGrid.RowTemplate;
            lowerRow.Height = (int)_liveSettings.airlineLogoHeight;

            // The flight details column holds the logo, so its width follows the logo width.
            upperGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO].Width = (int)_liveSettings.airlineLogoWidth;
            lowerGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO].Width = (int)_liveSettings.airlineLogoWidth;

            // Apply the board transparency
            Opacity = (double)_liveSettings.transparency;

            // Indicator controls move about the screen depending on settings
            SetIndicatorPosition();

            // Last step is to reformat the height of the main grid.
            if (_liveSettings.autoLayout)
            {
                int topTop = LayoutTop();
                int botBottom = LayoutBottom();
                // Stretches the grid to fill the space between the top and bottom layout edges,
                // less the margin. For example, a top of 100, a bottom of 700 and a margin height
                // of 20 give 580.
                int newGridHeight = botBottom - topTop - GROUP_MARGIN.Height;
                splitContainer1.Size = new Size(splitContainer1.Size.Width, newGridHeight);
            }


        }
        #endregion

        /// <summary>
        /// Requests that the SimConnect/FSUipc layers deactivate AIROUND View on the server.
        /// AIROUND turns off when the server receives an AIRROUND_IN_USE false state message
        /// on shared data from the client instance of TB.  The client requests the server instance
        /// of TB to change its state because sending a Sim Event to an opened FS Instance has
        /// a unpredictable computing cost associated with waiting for the event to be accepted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReturnToCockpitView(object sender, EventArgs e)
        {
            // Uses the server's AI-round view only when the server offers it and it is not
            // disabled. Otherwise it falls back to activating the cockpit camera directly.
            if (_STBServerAIRoundAvailable && !_config.disableAIRoundViewAI)
            {
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_OFF, 0);
            }
            else
            {
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.ACTIVATE_COCKPIT_CAMERA, 0);
            }
        }

        /// <summary>
        /// Opens a modal details dialog for the flight currently selected on the board.
        /// </summary>
        private void ViewFlightDetails(object sender, EventArgs e)
        {
            // The selected flight may have left the table since it was clicked. A null result asks
            // the user to refresh instead of opening an empty dialog.
            DataRow aiObject = _aiDataTable.Rows.Find(_selectedObjectID);
            
            if (aiObject == null)
            {
                // Perfect storm scenario.
                Language.Dialogue(Language.STRING_KEYS.STBQC_REFRESH_BOARD);
            }
            else
            {
                
                InternalData flightData = (InternalData)aiObject[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                Form detailsWindow = new FlightDetailsForm();
                // Computed for every flight but used only for BGL schedules. UT2 schedules pass
                // the schedule id itself, and every other schedule type passes 0 with no next or
                // previous flights.
                uint flightPlanId = FlightPlan.ToFlightPlanId(flightData.scheduleId);

                if (flightData.scheduleType == SCHEDULE_TYPE.BGL)
                {
                    PopulateAircraftDetails((FlightDetailsForm)detailsWindow, aiObject, flightPlanId);
                    PopulateNextBglFlightDetails((FlightDetailsForm)detailsWindow, aiObject, flightPlanId);
                    PopulatePreviousFlightDetails((FlightDetailsForm)detailsWindow, aiObject, flightPlanId);
                }                
                else if(flightData.scheduleType == SCHEDULE_TYPE.UT2)
                {
                    PopulateAircraftDetails((FlightDetailsForm)detailsWindow, aiObject, flightData.scheduleId);
                    PopulateNextUt2FlightDetails((FlightDetailsForm)detailsWindow, aiObject);
                    PopulatePreviousUt2FlightDetails((FlightDetailsForm)detailsWindow, aiObject);
                }
                else
                {
                    PopulateAircraftDetails((FlightDetailsForm)detailsWindow, aiObject, 0);
                }

                detailsWindow.ShowDialog(this);
            }




        }
    }
}
