/*
 * Turns the aircraft states reported by the simulator into the normalised arrival and departure
 * states shown on the board, and keeps each aircraft's data-table row and its InternalData in step
 * with them. FSAIObjectUpdated receives each update and finds the row by object id. When the
 * reported state has changed, it goes through ProcessAiStateChange to
 * InterpretChangedAircraftState, which picks the new normalised states, writes remarks and sends
 * follow-up requests to the simulator: runway, gate, flaps and next schedule. An aircraft that
 * falls asleep after landing is passed to TurnAroundArrival, and the true it returns tells the
 * caller to stop updating that row. The parking callbacks fill the parking columns when the
 * simulator answers those requests. FsArrivalParkingFinal relies on the _arrivalsParking entry
 * that TurnAroundArrival recorded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;
using STB.DeployableObjects;
using ExternalSharing;
using FSObjects;
using static FSObjects.Aircraft;
using static FSObjects.Flights;
using STB.Simulator;
using STB.Utilities;
using STB.Messages;
using static STB.Utilities.FsTime;

namespace STB.Board
{
    public abstract partial class TrafficBoard : Form
    {
        /// <summary>
        /// Maps one simulator state string to a normalised arrival state and a normalised departure
        /// state. With updateAll false the method only evaluates: it stores the two states in
        /// internalData and leaves the remarks, the fsState field and most row columns alone. Some
        /// steps run whatever updateAll is: the departure-runway requests, the go-around warp and
        /// the delayedAbsTime stamp. With updateAll true, changed states are written out as remarks
        /// and the raw and translated simulator state are stored. It returns true only when a
        /// landed aircraft has been turned around, because the caller must then stop using the row.
        /// </summary>
        public bool InterpretChangedAircraftState(uint fsObjectId, DataRow flight, string fsState,
                                                  InternalData internalData, bool updateAll)
        {
            if(TraceLog.isActive)
            {
                TraceLog.Write(String.Format("InterpretChangedAircraftState(): fsObjectId #{0}#, fsState {1}, depState {2}, arrState {3}, evalStateOnly {4}.",
                                             fsObjectId, fsState, internalData.normalisedDepartureState, internalData.normalisedArrivalState, updateAll));
            }
            uint flapsPosition;
            uint availableTime;

            // Any state that only concerns arrivals leaves the departure state at DEPARTED,
            // and any state that only concerns departures leaves the arrival state at ON_TIME or
            // DELAYED. Unhandled states get these defaults too.
            NORMALISED_ARRIVAL_STATE normArrState;
            // The arrival default depends on whether an earlier go-around has already marked the
            // arrival as delayed. A departure-only state therefore leaves a go-around flight
            // showing DELAYED rather than ON_TIME.
            if(internalData.delayedArrival)
            {
                normArrState = NORMALISED_ARRIVAL_STATE.DELAYED;
            }
            else
            {
                normArrState = NORMALISED_ARRIVAL_STATE.ON_TIME;
            }
            // The departure default is DEPARTED. Any arrival-phase state therefore reports the
            // outbound leg as already gone.
            NORMALISED_DEPARTURE_STATE normDepState = NORMALISED_DEPARTURE_STATE.DEPARTED;

            switch(fsState)
            {
                case Aircraft.FLIGHT_PLAN_STATE:
                    {
                        // A filed flight plan shows the departure as FINAL_CALL.
                        normDepState = NORMALISED_DEPARTURE_STATE.FINAL_CALL;
                        break;
                    }
                case Aircraft.PREFLIGHT_STATE:
                    {
                        // A departure that is already delayed stays delayed...
                        //
                        if(internalData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.DELAYED)
                        {
                            // The break here skips the FINAL_CALL assignment below, so a delay is
                            // not overwritten by preflight activity.
                            normDepState = NORMALISED_DEPARTURE_STATE.DELAYED;
                            break;
                        }

                        // Now go on to assume that is preflight support
                        normDepState = NORMALISED_DEPARTURE_STATE.FINAL_CALL;
                        break;
                    }
                case Aircraft.CLEARANCE_STATE:
                    {
                        // From clearance through pre-taxi-out, the gate is shown CLOSED.
                        normDepState = NORMALISED_DEPARTURE_STATE.CLOSED;
                        break;
                    }
                case Aircraft.PUSH_BACK_1_STATE:
                    {
                        normDepState = NORMALISED_DEPARTURE_STATE.CLOSED;
                        break;
                    }
                case Aircraft.PUSH_BACK_2_STATE:
                    {
                        normDepState = NORMALISED_DEPARTURE_STATE.CLOSED;
                        // Only objects other than FS_USER_ID get a runway request. The same test
                        // guards every simulator request in this switch.
                        if(fsObjectId != FS_USER_ID)
                        {
                            RequestFsAiDepartureRunway(fsObjectId);
                        }
                        break;
                    }
                case Aircraft.START_UP_STATE:
                    {
                        normDepState = NORMALISED_DEPARTURE_STATE.CLOSED;

                        if(fsObjectId != FS_USER_ID)
                        {
                            RequestFsAiDepartureRunway(fsObjectId);
                        }
                        break;
                    }
                case Aircraft.PRE_TAXI_OUT_STATE:
                    {
                        normDepState = NORMALISED_DEPARTURE_STATE.CLOSED;

                        if(fsObjectId != FS_USER_ID)
                        {
                            RequestFsAiDepartureRunway(fsObjectId);
                        }
                        break;
                    }
                case Aircraft.TAXI_OUT_STATE:
                    {
                        if(fsObjectId != FS_USER_ID)
                        {
                            RequestFsAiDepartureRunway(fsObjectId);
                        }
                        normDepState = NORMALISED_DEPARTURE_STATE.TAXI;
                        // Clearing the parking and setting the flaps happen only on a full update,
                        // so an evaluate-only pass makes no changes to the row or the aircraft.
                        if(!updateAll)
                            break;

                        // Once the aircraft taxis, it no longer occupies its departure stand.
                        flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = DBNull.Value;
                        if(fsObjectId == FS_USER_ID)
                            break;

                        // The flaps position comes from the aircraft database for this aircraft
                        // name, with the configured default handle as the fallback input. The
                        // departureFlapsDeployed flag records that flaps were set, so the
                        // ENROUTE/PATTERN case knows to raise them later.
                        flapsPosition = _aircraftDB.CalculateFlapsPosition(internalData.fsAircraftName,
                                                                           _liveSettings.defaultFlapsHandle);
                        SetFsAiFlaps(fsObjectId, flapsPosition);
                        internalData.departureFlapsDeployed = true;
                        break;
                    }
                case Aircraft.TAKE_OFF_1_STATE:
                    {
                        if(fsObjectId != FS_USER_ID)
                        {
                            RequestFsAiDepartureRunway(fsObjectId);
                        }
                        normDepState = NORMALISED_DEPARTURE_STATE.ON_RUNWAY;
                        break;
                    }
                case Aircraft.TAKE_OFF_2_STATE:
                    {
                        normDepState = NORMALISED_DEPARTURE_STATE.DEPARTED;
                        if(!updateAll)
                            break;

                        // The simulator time is stamped when the second take-off phase is seen.
                        // This is the witnessed departure time, as opposed to the scheduled time
                        // SetDepartedRemark uses for a missed event.
                        internalData.departedAtAbsTime = _simTime.absoluteTime;
                        break;
                    }
                case Aircraft.ENROUTE_STATE:
                case Aircraft.PATTERN_STATE:
                    {
                        normDepState = NORMALISED_DEPARTURE_STATE.DEPARTED;
                        if(!updateAll)
                            break;

                        // Once airborne, the departure runway is released in both the row and
                        // internalData.
                        flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = DBNull.Value;
                        internalData.departureRunway = null;

                        // Flaps are raised only if this program lowered them at taxi-out. Aircraft
                        // that skipped that step get no flaps command.
                        if(!internalData.departureFlapsDeployed)
                            break;
                        SetFsAiFlaps(fsObjectId,
                                     (uint)Aircraft.FLAPS_COMMAND.RAISE);
                        break;
                    }
                case Aircraft.LANDING_STATE:
                    {
                        // The arrival-runway request goes only to AI aircraft and only on a full
                        // update.
                        normArrState = NORMALISED_ARRIVAL_STATE.LANDING;

                        if(fsObjectId == FS_USER_ID)
                            break;

                        if(!updateAll)
                            break;

                        if(TraceLog.isActive)
                        {
                            TraceLog.Write(String.Format("InterpretChangedAircraftState: AI #{0}# is landing, requesting arrival runway.",
                                                         fsObjectId));
                        }
                        RequestFsAiArrivalRunway(fsObjectId);
                        break;
                    }
                case Aircraft.GO_AROUND_STATE:
                    {
                        // A warp happens only on a second go-around. The first go-around sets
                        // delayedArrival below, so the flag is false on that pass and true on the
                        // next one. For example, go-around one gives no warp and sets the flag;
                        // go-around two finds the flag set and warps. The warp is not guarded by
                        // updateAll.
                        if(_liveSettings.enforceApproachSeparation)
                        {
                            if(internalData.delayedArrival && fsObjectId != FS_USER_ID)
                            {
                                // Send it back...
                                WarpToParking(flight, fsObjectId, WARP_TO_PARKING_REASON.TOO_MANY_GO_AROUNDS);
                            }
                        }
                        normArrState = NORMALISED_ARRIVAL_STATE.DELAYED;
                        if(!updateAll)
                            break;

                        // Resetting mimimumSeparationChecked lets FSAIObjectUpdated run the
                        // approach-separation check again on the next approach.
                        internalData.delayedArrival = true;
                        flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = DBNull.Value;
                        internalData.arrivalRunway = null;
                        internalData.mimimumSeparationChecked = false;
                        break;
                    }
                case Aircraft.ROLL_OUT_STATE:
                    {
                        normArrState = NORMALISED_ARRIVAL_STATE.LANDED;
                        break;
                    }
                case Aircraft.TAXI_IN_STATE:
                    {
                        // On taxi-in the arrival runway is released and the gate is requested with
                        // the flag false. TurnAroundArrival uses the same call with true.
                        normArrState = NORMALISED_ARRIVAL_STATE.LANDED;

                        if(!updateAll)
                            break;

                        flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = DBNull.Value;
                        internalData.arrivalRunway = null;

                        if(fsObjectId == FS_USER_ID)
                            break;

                        RequestFsAiArrivalGate(fsObjectId, false);
                        break;
                    }
                case Aircraft.SHUTDOWN_STATE:
                    {
                        normArrState = NORMALISED_ARRIVAL_STATE.LANDED;
                        if(!updateAll)
                            break;

                        // In this state only the row's runway column is cleared, not
                        // internalData.arrivalRunway.
                        flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = DBNull.Value;

                        if(fsObjectId == FS_USER_ID)
                            break;

                        RequestFsAiArrivalGate(fsObjectId, false);
                        break;
                    }
                case Aircraft.POSTFLIGHT_STATE:
                    {
                        normArrState = NORMALISED_ARRIVAL_STATE.LANDED;

                        if(!updateAll)
                            break;

                        flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = DBNull.Value;
                        internalData.arrivalRunway = null;
                        // postFlightAbsTime records when the aircraft reached the postflight
                        // state.
                        internalData.postFlightAbsTime = _simTime.absoluteTime;
                        break;
                    }
                case Aircraft.SLEEP_STATE:
                    {
                        // Sleeping after a landed arrival means the aircraft has finished its
                        // inbound leg. The early return skips the remark and state bookkeeping
                        // below, because TurnAroundArrival may have ended or replaced this row.
                        if(internalData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.LANDED))
                        {
                            TurnAroundArrival(fsObjectId, flight, ref internalData);
                            return true;
                        }
                        normArrState = NORMALISED_ARRIVAL_STATE.ON_TIME;

                        // The unboxing cast needs the column to hold a uint. A DBNull or any other
                        // type throws InvalidCastException.
                        availableTime = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];

                        // A sleeping aircraft that has not landed is waiting to depart. Its
                        // departure state therefore comes from the time checks against the
                        // scheduled departure.
                        normDepState = InterpretSleepingDeparture(fsObjectId, internalData,
                                                                  availableTime);
                        if(normDepState != NORMALISED_DEPARTURE_STATE.DELAYED)
                            break;
                        // The delay start time is stamped on every pass that evaluates to DELAYED,
                        // including evaluate-only passes.
                        internalData.delayedAbsTime = _simTime.absoluteTime;
                        break;
                    }
                case Aircraft.ARRIVAL_SLEEP:
                    {
                        // BAGGAGE_RECLAIM is the arrival state shown once the aircraft is parked
                        // after arrival.
                        normArrState = NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM;
                        if(!updateAll)
                            break;

                        flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = DBNull.Value;
                        break;
                    }
                // STB's own "departure sleep", not the simulator's "sleep" above.
                case Aircraft.DEPARTURE_SLEEP:
                    {
                        // Both states are set explicitly, so this case does not inherit the
                        // delayedArrival default.
                        normArrState = NORMALISED_ARRIVAL_STATE.ON_TIME;
                        normDepState = NORMALISED_DEPARTURE_STATE.SCHEDULED;
                        break;
                    }
                case Aircraft.SLEW_STATE:
                    {
                        // Copying the stored states makes both comparisons below equal. Slewing
                        // therefore never rewrites a remark.
                        normArrState = internalData.normalisedArrivalState;
                        normDepState = internalData.normalisedDepartureState;
                        if(TraceLog.isActive)
                        {
                            TraceLog.Write(String.Format("AI #{0}# is in slew mode, no change to normalised states.", fsObjectId));
                        }
                        break;
                    }
                default:
                    {
                        // Unhandled states fall through to the defaults chosen before the switch.
                        if(TraceLog.isActive)
                        {
                            TraceLog.Write(String.Format("InterpretChangedAircraftState SPOT: Did not handle update {0} for object #{1}#.",
                                                         fsState, fsObjectId));
                        }
                        break;
                    }
            } // End Switch

            // On a full update, only a changed state rewrites its remark. SetArrivalRemark and
            // SetDepartureRemark also store the new normalised state, so unchanged states keep
            // their existing text.
            if(updateAll)
            {
                if(normArrState != internalData.normalisedArrivalState)
                {
                    SetArrivalRemark(flight, internalData, normArrState);
                }
                if(normDepState != internalData.normalisedDepartureState)
                {
                    SetDepartureRemark(flight, internalData, normDepState);
                }
                internalData.fsState = fsState;
                // The translated state goes to a display column, while internalData.fsState keeps
                // the raw string. FSAIObjectUpdated compares against that raw string to detect
                // changes.
                flight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState(fsState);
            }
            else
            {
                // An evaluate-only pass stores both states directly and writes no remarks.
                internalData.normalisedArrivalState = normArrState;
                internalData.normalisedDepartureState = normDepState;
            }
            if(TraceLog.isActive)
            {
                TraceLog.Write(String.Format("InterpretChangedAircraftState fsObjectId #{0}#, DepState Now {1}, ArrState Now {2}", fsObjectId,
                                             internalData.normalisedDepartureState, internalData.normalisedArrivalState));
            }

            return false;
        }


        /// <summary>
        /// Picks a sleeping aircraft's departure state from time checks. The first check that
        /// matches wins, in this order: DELAYED, FINAL_CALL, BOARDING, PRE_BOARDING, and otherwise
        /// SCHEDULED. Because of the order, a delayed flight is never shown as boarding even if its
        /// boarding window is open.
        /// </summary>
        private NORMALISED_DEPARTURE_STATE InterpretSleepingDeparture(uint fsObjectId, InternalData intData,
                                                                      uint departureTime)

        {
            if(intData.scheduleType == SCHEDULE_TYPE.UT2)
            {
                // For UT2 schedules every check below is made against a time 600 earlier than the
                // scheduled departure.
                departureTime -= 600;
            }

            // IsDelayed also receives the stored simulator state. isFinalCall receives the whole
            // InternalData.
            if(IsDelayed(fsObjectId, departureTime, intData.fsState))
                return NORMALISED_DEPARTURE_STATE.DELAYED;

            if(isFinalCall(departureTime, intData))
                return NORMALISED_DEPARTURE_STATE.FINAL_CALL;

            if(IsBoarding(intData.preBoardStartAbsTime))
                return NORMALISED_DEPARTURE_STATE.BOARDING;

            if(IsPreboarding(intData.preBoardStartAbsTime))
                return NORMALISED_DEPARTURE_STATE.PRE_BOARDING;

            // Else nothing else to be done
            return NORMALISED_DEPARTURE_STATE.SCHEDULED;
        }

        /// <summary>
        /// LANDED goes to SetLandedRemark, which adds a time to the text. Every other state gets
        /// only the translated text for this flight type. In both paths the normalised state is
        /// stored, so the next comparison in InterpretChangedAircraftState sees it.
        /// </summary>
        private void SetArrivalRemark(DataRow flight, InternalData internalData, NORMALISED_ARRIVAL_STATE normalisedState)
        {
            if(normalisedState.Equals(NORMALISED_ARRIVAL_STATE.LANDED))
            {
                SetLandedRemark(flight, internalData);
                return;
            }
            string remark = TranslateArrivalState(normalisedState, internalData.flightType);
            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = remark;
            internalData.normalisedArrivalState = normalisedState;
        }

        /// <summary>
        /// Builds the "landed" remark with a time and stores the landing weekday and seconds.
        /// MakeLandedAtRemark can later rebuild the remark from those stored values.
        /// </summary>
        private void SetLandedRemark(DataRow flight, InternalData internalData)
        {
            var remark = TranslateArrivalState(NORMALISED_ARRIVAL_STATE.LANDED, internalData.flightType);
            // A previous state of SCHEDULED means the landing itself was never seen. A time
            // shortly before now is therefore made up. Next(780) returns 0 to 779, so subtractSecs
            // is 120 to 899. For example, at localDaySeconds 36000 a draw of 180 gives 35700,
            // which is 300 seconds or five minutes earlier.
            if(internalData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.SCHEDULED))
            {
                // We've missed the event so make up a remark.
                var subtractSecs = RandomNumbers.generator.Next(780) + 120;

                // Try to make up a plausible remark for the landing time by subtracting from the current arrival
                // time a number of seconds in a window between 120 and 900 sec.
                var landedSimTime = _simTime.localDaySeconds - subtractSecs;
                // The landing weekday and seconds come from the WEEK_CLOCK built from the made-up
                // time, not from the current clock.
                var wc = new WEEK_CLOCK(_fsLocalWeekDay, landedSimTime, _fsLocalWeekDay);
                internalData.landedAtWeekDay = (byte)wc.simDays;
                internalData.landedAtDaySeconds = wc.daySeconds;
                remark = string.Format("{0} {1}", remark, wc.display);
                if(TraceLog.isActive)
                {
                    var id = (uint) flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                    TraceLog.Write(string.Format("SetLandedRemark: Created synthetic remark {0} for AI #{1}#", remark, id));
                }
            }
            else
            {
                // The landing was seen as it happened, so the current simulator clock supplies
                // both the displayed time and the stored landing fields.
                remark = string.Format("{0} {1}", remark, _simLocalTimeHHMM);
                internalData.landedAtWeekDay = _fsLocalWeekDay;
                internalData.landedAtDaySeconds = _simTime.localDaySeconds;
                flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = remark;
                if(TraceLog.isActive)
                {
                    var id = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                    TraceLog.Write(string.Format("SetLandedRemark: Created event witnessed remark {0} for AI #{1}#.", remark, id));
                }
            }
            // Both paths end by writing the remark and marking the arrival LANDED.
            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = remark;
            internalData.normalisedArrivalState = NORMALISED_ARRIVAL_STATE.LANDED;
        }

        /// <summary>
        /// DEPARTED gets a timed remark. Every state change stores the new normalised state.
        /// </summary>
        private void SetDepartureRemark(DataRow flight, InternalData internalData, NORMALISED_DEPARTURE_STATE normalisedState)
        {
            if(normalisedState.Equals(NORMALISED_DEPARTURE_STATE.DEPARTED))
            {
                SetDepartedRemark(flight, internalData);
                return;
            }
            // States other than DEPARTED carry no time, only the translated text for the flight
            // type.
            string remark = TranslateDepartureState(normalisedState, internalData.flightType);
            flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = remark;
            internalData.normalisedDepartureState = normalisedState;
        }

        /// <summary>
        /// Builds the "departed" remark with a time and stores departedAtWeekDay and
        /// departedAtDaySeconds. MakeDepartedAtRemark can later rebuild the remark from them.
        /// </summary>
        private void SetDepartedRemark(DataRow flight, InternalData internalData)
        {
            var remark = TranslateDepartureState(NORMALISED_DEPARTURE_STATE.DEPARTED, internalData.flightType);
            // A previous state of SCHEDULED means the take-off was missed. A departure time is
            // made up from the scheduled time plus a random offset.
            if(internalData.normalisedDepartureState.Equals(NORMALISED_DEPARTURE_STATE.SCHEDULED))
            {
                //  We've missed the event so make up a remark and hope we miss it at a better time.
                var ad = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
                // When the scheduled absolute time holds uint.MaxValue, no time is made up. The
                // remark is then the bare translated text, the departedAt fields keep their old
                // values, and the state still becomes DEPARTED.
                if(ad != uint.MaxValue)
                {
                    // The random window is the smaller of PREDICTION_REFRESH_TIME and the time
                    // elapsed since the scheduled departure. For example, with a window constant
                    // of 300, a scheduled time of 1000 and a current time of 1100, winSize becomes
                    // 100 and addSecs is 0 to 99. If the elapsed time is 0, Next(0) returns 0.
                    var winSize = PREDICTION_REFRESH_TIME;
                    if(_simTime.absoluteTime - ad < winSize)
                    {
                        winSize = _simTime.absoluteTime - ad;
                    }
                    var addSecs = RandomNumbers.generator.Next((int)winSize);

                    // The offset is added to the departure's day-seconds. The
                    // DEPARTURE_DAY_OF_THE_WEEK column gives the day, so WEEK_CLOCK can place the
                    // time relative to the current simulator weekday.
                    var originalDepartureSimTime = internalData.departureDaySeconds + addSecs;
                    var flightWeekDay = (ushort)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK];
                    var wc = new WEEK_CLOCK(flightWeekDay, originalDepartureSimTime, _fsLocalWeekDay);
                    internalData.departedAtDaySeconds = wc.daySeconds;
                    internalData.departedAtWeekDay = (byte)wc.simDays;
                    // departedAtAbsTime takes the scheduled absolute time, not the made-up one.
                    internalData.departedAtAbsTime = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
                    remark = string.Format("{0} {1}", remark, wc.display);
                }
            }
            else
            {
                // The departure was seen as it happened, so the current simulator clock supplies
                // the displayed time and the stored fields.
                remark = string.Format("{0} {1}", remark, _simLocalTimeHHMM);
                internalData.departedAtWeekDay = _fsLocalWeekDay;
                internalData.departedAtDaySeconds = _simTime.localDaySeconds;
            }
            flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = remark;
            internalData.normalisedDepartureState = NORMALISED_DEPARTURE_STATE.DEPARTED;
        }

        /// <summary>
        /// Rebuilds a "departed" remark from the stored departure weekday and day-seconds, shown
        /// relative to the current simulator weekday.
        /// </summary>
        private string MakeDepartedAtRemark(InternalData internalData)
        {
            var wc = new WEEK_CLOCK(internalData.departedAtWeekDay, internalData.departedAtDaySeconds, _fsLocalWeekDay);
            var remark = TranslateDepartureState(NORMALISED_DEPARTURE_STATE.DEPARTED, internalData.flightType);
            return string.Format("{0} {1}", remark, wc.display);
        }

        /// <summary>
        /// Rebuilds a "landed" remark from the stored landing weekday and day-seconds, shown
        /// relative to the current simulator weekday.
        /// </summary>
        private string MakeLandedAtRemark(InternalData internalData)
        {
            var wc = new WEEK_CLOCK(internalData.landedAtWeekDay, internalData.landedAtDaySeconds, _fsLocalWeekDay);
            var remark = TranslateArrivalState(NORMALISED_ARRIVAL_STATE.LANDED, internalData.flightType);
            return string.Format("{0} {1}", remark, wc.display);
        }

        /// <summary>
        /// Handles an aircraft that has gone to sleep after landing. It ends the arrival and
        /// prepares the aircraft's next leg. There are two paths. For STB-operated flights, the
        /// arrival is ended and a new not-in-service departure row is added for the same object id.
        /// For simulator-operated flights, the next schedule is requested and the arrival row is
        /// either kept for its final gate or removed.
        /// </summary>
        private void TurnAroundArrival(uint fsObjectId, DataRow flight, ref InternalData internalData)
        {
            if(TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> TurnAroundArrival: FsObjectId:#{0}#, schedule:{1}, nextId:{2}",
                                             fsObjectId, internalData.scheduleType, internalData.nextUT2DbId));
            }
            // For UT2 schedules, the next flight's database id, database path, carrier and
            // aircraft type are queued under the object id in _ut2TurnArounds.
            if (internalData.scheduleType == SCHEDULE_TYPE.UT2)
            {
                var airline = (string) flight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
                var aircraftTypeName = (string) flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
                var planeInfo = new PlaneInfo
                {
                    IsWeekly = internalData.ut2ScheduleType == UT2_SCHEDULE_TYPE.WEEKLY,
                    DBFlightID = internalData.nextUT2DbId,
                    DBPath = internalData.ut2Database,
                    AircraftTypeName = aircraftTypeName,
                    PublicCarrierName = airline
                };
                _ut2TurnArounds.Add(fsObjectId, planeInfo);
            }

            // If the listen feature is following this aircraft, it is reset with a message naming
            // the ferry state.
            if(fsObjectId == _listenObjectID)
            {
                ResetListenAI(true, Language.GetNLSText(Language.STRING_KEYS.BLIND_LISTEN_VIA_AI_FERRY_STATE));
            }

            // The airport counts are reduced before either path runs.
            DecreaseAirportCounts(flight);
            if (internalData.stbOperatedFlight != STB_OPERATED_TYPE.NOT_STB_OPERATED)
            {
                // The arrival is ended with BAGGAGE_RECLAIM before the replacement row is built.
                // replacedBy records the object id that carries on.
                SetFlightEndData(flight, FLIGHT_CONTEXT.ARRIVALS,
                                 NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM,
                                 Language.STRING_KEYS.PARKING_POSITION_UPDATED);
                internalData.replacedBy = fsObjectId;
                var newRow = _aiDataTable.NewRow();
                var newInternal = new InternalData();
                newRow[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = fsObjectId;
                newRow[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = newInternal;
                newRow[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
                newRow[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
                newRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION];
                newRow[(int)AI_DATA_TABLE_COLUMNS.ALTITUDE] = flight[(int)AI_DATA_TABLE_COLUMNS.ALTITUDE];
                newRow[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = flight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
                newRow[(int)AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE] = flight[(int)AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE];
                // The new departure starts from the stand where the arrival parked.
                newRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
                newRow[(int)AI_DATA_TABLE_COLUMNS.UT2_DB_ID] = flight[(int)AI_DATA_TABLE_COLUMNS.UT2_DB_ID];
                newRow[(int)AI_DATA_TABLE_COLUMNS.HEADING] = flight[(int)AI_DATA_TABLE_COLUMNS.HEADING];
                newRow[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] = flight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE];
                newRow[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
                // The arrival airport becomes the departure airport of the onward leg. Its
                // description is copied in upper case when foldToUpperCase is set.
                var airportName = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                newRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = airportName;
                var departureAirport = _cacheManager.airports.Get(airportName, false);
                if (_liveSettings.foldToUpperCase)
                    newRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = departureAirport.description.ToUpper();
                else
                    newRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = departureAirport.description;

                // Leave the destination description blank because we are arriving locally.
                newInternal.coordinates = internalData.coordinates;
                // Only flight type, aircraft name, schedule type, STB-operated type, UT2 database
                // and position carry over. Every other InternalData field starts fresh in
                // newInternal.
                newInternal.flightType = internalData.flightType;
                newInternal.fsAircraftName = internalData.fsAircraftName;
                newInternal.scheduleType = internalData.scheduleType;
                newInternal.stbOperatedFlight = internalData.stbOperatedFlight;
                newInternal.ut2Database = internalData.ut2Database;
                SetNotInService(newRow, newInternal);

                // AddFlight receives the row only after SetNotInService has run on it, so the row
                // is added already marked not in service.
                AddFlight(fsObjectId, newRow, false);
                if(TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< TurnAroundArrival: STB operated arrival #{0}# terminates here.  Set onward departure to Not in Service.", fsObjectId));
                }

                return;
            }
            if(TraceLog.isActive)
            {
                TraceLog.Write(
                    string.Format(
                        "TurnAroundArrival: Simulator Operated arrival converted into departure.  Requested new arrival aircraft data for id: #{0}#.",
                        fsObjectId));
            }
            // For simulator-operated flights, the next schedule for this aircraft is requested
            // from the simulator.
            RequestFsAiNextSchedule(fsObjectId);

            // The ended arrival stays on the board, waiting for its final gate, only when the
            // display mode is not SUMMARY and the schedule is not BGL. Otherwise the flight is
            // removed straight away.
            if (_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY &&
                internalData.scheduleType != SCHEDULE_TYPE.BGL)
            {
                internalData.replacedBy = fsObjectId;
                // The gate request passes true. Its answer goes to FsArrivalParkingFinal, which
                // finds the ended row through the index id stored in _arrivalsParking below.
                RequestFsAiArrivalGate(fsObjectId, true);
                var indexId = SetFlightEndData(flight, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM,
                                               Language.STRING_KEYS.PARKING_POSITION_UPDATED);
                _arrivalsParking.Add(fsObjectId, indexId);
                if(TraceLog.isActive)
                {
                    TraceLog.Write("< TurnAroundArrival: not summary mode");
                }
            }
            else
            {
                RemoveFlight(fsObjectId, flight, internalData);
                if(TraceLog.isActive)
                {
                    TraceLog.Write("< TurnAroundArrival: summary mode");
                }
            }
        }

        /// <summary>
        /// Switches to a pending AI-round camera view. ProcessAiStateChange calls this before
        /// InterpretChangedAircraftState, so internalData still holds the states from before the
        /// new one. The landing view is chosen when the stored arrival state is LANDING. The
        /// take-off view is chosen when the stored simulator state starts with "take". The pending
        /// request is cleared only when a view is activated; otherwise it stays pending for later
        /// state changes.
        /// </summary>
        private void ActionAIRoundPendingRequests(uint fsObjectId, InternalData internalData)
        {
            if(internalData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.LANDING))
            {
                var flight = _aiDataTable.Rows.Find(fsObjectId);
                string[] args = {_simLocalTimeHHMM, FormatFlightDescription(flight)};
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.AIROUND_LANDING_SWITCH, args));
                ActivateAiRoundLandingView(_pendingAiRoundViewType, fsObjectId);
                ResetAIRoundPending();
            }
            else
            {
                if(internalData.fsState.StartsWith("take"))
                {
                    var flight = _aiDataTable.Rows.Find(fsObjectId);
                    string[] args = {_simLocalTimeHHMM, FormatFlightDescription(flight)};
                    DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.AIROUND_TAKEOFF_SWITCH, args));
                    ActivateAiRoundTakeOffView(_pendingAiRoundViewType, fsObjectId);
                    ResetAIRoundPending();
                }
            }
        }

        /// <summary>
        /// Sends the simulator event for the pending view type. Types other than FIXED_CAMERA and
        /// MOVING_CAMERA send nothing.
        /// </summary>
        private void ActivateAiRoundTakeOffView(PENDING_AIROUND_VIEW_TYPE pendingAiRoundViewType, uint fsObjectId)
        {
            switch(pendingAiRoundViewType)
            {
                case PENDING_AIROUND_VIEW_TYPE.FIXED_CAMERA:
                    {
                        TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_TAKE_OFF, fsObjectId);
                        break;
                    }
                case PENDING_AIROUND_VIEW_TYPE.MOVING_CAMERA:
                    {
                        TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_ON_GRND_FOLLOW, fsObjectId);
                        break;
                    }
            }
        }

        /// <summary>
        /// The fixed camera uses the landing event. The moving camera sends the same ground-follow
        /// event as the take-off view.
        /// </summary>
        private void ActivateAiRoundLandingView(PENDING_AIROUND_VIEW_TYPE pendingAiRoundViewType, uint fsObjectId)
        {
            switch(pendingAiRoundViewType)
            {
                case PENDING_AIROUND_VIEW_TYPE.FIXED_CAMERA:
                    {
                        TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_LANDING, fsObjectId);
                        break;
                    }
                case PENDING_AIROUND_VIEW_TYPE.MOVING_CAMERA:
                    {
                        TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.AIROUND_VIEW_ON_GRND_FOLLOW, fsObjectId);
                        break;
                    }
            }
        }

        /// <summary>
        /// Updates the in memory aircraft data table when the simulator informs us something has
        /// changed.
        /// </summary>
        /// <param name="fsObjectId">The simulator's unique identifier for the AI aircraft</param>
        /// <param name="data">The new data as reported by the simulator</param>
        protected void FSAIObjectUpdated(uint fsObjectId, AI_EVENT_DATA_GROUP data)
        {
            // Updates for an object with no row are traced and dropped.
            var flight = _aiDataTable.Rows.Find(fsObjectId);
            if (flight == null)
            {
                if(TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("FSAIObjectUpdated SPOT: Missing object #{0}# updated by the simulator", fsObjectId));
                }
                return;
            }

            var internalData = (InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // While slew is active, the reported state is replaced with "slew".
            // InterpretChangedAircraftState then keeps the stored normalised states unchanged.
            if(internalData.slewActive)
                data.fsState = "slew";


            // For schedules other than OTHER, an update that arrives while the stored state is
            // sleep is handled here first. If the aircraft is still asleep, the whole update,
            // including the position, is skipped. If it has woken, the state data for external
            // sharing is requested before the change is processed.
            if (internalData.scheduleType != SCHEDULE_TYPE.OTHER &&
                internalData.fsState == Aircraft.SLEEP_STATE)
            {
                if (data.fsState == Aircraft.SLEEP_STATE)
                {
                    if(TraceLog.isActive)
                    {
                        TraceLog.Write(
                            $"FsAiObjectUpdated: AI #{fsObjectId}# transitioned from sleep to sleep.  " +
                            $"Speed:{data.speed}, Lat:{data.latitude}, Long:{data.longitude}");
                    }
                    return;
                }

                if(TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("FSAIObjectUpdated: non-BGL Aircraft #{0}# has woken up (changed from sleep to {1}).  Requesting flightData plan data.",
                                                 fsObjectId, data.fsState));
                }
                RequestFsAiStateDataForExternal(fsObjectId);
            }

            // ProcessAiStateChange returns true after a turnaround. The row may then have been
            // ended or replaced, so the method stops without writing the values below.
            if(internalData.fsState != data.fsState)
            {
                var needToLeave = ProcessAiStateChange(fsObjectId, internalData, flight, data.fsState);
                if(needToLeave)
                    return;
            }

            // Speed, heading, altitude and COM1 are written on every update that gets this far,
            // whether or not the state changed.
            flight[(int)AI_DATA_TABLE_COLUMNS.SPEED] = data.speed;
            flight[(int)AI_DATA_TABLE_COLUMNS.HEADING] = data.heading;
            flight[(int)AI_DATA_TABLE_COLUMNS.ALTITUDE] = data.altitude;
            flight[(int)AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY] = data.com1Frequency;

            internalData.coordinates.latitude = data.latitude;
            internalData.coordinates.longitude = data.longitude;

            // OTHER schedules stop here and never get distance columns or separation checks.
            if (internalData.scheduleType == SCHEDULE_TYPE.OTHER)
                return;


            var toApCode = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            // Arrival distance is measured against the destination airport and departure distance
            // against the origin.
            var arrivalApt = _cacheManager.airports.Get(toApCode, true);
            var arrivalDistance = arrivalApt.CalculateArrivalDistance(internalData, data.latitude, data.longitude);
            // The distance is rounded to distancePrecision decimal places; for example, 12.3456
            // with a precision of 1 is stored as 12.3. Math.Round accepts only 0 to 15 digits.
            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE] = Math.Round(arrivalDistance, (int) _liveSettings.distancePrecision);
            // The separation check runs once per approach, when the arrival distance first drops
            // below warpDecisionPoint. A go-around resets the flag so the check can run again.
            if(_liveSettings.enforceApproachSeparation &&
               arrivalDistance < _liveSettings.warpDecisionPoint &&
               !internalData.mimimumSeparationChecked)
            {
                EnforceAiApproachSeparation(fsObjectId, data);
                // Just insure this is only checked once 
                internalData.mimimumSeparationChecked = true;
            }

            var fromApCode = (string)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            var departureApt = _cacheManager.airports.Get(fromApCode, true);
            var departureDistance = departureApt.CalculateDepartureDistance(internalData, data.latitude, data.longitude);
            // A departure distance of 0 is not written, so the column keeps its previous value.
            if (departureDistance != 0)
                flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE] = Math.Round(departureDistance, (int) _liveSettings.distancePrecision);
        }

        /// <summary>
        /// Handles a change of simulator state, then hands over to InterpretChangedAircraftState
        /// with a full update and returns its result. The steps before the hand-off read
        /// internalData.fsState while it still holds the previous state.
        /// </summary>
        private bool ProcessAiStateChange(uint fsObjectId, InternalData internalData, 
            DataRow flight, string newState)
        {
            if(TraceLog.isActive)
            {
                TraceLog.Write(string.Format("ProcessAiStateChange: Object #{0}# Changed from state {1} to {2}",
                                             fsObjectId, internalData.fsState, newState));
            }
            // An aircraft leaving sleep gets its flight number requested again.
            if (internalData.fsState.Equals(Aircraft.SLEEP_STATE))
            {
                RequestFsAiFlightNumber(fsObjectId);
            }

            // Remove the flight plan file if it was loaded and the aircraft has woken up
            if(internalData.flightPlanLoaded &&
               internalData.fsState == Aircraft.SLEEP_STATE)
            {
                uint planNumber;
                // For DEPART_NOW flights, the plan file is named after scheduleDuplicateOf rather
                // than the aircraft's own object id.
                if(internalData.stbOperatedFlight == STB_OPERATED_TYPE.DEPART_NOW)
                {
                    planNumber = internalData.scheduleDuplicateOf;
                }
                else
                {
                    planNumber = fsObjectId;
                }
                // The plan file is deleted only when the simulator runs on this machine.
                // File.Delete does not throw if the file is already gone.
                if(!_fsIsRemote)
                {
                    var plnPath = FlightPlanner.FormatFlightPlanPath(planNumber);
                    if(TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("ProcessAiStateChange: Deleteing local flight plan {0}", plnPath));
                    }
                    File.Delete(plnPath);
                }
            }
            if(_aiRoundViewPendingObjectID == fsObjectId)
            {
                ActionAIRoundPendingRequests(fsObjectId, internalData);
            }
            return InterpretChangedAircraftState(fsObjectId, flight, newState, internalData, true);
        }

        /// <summary>
        /// Stores the normalised arrival gate in the row and resolves the matching parking object
        /// into internalData.arrivalParking.
        /// </summary>
        protected void FSArrivalParking(uint aiObjectID, string parkingSpot)
        {
            var flight = _aiDataTable.Rows.Find(aiObjectID);
            if(flight == null)
            {
                if(TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("FSArrivalParking SPOT: Received gate data {0} for missing flight #{1}#.", parkingSpot, aiObjectID));
                }
                return;
            }
            if(TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FSArrivalParking: Flight #{0}# has arrival gate value {1}", aiObjectID, parkingSpot));
            }
            var formattedParkingSpot = NormalizeParkingData(parkingSpot);
            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = formattedParkingSpot;
            var internalData = (InternalData) flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            internalData.arrivalRunway = null; // This is here in case we never captured landing lights
            internalData.arrivalParking = GetArrivalParkingObject(flight, formattedParkingSpot);
        }

        /// <summary>
        /// Answers the final gate request that TurnAroundArrival makes for an ended arrival. The
        /// row is found through the index id stored in _arrivalsParking under the aircraft's object
        /// id. An unknown object id shows a message box and changes nothing.
        /// </summary>
        protected void FsArrivalParkingFinal(uint aiObjectId, string parkingSpot)
        {
            if(!_arrivalsParking.ContainsKey(aiObjectId))
            {
                MessageBox.Show(string.Format("Could not locate terminated flight for aircraft {0}.  The final parking position will not be updated.",
                                              aiObjectId));
                return;
            }
            var indexId = _arrivalsParking[aiObjectId];
            // The entry is removed before the row lookup, so it is used up even when the row no
            // longer exists.
            _arrivalsParking.Remove(aiObjectId);
            if(TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FsArrivalParkingFinal: Remove departure #{0}# terminated id {1} from arrivalsParking list, size {2}", aiObjectId, indexId, _arrivalsParking.Count));
            }
            var flight = _aiDataTable.Rows.Find(indexId);
            if(flight == null)
            {
                if(TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("FsArrivalParkingFinal SPOT: Received gate data {0} for missing flight #{1}#.", parkingSpot, aiObjectId));
                }
                return;
            }
            if(TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FSArrivalParkingFinal: Flight #{0}# has arrival gate value {1}.", aiObjectId, parkingSpot));
            }
            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = NormalizeParkingData(parkingSpot);
        }

        /// <summary>
        /// Only the departure parking column is set. Unlike FSArrivalParking, no parking object is
        /// resolved.
        /// </summary>
        protected void FSDepartureParking(uint aiObjectID, string parkingSpot)
        {
            var flight = _aiDataTable.Rows.Find(aiObjectID);
            if(flight == null)
            {
                if(TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("FSDepartureParking SPOT: Received gate data {0} for missing flight #{1}#", parkingSpot, aiObjectID));
                }
                return;
            }
            if(TraceLog.isActive)
            {
                TraceLog.Write(string.Format("FSDepartureParking: Flight #{0}# has departure gate value {1}", aiObjectID, parkingSpot));
            }
            var formattedParkingSpot = NormalizeParkingData(parkingSpot);
            flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = formattedParkingSpot;
        }

        /// <summary>
        /// Looks up the named parking at the flight's departure airport.
        /// </summary>
        private Parking GetDepartureParkingObject(DataRow theFlight, string parkingName)
        {
            var fromApCode = (string)theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO]; ;
            var fromApt = _cacheManager.airports.Get(fromApCode, false);
            return fromApt.GetParking(parkingName);
        }
    }
}
