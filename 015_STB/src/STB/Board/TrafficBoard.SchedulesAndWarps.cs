/*
 * Handles simulator callbacks about AI aircraft and keeps the board's AI data table in step with
 * them. When the simulator reports an aircraft's next flight, the code matches it against a cached
 * STB departure schedule (BGL traffic) or a UT2 database flight. It then updates a predicted row,
 * adds a new row, or marks the flight not in service. _scheduleAssociations maps a schedule id to
 * the object id that already flies it and is what exposes duplicates. Table rows are looked up by
 * simulator object ids and by schedule ids. Warped aircraft get a replacement row built from the
 * next departure plan, or from an invented circular plan, and airport movement counts are raised
 * and lowered with self-repair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

using STB.Board.Properties;

using STB.Ut2Interface;
using STB.Ut2SqliteApi;

using ExternalSharing;
using FSObjects;
using static FSObjects.Aircraft;
using static FSObjects.Airline;
using static FSObjects.Flights;
using STB.Utilities;
using STB.Messages;
using static STB.Board.StbSimConnect;

namespace STB.Board
{
    public abstract partial class TrafficBoard
    {
        #region reflection culled methods

        /// <summary>
        /// Matches a BGL aircraft's next flight to an STB schedule at its departure airport. The
        /// order of checks matters: an existing association with another aircraft is handled first,
        /// then a predicted row for the schedule, and only then is a fresh row created.
        /// </summary>
        private void FsNextBglFlightSchedule(uint fsObjectId, ref AI_FIXED_DATA_GROUP aiData)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> FsNextBglFlightSchedule: AI #{0}#.", fsObjectId));
            }
            // For consistency the data is checked against the local cache here.
            // In principal there is more certain knowledge here, because we are presented
            // with the next flightData by FS.  It simply may not have been cached locally for some reason.

            // Lookup the arrival airport of the aircraft.
            // Arrival airports maintain a cache of STB flight departure plans,
            // hence, this lookup absolutely requires the arrival airport binary table entry,
            // that is a departure plans binary table entry, to have been loaded and 
            // converted into a cache entry.
            Airport fromAirport = _cacheManager.airports.Get(aiData.departureIcao, true);
            // May return null when no cached schedule fits the aircraft data; a null schedule
            // skips both checks below and leads straight to a new row with no schedule.
            FlightSchedule stbDep = fromAirport.FindCurrentSchedule(ref aiData, true);
            if (stbDep != null)
            {
                // A row keyed by the schedule id rather than an object id is a predicted flight
                // placed on the board before any aircraft claimed it.
                System.Data.DataRow arrivedFlight = _aiDataTable.Rows.Find(stbDep.id);
                uint duplicateObjectId;
                // The association test runs before the predicted-row test, so an already claimed
                // schedule is never merged into a predicted row.
                if (_scheduleAssociations.TryGetValue(stbDep.id, out duplicateObjectId))
                {
                    System.Data.DataRow newFlight = CreateFlightRecord(fsObjectId, ref aiData, stbDep);
                    System.Data.DataRow duplicateFlight = _aiDataTable.Rows.Find(duplicateObjectId);
                    InternalData duplicateIntData = (InternalData)duplicateFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                    if (duplicateIntData.stbOperatedFlight == STB_OPERATED_TYPE.WARP_REPLACEMENT)
                    {
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write(String.Format("FsNextBglFlightSchedule: Next departure AI #{0}# is duplicate of STB Warp replacment.",
                                fsObjectId));
                        }
                        // The warp replacement gives up the schedule: it is remissioned using its
                        // current internal data, its schedule id is cleared to 0, and it records
                        // the new object as the one it duplicated.
                        RemissionStbOpFlight(duplicateObjectId, duplicateFlight, duplicateIntData);
                        duplicateIntData.scheduleId = 0;
                        duplicateIntData.scheduleDuplicateOf = fsObjectId;
                        // AddFlight's last argument is true only here, where the new aircraft
                        // takes over the schedule from the replacement; when a real aircraft
                        // already holds it, the new row is added with false.
                        AddFlight(fsObjectId, newFlight, true);
                    }
                    else
                    {
                        AddFlight(fsObjectId, newFlight, false);
                    }
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("< FsNextBglFlightSchdule: SPOT Next departure for AI #{0}# already exists at the departure airport as #{1}#.",
                            fsObjectId, duplicateObjectId));
                    }
                    return;
                }
                if (arrivedFlight != null)
                {
                    // The predicted row is updated in place with this aircraft and its arrival
                    // parking, so no second row appears for the same schedule.
                    UpdatePredictedBglFlight(arrivedFlight, ref aiData, fsObjectId);
                    arrivedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = NormalizeParkingData(aiData.parking);
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("< FsNextBglFlightSchdule: Next Departure is predicted.");
                    }
                    return;
                }
            }

            // Reached when no schedule was found, or when the schedule has neither an association
            // nor a predicted row.
            System.Data.DataRow flightInfo = CreateFlightRecord(fsObjectId, ref aiData, stbDep);
            AddFlight(fsObjectId, flightInfo, true);
            if (TraceLog.isActive)
            {
                TraceLog.Write("< FsNextBglFlightSchdule: Next Departure is a new flight on the board.");
            }
        }

        /// <summary>
        /// Handles an aircraft whose next flight is not on a BGL schedule. It relies on the UT2
        /// turnaround entry stored for the object when it arrived, and uses the database flight it
        /// names to find the onward leg.
        /// </summary>
        private void FSNextNonBglFlightSchedule(uint fsObjectId, ref AI_FIXED_DATA_GROUP aiData)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> FSNextNonBglFlightSchedule: Object #{0}# at {1} is a non-BGL schedule flightData",
                    fsObjectId, aiData.atIcao));
            }

            // A non-BGL aircraft departs from wherever it currently is.
            aiData.departureIcao = aiData.atIcao;
            // There is no assignment of weekday for a non-BGL aircraft.
            aiData.weekDay = int.MaxValue;

            PlaneInfo flightInfo;
            // Without a stored turnaround entry nothing is known about the onward leg, so the row
            // is added with only the simulator's data and no association.
            if (!_ut2TurnArounds.TryGetValue(fsObjectId, out flightInfo))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("FSNextNonBglFlightSchedule: AI #{0}# is incomplete, so the next flight is listed with incomplete scheduling data.",
                        fsObjectId));
                }
                DataRow arrivedFlight = CreateFlightRecord(fsObjectId, ref aiData, null);
                AddFlight(fsObjectId, arrivedFlight, false);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FSNextNonBglFlightSchedule: Not BGL nor UT2");
                }
                return;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FsNextNonBglFlightSchedule: Retreived ut2 data {0} for arrived AI #{1}#",
                    Ut2Ai.PlaneInfoToString(flightInfo), fsObjectId));
            }
            // The entry is removed as soon as it is read, so each turnaround is used for one next
            // departure only.
            _ut2TurnArounds.Remove(fsObjectId);

            // AI plane in ut2 arrival cache, using only the arrival data.
            if (flightInfo.DBFlightID == -1)
            {
                DataRow arrivedFlight = CreateFlightRecord(fsObjectId, ref aiData, null);
                InternalData intData = (InternalData)arrivedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                SetNotInService(arrivedFlight, intData);
                AddFlight(fsObjectId, arrivedFlight, false);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsNextNonBglFlightSchedule: next departure is Not in Service, terminates here.");
                }
                return;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format
                    ("FSNextNonBglFlightSchedule: Getting ut2 onward departure Flight Data for AI #{0}# using ut2 data {1}", 
                     fsObjectId, Ut2Ai.PlaneInfoToString(flightInfo)));
            }

            // After this call AirportICAO and PublicFlightNumber are read as comma-separated
            // pairs.
            _ut2Database.GetFlight(flightInfo.DBFlightID, flightInfo);

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format
                    ("FSNextNonBglFlightSchedule: Retreived ut2 onward departure Flight Data {0} for AI #{1}#",
                     Ut2Ai.PlaneInfoToString(flightInfo), fsObjectId));
            }

            // The second entry of each pair is taken for the onward leg, for example "AAAA,BBBB"
            // gives arrival BBBB. Both fields need at least two entries for index 1 to exist.
            string[] depIcaos = flightInfo.AirportICAO.Split(new char[] { ',' });
            aiData.arrivalIcao = depIcaos[1];
            string[] flightNumbers = flightInfo.PublicFlightNumber.Split(new char[] { ',' });
            aiData.flightNumber = flightNumbers[1];


            // Associate the flight with a file and database id for future lookup.
            // Get the database used to build the UT2 Cache
            Ut2SqliteData.ID_MAP dbIdMap = _ut2Database.GetScheduleIdMap(flightInfo.DBPath);
            // Calculate the pseudo schedule Id based on database id and database index.
            uint scheduleId = (uint)flightInfo.DBFlightID + dbIdMap.start;
            // The per-database start offset keeps ids from several UT2 databases apart. For
            // example, a start of 500000 and database id 120 give schedule id 500120, which must
            // not pass the map's end or the method throws.
            if (scheduleId > dbIdMap.end)
            {
                throw new InvalidOperationException(String.Format(
                    "FsNextNonBglFlightSchedule: UT2 dbId {0} exceeds permitted range {1}-{2} in database {3}.",
                    flightInfo.DBFlightID, dbIdMap.start, dbIdMap.end, flightInfo.DBPath));
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("FsNextNonBglFlightSchedule: Using ut2 dbId {0}, schedule id {1} from database {2} for next departure.",
                    flightInfo.DBFlightID, scheduleId, flightInfo.DBPath));
            }

            // Check if the ut2 data has already been loaded as an ut2 predicted flight.
            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
            {
                // In predictions mode a UT2 flight may already be on the board as a row keyed by
                // this pseudo schedule id. If it is, that row is reused and counted at its
                // airports; if it is missing, a new row is made as in the other modes.
                DataRow predictedFlight = _aiDataTable.Rows.Find(scheduleId);
                if (predictedFlight == null)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("FSNextNonBglFlightSchedule: Predicted flight for plan id {0} ut2 data {1} not found for AI #{2}#",
                        scheduleId, Ut2Ai.PlaneInfoToString(flightInfo), fsObjectId));
                    };
                    // and the flight isn't there, so it is unexpected.
                }
                else
                {
                    UpdatePredictedUt2Flight(fsObjectId, flightInfo, null, predictedFlight, scheduleId);

                    IncreaseAirportCounts(predictedFlight);
                    predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = NormalizeParkingData(aiData.parking);

                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("< FSNextNonBglFlightSchedule UpdatePredicted"));
                    };
                    return;
                }
            }



            // The row is added before the duplicate check, so an aircraft whose leg is already
            // flown by another object still appears on the board, but not in service.
            DataRow row = CreateFlightRecord(fsObjectId, ref aiData, null);
            AddFlight(fsObjectId, row, false);

            uint duplicateObjectId;
            // When another object already holds this schedule id, no second association is
            // created.
            if (_scheduleAssociations.TryGetValue(scheduleId, out duplicateObjectId))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("FsNextNonBglFlightSchedule: Next departure for arrived flight #{0}# already exists as #{1}#.  The arrived flight is placed not in service.",
                        fsObjectId, duplicateObjectId));
                }
                InternalData intData = (InternalData)row[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                SetNotInService(row, intData);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FsNextNonBglFlightSchedule: Not in Service.");
                }
                return;
            }

            // Update the new DataRow with the remaining info from the cache.
            if (flightInfo != null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("FsNextNonBglFlightSchedule: Updating next departure #{0}# with UT2 cache data {1}", 
                        fsObjectId, Ut2Ai.PlaneInfoToString(flightInfo)));
                }
                InternalData intData = (InternalData)row[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                UpdateIncompleteFlight(fsObjectId, row, intData, flightInfo);
                CreateScheduleAssociation(scheduleId, fsObjectId);
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write("< FSNextNonBglFlightSchedule");
            }
        }

        

        /// <summary>
        /// Adds one departure to the flight's departure airport and, when an arrival ICAO is
        /// present, one arrival to that airport. Get with true is passed here as when schedules are
        /// resolved above. The object id is read only for tracing.
        /// </summary>
        private void IncreaseAirportCounts(DataRow flight)
        {
            uint fsObjectId;
            if (TraceLog.isActive)
            {
                fsObjectId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                TraceLog.Write(String.Format("> IncreaseAirportCounts, AI:#{0}#", fsObjectId));
            }

            // Increment the departure airport count.
            String depAirport = (string)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            Airport from = _cacheManager.airports.Get(depAirport, true);
            from.IncreaseDeparturesCount();

            // Increment the arrival airport count.
            Airport to = null;
            // Both DBNull and an empty string mean no arrival airport, and then no arrival count
            // is changed.
            if ((flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] != DBNull.Value))
            {
                String arrAirport = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                if (arrAirport != "")
                {
                    to = _cacheManager.airports.Get(arrAirport, true);
                    to.IncreaseArrivalsCount();
                }
            }

            if (TraceLog.isActive)
            {
                if (to == null)
                {
                    TraceLog.Write(
                        String.Format("< IncreaseAirportCounts, Departures:{0},  No Arrival Airport.", 
                        from));
                }
                else
                {
                    TraceLog.Write(
                        String.Format("< IncreaseAirportCounts, Arrivals:{0}, Departures:{1},", 
                        from.ToString(), to.ToString()));
                }
            }
        }

        /// <summary>
        /// Mirror of IncreaseAirportCounts. Each decrement's outcome goes to
        /// HandleDecreaseAirportCountResult, which may evict the airport from the cache or rebuild
        /// its counts.
        /// </summary>
        private void DecreaseAirportCounts(DataRow flight)
        {
            uint fsObjectId;
            if (TraceLog.isActive)
            {
                fsObjectId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                TraceLog.Write(String.Format("> DecreaseAirportCounts, AI:#{0}#", 
                    fsObjectId));
            }

            // Decrement the departure airport count.
            String depAirport = (string)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            Airport from = _cacheManager.airports.Get(depAirport, true);
            Airport.DECREASE_MOVEMENT_OUTCOME outCome = from.DecreaseDeparturesCount();
            HandleDecreaseAirportCountResult("Departures", from, outCome);

            // Decrement the arrival airport count.
            Airport to = null;
            if ((flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] != DBNull.Value))
            {
                String arrAirport = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                if (arrAirport != "")
                {
                    to = _cacheManager.airports.Get(arrAirport, true);
                    outCome = to.DecreaseArrivalsCount();
                    HandleDecreaseAirportCountResult("Arrivals", to, outCome);

                }
            }

            if (TraceLog.isActive)
            {
                if (to == null)
                {
                    TraceLog.Write(
                        String.Format("< DecreaseAirportCounts, Departures:{0},  No Arrival Airport.",
                        from));
                }
                else
                {
                    TraceLog.Write(
                        String.Format("< DecreaseAirportCounts, Arrivals:{0}, Departures:{1},",
                        from.ToString(), to.ToString()));
                }
            }
        }

        /// <summary>
        /// Reacts to the result of lowering an airport count. An airport left with no flights is
        /// removed from the cache. A count that dropped below zero is rebuilt from the AI flights
        /// now known. Any other outcome needs nothing.
        /// </summary>
        void HandleDecreaseAirportCountResult(string direction, Airport airport, Airport.DECREASE_MOVEMENT_OUTCOME outcome)
        {
            switch (outcome)
            {
                case Airport.DECREASE_MOVEMENT_OUTCOME.NO_FLIGHTS:
                    _cacheManager.airports.RemoveFromCache(airport.icaoCode);
                    break;
                case Airport.DECREASE_MOVEMENT_OUTCOME.BELOW_ZERO:
                    // Repair is to count up the departures and arrivals again,
                    // close but unverified.  Using the UT2 recorded arrivals and
                    // departures is unverified, and will include plans that have not been warped.
                    int arrivals = CalculateArrivalCount(airport.icaoCode);
                    // Both counts are recomputed and written together, so a negative count on one
                    // side also resets the other side to the recounted value.
                    int departures = CalculateDepartureCount(airport.icaoCode);
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format(
                            "HandleDecreaseAirportCountResult: SPOT Airport count below zero at {0}, resetting to arrivals {1}, departures {2} from AI.",
                            airport.ToString(), arrivals.ToString(), departures.ToString()));
                    }
                    airport.SetMovementCounts((short)arrivals, (short)departures);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Only objects whose category string is exactly "Airplane" or "Helicopter" (case-sensitive
        /// Equals) trigger a data request; every other category is logged and ignored.
        /// </summary>
        protected void FSNewAIObjectCreated(uint fsObjectId, NEW_AI_VALIDATION validationData)
        {
            if (validationData.aircraftData.Equals("Airplane") || validationData.aircraftData.Equals("Helicopter"))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("FSNewAIObjectCreated: Requesting data for new AI aircraft Object #{0}#, object category {1}",
                        fsObjectId, validationData.aircraftData));
                }
                RequestDataForNewAircraft(fsObjectId);
            }
            else 
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("Validation:Ignoring non-Aircraft AI Object #{0}#, object category {1}.",
                        fsObjectId, validationData.aircraftData));
                 }
            }
        }

        /// <summary>
        /// Receives the simulator's aircraft list one entry per call, with entry numbered from 1 to
        /// totalEntries. The first entry sets the loading state and sizes the progress bar, every
        /// entry steps the bar, and the last entry hides it and chooses the next connection state.
        /// With one entry in all, both blocks run in the same call.
        /// </summary>
        protected void FsAircraftList(uint entry, uint totalEntries, uint fsObjectId, AI_FIXED_DATA_GROUP aiData)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FSAircraftList: Receiving object #{0}#, entry {1} out of {2}.",
                    fsObjectId, entry, totalEntries));
            }
            if (entry == 1)
            {
                SetConnectionState(FS_CONNECTION_STATE.LOADING_FLIGHTS);
                BoardLoadBar.Minimum = 1;
                BoardLoadBar.Maximum = (int)totalEntries;
                BoardLoadBar.Visible = true;
                BoardLoadBar.Value = 1;
                BoardLoadBar.Step = 1;
            }
            BoardLoadBar.PerformStep();

            // Only object ids inside the inclusive AI range become flights; other entries still
            // advance the progress bar.
            if (fsObjectId >= FlightIdRange.AI_MIN && fsObjectId <= FlightIdRange.AI_MAX)
            {
                FSNewFlightCreated(fsObjectId, ref aiData);
            }

            if (entry == totalEntries)
            {
                BoardLoadBar.Visible = false;
                // The connected flag is set only after the final entry, once the whole list has
                // been processed.
                _ut2StbConnected = true;

                // Aircraft data is fully loaded now.
                if (_simRunState == SIMULATOR_RUN_STATE.FLYING)
                {
                    SetConnectionState(FS_CONNECTION_STATE.SIMULATOR_FLYING_FIRST_TIME);
                }
                else
                {
                    SetConnectionState(FS_CONNECTION_STATE.SIMULATOR_STOPPED);
                }
            }
        }

        /// <summary>
        /// Accepts the view list callback and does nothing with it.
        /// </summary>
        protected void FSViewAIList(uint entry, uint totalEntries, uint fsObjectId)
        { }
        #endregion reflection culled methods

        /// <summary>
        /// Any AI aircraft when warped will reappear in the simulator to take off from another airport.
        /// 
        /// So an flight that is to get replaced, its arrival plan is found,
        /// and a new flight is made from the arrival plan to its next depature inferred from the 
        /// remote airport.
        /// 
        /// To make a new aircraft from a flight plan, requires taking the old DataRow flight information,
        /// and replacing its departure and arrival details.
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="warpedFlight"></param>
        /// <returns></returns>
        private DataRow CreateWarpReplacement(
            uint fsObjectId,
            DataRow warpedFlight,
            InternalData warpedIntData)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> CreateWarpReplacement: Warped AI #{0}#.",fsObjectId));
            }
            // The warped flight's own departure plan is looked up at its departure airport by
            // aircraft type and schedule id. The names here read from the replacement's side: the
            // warped departure airport is where the replacement will arrive.
            string aircraftType = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
            string warpedArrAirportIcao = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            Airport warpedArrAirport = _cacheManager.airports.Get(warpedArrAirportIcao, false);
            string warpedDepAirportIcao = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            Airport warpedDepAirport = _cacheManager.airports.Get(warpedDepAirportIcao, false);
            FlightPlan warpedArrivalPlan = warpedArrAirport.GetDeparturePlan(aircraftType, warpedIntData.scheduleId);

            // Normally a warped replacement has an arrival schedule based on a departure plan on the arrival airport.
            FlightPlan stbDepPlan = null;
            if (warpedArrivalPlan != null)
            {
                // The plan's nextId links to the following leg, which is searched among departures
                // at the airport the warped flight was heading to.
                stbDepPlan = warpedDepAirport.FindNextDeparturePlan(aircraftType, warpedArrivalPlan.nextId);
            }
            // Reached when the warped flight had no plan or its plan had no findable next leg.
            if (stbDepPlan == null)
            {
                // If there is no next departure plan to find, then invent a circular replacement.
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("CreateWarpReplacement: Cannot find departure flight plan at arrival airport for #{0}# at {1}.",
                        fsObjectId, warpedDepAirport));
                }
                // First try replacing it will an internally derived plan.
                stbDepPlan = MakeCircularFlightPlan(fsObjectId, warpedFlight, warpedIntData);
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("CreateWarpReplacement: STB Replacement flight using departure plan {0} from airport {1}.",
                    stbDepPlan, warpedDepAirport));
            }


            // Calculate the actual departure time of the STB arrival from the arriving aircraft.
            FsTime.DAY_AND_SECONDS start = new FsTime.DAY_AND_SECONDS(_simTime.localSimDay, _simTime.localDaySeconds);
            FsTime.WEEK_CLOCK stbDepTime;
            try
            {
                // The next departure is searched from the current local sim day and second. An
                // index error from the timetable is rethrown as InvalidDataException carrying the
                // plan and object id.
                stbDepTime = stbDepPlan.time.GetNextDeparture(ref start, _simTime.localSimDay, (short)_simTime.timeZoneOffset);
            }
            catch (IndexOutOfRangeException exception)
            {
                string msg = string.Format("Unable to calculate aircraft departure.\nstbDepPlan:{0}, fsObjectId:{1}\n{2}",
                    stbDepPlan, fsObjectId, exception);
                throw new System.IO.InvalidDataException(msg);
            }
            // The schedule built from the plan and its departure second supplies the id used for
            // the duplicate check.
            FlightSchedule fsStbDep = new FlightSchedule(stbDepPlan, (uint)stbDepTime.daySeconds);

            uint duplicateObjectId;
            // A plan with id 0 skips the duplicate check entirely.
            if (stbDepPlan.id > 0)
            {
                if (_scheduleAssociations.TryGetValue(fsStbDep.id, out duplicateObjectId))
                {
                    // Don't duplicate a plan that is already associated with an aircraft.
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("< CreateWarpReplacement: STB Flight #{0}#, plan {1} already exists as AI #{2}#.  Deleted STB Flight.",
                            fsObjectId, fsStbDep.id, duplicateObjectId));
                    }
                    // A null return tells the caller that no replacement row was made, because the
                    // plan already has an aircraft.
                    return null;
                }
            }

            // The new flight is an arrival at the warpped airport, so it's estimated arrival time is calculated from the timetable 
            // and the pilot delay setting.
            ushort simDays = (ushort)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK];
            FsTime.DAY_AND_SECONDS start2 = new FsTime.DAY_AND_SECONDS(simDays, warpedIntData.arrivalDaySeconds);
            FlightScheduleTimes stdTimes = new FlightScheduleTimes(stbDepPlan, _simTime.localSimDay, warpedIntData.scheduleTimeZone);
            // The timetable clocks start from the warped flight's arrival day and second, and are
            // shifted by the arrival offset setting.
            stdTimes.CalculateNextClocks(ref start2, _liveSettings.arrivalOffsetMinutes);

            // Now calculate FlightData.InternalData
            string depStbFlightNo;
            Airline.CONFIGURATION_DATA airlineInfo;
            InternalData intData = new InternalData();
            string warpedIcao = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
            // When the warped flight's ATC airline is in the airline database, its configured
            // flight type and IATA code format the flight number; otherwise the warped flight's
            // type is used with no code.
            if (_airlineDatabase.TryGetValue(warpedIcao, out airlineInfo))
            {
                depStbFlightNo = FormatFlightCode(airlineInfo.flightType, airlineInfo.iataCode, stbDepPlan.flightNumber);
            }
            else
            {
                depStbFlightNo = FormatFlightCode(warpedIntData.flightType, null, stbDepPlan.flightNumber);
            }

            DataRow theRow = _aiDataTable.NewRow();
            theRow[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = fsObjectId;
            string depAirportIcao = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            // The replacement departs from the warped flight's arrival airport and flies to the
            // plan's remote airport.
            theRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = depAirportIcao;
            theRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = stbDepPlan.remoteAirport;
            // calculate departure time fields.
            int days = _simTime.localSimDay;
            int seconds = _simTime.localDaySeconds;
            // The offset from the current local day and second to the departure clock is added to
            // the simulator's absolute time. If the difference came to 3600, the row would hold
            // absoluteTime + 3600.
            uint departureAbsoluteTime = FsTime.CalculateDifference(
                days, seconds, stdTimes.departureClock.simDays, stdTimes.departureClock.daySeconds);
            departureAbsoluteTime += _simTime.absoluteTime;
            theRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = departureAbsoluteTime;
            theRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = stdTimes.departureClock.display;
            theRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = stdTimes.departureClock.simDays;
            intData.departureDaySeconds = stdTimes.departureClock.daySeconds;

            // calculate arrival time fields.
            days = _simTime.localSimDay;
            seconds = _simTime.localDaySeconds;
            // The same calculation is done against the arrival clock; the result is the scheduled
            // arrival absolute time despite the variable's name.
            uint departureAbsoluteTime2 = FsTime.CalculateDifference(days, seconds, stdTimes.arrivalClock.simDays, stdTimes.arrivalClock.daySeconds);
            departureAbsoluteTime2 += _simTime.absoluteTime;
            theRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = departureAbsoluteTime2;
            theRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = stdTimes.arrivalClock.display;
            theRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = stdTimes.arrivalClock.simDays;
            intData.arrivalDaySeconds = stdTimes.arrivalClock.daySeconds;

            intData.normalisedDepartureState = NORMALISED_DEPARTURE_STATE.SCHEDULED;
            intData.normalisedArrivalState = NORMALISED_ARRIVAL_STATE.ON_TIME;

            // Some fields duplicated from the previous arrival.
            theRow[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
            theRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE];
            theRow[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
            theRow[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = warpedIcao;
            theRow[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
            theRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(intData.normalisedArrivalState, FLIGHT_TYPE.PASSENGER);
            theRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(intData.normalisedDepartureState, FLIGHT_TYPE.PASSENGER);
            theRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW];

            // Current FS state is unknown.
            theRow[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState(intData.fsState);
            theRow[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE];
            theRow[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = intData;

            // Final, unusal flight data as returned by FS.
            theRow[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState("no data");
            // The WARP_REPLACEMENT marker is what FsNextBglFlightSchedule checks when a real
            // aircraft later reports the same schedule, so that it can take the schedule over.
            intData.stbOperatedFlight = STB_OPERATED_TYPE.WARP_REPLACEMENT;
            intData.flightType = warpedIntData.flightType;
            intData.fsFlightNumber = stbDepPlan.flightNumber;
            intData.fsAircraftName = warpedIntData.fsAircraftName;
            intData.scheduleTimeZone = warpedIntData.scheduleTimeZone;
            intData.scheduleType = SCHEDULE_TYPE.BGL;
            intData.coordinates = warpedIntData.coordinates;
            intData.initialFsState = "sleep";
            intData.scheduleId = stbDepPlan.id;
            // In summary mode no link to the replaced object is kept.
            if (_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY)
            {
                // An association between the replaced flight and a replacement,
                // provides for user facility showing a linked blocked time and product.
                intData.replaces = fsObjectId;
            }

            Airport warpedDepAirportInfo = _cacheManager.airports.Get(depAirportIcao, false);
            Airport depAirportInfo = _cacheManager.airports.Get(stbDepPlan.remoteAirport, false);
            // The pre-board time is based on the departure absolute time computed above and on
            // both airports' cache entries.
            intData.preBoardStartAbsTime = CalcPreboardTime(
                fsObjectId, SCHEDULE_TYPE.OTHER, departureAbsoluteTime,
                warpedDepAirportInfo, depAirportInfo);

            // The fold setting applies to both airport descriptions and the flight number; ICAO
            // codes are written as they are.
            if (_liveSettings.foldToUpperCase)
            {
                theRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = warpedDepAirportInfo.description.ToUpper();
                theRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = depAirportInfo.description.ToUpper();
                theRow[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = depStbFlightNo.ToUpper();
            }
            else
            {
                theRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = warpedDepAirportInfo.description;
                theRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = depAirportInfo.description;
                theRow[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = depStbFlightNo;
            }

            if (TraceLog.isActive)
            {
                // Output trace information
                WriteNewFlightMessage("< CreateWarpReplacement: Replacement flight details ", theRow);
                TraceLog.Write(intData.ToString());
            }
            return theRow;
        }

        /// <summary>
        /// Invents a plan that departs 45 to 134 minutes after the current zulu time, since
        /// Next(90) yields 0 to 89. Its duration equals the warped flight's scheduled block time,
        /// and the plan repeats weekly. It is used when no real next departure plan can be found.
        /// </summary>
        private FlightPlan MakeCircularFlightPlan(uint fsObjectId,
            DataRow warpedFlight, InternalData deadIntData)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("MakeCircularFlightPlan: Making a circular flight plan for AI #{0}.",
                    fsObjectId));
            }

            int planDay = FsTime.ConvertSimDayToPlanDay(_simTime.zuluSimDay);
            int minutes = _simTime.zuluDaySeconds / 60;
            int depMinutes = minutes + 45 + RandomNumbers.generator.Next(90);
            // Example: if MINUTES_PER_DAY is 1440 and zulu is 1410 minutes with a random 20,
            // depMinutes is 1475, so it wraps to 35 and the plan day is passed through
            // ConvertPlanDayToSimDay.
            if (depMinutes >= MINUTES_PER_DAY)
            {
                depMinutes -= MINUTES_PER_DAY;
                planDay = FsTime.ConvertPlanDayToSimDay(planDay);
            }

            uint warpedTime = (uint)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
            uint arrTime = (uint)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
            // Absolute times are in seconds, so dividing by 60 gives minutes. For example, 5400
            // seconds between departure and arrival gives 90.
            uint deltaTime = (arrTime - warpedTime) / 60;
            int depTotalMinutes = (planDay * MINUTES_PER_DAY) + depMinutes;
            int arrivalTotalMinutes = depTotalMinutes + (int)deltaTime;
            // Arrival minutes past the end of the week wrap to its start, so an arrival can fall
            // numerically before its departure.
            if (arrivalTotalMinutes >= FsTime.MINUTES_PER_WEEK)
            {
                arrivalTotalMinutes -= FsTime.MINUTES_PER_WEEK;
            }
            StbTime stb = new StbTime(FsScaledTime.REPEAT_PERIOD.ONE_WEEK, depTotalMinutes, arrivalTotalMinutes);
            string depAirportIcao = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            // The plan uses the warped flight's departure ICAO and keeps its simulator flight
            // number.
            FlightPlan retVal = new FlightPlan(stb, depAirportIcao, deadIntData.fsFlightNumber);
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("MakeCircularFlightPlan: Created circular flight plan {0}",retVal));
            }

            return retVal;
        }

        /// <summary>
        /// Builds one trace line from a row's columns in the form flight number, from day-time
        /// airport (ICAO), to day-time airport (ICAO), airline and aircraft.
        /// StringBuilder.Append(object) writes a DBNull column as an empty string.
        /// </summary>
        private void WriteNewFlightMessage(string caller, System.Data.DataRow flight)
        {
            StringBuilder message = new StringBuilder();
            message.Append(caller);
            message.Append("Simulator ID:#");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]);
            message.Append("#, Flt#: ");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]);
            message.Append(", From: ");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK]);
            message.Append("-");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME]);
            message.Append(" ");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION]);
            message.Append(" (");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO]);
            message.Append("), To: ");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK]);
            message.Append("-");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME]);
            message.Append(" ");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]);
            message.Append(" (");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]);
            message.Append("), Airline:");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME]);
            message.Append(" (");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME]);
            message.Append("), Aircraft: ");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]);
            message.Append(" (");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE]);
            message.Append(", ");
            message.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID]);
            message.Append(")");
            TraceLog.Write(message.ToString());
        }
    } // class TrafficBoard
} // namespace Traffic_Board
