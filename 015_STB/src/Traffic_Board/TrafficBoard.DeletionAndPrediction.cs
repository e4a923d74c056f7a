/*
 * Removes AI aircraft from the flight board and builds predicted rows for flights scheduled at the
 * selected airport. ProcessAIMovementDeletion first clears the tracked, listened and pending views
 * for the object. For deletions the simulator requested, it then updates the aircraft counters and
 * picks one outcome: keep the row as baggage claim, warp to parking, treat the flight as
 * terminated, reset the row to a prediction, or remove it. On the prediction side, PredictFlights
 * saves the scroll positions and calls RemovePredictedFlights and then AddPredictedAiFlights. That
 * method advances the windows in _predictionTimers, merges airport and UT2 planned flights, and
 * adds only the plans that are neither in _aiDataTable nor held by a live aircraft in
 * _scheduleAssociations.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;

using STB.InderlinedClasses;
using STB.SharedComponents;
using TrafficControl;
using Traffic_Board.SchedulerReporter;
using FSObjects;
using FSObjects.Flights;
using FSObjects.Aircraft;
using FSObjects.FlightSchedule;
using FSObjects.Simbrief;
using FSObjects.TrafficControl;
using StbSimConnect;

using Messages.Stb;

using StbExeConfiguration;

using Ut2Interface;

namespace Traffic_Board
{
    /// <summary>
    /// This is the main program accepting input from the pilot.  It consists of a pair of
    /// lists, flight table and one next to it for the details of the flight.  These
    /// are switched on a flight by flight basis
    /// </summary>
    public abstract partial class TrafficBoard : Form
    {
        /// <summary>
        /// Top level deletion handler for aircraft.  If there is a replacement flight
        /// to be scheduled at this stage it is added.
        /// </summary>
        /// <param name="fsObjectId">Flight simulator object Id of the aircraft </param>
        protected void ProcessAIMovementDeletion(uint fsObjectId, OBJECT_DELETE_REQUESTOR requestor)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> ProcessAIMovementDeletion(): FsObjectID:#{0}#, Requestor:{1}", fsObjectId, requestor));
            }

            DataRow rowToDelete;

            // The tracked, listen and pending-view checks run before the row lookup, so they are
            // cleared even for objects that are unknown to the table or hidden from it.
            if (_trackedObjectID == fsObjectId)
            {
                // The event handler is invoked directly with null sender and arguments.
                ReturnToBase(null, null);
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.TRACKED_AIRCRAFT_REMOVED, FlightSimulator.GetSimulatorName()));
            }

            // If tuned to listen, it will be deleted.
            if (_listenObjectID == fsObjectId)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("ProcessAIMovementDeletion: Resetting COM1 Radio as Listen AI Aircraft #{0}# is deleted.", fsObjectId));
                }

                ResetListenAI(true, Language.GetNLSText(Language.STRING_KEYS.LISTEN_CABIN_CREW));
            }

            if(_aiRoundViewPendingObjectID == fsObjectId)
            {
                // The click handler is invoked directly, with nulls, for the object whose round
                // view is pending.
                AIRoundPendingLabel_Click(null, null);
            }

            // Rows.Find searches by the table's primary key, and this code uses the FS_OBJECT_ID
            // column as that key. A null result means the board holds no row for the object, so
            // nothing further is done.
            rowToDelete = _aiDataTable.Rows.Find(fsObjectId);
            if (rowToDelete == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< ProcessAIMovementDeletion: Deletion request received for unknown or hidden AI object: #{0}#", fsObjectId));
                }
                return;
            }

            if (_viewObjectID == fsObjectId)
            {
                // This must come after the lookup because the message takes both flight numbers
                // from the row being deleted.
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.AIRCRAFT_REMOVED,
                    _simLocalTimeHHMM, (string)rowToDelete[(int)AI_DATA_TABLE_COLUMNS.FS_FLIGHT_NUMBER], (string)rowToDelete[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_NUMBER], FlightSimulator.GetSimulatorName()));
            }

            // internalData is read once here. It feeds both the simulator-requested branch and the
            // shared tail that removes terminated-arrival shadow data and the row.
            FSObjects.Flights.InternalData internalData = (FSObjects.Flights.InternalData)rowToDelete[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_DATA];
            if (TraceLog.isActive)
            {
                TraceLog.Write("ProcessAIMovementDeletion(): " + BuildDeleteMsg(rowToDelete));
            }

            //
            // FLIGHT SIMULATOR deleted (weapons, out of range, explosion, land outside of STB or FS airport, ...)
            //   other requestors - AI Controlled (taxi-in, tower request deletion, collision detection, ...)
            //
            if (requestor.Equals(OBJECT_DELETE_REQUESTOR.FLIGHT_SIMULATOR))
            {
                // Update total aircraft count and exit if no.
                _aiAircraftCount--;
                // Only the counter that matches the flight's STB operation type is decremented.
                // Any value not listed in the switch leaves both counters unchanged.
                switch (internalData.stbOperatedFlight)
                {
                    case STB_OPERATED_TYPE.NOT_STB_OPERATED:
                        break;
                    case STB_OPERATED_TYPE.WARP_ONLY:
                        _stbWarpAircraft--;
                        break;
                    case STB_OPERATED_TYPE.NOW:
                    case STB_OPERATED_TYPE.NOW_NO_VIRTUAL:
                        _stbNowAircraft--;
                        break;
                }

                if (_incompleteAI.Contains(fsObjectId))
                {
                    _incompleteAI.Remove(fsObjectId);
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("ProcessAIMovementDeletion: Removing unknown schedule AI #{0}# from list", fsObjectId));
                    }
                }

                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("ProcessAIMovementDeletion: AI Active Aircraft Count reduced to {0}.", _aiAircraftCount));
                }

                // Cancels any pending state updates for the object, because it no longer exists in
                // the simulator.
                CancelFsAiStateUpdates(fsObjectId);

                // _deletedObjectID is the object recorded by the optimise-traffic deletion. Once
                // the simulator confirms it is gone, the marker is cleared and the selected
                // airport is reloaded.
                if (_deletedObjectID == fsObjectId)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("ProcessAIMovementDeletion: Detected last optimise traffic deleted AI object #{0}#.  Repopulating combo box.", fsObjectId));
                    }
                    _deletedObjectID = 0;
                    UpdateUserSelectedAirport(_selectedAirportCode, true, false);
                }

                // When the last AI aircraft is gone, run-time data is cleared. Predictions are
                // dropped only in predictions mode while the simulator is connected. The method
                // then returns before any of the later outcomes or the final RemoveFlight call.
                if (_aiAircraftCount == 0)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("ProcessAIMovementDeletion: AI Aircraft counter reached 0, removing non user flights");
                    }

                    ClearRunTimeData(false);
                    if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _simRunState == SIMULATOR_RUN_STATE.CONNECTED)  //  remove any predictions
                    {
                        RemovePredictedFlights(true, true);
                    }

                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("< ProcessAIMovementDeletion: AI Aircraft counter reached 0");
                    }
                    return;
                }

                //
                // 'Re-materialisation'
                //
                if (internalData.deletedByFlightControl)
                {
                    // Flights deleted by STB approach control: only flights that are not STB
                    // operated are handled here. STB-operated ones fall through to the taxi-in,
                    // termination and prediction checks below.
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("ProcessAIMovementDeletion: AI object #{0}# was deleted by STB Approach Control, and will be recreated and warped to an arrival gate.", fsObjectId));
                    }

                    if (internalData.stbOperatedFlight == STB_OPERATED_TYPE.NOT_STB_OPERATED)
                    {
                        // Airport counts are reduced on both of the exits below, so the counts
                        // drop exactly once whichever exit is taken.
                        DecreaseAirportCounts(rowToDelete);

                        //
                        // Set flight to 'baggage claim' but leave its record intact until out of time or out of range.
                        //
                        if (_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY && internalData.scheduleType != SCHEDULE_TYPE.INCOMPLETE_FLIGHT)
                        {
                            // Outside summary mode, and for flights other than incomplete ones,
                            // the row stays on the board as an arrival at the gate showing baggage
                            // claim, and the method returns without removing it.
                            SetFlightEndData(rowToDelete, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.ARRIVED_AT_GATE, Language.STRING_KEYS.ARRIVAL_BAGGAGE_CLAIM);

                            if (TraceLog.isActive)
                            {
                                TraceLog.Write("< ProcessAIMovementDeletion: STB Approach Control detail mode.  Arrival now baggage reclaim.");
                            }
                            return;
                        }

                        //
                        // Summary mode or incomplete flight, remove associated predicted or incomplete flights and return
                        //
                        RemoveFlight(fsObjectId, rowToDelete, internalData);
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("< ProcessAIMovementDeletion: STB Approach Control summary mode or incomplete flight.  Arrival deleted.");
                        }
                        return;
                    }
                    else
                    {
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("ProcessAIMovementDeletion: STB operated flight warps are deleted but not replaced.");
                        }
                    }
                }

                // The fsState text must equal "taxi in" exactly, since string.Equals is
                // case-sensitive. The recovery setting must be on, and deletions the user made are
                // never recovered.
                if (internalData.fsState.Equals("taxi in") && _liveSettings.recoverTaxiInKill && !internalData.deletedByUser)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("ProcessAIMovementDeletion: AI object #{0}# was deleted by during taxi-in.  Warping to the gate.", fsObjectId));
                    }

                    if (internalData.scheduleType == SCHEDULE_TYPE.BGL)
                    {
                        // BGL taxi-in kills: the aircraft is always warped to parking. Detail mode
                        // keeps the row as a baggage-claim arrival, while summary mode warps and
                        // then removes the row.
                        DecreaseAirportCounts(rowToDelete);

                        if (_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY)
                        {
                            // The end data is set before the warp, so the row already reads as
                            // arrived at the gate when the warp starts.
                            SetFlightEndData(rowToDelete, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.ARRIVED_AT_GATE, Language.STRING_KEYS.ARRIVAL_BAGGAGE_CLAIM);

                            WarpToParking(rowToDelete, fsObjectId, WARP_TO_PARKING_REASON.TAXI_IN_DEADLOCK);

                            if (TraceLog.isActive)
                            {
                                TraceLog.Write("< ProcessAIMovementDeletion: Detail mode, recover taxi in kill.  Arrival baggage claim");
                            }
                            return;
                        }

                        WarpToParking(rowToDelete, fsObjectId, WARP_TO_PARKING_REASON.TAXI_IN_DEADLOCK);

                        // In summary mode the warp is requested first and the board row is removed
                        // afterwards.
                        RemoveFlight(fsObjectId, rowToDelete, internalData);
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("< ProcessAIMovementDeletion: Summary mode or incomplete flight, recover taxi in kill.  Arrival deleted.");
                        }
                        return;
                    }
                    else
                    {
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("ProcessAIMovementDeletion: Non BGL taxi-in deletions are not replaced.");
                        }
                    }
                }

                //
                // AI deleted in the air, at the gate, at the runway for take-off (reset to scheduled)
                //
                if (FlightTerminated(rowToDelete, fsObjectId, internalData))
                {
                    // A terminated flight only has its airport counts reduced here. Returning
                    // skips both the prediction reset and the removal at the end of this method.
                    DecreaseAirportCounts(rowToDelete);

                    //
                    // terminated flights are deleted and never reset
                    //

                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("< ProcessAIMovementDeletion: Flight Terminated.");
                    }
                    return;
                }

                //
                // Flights in the past are deleted and never reset 
                //
                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && ResetableToPrediction(fsObjectId, rowToDelete, internalData))
                {
                    // In predictions mode a row that passes every check in ResetableToPrediction
                    // is kept. It is turned back into a scheduled prediction instead of being
                    // removed.
                    DecreaseAirportCounts(rowToDelete);

                    ResetToPredicted(rowToDelete, internalData);

                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("< ProcessAIMovementDeletion: Reset to Predicted");
                    }
                    return;
                }

                // This is the ordinary path for a simulator deletion: counts are reduced, then the
                // row is removed below. Deletions from any other requestor skip the counters and
                // airport counts and go straight to the shared tail.
                DecreaseAirportCounts(rowToDelete);
                // End of 'if( fight simualtor == requestor )'
            }

            //
            // END if AI deleted action taken because simulator deleted it (fly off screen etc).
            //

            //
            // If the arrival replaced a terminated flight, removed the shadow data
            //
            if (internalData.normalisedArrivalState == NORMALISED_ARRIVAL_STATE.ARRIVED_AT_GATE && _terminatedArrivals.ContainsKey(internalData.replaces))
            {
                // When a flight that arrived at the gate had replaced a terminated flight, the
                // stored data is keyed by the replaced id in internalData.replaces, so that entry
                // is dropped together with this row.
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("ProcessAIMovementDeletion: Removing terminated arrival data for #{0}#", internalData.replaces));
                }
                _terminatedArrivals.Remove(internalData.replaces);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("ProcessAIMovementDeletion(): Removing aircraft #{0}# from the board", fsObjectId));
            }

            // Final removal, reached by non-simulator requestors and by simulator deletions that
            // matched none of the earlier returns.
            RemoveFlight(fsObjectId, rowToDelete, internalData);
            if (TraceLog.isActive)
            {
                TraceLog.Write("< ProcessAIMovementDeletion.");
            }
        }

        /// <summary>
        /// Returns true only when every check passes, in this order: the schedule type has a usable
        /// schedule id; the flight departs from or arrives at the selected airport; this object
        /// holds the schedule in _scheduleAssociations; and no leg at the selected airport lies in
        /// the past. For example, a departure from the selected airport at absolute time 1000, with
        /// sim time at 1200, returns false.
        /// </summary>
        private bool ResetableToPrediction(uint fsObjectId, DataRow aiFlight, FSObjects.Flights.InternalData intData)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> ResetableToPrediction AI #{0}#, schedule {1}.", fsObjectId, intData.scheduleId));
            }

            // UT2 and BGL flights need a non-zero scheduleId. Both inner branches return false and
            // differ only in their trace text. Not-in-service and incomplete flights are never
            // resettable, while any other schedule type moves on to the board checks.
            if (intData.scheduleType == SCHEDULE_TYPE.UT2)
            {
                if (intData.scheduleId == 0)
                {
                    if (intData.scheduleDuplicateOf != 0)
                    {
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write(string.Format("< ResetableToPrediction: Cannot reset UT2 flight #{0}# as it is a schedule duplicate of #{1}#.", fsObjectId, intData.scheduleDuplicateOf));
                        }
                        return false;
                    }

                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("< ResetableToPrediction: SPOT Cannot reset deleted UT2 flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId));
                    }
                    return false;
                }
            }
            else if (intData.scheduleType == SCHEDULE_TYPE.BGL)
            {
                if (intData.scheduleId == 0)
                {
                    if (intData.scheduleDuplicateOf != 0)
                    {
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write(string.Format("< ResetableToPrediction: Cannot reset BGL flight #{0}# as it is a schedule duplicate of #{1}#.", fsObjectId, intData.scheduleDuplicateOf));
                        }
                        return false;
                    }
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("< ResetableToPrediction: SPOT Cannot reset deleted BGL flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId));
                    }
                    return false;
                }
            }
            else if (intData.scheduleType == SCHEDULE_TYPE.NOT_IN_SERVICE)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< ResetableToPrediction: Cannot reset deleted Not In Servce flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId));
                }
                return false;
            }
            else if (intData.scheduleType == SCHEDULE_TYPE.INCOMPLETE_FLIGHT)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< ResetableToPrediction: Cannot reset deleted incomplete flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId));
                }
                return false;
            }

            //
            // Flight must be part of the current board
            //
            string departingICAOCode = (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.ORIGIN_AIRPORT];
            string arrivingICAOCode = (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.DESTINATION_AIRPORT];

            // A flight is on the current board only if one of its ends equals
            // _selectedAirportCode. While "_ALL" is selected, neither end matches any real airport
            // code.
            if (departingICAOCode != _selectedAirportCode && arrivingICAOCode != _selectedAirportCode)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< ResetableToPrediction: Cannot reset flight #{0}# as neither the departure ({1}) nor arrival ({2}) airports are selected.", fsObjectId, departingICAOCode, arrivingICAOCode));
                }
                return false;
            }

            //
            // The schedule must be part of the server host instance
            //
            uint associationId = 0;
            
            // _scheduleAssociations maps a schedule id to the object id of the AI aircraft using
            // it. A missing entry, or an entry for a different aircraft, means this object does
            // not own the schedule.
            if (!_scheduleAssociations.TryGetValue(intData.scheduleId, out associationId))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< ResetableToPrediction: SPOT Cannot reset flight #{0}# as the schedule does not belong to anyone.", fsObjectId));
                }
                return false;
            }

            if (associationId != fsObjectId)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< ResetableToPrediction: Cannot reset flight #{0}# as the schedule belongs to flight #{1}#.", fsObjectId, associationId));
                }
                return false;
            }

            //
            // Flight must not occur at the selected airport in the past
            //
            if (departingICAOCode == _selectedAirportCode)
            {
                uint departureTime = (uint)aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_ABS_TIME];
                // The test is strict, so a departure whose time equals the current absolute sim
                // time is not treated as past.
                if (departureTime < _simTime.absoluteTime)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("< ResetableToPrediction: Cannot reset deleted departure flight #{0}# to a prediction as it occurs in the past.", fsObjectId));
                    }
                    return false;
                }
            }

            // A flight that departs from and arrives at the selected airport must pass both time
            // tests.
            if (arrivingICAOCode == _selectedAirportCode)
            {
                uint arrivalTime = (uint)aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_ABS_TIME];
                if (arrivalTime < _simTime.absoluteTime)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("< ResetableToPrediction: Cannot reset deleted arrival flight #{0}# to a prediction as it occurs in the past.", fsObjectId));
                    }
                    return false;
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< ResetableToPrediction: True.");
            }
            return true;
        }

        /// <summary>
        /// Turns a deleted AI row back into a scheduled prediction in place. The row is re-keyed
        /// from the object id to the schedule id, and its runtime columns and internal data go back
        /// to their pre-flight values. Callers first check ResetableToPrediction.
        /// </summary>
        private void ResetToPredicted(DataRow aiFlight, FSObjects.Flights.InternalData internalData)
        {
            uint fsObjectId = (uint)aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("ResetToPredicted, AI #{0}# to schedule id {1}", fsObjectId, internalData.scheduleId));
            }

            //
            // If the schedule id is already predicted (extremely unlikely) delete.
            //
            if (_aiDataTable.Rows.Contains(internalData.scheduleId))
            {
                // Reached when a row already uses the schedule id as its key. Re-keying this row
                // to the same value would break the table's unique primary key, so the row is
                // removed instead.
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("ResetToPredicted: Flight #{0}# has schedule plan id {1} that is already a predicted flight.  This flight is deleted.", fsObjectId, internalData.scheduleId));
                }

                RemoveFlight(fsObjectId, aiFlight, internalData);
                return;
            }

            // The schedule's association with this object id is removed before the row takes the
            // schedule id as its key.
            DeleteScheduleAssociation(internalData.scheduleId, fsObjectId);
            // Changing the key column moves the row from the object id to the schedule id. Later
            // Rows.Find and Rows.Contains calls must use the schedule id.
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = internalData.scheduleId;
            internalData.fsState = "Scheduled";
            // The state columns are rebuilt from the same normalised values written into
            // internalData below, so the grid and the internal data agree.
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.GENERIC_STATE] = TranslateFSState("Scheduled");
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE] = TranslateArrivalState(NORMALISED_ARRIVAL_STATE.STANDBY, internalData.flightType);
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE] = TranslateDepartureState(NORMALISED_DEPARTURE_STATE.SCHEDULED, internalData.flightType);
            // DBNull empties the distance, actual time, delay and termination cells, because a
            // reset flight has not yet flown.
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.DISTANCE_FROM_ORIGIN] = DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.DISTANCE_FROM_DESTINATION] = DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ACTUAL_DEPARTURE_ABS_TIME] = DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ACTUAL_DEPARTURE_SEC] = DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ACTUAL_DEPARTURE_WKDAY] = DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ACTUAL_ARRIVAL_ABS_TIME] = DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ACTUAL_ARRIVAL_SEC] = DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ACTUAL_ARRIVAL_WKDAY] = DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.DELAYED_ABS_TIME] = DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.TERMINATION_ABS_TIME] = DBNull.Value;

            // Every flight-progress field goes back to its initial value. Absolute times become 0.
            // Day seconds become int.MaxValue and weekdays 255. preBoardStartAbsTime becomes
            // uint.MaxValue. All deletion, slew and replacement links are cleared.
            internalData.arrivalParking = null;
            internalData.arrivalRunway = null;
            internalData.coordinates = new WORLD_COORDINATES();
            internalData.delayedAbsTime = 0;
            internalData.delayedArrival = false;
            internalData.deletedByFlightControl = false;
            internalData.deletedByUser = false;
            internalData.departedAtAbsTime = 0;
            internalData.departedAtDaySeconds = int.MaxValue;
            internalData.departedAtWeekDay = 255;
            internalData.departureFlapsDeployed = false;
            internalData.departureRunway = null;
            internalData.flightPlanLoaded = false;
            internalData.fsState = "Scheduled";
            internalData.initialFsState = "Scheduled";
            internalData.landedAtDaySeconds = int.MaxValue;
            internalData.landedAtWeekDay = 255;
            internalData.mimimumSeparationChecked = false;
            internalData.normalisedArrivalState = NORMALISED_ARRIVAL_STATE.STANDBY;
            internalData.normalisedDepartureState = NORMALISED_DEPARTURE_STATE.SCHEDULED;
            internalData.postFlightAbsTime = 0;
            internalData.preBoardStartAbsTime = uint.MaxValue;
            internalData.preFlightAbsTime = 0;
            internalData.replacedBy = 0;
            internalData.replaces = 0;
            internalData.slewActive = false;
            internalData.slewAppliedForPost = false;
            internalData.slewAppliedForPre = false;
            // Resetting to NOT_STB_OPERATED means a later simulator deletion of this row changes
            // neither the warp nor the now counter.
            internalData.stbOperatedFlight = STB_OPERATED_TYPE.NOT_STB_OPERATED;
            internalData.terminationAbsTime = 0;
        }

        /// <summary>
        /// Builds and returns the AI delete message basic details
        /// </summary>
        /// <returns>the ai deletion message</returns>
        private string BuildDeleteMsg(DataRow aiFlight)
        {
            StringBuilder sb = new StringBuilder(256);
            sb.Append("Aircraft:");
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]);
            sb.Append(", ");
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_FLIGHT_NUMBER]);
            sb.Append(", Flight:");
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.AIRLINE_CODE]);
            sb.Append(", ");
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_NUMBER]);
            sb.Append(", Route: ");
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.FROM_CITY]);
            sb.Append(" ");
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.ORIGIN_AIRPORT]);
            sb.Append(" -> ");
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.TO_CITY]);
            sb.Append(" ");
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.DESTINATION_AIRPORT]);
            sb.Append(", Distance (origin):");
            // The distance cells can hold DBNull, for example after ResetToPredicted.
            // StringBuilder.Append(object) writes such a value as an empty string.
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.DISTANCE_FROM_ORIGIN]);
            sb.Append(", Distance (destination):");
            sb.Append(aiFlight[(int)AI_DATA_TABLE_COLUMNS.DISTANCE_FROM_DESTINATION]);
            sb.Append(", Distance (user):");
            FSObjects.Flights.InternalData internalData = (FSObjects.Flights.InternalData)aiFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_DATA];
            // The user distance is computed from the user aircraft's current position to the last
            // coordinates stored in internalData, not taken from a table column.
            sb.Append(Coordinates.CalculateDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude, internalData.coordinates.latitude, internalData.coordinates.longitude));
            sb.Append(", Internal Data:");
            sb.Append(internalData.ToString());
            return sb.ToString();
        }

        #region read timetable

        /// <summary>
        /// Tells the panels to update their own values to stay in sync.
        /// </summary>
        private void RefreshBoardControls()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> RefreshBoardControls()");
            }

                ShowAirportDetails();

            ReapplyFilter();

            if (TraceLog.isActive)
            {
                TraceLog.Write("< RefreshBoardControls()");
            }
        }

        /// <summary>
        /// Build predicted flight information depending on the presentation mode.
        /// </summary>
        /// <param name="theAirport">The currently selected airport.</param>
        private void PredictFlights(FSObjects.Airport theAirport)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("AddPredictedFlights: Initial airport {0}, selectedAirport {1}", theAirport, _selectedAirportCode));
            }

            //
            // Called from summary and detail switchover code to process changes as required.
            //
            if (theAirport == null)
            {
                //
                // Remove all predicted flights if all airports option selected.
                //
                if (_selectedAirportCode == "_ALL")
                {
                    RemovePredictedFlights(true, true);
                    return;
                }

                //
                // no airport selected, seems we are in bad shape
                //
                if (_selectedAirportCode == null)
                {
                    return;
                }

                //
                // otherwise, we could do with the airport object again
                //
                theAirport = _cacheManager.airports.Get(_selectedAirportCode, false);
            }

            // While flying, the header shows a wait message. Refresh() repaints the form
            // immediately, so the message is visible before the prediction work starts.
            if(_simRunState == SIMULATOR_RUN_STATE.FLYING)
            {
                if (_liveSettings.foldToUpperCase)
                {
                    BoardHeaderText.Text = "UPDATING SCHEDULED FLIGHTS, PLEASE WAIT.";
                }
                else
                {
                    BoardHeaderText.Text = "Updating Scheduled Flights, please wait.";
                }
                Refresh();
            }

            // Scroll positions of both views are recorded before rows are removed and added. They
            // are restored afterwards, so the board does not jump to the top.
            FlightScrollManager fsm = new FlightScrollManager(_upperView);
            FlightScrollManager fsm2 = new FlightScrollManager(_lowerView);
            ScrollManagers sm = new ScrollManagers(fsm, fsm2);

            sm.RecordScrollPosition();

            // The airport selector is disabled here when there are predictions to remove, and
            // re-enabled once the rebuild finishes below. The page summary is not updated at this
            // point.
            RemovePredictedFlights(true, false);

            if (!theAirport.IsSpecial())
            {
                AddPredictedAiFlights(theAirport, true);
            }

            //
            // This will request a repaint of the controls
            //
            sm.RecoverScrollPosition();
            RefreshBoardControls();
            // Re-enables the selector on every path that reaches the end of this method.
            AirportSelectionControl.Enabled = true;
        }

        /// <summary>
        /// Removes the previously predicted flights depending whether the have been loaded.
        /// </summary>
        /// <param name="disableAirportCtrl">Whether to disable the airport selection combo box.</param>
        /// <param name="updatePageSummary">Whether to update the STB 3.2 decorator page summary indexes.</param>
        private void RemovePredictedFlights(bool disableAirportCtrl, bool updatePageSummary)
        {
            //
            // No predicted flights loaded
            //
            if(TraceLog.isActive)
            {
                TraceLog.Write(string.Format("RemovePredictedFlights(), current predicted count {0}, disableAirportControl:{1}, updatePageSummary:{2}", _predictedFlightCount, disableAirportCtrl, updatePageSummary));
            }
            if (_predictedFlightCount == 0)
            {
                return;
            }

            if (disableAirportCtrl)
            {
                AirportSelectionControl.Enabled = false;
                AirportSelectionControl.Refresh();
            }

            // string.Format writes the enum member name, so the filter reads "FS_OBJECT_ID >=
            // 3000000000 and FS_OBJECT_ID <= 3999999999". The data column must therefore carry
            // that same name.
            string predictedMatch = string.Format("{0} >= {1} and {0} <= {2}", AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, 3000000000u, 3999999999u);
            // Select returns an array snapshot, so removing rows inside the loop does not disturb
            // the enumeration.
            DataRow[] resultsForAll = _aiDataTable.Select(predictedMatch);
            foreach (DataRow deleteRow in resultsForAll)
            {
                _aiDataTable.Rows.Remove(deleteRow);
            }

            // The count is set to zero however many rows the filter actually matched.
            _predictedFlightCount = 0;
            // The page summary is only recomputed when paging is used instead of scroll bars.
            if (updatePageSummary && !_liveSettings.areScrollBarsEnabled)
            {
                UpdatePageSummary();
            }
        }

        /// <summary>
        /// Schedules general aviation and airline traffic according to the specified traffic profiles.
        /// </summary>
        /// <param name="theAirport">The airport to add predicted flights to.</param>
        /// <param name="firstTime">The inidicator whether this is the first time we are predicting flights.</param>
        private void AddPredictedAiFlights(FSObjects.Airport theAirport, bool firstTime)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> AddPredictedFlights: Initial airport {0}, selectedAirport {1}, firstTime {2}.", theAirport, _selectedAirportCode, firstTime));
            }

            //
            // Called from summary and detail switchover code to process changes as required.
            //
            if (theAirport == null)
            {
                //
                // no airport selected, seems we are in bad shape
                //
                if (_selectedAirportCode == null || _selectedAirportCode == "_ALL")
                {
                    return;
                }

                //
                // otherwise, we could do with the airport object again
                //
                theAirport = _cacheManager.airports.Get(_selectedAirportCode, false);
            }

            int simDay;
            if (firstTime)
            {
                // The first run replaces any earlier timers. The BGL window begins 1080 after the
                // current absolute time and spans predictionPeriod values. With predictionPeriod
                // 3600, bglEnd is bglStart + 3599.
                _predictionTimers = new PREDICTED_FLIGHT_TIMERS();

                // prediction timers for the first run
                _predictionTimers.bglStart = _simTime.absoluteTime + 1080;
                _predictionTimers.bglEnd = _predictionTimers.bglStart + _liveSettings.predictionPeriod - 1;

                simDay = FsTime.ConvertSimDayToPlanDay(_simTime.zuluSimDay);
                // The UT2 start is a week-minute value: the plan day times 1440, plus the current
                // zulu minute, plus 4. For example, plan day 2 at zulu second 36000 gives 2880 +
                // 600 + 4 = 3484. With predictionPeriod 3600, ut2End is 59 week minutes later, via
                // AddWeekMinutes.
                _predictionTimers.ut2Start = (uint)(simDay * 1440 + (_simTime.zuluDaySeconds / 60) + 4);
                _predictionTimers.ut2End = Ut2Time.AddWeekMinutes(_predictionTimers.ut2Start, (_liveSettings.predictionPeriod / 60u) - 1);
                _predictionTimers.refresh = _simTime.absoluteTime + PREDICTION_REFRESH_TIME;
            }
            else
            {
                // Follow-up windows start one step after the previous end, so consecutive windows
                // never overlap or leave a gap. The BGL window spans PREDICTION_REFRESH_TIME
                // values and the UT2 window 15 week minutes (start to start + 14). The refresh
                // time moves on by PREDICTION_REFRESH_TIME from its previous value.
                _predictionTimers.bglStart = _predictionTimers.bglEnd + 1;
                _predictionTimers.bglEnd = _predictionTimers.bglStart + PREDICTION_REFRESH_TIME - 1;
                _predictionTimers.ut2Start = Ut2Time.AddWeekMinutes(_predictionTimers.ut2End, 1);
                _predictionTimers.ut2End = Ut2Time.AddWeekMinutes(_predictionTimers.ut2Start, 14u);
                _predictionTimers.refresh = _predictionTimers.refresh + PREDICTION_REFRESH_TIME;
            }

            //
            // have to create the prediction records from SID system data
            //
            if(TraceLog.isActive)
            {
                TraceLog.Write(string.Format("AddPredictedAiFlights: Qualified Airport {0}, timers {1}, SimTrafficSettings {2}", theAirport, _predictionTimers, _simTrafficSettings));
            }

            //
            // Get summary flights based on the Traffic system
            //
            TrafficSettings trafficSettings = new TrafficSettings(100);
            // The simulator's traffic slider values are copied into the IFR or VFR parts of the
            // settings only when the matching honour option is on. Otherwise those parts keep the
            // values set by the constructor.
            if(_liveSettings.honourIfrSliders)
            {
                trafficSettings.SetAirlineValues(_simTrafficSettings);
            }
            if(_liveSettings.honourVfrSliders)
            {
                trafficSettings.SetGAValues(_simTrafficSettings);
            }
            // Airport schedules may return null. Remote airport names are filled in only for a
            // non-null list at this point, so UT2 entries added afterwards do not get names from
            // this step.
            List<BOARD_DATA> predictedFlights = theAirport.GetPlannedFlights(ref _simTime, ref _predictionTimers, ref trafficSettings, (int)_liveSettings.arrivalOffsetMinutes);
            if(predictedFlights != null)
            {
                AddRemoteAirportNames(predictedFlights);
            }

            //
            // Now get our UT2's for the airport.
            //
            _ut2Database.GetPlannedFlights(ref predictedFlights, theAirport.icaoCode, ref _simTime, ref _predictionTimers, ref trafficSettings);

            if (predictedFlights == null)
            {
                // never produces records, no flights available.  Now, maybe, the
                // dataset already contains records in the current time-frame, because
                // we are calling this function again after a longer break
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< AddPredictedAiFlights: No flights available from schedule over the requested period.");
                }
                return;
            }
            // The translated "Scheduled" text is computed once and shared by every new row in this
            // pass.
            string stateTranslation = TranslateFSState("Scheduled");
            uint existingAssociation;
            foreach(BOARD_DATA planned in predictedFlights)
            {
                //
                // Test for a flight that is already loaded.
                //
                if(_aiDataTable.Rows.Contains(planned.scheduleId))
                {
                    if (TraceLog.isActive)
                    {
                        if (planned.flightPlan.remoteAirport == _selectedAirportCode)
                        {
                            TraceLog.Write(string.Format("AddPredictedAiFlights: Flight schedule already predicted because the flight arrives at the departure airport: {0}", planned));
                        }
                        else
                        {
                            TraceLog.Write(string.Format("AddPredictedAiFlights: SPOT Flight schedule already predicted {0}.", planned));
                        }
                    }
                }
                else if(!_scheduleAssociations.TryGetValue(planned.scheduleId, out existingAssociation))
                {
                    //
                    // Test for a current AI aircraft that is already associated with the flight schedule of this prediction.
                    //
                    if(TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("AddPredictedAiFlights: AI aircraft not materialised for plan id {0}.  Adding predicted flight.", planned.flightPlan.id));
                    }
                    // The count is raised once per added row. RemovePredictedFlights relies on it
                    // being non-zero before it clears anything.
                    AddPredictedAiFlight(theAirport, planned, stateTranslation);
                    _predictedFlightCount++;
                }
                else
                {
                    // When a live aircraft already owns the schedule, nothing is added. The
                    // consistency check runs only while tracing.
                    if(TraceLog.isActive)
                    {
                        VerifyListedFlight(existingAssociation, planned);
                    }
                }
            }
        }

        /// <summary>
        /// Fills in the remote airport description of each predicted flight.
        /// </summary>
        /// <param name="predictedFlights">The predicted flights to complete.</param>
        private void AddRemoteAirportNames(List<BOARD_DATA> predictedFlights)
        {
            Dictionary<string, string> uncachedNames = new Dictionary<string, string>();
            FSObjects.Airport remoteAirport;
            foreach (BOARD_DATA planned in predictedFlights)
            {
                if (_cacheManager.airports.IsCached(planned.flightPlan.remoteAirport))
                {
                    remoteAirport = _cacheManager.airports.Get(planned.flightPlan.remoteAirport, false);
                    planned.remoteAirportName = remoteAirport.description;
                }
                else if (uncachedNames.ContainsKey(planned.flightPlan.remoteAirport))
                {
                    planned.remoteAirportName = uncachedNames[planned.flightPlan.remoteAirport];
                }
                else
                {
                    // The airport is loaded once, and its description is stored both in the local
                    // dictionary and on the flight.
                    remoteAirport = _cacheManager.airports.Get(planned.flightPlan.remoteAirport, false);
                    uncachedNames.Add(planned.flightPlan.remoteAirport, remoteAirport.description);
                    planned.remoteAirportName = remoteAirport.description;
                }
            }
        }

        /// <summary>
        /// Diagnostic only: it writes trace lines and changes no state. It writes without checking
        /// TraceLog.isActive, because its only caller here makes that check. It compares the live
        /// AI row with the planned flight by aircraft name, normalised callsign and flight number.
        /// </summary>
        private void VerifyListedFlight(uint fsObjectId, BOARD_DATA data)
        {
            DataRow aiRow = _aiDataTable.Rows.Find(fsObjectId);
            if (aiRow == null)
            {
                TraceLog.Write(string.Format("VerifyListedFlight: SPOT AI aircraft #{0}# should match board data {1}, but the AI could not be found", fsObjectId, data));
                return;
            }
            TraceLog.Write(string.Format("VListedFlight: AI aircraft #{0}# already materialised for plan id {1}.  Predicted flight is not added.", aiRow[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.id));

            FSObjects.Flights.InternalData iData = (FSObjects.Flights.InternalData)aiRow[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_DATA];
            
            if (data.flightPlan.aircraftType != iData.fsAircraftName)
            {
                TraceLog.Write(string.Format("VerifyListedFlight: SPOT Aircraft Mismatch between predicted flight schedule {0} and AI Flight #{1}#.  pfAircraftName {2}, aiAircraftName {3}", data, aiRow[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.aircraftType, iData.fsAircraftName));
            }

            string aiCallsign = (string)aiRow[(int)AI_DATA_TABLE_COLUMNS.CALLSIGN];
            // The planned callsign goes through NormaliseCallSign before the comparison, so it is
            // compared in the same form as the callsign stored on the AI row.
            string pfCallsign = NormaliseCallSign(data.flightPlan.callsign, data.flightPlan.aircraftType, null, data.tailReg);
            if (pfCallsign != aiCallsign)
            {
                TraceLog.Write(string.Format("VerifyListedFlight: SPOT Callsign Mismatch between predicted flight schedule {0} and AI Flight #{1}#.  pfCallsign {2}, aiCallSign {3}", data, aiRow[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.callsign, aiCallsign));
            }

            // The flight-number check is skipped while the AI's fsState is "sleep".
            if (iData.fsState != "sleep" && data.flightPlan.flightNumber != iData.fsFlightNumber)
            {
                TraceLog.Write(string.Format("VerifyListedFlight: SPOT FltNum Mismatch between predicted flight schedule {0} and AI Flight #{1}#.  pfFlightNum {2}, aiFlightNum {3}", data, aiRow[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.flightNumber, iData.fsFlightNumber));
            }
        }

        #endregion
    }
}
