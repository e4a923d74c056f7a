namespace Traffic_Board
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Data;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using FSObjects;
    using Simulator;
    using StbSimConnect;
    using Ut2Interface;
    using STB.SharedComponents;
    using Ut2SqliteInterface;
    using StbExeConfiguration;

    public abstract partial class TrafficBoard : Form
    {
        /// <summary>
        /// Add predicted flights to the AI flights table.
        /// </summary>
        /// <param name="theAirport">the associated Airport</param>
        /// <param name="data">schedule book entry</param>
        /// <param name="state">internal state</param>
        private void AddPredictedAiFlight (Airport theAirport, FlightSchedule.BOARD_DATA data, string state)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> AddPredictedAiFlight: Adding {0} to {1}", data, theAirport));
            }

            // Fix for infinite spawning loop code CTD
            if (_aiDataTable.Rows.Contains(data.scheduleId) == true)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< AddPredictedAiFlight: SPOT Predicted Flight schedule {0} already exists at airport {1}", data.scheduleId, theAirport));
                }
                // Leave the function early
                return;
            }

            // Construct the row and add it to the AI flight table
            DataRow aiFlight = _aiDataTable.NewRow();

            // Construct the internal data packet and add it to the row.
            Flights.InternalData internalData = new FSObjects.Flights.InternalData();
            aiFlight[33] = internalData;

            // Get the x_ping callsign, construct the sim aircraft type and populated the internal data with schedule type information. 
            string callSign = null;
            // Schedule ids from 3000000000 to 3499999999 are taken as simulator-scheduled flights
            // and ids from 3500000000 to 3999999999 as UT2 flights. An id outside both ranges sets
            // no schedule type here and leaves callSign null.
            if ((data.scheduleId >= 3000000000) && (data.scheduleId <= 3499999999))
            {
                internalData.scheduleType  = Flights.SCHEDULE_TYPE.FsScheduled;
                internalData.fsAircraftName= data.flightPlan.aircraftType;
                callSign                   = NormaliseCallSign(data.flightPlan.callsign, internalData.fsAircraftName, data.flightPlan.aircraftTitle, data.tailReg);
            }
            else if ((data.scheduleId >= 3500000000) && (data.scheduleId <= 3999999999))
            {
                internalData.scheduleType  = Flights.SCHEDULE_TYPE.UT2Scheduled;
                internalData.ut2Database   = data.ut2Database;

                if (data.flightPlan.callsign == data.tailReg)
                {
                    // in UT2 the callsign and tail registration are the same
                    callSign = NormaliseCallSign(internalData.fsAircraftName, internalData.fsAircraftName, data.flightPlan.aircraftTitle, data.tailReg);
                }
                else
                {
                    callSign = NormaliseCallSign(data.flightPlan.callsign, internalData.fsAircraftName, data.flightPlan.aircraftTitle, data.tailReg);
                }
                Ut2SqliteData.ID_MAP idMap  = _ut2Database.GetScheduleIdMap(data.ut2Database);
                // Column 36 holds the id relative to the start of this UT2 database's id range.
                // For example, with idMap.start 3500000000 and scheduleId 3500000042 it stores 42.
                aiFlight[36]                = data.scheduleId-idMap.start;
                internalData.prevUT2DbId    = (int)data.flightPlan.prevId;
                internalData.nextUT2DbId    = (int)data.flightPlan.nextId;

                if (data.ut2ScheduleRepeat == FsScaledTime.REPEAT_PERIOD.everyDay)
                {
                    internalData.ut2ScheduleType= Flights.UT2_SCHEDULE_TYPE.DailyScheduled;
                }
                else if (data.ut2ScheduleRepeat == FsScaledTime.REPEAT_PERIOD.everyMonth)
                {
                    internalData.ut2ScheduleType= Flights.UT2_SCHEDULE_TYPE.MonthlyScheduled;
                }
                else
                {
                    // Only daily and monthly UT2 repeats are accepted. Any other period throws
                    // before the row is added, so nothing is written to the table.
                    throw new InvalidOperationException(string.Format("Invalid UT2 repeat period in predicted flight {0}", data));
                }
            }
            internalData.fsAircraftName = data.flightPlan.aircraftType;

            // Construct the sim aircraft type and publish to the table
            if (internalData.fsAircraftName != null)
            {
                // Publish the displayable name back into the table column.
                string overriddenName = _aircraftDB.OverrideName(internalData.fsAircraftName);

                if(_liveSettings.foldToUpperCase)
                {
                   aiFlight[14] = overriddenName.ToUpper();
                }
                else
                {
                   aiFlight[14] = overriddenName;
                }
            }

            // Decode the airline name, the flight type  and the callsign (with the airline stripped)
            Airline.CONFIGURATION_DATA configurationData = GetAirlineData(callSign, internalData.fsAircraftName, data.tailReg);

            // Write the airline name values back into the table
            if(_liveSettings.foldToUpperCase)
            {
               aiFlight[3] = configurationData.publicAirlineName.ToUpper();
            }
            else
            {
               aiFlight[3] = configurationData.publicAirlineName;
            }

            // Extract other flight components from the flight plan.
            string localAirlineCode= configurationData.iataCode;
            string flightNumber    = data.flightPlan.flightNumber;

            if (flightNumber != null)
            {
                // Check whether the flight number has any overrides.
                int overridePos = flightNumber.IndexOf(',');
                if (overridePos >= 0)
                {
                    // A flight number of the form "AB,123" overrides the airline code with "AB"
                    // and uses "123" as the number. Fields after the second comma are ignored, and
                    // "AB," yields an empty flight number.
                    string[] overrides  = flightNumber.Split(',');
                    localAirlineCode    = overrides[0];
                    flightNumber        = overrides[1];
                }
            }

            string remoteAirportName  = data.remoteAirportName;
            if (remoteAirportName == null)
            {
                if (data.isDeparture == true)
                {
                    Airport remoteAirport = _cacheManager.airports.Get(data.flightPlan.remoteAirport, false);
                    remoteAirportName = remoteAirport.description;
                }
                else
                {
                    Airport remoteAirport = _cacheManager.airports.Get(data.flightPlan.remoteAirport, false);
                    remoteAirportName = remoteAirport.description;
                }
            }

            // Produce the flight ID - flight code plus number.
            string flightCode    = FormatFlightCode(configurationData.flightType, localAirlineCode, flightNumber);

            // Publish to the table
            if(_liveSettings.foldToUpperCase)
            {
               // SPOT requires upper case folding for all alphabetic values.
               aiFlight[5]  = flightCode.ToUpper();
               aiFlight[2]  = callSign.ToUpper();
               aiFlight[15] = data.tailReg.ToUpper();
               aiFlight[25] = data.flightPlan.aircraftTitle.ToUpper();
               aiFlight[24] = Aircraft.getNlsFlightType(configurationData.flightType).ToUpper();
               aiFlight[23] = state.ToUpper();
               aiFlight[9]  = this.TranslateArrivalState(Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED, configurationData.flightType).ToUpper();
               aiFlight[8]  = this.TranslateDepartureState(Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, configurationData.flightType).ToUpper();
               aiFlight[0]  = data.departureClock.display.ToUpper();
               aiFlight[1]  = data.arrivalClock.display.ToUpper();
               if (data.isDeparture == true)
                {
                    // Columns 17 and 7 hold the destination, and 18 and 6 the origin. So for a
                    // departure the remote airport is the destination, and for an arrival it is
                    // the origin. EnforceUserAiSeparation relies on column 17 being the arrival
                    // airport.
                    aiFlight[17] = data.flightPlan.remoteAirport;
                    aiFlight[7]  = remoteAirportName.ToUpper();     
                    aiFlight[18] = theAirport.icaoCode;
                    aiFlight[6]  = theAirport.description.ToUpper();
                }
                else
                {
                    aiFlight[17] = theAirport.icaoCode.ToUpper();    
                    aiFlight[7]  = theAirport.description.ToUpper();
                    aiFlight[18] = data.flightPlan.remoteAirport;
                    aiFlight[6]  = remoteAirportName.ToUpper();
                }
            }
            else
            {
               // No case folding 
               aiFlight[5]  = flightCode;
               aiFlight[2]  = callSign;
               aiFlight[15] = data.tailReg;
               aiFlight[25] = data.flightPlan.aircraftTitle;
               aiFlight[24] = Aircraft.getNlsFlightType(configurationData.flightType);
               aiFlight[23] = state;
               aiFlight[9]  = this.TranslateArrivalState(Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED, configurationData.flightType);
               aiFlight[8]  = this.TranslateDepartureState(Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, configurationData.flightType);
               aiFlight[0]  = data.departureClock.display;
               aiFlight[1]  = data.arrivalClock.display;
               if (data.isDeparture == true)
                {
                    aiFlight[17] = data.flightPlan.remoteAirport;
                    aiFlight[7]  = remoteAirportName;     
                    aiFlight[18] = theAirport.icaoCode;
                    aiFlight[6]  = theAirport.description;
                }
                else
                {
                    aiFlight[17] = theAirport.icaoCode;    
                    aiFlight[7]  = theAirport.description;
                    aiFlight[18] = data.flightPlan.remoteAirport;
                    aiFlight[6]  = remoteAirportName;
                }
            }

            // Update the separate fields in the internal data packet.
            internalData.fsFlightNumber = flightNumber;

            // Update globally visible fields in the table
            aiFlight[16] = data.scheduleId;

            // Fetch the, possibly new, airline logo
            UpdateAirlineLogoCache (callSign);

            // Update the internal data packet.
            internalData.scheduleId     = data.scheduleId;
            // The flight type is kept both in column 35 and in the internal data.
            aiFlight[35]                        = configurationData.flightType;
            internalData.flightType             = configurationData.flightType;
            internalData.normalisedArrivalState = Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED;
            internalData.normalisedDepartureState= Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED;

            internalData.fsState        = "Scheduled";
            internalData.initialFsState = "Scheduled";
            // The sim time zone offset is narrowed to a short.
            internalData.scheduleTimeZone = (short)_simTime.timeZoneOffset;
            aiFlight[21] = data.departureClock.simDay;
            aiFlight[20] = data.departureClock.absoluteTime;
            internalData.departureDaySeconds      = data.departureClock.daySeconds;
            aiFlight[22] = data.arrivalClock.simDay;
            aiFlight[19] = data.arrivalClock.absoluteTime;
            internalData.arrivalDaySeconds        = data.arrivalClock.daySeconds;

            // The row is added only after every column and the internal data have been filled in.
            _aiDataTable.Rows.Add(aiFlight);

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< AddPredictedAiFlight: Added {0}, {1}", FormatFlightDescription(aiFlight), internalData));
            }
        }

        /// <summary>
        /// Callback which is called from the interface component when the
        /// simulator reports a simulation traffic change.
        /// </summary>
        /// <param name="bglAirline">The new value for the bgl airline key</param>
        /// <param name="bglGA">The new value for the bgl general aviation key</param>
        protected void TrafficSettings_SimCallback (uint bglAirline, UInt32 bglGA)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("SimTrafficSettings_Callback: Received sim traffic settings, was: {0}", _simTrafficSettings));
            }

            bool updated = _simTrafficSettings.UpdateBglValues(bglAirline, bglGA);
            // Display and prediction run only when the reported values differ from those held.
            // Identical repeated reports therefore cause no re-prediction.
            if (updated == true)
            {
                DisplayTrafficSettings();

                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _fsConnectionState == FS_CONNECTION_STATE.SIMULATOR_FLYING)
                {
                    PredictFlights (null);
                }
            }
        }

        /// <summary>
        /// Callback which is called from the interface component when the
        /// simulator reports a simulation traffic change.
        /// </summary>
        /// <param name="value">The new value for all the 3 bgl keys</param>
        protected void TrafficSettings_PluginCallback (uint value)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FsTrafficSliders: Received sim traffic settings, now:{0}, was:{1}", value, _simTrafficSettings.GetCombinedBglValue()));
            }

            // This is the single-value form of the same update used by
            // TrafficSettings_SimCallback, with the same change-only behaviour.
            bool updated = _simTrafficSettings.UpdateBglValues(value);
            if (updated == true)
            {
                DisplayTrafficSettings();

                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _fsConnectionState == FS_CONNECTION_STATE.SIMULATOR_FLYING)
                {
                    PredictFlights (null);
                }
            }
        }

        /// <summary>
        /// Display the current simulator traffic settings in message box area
        /// </summary>
        private void DisplayTrafficSettings ()
        {
            ClientConfigFile config = ClientConfigFile.Instance;
            DisplayBoxMessage (string.Format ("{0} Simulator Traffic Volumes now {1}", _simLocalTimeHHMM, _simTrafficSettings.ToDisplayString (config.isUt2Supported)));
        }

        /// <summary>
        /// Called from the FS Interface if it detects the simulator stopped event.
        /// </summary>
        protected void FsStopped()
        {
            if (_simRunState == SIMULATOR_RUN_STATE.STOPPED)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write ("FsStopped: Received simulator stop event when the simualtor is already stopped.  Ignoring event.");
                }
                return;
            }

            // P3D tends to squirt out multiple stop events so remember that we the simulator is stopped.
            _simRunState = SIMULATOR_RUN_STATE.STOPPED;

            // FS9 and FSX/P3D issue a stopped event after we force a save.  Also handle Flight in progress.
            if (_fsConnectionState == FS_CONNECTION_STATE.SIMULATOR_FLYING)
            {
                // Set the small connection indicator and label in the main display to denote flight stopped
                if (TraceLog.isActive)
                {
                    TraceLog.Write ("FsStopped: Updating board to reflect (Normalised) Simulator Stopped Event.");
                }
                SetConnectionState(FS_CONNECTION_STATE.SIMULATOR_STOPPED);
            }
            else
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write (string.Format("FsStopped: Board not updated as the current state is {0}", _fsConnectionState));
                }
            }
        }

        /// <summary>
        /// Called from the FS Interface if it detects the simulator started event.
        /// </summary>
        protected void FsStarted()
        {
            if (_ignoreSimStart == true)
            {
                // The flag is cleared so that only one start event is swallowed. _simRunState is
                // left untouched, so the next start event is processed normally.
                _ignoreSimStart = false;
                if (TraceLog.isActive)
                {
                    TraceLog.Write("FsStarted: Received simulator start event when while ignoreSimStart is set.");
                }
                return;
            }

            // P3D can issue multiple stop events which we convert to run state messages.
            if (_simRunState == SIMULATOR_RUN_STATE.FLYING)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write ("FsStarted: Received simulator start event when the simualtor is already started.");
                }
                return;
            }

            // Setting the run state before any requests go out makes repeated start events return
            // at the guard above.
            _simRunState = SIMULATOR_RUN_STATE.FLYING;

            // If running in prediction mode request the current traffic settings.
            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
            {
                RequestSimTrafficSettings ();
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FsStarted: (Normalised) Simulator Started Event received.  Collecting additional state information.");
            }

            // Get the time at sim start.
            RequestFsTimeSimStart ();

            // Get the sim start position of the user aircraft.
            RequestFsUserVectorSimStart ();

            // Get the status of crash detection.
            RequestFsCrashDetectionState ();

            PopulateAirportSelectionList ();
            // The connection state is set to flying before predicting. The traffic settings
            // callbacks also re-predict only in that state, so a settings reply that changes the
            // values can trigger a further prediction.
            SetConnectionState(FS_CONNECTION_STATE.SIMULATOR_FLYING);

            // If running in prediction mode then whenever we refresh traffic settings or start sim we need to:
            //    - reset predictions, remove traffic table of predicted flights;
            //    - repopulate predictions, add new predicted rows to traffic table.
            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
            {
                PredictFlights (null);
            }
        }

        /// <summary>
        /// Callback function to indicate the simulator has exited, which causes us too disconnect
        /// and display the current UTC time.
        /// </summary>
        protected void FSClosed ()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FSClosed: the simulator has exited.");
            }

            // Close the communications to the simulator and force a state change.
            CloseFSConnection();
            SetConnectionState(FS_CONNECTION_STATE.DISCONNECTED);

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FSClosed");
            }
        }

        /// <summary>
        /// A repositioning of the user aircraft has been detected by the log file monitor.  To handle
        /// this we must:
        /// - disable return to base and cancel follow ai mode.
        /// </summary>
        protected void FSUserRepositioned ()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write ("User aircraft position has changed through the simulator GUI dialog.  Disabling Return To Base.");
            }

            // Finished with follow AI mode for now.
            if (_rtbMode == RETURN_TO_BASE.FROM_FOLLOW_AI)
            {
                // The tracked object is cleared only when RTB came from follow AI mode. RTB itself
                // is always cleared below.
                ResetFollowAI ();
                _trackedObjectID = 0;
            }

            // User repositioning always disables RTB if it is enabled.
            _rtbMode = RETURN_TO_BASE.NOT_ACTIVE;
        }

        /// <summary>
        /// Callback function invoked from the Simulator Interface FSUser object
        /// to update the all user plane data, view calcs and perform automatic GUI support.
        /// </summary>
        /// <param name="userVector">the user aircraft position, altitude, heading and speed</param>
        /// <param name="firstTime"> true to signal the first call</param>
        protected void FsUserVectorUpdate (ref Aircraft.SIMPLE_VECTOR userVector, bool firstTime)
        {
            // The first call fetches the initial user state and subscribes to further updates.
            // Later calls only publish the vector.
            if (firstTime == true)
            {
                RequestFsFirstUserState();

                // Subscribe to natural updates.
                RequestFsUserVector(true);
            }

            // Always update the Flight Simulator User Aircraft Vector.
            _userAircraft.vector = userVector;

            // Update all of the move-able (i.e. dynamic) columns in the user flight record.
            DataRow userAircraftRecord = _aiDataTable.Rows.Find(1u);

            // Update user to arrival distance, provided the user has selected an arrival FBO
            if (_userAircraft.ArrivalAirport != null)
            {
                _userAircraft.UpdateArrivalDistance();
                if (userAircraftRecord != null)
                {
                    double distance = _userAircraft.ArrivalAirport.CalculateArrivalDistance(_userAircraft.internalData, userVector.latitude, userVector.longitude);
                    // A distance of zero is not written, so the column keeps its previous value.
                    if(distance != 0)
                    {
                        userAircraftRecord[26] = Math.Round (distance, _liveSettings.distancePrecision);
                    }
                }
            }

            // Update user to departure distance, provided the user has selected a departure FBO.
            if (_userAircraft.DepartureAirport != null)
            {
                _userAircraft.UpdateDepartureDistance();
                if (userAircraftRecord != null)
                {
                    double distance = _userAircraft.DepartureAirport.CalculateDepartureDistance(_userAircraft.internalData, userVector.latitude, userVector.longitude);
                    if (distance != 0)
                    {
                        userAircraftRecord[27] = Math.Round(distance, _liveSettings.distancePrecision);
                    }
                }
            }

            if (userAircraftRecord != null)
            {
                userAircraftRecord[30] = userVector.trueHeading;
                // Air speeds of Int32.MaxValue or more are not published, and the previous value
                // is kept.
                if (userVector.airSpeed < Int32.MaxValue)  userAircraftRecord[28] = userVector.airSpeed;
                userAircraftRecord[29] = userVector.altitude;
            }
        }

        /// <summary>
        /// Callback function invoked from the Simulator Interface when the simualtion starts.
        /// </summary>
        /// <param name="userVector">the user aircraft position, altitude, heading and speed</param>
        protected void FsUserVectorSimStart(ref Aircraft.SIMPLE_VECTOR userVector)
        {
            _userAircraft.vector = userVector;
        }

        /// <summary>
        /// Selects a new Arrival or Departure state, updates the GUI then updates the table according to user selection.
        /// </summary>
        /// <param name="keystroke">indicates the user selection</param>
        /// <returns>true if the user selected a GUI change</returns>
        protected bool FSReservedKeyPressed (RESERVED_KEY_EVENTS keystroke)
        {
            bool result = false;
            
            switch (keystroke)
            {
                case RESERVED_KEY_EVENTS.PREVIOUS:
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("MTB Page Up Keystroke received from the simulator.");
                    }
                    PreviousButton.PerformClick();
                    result = true;
                    break;

                case RESERVED_KEY_EVENTS.NEXT:
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("MTB Page Down Keystroke received from the simulator.");
                    }
                    NextButton.PerformClick();
                    result = true;
                    break;

                case RESERVED_KEY_EVENTS.ARRIVALS:
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("MTB Page Up Arrivals received from the simulator.");
                    }
                    ArrivalsControl.PerformClick();
                    result = true;
                    break;

                case RESERVED_KEY_EVENTS.DEPARTURES:
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("MTB Page Up Departures received from the simulator.");
                    }
                    DeparturesControl.PerformClick();
                    result = true;
                    break;
            }

            // Any key other than the four handled returns false, meaning no GUI change was made.
            return result;
        }

        protected void FSInterfaceOpened(string reportedSimName, string simVersion, string apiVersion)
        {
            _fsVersion = string.Format("{0} {1}", reportedSimName, simVersion);

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FSInterfaceOpened Connected to {0} API:{1}", _fsVersion, apiVersion));
            }

            // Check whether the connection is to the correct simulator version.
            // In the case of lockheed vs orbx, compare the first 8 characters of the name.
            string reportedVersion = reportedSimName.Substring(0,8);
            // Only the first 8 characters of each name are compared. A name shorter than 8
            // characters makes Substring throw ArgumentOutOfRangeException.
            string stbConfigVersion= FlightSimulator.GetSimConnectSimulatorName().Substring(0, 8);

            if(reportedVersion != stbConfigVersion)
            {
                // A mismatch aborts the connection before any data source is opened.
                throw new StbDisconnectException(string.Format("Mismatch between STB configuration and simulator connection.  STB is configured for {0}, but connected to {1}.  Please start the version of STB appropriate to the simulator you wish to use.", FlightSimulator.GetFullSimulatorName(), reportedSimName));
            }

            DisplayBoxMessage("Connected successfully to " + _fsVersion);

            // Record whether the simulator is local or remote.
            _fsIsRemote = (FileHelper.FindSimConnect() != null);

            // It is convenient to align the source of the data with the location of the 
            // Flight Simulator client, but the may refused if ClientConfig overide is set.
            _dataSourceIsRemote = _fsIsRemote;

            // This must follow the assignment of _dataSourceIsRemote above, because
            // OpenDataSources starts from that value and may only override it.
            OpenDataSources();
            _viewAiCameraDeployer.DeployAfterFsConnected ();
        }

        /// <summary>
        /// Connect to the correct data source: local or server, and open the caches.
        /// </summary>
        private void OpenDataSources()
        {
            // If the config has overriden the assumption that the provider of
            // sim data is the Flight Sim interface then use the positive selection.
            // Otherwise use that coming from the interface.
            if(_config.overrideDatabase == ClientConfigFile.OVERRIDE_DATABASE.USE_REMOTE)
            {
               // A configured override takes precedence over the local or remote state found in
               // FSInterfaceOpened. With no override the earlier value stands.
               _dataSourceIsRemote = true;
            } 
            else if(_config.overrideDatabase == ClientConfigFile.OVERRIDE_DATABASE.USE_LOCAL)
            {
               _dataSourceIsRemote = false;
            }
            // else _dataSourceIsRemote is as String discovered in FSinterfaceOpened above.

            // Construct UT2 database appropriately.  
            if (_dataSourceIsRemote == true)
            {
                DisplayBoxMessage("Connecting to Remote STB Data Source.");
                _ut2Database           = new Ut2RemoteDatabase ();
                Ut2RemoteDatabase temp = (Ut2RemoteDatabase)_ut2Database;
                string            stbDsLevel = temp.GetStbDsVersion ();

                uint stbDsLevelNum = VRMF.AccumulateLevel(stbDsLevel);
                uint requiredStbDsLevel = VRMF.AccumulateLevel(REQUIRED_STBDS_LEVEL);
                // Both version strings are reduced to a single number by VRMF.AccumulateLevel so
                // that they can be ordered. A lower server level aborts the connection.
                if (stbDsLevelNum < requiredStbDsLevel)
                {
                    throw new StbDisconnectException(string.Format("STB-DS is not at the required level.  STB-DS version {0} is required on the {1} computer.", 
                    REQUIRED_STBDS_LEVEL, FlightSimulator.GetSimulatorName()));
                }

                DisplayBoxMessage ("Connected successfully to STB-DS Server Version " + stbDsLevel);
            }
            else
            {
                DisplayBoxMessage("Connecting to Local STB Data Source.");
                _ut2Database           = new Ut2LocalDatabase ();
            }

            // The caches receive the raw configuration override, not _dataSourceIsRemote. With no
            // override both flags are false.
            bool local  = _config.overrideDatabase == ClientConfigFile.OVERRIDE_DATABASE.USE_LOCAL;
            bool remote = _config.overrideDatabase == ClientConfigFile.OVERRIDE_DATABASE.USE_REMOTE;
            _cacheManager.OpenCaches (local, remote);

            // To support UT2 we display the database or server when not constructing the UT2 database itself.
            if (_dataSourceIsRemote == false)
            {
                DisplayBoxMessage(string.Format("Connected successfully to source {0}.", _cacheManager.airports.GetBackingStoreName()));
            }
        }

        /// <summary>
        /// Simple method for resetting the border panel of the flight control indicators
        /// to their inactive state.
        /// </summary>
        private void SetDefaultIndicatorState()
        {
            SetIndicatorState(AIRoundPendingLabel,      false, Language.GetNLSText(Language.STRING_KEYS.AI_ROUND_PENDING));
            SetIndicatorState(Com1InUseLabel,           false, Language.GetNLSText(Language.STRING_KEYS.COM1_IN_USE));
            SetIndicatorState(UserAircraftInUseLabel,   false, Language.GetNLSText(Language.STRING_KEYS.USER_AIRCRAFT_IN_USE));
            SetIndicatorState(UserFlightController,     false, Language.GetNLSText(Language.STRING_KEYS.USER_FLIGHT_CONTROL));
            SetIndicatorState(AutoAirportSelectLabel,   false, Language.GetNLSText(Language.STRING_KEYS.AUTO_AIRPORT_SELECT));
        }

        /// <summary>
        /// Set the slew state of the simulator client aircraft.
        /// </summary>
        /// <param name="slewActiveRequested">if set the slew true, otherwise set slew to false</param>
        /// <param name="fsObjectId">the simulator index of the aircraft relating to the row</param>
        /// <param name="flight">
        /// Can be null in which case the fsObjectId is used to obtain the instance or
        /// active to provde the applicable liveryTitle.
        /// </param>
        private void SetAISlewState (bool slewActiveRequested, uint fsObjectId, DataRow flight)
        {
            if (flight == null)
            {
                // With no row supplied, the row is found by simulator object id. An unknown id
                // shows a dialogue and sends no slew event.
                flight = _aiDataTable.Rows.Find(fsObjectId);
                if (flight == null)
                {
                    Language.Dialogue(Language.STRING_KEYS.WQ_OBJECT_ABSENT, new string[] { fsObjectId.ToString () });
                    return;
                }
            }

            // Get the flight internal data to get and maintain the slew state.
            Flights.InternalData internalData = (Flights.InternalData)flight[33];

            if (slewActiveRequested == true)
            {
                // Emit the appropriate system event through the simulator interface for slew on.
                TransmitClientAIEvent(SYSTEM_EVENTS.SLEW_ON, fsObjectId, 0);

                // Update and publish that the slew is active.
                internalData.slewActive = true;
                // fsState and the state column are set only for slew on. The slew off branch
                // leaves them as they are.
                internalData.fsState    = "slew";

                // Publish the state to the flight table.
                flight[23] = Language.GetNLSText (Language.STRING_KEYS.SLEW);

                if (TraceLog.isActive == true)
                {
                    TraceLog.Write (string.Format ("SetAISlewState: Switching slew on for object #{0}#.", fsObjectId));
                }
            }
            else
            {
                // Emit the appropriate system event through the simulator interface for slew off.
                TransmitClientAIEvent(SYSTEM_EVENTS.SLEW_OFF, fsObjectId, 0);
                internalData.slewActive = false;

                // Ask for a new position report.
                RequestFsAiUpdates(fsObjectId);

                if (TraceLog.isActive == true)
                {
                    TraceLog.Write (string.Format ("SetAISlewState: Switching slew off for object #{0}#.", fsObjectId));
                }
            }
        }

        private bool EnforceUserAiSeparation (DataRow aiFlight, Flights.InternalData aiInternalData, uint fsObjectId)
        {
            // We are only interested in AI flights that are landing.
            if (aiInternalData.fsState != "landing")
            {
                // An exact match on the simulator state string is required.
                return false;
            }

            // If the AI is not landing at our selected arrival airport we have nothing to do.
            if (!aiFlight[17].Equals(_userAircraft.ArrivalAirport.icaoCode))
            {
                return false;
            }

            // We never warp the user aircraft away despite the fact that we
            // should continue scanning the AI flights to check if more than
            // one of them are also too close.
            if (fsObjectId == 1u)
            {
                return false;
            }

            // Establish the distrance between the AI aircraft and the user aircraft.
            double distance = Coordinates.CalculateDistance (_userAircraft.vector.latitude, _userAircraft.vector.longitude, aiInternalData.coordinates.latitude, aiInternalData.coordinates.longitude);
            // Separation exactly equal to minimumSeparation counts as a conflict. Only a strictly
            // greater distance clears the AI.
            if (distance > _liveSettings.minimumSeparation)
            {
                // No separation conflict, wth user aircraft
                if (TraceLog.isActive == true)
                {
                    TraceLog.Write (string.Format ("EnforceUserAiSeparation: No user separation conflict with #{0}#, due to separation {1}).", fsObjectId, distance));
                }
                return false;
            }

            // If heading difference below constant then assume we are not landing in opposite directions.
            int AiHeading = (int)aiFlight[30];
            // Both this check and the bearing check below pass a tolerance of 20. An AI is warped
            // only when its heading matches the user's and it also lies along the user's heading,
            // so it is ahead rather than behind or alongside.
            if (!Coordinates.CompareHeadings (_userAircraft.vector.trueHeading, AiHeading, 20))
            {
                // Only interested in pairs of aircraft going in the same direction
                if (TraceLog.isActive == true)
                {
                    TraceLog.Write (string.Format ("EnforceUserAiSeparation: No user separation conflict with #{0}#, due to heading variation (user {1}, AI {2}).", fsObjectId, _userAircraft.vector.trueHeading, AiHeading));
                }
                return false;
            }

            // The AI aircft is with the separation distance, its going in the same direction, so check that it is't geometrically ahead of the user aircraft, so to speak.
            int AiBearing = (int)Coordinates.CalculateBearing (_userAircraft.vector.latitude, _userAircraft.vector.longitude, aiInternalData.coordinates);
            if (!Coordinates.CompareHeadings (_userAircraft.vector.trueHeading, AiBearing, 20))
            {
                if (TraceLog.isActive == true)
                {
                    TraceLog.Write (string.Format ("EnforceUserAiSeparation: No user separation conflict with #{0}#, due to AI bearing (user {1}, AI {2}, offset {3}).", fsObjectId, _userAircraft.vector.trueHeading, AiBearing, _userAircraft.vector.trueHeading-AiBearing));
                }
                return false;
            }

            // Send the nearby AI to parking in front of the user aircraft.
            if (TraceLog.isActive == true)
            {
                TraceLog.Write (string.Format ("EnforceUserAiSeparation: Warping AI #{0}# to stand as it conflicts with user aircraft (separation {1} nm)", fsObjectId, distance));
            }

            // Start the process of deleting the flight.
            WarpToParking(aiFlight, fsObjectId, WARP_TO_PARKING_REASON.AIRSPACE_VIOLATION_USER);

            // True tells the caller that a warp to parking has been started for this AI.
            return true;
        }

        /// <summary>
        /// This function implements the detection and display of situations where the user aircraft
        /// is close to the departure or arrival airport boundary.
        /// </summary>
        /// <returns></returns>
        private bool IsUserFlightControlActive()
        {
            // It must be the GA pilot's responsibility to increase separtion to taxing aircraft.
            if (_userAircraft.DistanceToArrivalAirport < 10 &&  _userAircraft.fsState.onGround == 0 && !_userAircraft.slewActive && _liveSettings.enforceApproachSeparation)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This function controls the presentation of the separation enforced message.
        /// To work properly there needs to be a method called periodically to make sure the indicator
        /// times out.  See TheTimer_Tick.
        /// </summary>
        private void SetUserFlightControlIndicator()
        {
            // This is recomputed on each call, so the indicator clears once any of the conditions
            // stops holding.
            bool userFlightControlActive = IsUserFlightControlActive();
            SetIndicatorState(UserFlightController, userFlightControlActive, Language.GetNLSText(Language.STRING_KEYS.USER_FLIGHT_CONTROL));
        }

        /// <summary>
        /// Dispatch work requests, that are triggered by timeout cycles, to the traffic table.
        /// </summary>
        private void DispatchAsyncWorkRequests ()
        {
            for (int i = 0; i < _workQueue.Count; i++)
            {
                // Get the work item.
                WorkItem item = _workQueue[i];

                // If the time has expired then process the command, otherwise do nothing.
                if (item.decrementCycles ())
                {
                    // The AI may have been deleted while the item was waiting. In that case the
                    // action is skipped, but the item is still dequeued below.
                    if (_aiDataTable.Rows.Contains (item.fsObjectId) == true)
                    {
                        // If the target AI does still exist.
                        switch (item.action)
                        {
                        case WorkItem.ACTION.AI_SLEW_ON_OFF:
                            // Delay completed to switch the slew on and off.
                            DisplayBoxMessage (item.description);
                            SetAISlewState (true, item.fsObjectId, null);
                            // This blocks the calling thread for 100 ms so that the slew on and
                            // slew off events reach the simulator as two separate transmissions.
                            Thread.Sleep (100);
                            SetAISlewState (false, item.fsObjectId, null);
                            if (TraceLog.isActive == true)
                            {
                                TraceLog.Write (string.Format ("DispatchAsyncWorkRequests: Processed slew on/off for AI #{0}# from work queue.", item.fsObjectId));
                            }
                            break;

                        case WorkItem.ACTION.AI_SLEW_ON:
                            // Delay completed to switch the slew on.
                            DisplayBoxMessage (item.description);
                            SetAISlewState (true, item.fsObjectId, null);
                            if (TraceLog.isActive == true)
                            {
                                TraceLog.Write (string.Format ("DispatchAsyncWorkRequests: Processed slew on for AI #{0}# from work queue.", item.fsObjectId));
                            }
                            break;

                        case WorkItem.ACTION.AI_SLEW_OFF:
                            // Delay completed to switch the slew off.
                            DisplayBoxMessage (item.description);
                            SetAISlewState (false, item.fsObjectId, null);
                            // Must have been subscribed to updates.  Repeat the SLEW_OFF as the simulator has a bug that 
                            // requires it to be the last EventId in a transmitClientEvent
                            if (TraceLog.isActive == true)
                            {
                                TraceLog.Write (string.Format ("DispatchAsyncWorkRequests: Renewing subscription to AI #{0}# updates for P3D simulator.", item.fsObjectId));
                            }
                            // This is a second update request for the same object, following the
                            // one made inside SetAISlewState.
                            RequestFsAiUpdates (item.fsObjectId);
                            if (TraceLog.isActive == true)
                            {
                                TraceLog.Write (string.Format ("DispatchAsyncWorkRequests: Processed slew off for AI #{0}# from work queue.", item.fsObjectId));
                            }
                            break;
                        }
                    }
                    else
                    {
                        // Target AI has been deleted in the interim.  Nothing to do.
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write(string.Format("DispatchAsyncWorkRequests: Work Queue command {0} ignored as the simulator Object #{1}# no longer exists", item.action, item.fsObjectId));
                        }
                    }

                    // Remove the item from the queue, which requires moving back on index.
                    _workQueue.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Workhorse method to process a selected slewing of a flight.
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="aiFlight"></param>
        private void ToggleSlew (uint fsObjectId, DataRow aiFlight)
        {
            // Toggle the slew value and publish to the row, pausing 2 seconds for a slew off, which will be picked up by TheTimer_Tick below.  This matches the P3D startup delay.
            string[] messageVariables = FormatFlightMsgVars (aiFlight);
            string msg                = Language.GetNLSText (Language.STRING_KEYS.TAKE_OFF_SEQUENCE, messageVariables);

            // Natural(i.e. asynchronous) GUI updates appear at the bottom of the display box.
            DisplayBoxMessage (msg);

            // Turn Slew off after 1.5 - 2 seconds as production Flight Sim takes less time to crash when sim rate > 1
            SetAISlewState (true, fsObjectId, null);
            // The slew off is not sent now. It is queued with a count of 2 cycles, and
            // DispatchAsyncWorkRequests sends it once decrementCycles reports the count has run
            // out.
            _workQueue.Add (new WorkItem (WorkItem.ACTION.AI_SLEW_OFF, 2, fsObjectId, Language.GetNLSText (Language.STRING_KEYS.AI_SLEW_OFF, messageVariables)));

            if (TraceLog.isActive == true)
            {
                TraceLog.Write (string.Format ("ToggleSlew: Applied Slew Toggle for AI #{0}#.", fsObjectId));
            }
        }

        /// <summary>
        /// Constructs the message variables to inject into language strings where
        /// necessary to identify a flight.
        /// </summary>
        /// <param name="aiFlight">the flight record</param>
        /// <returns></returns>
        private string[] FormatFlightMsgVars (DataRow aiFlight)
        {
            // The flight code can be null if the flight has not been predicted.
            string callSign;
            // Column 5 may be DBNull for a flight that was not predicted, so "N/A" is used. The
            // other columns are cast directly and must hold strings.
            if (aiFlight[5] != DBNull.Value) callSign = (string)aiFlight[5];
            else                             callSign = "N/A";

            // The order of the array sets the placeholder positions in the language strings: 0 is
            // time, 1 is airline, 2 is flight code, 3 is tail registration, 4 is column 6 and 5 is
            // column 7.
            string[] messageVariables =  new string[] { 
               _simLocalTimeHHMM, 
               (string)aiFlight[3], 
               callSign, 
               (string)aiFlight[15],
               (string)aiFlight[6],
               (string)aiFlight[7]
            };

            return messageVariables;
        }

        /// <summary>
        /// Workhorse method to process a request to delete a parked AI out of time.
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="aiFlight"></param>
        private void DeleteDelayedFlight (uint fsObjectId, DataRow aiFlight)
        {
            // Message variables are read from the row before deletion is requested.
            string[] messageVariables = FormatFlightMsgVars (aiFlight);
            DisplayBoxMessage (Language.GetNLSText(Language.STRING_KEYS.AI_DELETED, messageVariables));

            // Queue a request to delete the flight.
            if (TraceLog.isActive == true)
            {
                TraceLog.Write (string.Format ("DeleteDelayedFlight: Deleting #{0}#", fsObjectId));
            }
            DeleteAI (fsObjectId);
         }
    }
}
