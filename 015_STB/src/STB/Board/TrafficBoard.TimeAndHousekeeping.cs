/*
 * Drives the traffic board's periodic work from simulator time packets. Each signal stores the new
 * time and its derived zulu day and week bases, and refreshes the clock and date labels and the
 * selected airport. It then walks every flight row in the AI data table to move departure and
 * arrival states on, to cancel or delete expired rows, and to recover stuck aircraft by slewing,
 * warping or ordering them to depart. Airport movement counts are then recounted from the table,
 * and any cached airport that differs is reset. A time zone change shifts each flight's stored
 * schedule seconds and rewrites its displayed times and its landed or departed remarks.
 * UpdateStbTime runs before any housekeeping, so every deadline in this class is compared against
 * the latest _simTime.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using STB.Utilities;
using STB.Messages;
using System.Xml.Serialization;
using FSObjects;
using static FSObjects.Aircraft;
using static FSObjects.Flights;
using static STB.Board.StbSimConnect;

namespace STB.Board
{
    public abstract partial class TrafficBoard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Called by the STB MagedObject to process
        /// a sim start event.  
        /// </summary>
        /// <param name="nt">The sim state to start in</param>
        protected void FsTimeSimStart(ref FsTime.SIM_TIME nt)
        {
            // A sim start is handled exactly like a periodic time packet, so the board clock, the
            // zulu bases and all housekeeping are brought up to date from the starting time.
            FSPeriodicSignal(ref nt);
        }

        /// <summary>
        /// Time zone changed
        /// </summary>
        /// <param name="newTimeZone">New time zone offset</param>
        protected void FsTimeZoneChange(int newTimeZone)
        {
            // The message is built before _currentTimeZone is overwritten, so it can show both the
            // old and the new zone after the current board time.
            DisplayBoxMessage(string.Format("{0} Time Zone changed from {1} to {2}",
                _simLocalTimeHHMM,
                FsTime.FormatTimeZone(_currentTimeZone),
                FsTime.FormatTimeZone(newTimeZone)));
            _currentTimeZone = newTimeZone;

            // Select() with no filter returns every row, the user flight included, so every
            // schedule in the table is considered, not only AI traffic.
            DataRow[] aiRows = _aiDataTable.Select();

            foreach (DataRow flight in aiRows)
            {
                InternalData internalData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                // This is the gap between the zone the flight's times were last expressed in and
                // the new zone, scaled by 60 before it is added to day seconds. For example, a
                // scheduleTimeZone of 120 and a new zone of 60 give 3600. A zero gap means the row
                // is already in the new zone and is left alone.
                int timeDifference = ((int)internalData.scheduleTimeZone - newTimeZone) * 60;
                if (timeDifference != 0)
                {
                    // UpdateScheduleTime records the new zone on the flight, so a repeated change
                    // to the same zone finds a zero gap and shifts nothing.
                    UpdateScheduleTime(flight, internalData, newTimeZone, timeDifference);
                }
                else if (TraceLog.isActive)
                {
                    uint flightId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                    TraceLog.Write(string.Format("UpdateScheduleTimes(): No timezone change for object #{0}#, FsTimeZoneDelta {1}, UserScheduleTimeZoneDelta {2}", flightId, timeDifference, internalData.scheduleTimeZone));
                }
            }
        }

        /// <summary>
        /// Process a packet containing times at the client
        /// </summary>
        /// <param name="nt">Latest updated time from FsTimeManaged</param>
        protected void FSPeriodicSignal(ref FsTime.SIM_TIME nt)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FSPeriodicSignal");
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSPeriodicSignal nt.absoluteTime: "
                                + nt.absoluteTime);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSPeriodicSignal nt.localDaySeconds: "
                                + nt.localDaySeconds);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSPeriodicSignal nt.localMonth: "
                                + nt.localMonth);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSPeriodicSignal nt.localMonthDay: "
                                + nt.localMonthDay);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSPeriodicSignal nt.localSimDay: "
                                + nt.localSimDay);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSPeriodicSignal nt.localYear: "
                                + nt.localYear);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSPeriodicSignal nt.timeZoneOffset: "
                                + nt.timeZoneOffset);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSPeriodicSignal nt.zuluDaySeconds: "
                                + nt.zuluDaySeconds);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSPeriodicSignal nt.zuluSimDay: "
                                + nt.zuluSimDay);
            }

            // The time must be stored first: every later step here, including the housekeeping
            // deadlines and the prediction refresh check, reads _simTime or the zulu values
            // derived from it.
            UpdateStbTime(ref nt);

            if (TraceLog.isActive)
            {
                // These consistency checks run only while tracing, because their only output is to
                // the trace log.
                ReportIntegrity();
                VerifyScheduleAssociations();
            }

            // With auto follow on, the selection moves to the nearest airport on each tick.
            // Otherwise the already selected airport code is applied again on each tick.
            if (_liveSettings.autoFollowAirport)
            {
                SetUserSelectionToClosestAirport();
            }
            else
            {
                UpdateUserSelectedAirport(_selectedAirportCode, false, true);
            }

            SetUserFlightControlIndicator();
            DispatchAsyncWorkRequests();

            // Flights are housekept before airports, so the airport counts are recounted from the
            // table as it stands after this tick's flight housekeeping.
            HousekeepFlights();

            HousekeepAirports();

            // Predictions are refreshed only in predictions mode while flying, and only once the
            // refresh deadline in _predictionTimers is non-zero and has been reached. A refresh
            // value of zero keeps this path off.
            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS
               && _simRunState == SIMULATOR_RUN_STATE.FLYING
               && _predictionTimers.refresh > 0
               && _simTime.absoluteTime >= _predictionTimers.refresh)
            {
                AddPredictedAiFlights(null, false);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FSPeriodicSignal");
            }
        }

        /// <summary>
        /// Fills in the arrival airport of a flight from a non-BGL flight plan. Unknown object IDs
        /// are ignored. A row whose arrival ICAO (column 17) is already set is left unchanged, so
        /// repeated plan packets do not count the same arrival twice.
        /// </summary>
        protected void FSAINonBGLFlightPlan(uint fsObjectId, ref AI_FIXED_DATA_GROUP nonBGL_AIData)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> FSAINonBglFlightPlan AI #{0}#.", fsObjectId));
            }

            DataRow flight = _aiDataTable.Rows.Find(fsObjectId);
            if (flight == null)
            {
                return;
            }

            string sArrivalAirport = (string)flight[17];
            if (sArrivalAirport == "")
            {
                // Populate with flight plan information
                FSObjects.Airport arrivalAirport = _cacheManager.airports.Get(nonBGL_AIData.arrivalIcao, true);
                // The arrival is counted at the airport only when the row first gains its arrival,
                // which keeps the airport counters in step with the rows. HousekeepAirports later
                // resets any count that no longer matches the rows.
                arrivalAirport.IncreaseArrivalsCount();

                flight[17] = nonBGL_AIData.arrivalIcao;

                // Column 7 holds the arrival airport's description, folded to upper case when the
                // board setting asks for it.
                if (_liveSettings.foldToUpperCase)
                {
                    flight[7] = arrivalAirport.description.ToUpper();
                }
                else
                {
                    flight[7] = arrivalAirport.description;
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FSAINonBglFlightPlan.");
            }
        }

        /// <summary>
        /// Adds one flight's departure ICAO (column 18) and arrival ICAO (column 17) to the tally.
        /// DBNull and empty codes are skipped, so a flight with no known arrival counts only as a
        /// departure. A code seen for the first time gets a new AirportCount that starts at 1.
        /// </summary>
        private void UpdateAirportAiCount(DataRow flight, Dictionary<string, AirportCount> airports)
        {
            if (flight[18] != DBNull.Value)
            {
                string flightDepartureIcao = (string)flight[18];
                if (flightDepartureIcao != "")
                {
                    AirportCount airportCount;
                    if (airports.TryGetValue(flightDepartureIcao, out airportCount))
                    {
                        airportCount.departures++;
                    }
                    else
                    {
                        airportCount = new AirportCount();
                        airportCount.departures = 1;
                        airports.Add(flightDepartureIcao, airportCount);
                    }
                }
            }

            if (flight[17] != DBNull.Value)
            {
                string flightArrivalIcao = (string)flight[17];
                if (flightArrivalIcao != "")
                {
                    AirportCount airportCount;
                    if (airports.TryGetValue(flightArrivalIcao, out airportCount))
                    {
                        airportCount.arrivals++;
                    }
                    else
                    {
                        airportCount = new AirportCount();
                        airportCount.arrivals = 1;
                        airports.Add(flightArrivalIcao, airportCount);
                    }
                }
            }
        }

        private void HousekeepAirports()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> HousekeepAirports");
            }

            // The tally is rebuilt from scratch on every call, so it reflects only the flights
            // currently in the table.
            Dictionary<string, AirportCount> airportMap = new Dictionary<string, AirportCount>();

            // Process AI Flights
            DataRow[] aiRows = _aiDataTable.Select(_aiFlightQuery);
            foreach (DataRow flight in aiRows)
            {
                UpdateAirportAiCount(flight, airportMap);
            }

            // Process User Flight
            DataRow userFlight = _aiDataTable.Rows.Find(1u);
            // The user flight has row key 1 and is added to the same tally when its row exists.
            if (userFlight != null)
            {
                UpdateAirportAiCount(userFlight, airportMap);
            }

            // Update Airports if need be
            foreach (KeyValuePair<string, AirportCount> kvp in airportMap)
            {
                // Only airports that appear in the tally are checked. An airport with no remaining
                // flights in the table keeps its cached counts.
                FSObjects.Airport airport = _cacheManager.airports.Get(kvp.Key, true);
                // A mismatch in either counter resets both counters from the tally. For example, a
                // cached 3 arrivals against 2 counted rows sets the airport to the counted
                // arrivals and departures. Counts are narrowed to short when they are stored.
                if (airport.arrivalsCount != kvp.Value.arrivals)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("HousekeepAirports SPOT: Arrivals mismatch at {0}, resetting to arrivals {1}, departures {2} based on AI.",
                                                        airport,
                                                        kvp.Value.arrivals,
                                                        kvp.Value.departures));
                    }
                    airport.SetMovementCounts((short)kvp.Value.arrivals, (short)kvp.Value.departures);
                }
                else if (airport.departuresCount != kvp.Value.departures)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("HousekeepAirports SPOT: Departures mismatch at {0}, resetting to arrivals {1}, departures {2} based on AI.",
                                                        airport,
                                                        kvp.Value.arrivals,
                                                        kvp.Value.departures));
                    }
                    airport.SetMovementCounts((short)kvp.Value.arrivals, (short)kvp.Value.departures);
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Housekeep Airports");
            }
        }

        /// <summary>
        ///  Store the latest simulator time, update the
        ///  board clock and derive the zulu day and week times
        /// </summary>
        private void UpdateStbTime(ref FsTime.SIM_TIME nt)
        {
            // The packet is kept in _simTime, which is the reference time for every housekeeping
            // deadline in this class.
            _simTime = nt;

            // The local time display string is kept in _simLocalTimeHHMM because board messages in
            // this class use it as a time prefix.
            _simLocalTimeHHMM = new FsTime.WEEK_CLOCK(nt.localSimDay, nt.localDaySeconds, nt.localSimDay).display;
            BoardTimeNow.Text = _simLocalTimeHHMM;
            BoardDateNow.Text = String.Format("{0} {1} {2} {3}",
                                                FsTime.simDayNames[nt.localSimDay],
                                                nt.localMonthDay,
                                                FsTime.monthNames[nt.localMonth],
                                                nt.localYear);

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("UpdateStbTime: Board Time:{0} {1}, Simulator Time:{1}",
                                                _simLocalTimeHHMM,
                                                nt));
            }

            // A change of local sim day is taken to mean midnight has passed. The stored weekday
            // is updated first, so MidnightCrossed and the filter reapplication both see the new
            // day.
            if ((byte)nt.localSimDay != _fsLocalWeekDay)
            {
                _fsLocalWeekDay = (byte)nt.localSimDay;
                MidnightCrossed();
                ReapplyFilter();
            }

            // All the zulu bases come from one packet. For zuluDaySeconds 45000 and plan day 2,
            // the day minutes are 750 and the week minutes are 750 + 2 * MINUTES_PER_DAY. The day
            // start is absoluteTime minus 45000, and the week start steps back a further 2 *
            // SECONDS_PER_DAY.
            int simZuluWeekDay = FsTime.ConvertSimDayToPlanDay(nt.zuluSimDay);
            _simAbsZuluDayMinutes = (ushort)(nt.zuluDaySeconds / 60);
            _simAbsZuluWeekMinutes = (uint)(_simAbsZuluDayMinutes + (simZuluWeekDay * MINUTES_PER_DAY));
            _simDayStartAbsZuluTime = (uint)(nt.absoluteTime - nt.zuluDaySeconds);
            _simWeekStartAbsZuluTime = (uint)(_simDayStartAbsZuluTime - (simZuluWeekDay * SECONDS_PER_DAY));
        }

        /// <summary>
        /// Records the new zone on the flight and shifts its departure and arrival schedules by
        /// timeDifference. Each side is shifted only when its day column (21 for departure, 22 for
        /// arrival) is set. A DBNull day means there is no valid schedule, so that side is only
        /// traced.
        /// </summary>
        private void UpdateScheduleTime(DataRow flight, InternalData internalData, int newTimeZone, int timeDifference)
        {
            internalData.scheduleTimeZone = (short)newTimeZone;

            if (flight[21] != DBNull.Value)
            {
                UpdateDepartureInTimeZone(flight, internalData, timeDifference);
            }
            else if (TraceLog.isActive)
            {
                uint flightId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                TraceLog.Write(string.Format("UpdateScheduleTimes(): Departure Timezone change not processed for object #{0}# as it does not have a valid schedule, FsTimeZoneDelta {1}, UserScheduleTimeZoneDelta {2}", flightId, timeDifference, internalData.scheduleTimeZone));
            }

            if (flight[22] != DBNull.Value)
            {
                UpdateArrivalInTimeZone(flight, internalData, timeDifference);
            }
            else if (TraceLog.isActive)
            {
                uint flightId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                TraceLog.Write(string.Format("UpdateScheduleTimes(): Arrival Timezone change not processed for object #{0}# as it does not have a valid schedule, FsTimeZoneDelta {1}, UserScheduleTimeZoneDelta {2}", flightId, timeDifference, internalData.scheduleTimeZone));
            }
        }

        /// <summary>
        /// Shifts the arrival time by timeDifference and rebuilds the displayed schedule with a
        /// WEEK_CLOCK. The clock is built from the arrival day in column 22, the shifted seconds
        /// and the current local weekday.
        /// </summary>
        private void UpdateArrivalInTimeZone(DataRow flight, InternalData internalData, int timeDifference)
        {
            internalData.arrivalDaySeconds += timeDifference;

            ushort arrivalDay = (ushort)flight[22];
            FsTime.WEEK_CLOCK arrivalClock = new FsTime.WEEK_CLOCK(arrivalDay,
                                                        internalData.arrivalDaySeconds,
                                                        _fsLocalWeekDay);
            if (TraceLog.isActive)
            {
                string oldSchedule = (string)flight[1];
                uint flightId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                TraceLog.Write(string.Format("UpdateScheduleTime(): Changing arrival schedule on object #{0}# from {1} to {2}.", flightId, oldSchedule, arrivalClock));
            }

            // The clock's display, day and day seconds are all written back. Columns 1 and 22 and
            // the InternalData then agree with the clock rather than with the raw shifted seconds.
            flight[1] = arrivalClock.display;
            flight[22] = arrivalClock.simDays;
            internalData.arrivalDaySeconds = arrivalClock.daySeconds;

            // A landed flight's arrival remark (column 9) carries its landing time, so that time
            // is shifted by the same amount and the remark is rebuilt.
            if (internalData.normalisedArrivalState == NORMALISED_ARRIVAL_STATE.LANDED)
            {
                internalData.landedAtDaySeconds += timeDifference;

                string landedAtRemark = MakeLandedAtRemark(internalData);
                if (TraceLog.isActive)
                {
                    uint flightId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                    string oldRemark = (string)flight[9];
                    TraceLog.Write(string.Format("UpdateArrivalInTimeZone(): Changing arrival remark for object #{0}# from {1} to {2}.", flightId, oldRemark, landedAtRemark));
                }
                flight[9] = landedAtRemark;
            }
        }

        /// <summary>
        /// Mirrors UpdateArrivalInTimeZone for the departure side, using column 21 for the day,
        /// column 0 for the display and column 8 for the remark.
        /// </summary>
        private void UpdateDepartureInTimeZone(DataRow flight, InternalData internalData, int timeDifference)
        {
            internalData.departureDaySeconds += timeDifference;

            ushort departureDay = (ushort)flight[21];
            FsTime.WEEK_CLOCK departureClock = new FsTime.WEEK_CLOCK(departureDay, internalData.departureDaySeconds, _fsLocalWeekDay);
            if (TraceLog.isActive)
            {
                string oldSchedule = (string)flight[0];
                uint flightId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                TraceLog.Write(string.Format("UpdateDepartureInTimeZone(): Changing departure schedule on object #{0}# from {1} to {2}.", flightId, oldSchedule, departureClock));
            }
            flight[0] = departureClock.display;
            flight[21] = departureClock.simDays;
            internalData.departureDaySeconds = departureClock.daySeconds;

            // Only a flight on the runway has a departed-at remark showing its departure time, so
            // only then is departedAtDaySeconds shifted and the remark rebuilt.
            if (internalData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.ON_RUNWAY)
            {
                internalData.departedAtDaySeconds += timeDifference;

                string departedAtRemark = MakeDepartedAtRemark(internalData);
                if (TraceLog.isActive)
                {
                    uint flightId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                    object currentRemark = flight[8];
                    string oldRemark = null;
                    // The remark column may hold DBNull before a remark is set, so it is converted
                    // to text only when it holds a value.
                    if ((currentRemark != null) && (currentRemark != DBNull.Value))
                    {
                        oldRemark = currentRemark.ToString();
                    }
                    TraceLog.Write(string.Format("UpdateDepartureInTimeZone(): Changing departure remark for object #{0}# from {1} to {2}.", flightId, oldRemark, departedAtRemark));
                }
                flight[8] = departedAtRemark;
            }
        }

        /// <summary>
        /// Shifts the user flight's departure and arrival times from its recorded schedule zone to
        /// newTimeZone. Here the gap is scaled by SECONDS_PER_HOUR: a scheduleTimeZone of 2 and a
        /// new zone of 0 add 2 * SECONDS_PER_HOUR to both day-seconds values. Only display columns
        /// 0 and 1 are rewritten. Day columns 21 and 22 are read but keep their values.
        /// </summary>
        private void UpdateUserArrivalTime(int newTimeZone)
        {
            DataRow userFlight = _aiDataTable.Rows.Find(1u);
            if (userFlight == null)
            {
                return;
            }

            // The times come from _userAircraft's InternalData, not from the row's details column.
            // The row supplies only its day columns and receives the display strings.
            InternalData internalData = _userAircraft.internalData;

            int timeDifference = ((int)internalData.scheduleTimeZone - newTimeZone);
            if (timeDifference != 0)
            {
                internalData.arrivalDaySeconds += (timeDifference * SECONDS_PER_HOUR);
                ushort arrivalDay = (ushort)userFlight[22];
                FsTime.WEEK_CLOCK arrivalClock = new FsTime.WEEK_CLOCK(arrivalDay,
                                                            internalData.arrivalDaySeconds,
                                                            _fsLocalWeekDay);
                userFlight[1] = arrivalClock.display;

                internalData.departureDaySeconds += (timeDifference * SECONDS_PER_HOUR);
                ushort departureDay = (ushort)userFlight[21];
                FsTime.WEEK_CLOCK departureClock = new FsTime.WEEK_CLOCK(departureDay,
                                                            internalData.departureDaySeconds,
                                                            _fsLocalWeekDay);
                userFlight[0] = departureClock.display;

                // The zone is recorded only after both times are shifted, so the next call
                // measures its gap from this zone.
                internalData.scheduleTimeZone = (short)newTimeZone;

                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("UpdateUserArrivalTime(): TimeZoneDelta {0}, UserDepartureTime {1}, UserArrivalTime {2}", timeDifference, departureClock.display, arrivalClock.display));
                }
            }
            else if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("UpdateUserArrivalTime(): No timezone change for user, TimeZoneDelta {0}, UserScheduleTimeZoneDelta {1}", timeDifference, internalData.scheduleTimeZone));
            }
        }

        /// <summary>
        /// Moves every flight row through its departure and arrival states by comparing
        /// _simTime.absoluteTime with stored deadlines. Predicted flights are handled on their own.
        /// Any other row may first be claimed by user/AI separation, then passes through the
        /// departure switch and, for AI rows, the arrival switch. A continue after a deletion skips
        /// the remaining checks for that row. Expired broker entries are tidied at the end.
        /// </summary>
        private void HousekeepFlights()
        {
            // This is queried once per pass, not once per row, so every flight in the pass sees
            // the same answer.
            bool flightControlActive = IsUserFlightControlActive();
            // Select() returns an array, so rows removed during the loop do not disturb the
            // enumeration.
            DataRow[] flights = _aiDataTable.Select();
            foreach (DataRow flight in flights)
            {
                // Pull this to a variable to avoid constantly having to unbox

                InternalData internalData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                uint flightId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                // Object IDs from 3000000000 to 3999999999 are treated as predicted flights and
                // never enter the state machine below.
                if (flightId >= 3000000000u && flightId <= 3999999999u)
                {
                    // Predicted flight
                    if (internalData.delayedAbsTime == 0)
                    {
                        // A zero delayedAbsTime marks a predicted flight that has not yet been
                        // cancelled. At the selected airport the flight is judged as a departure
                        // against column 20, and elsewhere as an arrival against column 19.
                        // Passing that time plus _config.delayedFlightPeriod cancels the flight
                        // and stamps the time of cancellation.
                        string origin = (string)flight[18];
                        if (origin == _selectedAirportCode)
                        {
                            uint delayCheckPeriod = (uint)flight[20] + _config.delayedFlightPeriod;
                            if (_simTime.absoluteTime > delayCheckPeriod)
                            {
                                // Stamping delayedAbsTime sends the flight to the delete branch on
                                // later passes, so the cancellation happens only once.
                                internalData.delayedAbsTime = _simTime.absoluteTime;
                                if (TraceLog.isActive)
                                {
                                    TraceLog.Write(string.Format("HousekeepFlights() Flight #{0}# going cancelled departure from predicted.", flightId));
                                }
                                UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.CANCELLED);
                            }
                        }
                        else
                        {
                            uint delayCheckPeriod = (uint)flight[19] + _config.delayedFlightPeriod;
                            if (_simTime.absoluteTime > delayCheckPeriod)
                            {
                                internalData.delayedAbsTime = _simTime.absoluteTime;
                                if (TraceLog.isActive)
                                {
                                    TraceLog.Write(string.Format("HousekeepFlights() Flight #{0}# going cancelled arrival from predicted.", flightId));
                                }
                                UpdateArrivalState(flight, ref internalData, NORMALISED_ARRIVAL_STATE.CANCELLED);
                            }
                        }
                    }
                    else
                    {
                        // Process a delayed flight
                        uint delayCheckPeriod = internalData.delayedAbsTime + _liveSettings.terminatedFlightPeriod;
                        // Once cancelled, the predicted row is deleted after
                        // _liveSettings.terminatedFlightPeriod has passed since the cancellation.
                        if (_simTime.absoluteTime > delayCheckPeriod)
                        {
                            DeleteDelayedFlight(flightId, flight);
                        }
                    }

                    // Predicted flights always leave the loop body here, whatever their state.
                    continue;
                }

                // While user flight control is active, a row handled by separation enforcement
                // skips all state processing for this pass.
                if ((flightControlActive) && (EnforceUserAiSeparation(flight, internalData, flightId)))
                {
                    continue;
                }

                switch (internalData.normalisedDepartureState)
                {
                    case NORMALISED_DEPARTURE_STATE.SCHEDULED:

                        // Only OTHER and BGL schedules and the user flight (ID 1) are moved to
                        // pre-boarding. Other schedule types are not moved on by this case.
                        if (internalData.scheduleType == SCHEDULE_TYPE.OTHER ||
                           internalData.scheduleType == SCHEDULE_TYPE.BGL ||
                           flightId == 1u)
                        {
                            if (IsPreboarding(internalData.preBoardStartAbsTime))
                            {
                                if (TraceLog.isActive)
                                {
                                    TraceLog.Write(string.Format("HousekeepFlights(): Flight #{0}# going to state PRE_BOARDING.", flightId));
                                }

                                UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.PRE_BOARDING);
                            }
                        }

                        break;

                    case NORMALISED_DEPARTURE_STATE.PRE_BOARDING:

                        // The pre-boarding and boarding checks both use preBoardStartAbsTime as
                        // their reference.
                        if (IsBoarding(internalData.preBoardStartAbsTime))
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("Housekeepflights(): Flight #{0}# going to state BOARDING.", flightId));
                            }

                            UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.BOARDING);
                        }

                        break;

                    case NORMALISED_DEPARTURE_STATE.BOARDING:

                        // Determine if we have passed the final call time, which can be written
                        // as (FC) = x min to Dep

                        uint flightDepartAbsTime = (uint)flight[20];
                        if (internalData.scheduleType == SCHEDULE_TYPE.OTHER)
                        {
                            // For OTHER schedules, the departure time used for the final call
                            // check is moved earlier by SIXTY_TIMES_10. The delay check in
                            // FINAL_CALL applies the same shift.
                            flightDepartAbsTime -= SIXTY_TIMES_10;
                        }

                        if (isFinalCall(flightDepartAbsTime, internalData))
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("HousekeepFlights() Flight #{0}# going FINAL CALL from BOARDING.", flightId));
                            }

                            UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.FINAL_CALL);
                        }

                        break;

                    case NORMALISED_DEPARTURE_STATE.FINAL_CALL:

                        // Determine if we are beyond the schedule departure time.  An STB operated
                        // flight without a loaded flight plan is ordered to depart now, otherwise
                        // the flight is checked for delay.

                        flightDepartAbsTime = (uint)flight[20];

                        // The branches run in order. First, an STB operated flight with no flight
                        // plan loaded is ordered to depart once its departure time in column 20
                        // has passed. Otherwise, BGL flights, OTHER flights (shifted again by
                        // SIXTY_TIMES_10) and the user flight are checked for delay, the user
                        // flight through its own IsUserDelayed test.
                        if (internalData.stbOperatedFlight != STB_OPERATED_TYPE.NOT_STB_OPERATED &&
                            !internalData.flightPlanLoaded &&
                            (_simTime.absoluteTime > flightDepartAbsTime))
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("TrafficBoard.HousekeepFlights() STB Scheduled flight #{0}# departing now.", flightId));
                            }
                            string[] scheduledAi = FormatFlightMsgVars(flight);
                            // The string array from FormatFlightMsgVars is passed as the format
                            // arguments, so it must supply at least six values for placeholders 0
                            // to 5.
                            DisplayBoxMessage(string.Format("{0} STB Operated {1} Flight {2} ({3}) from {4} to {5} is ordered to depart now.", scheduledAi));
                            try
                            {
                                DepartNow(flightId, flight);
                            }
                            catch (StbUserException e)
                            {
                                // The failure is rethrown as a user exception that names the
                                // settings which turn STB operated flights off.
                                throw new StbUserException("Unable to perform Depart Now on STB operated flight due to the following error.  STB operated flights can be disabled by unchecking 'Enforce Approach Separation' and 'Recover Deleted Arrivals' on the Board Control tab in the settings notebook.\n\n" + e.ToString());
                            }
                        }
                        else if ((internalData.scheduleType == SCHEDULE_TYPE.BGL && IsDelayed(flightId, flightDepartAbsTime, internalData.fsState)) ||
                                (internalData.scheduleType == SCHEDULE_TYPE.OTHER && IsDelayed(flightId, flightDepartAbsTime - SIXTY_TIMES_10, internalData.fsState)) ||
                                (flightId == 1u && IsUserDelayed(flightDepartAbsTime, internalData.fsState)))
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("TrafficBoard.HousekeepFlights() Flight #{0}# going DELAYED from FINAL CALL.", flightId));
                            }

                            // delayedAbsTime marks the start of the delay. The DELAYED case
                            // measures its slew, depart-now and delete periods from it.
                            internalData.delayedAbsTime = _simTime.absoluteTime;

                            UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.DELAYED);
                        }

                        break;

                    case NORMALISED_DEPARTURE_STATE.DELAYED:

                        // The user flight is never slewed, departed or deleted by this case.
                        if (flightId != 1u)
                        {
                            if (_liveSettings.recoverStuckAircraft)
                            {
                                // Need to only slew once

                                if (internalData.fsState == "preflight support" && !internalData.slewAppliedForPre)
                                {
                                    // A delayed aircraft in preflight support is slewed once,
                                    // after _config.departureSlewPeriod. slewAppliedForPre stops
                                    // the slew from repeating on later passes.
                                    if ((_simTime.absoluteTime) > (internalData.delayedAbsTime + _config.departureSlewPeriod))
                                    {
                                        if (TraceLog.isActive)
                                        {
                                            TraceLog.Write(String.Format("HousekeepFlights: AI #{0}# is a materialised delayed departure; attempting slew.", flightId));
                                        }
                                        ToggleSlew(flightId, flight);
                                        internalData.slewAppliedForPre = true;
                                    }
                                }
                                else if (internalData.fsState == "sleep" && !internalData.flightPlanLoaded)
                                {
                                    // Depart long term delayed

                                    if ((_simTime.absoluteTime) > (internalData.delayedAbsTime + _config.sleepDelayDepartPeriod))
                                    {
                                        if (TraceLog.isActive)
                                        {
                                            TraceLog.Write(String.Format("HousekeepFlights: AI #{0}# is a materialised delayed departure; attempting depart now.", flightId));
                                        }
                                        // A sleeping delayed aircraft with no flight plan is
                                        // ordered to depart once _config.sleepDelayDepartPeriod
                                        // has passed since the delay began.
                                        string[] delayedAi = FormatFlightMsgVars(flight);
                                        DisplayBoxMessage(string.Format("{0} Delayed {1} flight {2} ({3}) from {4} to {5} is ordered to depart now.", delayedAi));
                                        try
                                        {
                                            DepartNow(flightId, flight);
                                        }
                                        catch (StbUserException e)
                                        {
                                            // As with STB operated flights, the failure is
                                            // rethrown with the name of the setting that turns
                                            // this recovery off.
                                            throw new StbUserException(String.Format("Unable to perform Depart Now on delayed departure {0} due to the following error.  This feature can be disabled by unchecking 'Recover Stuck Aircraft' on the Board Control tab in the settings notebook.\n\n{1}", flightId, e.ToString()));
                                        }
                                    }
                                }
                            }

                            // Both materialised and not, delete terminated delays
                            uint delayCheckPeriod = internalData.delayedAbsTime + _liveSettings.delayedFlightPeriod;
                            // Whether or not recovery is on, a delayed AI row is deleted once
                            // _liveSettings.delayedFlightPeriod has passed since the delay began.
                            if (_simTime.absoluteTime > delayCheckPeriod)
                            {
                                DeleteDelayedFlight(flightId, flight);
                            }
                        }
                        
                        break;

                    case NORMALISED_DEPARTURE_STATE.ON_RUNWAY:
                        // Column 31 is a one-way flag. Once an AI flight has been on the runway
                        // longer than remainsInViewPeriod, the flag is set to true and is not
                        // tested again on later passes. The user flight is never flagged.
                        if ((!((bool)flight[31])) &&
                            (flightId != 1u))
                        {
                            uint elapsedTime = _simTime.absoluteTime - internalData.departedAtAbsTime;
                            if (elapsedTime > _liveSettings.remainsInViewPeriod)
                            {
                                flight[31] = true;
                                if (TraceLog.isActive)
                                {
                                    TraceLog.Write(string.Format("HousekeepFlights: Flight #{0}# departed from view.", flightId));
                                }
                            }
                        }

                        break;

                    case NORMALISED_DEPARTURE_STATE.TERMINATED:

                        // A terminated departure is deleted after removeDeparturesPeriod from its
                        // termination. The continue skips the arrival switch for the deleted row.
                        uint deleteTime = internalData.terminationAbsTime + _liveSettings.removeDeparturesPeriod;
                        if (_simTime.absoluteTime > deleteTime)
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("HousekeepFlightsw: Deleting expired departure flight #{0}# that had previously left the reality bubble.", flightId));
                            }
                            ProcessAIMovementDeletion(flightId, OBJECT_DELETE_REQUESTOR.TRAFFIC_BOARD);
                            continue;
                        }

                        break;


                        deleteTime = internalData.terminationAbsTime + _liveSettings.terminatedFlightPeriod;
                        if (_simTime.absoluteTime > deleteTime)
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("HousekeepFlightsw: Deleting expired terminated departure flight #{0}#.", flightId));
                            }
                            ProcessAIMovementDeletion(flightId, OBJECT_DELETE_REQUESTOR.TRAFFIC_BOARD);
                            continue;
                        }

                        break;

                    case NORMALISED_DEPARTURE_STATE.NOT_IN_SERVICE:

                        // For an AI that is not in service, terminationAbsTime itself is the
                        // deadline, with no period added. The object is removed through DeleteAI
                        // rather than ProcessAIMovementDeletion.
                        if (_simTime.absoluteTime > internalData.terminationAbsTime)
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("HousekeepFlights: Deleting not in service AI #{0}#.", flightId));
                            }

                            DeleteAI(flightId);
                            continue;
                        }

                        break;
                }

                // Process arrival aircraft. departures are processed first as user arrival
                // departures need to be processed before we can make a definitive indication

                if (flightId != 1u)
                {
                    // The arrival switch runs only for AI rows; this method does not housekeep the
                    // user flight's arrival state.
                    switch (internalData.normalisedArrivalState)
                    {
                        case NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM:

                            // Baggage reclaim rows are deleted once baggageReclaimPeriod has
                            // passed since termination.
                            uint postBaggageTermination = internalData.terminationAbsTime + _liveSettings.baggageReclaimPeriod;
                            if (_simTime.absoluteTime > postBaggageTermination)
                            {
                                if (TraceLog.isActive)
                                {
                                    TraceLog.Write(string.Format("HousekeepFlights: Deleting baggage reclaim flight #{0}#.", flightId));
                                }
                                ProcessAIMovementDeletion(flightId, OBJECT_DELETE_REQUESTOR.TRAFFIC_BOARD);
                                continue;
                            }

                            break;

                        case NORMALISED_ARRIVAL_STATE.CANCELLED:

                            // Cancelled arrivals are deleted once terminatedFlightPeriod has
                            // passed since termination.
                            uint postGateTermination = internalData.terminationAbsTime + _liveSettings.terminatedFlightPeriod;
                            if (_simTime.absoluteTime > postGateTermination)
                            {
                                if (TraceLog.isActive)
                                {
                                    TraceLog.Write(string.Format("HousekeepFlights: Deleting diverted flight #{0}#.", flightId));
                                }
                                ProcessAIMovementDeletion(flightId, OBJECT_DELETE_REQUESTOR.TRAFFIC_BOARD);
                                continue;
                            }

                            break;

                        case NORMALISED_ARRIVAL_STATE.LANDED:

                            // Recovery applies to a landed AI that is still in postflight support.
                            // It is slewed once after arrivalSlewPeriod from postFlightAbsTime.
                            // Once arrivalWarpPeriod has passed, it is warped to parking. The warp
                            // branch is tested on any pass where the slew branch is not taken.
                            if (internalData.fsState.Equals("postflight support"))
                            {
                                if (_liveSettings.recoverStuckAircraft)
                                {
                                    // Need to only slew once
                                    if (flightId != 1u)
                                    {
                                        if (!internalData.slewAppliedForPost &&
                                            ((_simTime.absoluteTime) > (internalData.postFlightAbsTime + _config.arrivalSlewPeriod)))
                                        {
                                            // For materialised aircraft, if the AI is stuck in
                                            // postflight interrogate it

                                            if (TraceLog.isActive)
                                            {
                                                TraceLog.Write(String.Format("HousekeepFlights: AI #{0}# stuck in postflight; attempting slew.", flightId));
                                            }
                                            ToggleSlew(flightId, flight);
                                            internalData.slewAppliedForPost = true;
                                        }
                                        else if ((_simTime.absoluteTime) > (internalData.postFlightAbsTime + _config.arrivalWarpPeriod))
                                        {
                                            WarpToParking(flight, flightId, WARP_TO_PARKING_REASON.STOPPED_RESPONDING);
                                        }
                                    }
                                }
                            }

                            break;
                    }
                }
            }

            // Broker tidying runs only when the broker holds entries.
            if (_stbAiBroker.Count > 0)
            {
                HousekeepStbAiBroker();
            }
        }

        /// <summary>
        /// Removed expired concluded flight association broker items
        /// </summary>
        private void HousekeepStbAiBroker()
        {
            // Expired keys are collected first and removed afterwards, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException. The list is
            // created only when something has expired, so a pass with nothing to remove allocates
            // nothing.
            List<uint> tidyUp = null;
            foreach (KeyValuePair<uint, StbOperatedFlight> kvp in _stbAiBroker)
            {
                // An entry expires once the sim absolute time passes its deleteBy time.
                if (_simTime.absoluteTime > kvp.Value.deleteBy)
                {
                    if (tidyUp == null)
                    {
                        tidyUp = new List<uint>();
                    }
                    tidyUp.Add(kvp.Key);
                }
            }

            if (tidyUp != null)
            {
                foreach (uint flightId in tidyUp)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("HousekeepStbAiBroker: Removed expired flight assoication for object {0}", flightId));
                    }

                    _stbAiBroker.Remove(flightId);
                }
            }
        }

        /// <summary>
        /// Called to make a best effort at DEPART NOW 
        /// for a departure
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="aiFlight"></param>
        private void DepartNow(uint fsObjectId, DataRow aiFlight)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> TrafficBoard.DepartNow(3) AI #{0}# departing now.", fsObjectId));
            }
            try
            {
                // An StbUserException from the depart attempt becomes a board message and a trace
                // entry instead of propagating, which makes this a best effort.
                DepartMaterialisedAiNow(fsObjectId, aiFlight);
            }
            catch (StbUserException e)
            {
                string message = String.Format("{0}: Unable to automatically depart flight {1}", _simLocalTimeHHMM, FormatFlightDescription(aiFlight));
                DisplayBoxMessage(message);
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("DepartNow: {0}\n\n{1}", message, e.ToString()));
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< TrafficBoard.DepartNow(3)");
            }
        }
    }
}
