/*
 * Builds and maintains the board's flight-table rows for the user's own aircraft and for AI
 * traffic. For the user, FsUserStateUpdate cleans up the raw simulator flags, stores them in
 * _userStateGroup and calls EvaluateUserAircraftState. That method finds the user's row by key 1,
 * lets _userAircraft turn the state into a named event, assigns a gate, runway or jetway for that
 * event, and forwards it to InterpretChangedAircraftState and the boarding check; the two
 * airport-change methods move airport movement counters and rewrite the airport columns of that
 * same row. For AI aircraft, CreateFlightRecord normalises the callsign, resolves airline data and
 * fills a detached row with schedule times, texts and an InternalData object, and AddFlight later
 * inserts it, raises airport counts and records which object owns each schedule id.
 * CreatePreceedingBglArrival builds a separate arrival row in baggage reclaim from an existing
 * departure row and the previous leg of its flight plan.
 */
using System;
using System.Windows.Forms;
using System.Data;
using STB.Utilities;
using STB.Messages;
using System.Collections.Concurrent;

namespace STB.Board
{
    public abstract partial class TrafficBoard : Form
    {
        /// <summary>
        /// Returns the user's estimated arrival in two forms: seconds within the day and absolute
        /// seconds. The base time is departureSchedule while the aircraft is on the ground and now
        /// once it is airborne. The elapsed time comes either from the user's configured flight
        /// minutes or from distance divided by cruise speed plus the arrival offset. For example,
        /// with a user-specified 90 minutes and the aircraft on the ground, 5400 seconds are added
        /// to both fields of departureSchedule.
        /// </summary>
        private FsTime.SECONDS SetUserArrivalSchedule(ref UserAircraft.SCHEDULE_TIME now, ref UserAircraft.SCHEDULE_TIME departureSchedule)
        {
            // These defaults stay in force if reading the settings throws, so a failed settings
            // load falls back to the calculated path.
            UserAircraft.ARRIVAL_SCHEDULE_TYPE arrType = UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED;
            uint flightMinutes = 0;
            try
            {
                uint typeValue = Properties.Settings.Default.User_ArrivalScheduleType;
                // Enum.ToObject does not check that the stored number names a member, so an
                // unknown value lands in the else branch below with flightMinutes still 0, which
                // makes the arrival equal to the base time.
                arrType = (UserAircraft.ARRIVAL_SCHEDULE_TYPE)Enum.ToObject(typeof(UserAircraft.ARRIVAL_SCHEDULE_TYPE), typeValue);
                if (arrType.Equals(UserAircraft.ARRIVAL_SCHEDULE_TYPE.USER_SPECIFIED)) flightMinutes = Properties.Settings.Default.User_FlightTime;
            }
            catch (NullReferenceException aNullException)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("SetUserArrivalSchedule(): Exception received from loading windows properties: {0}", aNullException));
            }
            FsTime.SECONDS schedule = new FsTime.SECONDS();
            if (arrType.Equals(UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED))
            {
                // Distance over cruise speed gives hours, so 300 over 600 is 0.5 hours, scaled by
                // SECONDS_PER_HOUR, with the offset added once here.
                double elapsedTime = (_userAircraft.DistanceToArrivalAirport / _userAircraft.cruiseSpeed) * SECONDS_PER_HOUR + _liveSettings.arrivalScheduleOffset;
                if (_userAircraft.IsOnGround())
                {
                    elapsedTime += _liveSettings.arrivalScheduleOffset;  // Double the offset if on the ground counting from the departure time.
                    // The casts drop any fractional seconds of the double result.
                    schedule.daySeconds = (int)(departureSchedule.daySeconds + elapsedTime);
                    schedule.absSeconds = (uint)(departureSchedule.absoluteTime + elapsedTime);
                }
                else
                {
                    schedule.daySeconds = (int)(now.daySeconds + elapsedTime);
                    schedule.absSeconds = (uint)(now.absoluteTime + elapsedTime);
                }
                if (TraceLog.isActive) TraceLog.Write(string.Format("SetUserArrivalSchedule(): Calculating arrival time assuming user has departed, elasped time is: {0}", elapsedTime));
            }
            else
            {
                // Converts minutes to seconds in place, so 90 becomes 5400; the same variable is
                // then added to both time fields.
                flightMinutes = flightMinutes * 60;
                if (_userAircraft.IsOnGround())
                {
                    schedule.daySeconds = (int)(departureSchedule.daySeconds + flightMinutes);
                    schedule.absSeconds = departureSchedule.absoluteTime + flightMinutes;
                    if (TraceLog.isActive) TraceLog.Write(string.Format("SetUserArrivalSchedule(): Calculating arrival time from flight time, user on ground, arrives in {0} seconds.", flightMinutes));
                }
                else
                {
                    schedule.daySeconds = (int)(now.daySeconds + flightMinutes);
                    schedule.absSeconds = now.absoluteTime + flightMinutes;
                    if (TraceLog.isActive) TraceLog.Write(string.Format("SetUserArrivalSchedule(): Calculating arrival time from flight time, user airbourne, arrives in {0} seconds.", flightMinutes));
                }
            }
            return schedule;
        }


        /// <summary>
        /// Receives the simulator's state group by reference and rewrites several fields in place,
        /// so the caller sees the normalised values. _userAircraft.fsState is assigned after the
        /// pushback rewrite but before the engine, flap and seatbelt rewrites, while
        /// _userStateGroup gets the fully adjusted values. EvaluateUserAircraftState is then run
        /// against _userStateGroup. firstTime is only written to the trace.
        /// </summary>
        protected void FsUserStateUpdate(ref UserAircraft.FS_STATE updatedStateGroup, bool firstTime)
        {
            if (TraceLog.isActive) TraceLog.Write(string.Format("FsUserStateUpdate: updatedStateGroup:{0}, firstTime: {1}", updatedStateGroup, firstTime));

            // Collapses the raw pushback code into a flag: a raw 3 becomes 0, and every other
            // value, including 0, becomes 1.
            if (updatedStateGroup.pushingback == 3) updatedStateGroup.pushingback = 0;
            else updatedStateGroup.pushingback = 1;

            _userAircraft.fsState = updatedStateGroup;

            // Folds all four engines into engine1Running, so afterwards it means "at least one
            // engine running"; engines 2 to 4 keep their raw values.
            if ((updatedStateGroup.engine1Running == 1)
                || (updatedStateGroup.engine2Running == 1)
                || (updatedStateGroup.engine3Running == 1)
                || (updatedStateGroup.engine4Running == 1))
            {
                updatedStateGroup.engine1Running = 1;
            }
            else
            {
                updatedStateGroup.engine1Running = 0;
            }

            // Change the Flaps position from enum back to boolean.
            if (updatedStateGroup.flapsDown > 1) updatedStateGroup.flapsDown = 1;

            // FSUIPC can report seat belts off while the user is airborne.
            if (updatedStateGroup.onGround == 0)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("FsUserStateUpdate: Overriding Seatbelt setting {0} as we are airbourne.", updatedStateGroup.fastenBelts));
                // Airborne states always carry fastenBelts = 1, whatever the simulator reported.
                updatedStateGroup.fastenBelts = 1;
            }

            _userStateGroup = updatedStateGroup;

            // Must come after the assignment above, because the evaluation reads _userStateGroup.
            EvaluateUserAircraftState();
        }


        /// <summary>
        /// Most of the time this will lead to nothing happening, when the user is on the ground and the ground vechile has moved.  
        /// </summary>
        private void EvaluateUserAircraftState()
        {
            if (TraceLog.isActive) TraceLog.Write(@"> TrafficBoard.EvaluateUserAircraftState");
            // The user's flight is the row whose primary key is 1. If that row does not exist yet,
            // the state is not evaluated at all.
            DataRow userFlight = _aiDataTable.Rows.Find(1u);
            if (userFlight == null)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("EvaluateUserAircraftState: User Flight does not exist."));
                return;
            }

            {
                // EvaluateState returns null when nothing changed; otherwise it returns an event
                // name that picks the setup action below. A name that matches no case skips setup
                // but is still passed on to InterpretChangedAircraftState.
                var evaluationResult = _userAircraft.EvaluateState(ref _userStateGroup, _liveSettings);
                if (evaluationResult == null)
                {
                    if (TraceLog.isActive) TraceLog.Write(string.Format("EvaluateUserAircraftState: No Change userState:{0}", _userAircraft.internalData.fsState));
                    return;
                }
                else
                {
                    switch (evaluationResult)
                    {
                        case "takeoff 1":
                            {
                                // A departure runway is assigned only once; later "takeoff 1"
                                // events keep the runway already chosen.
                                if (_userAircraft.internalData.departureRunway != null) break;
                                SetUserRunway(userFlight);
                                break;
                            }
                        case "postflight support":
                        case "arrival sleep":
                            {
                                // Both post-flight states and arrival sleep only refresh the gate
                                // assignment.
                                SetUserGate(userFlight);
                                break;
                            }
                        case "preflight support":
                            {
                                SetUserGate(userFlight);
                                break;
                            }
                        case "shutdown":
                            {
                                SetUserGate(userFlight);
                                // Shutdown and startup first set the gate and then toggle the
                                // jetway, so the jetway acts on the gate just assigned.
                                ToggleJetway();
                                break;
                            }
                        case "landing":
                            {
                                // Mirrors the takeoff case: an arrival runway is set only if none
                                // is recorded yet.
                                if (_userAircraft.internalData.arrivalRunway != null) break;
                                SetUserRunway(userFlight);
                                break;
                            }
                        case "startup":
                            {
                                SetUserGate(userFlight);
                                ToggleJetway();
                                break;
                            }
                        case "departure sleep":
                        case "clearance":
                        case "push back 1":
                            {
                                SetUserGate(userFlight);
                                break;
                            }
                    }

                    // Object id 1 ties this interpretation to the user's row, and it runs for
                    // every non-null event after the case-specific setup.
                    InterpretChangedAircraftState(1, userFlight, evaluationResult, _userAircraft.internalData, true);

                    // If the user is at their stand, but has NOT yet pushed back, we need to check whether boarding start should be sarted.
                    if (_userAircraft.internalData.normalisedDepartureState == FSObjects.Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED && IsBoarding(_userAircraft.internalData.preBoardStartAbsTime))
                    {
                        if (TraceLog.isActive) TraceLog.Write("EvaluateUserAircraftState: User going to state BOARDING.");
                        // The move to BOARDING happens only while the departure state is still
                        // SCHEDULED, so it happens once per departure. IsBoarding decides from the
                        // preboard start time.
                        UpdateDepartureState(userFlight, ref _userAircraft.internalData, FSObjects.Flights.NORMALISED_DEPARTURE_STATE.BOARDING);
                    }
                }
            }

            // This block only feeds the trace: it reads the departure remark (column 8) and the
            // arrival remark (column 9), printing DBNull as "null".
            if (TraceLog.isActive)
            {
                string departureRemark = "null";
                object userFlight8Value = userFlight[8];
                if (userFlight8Value != System.DBNull.Value) departureRemark = (string)userFlight8Value;

                string arrivalRemark = "null";
                object userFlight9Value = userFlight[9];
                if (userFlight9Value != System.DBNull.Value) arrivalRemark = (string)userFlight9Value;

                TraceLog.Write(string.Format(@"< TrafficBoard.EvaluateUserAircraftState: Departure Remark:{0}, Arrival Remark:{1}", departureRemark, arrivalRemark));
            }
        }


        /// <summary>
        /// First reduces the departure count of the current airport, if any, and lets
        /// HandleDecreaseAirportCountResult act on the outcome. It then sets the new airport by
        /// name. An empty name performs only the decrement. Row columns are rewritten only when the
        /// aircraft holds a non-null departure airport after the set.
        /// </summary>
        private void UserDepartureAirportChange(DataRow userFlight, string newDepartureAirport)
        {
            if (TraceLog.isActive) TraceLog.Write(@"> FsUserDepartureAirportChanged()");

            if (_userAircraft.DepartureAirport != null)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("FsUserDepartureAirportChanged(): Decreasing departure counts for for old airport {0}.", _userAircraft.DepartureAirport));
                FSObjects.Airport.DECREASE_MOVEMENT_OUTCOME counterUpdateResult = _userAircraft.DepartureAirport.DecreaseDeparturesCount();
                HandleDecreaseAirportCountResult("Departures", _userAircraft.DepartureAirport, counterUpdateResult);
            }

            if (newDepartureAirport != "")
            {
                _userAircraft.SetDepartureAirport(newDepartureAirport);

                if (_userAircraft.DepartureAirport != null)
                {
                    if (TraceLog.isActive) TraceLog.Write(string.Format("FsUserDepartureAirportChanged(): Increasing departure counts for new airport {0}.", _userAircraft.DepartureAirport));
                    // The count increase and the distance update come before the row update, so
                    // the row always reflects an airport whose counters already include the user.
                    _userAircraft.DepartureAirport.IncreaseDeparturesCount();
                    _userAircraft.UpdateDepartureDistance();

                    userFlight[27] = System.DBNull.Value; // Need reset departure runway in case this is a change of departure location when a departure FSAirport is already allocated ...
                    // Column 18 holds the departure ICAO code and column 6 the departure
                    // description, the same layout CreateFlightRecord fills.
                    userFlight[18] = _userAircraft.DepartureAirport.icaoCode;
                    if (_liveSettings.foldToUpperCase) userFlight[6] = _userAircraft.DepartureAirport.description.ToUpper();
                    else userFlight[6] = _userAircraft.DepartureAirport.description;
                }
            }

            if (TraceLog.isActive) TraceLog.Write(@"< FsUserDepartureAirportChanged()");
        }


        /// <summary>
        /// Arrival counterpart of UserDepartureAirportChange: decrease the old arrival airport's
        /// count, set the new airport, increase its count, update the arrival distance, then clear
        /// the arrival runway (26) and rewrite the ICAO code (17) and description (7).
        /// </summary>
        protected void UserArrivalAirportChange(DataRow userFlight, string newArrivalAirport)
        {
            if (TraceLog.isActive) TraceLog.Write(@"> FsUserArrivalAirportChanged()");

            if (_userAircraft.ArrivalAirport != null)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("FsUserArrivalAirportChanged(): Decreasing arrivals count for old airport {0}.", _userAircraft.ArrivalAirport));
                FSObjects.Airport.DECREASE_MOVEMENT_OUTCOME counterUpdateResult = _userAircraft.ArrivalAirport.DecreaseArrivalsCount();
                HandleDecreaseAirportCountResult("Arrivals", _userAircraft.ArrivalAirport, counterUpdateResult);
            }

            if (newArrivalAirport != "")
            {
                _userAircraft.SetArrivalAirport(newArrivalAirport);

                if (_userAircraft.ArrivalAirport != null)
                {
                    if (TraceLog.isActive) TraceLog.Write(string.Format("FsUserArrivalAirportChanged(): Increasing arrivals count for new airport {0}.", _userAircraft.ArrivalAirport));
                    _userAircraft.ArrivalAirport.IncreaseArrivalsCount();
                    _userAircraft.UpdateArrivalDistance();

                    userFlight[26] = System.DBNull.Value; // Need reset arrival runway in case this is a change of arrival location when an arrival FSAirport is already allocated ...
                    // The description is upper-cased only when foldToUpperCase is set, matching
                    // the departure side.
                    userFlight[17] = _userAircraft.ArrivalAirport.icaoCode;
                    if (_liveSettings.foldToUpperCase) userFlight[7] = _userAircraft.ArrivalAirport.description.ToUpper();
                    else userFlight[7] = _userAircraft.ArrivalAirport.description;
                }
            }

            if (TraceLog.isActive) TraceLog.Write(@"< FsUserArrivalAirportChanged()");
        }


        /// <summary>
        /// Classifies a flight from its callsign. A callsign equal to the upper-cased aircraft type
        /// or to the tail registration means GENERAL, with no IATA code and the type (or, without a
        /// type, the registration) as the airline name. Anything else is PASSENGER, named after the
        /// callsign, with the configured default prefix. For example, an empty raw callsign with
        /// type "Cessna 172" is normalised to "CESSNA 172", which equals the upper-cased type and
        /// gives GENERAL.
        /// </summary>
        private void EvaluateFlightData(string callSign, string aircraftType, string tailReg, out string airlineName, out string iataCode, out FSObjects.Aircraft.FLIGHT_TYPE flightType)
        {
            if (aircraftType != null) aircraftType = aircraftType.ToUpper();

            if (callSign == aircraftType || callSign == tailReg)
            {
                flightType = FSObjects.Aircraft.FLIGHT_TYPE.GENERAL;
                iataCode = null;

                // Note, if there is no callsign describing type, then we assume they are an independent agent.
                if (aircraftType == null) airlineName = tailReg;
                else airlineName = aircraftType;
            }
            else
            {
                flightType = FSObjects.Aircraft.FLIGHT_TYPE.PASSENGER;
                airlineName = callSign;
                iataCode = _config.defaultFlightPrefix;
            }
        }


        /// <summary>
        /// Known callsigns return the stored entry from _airlineDatabase. Otherwise a new
        /// configuration is built from EvaluateFlightData on every call and is not added to the
        /// database. A null callsign skips the lookup and goes straight to the classification.
        /// </summary>
        private FSObjects.Airline.CONFIGURATION_DATA GetAirlineData(string callSign, string aircraftType, string tailReg)
        {
            FSObjects.Aircraft.FLIGHT_TYPE flightType;
            string iataCode = null;
            string airlineName;
            FSObjects.Airline.CONFIGURATION_DATA result;

            if ((callSign != null) && _airlineDatabase.TryGetValue(callSign, out result))
            {
                return result;
            }

            EvaluateFlightData(callSign, aircraftType, tailReg, out airlineName, out iataCode, out flightType);
            FSObjects.Airline.CONFIGURATION_DATA configuration = new FSObjects.Airline.CONFIGURATION_DATA(airlineName, iataCode, null, flightType);
            return configuration;
        }


        /// <summary>
        /// Get the standard callsign for this aircraft.
        /// </summary>
        /// <param name="callSign"></param>
        /// <param name="aircraftType"></param>
        /// <returns></returns>
        private string NormaliseCallSign(string callSign, string aircraftType, string aircraftTitle, string registration)
        {
            string callsignToUse = null;
            // An empty callsign, or one identical to the registration, is replaced by the
            // upper-cased aircraft type, or by the registration when no type is known. For
            // example, callsign "N123AB" with registration "N123AB" and type "Beech Baron" gives
            // "BEECH BARON".
            if (string.IsNullOrEmpty(callSign) || callSign == registration)
            {
                if (aircraftType != null) callsignToUse = aircraftType.ToUpper();
                else callsignToUse = registration;

            }
            else callsignToUse = callSign.ToUpper();

            // Need to replace any commas in the callsign otherwise it breaks CSV output.
            callsignToUse = callsignToUse.Replace(',', ' ');
            if (TraceLog.isActive) TraceLog.Write(string.Format("NormaliseCallSign(): Normalised callsign to {0} from raw value {1}.", callsignToUse, callSign));

            // Now figure out if that callsign is to be overriden by the paint map.
            string callsignOverride;
            // The override is looked up by the aircraft title and, when found, replaces whatever
            // the steps above produced, upper-cased.
            if ((_callSignOverridesDatabase != null) && (aircraftTitle != null) && _callSignOverridesDatabase.TryGetValue(aircraftTitle, out callsignOverride))
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("NormaliseCallSign(): Changing callsign from {0} to {1} for paint title {2} at request of paint map.", callsignToUse, callsignOverride, aircraftTitle));
                callsignToUse = callsignOverride.ToUpper();
            }

            return callsignToUse;
        }


        /// <summary>
        /// Builds an arrival row for the leg that preceded the departure in depFlight. It finds
        /// that leg through the previous flight plan and shifts the departure fields of a cloned
        /// row into the arrival slots. It returns null when there is no schedule, no previous plan,
        /// or the arrival is older than the baggage reclaim window. The row is returned to the
        /// caller, not added to the table here.
        /// </summary>
        private DataRow CreatePreceedingBglArrival(uint fsObjectId, DataRow depFlight, ref FSObjects.Aircraft.AI_FIXED_DATA_GROUP fsData, FSObjects.FlightSchedule aiFlightSched)
        {
            if (TraceLog.isActive) TraceLog.Write(string.Format("> CreatePreceedingBglArrival: AI {0}, arr:{1}, departure sched:{2}", fsObjectId, fsData.arrivalIcao, aiFlightSched));
            FSObjects.Airport originDepartureAirport = _cacheManager.airports.Get(fsData.departureIcao, false);
            FSObjects.Airport originArrivalAirport = _cacheManager.airports.Get(fsData.arrivalIcao, false);

            if (aiFlightSched == null)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("CreatePreceedingBglArrival: Cannot find flight plan from airport {0} for AI #{1}#.", originDepartureAirport, fsObjectId));
                return null;
            }

            // The previous leg is looked up at the departure airport, using the ATC id and the
            // prevId link of this schedule's flight plan.
            FSObjects.FlightPlan previousArrivalPlan = originDepartureAirport.FindPreviousArrivalPlan(fsData.atcID, aiFlightSched.flightPlan.prevId);
            if (previousArrivalPlan == null)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("CreatePreceedingBglArrival: Cannot find arrival flight plan at arrival airport for #{0}# at {1}.", fsObjectId, originDepartureAirport));
                return null;
            }

            // What is the schedule time for the flight?  For departing UT2, we need the schedule of the original flight which generated the ground ops, NOT the reconstituted arrival.
            FSObjects.Flights.InternalData internalData = (FSObjects.Flights.InternalData)depFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // Column 21 holds the departure day as a ushort; combined with the stored departure
            // day-seconds, it anchors the backward calculation.
            ushort weekday = (ushort)depFlight[21];
            FsTime.DAY_AND_SECONDS scheduleDepartureTime = new FsTime.DAY_AND_SECONDS(weekday, internalData.departureDaySeconds);

            // The previous schedule is built on the current local sim day in the flight's own time
            // zone. CalculatePrevClocks then derives its departure and arrival clocks relative to
            // this departure, taking the arrival offset minutes into account.
            FSObjects.FlightScheduleTimes previousSchedule = new FSObjects.FlightScheduleTimes(previousArrivalPlan, _simTime.localSimDay, internalData.scheduleTimeZone);
            previousSchedule.CalculatePrevClocks(ref scheduleDepartureTime, _liveSettings.arrivalOffsetMinutes);

            // Subtracting the seconds since zulu midnight gives the absolute time at the start of
            // the current zulu day. For example, absoluteTime 100000 with zuluDaySeconds 36000
            // gives 64000, and an arrival clock of 30000 day-seconds then yields 94000.
            uint midDay = _simTime.absoluteTime - (uint)_simTime.zuluDaySeconds;
            uint arrivalTime = midDay + (uint)previousSchedule.arrivalClock.daySeconds;
            uint departureTime = midDay + (uint)previousSchedule.departureClock.daySeconds;

            // Adjust for the FS9 'me's midnight' case.  If this causes the flight to fall outside the currency period then return null
            if (previousSchedule.arrivalClock.simDays != _simTime.zuluSimDay)
            {
                // When a clock falls on another sim day, the day difference is passed to
                // FsTime.AdjustToEarlier to move the absolute time computed above.
                STB.Utilities.FsTime.AdjustToEarlier(_simTime.zuluSimDay - previousSchedule.arrivalClock.simDays, ref arrivalTime);
            }
            if (previousSchedule.departureClock.simDays != _simTime.zuluSimDay)
            {
                STB.Utilities.FsTime.AdjustToEarlier(_simTime.zuluSimDay - previousSchedule.departureClock.simDays, ref departureTime);
            }

            // Ensure flight falls before the end of the reclaim period.
            if (arrivalTime < _simTime.absoluteTime - _liveSettings.baggageReclaimPeriod)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("< CreatePreceedingBglArrival: AI {0} falls outside baggage reclaim period.", fsObjectId));
                return null;
            }

            DataRow precedingArrival = CloneFlight(depFlight);

            // Move the departure fields into the arrival slots, then fill the departure slots from the previous flight plan.
            precedingArrival[11] = precedingArrival[10];
            precedingArrival[17] = precedingArrival[18];
            precedingArrival[7] = precedingArrival[6];

            // Column 22 takes the arrival day from the previous schedule; the departure airport
            // description and ICAO code come from the previous plan's remote airport.
            precedingArrival[22] = previousSchedule.arrivalClock.simDays;
            precedingArrival[6] = _cacheManager.airports.Get(previousArrivalPlan.remoteAirport, false).description;
            precedingArrival[18] = previousArrivalPlan.remoteAirport;

            precedingArrival[21] = previousSchedule.departureClock.simDays;
            // Column 10 is cleared here after its value was moved into column 11.
            precedingArrival[10] = DBNull.Value;

            // The departure remark is reset to the NO_VALUE text for this flight's type.
            precedingArrival[8] = TranslateDepartureState(FSObjects.Flights.NORMALISED_DEPARTURE_STATE.NO_VALUE, internalData.flightType);

            // Absolute times go in columns 19 and 20 and display clocks in 1 and 0, matching the
            // layout written by ConfigureBglRecordTimes.
            precedingArrival[19] = arrivalTime;
            precedingArrival[1] = previousSchedule.arrivalClock.display;
            precedingArrival[20] = departureTime;
            precedingArrival[0] = previousSchedule.departureClock.display;

            // Marks the row as an arrival in the BAGGAGE_RECLAIM state with the matching message
            // key.
            SetFlightEndData(precedingArrival, FSObjects.Aircraft.FLIGHT_CONTEXT.ARRIVALS, FSObjects.Flights.NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM, STB.Messages.Language.STRING_KEYS.S_ARRIVE_BAGGAGE_RECLAIM);

            if (TraceLog.isActive) TraceLog.Write(string.Format("< CreatePreceedingBglArrival: Created {0}.", precedingArrival[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]));
            return precedingArrival;
        }

        /// <summary>
        /// Builds a detached row for one AI object; AddFlight inserts it later. The row carries a
        /// new InternalData object in INTERNAL_FLIGHT_DETAILS that holds the locally tracked state.
        /// The steps run in this order: type and callsign normalisation, airline lookup, logo cache
        /// registration, then times, identifiers, initial state, remarks, flight code and display
        /// texts. Flights whose weekday is 0 to 6 get BGL times and a preboard time; others get
        /// placeholder times and the UT2 schedule type.
        /// </summary>
        private DataRow CreateFlightRecord(uint fsObjectId, ref FSObjects.Aircraft.AI_FIXED_DATA_GROUP fsData, FSObjects.FlightSchedule aiFlightSched)
        {
            if (TraceLog.isActive) TraceLog.Write(string.Format("> CreateFlightRecord #{0}#", fsObjectId));

            if (fsData.aircraftTitle == null) System.Windows.Forms.MessageBox.Show("CreateFlightRecord: fsData.AircraftTitle is null");

            // Adjust the title (quoted strings aren't easily managed by our line splitting algorithm)
            if (fsData.aircraftTitle.Contains("'")) fsData.aircraftTitle = fsData.aircraftTitle.Trim().Replace('\'', ' ');

            // Within this import lib, when we refer to 'type' we mean manufacturer and model concatenated.
            string nextAircraftType = FSObjects.Aircraft.FormatType(fsData.aircraftMake, fsData.aircraftModel);
            if (_aircraftDB == null) System.Windows.Forms.MessageBox.Show("CreateFlightRecord: _aircraftDB is null");
            // The display type may be overridden by the aircraft database, but the raw
            // make-and-model string is still used for callsign and airline classification and
            // stored as fsAircraftName.
            string normalisedType = _aircraftDB.OverrideName(nextAircraftType);

            // The ATC airline name serves as the raw callsign and the ATC id as the registration.
            string normalisedCallSign = NormaliseCallSign(fsData.atcAirlineName, nextAircraftType, fsData.aircraftTitle, fsData.atcID);

            // Try and get the airline details by callsign.
            FSObjects.Airline.CONFIGURATION_DATA saveAirlineData = GetAirlineData(normalisedCallSign, nextAircraftType, fsData.atcID);

            // Register this airline callsign with the airline logo cache.
            UpdateAirlineLogoCache(normalisedCallSign);


            if (_aiDataTable == null) System.Windows.Forms.MessageBox.Show("CreateFlightRecord: _aiDataTable is null");
            // NewRow only creates a row with the table's schema; it is not part of _aiDataTable
            // until AddFlight adds it.
            DataRow newDataRow = _aiDataTable.NewRow();

            // Create the internal data record.  This is where we will maintain the locally known state of the aircraft.
            FSObjects.Flights.InternalData aircraftInternalData = new FSObjects.Flights.InternalData();
            newDataRow[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = aircraftInternalData;

            newDataRow[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = fsObjectId;
            if (aiFlightSched != null)
            {
                // AddFlight uses this id to detect two AI objects built from the same schedule,
                // and treats 0 as no schedule.
                aircraftInternalData.scheduleId = aiFlightSched.id;
            }

            if (_cacheManager == null) System.Windows.Forms.MessageBox.Show("CreateFlightRecord: _cacheManager is null");
            FSObjects.Airport fsDeparture = _cacheManager.airports.Get(fsData.departureIcao, false);
            FSObjects.Airport fsArrival = _cacheManager.airports.Get(fsData.arrivalIcao, false);

            uint preBoardTime;
            // A weekday above 6 marks a flight without BGL schedule times.
            if (fsData.weekDay > 6)
            {
                ConfigureNonBglRecord(newDataRow, aircraftInternalData);
            }
            else  // Day of week = 0 .. 6 ...
            {
                preBoardTime = ConfigureBglRecordTimes(newDataRow, aircraftInternalData, ref fsData);
                // The absolute departure time returned above is the basis for the randomised
                // preboard start.
                aircraftInternalData.preBoardStartAbsTime = CalcPreboardTime(fsObjectId, FSObjects.Flights.SCHEDULE_TYPE.BGL, preBoardTime, fsDeparture, fsArrival);
                aircraftInternalData.scheduleType = FSObjects.Flights.SCHEDULE_TYPE.BGL;
            }

            newDataRow[17] = fsData.arrivalIcao;
            newDataRow[18] = fsData.departureIcao;
            newDataRow[15] = fsData.atcID;
            newDataRow[2] = normalisedCallSign;

            aircraftInternalData.slewActive = Convert.ToBoolean(fsData.isSlewActive);
            aircraftInternalData.fsAircraftName = nextAircraftType;
            // The time zone is kept so that CreatePreceedingBglArrival can later rebuild earlier
            // schedules in the same zone.
            aircraftInternalData.scheduleTimeZone = (short)fsData.timeZone;

            // What is the flight state? Sort out flag combosd into a single state for display.
            InterpretIntitialAircraftState(newDataRow, ref fsData, aircraftInternalData);
            newDataRow[35] = saveAirlineData.flightType;
            aircraftInternalData.flightType = saveAirlineData.flightType;

            // Stuff all the other uninterpreted data in regardless.
            newDataRow[9] = TranslateArrivalState(FSObjects.Flights.NORMALISED_ARRIVAL_STATE.NO_VALUE, FSObjects.Aircraft.FLIGHT_TYPE.PASSENGER);
            newDataRow[8] = TranslateDepartureState(FSObjects.Flights.NORMALISED_DEPARTURE_STATE.NO_VALUE, FSObjects.Aircraft.FLIGHT_TYPE.PASSENGER);

            string fsFlightNumber = null;
            // A matched schedule's flight plan number takes precedence over the number reported by
            // the simulator.
            if (aiFlightSched == null) fsFlightNumber = fsData.flightNumber;
            else fsFlightNumber = aiFlightSched.flightPlan.flightNumber;

            aircraftInternalData.fsFlightNumber = (fsFlightNumber);
            // FormatFlightCode may return null, in which case column 5 is left unset in both
            // branches below.
            string normalisedFlightCode = FormatFlightCode(saveAirlineData.flightType, saveAirlineData.iataCode, fsFlightNumber);
            aircraftInternalData.initialFsState = fsData.fsState;

            if (_liveSettings.foldToUpperCase)
            {
                newDataRow[7] = fsArrival.description.ToUpper();
                newDataRow[6] = fsDeparture.description.ToUpper();
                newDataRow[14] = normalisedType.ToUpper();
                newDataRow[25] = fsData.aircraftTitle.ToUpper();
                newDataRow[3] = saveAirlineData.publicAirlineName.ToUpper();
                newDataRow[24] = FSObjects.Aircraft.getNlsFlightType(saveAirlineData.flightType).ToUpper();
                // Column 23 is filled with a fixed placeholder text, upper-cased to match the
                // other folded columns.
                newDataRow[23] = "no data".ToUpper();
                if (normalisedFlightCode != null) newDataRow[5] = normalisedFlightCode.ToUpper();
            }
            else
            {
                newDataRow[7] = fsArrival.description;
                newDataRow[6] = fsDeparture.description;
                newDataRow[14] = normalisedType;
                newDataRow[25] = fsData.aircraftTitle;
                newDataRow[3] = saveAirlineData.publicAirlineName;
                newDataRow[24] = FSObjects.Aircraft.getNlsFlightType(saveAirlineData.flightType);
                newDataRow[23] = "no data";
                if (normalisedFlightCode != null) newDataRow[5] = normalisedFlightCode;
            }

            if (TraceLog.isActive) WriteNewFlightMessage("< CreateFlightRecord: ", newDataRow);
            return newDataRow;
        }


        /// <summary>
        /// An AI aircraft did not match the menu of schedules (fairly normal as connecting UT2 flights are reassigned to phantom schedules.
        /// </summary>
        /// <param name="flight"></param>
        /// <param name="intData"></param>
        private void ConfigureNonBglRecord(DataRow flight, FSObjects.Flights.InternalData intData)
        {
            // Gives a row without BGL times placeholder values: maximum absolute times, day 0xFFFF
            // and "??:??" clocks. The row is marked as UT2, and its preboard start is set to the
            // maximum value instead of being calculated.
            if (TraceLog.isActive) TraceLog.Write(@"ConfigureNonBglRecord() ObjectId:" + flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].ToString());

            flight[20] = UInt32.MaxValue;
            flight[19] = UInt32.MaxValue;
            flight[1] = "??:??";
            flight[22] = (ushort)0xFFFF;
            flight[0] = "??:??";
            flight[21] = (ushort)0xFFFF;

            // Should not matter since trimmed from display, but best to set something useful.
            intData.departureDaySeconds = Int32.MaxValue;
            // Arrival day-seconds gets the same Int32.MaxValue placeholder as departure.
            intData.arrivalDaySeconds = Int32.MaxValue;
            intData.preBoardStartAbsTime = UInt32.MaxValue;

            intData.scheduleType = FSObjects.Flights.SCHEDULE_TYPE.UT2;
        }


        /// <summary>
        /// Arrival time is the snapshot time plus the estimated arrival plus the live arrival
        /// offset; departure uses the estimated departure alone. Both are converted to week clocks
        /// against _fsLocalWeekDay for the day columns and display text. For example, absoluteTime
        /// 500000, daySeconds 43200, estArrival 3600 and offset 300 give an arrival of 503900 at
        /// 47100 day-seconds, and estDeparture 1800 gives a departure of 501800. The absolute
        /// departure time is returned for the preboard calculation.
        /// </summary>
        private uint ConfigureBglRecordTimes(DataRow flight, FSObjects.Flights.InternalData intData, ref FSObjects.Aircraft.AI_FIXED_DATA_GROUP fsData)
        {
            int arrivalOffsetSeconds = fsData.estArrival + _liveSettings.arrivalScheduleOffset;
            flight[19] = fsData.absoluteTime + arrivalOffsetSeconds;
            int arrivalDaySeconds = (int)fsData.daySeconds + arrivalOffsetSeconds;
            FsTime.WEEK_CLOCK arrivalClock = new FsTime.WEEK_CLOCK(fsData.weekDay, arrivalDaySeconds, _fsLocalWeekDay);
            flight[22] = arrivalClock.simDays;
            intData.arrivalDaySeconds = arrivalClock.daySeconds;

            // The sum is done in long before the cast back to uint.
            uint departureTime = (uint)((long)fsData.absoluteTime + fsData.estDeparture);
            flight[20] = departureTime;
            int departureDaySeconds = (int)((long)fsData.daySeconds + fsData.estDeparture);
            FsTime.WEEK_CLOCK departureClock = new FsTime.WEEK_CLOCK(fsData.weekDay, departureDaySeconds, _fsLocalWeekDay);
            flight[21] = departureClock.simDays;
            intData.departureDaySeconds = departureClock.daySeconds;

            // Only the display strings are folded to upper case; the numeric columns are identical
            // in both branches.
            if (_liveSettings.foldToUpperCase)
            {
                flight[1] = arrivalClock.display.ToUpper();
                flight[0] = departureClock.display.ToUpper();
            }
            else
            {
                flight[1] = arrivalClock.display;
                flight[0] = departureClock.display;
            }

            return departureTime;
        }


        /// <summary>
        /// Calculate the time upon a now absolute basis at which boarding will begin.
        /// </summary>
        /// <param name="departureTime"></param>
        /// <param name="depAirport"></param>
        /// <param name="arrAirport"></param>
        /// <returns></returns>
        private uint CalcPreboardTime(uint fsObjectId, FSObjects.Flights.SCHEDULE_TYPE schedType, uint departureTime, FSObjects.Airport depAirport, FSObjects.Airport arrAirport)
        {
            // Returns the absolute time at which boarding should start: the departure time minus a
            // random lead that grows with route distance. UT2 flights first lose a further 600
            // seconds.
            if (TraceLog.isActive)
            {
                string formatString3 = @"> TrafficBoard.CalcPreboardTime() AI:#{0}#, depTime:{1}, sched:{2}, depAirport:{3}, arrAirport:{4}";
                TraceLog.Write(string.Format(formatString3, fsObjectId, departureTime, schedType, depAirport, arrAirport));
            }

            // Schedule should start at the adjusted departure time implied by the flight plan details. 
            // Since the AI aircraft becomes invisible when it stops moving, this is the best that we can hope for without a radar signal (ie
            // trying to account for very late arrivals, or very early arrivals... or simply taxying very slowly).

            if (schedType == FSObjects.Flights.SCHEDULE_TYPE.UT2)
            {
                departureTime -= 600;

                if (TraceLog.isActive) TraceLog.Write(string.Format("+TrafficBoard.CalcPreboardTime() AI:#{0}# adjusted departure for UT2 flight to:{1}", fsObjectId, departureTime));
            }

            // The distance bands below use whatever units Airport.GetDistance returns; the
            // configured preboardPeriod is added to both ends of each band.
            double distance = arrAirport.GetDistance(depAirport.latitude, depAirport.longitude);
            int min, max;
            if (distance < 500)
            {
                min = 900 + _config.preboardPeriod;
                max = 1800 + _config.preboardPeriod;
            }
            else if (distance < 1500)
            {
                min = 1200 + _config.preboardPeriod;
                max = 2100 + _config.preboardPeriod;
            }
            else
            {
                min = 1500 + _config.preboardPeriod;
                max = 3000 + _config.preboardPeriod;
            }
            // Random.Next excludes the upper bound. For example, distance 800 with preboardPeriod
            // 0 gives a lead of 1200 to 2099 seconds, so departure 50000 gives a preboard time
            // between 47901 and 48800.
            int brdDelta = STB.Utilities.RandomNumbers.generator.Next(min, max);

            // The subtraction is done in long before the cast back to uint.
            uint preboardTime = (uint)((long)departureTime - brdDelta);

            if (TraceLog.isActive) TraceLog.Write(string.Format("< TrafficBoard.CalcPreboardTime() AI:#{0}, preboard time is:{1}", fsObjectId, preboardTime));
            return preboardTime;
        }


        /// <summary>
        /// Inserts a row built by CreateFlightRecord (or a similar builder) after raising the
        /// airport counts it refers to. With createAssociation set, it links the row's schedule id
        /// to fsObjectId so that each schedule id is materialised by only one AI object. A second
        /// object with the same id is marked as a duplicate of the first, and its own scheduleId is
        /// cleared to 0. This keeps it out of later association checks.
        /// </summary>
        private void AddFlight(uint fsObjectId, DataRow flight, bool createAssociation)
        {
            if (TraceLog.isActive) TraceLog.Write(string.Format("> AddFlight: Adding AI #{0}# to the board.", fsObjectId));

            // Between the construction of this record and the presentation to the GUI, also ensure all shared data is updated (ie airport flight counts..)
            IncreaseAirportCounts(flight);

            _aiDataTable.Rows.Add(flight);

            if (!createAssociation)
            {
                if (TraceLog.isActive) TraceLog.Write("< AddFlight: createAssociation false.");
                return;
            }

            // If this flight is based upon a flight management record, then create an association between the two.
            FSObjects.Flights.InternalData intData = (FSObjects.Flights.InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            uint scheduleId = intData.scheduleId;
            // A schedule id of 0 means the flight came from no schedule, so there is nothing to
            // associate.
            if (scheduleId == 0)
            {
                if (TraceLog.isActive) TraceLog.Write("< AddFlight: no schedule plan.");
                return;
            }

            if (_scheduleAssociations.ContainsKey(scheduleId))
            {
                // The stored association value is copied as the duplicate reference, which the
                // trace reports as the AI object that already holds this schedule.
                intData.scheduleDuplicateOf = _scheduleAssociations[scheduleId];
                intData.scheduleId = 0;

                if (TraceLog.isActive) TraceLog.Write(string.Format("< AddFlight: Schedule {0} is already materialised in AI #{1}# while adding flight #{2}#.  The latter is marked as a schedule duplicate.", scheduleId, intData.scheduleDuplicateOf, fsObjectId));
                return;
            }

            // Only the first object to reach this point for a given schedule id becomes its owner.
            CreateScheduleAssociation(scheduleId, fsObjectId);
            if (TraceLog.isActive) TraceLog.Write("< AddFlight");
        }
    }
}
