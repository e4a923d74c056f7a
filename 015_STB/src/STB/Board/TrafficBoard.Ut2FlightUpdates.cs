/*
 * Connects the board to UT2 AI traffic data and folds it into the flight table. ConfigureUt2Server
 * wires broker events and two BackgroundWorkers, and runs the UT2 service manager on its own
 * thread. A self-restarting watchdog polls that service's state every ten seconds. The cache
 * agent's DoWork fetches flight groups from the UT2 SQLite database for simulator objects not yet
 * cached and drops entries UT2 no longer reports. Its completion handler then resolves incomplete
 * board rows against the cache, either by merging them into predicted schedule rows or by tracking
 * which object owns each schedule id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using ExternalSharing;
using STB.Simulator;
using static STB.Board.StbSimConnect;
using STB.Utilities;
using STB.Messages;
using System.ServiceModel;
using STB.Ut2Interface;
using STB.Ut2SqliteApi;
using FSObjects;
using STB.FsRadio;


namespace STB.Board {
    public abstract partial class TrafficBoard : System.Windows.Forms.Form {

        #region UT2
        /// <summary>
        /// Subscribes the broker, cache agent and watchdog handlers, then starts the watchdog and
        /// the service thread. Handlers are attached before either worker is started so no
        /// completion is missed.
        /// </summary>
        private void ConfigureUt2Server() {

            if (TraceLog.isActive)
                TraceLog.Write("> ConfigureUt2Server()");

            // Gives the broker a reference back to this form before any of its events are
            // subscribed.
            _broker.trafficBoard = this;
            _broker.AiDataAvailableEvent += new Ut2StbBroker.Ut2AiEventHandler(Ut2AiDataAvailable);
            _broker.ReportMessageEvent += new Ut2StbBroker.Ut2MessageHandler(ReportMessage);
            _broker.AiDataDroppedEvent += new Ut2StbBroker.Ut2AiEventHandler(Ut2AiDataDropped);

            // The cache agent is only wired here and is not started. DoWork fills _ut2Cache off
            // the UI thread, and RunWorkerCompleted applies the results to the board.
            _ut2CacheAgent.DoWork += new DoWorkEventHandler(Ut2CacheAgent_DoWork);
            _ut2CacheAgent.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Ut2CacheAgent_WorkComplete);

            ReportTraceMsgEvent += new StringEventHandler(ReportTraceMsg);

            // The watchdog is started immediately. Its first completion comes after the 10 second
            // sleep in watchDog_DoWork, and that completion reads _ut2ServiceManager, which is
            // assigned a few lines below.
            _watchDog.DoWork += new DoWorkEventHandler(watchDog_DoWork);
            _watchDog.RunWorkerCompleted += new RunWorkerCompletedEventHandler(watchDog_WorkComplete);
            _watchDog.RunWorkerAsync();

            _ut2ServiceManager = new Ut2ServiceManager();

            // The service manager's Start runs on a dedicated thread. IsBackground means this
            // thread does not keep the process alive when the form closes.
            ThreadStart threadDelegate = new ThreadStart(_ut2ServiceManager.Start);
            _ut2ServerThread = new Thread(threadDelegate);
            _ut2ServerThread.IsBackground = true;
            _ut2ServerThread.Name = "STB UT2 Transmission Server";
            _ut2ServerThread.Start();

            if (TraceLog.isActive)
                TraceLog.Write("< ConfigureUt2Server()");
        }

        /// <summary>
        /// The watchdog's timer. Sleeping inside DoWork keeps the wait off the UI thread, and the
        /// real check happens in the completion handler.
        /// </summary>
        private void watchDog_DoWork(object sender, DoWorkEventArgs e){
            Thread.Sleep(10000);
        }

        /// <summary>
        /// Runs each time the 10 second sleep ends and restarts the watchdog at the end, which
        /// makes a polling loop. An exception from DoWork is rethrown here, because
        /// BackgroundWorker only reports it through e.Error.
        /// </summary>
        private void watchDog_WorkComplete(object sender, RunWorkerCompletedEventArgs e){

            if (e.Error != null) {

                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("Watchdog_WorkComplete: Exception from background thread: {0}", e.Error));

                throw e.Error;
            }

            // The current state is compared with _ut2ComState, the state last shown to the user.
            CommunicationState ut2State = _ut2ServiceManager.ReportState();

            if (TraceLog.isActive)
                TraceLog.Write(String.Format("Watchdog reports the UT2 service state is now:{0}, previous:{1}", ut2State, _ut2ComState));

            // A box message is shown only when the state changes and UT2 is enabled. _ut2ComState
            // is updated only in that case, so a change made while UT2 is disabled is announced
            // once it is enabled.
            if (ut2State != _ut2ComState && _liveSettings.ut2Enabled){
                String prefix = _simLocalTimeHHMM;
                // A space is added only when a simulator time exists, so the message does not
                // start with a stray space.
                if (!String.IsNullOrEmpty(prefix))
                    prefix += " ";

                DisplayBoxMessage(String.Format("{0}Watchdog reports the UT2 service state is now: {1}", prefix, ut2State));
                _ut2ComState = ut2State;
            }

            // Restarting from the completion handler is allowed because IsBusy is already false at
            // this point. Without this call the watchdog would stop after one check.
            _watchDog.RunWorkerAsync();
        }


        /// <summary>
        /// Runs on a worker thread. It records every object id UT2 currently reports and queries
        /// the database only for ids that have no cache key. Ids whose value was set to null by the
        /// completion handler still have a key, so they are not fetched again.
        /// </summary>
        private void Ut2CacheAgent_DoWork(object sender, DoWorkEventArgs e) {
            if (TraceLog.isActive)
                ReportTraceMsg(String.Format("Ut2CacheAgent_DoWork: Started on thread {4}.  Ut2 Airborne Flight {0}, Ut2 Ground Flights {1}, Weekly Slider {2}, Daily Slider {3}.",
                                _broker.ut2RuntimeData.InAir.Count,
                                _broker.ut2RuntimeData.OnGround.Count,
                                _broker.ut2RuntimeData.WeeklyTrafficDensity,
                                _broker.ut2RuntimeData.DailyTrafficDensity,
                                AppDomain.GetCurrentThreadId()));


            // With no database the whole batch is dropped, including the expiry pass at the end.
            if (_ut2Database == null) {
                if (TraceLog.isActive)
                    ReportTraceMsg("Ut2CacheAgent_DoWork: UT2 Database not available, run time data from UT2 discarded.");

                return;
            }


            // Collects every id UT2 reports this round, airborne and ground.
            // DeCacheExpiredUt2Flights uses it to decide which cache entries survive.
            List<uint> simUt2ObjectIds = new List<uint>();

            foreach (PlaneInfo pi in _broker.ut2RuntimeData.InAir) {
                simUt2ObjectIds.Add(pi.FSXObjectID);
                if (!_ut2Cache.ContainsKey(pi.FSXObjectID)) {
                    if (TraceLog.isActive)
                        ReportTraceMsg(String.Format("Ut2CacheAgent_DoWork: Getting data for UT2 Airborne flightData fsObjectId #{0}#, db id {1} from SQLite.", pi.FSXObjectID, pi.DBFlightID));

                    Ut2Ai.FlightGroup flightGroup;
                    // A NullReferenceException from the lookup is treated as the database being
                    // unavailable. The method returns at once, so ids later in the batch are not
                    // fetched and no expiry pass runs.
                    try {
                        flightGroup = _ut2Database.GetAirbourneGroup(pi);
                    }
                    catch (NullReferenceException nre) {
                        if (TraceLog.isActive)
                            ReportTraceMsg(String.Format("Ut2CacheAgent_DoWork: UT2 Database not available, run time data from UT2 discarded. {0}", nre.ToString()));

                        return;
                    }

                    if (TraceLog.isActive)
                        ReportTraceMsg(String.Format("Ut2CacheAgent_DoWork: Adding fsObjectId:#{0}# to cache, {1}", pi.FSXObjectID, flightGroup));

                    _ut2Cache.Add(pi.FSXObjectID, flightGroup);
                }
            }


            foreach (PlaneInfo pi in _broker.ut2RuntimeData.OnGround) {
                simUt2ObjectIds.Add(pi.FSXObjectID);
                if (!_ut2Cache.ContainsKey(pi.FSXObjectID)) {
                    if (TraceLog.isActive)
                        ReportTraceMsg(String.Format("Ut2CacheAgent_DoWork: Received UT2 Ground data for AI #{0}#, dbId {1}, PrevDbId:{2}, NextDbId:{3}", pi.FSXObjectID, pi.DBFlightID, pi.PrevDBFlightID, pi.NextDBFlightID));

                    // For ground flightData, the Ut2 id can be associated with the back or front of activity cycle.
                    // Grab the front.

                    pi.DBFlightID = pi.NextDBFlightID;

                    Ut2Ai.FlightGroup flightGroup;
                    try {
                        flightGroup = _ut2Database.GetGroundGroup(pi);
                    }
                    catch (NullReferenceException nre) {
                        if (TraceLog.isActive)
                            ReportTraceMsg(String.Format("Ut2CacheAgent_DoWork: UT2 Database not available, run time data from UT2 discarded. {0}", nre.ToString()));

                        return;
                    }

                    if (TraceLog.isActive)
                        ReportTraceMsg(String.Format("Ut2CacheAgent_DoWork: Adding fsObjectId:#{0}# to cache, {1}", pi.FSXObjectID, flightGroup));

                    _ut2Cache.Add(pi.FSXObjectID, flightGroup);
                }
            }

            // Runs only after both loops, so ids reported in either list this round are kept.
            DeCacheExpiredUt2Flights(simUt2ObjectIds);

        }

        /// <summary>
        /// Removes cached ids that UT2 no longer reports. For example, if ids 10, 11 and 12 are
        /// reported and the cache holds 10 and 13, only 13 is removed. The ids are gathered first
        /// because removing from a Dictionary while enumerating its Keys throws
        /// InvalidOperationException.
        /// </summary>
        private void DeCacheExpiredUt2Flights(List<uint> simUt2ObjectIds){
            List<uint> removableObjectIds = new List<uint>();

            foreach (uint cachedObjectId in _ut2Cache.Keys) {
                // List.Contains is a linear search, so this pass costs cache size times reported
                // count.
                if(!simUt2ObjectIds.Contains(cachedObjectId)){
                    removableObjectIds.Add(cachedObjectId);
                }
            }

            foreach (uint removableObjectId in removableObjectIds) {
                if (TraceLog.isActive)
                    ReportTraceMsg(String.Format("DeCacheExpiredUt2Flights: Removing flightData {0} from STB UT2 cache as it is no longer referenced by ut2", removableObjectId));

                _ut2Cache.Remove(removableObjectId);
            }
        }


        /// <summary>
        /// Runs on the thread whose synchronization context BackgroundWorker captured when
        /// RunWorkerAsync was called. It edits the board's DataTable, displays messages and may
        /// rerun predictions. The scroll positions of both views are recorded first and restored
        /// last, so the row changes do not move the user's view.
        /// </summary>
        private void Ut2CacheAgent_WorkComplete(object sender, RunWorkerCompletedEventArgs e){

            if (e.Error != null) {

                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("Ut2CacheAgent_WorkComplete: Exception from background thread: {0}", e.Error));

                throw e.Error;
            }

            ScrollManagers sm = new ScrollManagers(new FlightScrollManager(_upperView), new FlightScrollManager(_lowerView));
            sm.RecordScrollPosition();

            if (TraceLog.isActive)
                TraceLog.Write(String.Format("Ut2CacheAgent_WorkComplete: Updating incomplete flightData on the board, threadId {0}.", Thread.CurrentThread.ManagedThreadId));

            List<uint> resolvedFlightIds = new List<uint>();

            // Each incomplete AI id is resolved only when the cache holds its group and its row is
            // still on the board. All other ids stay in _incompleteAI for a later round.
            foreach (uint fsObjectId in _incompleteAI) {
                Ut2Ai.FlightGroup ut2FlightData;

                if (_ut2Cache.TryGetValue(fsObjectId, out ut2FlightData)) {

                    // A lookup error is shown once and then cleared, so the same group does not
                    // repeat it in later rounds.
                    if (ut2FlightData.errorMsg != null){
                        String msg = String.Format("{0} An error occurred obtaining information from UT2 about simulator Object ID {1}.  Scheduling information may be inaccurate.  The error is: {2}", _simLocalTimeHHMM, fsObjectId, ut2FlightData.errorMsg);
                        DisplayBoxMessage(msg);
                        ut2FlightData.ClearErrorMsg();
                    }

                    DataRow incompleteFlight = _aiDataTable.Rows.Find(fsObjectId);
                    if (incompleteFlight == null) {
                        if (TraceLog.isActive)
                            TraceLog.Write(String.Format("Ut2CacheAgent_WorkComplete: SPOT Ut2Flight #{0}# not found on the board.", fsObjectId));
                    }
                    else {
                        UpdateUt2FlightOnStb(fsObjectId, incompleteFlight, ut2FlightData);
                        resolvedFlightIds.Add(fsObjectId);
                        // The key is kept but its value is nulled. DoWork checks only ContainsKey,
                        // so the id is not fetched again while UT2 keeps reporting it.
                        _ut2Cache[fsObjectId] = null;
                    }
                }
                else {
                    if (TraceLog.isActive)
                        TraceLog.Write(String.Format("Ut2CacheAgent_WorkComplete: Flight #{0}# is incomplete and not available from UT2 cache.", fsObjectId));
                }
            }


            // Resolved ids are removed after the loop because _incompleteAI is being enumerated
            // above.
            foreach (uint fsObjectId in resolvedFlightIds) {
                _incompleteAI.Remove(fsObjectId);
                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("Ut2CacheAgent_WorkComplete: AI #{0}# has a complete schedule.  Removed from incomplete list.", fsObjectId));
            }


            // A change in either UT2 density slider updates the stored traffic settings and their
            // display. Predictions are rebuilt only in predictions mode while the simulator is
            // flying.
            if (_broker.ut2RuntimeData.DailyTrafficDensity != _simTrafficSettings.ut2Daily || _broker.ut2RuntimeData.WeeklyTrafficDensity != _simTrafficSettings.ut2Weekly) {
                if (TraceLog.isActive)
                    TraceLog.Write("Ut2CacheAgent_WorkComplete: UT2 Traffic sliders have changed value.");
                _simTrafficSettings.SetUt2Values(_broker.ut2RuntimeData.WeeklyTrafficDensity, _broker.ut2RuntimeData.DailyTrafficDensity);
                DisplayTrafficSettings();

                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _fsConnectionState == FS_CONNECTION_STATE.SIMULATOR_FLYING) {
                    PredictFlights(null);
                }
            }

            if (TraceLog.isActive)
                TraceLog.Write("Ut2CacheAgent_WorkComplete: Marking UT2 Flight Data as consumed.");
            // Called after every round, whether or not any flight was resolved.
            _broker.Clear();

            // Clearing the cache on disconnect means any later round fetches each reported id
            // again.
            if (_fsConnectionState == FS_CONNECTION_STATE.DISCONNECTED) {
                _ut2Cache.Clear();
                if (TraceLog.isActive)
                    TraceLog.Write("Ut2CacheAgent_WorkComplete: Cleared UT2Cache as board is now disconnected.");
            }

            sm.RecoverScrollPosition();
        }

        /// <summary>
        /// Picks airborne or ground data from the group, then maps the database flight id into the
        /// schedule id space. That id decides between four outcomes: merge into a predicted row,
        /// reactivate an original flight, treat the flight as a duplicate, or claim the schedule
        /// for this object.
        /// </summary>
        private void UpdateUt2FlightOnStb(uint fsObjectId, DataRow incompleteFlight, Ut2Ai.FlightGroup ut2FlightGroup){
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("> UpdateUt2FlightOnStb: Updating flight #{0}# from the UT2 cache.", fsObjectId));
            Flights.InternalData incompleteFlightIntData = (Flights.InternalData)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            PlaneInfo ut2FlightData = null;

            if (ut2FlightGroup.IsAsleep){
                ut2FlightData = SelectUt2OnGroundData(fsObjectId, incompleteFlight, incompleteFlightIntData, ut2FlightGroup);
            }
            else{
                ut2FlightData = SelectUt2AirbourneData(fsObjectId, incompleteFlight, incompleteFlightIntData, ut2FlightGroup);
            }

            // With no usable data, or a database id of -1, the row is completed without any
            // schedule matching or association.
            if (ut2FlightData == null || ut2FlightData.DBFlightID == -1) {
                UpdateIncompleteFlight(fsObjectId, incompleteFlight, incompleteFlightIntData, ut2FlightData);
                if (TraceLog.isActive)
                    TraceLog.Write("< UpdateUt2FlightOnStb (UpdateIncompleteFlight)");
                return;
            }

            Ut2SqliteData.ID_MAP idMap = _ut2Database.GetScheduleIdMap(ut2FlightData.DBPath);

            // The schedule id is the database id offset by the start of that database's id range.
            // For example, with start 1000 and end 1999, database id 25 gives 1025, while database
            // id 1200 gives 2200, which is past the end and throws below.
            uint planId = (uint)ut2FlightData.DBFlightID + idMap.start;

            if (planId > idMap.end) {
                String msg = "UpdateUt2FlightOnStb: UT2 dbId {0} exceeds permitted range {1}-{2} in database {3}.";
                throw new InvalidOperationException(String.Format(msg, ut2FlightData.DBFlightID, idMap.start, idMap.end, ut2FlightData.DBPath));
            }


            if (TraceLog.isActive)
                TraceLog.Write(String.Format("UpdateUt2FlightOnStb: Searching for predicted flight using ut2 dbId {0}, schedule id {1} from database {2}", ut2FlightData.DBFlightID, planId, ut2FlightData.DBPath));

            // Finding a row by this schedule id means a predicted row for the same flight already
            // exists, so the incomplete row is merged into it.
            DataRow predictedFlight = _aiDataTable.Rows.Find(planId);

            if (predictedFlight != null) {
                UpdatePredictedUt2Flight(fsObjectId, ut2FlightData, incompleteFlight, predictedFlight, planId);
                if (TraceLog.isActive)
                    TraceLog.Write("< UpdateUt2FlightOnStb (UpdatePredictedUt2Flight)");
                return;
            }


            uint originalFlightId;
            // _scheduleAssociations records which object id already owns a schedule id. A hit
            // means another board flight is using the same schedule.
            if (_scheduleAssociations.TryGetValue(planId, out originalFlightId)) {
                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("UpdateUt2FlightOnStb: AI #{0}# is a duplicate of #{1}# using schedule {2}.", fsObjectId, originalFlightId, planId));

                DataRow firstStbFlight = _aiDataTable.Rows.Find(originalFlightId);
                Flights.InternalData firstStbFlightIntData = (Flights.InternalData)firstStbFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                // An owner id at or above 4000000000 takes the incomplete row's simulator and
                // normalised states. The incomplete row is then deleted, with its airport counts
                // reduced first, and the owner is reactivated under the new object id.
                if (originalFlightId >= 4000000000){
                    firstStbFlightIntData.initialFsState = incompleteFlightIntData.initialFsState;
                    firstStbFlightIntData.fsState = incompleteFlightIntData.fsState;
                    firstStbFlightIntData.normalisedArrivalState = incompleteFlightIntData.normalisedArrivalState;
                    firstStbFlightIntData.normalisedDepartureState = incompleteFlightIntData.normalisedDepartureState;

                    DecreaseAirportCounts(incompleteFlight);
                    RemoveFlight(fsObjectId, incompleteFlight, incompleteFlightIntData);

                    ReactivateDeparture(originalFlightId, fsObjectId, firstStbFlight, firstStbFlightIntData);

                    if (TraceLog.isActive)
                        TraceLog.Write(String.Format("< UpdateUt2FlightOnStb: Reactivated terminated flight {0}, setting to departure state {1}, arrival state {2}.  Incomplete flight {3} deleted.", originalFlightId, incompleteFlightIntData.normalisedDepartureState, incompleteFlightIntData.normalisedArrivalState, fsObjectId));
                    return;
                }

                // If the original flight is still at the gate, it loses the association and is set
                // Not In Service. Control then falls through to the end, where this object is
                // completed and takes over the schedule.
                if (AtDepartureGate(firstStbFlightIntData.normalisedDepartureState)){
                    if (TraceLog.isActive)
                        TraceLog.Write(String.Format("UpdateUt2FlightOnStb: Original AI is parked, duplicate is {0},{1}.  Setting original to Not In Service, as UT2 has abandoned it and removing schedule association.", incompleteFlightIntData.normalisedDepartureState, incompleteFlightIntData.fsState));

                    _scheduleAssociations.Remove(planId);
                    SetNotInService(firstStbFlight, firstStbFlightIntData);
                }
                else {
                    // If the new object is at the gate while the original has departed, the new
                    // object is set Not In Service and no association is made.
                    if (AtDepartureGate(incompleteFlightIntData.normalisedDepartureState) && firstStbFlightIntData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.DEPARTED){
                        if (TraceLog.isActive)
                            TraceLog.Write("UpdateUt2FlightOnStb: New AI is parked.  Setting to Not In Service, as UT2 has abandoned it and removing schedule association.");
                        SetNotInService(incompleteFlight, incompleteFlightIntData);
                        return;
                    }

                    // Otherwise the row is marked as a duplicate of the original and its schedule
                    // id is zeroed. It is completed without taking the schedule from its owner.
                    incompleteFlightIntData.scheduleDuplicateOf = originalFlightId;
                    incompleteFlightIntData.scheduleId = 0;

                    UpdateIncompleteFlight(fsObjectId, incompleteFlight, incompleteFlightIntData, ut2FlightData);
                    if (TraceLog.isActive)
                        TraceLog.Write(String.Format("< UpdateUt2FlightOnStb: SPOT unexpected duplicate.", firstStbFlightIntData.normalisedDepartureState));
                    return;
                }
            }

            // Reached when no owner exists, or after an owner at the gate was released. This
            // object becomes the schedule's owner.
            UpdateIncompleteFlight(fsObjectId, incompleteFlight, incompleteFlightIntData, ut2FlightData);
            CreateScheduleAssociation(planId, fsObjectId);

            if (TraceLog.isActive)
                TraceLog.Write("< UpdateUt2FlightOnStb");
        }

        /// <summary>
        /// Scheduled, Taxi and Closed count as at the gate. Every other departure state, including
        /// Departed, does not.
        /// </summary>
        private bool AtDepartureGate(Flights.NORMALISED_DEPARTURE_STATE depState){
            switch (depState){
                case Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED:
                case Flights.NORMALISED_DEPARTURE_STATE.TAXI:
                case Flights.NORMALISED_DEPARTURE_STATE.CLOSED:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Compares the predicted row with a completed row, column by column. The checked columns
        /// are callsign, airline, flight number, three airport fields, airline ICAO, arrival and
        /// departure times, flight type and the previous and next ids. A mismatch throws
        /// ArgumentException when reportValidationExceptions is set and is otherwise written to the
        /// trace log. The only caller shown runs it only while tracing is active.
        /// </summary>
        private void VerifyUt2Prediction(uint fsObjectId, DataRow predictedFlight, DataRow completedFlight){
            string callsignA = (string)predictedFlight[2];
            string callsignCB = (string)completedFlight[2];
            if (callsignA != callsignCB){
                string message = String.Format("Mismatch between Predicted callsign {0} and Completed value {1} for AI #{2}#.", callsignA, callsignCB, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            string airlineA = (string)predictedFlight[3];
            string airlineCB = (string)completedFlight[3];
            if (airlineA != airlineCB){
                string message = String.Format("Mismatch between Predicted airline {0} and Completed value {1} for AI #{2}#.", airlineA, airlineCB, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            string flightNoA = (string)predictedFlight[5];
            string flightNoCB = (string)completedFlight[5];
            if (flightNoA != flightNoCB){
                string message = String.Format("Mismatch between Predicted flight number {0} and Completed value {1} for AI #{2}#.", flightNoA, flightNoCB, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            string depAptA = (string)predictedFlight[15];
            string depAptCB = (string)completedFlight[15];
            if (depAptA != depAptCB){
                string message = String.Format("Mismatch between Predicted airline {0} and Completed value {1} for AI #{2}#.", depAptA, depAptCB, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            string arrAptA = (string)predictedFlight[17];
            string arrAptCB = (string)completedFlight[17];
            if (arrAptA != arrAptCB){
                string message = String.Format("Mismatch between Predicted airline {0} and Completed value {1} for AI #{2}#.", arrAptA, arrAptCB, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            string icaoA = (string)predictedFlight[18];
            string icaoCB = (string)completedFlight[18];
            if (icaoA != icaoCB){
                string message = String.Format("Mismatch between Predicted airline {0} and Completed value {1} for AI #{2}#.", icaoA, icaoCB, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            string airlineIcaoA = (string)predictedFlight[25];
            string airlineIcaoCB = (string)completedFlight[25];
            if (airlineIcaoA != airlineIcaoCB){
                string message = String.Format("Mismatch between Predicted airline {0} and Completed value {1} for AI #{2}#.", airlineIcaoA, airlineIcaoCB, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            // Times match within 300 either side of the prediction. For example, a predicted 36000
            // gives a window from 35700 to 36300, so 36350 is reported as a mismatch.
            uint arrTimeA = (uint)predictedFlight[19] - 300;
            uint arrTimeB = arrTimeA + 600;
            uint arrTimeCB = (uint)completedFlight[19];
            if (arrTimeCB < arrTimeA || arrTimeCB > arrTimeB){
                // The message adds the 300 back so that it shows the predicted value, not the
                // lower bound of the window.
                string message = String.Format("Mismatch between Predicted arrival time {0} and Completed value {1} for AI #{2}#.", (arrTimeA + 300), arrTimeCB, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            uint depTimeA = (uint)predictedFlight[20] - 300;
            uint depTimeB = depTimeA + 600;
            uint depTimeCB = (uint)completedFlight[20];
            if (depTimeCB < depTimeA || depTimeCB > depTimeB){
                string message = String.Format("Mismatch between Predicted departure time {0} and Completed value {1} for AI #{2}#.", (depTimeA + 300), depTimeCB, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            Flights.InternalData predictedFlightIntData = (Flights.InternalData)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            Flights.InternalData completedFlightIntData = (Flights.InternalData)completedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            if (predictedFlightIntData.flightType != completedFlightIntData.flightType){
                string message = String.Format("Mismatch between Predicted flight type {0} and Completed value {1} for AI #{2}#.", predictedFlightIntData.flightType, completedFlightIntData.flightType, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            if (predictedFlightIntData.prevUT2DbId != completedFlightIntData.prevUT2DbId){
                string message = String.Format("Mismatch between Predicted flight previous ut2 id {0} and Completed value {1} for AI #{2}#.", predictedFlightIntData.prevUT2DbId, completedFlightIntData.prevUT2DbId, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }

            if (predictedFlightIntData.nextUT2DbId != completedFlightIntData.nextUT2DbId){
                string message = String.Format("Mismatch between Predicted flight next ut2 id {0} and Completed value {1} for AI #{2}#.", predictedFlightIntData.nextUT2DbId, completedFlightIntData.nextUT2DbId, fsObjectId);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else{
                    TraceLog.Write("VerifyUt2Prediction: " + message);
                }
            }
        }


        /// <summary>
        /// Merges a completed AI object into the row predicted for its schedule id. The incomplete
        /// row's data is copied into the predicted row and the incomplete row is removed. The
        /// predicted row is then rekeyed to the real object id and given a fresh preboard time.
        /// </summary>
        private void UpdatePredictedUt2Flight(uint fsObjectId, PlaneInfo ut2FlightData, DataRow incompleteFlight, DataRow predictedFlight, uint planId){
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("> UpdatePredictdUt2Flight: Updating predicted flight schedule id {0} using AI flight #{1}#.", planId, fsObjectId));

            Flights.InternalData internalData;

            if (incompleteFlight != null){
                internalData = (Flights.InternalData)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("UpdatePredictedUt2Flight: UT2 db id {0} is predicted.  Deleting incomplete flight #{1}#., updating predicted flight {2}.", ut2FlightData.DBFlightID, fsObjectId, planId));

                // Under tracing, the prediction is checked against a copy. The row's values and
                // internal data are cloned and completed with UpdateIncompleteFlight, so the real
                // incomplete row is left unchanged by the check.
                if (TraceLog.isActive){
                    VerifyIncompleteFlight(fsObjectId, incompleteFlight, ut2FlightData);
                    DataRow copiedFlight = _aiDataTable.NewRow();
                    copiedFlight.ItemArray = (object[])incompleteFlight.ItemArray.Clone();
                    Flights.InternalData copiedFlightIntData = internalData.Clone();
                    copiedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = copiedFlightIntData;
                    UpdateIncompleteFlight(fsObjectId, copiedFlight, copiedFlightIntData, ut2FlightData);
                    VerifyUt2Prediction(fsObjectId, predictedFlight, copiedFlight);
                }

                // Departed-at data is set before CopyFlight, so the predicted row receives it in
                // the copy.
                SetDepartedAtData(fsObjectId, incompleteFlight, internalData);

                CopyFlight(incompleteFlight, predictedFlight);

                // The incomplete row is removed only after its data has been copied into the
                // predicted row.
                RemoveFlight(fsObjectId, incompleteFlight, internalData);
            }


            uint oldObjectId = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
            // The predicted row was keyed by its placeholder id. Here it takes the simulator
            // object id, so later lookups by object id find it.
            ChangeObjectId(predictedFlight, oldObjectId, fsObjectId, false);

            string depApt = (string)predictedFlight[18];
            FSObjects.Airport depAirport = _cacheManager.airports.Get(depApt, false);

            string arrApt = (string)predictedFlight[17];
            FSObjects.Airport arrAirport = _cacheManager.airports.Get(arrApt, false);

            uint depTime = (uint)predictedFlight[20];

            // The internal data is read again from the predicted row, because the variable still
            // refers to the removed incomplete row's data.
            internalData = (Flights.InternalData)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // The preboard time is computed as a BGL schedule from the predicted departure time
            // and the two airports looked up in the cache.
            internalData.preBoardStartAbsTime = CalcPreboardTime(fsObjectId, Flights.SCHEDULE_TYPE.BGL, depTime, depAirport, arrAirport);

            if (TraceLog.isActive)
                TraceLog.Write("< UpdatePredictedUt2Flight");
        }





        /// <summary>
        /// Sets departed-at data once for a flight in the Departed state. Int32.MaxValue in
        /// departedAtDaySeconds marks that this has not been done yet, and any other value means it
        /// is already set.
        /// </summary>
        private void SetDepartedAtData(uint fsObjectId, DataRow flight, Flights.InternalData intData){
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("> SetDepartedAtData: departed at values for flight #{0}#?", fsObjectId));

            if (intData.departedAtDaySeconds != Int32.MaxValue){
                if (TraceLog.isActive)
                    TraceLog.Write("SetDepartedAtData: < Already departed.");
                return;
            }

            if (intData.normalisedDepartureState != Flights.NORMALISED_DEPARTURE_STATE.DEPARTED && intData.normalisedDepartureState != Flights.NORMALISED_DEPARTURE_STATE.DEPARTED) {
                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("SetDepartedAtData: < Not in departed state ({0}.", intData.normalisedDepartureState));

                return;
            }


            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SetDepartedAtData: Setting departed at values for flight #{0}#", fsObjectId));

            // The departure state is reset to NO_VALUE before SetDepartedRemark writes the
            // departed remark for the row.
            intData.normalisedDepartureState = Flights.NORMALISED_DEPARTURE_STATE.NO_VALUE;
            SetDepartedRemark(flight, intData);
        }
    }
        #endregion

}
