using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;

using STB.Utilities;
using STB.Messages;
using STB.DeployableObjects;


namespace STB.Board
{
    public abstract partial class TrafficBoard : Form
    {
        #region FS Callbacks - Simulator <-> STB

        protected void FsNewAICreatedByStb(uint requestId, uint fsObjectId) {
            if (TraceLog.isActive) { TraceLog.Write(String.Format("> FSNewAICreatedBySTB: AI #{0}# created in using details from AI #{1}#.", fsObjectId, requestId)); }

            // With no AI under simulation, the pending broker entry is dropped and the new object
            // is left alone rather than tracked.
            if (_aiAircraftCount == 0) {
                if (_stbAiBroker.ContainsKey(requestId)) { _stbAiBroker.Remove(requestId); }
                if (TraceLog.isActive) { TraceLog.Write("< FSNewAICreatedBySTB: No AI currently under simulation."); }
                return;
            }

            StbOperatedFlight broker;
            if (!_stbAiBroker.TryGetValue(requestId, out broker)) {
                // A created object with no pending broker record cannot be matched to a flight, so
                // it is removed from the simulator.
                DeleteFsStbManagedAi(fsObjectId);
                if (TraceLog.isActive) { TraceLog.Write(String.Format("< FSNewAICreatedBySTB: Cannot find new flight record. STB AI #{0}# is deleted.", fsObjectId)); }
                return;
            }
            // The broker entry is consumed once here, so a second callback for the same request id
            // takes the delete path above.
            _stbAiBroker.Remove(requestId);

            // A non-zero old object id means this aircraft replaces an existing flight; zero means
            // a standalone creation such as Depart Now.
            uint oldObjectId = (uint)broker.record[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

            broker.record[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = fsObjectId; // update object id in record
            FSObjects.Flights.InternalData data = (FSObjects.Flights.InternalData)broker.record[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // For AI operated flights that replace another flight (i.e. not DepartNow), we need to
            // update the replacing stbObject in the InternalData of the terminated flight.
            if (oldObjectId != 0
                && data.stbOperatedFlight == FSObjects.Flights.STB_OPERATED_TYPE.WARP_REPLACEMENT
                && _liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY) {

                if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewAiCreatedBySTB: STB AI #{0}# is a replacement for deleted AI #{1}#.", fsObjectId, oldObjectId)); }

                // Throws if the replaced flight is neither active nor recorded as terminated, so
                // callers need the replaced row to still exist.
                DataRow replacedFlight = FindReplacedFlight(oldObjectId, fsObjectId);

                //transfer info for replacement
                if (replacedFlight == null) {
                    throw new ArgumentException(String.Format("Could not find replaced flight #{0}# data, STB operated AI #{1}#", oldObjectId, fsObjectId));
                }

                FSObjects.Flights.InternalData adjustedData = (FSObjects.Flights.InternalData)replacedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                // Setting replacedBy on the replaced flight's internal data links the two records
                // in both directions, together with replaces on the new one.
                adjustedData.replacedBy = fsObjectId;
            }

            //
            //  If an arriving flight that has landed gets remissioned via FS (user driven) to be stbOperated,
            //  it will spawn initially on ground at its arrival location.
            //
            //  Request the automatic allocation of an arrival gate.
            //
            if (data.stbOperatedFlight == FSObjects.Flights.STB_OPERATED_TYPE.WARP_REPLACEMENT
             && data.normalisedDepartureState == FSObjects.Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED) {

                if (TraceLog.isActive) { TraceLog.Write("FSNewAiCreatedBySTB: AI created on ground.  Requesting gate."); }

                RequestFsStbFlightArrivalGate(fsObjectId);
            }

            // Prepare STB Record
            _aiAircraftCount++;
            // The id is recorded so that the generic new-flight callback for this same object is
            // ignored once in FSNewFlightCreated.
            _stbOperatedFlightIDs.Add(fsObjectId);
            SubscribeToAIUpdates(fsObjectId);

            uint scheduleId = data.scheduleId;
            // A predicted row keyed by the schedule id takes over this aircraft, so the board
            // keeps one row per schedule instead of adding a second.
            DataRow existingPrediction = _aiDataTable.Rows.Find(scheduleId);
            DataRow finalRecord;
            if (existingPrediction != null) {
                // If there was a prediction, transfer the STB_op data into that record only.
                UpdatePredictedStbOpFlight(existingPrediction, broker.record, fsObjectId);
                finalRecord = existingPrediction;
                // Later steps must read the prediction's internal data, since the broker record is
                // discarded on this path.
                data = (FSObjects.Flights.InternalData)finalRecord[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            } else {
                // Otherwise add the new record
                AddFlight(fsObjectId, broker.record, true);
                finalRecord = broker.record;
            }

            string callSign = (string)finalRecord[2];
            SetFsAiAtcData(fsObjectId, data.fsFlightNumber, callSign);

            switch (data.stbOperatedFlight) {
                case(FSObjects.Flights.STB_OPERATED_TYPE.WARP_REPLACEMENT): {
                    _stbWarpAircraft++;
                    if (TraceLog.isActive) { TraceLog.Write("< FSNewAiCreatedBySTB: Warp Replacement."); }
                    break;
                }
                case(FSObjects.Flights.STB_OPERATED_TYPE.APPROACH_NOW): {
                    _stbNowAircraft++;

                    Language.Dialogue(String.Format("Created STB Approach Now Flight {0}.", FormatFlightDescription(finalRecord)));

                    // In local mode, we simply delete the flight plan file.
                    if (!_fsIsRemote) {
                        // The flight plan file is keyed by scheduleDuplicateOf, not by the new
                        // object id.
                        string flightPlanPath = FSObjects.FlightPlanner.FormatFlightPlanPath(data.scheduleDuplicateOf);
                        if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewAiCreatedBySTB: Deleteing flight plan {0}", flightPlanPath)); }
                        File.Delete(flightPlanPath);
                    }

                    if (TraceLog.isActive) { TraceLog.Write("< FSNewAiCreatedBySTB: Approach Now"); }
                    break;
                }
                case(FSObjects.Flights.STB_OPERATED_TYPE.DEPART_NOW): {

                    string warning = null;

                    try {
                        // A failed automatic departure is reported to the user but still leaves
                        // the flight on the board as created.
                        DepartMaterialisedAiNow(fsObjectId, finalRecord);
                    }
                    catch (StbUserException ste) {
                        DisplayBoxMessage(String.Format("{0}: Unable to automatically depart flight {1}", _simLocalTimeHHMM, FormatFlightDescription(finalRecord)));
                        warning = ste.ToString();
                        if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewAiCreatedBySTB: {0}\n\n{1}", warning, ste.ToString())); }
                    }

                    string msg = String.Format("Created STB Depart Now Flight {0}.", FormatFlightDescription(finalRecord));
                    if (warning != null) {
                        msg = String.Format("{0}\n\nHowever an error occurred while trying to automatically depart the flight:\n\n{1}", msg, warning);
                    }
                    Language.Dialogue(msg);


                    if (TraceLog.isActive) { TraceLog.Write("< FSNewAiCreatedBySTB: Scheduled Depart Now"); }
                    break;
                }
            }
        }

        private DataRow FindReplacedFlight(uint replacedId, uint fsObjectId) {
            // The lookup is first by the replaced id as an active row key; terminated flights are
            // kept under a different id found through _terminatedArrivals.
            DataRow result = _aiDataTable.Rows.Find(replacedId);
            if (result == null) {
                // Calls that do not contain the 'replaced' flight's STB id or which
                // include a terminated STB flight's id on the assumption that it hasn't yet been
                // terminated need to be checked via the _terminatedArrivals dictionary.
                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.SUMMARY) return null;

                if (TraceLog.isActive) { TraceLog.Write(String.Format("FindReplacedFlight: Replaced flight #{0}# not found.  Checking terminated flights...", replacedId)); }

                uint terminatedId;
                if (!_terminatedArrivals.TryGetValue(replacedId, out terminatedId)) {
                    throw new ArgumentException(String.Format("Could not find replaced flight #{0}# id, STB operated AI #{1}#", replacedId, fsObjectId));
                }

                if (TraceLog.isActive) { TraceLog.Write(String.Format("FindReplacedFlight: Replaced flight #{0}# is terminated as #{1}#", replacedId, terminatedId)); }
                // This can still return null if the terminated row has since been removed.
                result = _aiDataTable.Rows.Find(terminatedId);
            }

            return result;
        }

        protected void FsStbOperatedArrivalGate(uint stbFlightId, string parking) {
            if (TraceLog.isActive) { TraceLog.Write(String.Format("> FsStbOperatedArrivalGate:  STB flight #{0}#, departure gate {1}.", stbFlightId, parking)); }

            DataRow operatedFlight = _aiDataTable.Rows.Find(stbFlightId);
            if (operatedFlight == null) {
                throw new ArgumentException(String.Format("FsStbOperatedArrivalGate:  Could not located STB AI #{0}#.", stbFlightId));
            }

            // Strip out any injected leading and trailing quotes (wrapper problem)
            parking = NormalizeParkingData(parking);
            // Column 10 holds this flight's parking, and column 11 of the replaced flight receives
            // the same value as its arrival gate below.
            operatedFlight[10] = parking;

            // Summary mode has no replaced arrival to update, so only the operated flight's own
            // gate is stored.
            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.SUMMARY) {
                if (TraceLog.isActive) { TraceLog.Write("< FsStbOperatedArrivalGate: Pilot Mode - no replaced arrival flight."); }
                return;
            }

            //set arrival gate for replaced flight
            FSObjects.Flights.InternalData data = (FSObjects.Flights.InternalData)operatedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            uint replacedId = data.replaces;

            if (replacedId == 0) {
                if (TraceLog.isActive) { TraceLog.Write(String.Format("< FsStbOperatedArrivalGate: Flight #{0}# is not a replacement for another flight, no previous arrival gate to set.", stbFlightId)); }
                return;
            }

            DataRow replacedFlight = FindReplacedFlight(replacedId, stbFlightId);
            if (replacedFlight == null) {
                throw new ArgumentException(String.Format("FsStbOperatedArrivalGate: Could not find replaced flight #{0}# data, STB operated AI #{1}#", replacedId, stbFlightId));
            }
            replacedFlight[11] = parking;

            if (TraceLog.isActive) { TraceLog.Write(String.Format("< FsStbOperatedArrivalGate: replaced flight #{0}# arrivale gate {1}.", replacedId, parking)); }
        }

        /// <summary>
        /// Called back when the simulator has create a new AI aircraft or a user change flight number (UUAP)
        /// </summary>
        /// <param name="fsObjectId"> FS object id of the new AI aircraft</param>
        /// <param name="aiData"> fixed data of the new AI aircraft</param>
        protected void FSNewFlightCreated(uint fsObjectId, ref FSObjects.Aircraft.AI_FIXED_DATA_GROUP aiData) {
            if (TraceLog.isActive) { TraceLog.Write(String.Format("> FSNewFlightCreated: Received Data for new AI aircraft id:#{0}#, details:{1}", fsObjectId, aiData)); }

            // Object id 1 is the user's own aircraft, which is never shown as traffic.
            if (fsObjectId == 1) {
                if (TraceLog.isActive) { TraceLog.Write("< FSNewFlightCreated: Received user aircraft object id, ignoring."); }
                return;
            }

            // The STB-created aircraft was already added by FsNewAICreatedByStb; removing its id
            // makes this skip happen only once per object.
            if (_stbOperatedFlightIDs.Contains(fsObjectId)) {
                _stbOperatedFlightIDs.Remove(fsObjectId);
                if (TraceLog.isActive) { TraceLog.Write(String.Format("< FSNewFlightCreated: Received STB Operated Flight #{0}#, ignoring. STBOperatedFlightIDs count {1}.", fsObjectId, _stbOperatedFlightIDs.Count)); }
                return;
            }

            if (aiData.departureIcao == "") {

                // UT2: In FS9 UT2 traffic flight.PFD file contains abs times but no schedule data.  When such a flight
                //      is loaded into the simulator, FS uses the current date/time as the abs time for 
                //      pre-board, estArrival and estDeparture.  We know such a file because there aren't any departure
                //      or arrival airports (they're empty zero length strings).  So make them the current
                //      airport and wait for the position update to fill in both the departure and arrival times.
                //      We also need to add it to a do not export list since user likely intends to replace with UT2 data
                //      at or before sim startup.

                if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewFlightCreated: Object #{0}# is parked without a schedule (UT2?)", fsObjectId)); }
                // With no schedule airports, the aircraft is placed at its current airport and
                // later position updates fill in the times.
                aiData.departureIcao = aiData.atIcao;
                // weekDay of int.MaxValue marks the flight as having no usable schedule, which
                // skips the schedule lookup below.
                aiData.weekDay = int.MaxValue;
                // Ids in _incompleteAI mark flights whose schedule data has to be completed later.
                _incompleteAI.Add(fsObjectId);
            }
            else if ((aiData.estArrival == 0) && (aiData.estDeparture == 0)) {
                aiData.weekDay = int.MaxValue;
                _incompleteAI.Add(fsObjectId);

                if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewFlightCreated: Object #{0}# is enroute without a schedule (UT2?)", fsObjectId)); }
            }

            //set aircraft object flags
            if (String.IsNullOrEmpty(aiData.departureIcao)) {
                if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewFlightCreated: Object #{0}# has null/empty departure airport.  Not subject to excluded airport processing.", fsObjectId)); }
            }
            else if (_excludedAirports.Contains(aiData.departureIcao)) {
                if (TraceLog.isActive) { TraceLog.Write(String.Format("< FSNewFlightCreated: Ignoring object #{0}# at excluded airport {1}", fsObjectId, aiData.departureIcao)); }
                // Excluded-airport flights return before the AI count or update subscription, so
                // they are never tracked.
                return;
            }

            //
            // Convert SimConnect char[] unicode strings to .NET strings and fold case may be.
            // We do this here so we only do it once rather than repeatedly in pre/postControlledAiReleaseReposition etc..
            // Moving it here also makes things simpler when we generate schedule associations in FindScheduleAtSelectedAirport().
            //
            aiData.aircraftTitle = FSObjects.Aircraft.NormaliseString(aiData.aircraftTitle);
            aiData.atcAirlineName = FSObjects.Aircraft.NormaliseString(aiData.atcAirlineName);

            // The count is raised only after every early return, so it tracks only aircraft that
            // reach the board.
            _aiAircraftCount++;
            if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewFlightCreated: Simulator ID #{0}#, active AI Aircraft count increased to {1}.", fsObjectId, _aiAircraftCount)); }
            SubscribeToAIUpdates(fsObjectId);

            FSObjects.FlightSchedule aiFlightSched = null;

            // If any of the following fails fallback to adding as a new flight
            bool foundSchedule = true;
            // If FindScheduleAtSelectedAirport reports failure it may still return a schedule from
            // the departure airport, and that schedule is still used for associations below.
            if (aiData.weekDay < int.MaxValue) {
                foundSchedule = FindScheduleAtSelectedAirport(ref aiData, out aiFlightSched);
                if (foundSchedule) {
                    // A row already predicted for this schedule absorbs the AI, and no new record
                    // is created.
                    if (HandleBglFlightAsPrediction(fsObjectId, ref aiData, aiFlightSched)) {
                        if (TraceLog.isActive) { TraceLog.Write("< FSNewFlightCreated:  Updated prediction."); }
                        return;
                    }
                }
            }

            // Determine if schedule is associated to another flight and adjust accordingly.
            // The schedule association can be to a terminated flight or to an active
            // STB-operated flight.
            uint scheduleAssocVal = 0;
            if (aiFlightSched != null) {
                if (_scheduleAssociations.TryGetValue(aiFlightSched.id, out scheduleAssocVal)) {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("FSNewFlightCreated: Schedule {0} is already associated with flight #{1}#", aiFlightSched.id, scheduleAssocVal));
                }
            }

            // Terminated flight may need to be reused if flight returns via a different object id
            // (as a result of flight control, repostioning with slew etc).
            if (scheduleAssocVal >= 4000000000u) {
                // Schedule is associated with a terminated flight (e.g. COMPLETED)

                DataRow terminatedFlight = _aiDataTable.Rows.Find(scheduleAssocVal);
                if (terminatedFlight != null) {
                    FSObjects.Flights.InternalData terminatedIntData = (FSObjects.Flights.InternalData)terminatedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                    switch (terminatedIntData.normalisedDepartureState) {
                        // Normally assigned to aircraft that have been released but remained on ground at schedule departure
                        // or aircraft in the final stages of departure.
                        case FSObjects.Flights.NORMALISED_DEPARTURE_STATE.DEPARTED:
                        case FSObjects.Flights.NORMALISED_DEPARTURE_STATE.ON_RUNWAY:
                        {
                            // The reused record is forced into the enroute and cruise states
                            // before ReactivateDeparture, because the remarks it builds read these
                            // states.
                            terminatedIntData.initialFsState = "enroute";
                            terminatedIntData.fsState = "enroute";
                            terminatedIntData.normalisedArrivalState = FSObjects.Flights.NORMALISED_ARRIVAL_STATE.ON_TIME;
                            terminatedIntData.normalisedDepartureState = FSObjects.Flights.NORMALISED_DEPARTURE_STATE.DEPARTED;
                            ReactivateDeparture(scheduleAssocVal, fsObjectId, terminatedFlight, terminatedIntData);
                            if (TraceLog.isActive) { TraceLog.Write("< FSNewFlightCreated: Reactivated Departure"); }
                            return;
                        }

                        // Camping, completed and unknown states are not revived; the AI falls
                        // through and is added as a schedule duplicate of the terminated flight.
                        case FSObjects.Flights.NORMALISED_DEPARTURE_STATE.WAIT_IN_LOUNGE:
                        default: {
                            if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewFlightCreated: SPOT Found an unexpected duplicate for terminated flight #{0}# associated with schedule {1} and new AI #{2}#.", scheduleAssocVal, aiFlightSched, fsObjectId)); }
                            break;
                        }
                    }
                } else {
                    if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewFlightCreated: SPOT Could not find flight record for terminated flight FsObjectID #{0}# associated with schedule {1} and new AI #{2}#.", scheduleAssocVal, aiFlightSched, fsObjectId)); }
                }
            } else if (scheduleAssocVal >= 2u && scheduleAssocVal <= 2999999999u) {
                // Schedule is associated with an STB-Operated active flight.

                DataRow terminatedFlight = _aiDataTable.Rows.Find(scheduleAssocVal);
                FSObjects.Flights.InternalData terminatedIntData = (FSObjects.Flights.InternalData)terminatedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                //Remission of STB flight if scheduled departure matches
                if (terminatedIntData.stbOperatedFlight == FSObjects.Flights.STB_OPERATED_TYPE.WARP_REPLACEMENT) {

                    RemissionStbOpFlight(scheduleAssocVal, terminatedFlight, terminatedIntData);
                    terminatedIntData.scheduleDuplicateOf = fsObjectId;

                    // set scheduleId to 0 so initial_departure doesn't complain about matching schedule
                    scheduleAssocVal = 0;
                    terminatedIntData.scheduleId = 0;

                    if (aiData.onGround == 0) {
                        if (TraceLog.isActive) { TraceLog.Write(String.Format("FSNewFlightCreated: increase departure time for stb duplicate #{0}# by 10 minutes.", fsObjectId)); }
                        // estDeparture is in seconds, so 600 moves an airborne duplicate's
                        // departure 10 minutes later.
                        aiData.estDeparture += 600; //add 10 minutes in sim to avoid conflict with arriving flight just below us
                    }
                }
            }

            // Add the new AI to the traffic board
            DataRow finalRecord = CreateFlightRecord(fsObjectId, ref aiData, aiFlightSched);
            // Zero here means either no schedule association or an STB flight that was just
            // remissioned; any other value marks this AI as a duplicate of the flight that already
            // holds the schedule.
            if (scheduleAssocVal == 0) {
                AddFlight(fsObjectId, finalRecord, true);
                if (TraceLog.isActive) { TraceLog.Write("< FSNewFlightCreated: Added new flight."); }
            } else {
                FSObjects.Flights.InternalData intData = (FSObjects.Flights.InternalData)finalRecord[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                // The association is read again by schedule id rather than from scheduleAssocVal;
                // this branch requires aiFlightSched to be non-null, which holds because
                // scheduleAssocVal only becomes non-zero through that lookup.
                intData.scheduleDuplicateOf = _scheduleAssociations[aiFlightSched.id];
                intData.scheduleId = 0;
                AddFlight(fsObjectId, finalRecord, false);
                if (TraceLog.isActive) { TraceLog.Write(String.Format("< AddFlight: Schedule {0} is already materialised in AI #{1}# while adding flight #{2}#.  The latter is marked as a schedule duplicate.", aiFlightSched.id, intData.scheduleDuplicateOf, fsObjectId)); }
            }
        }

        private void RemissionStbOpFlight(uint fsObjectId, DataRow flight, FSObjects.Flights.InternalData intData) {
            if (TraceLog.isActive) { TraceLog.Write(String.Format("> RemissionStbOpFlight: STB AI #{0}#, registration {1}, flight number {2}", fsObjectId, flight[15], intData.fsFlightNumber)); }
            // Note this method an other user interface processing such as found in AiCreatedBySTB()
            // MUST NOT contain any MessageBox statements as we're in an async SimConnect msg loop

            //FS will assign the same registration and flight number to an SBT_OPERATED_FLIGHT,
            //so we modify both.

            string registration = (string)flight[15];
            // Only registrations longer than two characters are changed; the last two characters
            // are swapped for random ones of the same kind so the duplicate differs from the
            // original.
            if (registration.Length > 2) {
                char c1 = registration[registration.Length - 2];
                c1 = SpinChar(c1);
                char c2 = registration[registration.Length - 1];
                c2 = SpinChar(c2);
                StringBuilder sb = new StringBuilder(registration);
                sb[registration.Length - 2] = c1;
                sb[registration.Length - 1] = c2;
                registration = sb.ToString();
                flight[15] = registration;

                if (TraceLog.isActive) { TraceLog.Write(String.Format("RemissionStbOpFlight: Changed registration to {0}", registration)); }

                // Object id zero has no simulator object to update, so only the board record
                // changes.
                if (fsObjectId > 0) {
                    SetFsAiRegistration(fsObjectId, registration);
                }
            }

            uint fsFlightNumber;
            // Non-numeric flight numbers are left unchanged.
            if (UInt32.TryParse(intData.fsFlightNumber, out fsFlightNumber)) {
                string airlineCode = "";
                string flightCode = (string)flight[5];

                // The airline code is whatever precedes the numeric part in the displayed code,
                // e.g. "XY123" with number "123" gives "XY"; without a match it stays empty.
                int index = flightCode.IndexOf(intData.fsFlightNumber);
                if (index > -1) {
                    airlineCode = flightCode.Substring(0, index);
                }

                // Adding 100 gives the duplicate a separate number, e.g. 123 becomes 223.
                fsFlightNumber += 100;
                intData.fsFlightNumber = fsFlightNumber.ToString();

                if (TraceLog.isActive) { TraceLog.Write(String.Format("RemissionStbOpFlight: Changed flight number to {0}", intData.fsFlightNumber)); }

                FSObjects.Aircraft.FLIGHT_TYPE flightType = (FSObjects.Aircraft.FLIGHT_TYPE)flight[35];
                flight[5] = FormatFlightCode(flightType, airlineCode, intData.fsFlightNumber);

                if (fsObjectId > 0) {
                    SetFsAiFlightNumber(fsObjectId, intData.fsFlightNumber);
                }
            }

            // The remissioned flight gives up its schedule association so that the new AI can
            // claim the schedule.
            if (intData.scheduleId != 0) {
                DeleteScheduleAssociation(intData.scheduleId, fsObjectId);
            }
            if (TraceLog.isActive) { TraceLog.Write("< RemissionStbOpFlight"); }
        }

        private char SpinChar(char value) {
            // Digits stay digits, letters stay letters, and every other character is kept as is.
            if (Char.IsDigit(value)) {
                int random = RandomNumbers.generator.Next(9);
                string c = random.ToString();
                return c[0];
            } else if (Char.IsLetter(value)) {
                return RandomNumbers.GetChar();
            } else {
                return value;
            }
        }

        private void ReactivateDeparture(uint terminatedId, uint fsObjectId, DataRow terminatedFlight, FSObjects.Flights.InternalData intData) {
            if (TraceLog.isActive) { TraceLog.Write(String.Format("ReactivateDeparture: Terminated ID {0} reactivated by AI ID #{1}#.", terminatedId, fsObjectId)); }

            // The terminated record's termination, landing and replacement fields are cleared so
            // that it behaves as a live departure again.
            intData.deletedByUser = false;
            intData.terminationAbsTime = 0;
            intData.arrivalParking = null;
            intData.arrivalParking = null;
            intData.delayedArrival = false;
            intData.deletedByFlightControl = false;
            intData.deletedByUser = false;
            // int.MaxValue and 255 act as the not-landed values for the landing time and weekday.
            intData.landedAtDaySeconds = int.MaxValue;
            intData.landedAtWeekDay = 255;
            intData.mimimumSeparationChecked = false;
            intData.replacedBy = 0;
            intData.replaces = 0;

            if (_liveSettings.foldToUpperCase) {
                terminatedFlight[23] = TranslateFSState(intData.fsState).ToUpper();
            }
            else {
                terminatedFlight[23] = TranslateFSState(intData.fsState);
            }

            SetDepartureRemark(terminatedFlight, intData, intData.normalisedDepartureState);
            SetArrivalRemark(terminatedFlight, intData, intData.normalisedArrivalState);

            // Airport counts are raised again because the reactivated flight is once more active.
            IncreaseAirportCounts(terminatedFlight);

            // The row is rekeyed from the terminated id to the new object id, so later lookups by
            // the old id fail.
            ChangeObjectId(terminatedFlight, terminatedId, fsObjectId, true);
        }

        #endregion FS Callbacks - Simulator <-> STB
    }
}
