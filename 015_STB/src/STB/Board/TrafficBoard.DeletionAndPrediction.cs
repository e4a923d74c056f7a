using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ServiceModel;
using System.Data;

using STB.Messages;
using STB.Utilities;
using STB.Simulator;
using FSObjects;

namespace STB.Board
{
    public abstract partial class TrafficBoard : Form
    {
       private bool FlightTerminated(DataRow aiFlight, uint fsObjectId, Flights.InternalData internalData)
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("> FlightTerminated: AI #{0}#.", fsObjectId));

            // Warped arrivals that duplicate a simulator flight are never terminated, so the
            // caller carries on and deletes them. This check runs before the incomplete-list
            // cleanup, so such objects are left in _incompleteAI here.
            if (internalData.stbOperatedFlight == Flights.STB_OPERATED_TYPE.WARP_REPLACEMENT && internalData.scheduleDuplicateOf != 0)
            {
                if (TraceLog.isActive) TraceLog.Write("< FlightTerminated: STB operated aircraft duplicated a simulator flight and will delete instead of terminating.");
                return false;
            }

            // The incomplete-list cleanup runs before any of the state checks below, so the entry
            // is removed even when this method then returns false.
            if (_incompleteAI.Contains(fsObjectId))
            {
                _incompleteAI.Remove(fsObjectId);
                if (TraceLog.isActive) TraceLog.Write(string.Format("FlightTerminated: Removing unknown schedule AI #{0}# from list.", fsObjectId));
            }

            // From here on, every false result sends the caller on to the reset-to-prediction or
            // remove paths, so any new condition added here also decides whether a row stays on
            // the board.
            if (!(_simRunState == StbSimConnect.SIMULATOR_RUN_STATE.FLYING))
            {
                if (TraceLog.isActive) TraceLog.Write("< FlightTerminated False: Simulator Not Flying");
                return false;
            }

            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.SUMMARY)
            {
                if (TraceLog.isActive) TraceLog.Write("< FlightTerminated False: Summary Mode");
                return false;
            }

            if (internalData.scheduleType == Flights.SCHEDULE_TYPE.OTHER)
            {
                if (TraceLog.isActive) TraceLog.Write("< FlightTerminated False: Incomplete flight");
                return false;
            }

            if (!_rtbMode.Equals(RETURN_TO_BASE.NOT_ACTIVE))
            {
                if (TraceLog.isActive) TraceLog.Write("< FlightTerminated False: Return to Base");
                return false;
            }

            if (internalData.deletedByUser)
            {
                if (TraceLog.isActive) TraceLog.Write("< FlightTerminated False: Deleted by user");
                return false;
            }

            // Arrival states are tested before departure states, so a row that has both a live
            // arrival and a live departure state is ended as an arrival.
            if (internalData.normalisedArrivalState.Equals(Flights.NORMALISED_ARRIVAL_STATE.ON_TIME))
            {
                SetFlightEndData(aiFlight, Aircraft.FLIGHT_CONTEXT.ARRIVALS, Flights.NORMALISED_ARRIVAL_STATE.TERMINATED, Language.STRING_KEYS.RESULT_120);
                if (TraceLog.isActive) TraceLog.Write(String.Format("< FlightTerminated: Object ID #{0}# is being treated as a terminated (airbourne) arrival.", fsObjectId));
                return true;
            }

            if (internalData.normalisedArrivalState.Equals(Flights.NORMALISED_ARRIVAL_STATE.LANDED))
            {
                // A rollout is reported with the same result text as an approaching arrival,
                // because the aircraft is still on the runway rather than taxiing.
                if (internalData.fsState.Equals("rollout"))
                {
                    SetFlightEndData(aiFlight, Aircraft.FLIGHT_CONTEXT.ARRIVALS, Flights.NORMALISED_ARRIVAL_STATE.TERMINATED, Language.STRING_KEYS.RESULT_122);
                }
                else
                {
                    SetFlightEndData(aiFlight, Aircraft.FLIGHT_CONTEXT.ARRIVALS, Flights.NORMALISED_ARRIVAL_STATE.TERMINATED, Language.STRING_KEYS.RESULT_121);
                }
                // Only the taxi-in path clears column 11; the airborne and approaching paths leave
                // it as it is.
                aiFlight[11] = DBNull.Value;
                if (TraceLog.isActive) TraceLog.Write(String.Format("< FlightTerminated: Object ID #{0}# is being treated as a terminated (taxi-in) arrival", fsObjectId));
                return true;
            }

            if (internalData.normalisedArrivalState.Equals(Flights.NORMALISED_ARRIVAL_STATE.LANDING))
            {
                SetFlightEndData(aiFlight, Aircraft.FLIGHT_CONTEXT.ARRIVALS, Flights.NORMALISED_ARRIVAL_STATE.TERMINATED, Language.STRING_KEYS.RESULT_122);
                if (TraceLog.isActive) TraceLog.Write(String.Format("< FlightTerminated: Object ID #{0}# is being treated as a terminated (landing) arrival", fsObjectId));
                return true;
            }

            // Both off-block and on-block boarding count as a taxi-out termination. Column 10 is
            // cleared for this departure in the same way column 11 is cleared for taxi-in.
            if (internalData.normalisedDepartureState.Equals(Flights.NORMALISED_DEPARTURE_STATE.TAXI) ||
                internalData.normalisedDepartureState.Equals(Flights.NORMALISED_DEPARTURE_STATE.BOARDING))
            {
                SetFlightEndData(aiFlight, Aircraft.FLIGHT_CONTEXT.DEPARTURES, Flights.NORMALISED_DEPARTURE_STATE.TERMINATED, Language.STRING_KEYS.RESULT_120);
                aiFlight[10] = DBNull.Value;
                if (TraceLog.isActive) TraceLog.Write(String.Format("< FlightTerminated: Object ID #{0}# is being treated as a terminated (taxi out) departure.", fsObjectId));
                return true;
            }

            /*
             * Handle removal of user selected airport departures, if no longer held at the airport.
             */
            if (internalData.normalisedDepartureState.Equals(Flights.NORMALISED_DEPARTURE_STATE.DEPARTED) &&
                _liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY &&
                _rtbMode.Equals(RETURN_TO_BASE.NOT_ACTIVE) &&
                _liveSettings.removeDeparturesPeriod > 0)
            {
                //Search for the airport in the managed resource
                Airport departureAirport = _cacheManager.airports.Get((string)aiFlight[18], false);
                //Test the departure airport for proximity to the user aircraft, within the traffic radius
                if (departureAirport.GetDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude) < _config.trafficRadius)
                {
                    // An en-route departure is only kept on the board when its departure airport
                    // lies within the traffic radius of the user aircraft. It is marked with a
                    // timeout state so it can be removed later, rather than being deleted now.
                    SetFlightEndData(aiFlight, Aircraft.FLIGHT_CONTEXT.DEPARTURES, Flights.NORMALISED_DEPARTURE_STATE.TERMINATED, Language.STRING_KEYS.RESULT_393);
                    if (TraceLog.isActive) TraceLog.Write(String.Format("< FlightTerminated: Object ID #{0}# has departed the reality bubble and will be deleted from the board later.", fsObjectId));
                    return true;
                }
            }

            // Returning false leaves the decision to the caller, which may reset the flight to a
            // prediction or remove it.
            if (TraceLog.isActive) TraceLog.Write("< FlightTerminated: Not!");
            return false;
        }

        /// <summary>
        /// Handles deletion requests for AI objects.  The AI object data may be being deleted by the user,
        /// by the Flight Simulator AI Traffic system, or an internal STB operation such as deleting an AI
        /// flight that has been reset into a predicted flight.
        /// </summary>
        /// <param name="fsObjectId">The Flight Simulator Object ID being deleted</param>
        /// <param name="requestor">Whether FlightSimulator or an internal STB process requested the deletion</param>
        protected void ProcessAIMovementDeletion(uint fsObjectId, OBJECT_DELETE_REQUESTOR requestor)
        {
            // Tracking, listening and round-view cleanup run before the row lookup, so they happen
            // even for objects that are not in _aiDataTable.
            if (TraceLog.isActive) TraceLog.Write(String.Format("> ProcessAIMovementDeletion(): FsObjectID:#{0}#, Requestor:{1}", fsObjectId, requestor));

            /*
             * If the user has the Host or Client aircraft in Shadow STB mode, cancel this and return to base
             */
            if (_trackedObjectID == fsObjectId)
            {
                ReturnToBase(null, null);
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.CANCEL_209, new string[] { FlightSimulator.GetSimulatorName() }));
            }

           /*
            * If the user has the MP aircraft in COM1 mode, cancel this and reset the COM1 radio
            */
           if (_listenObjectID == fsObjectId)
           {
               if (TraceLog.isActive) TraceLog.Write(String.Format("ProcessAIMovementDeletion: Resetting COM1 Radio as Listen AI Aircraft #{0}# is deleted.", fsObjectId));
               ResetListenAI(true, Language.GetNLSText(Language.STRING_KEYS.DELETE_211));
           }
            
            /*
            * If the aircraft has an AI round view pending, clear the pending round
            */
           if (_aiRoundViewPendingObjectID == fsObjectId)
           {
               AIRoundPendingLabel_Click(null, null);
           }


            // The lookup uses the table's primary key, so the object ID must be the key value of
            // the row.
            DataRow aiFlight = _aiDataTable.Rows.Find(fsObjectId);

            /*
             * Unknown identities are not expected and logged if found - these should be
             * attempts to delete hidden aircraft that are not in the aiDataTable
             */
            if (aiFlight == null)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< ProcessAIMovementDeletion: Deletion request received for unknown or hidden AI object: #{0}#", fsObjectId));
                return;
            }

            /*
             * Check if the deleted aicraft is in the HIGHLIGHT NEXT FLIGHT OBJECT
             */
            if (_viewObjectID == fsObjectId)
            {
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.CANCEL_118, new string[] { _simLocalTimeHHMM, (string)aiFlight[15], (string)aiFlight[5], FlightSimulator.GetSimulatorName() }));
            }


            // Column 33 holds the InternalData object. Changes made to it further down are made to
            // that object, not to a copy.
            Flights.InternalData internalData = (Flights.InternalData)aiFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            if (TraceLog.isActive) TraceLog.Write(string.Format("ProcessAIMovementDeletion(): {0}", BuildDeleteMsg(aiFlight)));

            //Only update the counts if the deletion request came from the Flight Simulator.
            if (requestor.Equals(OBJECT_DELETE_REQUESTOR.FLIGHT_SIMULATOR))
            {
                // This counter is reduced once per simulator deletion, so a duplicate delete for
                // the same object would reduce it twice.
                _aiAircraftCount--;
                //Reduce the warp and now aircraft counts as appropriate
                switch (internalData.stbOperatedFlight)
                {
                    // Only warped arrivals and "now" arrivals and departures have their own
                    // counters. Other operated types change only _aiAircraftCount.
                    case Flights.STB_OPERATED_TYPE.WARP_REPLACEMENT:
                        _stbWarpAircraft--;
                        break;
                    case Flights.STB_OPERATED_TYPE.APPROACH_NOW:
                    case Flights.STB_OPERATED_TYPE.DEPART_NOW:
                        _stbNowAircraft--;
                        break;
                }
                if (_incompleteAI.Contains(fsObjectId))
                {
                    _incompleteAI.Remove(fsObjectId);
                    if (TraceLog.isActive) TraceLog.Write(String.Format("ProcessAIMovementDeletion: Removing unknown schedule AI #{0}# from list", fsObjectId));
                }

                if (TraceLog.isActive) TraceLog.Write(String.Format("ProcessAIMovementDeletion: AI Active Aircraft Count reduced to {0}.", _aiAircraftCount));

                //Cancel cached state updates for this AI aircraft
                CancelFsAiStateUpdates(fsObjectId);

                //If the deleted aircraft is also the pending deletion default airliner,
                //then repopulate the combo box to reset the counts
                if (_deletedObjectID == fsObjectId)
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("ProcessAIMovementDeletion: Detected last optimise traffic deleted AI object #{0}#.  Repopulating combo box.", fsObjectId));
                    _deletedObjectID = 0;
                    UpdateUserSelectedAirport(_selectedAirportCode, true, false);
                }

                /*
                 * Check if normal AI traffic has finished.  The convention is that when the last User Aircraft
                 * has terminated or reached its destination airport, AI Flight Simulator traffic and the protected
                 * plans lists will terminate.
                 */
                if (_aiAircraftCount == 0)
                {
                    if (TraceLog.isActive) TraceLog.Write("ProcessAIMovementDeletion: AI Aircraft counter reached 0, removing non user flights");

                    ClearRunTimeData(false);

                    /*
                     * Refresh the predicted aircraft.  This has a special condition in that if the simulator is
                     * NOT running, then predicted AI aircraft are also removed from the board.
                     */
                    if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _simRunState == StbSimConnect.SIMULATOR_RUN_STATE.STOPPED)
                    {
                        RemovePredictedFlights(true, true);
                    }


                    if (TraceLog.isActive) TraceLog.Write("< ProcessAIMovementDeletion: AI Aircraft counter reached 0");
                    return;
                }


                //If the user is running traffic as Approach Controller, attempt to generate a
                //replacement arrival for the deleted flight
                if (internalData.deletedByFlightControl)
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("ProcessAIMovementDeletion: AI object #{0}# was deleted by STB Approach Control, and will be recreated and warped to an arrival gate.", fsObjectId));
                    // Only aircraft that are not operated by the board are recreated at an arrival
                    // gate. Operated warps fall through to the later checks and are removed.
                    if (internalData.stbOperatedFlight == Flights.STB_OPERATED_TYPE.NOT_STB_OPERATED)
                    {
                        DecreaseAirportCounts(aiFlight);

                        // In summary mode, and for incomplete flights, no gate arrival is kept and
                        // the row is removed instead.
                        if (_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY && internalData.scheduleType != Flights.SCHEDULE_TYPE.OTHER)
                        {
                            //Only add flights that are not incomplete
                            SetFlightEndData(aiFlight, Aircraft.FLIGHT_CONTEXT.ARRIVALS, Flights.NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM, Language.STRING_KEYS.RESULT_123);
                            if (TraceLog.isActive) TraceLog.Write("< ProcessAIMovementDeletion: STB Approach Control detail mode.  Arrival now baggage reclaim.");
                        }
                        else
                        {
                            RemoveFlight(fsObjectId, aiFlight, internalData);
                            if (TraceLog.isActive) TraceLog.Write("< ProcessAIMovementDeletion: STB Approach Control summary mode or incomplete flight.  Arrival deleted.");
                        }
                        return;
                    }
                    else
                    {
                        if (TraceLog.isActive) TraceLog.Write("ProcessAIMovementDeletion: STB operated flight warps are deleted but not replaced.");
                    }
                }


                /*
                 * When Recover Deadlocked Taxi In Aircraft is on taxiing in aircraft that are killed off by the sim
                 * will be repositioned at the parking spot and handled by STB.
                 * */
                if (internalData.fsState.Equals("taxi in") && _liveSettings.recoverTaxiInKill && !internalData.deletedByUser)
                {
                    /*
                     * NB: Only BGL traffic taxi in rows are recovered
                     */
                    if (TraceLog.isActive) TraceLog.Write(String.Format("ProcessAIMovementDeletion: AI object #{0}# was deleted by during taxi-in.  Warping to the gate.", fsObjectId));
                    // Only FILED_IFR_SECURE rows are recovered. Other schedule types continue to
                    // the termination checks.
                    if (internalData.scheduleType == Flights.SCHEDULE_TYPE.BGL)
                    {
                        DecreaseAirportCounts(aiFlight);

                        //Simulator walks transfer aircraft away and then deletes, this recovers them by warping to the arrival parking spot.
                        if (_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY)
                        {
                            SetFlightEndData(aiFlight, Aircraft.FLIGHT_CONTEXT.ARRIVALS, Flights.NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM, Language.STRING_KEYS.RESULT_123);
                            WarpToParking(aiFlight, fsObjectId, WARP_TO_PARKING_REASON.TAXI_IN_DEADLOCK);
                            if (TraceLog.isActive) TraceLog.Write("< ProcessAIMovementDeletion: Detail mode, recover taxi in kill.  Arrival baggage claim");
                        }
                        else
                        {
                            // In summary mode the aircraft is still warped to parking, but its row
                            // is removed from the board straight after.
                            WarpToParking(aiFlight, fsObjectId, WARP_TO_PARKING_REASON.TAXI_IN_DEADLOCK);
                            RemoveFlight(fsObjectId, aiFlight, internalData);
                            if (TraceLog.isActive) TraceLog.Write("< ProcessAIMovementDeletion: Summary mode or incomplete flight, recover taxi in kill.  Arrival deleted.");
                        }
                        return;
                    }
                    else
                    {
                        if (TraceLog.isActive) TraceLog.Write("ProcessAIMovementDeletion: Non BGL taxi-in deletions are not replaced.");
                    }
                }

                /*
                 * Check depending on the arrival state whether the object is being deleted as an arrival terminating
                 */
                if (FlightTerminated(aiFlight, fsObjectId, internalData))
                {
                    DecreaseAirportCounts(aiFlight);
                    if (TraceLog.isActive) TraceLog.Write("< ProcessAIMovementDeletion: Flight Terminated.");
                    return;
                }

                /*
                 * Process reset to predicted logic
                 */
                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
                {
                    if (ResetableToPrediction(fsObjectId, aiFlight, internalData))
                    {
                        DecreaseAirportCounts(aiFlight);
                        // The airport counts are reduced before the row's IDs and states are
                        // reset, so they are based on the flight's last live data.
                        ResetToPredicted(aiFlight, internalData);
                        if (TraceLog.isActive) TraceLog.Write("< ProcessAIMovementDeletion: Reset to Predicted");
                        return;
                    }
                }

                DecreaseAirportCounts(aiFlight);
            }

            /*
             * If this is an arrival that was outbound at the time terminated, some
             * data is stored in the terminatedArrivals list that is now no longer required.
             * Better to delete so that the airports tab isn't confusing.
             */
            if (internalData.normalisedArrivalState == Flights.NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM && _terminatedArrivals.ContainsKey(internalData.replaces))
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("ProcessAIMovementDeletion: Removing terminated arrival data for #{0}#", internalData.replaces));
                _terminatedArrivals.Remove(internalData.replaces);
            }

            /*
             * Allow a flight to self remove in some circumstances.  Summaries flights remove
             * if not verified, also removes from Airports tab.
             */
            if (TraceLog.isActive) TraceLog.Write(String.Format("ProcessAIMovementDeletion(): Removing aircraft #{0}# from the board", fsObjectId));
            // Reached by internal and debugger requests and by simulator deletions that were not
            // terminated, recovered or reset.
            RemoveFlight(fsObjectId, aiFlight, internalData);

            if (TraceLog.isActive) TraceLog.Write("< ProcessAIMovementDeletion.");
        }

        /// <summary>
        /// Determines whether a flight deleted by Flight Simulator may be
        /// reset into a predicted flight.
        /// </summary>
        /// <param name="fsObjectId">The Flight Simulator object ID of the flight</param>
        /// <param name="aiFlight">The DataRow of the flight</param>
        /// <param name="intData">The InternalData of the flight</param>
        /// <returns>true if the flight can be reset, false if not</returns>
        private bool ResetableToPrediction(uint fsObjectId, DataRow aiFlight, Flights.InternalData intData)
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("> ResetableToPrediction AI #{0}#, schedule {1}.", fsObjectId, intData.scheduleId));

            //Cannot reset a flight that does not belong to a schedule
            switch (intData.scheduleType)
            {
                // For plan-based and BGL flights, a scheduleId of 0 means there is no schedule to
                // return to, whether or not the flight is a duplicate. The only difference is the
                // log text.
                case Flights.SCHEDULE_TYPE.BGL:
                    if (intData.scheduleId == 0)
                    {
                        if (intData.scheduleDuplicateOf != 0)
                        {
                            if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: Cannot reset UT2 flight #{0}# as it is a schedule duplicate of #{1}#.", fsObjectId, intData.scheduleDuplicateOf));
                            return false;
                        }
                        if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: SPOT Cannot reset deleted UT2 flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId));
                        return false;
                    }
                    break;
                    if (intData.scheduleId == 0)
                    {
                        if (intData.scheduleDuplicateOf != 0)
                        {
                            if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: Cannot reset BGL flight #{0}# as it is a schedule duplicate of #{1}#.", fsObjectId, intData.scheduleDuplicateOf));
                            return false;
                        }
                        if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: SPOT Cannot reset deleted BGL flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId));
                        return false;
                    }
                    break;

                // These types can never be reset. Types not listed in this switch go on to the
                // airport and ownership checks.
                case Flights.SCHEDULE_TYPE.OTHER:
                    if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: Cannot reset deleted Not In Servce flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId));
                    return false;

                    if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: Cannot reset deleted incomplete flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId));
                    return false;

            }


            //Cannot reset a flight that does not concern the user selected airport
            String departureAirport = (String)aiFlight[18];
            String arrivalAirport = (String)aiFlight[17];
            // A flight is eligible only if one of its ends is the selected airport. With "_ALL"
            // selected, both columns must equal "_ALL" to pass, which no real airport code does.
            if (departureAirport != _selectedAirportCode && arrivalAirport != _selectedAirportCode)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: Cannot reset flight #{0}# as neither the departure ({1}) nor arrival ({2}) airports are selected.", fsObjectId, departureAirport, arrivalAirport));
                return false;
            }

            //Cannot reset a flight that does not have the schedule it was declared as being associated with
            uint scheduleOwner = 0;
            // The schedule must be registered in _scheduleAssociations and owned by this object.
            // Another object that holds the same schedule blocks the reset.
            if (!_scheduleAssociations.TryGetValue(intData.scheduleId, out scheduleOwner))
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: SPOT Cannot reset flight #{0}# as the schedule does not belong to anyone.", fsObjectId));
                return false;
            }

            if (scheduleOwner != fsObjectId)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: Cannot reset flight #{0}# as the schedule belongs to flight #{1}#.", fsObjectId, scheduleOwner));
                return false;
            }

            //Cannot reset a flight if that flight has departed an airport at a time before now
            if (departureAirport == _selectedAirportCode)
            {
                uint scheduledDepartureTime = (uint)aiFlight[20];
                // The time check uses strict less-than, so a flight due exactly at the current
                // absolute time can still be reset. Columns 20 and 19 must hold uint values, or
                // the cast throws.
                if (scheduledDepartureTime < _simTime.absoluteTime)
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: Cannot reset deleted departure flight #{0}# to a prediction as it occurs in the past.", fsObjectId));
                    return false;
                }
            }

            //Cannot reset a flight if that flight has arrived at an airport at a time before now
            if (arrivalAirport == _selectedAirportCode)
            {
                uint scheduledArrivalTime = (uint)aiFlight[19];
                if (scheduledArrivalTime < _simTime.absoluteTime)
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("< ResetableToPrediction: Cannot reset deleted arrival flight #{0}# to a prediction as it occurs in the past.", fsObjectId));
                    return false;
                }
                
            }

            if (TraceLog.isActive) TraceLog.Write("< ResetableToPrediction: True.");
            return true;
        }

        /// <summary>
        /// Method resets a deleted AI flight back to a Predicted flight, using the schedule ID as
        /// its basis.
        /// </summary>
        /// <param name="aiFlight">The DataRow of the aiFlight</param>
        /// <param name="internalData">The InternalData structure of the AIFlight</param>
        private void ResetToPredicted(DataRow aiFlight, Flights.InternalData internalData)
        {
            // Column 16 holds the live object ID here. It is overwritten with the schedule ID
            // below, so the old value is read first.
            uint internalAiId = (uint)aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

            if (TraceLog.isActive) TraceLog.Write(String.Format("ResetToPredicted, AI #{0}# to schedule id {1}", internalAiId, internalData.scheduleId));


            // A row whose key is the schedule ID is already a prediction for this schedule, so
            // keeping this row as well would make two rows for one flight.
            if (_aiDataTable.Rows.Contains(internalData.scheduleId))
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("ResetToPredicted: Flight #{0}# has schedule plan id {1} that is already a predicted flight.  This flight is deleted.", internalData.scheduleId, internalAiId));
                RemoveFlight(internalAiId, aiFlight, internalData);
                return;
            }

            //Delete the association between this flight and the schedule ID
            DeleteScheduleAssociation(internalData.scheduleId, internalAiId);

            //Restore the internal ID to match the running plan.
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = internalData.scheduleId;

            //Restore general state
            //Clear out the InteralData
            internalData.fsState = "Scheduled";

            // The board columns are set from the same IFR-filed states that are written to
            // internalData below, so the display and the internal state agree.
            aiFlight[23] = TranslateFSState("Scheduled");
            aiFlight[9] = TranslateArrivalState(Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED, internalData.flightType);
            aiFlight[8] = TranslateDepartureState(Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, internalData.flightType);

            // The cleared columns drop the timing, distance and runway data left over from the
            // live flight.
            aiFlight[26] = DBNull.Value;
            aiFlight[27] = DBNull.Value;
            aiFlight[10] = DBNull.Value;
            aiFlight[12] = DBNull.Value;
            aiFlight[13] = DBNull.Value;
            aiFlight[11] = DBNull.Value;
            aiFlight[28] = DBNull.Value;
            aiFlight[29] = DBNull.Value;
            aiFlight[30] = DBNull.Value;
            aiFlight[34] = DBNull.Value;

            internalData.arrivalParking = null;
            internalData.arrivalRunway = null;
            internalData.coordinates = new Aircraft.WORLD_COORDINATES();
            internalData.delayedAbsTime = 0;
            internalData.delayedArrival = false;
            internalData.deletedByFlightControl = false;
            internalData.deletedByUser = false;
            internalData.departedAtAbsTime = 0;
            // The MaxValue values act as "not yet happened" markers for day seconds, weekday and
            // pre-board time. Zero is used as the unset value for the absolute times.
            internalData.departedAtDaySeconds = Int32.MaxValue;
            internalData.departedAtWeekDay = byte.MaxValue;
            internalData.departureFlapsDeployed = false;
            internalData.departureRunway = null;
            internalData.flightPlanLoaded = false;
            internalData.fsState = "Scheduled";
            internalData.initialFsState = "Scheduled";
            internalData.landedAtDaySeconds = Int32.MaxValue;
            internalData.landedAtWeekDay = byte.MaxValue;
            internalData.mimimumSeparationChecked = false;
            internalData.normalisedArrivalState = Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED;
            internalData.normalisedDepartureState = Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED;
            internalData.postFlightAbsTime = 0;
            internalData.preBoardStartAbsTime = UInt32.MaxValue;
            internalData.preFlightAbsTime = 0;
            internalData.replacedBy = 0;
            internalData.replaces = 0;
            internalData.slewActive = false;
            internalData.slewAppliedForPost = false;
            internalData.slewAppliedForPre = false;
            // Clearing the operated type means a later simulator deletion of this row will not
            // reduce the warp or "now" counters.
            internalData.stbOperatedFlight = Flights.STB_OPERATED_TYPE.NOT_STB_OPERATED;
            internalData.terminationAbsTime = 0;

        }

        /// <summary>
        /// This builds text for the trace log only. Null column values are appended as empty text.
        /// </summary>
        private string BuildDeleteMsg(DataRow aiFlight)
        {
            StringBuilder sb = new StringBuilder(256);
            sb.Append("Aircraft:");
            sb.Append(aiFlight[25]);
            sb.Append(", ");
            sb.Append(aiFlight[15]);
            sb.Append(", Flight:");
            sb.Append(aiFlight[3]);
            sb.Append(", ");
            sb.Append(aiFlight[5]);
            sb.Append(", Route: ");
            sb.Append(aiFlight[0]);
            sb.Append(" ");
            sb.Append(aiFlight[18]);
            sb.Append(" -> ");
            sb.Append(aiFlight[1]);
            sb.Append(" ");
            sb.Append(aiFlight[17]);
            sb.Append(", Distance (origin):");
            sb.Append(aiFlight[27]);
            sb.Append(", Distance (destination):");
            sb.Append(aiFlight[26]);
            sb.Append(", Distance (user):");
            Flights.InternalData internalData = (Flights.InternalData)aiFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // The user distance is measured to the last coordinates stored in InternalData, not to
            // a live position.
            sb.Append(Coordinates.CalculateDistance(_userAircraft.vector.latitude,
                                        _userAircraft.vector.longitude,
                                        internalData.coordinates.latitude, internalData.coordinates.longitude));
            sb.Append(", Internal Data:");
            sb.Append(internalData);
            return sb.ToString();

        }  

        /// <summary>
        /// Re-sets the board back to selected airport or all board (_ALL) controlled by the _selectedAirportCode
        /// </summary>
        private void RefreshBoardControls() 
        {
            if (TraceLog.isActive) TraceLog.Write("> RefreshBoardControls()");
            ShowAirportDetails();
            ReapplyFilter();
            if (TraceLog.isActive) TraceLog.Write("< RefreshBoardControls()");

        }

        /// <summary>
        /// Called to populate the traffic board with predicted AI traffic.  If already
        /// populated with predicted traffic, effectively re-populates it (clean slate).
        /// </summary>
        /// <param name="theAirport">The airport to make predictions with</param>
        private void PredictFlights(Airport theAirport)
        {
            // The trace text uses the name AddPredictedFlights although the method is
            // PredictFlights.
            if (TraceLog.isActive) TraceLog.Write(String.Format("AddPredictedFlights: Initial airport {0}, selectedAirport {1}", theAirport, _selectedAirportCode));

            //if no airport selected and no previous successfull predictions are loaded, try to get an airport.
            if (theAirport == null)
            {
                //With the all board we just remove any airport dependant predicted flights, all others remain
                if (_selectedAirportCode == "_ALL")
                {
                    RemovePredictedFlights(true, true);
                    return;
                }

                // When no airport is given and none is selected, nothing changes and the airport
                // control keeps its current state.
                if (_selectedAirportCode != null)
                {
                    theAirport = _cacheManager.airports.Get(_selectedAirportCode, false);
                }
                else
                {
                    return;
                }
            }

            //If the simulator is running, the board header is used to alert the user
            //that the board is updating.
            if (_simRunState == StbSimConnect.SIMULATOR_RUN_STATE.FLYING)
            {
                // The header text follows the upper-case setting. Refresh repaints it before the
                // slow prediction work blocks the UI thread.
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

            // The scroll position is recorded before rows are removed and restored after they are
            // re-added, so the view does not jump to the top.
            ScrollManagers scrollManagers = new ScrollManagers(new FlightScrollManager(_upperView), new FlightScrollManager(_lowerView));
            scrollManagers.RecordScrollPosition();

            //Clear any existing predicted flights
            RemovePredictedFlights(true, false);

            //Populate the board if suitable
            if (!theAirport.IsSpecial())
            {
                AddPredictedAiFlights(theAirport, true);
            }

           scrollManagers.RecoverScrollPosition();

           RefreshBoardControls();
           AirportSelectionControl.Enabled = true;

            

        }


        /// <summary>
        /// Removes all of the predicted flights from the board
        /// </summary>
        /// <param name="disableAirportCtrl">true to disable the airport control during the operation (optimise traffic) and enable once
        /// predictions complete</param>
        /// <param name="updatePageSummary">true if the page summary should be updated, false if not</param>
        private void RemovePredictedFlights(bool disableAirportCtrl, bool updatePageSummary)
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("RemovePredictedFlights(), current predicted count {0}, disableAirportControl:{1}, updatePageSummary:{2}", _predictedFlightCount, disableAirportCtrl, updatePageSummary));

            // With no predicted flights this returns early, so the airport control is not disabled
            // and the page summary is not updated.
            if (_predictedFlightCount == 0)
            {
                return;
            }

            if (disableAirportCtrl)
            {
                AirportSelectionControl.Enabled = false;
                AirportSelectionControl.Refresh();
            }

            // Predicted flights are the rows whose object IDs fall in the range 3000000000 to
            // 3999999999 inclusive. Rows outside this range are never removed here.
            string filter = String.Format("{0} >= {1} and {0} <= {2}", TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, 3000000000u, 3999999999u);
            // Select returns an array first, so rows can be removed in the loop without changing
            // the collection being enumerated.
            DataRow[] rows = _aiDataTable.Select(filter);
            foreach (DataRow row in rows)
            {
                _aiDataTable.Rows.Remove(row);
            }

            // The count is reset to zero without checking how many rows were actually removed.
            _predictedFlightCount = 0;

            // The page summary is updated only when scroll bars are off, since paging is used only
            // in that mode.
            if (updatePageSummary && !_liveSettings.areScrollBarsEnabled)
            {
                UpdatePageSummary();
            }

        }

    }
}
