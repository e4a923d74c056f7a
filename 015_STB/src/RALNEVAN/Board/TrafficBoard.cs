/*
 * Handles simulator notifications about AI objects for the traffic board. It filters new objects
 * by category, loads the initial aircraft list behind a progress bar, and turns each unknown AI
 * into a flight row, matching it to a schedule or marking it as a duplicate of a schedule that is
 * already in use. It also builds warp replacement rows, taken from the next plan at the arrival
 * airport or from a synthetic circular plan, and completes AI that RALNEVAN itself created once
 * the simulator reports their object id. These steps share _aiDataTable, _scheduleAssociations,
 * _ralnevanAiBroker and _ralnevanOperatedFlightIDs. _aiDataTable.Rows.Find is called with
 * simulator object ids in some places and with schedule ids in others.
 */
#region --------------------------  USING   ---------------------------------
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

using FSObjects;
using RALNEVAN.Messages;
using RALNEVAN.Utilities;
#endregion


namespace RALNEVAN.Board
{
	public abstract partial class TrafficBoard : Form
	{

        /************************************************************************
        *
        * Function:     FSNewAIObjectCreated
        *
        * Description:  Requests data for a new AI object that is an aircraft.
        *
        ************************************************************************/
        protected void FSNewAIObjectCreated(
            uint fsObjectId,
            RalnevanSimConnect.NEW_AI_VALIDATION validationData)
        {
            // The category test is an exact, case-sensitive comparison. Only "Airplane" and
            // "Helicopter" lead to a data request, and its reply is handled elsewhere. Any other
            // category, including the same word with different casing, is only traced.
            if ((validationData.aircraftData.Equals("Airplane")) ||
                (validationData.aircraftData.Equals("Helicopter")))
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format(
                        "FSNewAIObjectCreated: Requesting data for new AI aircraft " +
                        "Object #{0}#, object category {1}",
                        fsObjectId,
                        validationData.aircraftData)
                    );

                RequestDataForNewAircraft(fsObjectId);
            }
            else
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format(
                        "Validation:Ignoring non-Aircraft AI Object " +
                        "#{0}#, object category {1}.",
                        fsObjectId,
                        validationData.aircraftData)
                    );
            }
        }

        /************************************************************************
        *
        * Function:     FsAircraftList
        *
        * Description:  Stage 1 of Board initialisation.
        *
        ************************************************************************/
        protected void FsAircraftList(
                        uint entry,
                        uint totalEntries,
                        uint fsObjectId,
                        FSObjects.Aircraft.AI_FIXED_DATA_GROUP aiData)
        {
            if (TraceLog.isActive)
                TraceLog.Write(string.Format(
                        "FSAircraftList: Receiving object #{0}#, entry {1} out of {2}.",
                        fsObjectId,
                        entry,
                        totalEntries)
                    );

            // entry counts from 1. The first entry sets up the progress bar from 1 to
            // totalEntries, and the entry equal to totalEntries finishes the load. When the list
            // has a single entry, both blocks run in the same call.
            if (entry == 1)
            {
                SetConnectionState(RalnevanSimConnect.FS_CONNECTION_STATE.LOADING_FLIGHTS);
                BoardLoadBar.Minimum = 1;
                BoardLoadBar.Maximum = (int)totalEntries;
                BoardLoadBar.Visible = true;
                BoardLoadBar.Value = 1;
                BoardLoadBar.Step = 1;
            }

            // PerformStep runs for every entry, including the skipped user object, so the bar
            // counts entries received rather than flights added. Value starts at 1 and clamps at
            // Maximum. With 5 entries the steps give 2, 3, 4 and 5, so the bar is already full
            // after the fourth entry.
            BoardLoadBar.PerformStep();

            // Ignore user object at id 1 - since this is the only one - zero used elsewhere for 'special data'.

            if (fsObjectId > 1)
                FSNewFlightCreated(fsObjectId, ref aiData);

            // The periodic signal is requested, the bar hidden and _ut2RalnevanConnected set only
            // when the final entry arrives. If the list stops early, none of these happen here.
            if (entry == totalEntries)
            {
                RequestPeriodicSignal();

                BoardLoadBar.Visible = false;

                _ut2RalnevanConnected = true;

                // Only a simulator already in the FLYING run state gives the first-time flying
                // connection state. Every other run state gives SIMULATOR_STOPPED.
                if (_simRunState == RalnevanSimConnect.SIMULATOR_RUN_STATE.FLYING)
                    SetConnectionState(RalnevanSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING_FIRST_TIME);
                else
                    SetConnectionState(RalnevanSimConnect.FS_CONNECTION_STATE.SIMULATOR_STOPPED);
            }
        }
        /************************************************************************
        *
        * Function:     FSViewAIList
        *
        * Description:  Simulator view objects are not processed.
        *
        ************************************************************************/
        protected void FSViewAIList(
                        uint entry,
                        uint totalEntries,
                        uint fsObjectId)
        {
            // Let's not worry about simulator "views"
        }

        /************************************************************************
        *
        * Function:     CreateWarpReplacement
        *
        * Description:  Create a replacement flight based on the detail of 
        *               a returned flight.
        *
        ************************************************************************/
        private DataRow CreateWarpReplacement(uint fsObjectId, DataRow warpedFlight, FSObjects.Flights.InternalData warpedIntData)
        {
            if (TraceLog.isActive)
                TraceLog.Write(string.Format(
                    "> CreateWarpReplacement: Warped AI #{0}#.",
                    fsObjectId));
            // Find a matching next plan at the arrival airport using aircraft code and using the same stand as the last one.

            string aircraftCode = (string)warpedFlight[15];
            // In a flight row, column 18 holds the departure airport code and column 17 the
            // arrival airport code. The replacement built below departs from the warped flight's
            // arrival airport.
            string ralnevanDepAirportCode = (string)warpedFlight[18];
            Airport ralnevanDepAirport = _cacheManager.airports.Get(ralnevanDepAirportCode, false);
            string ralnevanArrAirportCode = (string)warpedFlight[17];
            Airport ralnevanArrAirport = _cacheManager.airports.Get(ralnevanArrAirportCode, false);
            // The warped flight's own plan is looked up at its departure airport by aircraft code
            // and schedule id. That plan's nextId then picks the following plan at the arrival
            // airport. For example, a plan with nextId 41 leads to
            // FindNextDeparturePlan(aircraftCode, 41) at the arrival airport. If no own plan is
            // found, the next-plan lookup is skipped and the circular fallback is used.
            FlightPlan lastRalnevanArrPlan = ralnevanDepAirport.GetDeparturePlan(aircraftCode, warpedIntData.scheduleId);
            FlightPlan ralnevanDepPlan = null;
            if (lastRalnevanArrPlan != null)
                ralnevanDepPlan = ralnevanArrAirport.FindNextDeparturePlan(aircraftCode, lastRalnevanArrPlan.nextId);

            // A missing departure plan falls back to a synthetic circular plan. From here on
            // ralnevanDepPlan is never null.
            if (ralnevanDepPlan == null)
            {
                // A random schedule could exist with a flight plan with next = 0, or fall off the
                // end of sorted lastArrPlan list.

                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("CreateWarpReplacement: Cannot find departure flight plan at arrival airport for #{0}# at {1}.", fsObjectId, ralnevanArrAirport));
                // Can also happen for fixed schedule - but this should not for a warp flight calculated in fsTime.
                ralnevanDepPlan = MakeCircularFlightPlan(fsObjectId, warpedFlight, warpedIntData);
            }
            if (TraceLog.isActive)
                TraceLog.Write(string.Format("CreateWarpReplacement: RALNEVAN Replacement flight using departure plan {0} from airport {1}.", ralnevanDepPlan, ralnevanArrAirport));

            // Determine the next departure time for the this instance of the schedule.
            FsTime.DAY_AND_SECONDS currentTime = new FsTime.DAY_AND_SECONDS(
                _simTime.localSimDay, _simTime.localDaySeconds);
            FsTime.WEEK_CLOCK depClock;
            try
            {
                // GetNextDeparture receives the current local day and seconds by ref, plus the
                // local sim day and the time-zone offset narrowed to short. An
                // IndexOutOfRangeException from it is rethrown as InvalidDataException naming the
                // plan and object id, so this method either gets a clock or throws.
                depClock = ralnevanDepPlan.time.GetNextDeparture(
                    ref currentTime, _simTime.localSimDay, (short)_simTime.timeZoneOffset);
            }
            catch (IndexOutOfRangeException ex)
            {
                string msg = string.Format(
                    "Unable to calculate aircraft departure.\n" +
                    "ralnevanDepPlan:{0}, fsObjectId:{1}\n{2}", 
                    ralnevanDepPlan, fsObjectId, ex);
                throw new InvalidDataException(msg);
            }
            // The schedule instance combines the plan with the departure day-seconds. Its id is
            // the key checked in _scheduleAssociations just below.
            FlightSchedule thisDepartureSchedule = new FlightSchedule(ralnevanDepPlan, (uint)depClock.daySeconds);

            // Only plans with a positive id are checked. If this schedule instance is already
            // associated with an AI, the method returns null and builds nothing, so every caller
            // must handle a null row.
            if (ralnevanDepPlan.id > 0)
            {
                uint existingId;
                if (_scheduleAssociations.TryGetValue(thisDepartureSchedule.id, out existingId))
                {
                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format(
                            "< CreateWarpReplacement: RALNEVAN Flight #{0}#, plan {1} " +
                            "already exists as AI #{2}#.  Deleted RALNEVAN Flight.", 
                            fsObjectId, thisDepartureSchedule.id, existingId));
                    return null;
                }
            }

            // Calculate the arrival date-time at destination using the 
            // simulated week at the destination and the arrival daySeconds 
            // for that simulated week.
            ushort ralnevanArrWeekDay = (ushort)warpedFlight[22];
            // The warped flight's arrival is rebuilt from its week day in column 22 and its
            // arrivalDaySeconds. CalculateNextClocks takes that by ref together with the arrival
            // offset setting, and yields the departureClock and arrivalClock used for the columns
            // below.
            FsTime.DAY_AND_SECONDS ralnevanArrDateTime = new FsTime.DAY_AND_SECONDS(
                (int)ralnevanArrWeekDay, warpedIntData.arrivalDaySeconds);
            FlightScheduleTimes ralnevanRepScheduleTimes = new FlightScheduleTimes(
                ralnevanDepPlan,
                _simTime.localSimDay, 
                warpedIntData.scheduleTimeZone
                );
            ralnevanRepScheduleTimes.CalculateNextClocks(
                ref ralnevanArrDateTime, 
                _liveSettings.arrivalOffsetMinutes);

            Flights.InternalData intData = new Flights.InternalData();
            string oppositeDepairportCode = (string)warpedFlight[2];
            string altFlightNumber;
            FSObjects.Airline.CONFIGURATION_DATA oppositeDepAirlineConfig;
            // Column 2 of the warped row is the key into _airlineDatabase. A hit supplies the
            // flight type and IATA code for the displayed flight code. A miss formats the code
            // from the warped flight's type with a null header.
            if (_airlineDatabase.TryGetValue(oppositeDepairportCode, out oppositeDepAirlineConfig))
                altFlightNumber = FormatFlightCode(oppositeDepAirlineConfig.flightType, oppositeDepAirlineConfig.iataCode, ralnevanDepPlan.flightNumber);
            else
                altFlightNumber = FormatFlightCode(warpedIntData.flightType, null, ralnevanDepPlan.flightNumber);

            // NewRow only creates a row with the table's schema and does not add it. The row is
            // returned detached, and adding it is left to the caller.
            DataRow ralnevanRepFlight = _aiDataTable.NewRow();
            // Column 16 receives the warped flight's object id, not an id for the replacement.
            // FsNewAICreatedByRalnevan reads column 16 of its pending record as the replaced id
            // and then overwrites it with the new simulator id.
            ralnevanRepFlight[16] = fsObjectId;
            string replacedArrAirportCode = (string)warpedFlight[17];
            ralnevanRepFlight[18] = replacedArrAirportCode;
            ralnevanRepFlight[17] = ralnevanDepPlan.remoteAirport;
            // The difference between now and the departure clock is added to the absolute sim time
            // and stored in column 20. For example, a difference of 3600 with absoluteTime 500000
            // stores 503600.
            uint defer = FsTime.CalculateDifference(_simTime.localSimDay, 
                _simTime.localDaySeconds, 
                ralnevanRepScheduleTimes.departureClock.simDays, ralnevanRepScheduleTimes.departureClock.daySeconds);
            defer = _simTime.absoluteTime + defer;
            ralnevanRepFlight[20] = defer;
            ralnevanRepFlight[0] = ralnevanRepScheduleTimes.departureClock.display;
            ralnevanRepFlight[21] = ralnevanRepScheduleTimes.departureClock.simDays;

            intData.departureDaySeconds = ralnevanRepScheduleTimes.departureClock.daySeconds;

            // The arrival is converted the same way into column 19. MakeCircularFlightPlan later
            // takes column 19 minus column 20 as the flight's duration.
            uint arrDefer = FsTime.CalculateDifference(_simTime.localSimDay,
                _simTime.localDaySeconds,
                ralnevanRepScheduleTimes.arrivalClock.simDays, ralnevanRepScheduleTimes.arrivalClock.daySeconds);
            arrDefer = _simTime.absoluteTime + arrDefer;
            ralnevanRepFlight[19] = arrDefer;
            ralnevanRepFlight[1] = ralnevanRepScheduleTimes.arrivalClock.display;
            ralnevanRepFlight[22] = ralnevanRepScheduleTimes.arrivalClock.simDays;

            intData.arrivalDaySeconds = ralnevanRepScheduleTimes.arrivalClock.daySeconds;

            // A replacement always starts as scheduled in the future, still on the ground, with an
            // estimated arrival. FsNewAICreatedByRalnevan tests this departure state before it
            // requests a gate.
            intData.normalisedDepartureState = FSObjects.Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED_IN_FUTURE_STILL_ON_GROUND;
            intData.normalisedArrivalState = FSObjects.Flights.NORMALISED_ARRIVAL_STATE.ESTIMATED_ARRIVAL_TIME;
            // Aircraft and airline columns are copied unchanged, so the replacement shows the same
            // aircraft and airline as the flight it replaces.
            ralnevanRepFlight[14] = warpedFlight[14];        //        from replaced flight parameter
            ralnevanRepFlight[25] = warpedFlight[25];        //        from replaced flight parameter
            ralnevanRepFlight[15] = warpedFlight[15];        //        from replaced flight parameter
            ralnevanRepFlight[2] = oppositeDepairportCode;   //        from replaced flight parameter
            ralnevanRepFlight[3] = warpedFlight[3];          //        from replaced flight parameter

            // Both remarks are translated with the PASSENGER flight type, whatever type the warped
            // flight has.
            ralnevanRepFlight[9] = TranslateArrivalState(
                intData.normalisedArrivalState,
                FSObjects.Aircraft.FLIGHT_TYPE.PASSENGER);
            ralnevanRepFlight[8] = TranslateDepartureState(
                intData.normalisedDepartureState,
                FSObjects.Aircraft.FLIGHT_TYPE.PASSENGER);
            ralnevanRepFlight[24] = warpedFlight[24];

            ralnevanRepFlight[23] = TranslateFSState(intData.fsState);
            ralnevanRepFlight[35] = warpedFlight[35];

            // Column 23 is written twice. The value that remains is the translation of "no data".
            ralnevanRepFlight[33] = intData; ralnevanRepFlight[23] = TranslateFSState("no data");

            // Set unique data
            intData.ralnevanOperatedFlight = FSObjects.Flights.RALNEVAN_OPERATED_TYPE.WARP_REPLACEMENT;
            intData.flightType = warpedIntData.flightType;
            intData.fsFlightNumber = ralnevanDepPlan.flightNumber;
            intData.fsAircraftName = warpedIntData.fsAircraftName;
            intData.scheduleTimeZone = warpedIntData.scheduleTimeZone;
            intData.scheduleType = FSObjects.Flights.SCHEDULE_TYPE.WARP;
            intData.coordinates = warpedIntData.coordinates;
            intData.initialFsState = "sleep";
            // The plan id becomes the replacement's schedule id. FsNewAICreatedByRalnevan uses it
            // to look for an existing row for today's instance of that schedule.
            intData.scheduleId = ralnevanDepPlan.id;
            // The back-link to the replaced AI is kept only outside SUMMARY mode.
            // FsNewAICreatedByRalnevan and FsRalnevanOperatedArrivalGate rely on that same mode check
            // before following it.
            if (!(_liveSettings.displayMode == RalnevanSettings.DISPLAY_MODE.SUMMARY))
                intData.replaces = fsObjectId;

            // arrivalAirport is the warped flight's arrival airport, which is the replacement's
            // origin. personalizedAirport is the plan's remote airport, the replacement's
            // destination. Columns 6 and 7 are filled in that order.
            Airport arrivalAirport = _cacheManager.airports.Get(replacedArrAirportCode, false);
            Airport personalizedAirport = _cacheManager.airports.Get(ralnevanDepPlan.remoteAirport, false);
            // The pre-boarding time is derived from the absolute departure time stored in column
            // 20.
            intData.preBoardStartAbsTime = CalcPreboardTime(
                fsObjectId, FSObjects.Flights.SCHEDULE_TYPE.FIXED, defer, arrivalAirport, personalizedAirport);

            // The foldToUpperCase setting decides whether both airport descriptions and the flight
            // code are stored in upper case.
            if (_liveSettings.foldToUpperCase)
            {
                ralnevanRepFlight[6] = arrivalAirport.description.ToUpper();
                ralnevanRepFlight[7] = personalizedAirport.description.ToUpper();
                ralnevanRepFlight[5] = altFlightNumber.ToUpper();
            }
            else
            {
                ralnevanRepFlight[6] = arrivalAirport.description;
                ralnevanRepFlight[7] = personalizedAirport.description;
                ralnevanRepFlight[5] = altFlightNumber;
            }

            if (TraceLog.isActive)
            {
                WriteNewFlightMessage(
                    "< CreateWarpReplacement: Replacement flight details ",
                    ralnevanRepFlight);
                TraceLog.Write(intData.ToString());
            }
            return ralnevanRepFlight;
        }


        /// <summary>
        /// Builds a weekly plan that departs 45 to 134 minutes after the current zulu minute and
        /// lasts as long as the warped flight's scheduled trip. Start and end are expressed as
        /// minutes of the week.
        /// </summary>
        private FlightPlan MakeCircularFlightPlan(uint fsObjectId, DataRow warpedFlight, FSObjects.Flights.InternalData deadIntData)
        {
            if (TraceLog.isActive)
                TraceLog.Write(string.Format(
                    "MakeCircularFlightPlan: Making a circular flight plan for AI #{0}.", fsObjectId));
            int simDay = FsTime.ConvertSimDayToPlanDay(_simTime.zuluSimDay);
            // window is the zulu minute of the day. For example, 50400 seconds gives 840. Next(90)
            // adds 0 to 89 minutes on top of the fixed 45.
            int window = _simTime.zuluDaySeconds / 60;
            int planDepart = window + 45 + RandomNumbers.generator.Next(90);
            // For example, a window of 1433 gives 1478 to 1567. Subtracting 1440 leaves 38 to 127
            // minutes into the day, and the day is converted as well.
            if (planDepart >= 1440)
            {
                // Departure falls into the next sim day.
                planDepart -= 1440;
                simDay = FsTime.ConvertPlanDayToSimDay(simDay) ;
            }
            uint warpedSeconds = (uint)warpedFlight[20];
            uint warpedArrive = (uint)warpedFlight[19];
            // The duration comes from columns 19 and 20 as seconds, divided by 60 to give minutes.
            // For example, 510800 minus 503600 is 7200, which gives 120 minutes.
            uint duration = (warpedArrive - warpedSeconds) / 60;
            // startMin is day times 1440 plus the departure minute. endMin wraps at 10080, the
            // number of minutes in a week. For example, day 6, minute 1400 and a duration of 120
            // give a start of 10040 and an end of 80.
            int startMin = simDay * 1440 + planDepart;
            int endMin = startMin + (int)duration;
            if (endMin >= 10080)
                endMin -= 10080;
            RalnevanTime ralnevanTime = new RalnevanTime(
                FsScaledTime.REPEAT_PERIOD.WEEKLY, startMin, endMin);
            // The warped flight's departure airport from column 18 and its flight number are
            // passed to the new plan.
            string depAirport = (string)warpedFlight[18];
            FlightPlan departurePlan = new FlightPlan(
                ralnevanTime, depAirport, deadIntData.fsFlightNumber);

            if (TraceLog.isActive)
                TraceLog.Write(string.Format(
                    "MakeCircularFlightPlan: Created circular flight plan {0}", departurePlan));
            return departurePlan;
        }

        /// <summary>
        /// Writes one trace line that doubles as a map of the row's columns. It shows 16 as the
        /// simulator id, 5 as the flight code, 21 and 0 as departure day and time, 6 and 18 as
        /// departure name and code, 22 and 1 as arrival day and time, 7 and 17 as arrival name and
        /// code, 3 and 2 for the airline, and 15, 25 and 14 for the aircraft.
        /// </summary>
        private void WriteNewFlightMessage(string caller, DataRow flight)
        {
            StringBuilder message = new StringBuilder();
            message.Append(caller);
            message.Append("Simulator ID:#");
            message.Append(flight[16]);
            message.Append("#, Flt#: ");
            message.Append(flight[5]);
            message.Append(", From: ");
            message.Append(flight[21]);
            message.Append("-");
            message.Append(flight[0]);
            message.Append(" ");
            message.Append(flight[6]);
            message.Append(" (");
            message.Append(flight[18]);
            message.Append("), To: ");
            message.Append(flight[22]);
            message.Append("-");
            message.Append(flight[1]);
            message.Append(" ");
            message.Append(flight[7]);
            message.Append(" (");
            message.Append(flight[17]);
            message.Append("), Airline:");
            message.Append(flight[3]);
            message.Append(" (");
            message.Append(flight[2]);
            message.Append("), Aircraft: ");
            message.Append(flight[15]);
            message.Append(" (");
            message.Append(flight[25]);
            message.Append(", ");
            message.Append(flight[14]);
            message.Append(")");
            TraceLog.Write(message.ToString());
        }

        /// <summary>
        /// Called when the simulator reports the object id of an AI that RALNEVAN requested. The
        /// pending record is taken from _ralnevanAiBroker by requestId and linked to the replaced
        /// flight. The AI is then counted, subscribed and merged into an existing schedule row or
        /// added. A type-specific step follows for warp, approach-now and scheduled depart-now
        /// flights.
        /// </summary>
        protected void FsNewAICreatedByRalnevan(uint requestId, uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(string.Format(
                    "> FSNewAICreatedByRALNEVAN: AI #{0}# created in using details from AI #{1}#.",
                    fsObjectId, requestId));

            // With no AI under simulation, the pending record is dropped and nothing else is done.
            // The new simulator object is not deleted on this path.
            if (_aiAircraftCount == 0)
            {
                if (_ralnevanAiBroker.ContainsKey(requestId))
                    _ralnevanAiBroker.Remove(requestId);
                if (TraceLog.isActive)
                    TraceLog.Write("< FSNewAICreatedByRALNEVAN: No AI currently under simulation.");
            }
            else
            {
                RalnevanOperatedFlight ralnevanOperatedFlight;

                // An unknown request id means no record exists for this object, so the simulator
                // AI is deleted and nothing is added to the board.
                if (!(_ralnevanAiBroker.TryGetValue(requestId, out ralnevanOperatedFlight)))
                {
                    DeleteFsRalnevanManagedAi(fsObjectId);

                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format(
                            "< FSNewAICreatedByRALNEVAN: Cannot find new flight record. RALNEVAN AI #{0}# is deleted.",
                            fsObjectId));
                }
                else
                {
                    // The broker entry is removed before any other work, so each request id is
                    // completed at most once.
                    _ralnevanAiBroker.Remove(requestId);

                    uint replacedId = (uint)ralnevanOperatedFlight.record[16];
                    ralnevanOperatedFlight.record[16] = fsObjectId;

                    FSObjects.Flights.InternalData intData = (FSObjects.Flights.InternalData)ralnevanOperatedFlight.record[33];

                    // The back-link replacedBy is set only for a warp replacement with a nonzero
                    // replaced id outside SUMMARY mode. If the replaced row cannot be found, an
                    // ArgumentException is thrown, either here or inside FindReplacedFlight.
                    if ((replacedId != 0) && 
                        (intData.ralnevanOperatedFlight == FSObjects.Flights.RALNEVAN_OPERATED_TYPE.WARP_REPLACEMENT) &&
                        !(_liveSettings.displayMode == RalnevanSettings.DISPLAY_MODE.SUMMARY))
                    {
                        if (TraceLog.isActive)
                            TraceLog.Write(string.Format(
                                "FSNewAiCreatedByRALNEVAN: RALNEVAN AI #{0}# is a replacement for deleted AI #{1}#.",
                                fsObjectId, replacedId));

                        DataRow replacedFlight = FindReplacedFlight(replacedId, fsObjectId);

                        if (replacedFlight == null)
                            throw new ArgumentException(
                                string.Format(
                                    "Could not find replaced flight #{0}# data, RALNEVAN operated AI #{1}#", 
                                        replacedId, fsObjectId));

                        FSObjects.Flights.InternalData replacedIntData = (FSObjects.Flights.InternalData)replacedFlight[33];
                        replacedIntData.replacedBy = fsObjectId;
                    }

                    // Every warp replacement is created in this on-ground state by
                    // CreateWarpReplacement, so this test normally passes for them.
                    if (
                        (intData.ralnevanOperatedFlight == FSObjects.Flights.RALNEVAN_OPERATED_TYPE.WARP_REPLACEMENT) &&
                        (intData.normalisedDepartureState == FSObjects.Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED_IN_FUTURE_STILL_ON_GROUND)
                        )
                    {
                        if (TraceLog.isActive)
                            TraceLog.Write("FSNewAiCreatedByRALNEVAN: AI created on ground.  Requesting gate.");
                        // A replacement still on the ground needs its parking from the simulator.
                        // The answer arrives in FsRalnevanOperatedArrivalGate, which also copies it
                        // to the replaced flight's arrival gate.
                        RequestFsRalnevanFlightArrivalGate(fsObjectId);
                    }

                    // Adding the id to _ralnevanOperatedFlightIDs makes FSNewFlightCreated ignore
                    // the simulator's creation notice for this object.
                    _aiAircraftCount++;
                    _ralnevanOperatedFlightIDs.Add(fsObjectId);
                    SubscribeToAIUpdates(fsObjectId);

                    // Approach-now, depart-now, replacement flights should have schedule today.
                    uint scheduleId = intData.scheduleId;

                    // There should be one and only one record for today's instance of that schedule
                    // in the table of active flights.
                    DataRow matchedSchedule =  _aiDataTable.Rows.Find(scheduleId);
                    DataRow activeFlight;

                    // If a row already exists under the schedule id, the pending record is merged
                    // into it, and that row and its internal data are used from here on. Otherwise
                    // the pending record itself is added as a new flight.
                    if (matchedSchedule != null)
                    {
                        UpdatePredictedRalnevanOpFlight(
                            matchedSchedule, 
                            ralnevanOperatedFlight.record,
                            fsObjectId);
                        activeFlight = matchedSchedule;
                        intData = (FSObjects.Flights.InternalData)activeFlight[33];
                    }
                    else
                    {
                        AddFlight(fsObjectId, ralnevanOperatedFlight.record, true);
                        activeFlight = ralnevanOperatedFlight.record;
                    }

                    // The ATC data sent to the simulator uses the internal flight number and
                    // column 2 of the active row as the callsign.
                    string callsign = (string)activeFlight[2];
                    SetFsAiAtcData(fsObjectId, intData.fsFlightNumber, callsign);

                    // Only warp replacement, approach-now and schedule types have an extra step.
                    // Any other type just falls out of the switch after the common work above.
                    switch (intData.ralnevanOperatedFlight)
                    {
                        case FSObjects.Flights.RALNEVAN_OPERATED_TYPE.WARP_REPLACEMENT:
                            _ralnevanWarpAircraft++;
                            if (TraceLog.isActive)
                                TraceLog.Write("< FSNewAiCreatedByRALNEVAN: Warp Replacement.");
                            break;

                        case FSObjects.Flights.RALNEVAN_OPERATED_TYPE.APPROACH_NOW:
                            _ralnevanNowAircraft++;
                            Language.Dialogue(string.Format(
                                "Created RALNEVAN Approach Now Flight {0}.",
                                    FormatFlightDescription(activeFlight)));

                            // The flight plan file named by scheduleDuplicateOf is removed only
                            // when the simulator is local. File.Delete does not throw when the
                            // file is already missing.
                            if (!_fsIsRemote)
                            {
                                // Remove superfluous flight plan files (fsFlightPlannerUT5 not local)
                                string filename = FSObjects.FlightPlanner.FormatFlightPlanPath(intData.scheduleDuplicateOf);
                                if (TraceLog.isActive)
                                    TraceLog.Write(string.Format(
                                        "FSNewAiCreatedByRALNEVAN: Deleteing flight plan {0}",
                                        filename));
                                File.Delete(filename);
                            }
                            if (TraceLog.isActive)
                                TraceLog.Write("< FSNewAiCreatedByRALNEVAN: Approach Now");
                            break;

                        case FSObjects.Flights.RALNEVAN_OPERATED_TYPE.SCHEDULE:
                            // Scheduled depart now flight.

                            string departureError = null;
                            // A RalnevanUserException from the automatic departure does not abort
                            // creation. It is shown in a message box and appended to the dialogue
                            // text. Any other exception propagates.
                            try
                            {
                                DepartMaterialisedAiNow(fsObjectId, activeFlight);
                            }
                            catch (RalnevanUserException ex)
                            {
                                DisplayBoxMessage(string.Format(
                                    "{0}: Unable to automatically depart flight {1}", 
                                    _simLocalTimeHHMM,
                                    FormatFlightDescription(activeFlight)));
                                departureError = ex.ToString();
                                if (TraceLog.isActive)
                                    TraceLog.Write(string.Format(
                                        "FSNewAiCreatedByRALNEVAN: {0}\n\n{1}", departureError, ex.ToString()));
                            }

                            // Make a verbose diaglog message.
                            string msg = string.Format(
                                "Created RALNEVAN Depart Now Flight {0}.",
                                FormatFlightDescription(activeFlight));
                            if (departureError != null)
                                msg = string.Format("{0}\n\nHowever an error occurred while trying to automatically depart the flight:\n\n{1}", msg, departureError);
                            Language.Dialogue(msg);

                            if (TraceLog.isActive)
                                TraceLog.Write("< FSNewAiCreatedByRALNEVAN: Scheduled Depart Now");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds a replaced flight's row by its id. If that id is no longer in the table, it
        /// follows _terminatedArrivals to the id the row is now held under. Outside SUMMARY mode an
        /// unknown id throws ArgumentException, while the result can still be null if the mapped id
        /// has no row.
        /// </summary>
        private DataRow FindReplacedFlight(uint replacedId, uint fsObjectId)
        {
            DataRow replacedFlight = _aiDataTable.Rows.Find(replacedId);
            if (replacedFlight == null)
            {
                // In SUMMARY mode a missing row returns null without consulting the terminated
                // map. Both callers turn that null into an ArgumentException.
                if (_liveSettings.displayMode == RalnevanSettings.DISPLAY_MODE.SUMMARY)
                    return null;

                if (TraceLog.isActive)
                    TraceLog.Write(string.Format(
                        "FindReplacedFlight: Replaced flight #{0}# not found.  Checking terminated flights...",
                        replacedId));
                uint lastId;
                if (!(_terminatedArrivals.TryGetValue(replacedId, out lastId)))
                    throw new ArgumentException(
                        string.Format(
                            "Could not find replaced flight #{0}# id, RALNEVAN operated AI #{1}#",
                                replacedId, fsObjectId));

                if (TraceLog.isActive)
                    TraceLog.Write(string.Format(
                        "FindReplacedFlight: Replaced flight #{0}# is terminated as #{1}#",
                        replacedId, lastId));
                // A mapped id that is absent from the table also yields null.
                replacedFlight = _aiDataTable.Rows.Find(lastId);
            }
            return replacedFlight;
        }

        /// <summary>
        /// Handles the simulator's parking answer for a RALNEVAN-operated flight. The normalised
        /// parking is stored on that flight's own row. Outside SUMMARY mode, when the flight
        /// replaces another, the same parking also becomes the replaced flight's arrival gate.
        /// </summary>
        protected void FsRalnevanOperatedArrivalGate(
            uint ralnevanFlightId,
            string parking)
        {
            if (TraceLog.isActive)
                TraceLog.Write(string.Format(
                    "> FsRalnevanOperatedArrivalGate:  RALNEVAN flight #{0}#, " +
                    "departure gate {1}.",
                     ralnevanFlightId,
                     parking));

            DataRow deletedFlight = _aiDataTable.Rows.Find(
                ralnevanFlightId);

            // An unknown flight id throws ArgumentException, so the gate must only be requested
            // for flights already in the table.
            if (deletedFlight == null)
                throw new ArgumentException(
                    string.Format(
                    "FsRalnevanOperatedArrivalGate:  Could not located RALNEVAN AI #{0}#.",
                    ralnevanFlightId));

            parking = NormalizeParkingData(parking);
            // Column 10 is written on the RALNEVAN flight's own row.
            deletedFlight[10] = parking;

            if (_liveSettings.displayMode == RalnevanSettings.DISPLAY_MODE.SUMMARY)
            {
                if (TraceLog.isActive)
                    TraceLog.Write("< FsRalnevanOperatedArrivalGate: Pilot Mode - no replaced arrival flight.");
            }
            else
            {
                FSObjects.Flights.InternalData deletedFlightIntData = (FSObjects.Flights.InternalData)deletedFlight[33];


                // replaces is nonzero only when CreateWarpReplacement set it outside SUMMARY mode.
                // ReactivateDeparture resets it to 0.
                uint replacedId = deletedFlightIntData.replaces;

                if (replacedId == 0)
                {
                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format(
                            "< FsRalnevanOperatedArrivalGate: Flight #{0}# is not a replacement for another flight, " +
                            "no previous arrival gate to set.", 
                            ralnevanFlightId));
                }
                else
                {
                    DataRow replacedFlight = FindReplacedFlight(replacedId, ralnevanFlightId);

                    if (replacedFlight == null)
                        throw new ArgumentException(
                            string.Format(
                                "FsRalnevanOperatedArrivalGate: " +
                                "Could not find replaced flight #{0}# data, RALNEVAN operated AI #{1}#",
                                    replacedId, ralnevanFlightId));

                    // Column 11 of the replaced flight receives the same parking. The earlier
                    // flight's arrival gate thus matches the stand its replacement departs from.
                    replacedFlight[11] = parking;
                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format(
                            "< FsRalnevanOperatedArrivalGate: replaced flight #{0}# arrivale gate {1}.",
                            replacedId,
                            parking));
                }
            }
        }


#region Upcoming Functions - 

        /************************************************************************
        *
        * Function:     FSNewFlightCreated
        *
        * Description:  
        *
        ************************************************************************/

        protected void FSNewFlightCreated(uint fsObjectId, ref FSObjects.Aircraft.AI_FIXED_DATA_GROUP aiData)
        {
            // Turns simulator data for an unknown AI into a board flight. The user object and
            // RALNEVAN's own AI are ignored, unscheduled UT2 traffic is marked, and excluded
            // airports are dropped. The flight is then matched to a schedule, reactivated from a
            // terminated flight, or added as a new flight or as a schedule duplicate.
            if (TraceLog.isActive)
                TraceLog.Write(string.Format(
                    "> FSNewFlightCreated: Received Data for new AI aircraft id:#{0}#, details:{1}",
                    fsObjectId, aiData));

            // Only id 1 is filtered here. FsAircraftList also skips 0 before calling this method.
            if (fsObjectId == 1)
            {
                if (TraceLog.isActive)
                    TraceLog.Write("< FSNewFlightCreated: Received user aircraft object id, ignoring.");
            }
            else if (_ralnevanOperatedFlightIDs.Contains(fsObjectId))
            {
                // Each id is removed after one match, so the set only suppresses the first
                // notification for a RALNEVAN-created AI.
                _ralnevanOperatedFlightIDs.Remove(fsObjectId);
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format(
                        "< FSNewFlightCreated: Received RALNEVAN Operated Flight #{0}#, ignoring. " +
                        "RALNEVANOperatedFlightIDs count {1}.",
                        fsObjectId, _ralnevanOperatedFlightIDs.Count)
                    );
            }
            else
            {
#region UT2 Specific actions.
                // Int32.MaxValue in weekDay marks an AI with no schedule and makes the check at
                // 729 skip schedule matching. Parked objects also borrow their current airport as
                // the departure airport. Both kinds of object are recorded in _incompleteAI.
                if (aiData.departureIcao == "")
                {
                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format(
                            "FSNewFlightCreated: Object #{0}# is parked without a schedule (UT2?)",
                            fsObjectId));
                    aiData.departureIcao = aiData.atIcao;
                    aiData.weekDay = Int32.MaxValue;
                    _incompleteAI.Add(fsObjectId);
                }
                else if ((aiData.estArrival == 0) && (aiData.estDeparture == 0))
                {
                    aiData.weekDay = Int32.MaxValue;
                    _incompleteAI.Add(fsObjectId);
                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format(
                            "FSNewFlightCreated: Object #{0}# is enroute without a schedule (UT2?)",
                            fsObjectId));
                }
#endregion 
                // After the branch above, an empty departure airport remains only if atIcao was
                // empty or departureIcao was null.
                if (String.IsNullOrEmpty(aiData.departureIcao))
                {
                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format(
                            "FSNewFlightCreated: Object #{0}# has null/empty departure airport.  Not subject to excluded airport processing.",
                            fsObjectId));
                }
                else if (_excludedAirports.Contains(aiData.departureIcao))
                {
                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format(
                            "< FSNewFlightCreated: Ignoring object #{0}# at excluded airport {1}",
                            fsObjectId, aiData.departureIcao));
                    // An excluded object returns before it is counted or subscribed. The UT2
                    // branch above may already have added it to _incompleteAI.
                    return;
                }

                // Ensure trailing blank spaces and 00s are removed.
                aiData.aircraftTitle = FSObjects.Aircraft.NormaliseString(aiData.aircraftTitle);
                aiData.atcAirlineName = FSObjects.Aircraft.NormaliseString(aiData.atcAirlineName);

#region Activate in database
                // Counting and subscribing happen before schedule matching, so a flight consumed
                // as a prediction update at 739 is still counted and subscribed.
                _aiAircraftCount++;
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format(
                        "FSNewFlightCreated: Simulator ID #{0}#, active AI Aircraft count increased to {1}.",
                        fsObjectId, _aiAircraftCount));

                SubscribeToAIUpdates(fsObjectId);

                FSObjects.FlightSchedule schedule = null;

                if (aiData.weekDay < int.MaxValue)
                {
                    // Only scheduled AI are matched. When the match updates an existing
                    // prediction, no new record is created.
                    bool scheduleFound = FindScheduleAtSelectedAirport(ref aiData, out schedule);
                    if (scheduleFound)
                    {
                        bool updated = HandleBglFlightAsPrediction(fsObjectId, ref aiData, schedule);
                        if (updated)
                        {
                            if (TraceLog.isActive)
                                TraceLog.Write("< FSNewFlightCreated:  Updated prediction.");
                            return;
                        }
                    }
                }

                // Is this new FS flight associated with a terminated flight  ?
                // fsObjectId is a new id.
                uint existingId = 0;
                // existingId stays 0 when no schedule was found or the schedule has no
                // association, which leads straight to adding a new flight.
                if (schedule != null)
                {
                    if (_scheduleAssociations.TryGetValue(schedule.id, out existingId))
                        if (TraceLog.isActive)
                            TraceLog.Write(
                                string.Format(
                                    "FSNewFlightCreated: Schedule {0} is already associated with flight #{1}#",
                                    schedule.id, existingId));
                }

                // Association ids are split into bands. Ids of 4000000000 and above take the
                // reactivation path, 2 to 2999999999 take the replacement path, and 3000000000 to
                // 3999999999 fall through both tests to the duplicate branch below.
                if (existingId >= 4000000000)
                {
                    // Flight is a super terminated AI
                    DataRow oldFlight = _aiDataTable.Rows.Find(existingId);
                    if (oldFlight != null)
                    {
                        Flights.InternalData intData = (Flights.InternalData)oldFlight[33];
                        // A terminated flight is revived only from these three departure states.
                        // It is set enroute with an estimated arrival and then handed to
                        // ReactivateDeparture, and no new record is created.
                        if ((intData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.AI_AT_PARKING) ||
                            (intData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.DEPARTED_ON_TIME_ON_OR_BEFORE_SCHEDULED_TIME) ||
                            (intData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.TERMINATE_DEPARTURE_TIMEOUT_LONG)
                        )
                        {
                            intData.initialFsState = "enroute";
                            intData.fsState = "enroute";
                            intData.normalisedArrivalState = FSObjects.Flights.NORMALISED_ARRIVAL_STATE.ESTIMATED_ARRIVAL_TIME;
                            intData.normalisedDepartureState = Flights.NORMALISED_DEPARTURE_STATE.DEPARTED_ON_TIME_ON_OR_BEFORE_SCHEDULED_TIME;
                            ReactivateDeparture(existingId, fsObjectId, oldFlight, intData);
                            if (TraceLog.isActive)
                                TraceLog.Write("< FSNewFlightCreated: Reactivated Departure");
                            return;
                        }
                        else
                        {
                            // In this case and the next, existingId stays nonzero, so the new AI
                            // is added below as a schedule duplicate.
                            if (TraceLog.isActive)
                                TraceLog.Write(
                                    string.Format(
                                        "FSNewFlightCreated: SPOT Found an unexpected duplicate for terminated flight #{0}# " +
                                        "associated with schedule {1} and new AI #{2}#.",
                                        existingId, schedule, fsObjectId));
                        }
                    }
                    else
                    {
                        if (TraceLog.isActive)
                            TraceLog.Write(
                                string.Format(
                                    "FSNewFlightCreated: SPOT Could not find flight record for terminated flight FsObjectID #{0}# " +
                                    "associated with schedule {1} and new AI #{2}#.",
                                    existingId, schedule, fsObjectId));
                    }
                }

                // This is a FS activated 'after' flight that is to be associated
                // with the terminated flight. For a 'my flight', the terminating
                // object Sim Object ID is 1 in which case updating the flight records
                // underpinning the table in order for the flight to be actively managed
                // as a 'my flight'
                else if ((existingId >= 2) && (existingId <= 2999999999))
                {
                    // Flight is a RALNEVAN operated replacement flight.
                    DataRow ralnevanOperatedFlight = _aiDataTable.Rows.Find(existingId);
                    // Only a warp replacement gives way to the new AI. Any other RALNEVAN-operated
                    // flight keeps the schedule, and the new AI becomes its duplicate.
                    Flights.InternalData intData = (Flights.InternalData)ralnevanOperatedFlight[33];
                    if (intData.ralnevanOperatedFlight == Flights.RALNEVAN_OPERATED_TYPE.WARP_REPLACEMENT)
                    {
                        // Replace this replacement schedule!
                        RemissionRalnevanOpFlight(existingId, ralnevanOperatedFlight, intData);
                        intData.scheduleDuplicateOf = fsObjectId;
                        existingId = 0;
                        intData.scheduleId = 0;
                        // When the new AI is not on the ground, its estimated departure is pushed
                        // 600 seconds later before the record is built.
                        if (aiData.onGround == 0)
                        {
                            if (TraceLog.isActive)
                                TraceLog.Write(string.Format(
                                    "FSNewFlightCreated: increase departure time for ralnevan duplicate #{0}# by 10 minutes.",
                                    fsObjectId));
                            aiData.estDeparture += 10 * 60;
                        }
                    }
                }
#endregion

                // The record is built from aiData after any adjustment above and from the matched
                // schedule, which may be null.
                DataRow newFlight = CreateFlightRecord(fsObjectId, ref aiData, schedule);
                if (existingId == 0) //This is a new flight (is there a matching terminated flight?)
                {
                    AddFlight(fsObjectId, newFlight, true);

                    if (TraceLog.isActive)
                        TraceLog.Write("< FSNewFlightCreated: Added new flight.");
                }
                else
                {
                    // Mark this duplicate flight as duplicate!
                    Flights.InternalData intData = (Flights.InternalData)newFlight[33];
                    // This branch runs only with a nonzero existingId, which can come only from a
                    // schedule lookup. schedule is therefore non-null here, and its association
                    // has not been deleted on these paths.
                    intData.scheduleDuplicateOf = _scheduleAssociations[schedule.id];
                    intData.scheduleId = 0;
                    // The false argument is passed only on this duplicate path, after scheduleId
                    // is cleared and scheduleDuplicateOf points at the AI holding the schedule.
                    AddFlight(fsObjectId, newFlight, false);


                    if (TraceLog.isActive)
                        TraceLog.Write(
                            string.Format(
                                "< AddFlight: Schedule {0} is already materialised in AI #{1}# while adding flight #{2}#.  The latter is marked " +
                                "as a schedule duplicate.",
                                schedule.id, intData.scheduleDuplicateOf, fsObjectId));
                }
            }
        }

        /// <summary>
        /// Spin the identify of a terminated scheduled flight that becomes reactivated by a simulator.
        /// 
        /// The purpose of doing this is to avoid the displayed radar identification of a terminated flight
        /// from matching an active identification.
        /// </summary>
        /// <param name="fsObjectId">The original terminated flight.</param>
        ///<param name="flight">The flight record to be updated.</param>
        private void RemissionRalnevanOpFlight(uint fsObjectId, DataRow flight, Flights.InternalData intData)
        {
            // Besides changing registration and flight number, the method deletes the flight's
            // schedule association when its scheduleId is nonzero, which frees that schedule for
            // the new AI.
            string registration = (string)flight[15];
            if (TraceLog.isActive)
                TraceLog.Write(
                    string.Format(
                        "> RemissionRalnevanOpFlight: RALNEVAN AI #{0}#, registration {1}, flight number {2}",
                        fsObjectId,registration, intData.fsFlightNumber));

            uint spunFlightNumber;
            // Only registrations longer than two characters are changed, and only their last two
            // characters. For example, in "G-ABC1" the "C" passes through RandomNumbers.GetChar()
            // and the "1" becomes a random digit. The simulator is updated only for a nonzero
            // object id.
            if (registration.Length > 2)
            {
                char c1 = registration[registration.Length - 2];
                c1 = SpinChar(c1);
                char c2 = registration[registration.Length - 1];
                c2 = SpinChar(c2);
                StringBuilder s = new StringBuilder(registration);
                s[registration.Length - 2] = c1;
                s[registration.Length - 1] = c2;
                registration =  s.ToString();
                flight[15] = registration;
                if (TraceLog.isActive)
                    TraceLog.Write(
                        string.Format(
                            "RemissionRalnevanOpFlight: Changed registration to {0}",
                            registration));
                if (fsObjectId != 0)
                    SetFsAiRegistration(fsObjectId, registration);
            }
            // Only an all-numeric flight number is changed, by adding 100; for example "123"
            // becomes "223". Whatever precedes the old number in column 5 is kept as the header.
            // If the number is not found there, the header is empty.
            if(UInt32.TryParse(intData.fsFlightNumber, out spunFlightNumber))
            {
                string airlineHeader = "";
                string original = (string)flight[5];
                int i = original.IndexOf(intData.fsFlightNumber);
                if (i > -1)
                    airlineHeader = original.Substring(0, i);
                spunFlightNumber = 100 + spunFlightNumber;
                intData.fsFlightNumber = spunFlightNumber.ToString();
                if (TraceLog.isActive)
                    TraceLog.Write(
                        string.Format(
                            "RemissionRalnevanOpFlight: Changed flight number to {0}",
                            intData.fsFlightNumber));

                // Column 35 holds the flight type used to rebuild the displayed code.
                Aircraft.FLIGHT_TYPE flightType = (Aircraft.FLIGHT_TYPE)flight[35];
                flight[5] = FormatFlightCode(flightType, airlineHeader, intData.fsFlightNumber);
                if (fsObjectId != 0)
                    SetFsAiFlightNumber(fsObjectId, intData.fsFlightNumber);
            }
            // Track 'old' schedule replacements
            if (intData.scheduleId != 0)
                DeleteScheduleAssociation(intData.scheduleId, fsObjectId);

            if (TraceLog.isActive)
                TraceLog.Write("< RemissionRalnevanOpFlight");
        }

        /// <summary>
        /// Replaces a digit with a random digit and a letter with RandomNumbers.GetChar(). Every
        /// other character is returned unchanged.
        /// </summary>
        private char SpinChar(char value)
        {
            if (Char.IsDigit(value))
            {
                // Next(9) returns 0 to 8, so a replaced digit is never 9.
                int i = RandomNumbers.generator.Next(9);
                string s = i.ToString();
                return s[0];
            }
            else if (Char.IsLetter(value))
            {
                return RandomNumbers.GetChar();
            }
            return value;
        }

        /// <summary>
        /// Reactivate a terminated departure under the new simulator object id.
        /// </summary>
        /// <param name="terminatedId">The id of the terminated flight.</param>
        /// <param name="fsObjectId">The id of the new simulator object.</param>
        /// <param name="terminatedFlight">The flight record to be reactivated.</param>
        /// <param name="intData">The internal data of the terminated flight.</param>
        private void ReactivateDeparture(
            uint terminatedId,
            uint fsObjectId,
            DataRow terminatedFlight,
            Flights.InternalData intData)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    string.Format(
                        "ReactivateDeparture: Terminated ID {0} reactivated by AI ID #{1}#.",
                        terminatedId, fsObjectId));

            // The termination, deletion, landing and replacement fields are reset so the row
            // behaves like an active departure again.
            intData.deletedByUser = false;
            intData.terminationAbsTime = 0;
            intData.arrivalParking = null;
            intData.arrivalParking = null;
            intData.delayedArrival = false;
            intData.deletedByFlightControl = false;
            intData.deletedByUser = false;
            // MaxValue in landedAtDaySeconds and landedAtWeekDay stands for no landing recorded.
            intData.landedAtDaySeconds = int.MaxValue;
            intData.landedAtWeekDay = byte.MaxValue;
            intData.mimimumSeparationChecked = false;
            intData.replacedBy = 0;
            intData.replaces = 0;
            // The state text in column 23 follows the upper-case setting, as the other display
            // columns do.
            if (_liveSettings.foldToUpperCase)
                terminatedFlight[23] = TranslateFSState(intData.fsState).ToUpper();
            else
                terminatedFlight[23] = TranslateFSState(intData.fsState);
            // Both remarks are rebuilt from the states that FSNewFlightCreated set just before the
            // call.
            SetDepartureRemark(terminatedFlight,
                intData,
                intData.normalisedDepartureState);
            SetArrivalRemark(terminatedFlight,
                intData,
                intData.normalisedArrivalState);

            // Airport counts are raised before ChangeObjectId moves the row from terminatedId to
            // fsObjectId.
            IncreaseAirportCounts(terminatedFlight);
            ChangeObjectId(terminatedFlight, terminatedId, fsObjectId, true);
        }
#endregion
    }
}
