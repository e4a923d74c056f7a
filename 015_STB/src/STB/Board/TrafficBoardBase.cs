/*
 * Fills the traffic board's AI data table with predicted scheduled flights and handles simulator
 * events for the board. AddPredictedAiFlights sets up or advances the prediction windows in
 * _predictionTimers. It collects planned flights from the airport and then from _ut2Database into
 * one list, and hands each flight that is neither in _aiDataTable nor linked to a live AI object
 * to AddPredictedAiFlight, which adds a row keyed by the schedule id. The slider handlers keep
 * _trafficSliders in step with the simulator and predict again on change. The start, stop, close,
 * reposition and vector handlers maintain _simRunState, _fsConnectionState, return-to-base mode
 * and the user aircraft's row (key 1u). OpenDataSources picks a local or remote UT2 database from
 * _dataSourceIsRemote, which FSInterfaceOpened sets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using System.Diagnostics;
using FSObjects;
using STB.Messages;
using STB.Simulator;
using STB.Utilities;

using STB.Ut2Interface;
using System.Media;

namespace STB.Board
{
    public abstract partial class TrafficBoard : System.Windows.Forms.Form
    {
        //
        // AI Interface Functions
        //
        private void AddPredictedAiFlights(FSObjects.Airport theAirport, bool firstTime)
        {
            if (TraceLog.isActive)
                TraceLog.Write(string.Format("> AddPredictedFlights: Initial airport {0}, selectedAirport {1}, firstTime {2}.",
                    theAirport, _selectedAirportCode, firstTime));

            // A null airport means "use the board's selection"; with nothing selected or the
            // "_ALL" pseudo-code there is no single airport to predict for, so the method returns
            // without touching the timers.
            if (theAirport == null)
            {
                if (_selectedAirportCode == null || _selectedAirportCode == "_ALL")
                {
                    if (TraceLog.isActive)
                        TraceLog.Write("< AddPredictedFlights: No Airport Selected");
                    return;
                }
                else
                {
                    theAirport = _cacheManager.airports.Get(_selectedAirportCode, false);
                }
            }

            if (firstTime)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("TrafficBoard.AddPredictedFlights: Simulator Time:" + _simTime.ToString());
                }

                // A fresh timer set is built only on the first call; later calls rely on the
                // previous values being present, because the else branch extends the ranges from
                // them.
                _predictionTimers = new Flights.PREDICTED_FLIGHT_TIMERS();

                // Predictred flights in the BGL system are advanced by 18 mins to allow AI processing time.  
                //
                _predictionTimers.bglStart = _simTime.absoluteTime + 1080;
                // The BGL window is inclusive at both ends, so subtracting one keeps its length
                // equal to predictionPeriod; e.g. absoluteTime 10000 and a period of 3600 give
                // 11080 to 14679.
                _predictionTimers.bglEnd = _predictionTimers.bglStart + _liveSettings.predictionPeriod - 1;

                // Prediction of flights in the UT2 system is different due to the schedule system
                //
                int zuluPlanTime = FsTime.ConvertSimDayToPlanDay(_simTime.zuluSimDay);
                // UT2 times are minutes within the schedule week: plan day times minutes per day,
                // plus the zulu minute of the day, plus four. With 1440 minutes per day, plan day
                // 2 at 01:00 zulu (3600 s) gives 2880 + 60 + 4 = 2944.
                _predictionTimers.ut2Start = (uint)(zuluPlanTime * FsTime.MINUTES_PER_DAY + (_simTime.zuluDaySeconds / FsTime.SECONDS_PER_MINUTE) + 4);

                // The conversion from the local 'friendly' display period ot predict minutes three to the db begin minute and the end minute.
                // The minus one make the displayboard inclusive, for example "60" means show 0 to 59 mins.
                // If 2 mins is the setting, 02 and 03 should be displayed along with 00 and 01.
                //
                _predictionTimers.ut2End = Ut2Time.AddWeekMinutes(_predictionTimers.ut2Start,
                    (_liveSettings.predictionPeriod / FsTime.SECONDS_PER_MINUTE) - 1);

                // Refresh the predictions after the refresh period.
                 _predictionTimers.refresh = _simTime.absoluteTime + PREDICTION_REFRESH_TIME;
            }
            else
            {
                // Extend the prediction ranges.
                //
                _predictionTimers.bglStart = _predictionTimers.bglEnd + 1;
                // Each later call starts the BGL range one second after the last end, so
                // consecutive windows never overlap or leave a gap; this branch adds
                // PREDICTION_REFRESH_TIME seconds rather than predictionPeriod.
                _predictionTimers.bglEnd = _predictionTimers.bglStart + PREDICTION_REFRESH_TIME - 1;

                // Send the next data request to start one minute over the previous.
                //
                 _predictionTimers.ut2Start = Ut2Time.AddWeekMinutes(_predictionTimers.ut2End, 1);
                 // AddWeekMinutes is used instead of plain addition so the UT2 range can wrap past
                 // the end of the week; this branch asks for a fixed 15 inclusive minutes (start
                 // plus 14).
                 _predictionTimers.ut2End = Ut2Time.AddWeekMinutes(_predictionTimers.ut2Start, 14);
                // Extend ther refresh time by the refresh period.
                //
                _predictionTimers.refresh = _predictionTimers.refresh + PREDICTION_REFRESH_TIME;
            }

            if (TraceLog.isActive)
                TraceLog.Write(string.Format("AddPredictedAiFlights: Qualified Airport {0}, timers {1}, sliders {2}", theAirport,
                    _predictionTimers, _trafficSliders));

            // The prediction sliders start from the constructor's 100 and take the simulator's
            // values only for the categories the settings say to honour, so unhonoured traffic is
            // predicted at that starting level.
            FSObjects.Sliders.TRAFFIC predictionSliders = new FSObjects.Sliders.TRAFFIC(100);
            if (_liveSettings.honourIfrSliders)
            {
                predictionSliders.bglIFR = _trafficSliders.bglIFR;
                predictionSliders.ut2Weekly = _trafficSliders.ut2Weekly;
            }
            if (_liveSettings.honourVfrSliders)
            {
                predictionSliders.bglVFR = _trafficSliders.bglVFR;
                predictionSliders.ut2Daily = _trafficSliders.ut2Daily;
            }

            // The airport query runs first and may return null; the UT2 query below takes the list
            // by ref and may add to it or create it, which is why the null check comes after both.
            List<FSObjects.FlightSchedule.BOARD_DATA> predictedFlights = theAirport.GetPlannedFlights (ref _simTime, ref _predictionTimers,
                    ref predictionSliders, (int) _liveSettings.arrivalOffsetMinutes);

            // Remote names are filled in here only for flights the airport query returned; flights
            // added by the UT2 query get their name later in AddPredictedAiFlight, which looks it
            // up when remoteAirportName is null.
            if (predictedFlights != null )
                 AddRemoteAirportNames(predictedFlights);

            _ut2Database.GetPlannedFlights(ref predictedFlights, theAirport.icaoCode, ref _simTime, ref _predictionTimers,
                ref predictionSliders);

            if (predictedFlights == null)
            {
                if (TraceLog.isActive)
                    TraceLog.Write("< AddPredictedAiFlights: No flights available from schedule over the requested period.");
            }
            else
            {
                // The translated "Scheduled" text is computed once and shared by every flight
                // added in this pass.
                string state = TranslateFSState("Scheduled");

                foreach (FSObjects.FlightSchedule.BOARD_DATA data in predictedFlights)
                {
                    // Predicted rows are keyed by scheduleId in the same table that holds live AI
                    // objects, so a match means this schedule already has a row, for example when
                    // a flight both leaves and returns to the selected airport.
                    if (_aiDataTable.Rows.Contains(data.scheduleId))
                    {
                        if (TraceLog.isActive)
                                if (data.flightPlan.remoteAirport == _selectedAirportCode)
                                    TraceLog.Write(string.Format("AddPredictedAiFlights: Flight schedule already predicted because the flight arrives at the departure airport: {0}", data));
                                else
                                    TraceLog.Write(string.Format("AddPredictedAiFlights: SPOT Flight schedule already predicted {0}.", data));
                    }
                    else
                    {
                        uint fsObjectId;
                        // A schedule linked in _scheduleAssociations already has a materialised AI
                        // aircraft with its own row, so no predicted row is added for it; the
                        // comparison with the live row runs only while tracing.
                        if (!_scheduleAssociations.TryGetValue(data.scheduleId, out fsObjectId))
                        {
                            if (TraceLog.isActive)
                                TraceLog.Write(string.Format("AddPredictedAiFlights: AI aircraft not materialised for plan id {0}.  Adding predicted flight.",
                                    data.flightPlan.id));

                            AddPredictedAiFlight(theAirport, data, state);
                            // _predictedFlightCount counts only rows this pass actually adds, not
                            // skipped or already-listed schedules.
                            _predictedFlightCount++;
                        }
                        else
                        {
                            if (TraceLog.isActive)
                            {
                                VerifyListedFlight(fsObjectId, data);
                            }
                        }
                    }
                }
            }                               
        }

        /// <summary>
        /// Gives each flight in the list its remote airport description; the list entries are
        /// updated in place.
        /// </summary>
        private void AddRemoteAirportNames(List<FSObjects.FlightSchedule.BOARD_DATA> predictedFlights)
        {
            Dictionary<string, string> remoteNameCache = new Dictionary<string, string>();
            foreach (FSObjects.FlightSchedule.BOARD_DATA flight in predictedFlights)
            {
                FSObjects.Airport remoteAirport;
                // Descriptions for airports already held by the cache manager are read straight
                // from it.
                if (_cacheManager.airports.IsCached(flight.flightPlan.remoteAirport))
                {
                    remoteAirport = _cacheManager.airports.Get(flight.flightPlan.remoteAirport, false);
                    flight.remoteAirportName = remoteAirport.description;
                }
                else
                {
                    // The local dictionary lasts only for this call, so an uncached airport code
                    // shared by several flights goes through Get just once per batch.
                    if (remoteNameCache.ContainsKey(flight.flightPlan.remoteAirport))
                        flight.remoteAirportName = remoteNameCache[flight.flightPlan.remoteAirport];
                    else
                    {
                        remoteAirport = _cacheManager.airports.Get(flight.flightPlan.remoteAirport, false);
                        remoteNameCache.Add(flight.flightPlan.remoteAirport, remoteAirport.description);
                        flight.remoteAirportName = remoteAirport.description;
                    }
                }
            }
        }

        /// <summary>
        /// Only writes trace lines; it never changes the table or the flight data, and it is called
        /// only while tracing is on, so it writes without checking TraceLog.isActive itself.
        /// </summary>
        private void VerifyListedFlight(uint fsObjectId, FSObjects.FlightSchedule.BOARD_DATA data)
        {
            // The row is looked up by the live AI object id that _scheduleAssociations mapped from
            // the schedule.
            DataRow aiFlight = _aiDataTable.Rows.Find(fsObjectId);
            if (aiFlight == null)
                TraceLog.Write(string.Format("VerifyListedFlight: SPOT AI aircraft #{0}# should match board data {1}, but the AI could not be found", fsObjectId, data));
            else
            {
                TraceLog.Write(string.Format("VListedFlight: AI aircraft #{0}# already materialised for plan id {1}.  Predicted flight is not added.",
                    aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.id));
                Flights.InternalData aiInternal = (Flights.InternalData)aiFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                // Compare the items in the table with the flight plan.
                //
                if (data.flightPlan.aircraftType != aiInternal.fsAircraftName)
                    TraceLog.Write(string.Format("VerifyListedFlight: SPOT Aircraft Mismatch between predicted flight schedule {0} and AI Flight #{1}#.  pfAircraftName {2}, aiAircraftName {3}",
                        data, aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.aircraftType, aiInternal.fsAircraftName));

                // The predicted callsign goes through NormaliseCallSign with no aircraft title so
                // it is in the same form as the ATC_AIRLINE_NAME column of the live row.
                string NEW_normalisedCallSign = NormaliseCallSign(data.flightPlan.callsign, data.flightPlan.aircraftType, null, data.tailReg);
                string CUR_aiCallSign = (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
                if (NEW_normalisedCallSign != CUR_aiCallSign)
                    TraceLog.Write(string.Format("VerifyListedFlight: SPOT Callsign Mismatch between predicted flight schedule {0} and AI Flight #{1}#.  pfCallsign {2}, aiCallSign {3}",
                        data, aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.callsign, CUR_aiCallSign));

                // Sleeping AI aircraft are excluded from the flight-number check, so their flight
                // number is not compared.
                if (aiInternal.fsState != "sleep" && data.flightPlan.flightNumber != aiInternal.fsFlightNumber)
                    TraceLog.Write(string.Format("VerifyListedFlight: SPOT FltNum Mismatch between predicted flight schedule {0} and AI Flight #{1}#.  pfFlightNum {2}, aiFlightNum {3}",
                        data, aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.flightNumber, aiInternal.fsFlightNumber));
            }
        }

        /// <summary>
        /// Builds one complete row for a predicted flight and adds it to _aiDataTable; the row is
        /// added only after every column is set, and a scheduleId already present in the table is
        /// skipped.
        /// </summary>
        private void AddPredictedAiFlight(FSObjects.Airport theAirport, FSObjects.FlightSchedule.BOARD_DATA data, string state)
        {
            if (TraceLog.isActive)
                TraceLog.Write(string.Format("> AddPredictedAiFlight: Adding {0} to {1}", data, theAirport));

            if (_aiDataTable.Rows.Contains(data.scheduleId))
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("< AddPredictedAiFlight: SPOT Predicted Flight schedule {0} already exists at airport {1}",
                        data.scheduleId, theAirport));
            }
            else
            {
                DataRow newFlight = _aiDataTable.NewRow();
                Flights.InternalData internalData = new Flights.InternalData();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = internalData;

                // Work out the schedule type.
                //
                string baseCallsign = null;
                // The scheduleId range selects the source: 3000000000 to 3499999999 is a BGL
                // schedule and 3500000000 to 3999999999 is a UT2 ("OTHER") schedule, whose branch
                // also needs a database id and repeat period. An id in neither range leaves
                // scheduleType and baseCallsign unset.
                if (data.scheduleId >= 3000000000u && data.scheduleId <= 3499999999u)
                {
                    internalData.scheduleType = Flights.SCHEDULE_TYPE.BGL;
                    internalData.fsAircraftName = data.flightPlan.aircraftType;
                    baseCallsign = NormaliseCallSign(data.flightPlan.callsign, internalData.fsAircraftName, data.flightPlan.aircraftTitle, data.tailReg);
                }
                else if (data.scheduleId >= 3500000000u && data.scheduleId <= 3999999999u)
                {
                    internalData.scheduleType = Flights.SCHEDULE_TYPE.OTHER;
                    internalData.ut2Database = data.ut2Database;
                    internalData.fsAircraftName = data.flightPlan.aircraftType;

                    // Schedules with no aircraft name, the airline called sign is actually the aircraft, derive the AC from the tail.
                    //
                    if (data.flightPlan.callsign == data.tailReg)
                        baseCallsign = NormaliseCallSign(internalData.fsAircraftName, internalData.fsAircraftName, data.flightPlan.aircraftTitle, data.tailReg);
                    else
                        baseCallsign = NormaliseCallSign(data.flightPlan.callsign, internalData.fsAircraftName, data.flightPlan.aircraftTitle, data.tailReg);

                    // The table stores the UT2 row id relative to the database's range start; e.g.
                    // a scheduleId of 3500000123 with map.start 3500000000 gives 123.
                    Ut2SqliteApi.Ut2SqliteData.ID_MAP map = _ut2Database.GetScheduleIdMap(data.ut2Database);
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.UT2_DB_ID] = data.scheduleId - map.start;
                    internalData.prevUT2DbId = (int)data.flightPlan.prevId;
                    internalData.nextUT2DbId = (int)data.flightPlan.nextId;
                    // Only weekly and daily repeats are mapped; any other repeat period throws, so
                    // the row is never added.
                    if (data.ut2ScheduleRepeat == FsScaledTime.REPEAT_PERIOD.ONE_WEEK)
                        internalData.ut2ScheduleType = Flights.UT2_SCHEDULE_TYPE.WEEKLY;
                    else if (data.ut2ScheduleRepeat == FsScaledTime.REPEAT_PERIOD.ONE_DAY)
                        internalData.ut2ScheduleType = Flights.UT2_SCHEDULE_TYPE.DAILY;
                    else
                        throw new InvalidOperationException(string.Format("Invalid UT2 repeat period in predicted flight {0}", data));
                }

                // Aircraft name with #LVAR# replaced with overrides.
                internalData.fsAircraftName = data.flightPlan.aircraftType;
                // When the aircraft type is null, AIRCRAFT_TITLE keeps the new row's default
                // value.
                if (internalData.fsAircraftName != null)
                {
                    string overridenAircraftName = _aircraftDB.OverrideName(internalData.fsAircraftName);
                    if (_liveSettings.foldToUpperCase)
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = overridenAircraftName.ToUpper();
                    else
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = overridenAircraftName;
                }

                // Process the airline.
                //
                Airline.CONFIGURATION_DATA airlineData = GetAirlineData(baseCallsign, internalData.fsAircraftName, data.tailReg);
                // The airline's IATA code is the default flight code; a custom flight number below
                // can replace it.
                if (_liveSettings.foldToUpperCase) newFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = airlineData.publicAirlineName.ToUpper();
                else newFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = airlineData.publicAirlineName;
                string depotFlightCode = airlineData.iataCode;

                // From the flight plan
                //

                string depotFlightNumber = data.flightPlan.flightNumber;
                // A flight number with a comma carries its own code: "XY,123" gives code "XY" and
                // number "123"; anything after a second comma is ignored.
                if (depotFlightNumber != null && depotFlightNumber.IndexOf(',') >= 0)
                {
                    // Custom flight
                    //
                    string[] parts = depotFlightNumber.Split(',');
                    depotFlightCode = parts[0];
                    depotFlightNumber = parts[1];
                }

                string remoteAirportName = data.remoteAirportName;
                // When the name was not filled in by AddRemoteAirportNames, it is read from the
                // airport cache here. Both branches make the same lookup, since
                // flightPlan.remoteAirport holds the other end of the flight in either direction.
                if (remoteAirportName == null)
                {
                    if (data.isDeparture)
                    {
                        FSObjects.Airport remoteAirport = _cacheManager.airports.Get(data.flightPlan.remoteAirport, false);
                        remoteAirportName = remoteAirport.description;
                    }
                    else
                    {
                        FSObjects.Airport remoteAirport = _cacheManager.airports.Get(data.flightPlan.remoteAirport, false);
                        remoteAirportName = remoteAirport.description;
                    }
                }


                // From concatenation of the calcualted and flight plan components.
                //
                string flightCode = FormatFlightCode(airlineData.flightType, depotFlightCode, depotFlightNumber);

                // Store the full string with any necessary case conversions.
                //
                if (_liveSettings.foldToUpperCase)
                {
                    // This branch stores the same values as the else branch but upper-cased when
                    // foldToUpperCase is set.
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = flightCode.ToUpper();
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = baseCallsign.ToUpper();
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = data.tailReg.ToUpper();
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = data.flightPlan.aircraftTitle.ToUpper();
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = Aircraft.getNlsFlightType(airlineData.flightType).ToUpper();
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = state.ToUpper();
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED, airlineData.flightType).ToUpper();
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, airlineData.flightType).ToUpper();
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = data.departureClock.display.ToUpper();
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = data.arrivalClock.display.ToUpper();
                    // For a departure the board airport is the departure end and the remote
                    // airport the arrival end; for an arrival the roles swap.
                    if (data.isDeparture)
                    {
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = data.flightPlan.remoteAirport;
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = remoteAirportName.ToUpper();

                        newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = theAirport.icaoCode;
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = theAirport.description.ToUpper();
                    }
                    else
                    {
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = theAirport.icaoCode.ToUpper();
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = theAirport.description.ToUpper();

                        newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = data.flightPlan.remoteAirport;
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = remoteAirportName.ToUpper();
                    }
                }
                else
                {
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = flightCode;
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = baseCallsign;
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = data.tailReg;
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = data.flightPlan.aircraftTitle;
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = Aircraft.getNlsFlightType(airlineData.flightType);
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = state;
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED, airlineData.flightType);
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, airlineData.flightType);
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = data.departureClock.display;
                    newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = data.arrivalClock.display;
                    if (data.isDeparture)
                    {
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = data.flightPlan.remoteAirport;
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = remoteAirportName;

                        newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = theAirport.icaoCode;
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = theAirport.description;
                    }
                    else
                    {
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = theAirport.icaoCode;
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = theAirport.description;

                        newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = data.flightPlan.remoteAirport;
                        newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = remoteAirportName;
                    }

                }



                // The flight number kept in the internal data is the depot number after any comma
                // split, which is what VerifyListedFlight compares against the schedule's
                // flightNumber.
                internalData.fsFlightNumber = depotFlightNumber;
                // The schedule id becomes the row key, so the Contains(scheduleId) checks in this
                // method and its caller find this row on later passes.
                newFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = data.scheduleId;
                UpdateAirlineLogoCache(baseCallsign);

                // Save any required details
                //
                internalData.scheduleId = data.scheduleId;
                newFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] = airlineData.flightType;
                internalData.flightType = airlineData.flightType;
                internalData.normalisedArrivalState = Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED;
                internalData.normalisedDepartureState = Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED;
                // The internal state is the untranslated "Scheduled", while the display column
                // holds the translated text passed in as state.
                internalData.fsState = "Scheduled";
                internalData.initialFsState = "Scheduled";
                // The time zone recorded is the simulator's current offset at the time of
                // prediction.
                internalData.scheduleTimeZone = (short)_simTime.timeZoneOffset;
               
                // Day of week and absolute times go to table columns, while seconds within the day
                // are kept only in the internal data.
                newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = data.departureClock.simDay;
                newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = data.departureClock.absoluteTime;
                internalData.departureDaySeconds = data.departureClock.daySeconds;

                newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = data.arrivalClock.simDay;
                newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = data.arrivalClock.absoluteTime;
                internalData.arrivalDaySeconds = data.arrivalClock.daySeconds;
               

                // Add the flight to the list.
                //
                _aiDataTable.Rows.Add(newFlight);
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("< AddPredictedAiFlight: Added {0}, {1}", FormatFlightDescription(newFlight), internalData));
            }
        }

        //
        // Routines to handle aircraft traffic sliders
        //
        protected void FsTrafficSliders(uint value)
        {
            // Rebuilds the last BGL slider pair in the packed form the simulator sends, IFR times
            // CHAR_RANGE plus VFR, so it can be compared directly with value.
            int lastSliderValue = (_trafficSliders.bglIFR * CHAR_RANGE) + _trafficSliders.bglVFR;
            if (TraceLog.isActive)
                TraceLog.Write(string.Format("FsTrafficSliders: Received slider settings current the simulator: {0}, last:{1}",
                    value, lastSliderValue));
            if (lastSliderValue != value)
            {
                // 101 for both UT2 sliders tells UpdateSliders to leave them unchanged, since this
                // event carries only BGL values.
                UpdateSliders(value, 101, 101);
                // Predictions are rebuilt for the new sliders only in predictions mode and while
                // the simulator is flying.
                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && 
                    _fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING)
                    PredictFlights(null);
            }
        }

        /// <summary>
        /// Updates _trafficSliders from a packed BGL value and two UT2 values, where uint.MaxValue
        /// and 101 mean "leave unchanged", then shows the result on the board's message box.
        /// </summary>
        private void UpdateSliders(uint bglCombinedValue, byte ut2Weekly, byte ut2Daily)
        {
            if (bglCombinedValue != uint.MaxValue)
            {
                // VFR is the low byte and IFR the next byte; if BYTE_SHIFT is 8, a value of 25650
                // (100 times 256 plus 50) gives VFR 50 and IFR 100.
                _trafficSliders.bglVFR = (byte)(bglCombinedValue & byte.MaxValue);
                bglCombinedValue >>= BYTE_SHIFT;
                _trafficSliders.bglIFR = (byte)(bglCombinedValue);
            }
            if (ut2Weekly != 101)
                _trafficSliders.ut2Weekly = ut2Weekly;
            if (ut2Daily != 101)
                _trafficSliders.ut2Daily = ut2Daily;
            ClientConfigFile instancedConfig = ClientConfigFile.Instance;
            DisplayBoxMessage (string.Format("{0} Traffic Sliders set to {1}", _simLocalTimeHHMM,
                _trafficSliders.ToDisplayString(instancedConfig.isUt2Supported)));
        }
        //
        // Simulator Event Handlers.
        //
        protected void FsStopped()
        {
            // Repeated stop events are ignored, so the connection state changes only on the first
            // stop.
            if (_simRunState == StbSimConnect.SIMULATOR_RUN_STATE.STOPPED)
            {
                if (TraceLog.isActive)
                    TraceLog.Write("FsStopped: Received simulator stop event when the simualtor is already stopped.  Ignoring event.");
            }
            else
            {
                _simRunState = StbSimConnect.SIMULATOR_RUN_STATE.STOPPED;
                // The board moves to SIMULATOR_STOPPED only from SIMULATOR_FLYING; in any other
                // connection state just the run state is recorded.
                if (_fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING)
                {
                    if (TraceLog.isActive)
                        TraceLog.Write("FsStopped: Updating board to reflect (Normalised) Simulator Stopped Event.");
                    SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_STOPPED);
                }
                else
                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format("FsStopped: Board not updated as the current state is {0}", _fsConnectionState));
            }
        }

        protected void FsStarted()
        {
            if (TraceLog.isActive)
                TraceLog.Write("> TrafficBoard.FsStarted");
            // Ignore the start signal which occurs as SimConnect is connected.
            //
            if (_ignoreSimStart)
            {
                // The flag is cleared, so only the first start event after it is set is dropped
                // and later ones are handled.
                _ignoreSimStart = false;
                if (TraceLog.isActive)
                    TraceLog.Write("< TrafficBoard.FsStarted: Received simulator start event when while ignoreSimStart is set.");
            }
            else
            {
                if (_simRunState == StbSimConnect.SIMULATOR_RUN_STATE.FLYING)
                {
                    if (TraceLog.isActive)
                        TraceLog.Write("< TrafficBoard.FsStarted: Received simulator start event when the simualtor is already started.");
                }
                else
                {
                    _simRunState = StbSimConnect.SIMULATOR_RUN_STATE.FLYING;
                    SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING);

                    if (TraceLog.isActive)
                        TraceLog.Write("TrafficBoard.FsStarted: Requesting simulator current state information.");
                    // The slider request goes out before PredictFlights below; if the slider
                    // values it returns differ from the stored ones, FsTrafficSliders predicts
                    // again.
                    if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
                        TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.GET_FS_TRAFFIC_SLIDERS, 0);

                    if (TraceLog.isActive)
                        TraceLog.Write("FsStarted: (Normalised) Simulator Started Event received.  Collecting additional state information.");

                    // State requests are issued before the airport list is populated and
                    // predictions run.
                    RequestFsTimeSimStart();
                    RequestFsUserVectorSimStart();
                    RequestFsCrashDetectionState();

                    PopulateAirportSelectionList();

                    if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
                        PredictFlights(null);

                    if (TraceLog.isActive)
                        TraceLog.Write("<TrafficBoard.FsStarted");
                }
            }
        }


        protected void FSClosed()
        {
            if (TraceLog.isActive)
                TraceLog.Write("> FSClosed: the simulator has exited.");

            // The board shows the disconnected state before the connection is closed.
            SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
            CloseSimConnect(true);

            if (TraceLog.isActive)
                TraceLog.Write("< FSClosed");
        }

        protected void FSUserRepositioned()
        {
            if (TraceLog.isActive)
                TraceLog.Write("User aircraft position has changed through the simulator GUI dialog.  Disabling Return To Base.");
            // Repositioning ends return-to-base in every mode; when it came from following an AI,
            // the follow state and tracked object id are also cleared.
            if (_rtbMode == RETURN_TO_BASE.FROM_FOLLOW_AI)
            {
                ResetFollowAI();
                _trackedObjectID = 0;
            }

            _rtbMode = RETURN_TO_BASE.NOT_ACTIVE;
        }


        protected void FsUserVectorUpdate(ref FSObjects.Aircraft.SIMPLE_VECTOR userVector, bool firstTime)
        {
            // Only the first vector update triggers the request for the user's first state.
            if (firstTime)
            {
                // The first update is an indication that the user is actually  flying, rather than in the UI.
                //
                RequestFsFirstUserState();
            }

            // Update the vector in the AI database.
            //
            _userAircraft.vector = userVector;

            // Key 1u is the user aircraft's row; it may be absent, so each table write below is
            // guarded by a null check.
            DataRow internalAiRow = _aiDataTable.Rows.Find(1u);

            // Update the distance from the user to the arrival airpot.
            //
            if (_userAircraft.ArrivalAirport != null)
            {
                // The user aircraft's own distance is always updated, even when there is no table
                // row to show it in.
                _userAircraft.UpdateArrivalDistance();
                if (internalAiRow != null)
                {
                    double distance = _userAircraft.ArrivalAirport.CalculateArrivalDistance(_userAircraft.internalData, userVector.latitude,
                        userVector.longitude);
                    if (distance != 0) // Do not zero out the old distance when the AI crosses the user.
                        internalAiRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE] = Math.Round(distance, _liveSettings.distancePrecision);
                }
            }

            // Update the distance from the user to the departue airport.
            //
            if (_userAircraft.DepartureAirport != null)
            {
                _userAircraft.UpdateDepartureDistance();
                if (internalAiRow != null)
                {
                    double distance = _userAircraft.DepartureAirport.CalculateDepartureDistance(_userAircraft.internalData, userVector.latitude,
                        userVector.longitude);
                    if (distance != 0) // Do not zero out the old distance when the AI crosses the user.
                        internalAiRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE] = Math.Round(distance, _liveSettings.distancePrecision);
                }
            }

            // Downgrade to the older integer format.
            //
            if (internalAiRow != null)
            {
                internalAiRow[(int)AI_DATA_TABLE_COLUMNS.HEADING] = userVector.trueHeading;
                // Air speed values at or above int.MaxValue are not written, so the column keeps
                // its previous speed.
                if (userVector.airSpeed < int.MaxValue)
                    internalAiRow[(int)AI_DATA_TABLE_COLUMNS.SPEED] = userVector.airSpeed;
                internalAiRow[(int)AI_DATA_TABLE_COLUMNS.ALTITUDE] = userVector.altitude;
            }
        }

        /// <summary>
        /// At simulator start only the stored vector is refreshed; the table row and distances wait
        /// for FsUserVectorUpdate.
        /// </summary>
        protected void FsUserVectorSimStart(ref FSObjects.Aircraft.SIMPLE_VECTOR userVector)
        {
            _userAircraft.vector = userVector;
        }

        /// <summary>
        /// Maps the board's reserved keys to clicks on its own controls and returns true when a key
        /// was handled; any other key returns false.
        /// </summary>
        protected bool FSReservedKeyPressed(RESERVED_KEY_EVENTS keystroke)
        {
            bool overrides = false;
            switch (keystroke)
            {
                case RESERVED_KEY_EVENTS.PREVIOUS:
                    if (TraceLog.isActive) TraceLog.Write("MTB Page Up Keystroke received from the simulator.");
                    PreviousButton.PerformClick();
                    overrides = true;
                    break;
                case RESERVED_KEY_EVENTS.NEXT:
                    if (TraceLog.isActive) TraceLog.Write("MTB Page Down Keystroke received from the simulator.");
                    NextButton.PerformClick();
                    overrides = true;
                    break;
                case RESERVED_KEY_EVENTS.ARRIVALS:
                    if (TraceLog.isActive) TraceLog.Write("MTB Page Up Arrivals received from the simulator.");
                    ArrivalsControl.PerformClick();
                    overrides = true;
                    break;
                case RESERVED_KEY_EVENTS.DEPARTURES:
                    if (TraceLog.isActive) TraceLog.Write("MTB Page Up Departures received from the simulator.");
                    DeparturesControl.PerformClick();
                    overrides = true;
                    break;
            }
            return overrides;
        }

        protected void FSInterfaceOpened(string sim, string simVersion, string apiVersion)
        {
            // The simulator name and version are joined with a space to make _fsVersion.
            _fsVersion = string.Format("{0} {1}", sim, simVersion); 
            if (TraceLog.isActive)
                TraceLog.Write(string.Format("FSInterfaceOpened Connected to {0} API:{1}",
                        _fsVersion, apiVersion));

            // Connecting to a simulator other than the configured one throws
            // StbDisconnectException.
            if (sim != STB.Simulator.FlightSimulator.GetSimulatorConnectionName())
                throw new StbDisconnectException(string.Format ("Mismatch between STB configuration and simulator connection.  " +
                    "STB is configured for {0}, but connected to {1}.  Please start the version of STB appropriate to the simulator you wish to use.",
                    STB.Simulator.FlightSimulator.GetFullSimulatorName(), sim));

            DisplayBoxMessage("Connected successfully to " + _fsVersion);

            // Determine whether the FS is remote by the presence of a simconnect.cfg file in the application folder. 
            //
            _fsIsRemote = (STB.Utilities.FileHelper.FindSimConnect() != null);

            // Determine whether to use a remote database by copying the connection method.
            //
            _dataSourceIsRemote = _fsIsRemote;

            // Execute any camera deployment requirements.
            //
            _viewAiCameraDeployer.DeployAfterFsConnected();
        }

        /// <summary>
        /// Creates _ut2Database as a remote or local database according to _dataSourceIsRemote,
        /// then opens the cache manager's caches.
        /// </summary>
        private void OpenDataSources()
        {
            if (TraceLog.isActive)
                TraceLog.Write("> TrafficBoard.OpenDataSources()");

            if (_dataSourceIsRemote)
            {
                DisplayBoxMessage(string.Format("Connecting to Remote STB Data Server (STB-DS), please wait."));
                // Refresh repaints the form at once, so the message is shown before the remote
                // connection call.
                Refresh();

                _ut2Database = new Ut2RemoteDatabase();
                Ut2RemoteDatabase remoteDatabase = (Ut2RemoteDatabase)_ut2Database;
                string stbDsVersion = remoteDatabase.GetStbDsVersion();
                // The call throws when the required level is greater than the server's version; an
                // equal or newer server is accepted.
                Utilities.VersionComparison testLevel = Utilities.VRMF.Compare(REQUIRED_STBDS_LEVEL, stbDsVersion);
                if (testLevel == Utilities.VersionComparison.AisGreaterThanB)
                {
                    throw new StbDisconnectException(string.Format(
                        "STB Data Server (STB-DS) is not at the required software level.  STB-DS version {0} is required on the {1} computer.",
                        REQUIRED_STBDS_LEVEL, STB.Simulator.FlightSimulator.GetSimulatorName()));
                }
                DisplayBoxMessage(string.Format("STB-DS connection successul, using server version {0}", stbDsVersion));
                Refresh();
            }
            else
            {
                DisplayBoxMessage(string.Format("Connecting to Local STB Data Source..."));
                Refresh();
                _ut2Database = new Ut2LocalDatabase();
            }

            // The two flags come from one setting, so at most one is true; both are false when no
            // override is configured.
            bool useLocalBackingStores = _config.overrideDatabase == ClientConfigFile.OVERRIDE_DATABASE.USE_LOCAL;
            bool useRemoteBackingStores = _config.overrideDatabase == ClientConfigFile.OVERRIDE_DATABASE.USE_REMOTE;
            _cacheManager.OpenCaches(useLocalBackingStores, useRemoteBackingStores);



            // Remote connections have already shown their own success message with the server
            // version.
            if (!_dataSourceIsRemote)
                DisplayBoxMessage(string.Format("Data Source connection successful, using {0}.",
                    _cacheManager.airports.GetBackingStoreName()));
            if (TraceLog.isActive)
                TraceLog.Write("< TrafficBoard.OpenDataSources()");
        }
        /// <summary>
        /// Switches all five status indicators off, each with its localised label.
        /// </summary>
        private void SetDefaultIndicatorState()
        {
            SetIndicatorState(AIRoundPendingLabel, false, Language.GetNLSText(Language.STRING_KEYS.AIROUND_PENDING_INDICATOR));
            SetIndicatorState(Com1InUseLabel, false, Language.GetNLSText(Language.STRING_KEYS.COM1_IN_USE_INDICATOR));
            SetIndicatorState(UserAircraftInUseLabel, false, Language.GetNLSText(Language.STRING_KEYS.USER_AIRCRAFT_IN_USE_INDICATOR));
            SetIndicatorState(UserFlightController, false, Language.GetNLSText(Language.STRING_KEYS.USER_FLIGHT_CONTROL));
            SetIndicatorState(AutoAirportSelectLabel, false, Language.GetNLSText(Language.STRING_KEYS.AUTO_AIRPORT_SELECT_INDICATOR));
        }

        /// <summary>
        /// Turns slew on or off for one AI aircraft; a null row is looked up by fsObjectId, and an
        /// id not in the table shows a dialogue with the id and does nothing else.
        /// </summary>
        private void SetAISlewState(bool setSlewOn, uint fsObjectId, DataRow flight)
        {
            // If MTB does not know about this flight , the FSOBJECTID is probably wrong
            //
            if (flight == null)
            {
                flight = _aiDataTable.Rows.Find(fsObjectId);
                if (flight == null)
                {
                    string[] fsId = { fsObjectId.ToString() };
                    Language.Dialogue(Language.STRING_KEYS.OB, fsId);
                    return;
                }
            }

            Flights.InternalData data = (Flights.InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            if (setSlewOn)
            {
                TransmitClientAIEvent(StbSimConnect.SYSTEM_EVENTS.SLEW_ON, fsObjectId, 0);
                data.slewActive = true;
                data.fsState = "slew";
                // Slew on sets both the internal state and the display column, while slew off
                // below only clears slewActive and asks for fresh data.
                flight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = Language.GetNLSText(Language.STRING_KEYS.SLW);

                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("SetAISlewState: Switching slew on for object #{0}#.", fsObjectId));
            }
            else
            {
                TransmitClientAIEvent(StbSimConnect.SYSTEM_EVENTS.SLEW_OFF, fsObjectId, 0);
                data.slewActive = false;

                // Request fresh data straight away.
                //
                RequestFsAiData(fsObjectId);

                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("SetAISlewState: Switching slew off for object #{0}#.", fsObjectId));
            }
        }


        /// <summary>
        /// Returns true only when it warps the AI aircraft to parking; it reads
        /// _userAircraft.ArrivalAirport without a null check, so callers must have set an arrival
        /// airport.
        /// </summary>
        private bool EnforceUserAiSeparation(DataRow aiFlight, Flights.InternalData aiInternalData, uint fsObjectId)
        {
            // Don't do anything if the flight is not near the destination.
            //
            if (aiInternalData.fsState != "landing")
                return false;

            // Only AI landing at the same airport as the user can conflict.
            if (!aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO].Equals(_userAircraft.ArrivalAirport.icaoCode))
                return false;

            // Don't pick on me.
            //
            if (fsObjectId == 1u)
                return false;

            // Determine if the distance between the aircraft is plausible for a conflict.
            //
            double distance = FSObjects.Coordinates.CalculateDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude, aiInternalData.coordinates.latitude, aiInternalData.coordinates.longitude);

            // Aircraft farther apart than minimumSeparation (nautical miles, per the trace) are
            // left alone.
            if (distance > _liveSettings.minimumSeparation)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("EnforceUserAiSeparation: No user separation conflict with #{0}#, due to separation {1}).", fsObjectId, distance));
                return false;
            }

            // Determine if the aircraft are pointing towards one another.
            //
            int aiHeading = (int)aiFlight[(int)AI_DATA_TABLE_COLUMNS.HEADING];
            // The AI's heading from the table must match the user's heading within the 20-degree
            // tolerance given to CompareHeadings.
            if (!FSObjects.Coordinates.CompareHeadings(_userAircraft.vector.trueHeading, aiHeading, 20))
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("EnforceUserAiSeparation: No user separation conflict with #{0}#, due to heading variation (user {1}, AI {2}).",
                        fsObjectId, _userAircraft.vector.trueHeading, aiHeading));
                return false;
            }

            // Determine if the user aircraft is on course to meet the AI
            //
            int angleToUser = (int)FSObjects.Coordinates.CalculateBearing(_userAircraft.vector.latitude, _userAircraft.vector.longitude, aiInternalData.coordinates);
            // The bearing from the user to the AI must also lie within 20 degrees of the user's
            // heading, meaning the user is pointed at the AI; only when all three checks pass is
            // the AI warped.
            if (!FSObjects.Coordinates.CompareHeadings(_userAircraft.vector.trueHeading, angleToUser, 20))
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("EnforceUserAiSeparation: No user separation conflict with #{0}#, due to AI bearing (user {1}, AI {2}, offset {3}).",
                        fsObjectId, _userAircraft.vector.trueHeading, angleToUser, _userAircraft.vector.trueHeading - angleToUser));
                return false;
            }
            if (TraceLog.isActive)
                TraceLog.Write(string.Format("EnforceUserAiSeparation: Warping AI #{0}# to stand as it conflicts with user aircraft (separation {1} nm)", fsObjectId,
                                            distance));

            WarpToParking(aiFlight, fsObjectId, WARP_TO_PARKING_REASON.AIRSPACE_VIOLATION_USER);
            return true;
        }


        /// <summary>
        /// True only while the user is within 10 of the arrival airport, airborne, not slewing, and
        /// approach separation is enabled in the settings.
        /// </summary>
        private bool IsUserFlightControlActive()
        {
            // User in flight, nearing destination, not on ground, not sliding and user AI separation is requested.
            //
            if (_userAircraft.DistanceToArrivalAirport < 10 &&
                _userAircraft.fsState.onGround == 0 &&
                _userAircraft.slewActive == false &&
                _liveSettings.enforceApproachSeparation)
                return true;
            else
                return false;
        }
    }
}
