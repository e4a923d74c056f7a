using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using static FSObjects.Aircraft;
#if FSX
using Microsoft.FlightSimulator.SimConnect;
#else
using LockheedMartin.Prepar3D.SimConnect;
#endif

using STB.Messages;
using STB.Utilities;
using STB.Board;
using static STB.Board.StbSimConnect;

namespace STB.SimConnectWrapper
{
#if FSX_XPACK
    public sealed class SimConnectWrapperFsxXPack : TrafficBoard
#elif FSX_SP1
    public sealed class SimConnectWrapperFsxSp1 : TrafficBoard
#elif FSX_RTM
    public sealed class SimConnectWrapperFsxRtm : TrafficBoard
#else
    public sealed class SimConnectWrapper_P3D_V2 : TrafficBoard
#endif
    {
        /// <summary>
        /// Window message id that SimConnect posts to this form when data is waiting. It must be
        /// the same value that MakeFsConnection passes to the SimConnect constructor, or DefWndProc
        /// never sees the messages.
        /// </summary>
        private const int WM_USER_SIMCONNECT = 0x0400 + 2;
        private SimConnect _simconnect;
    
#if FSX_XPACK
        public SimConnectWrapperFsxXPack() : base()
#elif FSX_SP1
        public SimConnectWrapperFsxSp1() : base()
#elif FSX_RTM
        public SimConnectWrapperFsxRtm() : base()
#else
        public SimConnectWrapper_P3D_V2() : base()
#endif
        {        
        }

        #region SimConnect Send Message to Server

        /// <summary>
        /// All SimConnect traffic reaches the client through this window message. ReceiveMessage
        /// raises the OnRecv handlers on the UI thread, so they run in step with the rest of the
        /// form.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_USER_SIMCONNECT)
            {
                // Messages can still be queued after CloseSimConnect has cleared the field, so a
                // null connection just drops them.
                if (_simconnect != null)
                    _simconnect.ReceiveMessage();
            }
            else
            {
                // Every other message keeps the normal form handling.
                base.DefWndProc(ref m);
            }
        }
        #endregion

        #region FS Connection 
        //--------------------------------------------------------------------------
        // FS Connection

        protected override void CloseSimConnect(bool dispose)
        {
            if (TraceLog.isActive)
                TraceLog.Write("> CloseSimConnect()");

            if (_simconnect != null)
            {
                // When dispose is false, the reference is dropped without releasing the native
                // connection, so the caller is left to deal with it.
                if (dispose == true)
                {
                    if (TraceLog.isActive)
                        TraceLog.Write("CloseSimConnect(): Disposing of SimConnect.");

                    _simconnect.Dispose();
                }
                // A null field is what MakeFsConnection reads as "not connected", so clearing it
                // lets the next attempt open a fresh connection.
                _simconnect = null;
            }

            if (TraceLog.isActive)
                TraceLog.Write("< CloseSimConnect()");
        }


        protected override void RequestFsTimeSimStart()
        {
            if (TraceLog.isActive)
                TraceLog.Write("_simconnect.RequestDataOnSimObject(DATA_REQUESTS.PERIODIC_SIGNAL_SIMSTART, StbSimConnect.DATA_DEFINITIONS.NOW_TIME, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.PERIODIC_SIGNAL_SIMSTART, DATA_DEFINITIONS.NOW_TIME, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override SIMCONNECT_CONNECT_RESULT MakeFsConnection()
        {
            // The result stays OPEN only when a new connection is built without a COMException.
            SIMCONNECT_CONNECT_RESULT connectResult = SIMCONNECT_CONNECT_RESULT.CONNECTED_SUCCESSFULLY;

            if (_simconnect == null)
            {
                if (TraceLog.isActive)
                    TraceLog.Write("Making a new FS Connection.");
             
                // Attempt to Open a Connection to FS
                try 
                {
                    //Connections are made asynchronous by encoding the messages and injecting them into the Windows message queue. 
                    _simconnect = new SimConnect(Application.ProductName,
                                                            this.Handle,
                                                            WM_USER_SIMCONNECT,
                                                            null,
                                                            0);
                }
                catch (System.Runtime.InteropServices.COMException simConnectException)
                {
                    // The field stays null on failure, so a later call to MakeFsConnection tries
                    // again.
                    connectResult = SIMCONNECT_CONNECT_RESULT.EXCEPTION;

                    if (TraceLog.isActive)
                        TraceLog.Write(
                            String.Format("FS Open Connection Exception {0}, Stack Trace {1}",
                                          simConnectException.Message,
                                          simConnectException.StackTrace));
                }
            }
            else
            {
                // Calling MakeFsConnection twice never opens a second connection; the existing one
                // is kept.
                connectResult = SIMCONNECT_CONNECT_RESULT.ALREADY_CONNECTED;
            }

            return connectResult;
        }
        #endregion

        #region Load Flight Plan
        /// <summary>
        /// Extracts the Flight Plan from the full path, eliminates the package part of the path and the initial '\'
        /// </summary>
        /// <param name="path">
        /// Flight Plan path, e.g. CO_Expanded\Scenery\F91059W_Latrobe Regional.bgl
        /// </param>
        /// <returns>Flight Plan, e.g. Scenery\F91059W_Latrobe Regional.bgl</returns>
        private string GetFlightPlan(string path)
        {
            // Keeps only the last two segments of the path. For example,
            // "CO_Expanded\Scenery\F91059W_Latrobe Regional.bgl" gives rightSlash at the second
            // '\', leftSlash at the first, and returns "Scenery\F91059W_Latrobe Regional.bgl".
            int rightSlash = path.LastIndexOf('\\');
            // With no '\' (rightSlash is -1), the whole string comes back, and an empty string
            // comes back empty. With a single leading '\' (rightSlash is 0), that slash is
            // stripped. A null path throws.
            if (rightSlash <= 0)
                return path.Substring(rightSlash + 1);
            // With exactly one inner slash, as in "Scenery\a.bgl", leftSlash is -1 and the whole
            // path is returned unchanged.
            int leftSlash = path.LastIndexOf('\\', rightSlash - 1);
            string flightPlan = path.Substring(leftSlash+1);

            return flightPlan;
        }

        protected override void LoadFsAiFlightPlan(uint fsObjectId, string flightPlanFile)
        {
            // The simulator receives the shortened path, not the full one given by the caller.
            string file = GetFlightPlan(flightPlanFile);

            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.AISetAircraftFlightPlan(ObjectID:#{0}#, FlightPlanFile:{1}, DATA_REQUESTS.LOAD_FLIGHT_PLAN)",
                                             (object)fsObjectId,
                                             (object)file
                                             )
                               );

            // Load errors come back through OnRecvException tagged with this request id, not as a
            // return value.
            _simconnect.AISetAircraftFlightPlan(fsObjectId, file, DATA_REQUESTS.LOAD_FLIGHT_PLAN);
        }

        protected override void CreateFsParkedAi(STB_CREATED_AI requestId, 
                                                 string title,
                                                 string registration,
                                                 string airportCode
                                                 ) 
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.AICreateParkedATCAircraft(title:{0}, registration:{1}, airportCode:{2}, requestID:{3})",
                        title, registration, airportCode, requestId
                    )
                );

            // The new object id comes back later through OnRecvAssignedObjectId with requestId,
            // and is then passed on to FsNewAICreatedByStb.
            _simconnect.AICreateParkedATCAircraft(title,
                                                  registration,
                                                  airportCode,
                                                  requestId
                                                  );
        }
        
        protected override void CreateAirbourneAI(STB_CREATED_AI requestId, 
                                                  String title,
                                                  String registration,
                                                  Int32 flightNumber,
                                                  String flightPlanPath,
                                                  Double flightPlanPosition
                                                 ) 
        {
            // The same path shortening as LoadFsAiFlightPlan, so both calls hand the simulator the
            // same form of path.
            string file = GetFlightPlan(flightPlanPath);

            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format(
                        @"SimConnect.AICreateEnrouteATCAircraft(title:{0}, registration:{1}, flightNumber:{2}, flightPlanPath:{3},
                                                flightPlanPosition {4}, requestID:{5}",
                        title, registration, flightNumber, file, flightPlanPosition, requestId
                    )
                );

            // The false argument asks for a flight plan that is not repeated when it ends.
            _simconnect.AICreateEnrouteATCAircraft(title, 
                                                   registration, 
                                                   flightNumber,
                                                   file,
                                                   flightPlanPosition,
                                                   false,
                                                   requestId
                                                   );
        }

        protected override void ReleaseFsAiControl(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.AIReleaseControl(fsObjectId:#{0}#, StbSimConnect.SYSTEM_EVENTS.RELEASE_ATC_CONTROL)"
                                              , fsObjectId
                                            )
                );

            // Releasing control hands the aircraft to this client, which can then move it with
            // SetDataOnSimObject calls such as SetFsAiDeleteCoordinates.
            _simconnect.AIReleaseControl(fsObjectId, SYSTEM_EVENTS.RELEASE_ATC_CONTROL);
        }

        protected override void RequestFsAiChaseVector(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.CHASE_AI_AIRCRAFT_VECTOR, StbSimConnect.DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, FsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)"
                                             , fsObjectId)
                );

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.CHASE_AI_AIRCRAFT_VECTOR, DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFollowAiVector(uint fsObjectId, uint repeatPeriod)
        {
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.FOLLOW_AI_AI_POSITION, StbSimConnect.DATA_DEFINITIONS.COORDINATES_HEADING, FsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, repeatPeriod:{1}, 0)",
                                             fsObjectId,
                                             repeatPeriod
                                            )
                );

            // SECOND with an interval of repeatPeriod makes SimConnect skip that many periods
            // between sends, so 0 gives one update per second. This keeps running until
            // CancelFsFollowAiUpdates sends NEVER for the same request and object.
            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.FOLLOW_AI_AI_POSITION, 
                DATA_DEFINITIONS.COORDINATES_HEADING, 
                fsObjectId, 
                SIMCONNECT_PERIOD.SECOND, 
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 
                0, 
                repeatPeriod, 
                0
                );
        }

        protected override void RequestFsAiStateDataForExternal(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                   String.Format("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.NON_BGL_FLIGHT_PLAN, StbSimConnect.DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, FsObjectId: #{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)",
                    fsObjectId)
                );

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.NON_BGL_FLIGHT_PLAN, DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsCrashDetectionState()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.CRASH_DETECTION, StbSimConnect.DATA_DEFINITIONS.CRASH_DETECTION, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0");

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.CRASH_DETECTION, DATA_DEFINITIONS.CRASH_DETECTION, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsUserSlewStateForChaseAi()
        {
            if (TraceLog.isActive)
                TraceLog.Write("RequestDataOnSimObject(SLEW_STATE_FOR_CHASE_AI, SLEW_ACTIVE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE,  SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.SLEW_STATE_FOR_CHASE_AI, DATA_DEFINITIONS.SLEW_ACTIVE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsAiArrivalGate(uint fsObjectId, bool isFinal)
        {
            DATA_REQUESTS request;
            // The request id decides which receive branch handles the reply: FsArrivalParkingFinal
            // for the final gate, FSArrivalParking otherwise. Both read the same STRING32_WRAPPER
            // layout.
            if (isFinal)
            {
                request = DATA_REQUESTS.ARRIVAL_GATE_FINAL;
            }
            else
            {
                request = DATA_REQUESTS.ARRIVAL_GATE;
            }
            
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.RequestDataOnSimObject({0}, StbSimConnect.DATA_DEFINITIONS.PARKING, fsObjectId:#{1}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)",
                                             request.ToString(),
                                             fsObjectId)
                );

            // STRING32_WRAPPER holds only "AI TRAFFIC ASSIGNED PARKING", so the reply is a single
            // string.
            _simconnect.RequestDataOnSimObject(
                request, DATA_DEFINITIONS.PARKING, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsAiDepartureGate(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.DEPARTURE_GATE, StbSimConnect.DATA_DEFINITIONS.PARKING, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)",
                                  fsObjectId)
                );

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.DEPARTURE_GATE, DATA_DEFINITIONS.PARKING, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsAiArrivalRunway(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.ARRIVAL_RUNWAY, StbSimConnect.DATA_DEFINITIONS.RUNWAY, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)",
                                  fsObjectId)
                );

            // STRING8_WRAPPER holds only "AI TRAFFIC ASSIGNED RUNWAY". The arrival and departure
            // requests differ only by request id.
            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.ARRIVAL_RUNWAY, DATA_DEFINITIONS.RUNWAY, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

        }

        protected override void RequestFsAiDepartureRunway(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.DEPARTURE_RUNWAY, StbSimConnect.DATA_DEFINITIONS.RUNWAY, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)",
                                  fsObjectId)
                );
            
            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.DEPARTURE_RUNWAY, DATA_DEFINITIONS.RUNWAY, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }


        protected override void RequestFsAiFlightNumber(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.FLIGHT_NUMBER, StbSimConnect.DATA_DEFINITIONS.FLIGHT_NUMBER, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)",
                                             fsObjectId));

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.FLIGHT_NUMBER, DATA_DEFINITIONS.FLIGHT_NUMBER, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestDataForNewAircraft(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.NEW_AI_AIRCRAFT, StbSimConnect.DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, FsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", 
                                             fsObjectId)
                );

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.NEW_AI_AIRCRAFT, DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsAiNextSchedule(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.NEXT_LEG, StbSimConnect.DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)",
                                             fsObjectId)
                );

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.NEXT_LEG, DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }


        protected override void RequestFsStbFlightArrivalGate(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.RequestDataOnSimObject(DATA_REQUESTS.MTB_FLIGHT_ARRIVAL_GATE, DATA_DEFINITIONS.PARKING, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)",
                                             fsObjectId)
                );

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.MTB_FLIGHT_ARRIVAL_GATE, DATA_DEFINITIONS.PARKING, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsCoordinatesForAiDeletion(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.RequestDataOnSimObject(DATA_REQUESTS.MTB_FLIGHT_ARRIVAL_GATE, DATA_DEFINITIONS.PARKING, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)",
                                             fsObjectId)
                );

            // The reply goes to FSDeleteAICoordinates with the object id, which lets the caller
            // move the aircraft away before removing it.
            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.DELETE_AI_COORDINATES, DATA_DEFINITIONS.COORDINATES, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsUserCom1DataForListenAi()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(BEGIN_LISTEN_AI, COM1_ACTIVE_FREQUENCY_STATIC, SimConnect.SIMCONNECT_OBJECT_ID_USER,  SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.BEGIN_LISTEN_AI, DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_STATIC, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsUserVectorForChaseAi()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(CHASE_USER_AIRCRAFT_VECTOR, COMPLEX_AIRCRAFT_VECTOR, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.CHASE_USER_AIRCRAFT_VECTOR, DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }
        
        protected override void RequestFsUserPositionForFollowAi()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(FOLLOW_AI_USER_POSITION, COORDINATES_ALTITUDE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // ALTITUDE_SPEED carries latitude, longitude, altitude and true airspeed in that
            // order, matching WORLD_COORDINATES_ALTITUDE_SPEED.
            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.FOLLOW_AI_USER_POSITION, DATA_DEFINITIONS.COORDINATES_ALTITUDE_SPEED, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }
        
        protected override void RequestFsAiUpdates(uint fsObjectId)
        {
            // Each AI object gets its own request id, equal to its object id. No case in
            // OnRecvSimobjectData matches these ids, so the replies fall into the default branch
            // and are read as AI_EVENT_DATA_GROUP. Enum.ToObject accepts values the enum does not
            // name.
            AI_AIRCRAFT_STATE_UPDATE dataRequest = (AI_AIRCRAFT_STATE_UPDATE)Enum.ToObject(typeof(AI_AIRCRAFT_STATE_UPDATE), fsObjectId);

            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("RequestFsAiUpdates(): RequestDataOnSimObject(dataRequest:{0}, DATA_DEFINITIONS.AI_EVENT_DATA_GROUP, fsObjectId:#{1}#, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)", dataRequest, fsObjectId));

            // CHANGED sends a record only when a field moves by more than the epsilon set on
            // AI_EVENT_DATA_GROUP, checked at most once per second.
            _simconnect.RequestDataOnSimObject(
                dataRequest, DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, fsObjectId, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }

        protected override void RequestFsAiData(uint fsObjectId)
        {
            // The same per-object request id as RequestFsAiUpdates, so this one-shot reply takes
            // the same path as the periodic updates.
            AI_AIRCRAFT_STATE_UPDATE dataRequest = (AI_AIRCRAFT_STATE_UPDATE)Enum.ToObject(typeof(AI_AIRCRAFT_STATE_UPDATE), fsObjectId);

            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("RequestFsAiData(): RequestDataOnSimObject(dataRequest:{0}, DATA_DEFINITIONS.AI_EVENT_DATA_GROUP, fsObjectId:#{1}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG,DEFAULT, 0, 0, 0)", dataRequest, fsObjectId));

            _simconnect.RequestDataOnSimObject(
                dataRequest, DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsAiCom1Updates(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.RequestDataOnSimObject(DATA_REQUESTS.COM1_FREQUENCY, DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_DYNAMIC, FsObjectId:#{0}#, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)"
                                  , fsObjectId)
                );

            // All AI objects share one COM1_FREQUENCY request id. The reply passes only the
            // frequency on to FSAIComFrequency, not which object it came from.
            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.COM1_FREQUENCY, DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_DYNAMIC, fsObjectId, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }


        /// <summary>
        /// Sends a one-shot request for an immediate value, then a per-second request under the
        /// same request id. The second request replaces the first, so later data follows the
        /// periodic schedule.
        /// </summary>
        private void RequestDataOnSimObject_Periodically(Enum dataRequest,
                                                         DATA_DEFINITIONS dataDefinition,
                                                         uint fsObjectId,
                                                         uint interval
                                                        )
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.RequestDataOnSimObject(dataRequest:{0}, dataDefinition:{1}, fsObjectId:#{2}#, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, {3}, 0)",
                                  dataRequest,
                                  dataDefinition,
                                  fsObjectId,
                                  interval
                                  )
                );

            //Initial Value
            _simconnect.RequestDataOnSimObject(
                dataRequest,
                dataDefinition, 
                fsObjectId, 
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0,
                0,
                0);

            //Perpetual flow value
            _simconnect.RequestDataOnSimObject(
                dataRequest,
                dataDefinition,
                fsObjectId,
                SIMCONNECT_PERIOD.SECOND,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0,
                interval,
                0);
        }

        private void RequestDataOnUserObject_Updates(DATA_REQUESTS dataRequest, 
                                                     DATA_DEFINITIONS dataDefinition,
                                                     bool seedFirstValue
                                                     )
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.RequestDataOnSimObject(dataRequest:{0}, dataDefinition:{1}, fsObjectId:#{2}#, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0), seedFirstValue:{3}",
                                  dataRequest, 
                                  dataDefinition,
                                  SimConnect.SIMCONNECT_OBJECT_ID_USER, 
                                  seedFirstValue
                                 )
                );

            // Without the seed, CHANGED stays silent until a value actually moves, so the caller
            // gets no starting value.
            if (seedFirstValue)
            {
                //Initial Value
                _simconnect.RequestDataOnSimObject(
                    dataRequest,
                    dataDefinition,
                    SimConnect.SIMCONNECT_OBJECT_ID_USER,
                    SIMCONNECT_PERIOD.ONCE,
                    SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                    0,
                    0,
                    0);
            }

            //Perpetual flow value
            _simconnect.RequestDataOnSimObject(
                dataRequest,
                dataDefinition,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.SECOND,
                SIMCONNECT_DATA_REQUEST_FLAG.CHANGED,
                0,
                0,
                0);
        }


        /// <summary>
        /// All five subscriptions skip the seed. Starting values come from the separate
        /// RequestFsFirst... calls, which use different request ids or a receive flag that marks a
        /// first value.
        /// </summary>
        protected override void FsActivateUserSubscriptions()
        {
            if (TraceLog.isActive)
                TraceLog.Write("FsActivateUserSubscriptions()");

            RequestDataOnUserObject_Updates(DATA_REQUESTS.USER_AIRCRAFT_DATA_UPDATES,
                                            DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE,
                                            false
                                           );

            RequestDataOnUserObject_Updates(DATA_REQUESTS.USER_AIRCRAFT_VECTOR_UPDATES,
                                            DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE,
                                            false
                                           );

            RequestDataOnUserObject_Updates(DATA_REQUESTS.USER_COM1_FREQUENCY_UPDATES,
                                            DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_DYNAMIC,
                                            false
                                            );

            RequestDataOnUserObject_Updates(DATA_REQUESTS.USER_SLEW_UPDATES,
                                            DATA_DEFINITIONS.SIM_STATE,
                                            false
                                            );

            RequestDataOnUserObject_Updates(DATA_REQUESTS.USER_FS_STATE_UPDATES,
                                            DATA_DEFINITIONS.USER_FS_STATE_UPDATE,
                                            false
                                            );
        }


        protected override void CancelFsFollowAiUpdates(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("CancelFsFollowAiUpdates(): RequestDataOnSimObject(DATA_REQUESTS.FOLLOW_AI_AI_POSITION, StbSimConnect.DATA_DEFINITIONS.COORDINATES_HEADING, FsObjectId:#{0}#, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)",
                                  fsObjectId)
                );

            // NEVER cancels the subscription. The request id, definition and object must match
            // those used in RequestFollowAiVector.
            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.FOLLOW_AI_AI_POSITION, DATA_DEFINITIONS.COORDINATES_HEADING, fsObjectId, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }

        protected override void CancelFsAiStateUpdates(uint fsObjectId)
        {
            // The request id is rebuilt from the object id, so it matches the one
            // RequestFsAiUpdates subscribed with.
            AI_AIRCRAFT_STATE_UPDATE dataRequest = (AI_AIRCRAFT_STATE_UPDATE)Enum.ToObject(typeof(AI_AIRCRAFT_STATE_UPDATE), fsObjectId);

            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("CancelFsFollowAiUpdates(): RequestDataOnSimObject(dataRequest:{0}, StbSimConnect.DATA_DEFINITIONS.AI_EVENT_DATA_GROUP, FsObjectId:#{0}#, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)",
                                  fsObjectId)
                );

            _simconnect.RequestDataOnSimObject(
                dataRequest, DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, fsObjectId, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }
        
        protected override void CancelFsAiCom1Updates(uint fsObjectId)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("CancelFsAiCom1Updates(): RequestDataOnSimObject(DATA_REQUESTS.COM1_FREQUENCY, StbSimConnect.DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_DYNAMIC, FsObjectId:#{0}#, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)",
                                  fsObjectId)
                );

            _simconnect.RequestDataOnSimObject(
                DATA_REQUESTS.COM1_FREQUENCY, DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_DYNAMIC, fsObjectId, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }
        #endregion

        #region TransmitClientEvent
        //------------------------------------------------------
        //  Send Client Events To FS
        protected override void SendFsPause()
        {
            if (TraceLog.isActive)
                TraceLog.Write(">< SimConnectWrapper.SendFsPause");

            // GROUPID_IS_PRIORITY makes SimConnect read GROUP.PRIORITY as a priority value, not a
            // notification group id.
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                            SYSTEM_EVENTS.PAUSE_FS,
                                            0,
                                            GROUP.PRIORITY,
                                            SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                                            );
        }

        protected override void SendFsResume()
        {
            if (TraceLog.isActive)
                TraceLog.Write(">< SimConnectWrapper.SendFsResume");

            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                            SYSTEM_EVENTS.RESUME_FS,
                                            0,
                                            GROUP.PRIORITY,
                                            SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                                            );

        }

        protected override void TransmitClientEvent(SYSTEM_EVENTS systemEvent, uint value)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, systemEvent:{0}, data:{1}, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY)",
                                  systemEvent,
                                  value
                                  )
                );

            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                            systemEvent,
                                            value,
                                            GROUP.PRIORITY,
                                            SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                                           );

        }


        protected override void TransmitClientEvent(SYSTEM_EVENTS systemEvent, GROUP group, uint value)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, systemEvent:{0}, data:{1}, group:{2}, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY)",
                                  systemEvent,
                                  value,
                                  group
                                  )
                );

            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                            systemEvent,
                                            value,
                                            group,
                                            SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY
                                           );
 
        }

        protected override void TransmitClientAIEvent(SYSTEM_EVENTS systemEvent, uint fsObjectId, uint value)
        {
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect.TransmitClientEvent(Object:#{0}#, systemEvent:{1}, data:{2}, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY)"
                                              , fsObjectId
                                              , systemEvent
                                              , value
                               )
                );

            // The same as the user overloads, but the event goes to the given AI object.
            _simconnect.TransmitClientEvent(fsObjectId, systemEvent, value, GROUP.PRIORITY, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }
        #endregion

        #region SetFsDataOnSimObject
        //----------------------------------------------------------------------------------
        //Set FS AI Objects Data
        protected override void SetFsAiFlightNumber(uint fsObjectId, string flightNumber)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.SetDataOnSimObject(FLIGHT_NUMBER, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{1})",
                                  fsObjectId, flightNumber
                                  )
                );

            // FLIGHT_NUMBER holds a single STRING8 field, so the value is cut to the 8-character
            // buffer the simulator uses.
            STRING8_WRAPPER data = new STRING8_WRAPPER();
            data.value = flightNumber;

            _simconnect.SetDataOnSimObject(DATA_DEFINITIONS.FLIGHT_NUMBER,
                                           fsObjectId,
                                           SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                           data
                                           );    
        }
        

        protected override void SetFsAiRegistration(uint fsObjectId, string registration)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.SetDataOnSimObject(REGISTRATION, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{1})",
                                  fsObjectId, registration
                                  )
                );

            STRING32_WRAPPER data = new STRING32_WRAPPER();
            data.value = registration;

            _simconnect.SetDataOnSimObject(DATA_DEFINITIONS.REGISTRATION,
                                           fsObjectId,
                                           SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                           data
                                           );
        }

        protected override void SetFsAiAtcData(uint fsObjectId, string flightNumber, string callSign)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SimConnect.SetDataOnSimObject(FLIGHT_NUMBER, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{1})",
                                  fsObjectId, flightNumber
                                  )
                );

            // The ATC_HANDLE struct must list flightNumber then callSign, the same order as its
            // definition: STRING8 "ATC FLIGHT NUMBER", then STRING64 "ATC AIRLINE".
            ATC_HANDLE data = new ATC_HANDLE();
            data.flightNumber = flightNumber;
            data.callSign = callSign;

            _simconnect.SetDataOnSimObject(DATA_DEFINITIONS.ATC_HANDLE,
                                           fsObjectId,
                                           SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                           data
                                           );            
        }


        protected  override void SetFsAiDeleteCoordinates(uint fsObjectId, double latitude, double longitude)
        {

            SIMPLE_VECTOR data = new SIMPLE_VECTOR();
            data.latitude = latitude;
            data.longitude = longitude;

            // Send the aircraft far below the ground
            data.altitude = -10000d;
            // The SIMPLE_AIRCRAFT_VECTOR layout is airspeed, latitude, longitude, altitude above
            // ground, heading. Heading is left at its default.
            data.airSpeed = 0u;

            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format(
                    "SetFsAiDeleteCoordinates(): SetDataOnSimObject(SIMPLE_AIRCRAFT_VECTOR, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, latitude:{1}, longitude: {2})", 
                    fsObjectId, latitude, longitude));

            _simconnect.SetDataOnSimObject(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR,
                                           fsObjectId,
                                           SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                           data
                                           );
        }


        protected override void SetFsAiFlaps(uint fsObjectId, uint flapsPosition)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    string.Format(
                    "SimConnect.SetDataOnSimObject(FLAPS, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{1})", 
                    fsObjectId, flapsPosition));


            INTEGER_WRAPPER data = new INTEGER_WRAPPER();
            // This is written to "FLAPS HANDLE INDEX". Values above int.MaxValue wrap to negative
            // in the cast.
            data.value = (int)flapsPosition;

            _simconnect.SetDataOnSimObject(DATA_DEFINITIONS.FLAPS,
                                           fsObjectId,
                                           SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                           data
                                           );
        }
        #endregion

        #region SetFsUserDataOnSimObject
        //----------------------------------------------------------------------------------------------
        //Set FS User Data Aircraft
        protected override void SetFsUserSimpleVector(SIMPLE_VECTOR vector)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SetFsUserVector(): SetDataOnSimObject(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{0})",
                                  vector));

            _simconnect.SetDataOnSimObject(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR,
                                           SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                           SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                           vector
                                           );
        }
        
        protected override void SetFsUserComplexVector(COMPLEX_VECTOR vector)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SetFsUserComplexVector(): SetDataOnSimObject(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{0})",
                                  vector));

            _simconnect.SetDataOnSimObject(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR,
                                           SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                           SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                           vector
                                           );
        }

        protected override void SetFsUserCoordinates(WORLD_COORDINATES coordinates)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SetFsUserCoordinates(): SetDataOnSimObject(DATA_DEFINITIONS.COORDINATES, SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{0})",
                                  coordinates));

            _simconnect.SetDataOnSimObject(DATA_DEFINITIONS.COORDINATES,
                                           SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                           SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                           coordinates
                                           );

        }

        protected override void SetFsUserCoordsAltSpeed(WORLD_COORDINATES_ALTITUDE_SPEED data)
        {
            if (TraceLog.isActive)
                TraceLog.Write(
                    String.Format("SetFsUserCoordsAltSpeed(): SetDataOnSimObject(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{0})",
                                  data));

            _simconnect.SetDataOnSimObject(DATA_DEFINITIONS.COORDINATES_ALTITUDE_SPEED,
                                           SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                           SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                           data
                                           );
        }
        #endregion
        
        protected override void RequestFsAiList(DATA_REQUESTS dataRequest)
        {
            if (TraceLog.isActive) 
                TraceLog.Write("SimConnectWrapper.RequestFsAiList: dataRequest " + dataRequest.ToString());

            // A radius of 200000 meters around the user takes in nearly all AI aircraft. Each
            // aircraft is answered with its own entry number and total count.
            _simconnect.RequestDataOnSimObjectType(dataRequest, 
                                                   DATA_DEFINITIONS.NEW_AI_VALIDATION, 
                                                   200000, 
                                                   SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT);
        }


        //----------------------------------------------------------------------------------
        //Keys management
        /// <summary>
        /// Maps FS defined keys as Traffic Board Commands
        /// </summary>
        protected override void MapFsKeysToTB()
        {
            if (_simconnect == null)
            {
                return;
            }
            bool mapped = false;

            // An empty or null setting means the key is not assigned, so nothing is mapped for it.
            if (_liveSettings.fsPreviousKey != null && !_liveSettings.fsPreviousKey.Equals(""))
            {
                // Pressing the key sends FS_KEY_TEXT_PREVIOUS with dwData 100. Releasing it sends
                // FS_KEY_TEXT_UP with 200. OnRecvEvent passes these dwData values on to
                // FSReservedKeyPressed. The final false keeps the key from reaching the
                // simulator's own handling.
                _simconnect.MapInputEventToClientEvent(
                    GROUP.KEY_FORWARDING,
                        _liveSettings.fsPreviousKey, 
                            RESERVED_KEY_EVENTS.PREVIOUS, 100,
                                RESERVED_KEY_EVENTS.NOT_USED, 200, false
                                );

                mapped = true;

            }

            if (_liveSettings.fsNextKey != null && !_liveSettings.fsNextKey.Equals(""))
            {
                _simconnect.MapInputEventToClientEvent(
                        GROUP.KEY_FORWARDING, 
                            _liveSettings.fsNextKey, 
                                RESERVED_KEY_EVENTS.NEXT, 101, 
                                    RESERVED_KEY_EVENTS.NOT_USED, 200, false
                                    );

                mapped = true;
            }

            if (_liveSettings.fsArrivalsKey != null && !_liveSettings.fsArrivalsKey.Equals(""))
            {
                _simconnect.MapInputEventToClientEvent(
                        GROUP.KEY_FORWARDING, 
                            _liveSettings.fsArrivalsKey, 
                                RESERVED_KEY_EVENTS.ARRIVALS, 102, 
                                    RESERVED_KEY_EVENTS.NOT_USED, 200, false
                                    );

                mapped = true;
            }

            if (_liveSettings.fsDeparturesKey != null && !_liveSettings.fsDeparturesKey.Equals(""))
            {
                _simconnect.MapInputEventToClientEvent(
                        GROUP.KEY_FORWARDING, 
                            _liveSettings.fsDeparturesKey, 
                                RESERVED_KEY_EVENTS.DEPARTURES, 103, 
                                    RESERVED_KEY_EVENTS.NOT_USED, 200, false
                                    );

                mapped = true;
            }

            // The input group is turned on only when at least one key was mapped.
            if (mapped)
            {
                _simconnect.SetInputGroupState(GROUP.KEY_FORWARDING, (uint)SIMCONNECT_STATE.ON);
            }

        }

        /// <summary>
        /// Setup of FS environnement to communicate with TB & Co
        /// </summary>
        protected override void ConfigureSimConnect(string aiCameraCommand) 
        {
            if (TraceLog.isActive)
                TraceLog.Write("> SimConnectWrapper.ConfigureSimConnect: aiCameraCommand is " + aiCameraCommand);

            // fetch sim  events 
            _simconnect.OnRecvOpen += new SimConnect.RecvOpenEventHandler(SimConnect_OnRecvOpen);
            // Handlers are attached before any request is sent, so no reply arrives with nobody
            // listening.
            _simconnect.OnRecvQuit += new SimConnect.RecvQuitEventHandler(SimConnect_OnRecvQuit);
            _simconnect.OnRecvException += new SimConnect.RecvExceptionEventHandler(SimConnect_OnRecvException);
            _simconnect.OnRecvEvent += new SimConnect.RecvEventEventHandler(SimConnect_OnRecvEvent);
            _simconnect.OnRecvEventObjectAddremove += new SimConnect.RecvEventObjectAddremoveEventHandler(SimConnect_OnRecvEventObjectAddRemove);
            _simconnect.OnRecvSimobjectDataBytype += new SimConnect.RecvSimobjectDataBytypeEventHandler(SimConnect_OnRecvSimobjectDataByType);
            _simconnect.OnRecvSimobjectData += new SimConnect.RecvSimobjectDataEventHandler(SimConnect_OnRecvSimobjectData);
            _simconnect.OnRecvAssignedObjectId += new SimConnect.RecvAssignedObjectIdEventHandler(SimConnect_OnRecvAssignedObjectID);
            _simconnect.OnRecvSystemState += new SimConnect.RecvSystemStateEventHandler(SimConnect_OnRecvSystemState);
            

            //--------------------------------------------
            // Setup data structure definition 

            //User aircraft description
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "ATC TYPE", null, SIMCONNECT_DATATYPE.STRING32, 1f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "ATC MODEL", null, SIMCONNECT_DATATYPE.STRING32, 1f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "TITLE", null, SIMCONNECT_DATATYPE.STRING64, 1f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "ATC ID", null, SIMCONNECT_DATATYPE.STRING32, 1f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "ATC AIRLINE", null, SIMCONNECT_DATATYPE.STRING64, 1f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "ATC FLIGHT NUMBER", null, SIMCONNECT_DATATYPE.STRING8, 1f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "AI TRAFFIC FROMAIRPORT", null, SIMCONNECT_DATATYPE.STRING8, 1f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "AI TRAFFIC TOAIRPORT", null, SIMCONNECT_DATATYPE.STRING8, 1f, SimConnect.SIMCONNECT_UNUSED);
            // An epsilon of 1 means a change of more than 1 is needed before CHANGED sends an
            // update.
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "ESTIMATED CRUISE SPEED", "Knots", SIMCONNECT_DATATYPE.INT32, 1f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "IS GEAR RETRACTABLE", "Bool", SIMCONNECT_DATATYPE.INT32, 1f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, "FLAPS AVAILABLE", "Bool", SIMCONNECT_DATATYPE.INT32, 1f, SimConnect.SIMCONNECT_UNUSED);

            ClientConfigFile config = ClientConfigFile.Instance;

            //Constant Flow
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, "AIRSPEED INDICATED", "Knots", SIMCONNECT_DATATYPE.INT32, config.speedShortEpsilon, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, "Plane Latitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, config.latitudeShortEpsilon, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, "Plane Longitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, config.longitudeShortEpsilon, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, "Plane Altitude", "feet", SIMCONNECT_DATATYPE.FLOAT64, config.altitudeShortEpsilon, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, "Plane Heading Degrees True", "degrees", SIMCONNECT_DATATYPE.FLOAT64, config.headingShortEpsilon, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.SIM_STATE, "IS SLEW ACTIVE", "bool", SIMCONNECT_DATATYPE.INT32, 0.1f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_SCHEDULE_TIME, "LOCAL TIME", "seconds", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_SCHEDULE_TIME, "ABSOLUTE TIME", "seconds", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_SCHEDULE_TIME, "LOCAL DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_SCHEDULE_TIME, "TIME ZONE OFFSET", "minutes", SIMCONNECT_DATATYPE.INT32, 0.1f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "Sim On Ground", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "Pushback State", "Number", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "Exit Open:0", "Number", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "Light Landing", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "Brake Parking Indicator", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "General Eng Combustion:1", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "General Eng Combustion:2", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "General Eng Combustion:3", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "General Eng Combustion:4", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "Circuit Avionics On", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "Gear Handle Position", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "Flaps Handle Index", "Number", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.USER_FS_STATE_UPDATE, "CABIN SEATBELTS ALERT SWITCH", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);

            //AI fixed data
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "AI TRAFFIC FROMAIRPORT", null, SIMCONNECT_DATATYPE.STRING8, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "AI TRAFFIC TOAIRPORT", null, SIMCONNECT_DATATYPE.STRING8, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "AI TRAFFIC STATE", null, SIMCONNECT_DATATYPE.STRING32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "AI TRAFFIC ASSIGNED PARKING", null, SIMCONNECT_DATATYPE.STRING32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "ATC AIRLINE", null, SIMCONNECT_DATATYPE.STRING64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "ATC FLIGHT NUMBER", null, SIMCONNECT_DATATYPE.STRING8, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "AI TRAFFIC ASSIGNED RUNWAY", null, SIMCONNECT_DATATYPE.STRING8, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "ATC TYPE", null, SIMCONNECT_DATATYPE.STRING32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "ATC MODEL", null, SIMCONNECT_DATATYPE.STRING32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "LOCAL TIME", "seconds", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "ABSOLUTE TIME", "seconds", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "LOCAL DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "AI TRAFFIC ETA", "number", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "AI TRAFFIC ETD", "number", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "ATC ID", null, SIMCONNECT_DATATYPE.STRING32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "ZULU TIME", "seconds", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "ZULU DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "TITLE", null, SIMCONNECT_DATATYPE.STRING64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "IS SLEW ACTIVE", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "SIM ON GROUND", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "AI TRAFFIC CURRENT AIRPORT", null, SIMCONNECT_DATATYPE.STRING8, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, "TIME ZONE OFFSET", "minutes", SIMCONNECT_DATATYPE.INT32, 0.1f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, "AI TRAFFIC STATE", null, SIMCONNECT_DATATYPE.STRING32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, "AIRSPEED INDICATED", "Knots", SIMCONNECT_DATATYPE.INT32, config.speedShortEpsilon, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, "Plane Latitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, config.latitudeShortEpsilon, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, "Plane Longitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, config.longitudeShortEpsilon, SimConnect.SIMCONNECT_UNUSED);
            // Altitude and heading come in as INT32 here, while USER_VECTOR_FIRST reads them as
            // FLOAT64. Each must match its own struct.
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, "Plane Altitude", "feet", SIMCONNECT_DATATYPE.INT32, config.altitudeShortEpsilon, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, "Plane Heading Degrees True", "degrees", SIMCONNECT_DATATYPE.INT32, config.headingShortEpsilon, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT, "COM ACTIVE FREQUENCY:1", "Frequency BCD16", SIMCONNECT_DATATYPE.INT32, 1f, SimConnect.SIMCONNECT_UNUSED);

            // NOW_TIME and USER_TIME_ZONE are defined here, before the struct registrations and
            // requests below use them.
            ConfigureTimeData();

            //Simple aircraft vector
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, "Airspeed True", "knots", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, "Plane Latitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, "Plane Longitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            // Altitude here is above ground, not above sea level. SetFsAiDeleteCoordinates writes
            // -10000 into this field.
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, "Plane Alt Above Ground", "feet", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, "Plane Heading Degrees True", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, "Airspeed True", "knots", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, "Plane Latitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, "Plane Longitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, "Plane Altitude", "feet", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, "Plane Heading Degrees True", "degrees", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, "Plane Pitch Degrees", "degrees", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, "Plane Bank Degrees", "degrees", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COORDINATES_ALTITUDE_SPEED, "Plane Latitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COORDINATES_ALTITUDE_SPEED, "Plane Longitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COORDINATES_ALTITUDE_SPEED, "Plane Altitude", "feet", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COORDINATES_ALTITUDE_SPEED, "AIRSPEED TRUE", "Knots", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COORDINATES_HEADING, "Plane Latitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COORDINATES_HEADING, "Plane Longitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COORDINATES_HEADING, "Plane Heading Degrees True", "degrees", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);

            // A 0.01 degree epsilon: CHANGED requests on this definition fire only after a move of
            // more than 0.01 degrees.
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COORDINATES, "Plane Latitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.01f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COORDINATES, "Plane Longitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0.01f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NEW_AI_VALIDATION, "CATEGORY", null, SIMCONNECT_DATATYPE.STRING32, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.FLIGHT_NUMBER, "ATC FLIGHT NUMBER", null, SIMCONNECT_DATATYPE.STRING8, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.REGISTRATION, "ATC ID", null, SIMCONNECT_DATATYPE.STRING32, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.ATC_HANDLE, "ATC FLIGHT NUMBER", null, SIMCONNECT_DATATYPE.STRING8, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.ATC_HANDLE, "ATC AIRLINE", null, SIMCONNECT_DATATYPE.STRING64, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.FLAPS, "FLAPS HANDLE INDEX", "number", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.SLEW_ACTIVE, "IS SLEW ACTIVE", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.CRASH_DETECTION, "REALISM CRASH DETECTION", "bool", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_STATIC, "COM ACTIVE FREQUENCY:1", "Frequency BCD16", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_DYNAMIC, "COM ACTIVE FREQUENCY:1", "Frequency BCD16", SIMCONNECT_DATATYPE.INT32, 1f, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.PARKING, "AI TRAFFIC ASSIGNED PARKING", null, SIMCONNECT_DATATYPE.STRING32, 0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.RUNWAY, "AI TRAFFIC ASSIGNED RUNWAY", null, SIMCONNECT_DATATYPE.STRING8, 0f, SimConnect.SIMCONNECT_UNUSED);

            //struct as I use <DATA_DEFINITIONS, Type> map
            _simconnect.RegisterDataDefineStruct<AI_FIXED_DATA_GROUP>(DATA_DEFINITIONS.AI_FIXED_DATA_GROUP);
            _simconnect.RegisterDataDefineStruct<AI_EVENT_DATA_GROUP>(DATA_DEFINITIONS.AI_EVENT_DATA_GROUP_SHORT);
            _simconnect.RegisterDataDefineStruct<UserAircraft.DESCRIPTION>(DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE);

            _simconnect.RegisterDataDefineStruct<SIMPLE_VECTOR>(DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE);
            _simconnect.RegisterDataDefineStruct<FsTime.SIM_TIME>(DATA_DEFINITIONS.NOW_TIME);
            _simconnect.RegisterDataDefineStruct<SIMPLE_VECTOR>(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR);
            _simconnect.RegisterDataDefineStruct<COMPLEX_VECTOR>(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR);
            _simconnect.RegisterDataDefineStruct<WORLD_COORDINATES>(DATA_DEFINITIONS.COORDINATES);
            _simconnect.RegisterDataDefineStruct<WORLD_COORDINATES_HEADING>(DATA_DEFINITIONS.COORDINATES_HEADING);
            _simconnect.RegisterDataDefineStruct<WORLD_COORDINATES_ALTITUDE_SPEED>(DATA_DEFINITIONS.COORDINATES_ALTITUDE_SPEED);

            _simconnect.RegisterDataDefineStruct<NEW_AI_VALIDATION>(DATA_DEFINITIONS.NEW_AI_VALIDATION);
            _simconnect.RegisterDataDefineStruct<FLIGHT_NUMBER>(DATA_DEFINITIONS.FLIGHT_NUMBER);
            _simconnect.RegisterDataDefineStruct<ATC_HANDLE>(DATA_DEFINITIONS.ATC_HANDLE);

            _simconnect.RegisterDataDefineStruct<INTEGER_WRAPPER>(DATA_DEFINITIONS.FLAPS);
            _simconnect.RegisterDataDefineStruct<INTEGER_WRAPPER>(DATA_DEFINITIONS.SLEW_ACTIVE);
            _simconnect.RegisterDataDefineStruct<INTEGER_WRAPPER>(DATA_DEFINITIONS.CRASH_DETECTION);
            _simconnect.RegisterDataDefineStruct<INTEGER_WRAPPER>(DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_STATIC);
            _simconnect.RegisterDataDefineStruct<INTEGER_WRAPPER>(DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_DYNAMIC);

            _simconnect.RegisterDataDefineStruct<STRING8_WRAPPER>(DATA_DEFINITIONS.RUNWAY);
            _simconnect.RegisterDataDefineStruct<STRING32_WRAPPER>(DATA_DEFINITIONS.PARKING);
            _simconnect.RegisterDataDefineStruct<STRING32_WRAPPER>(DATA_DEFINITIONS.REGISTRATION);

            // The struct used for FLIGHT_NUMBER replies is STRING8_WRAPPER, the type
            // SetFsAiFlightNumber sends and the FLIGHT_NUMBER branch casts to.
            _simconnect.RegisterDataDefineStruct<STRING8_WRAPPER>(DATA_DEFINITIONS.FLIGHT_NUMBER);

            _simconnect.RegisterDataDefineStruct<INTEGER_WRAPPER>(DATA_DEFINITIONS.SIM_STATE);

            _simconnect.RegisterDataDefineStruct<UserAircraft.FS_STATE>(DATA_DEFINITIONS.USER_FS_STATE_UPDATE);
            _simconnect.RegisterDataDefineStruct<UserAircraft.SCHEDULE_TIME>(DATA_DEFINITIONS.USER_SCHEDULE_TIME);

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.NEXT_CYCLE_VIEW, "NEXT_SUB_VIEW");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.PREVIOUS_CYCLE_VIEW, "PREV_SUB_VIEW");

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.PAUSE_FS, "PAUSE_ON");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.RESUME_FS, "PAUSE_OFF");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.SLEW_ON, "SLEW_ON");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.SLEW_OFF, "SLEW_OFF");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.FREEZE_ALTITUDE, "FREEZE_ALTITUDE_SET");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.FREEZE_ATTITUDE, "FREEZE_ATTITUDE_SET");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.FREEZE_COORDINATES, "FREEZE_LATITUDE_LONGITUDE_SET");

            // Optional simulator command used to view AI aircraft
            if (aiCameraCommand != null)
                _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.ACTIVATE_AI_CAMERA, aiCameraCommand);

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.ACTIVATE_COCKPIT_CAMERA, "VIEW_CAMERA_SELECT_1");

            _simconnect.SubscribeToSystemEvent(SYSTEM_EVENTS.AI_ADDED, "ObjectAdded");
            _simconnect.SubscribeToSystemEvent(SYSTEM_EVENTS.AI_REMOVED, "ObjectRemoved");

            _simconnect.SubscribeToSystemEvent(SYSTEM_EVENTS.FS_STARTED, "SimStart");
            _simconnect.SubscribeToSystemEvent(SYSTEM_EVENTS.FS_STOPPED, "SimStop");

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.SET_COM_RADIO, "COM_RADIO_SET");

            _simconnect.SubscribeToSystemEvent(SYSTEM_EVENTS.POSITION_CHANGED, "PositionChanged");
            _simconnect.SubscribeToSystemEvent(SYSTEM_EVENTS.VIEW_CHANGED, "View");

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.TOGGLE_JETWAY, "TOGGLE_JETWAY");

            _simconnect.SubscribeToSystemEvent(SYSTEM_EVENTS.PAUSE_CHANGED, "Pause");

            // These client events are named and shared with other add-ons listening on the same
            // names. The strings must match exactly on both sides.
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.SHADOW_AI_ON, "STB.ShadowAIOn");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.SHADOW_AI_OFF, "STB.ShadowAIOff");

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.IS_STB_SERVER_AVAILABLE, "STB.IsServerAvailable");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.STB_SERVER_ONLINE, "STB.ServerOnline");

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.NEW_AI_CREATED_BY_STB_DS, "STB.NewAiCreatedByStbDs");

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.STB_SERVER_DELETE_AI, "STB.DeleteAI");

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.IS_AIROUND_AVAILABLE, "STB.IsAIRoundAvailable");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_IS_AVAILABLE, "STB.AIRoundIsAvailable");

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_VIEW_NONE, "STB.AIROUND_AI_VIEW_NONE");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_VIEW_FORWARD, "STB.AIROUND_AI_VIEW_FORWARD");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_VIEW_LOCKED_S, "STB.AIROUND_AI_VIEW_L_SPOT");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_VIEW_FLY_BY, "STB.AIROUND_AI_VIEW_FLY_BY");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_VIEW_TOP_DOWN, "STB.AIROUND_AI_VIEW_TOP_DOWN");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_VIEW_LANDING, "STB.AIROUND_AI_VIEW_LANDING");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_VIEW_ON_GRND_FOLLOW, "STB.AIROUND_AI_VIEW_ON_GRND_FOLLOW");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_VIEW_TAKE_OFF, "STB.AIROUND_AI_VIEW_TAKE_OFF");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_VIEW_OFF, "STB.AIROUND_AI_VIEW_OFF");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AIROUND_BAD_RC, "STB.AIROUND_BAD_RC");

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.GET_FS_TRAFFIC_SLIDERS, "STB.GET_FS_TRAFFIC_SLIDERS");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.FS_TRAFFIC_SLIDER_VALUES, "STB.FS_TRAFFIC_SLIDER_VALUES");

            // Only events in a notification group are delivered to OnRecvEvent. Events that are
            // only mapped can be sent but never received.
            _simconnect.AddClientEventToNotificationGroup(GROUP.DEFAULT, SYSTEM_EVENTS.STB_SERVER_ONLINE, false);
            _simconnect.AddClientEventToNotificationGroup(GROUP.STB_DS, SYSTEM_EVENTS.NEW_AI_CREATED_BY_STB_DS, false);

            _simconnect.AddClientEventToNotificationGroup(GROUP.DEFAULT, SYSTEM_EVENTS.AIROUND_IS_AVAILABLE, false);
            _simconnect.AddClientEventToNotificationGroup(GROUP.DEFAULT, SYSTEM_EVENTS.AIROUND_BAD_RC, false);
            _simconnect.AddClientEventToNotificationGroup(GROUP.DEFAULT, SYSTEM_EVENTS.FS_TRAFFIC_SLIDER_VALUES, false);

            _simconnect.SetNotificationGroupPriority(GROUP.DEFAULT, SimConnect.SIMCONNECT_GROUP_PRIORITY_STANDARD);
            _simconnect.SetNotificationGroupPriority(GROUP.STB_DS, SimConnect.SIMCONNECT_GROUP_PRIORITY_STANDARD);

            // receive reserved key events from FS
            _simconnect.MapClientEventToSimEvent(RESERVED_KEY_EVENTS.NOT_USED, null);
            _simconnect.MapClientEventToSimEvent(RESERVED_KEY_EVENTS.PREVIOUS, null);
            _simconnect.MapClientEventToSimEvent(RESERVED_KEY_EVENTS.NEXT, null);
            _simconnect.MapClientEventToSimEvent(RESERVED_KEY_EVENTS.ARRIVALS, null);
            _simconnect.MapClientEventToSimEvent(RESERVED_KEY_EVENTS.DEPARTURES, null);

            _simconnect.AddClientEventToNotificationGroup(GROUP.KEY_FORWARDING, RESERVED_KEY_EVENTS.PREVIOUS, false);
            _simconnect.AddClientEventToNotificationGroup(GROUP.KEY_FORWARDING, RESERVED_KEY_EVENTS.NEXT, false);
            _simconnect.AddClientEventToNotificationGroup(GROUP.KEY_FORWARDING, RESERVED_KEY_EVENTS.ARRIVALS, false);
            _simconnect.AddClientEventToNotificationGroup(GROUP.KEY_FORWARDING, RESERVED_KEY_EVENTS.DEPARTURES, false);

            // The key events must already be mapped and grouped before MapFsKeysToTB binds keys to
            // them.
            MapFsKeysToTB();

            // Seeding gives an immediate time value. After that, CHANGED sends new records only
            // when "ABSOLUTE TIME" moves more than 14 seconds or the day of week changes, because
            // of the epsilons in ConfigureTimeData.
            RequestDataOnUserObject_Updates(DATA_REQUESTS.PERIODIC_SIGNAL_NOW, DATA_DEFINITIONS.NOW_TIME, true);

            //  ---------------------------
            //  Time zone correction
            RequestDataOnUserObject_Updates(DATA_REQUESTS.TIME_ZONE_UPDATES,
                                            DATA_DEFINITIONS.TIME_ZONE,
                                            false
                                            );

            RequestSimState();
            RequestFsCrashDetectionState();
            FsActivateUserSubscriptions();

            // These two events ask other add-ons to announce themselves. Their replies come back
            // as STB_SERVER_AVAILABLE and AIROUND_AVAILABLE in OnRecvEvent.
            TransmitClientEvent(SYSTEM_EVENTS.IS_STB_SERVER_AVAILABLE, GROUP.DEFAULT, 0);
            TransmitClientEvent(SYSTEM_EVENTS.IS_AIROUND_AVAILABLE, GROUP.DEFAULT, 0);  

            // Lists the AI aircraft that already exist when connecting. New aircraft after this
            // arrive through the ObjectAdded subscription.
            _simconnect.RequestDataOnSimObjectType(DATA_REQUESTS.ALL_AI_AIRCRAFT_DATA, 
                                                   DATA_DEFINITIONS.AI_FIXED_DATA_GROUP,
                                                   200000, 
                                                   SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT);

            if (TraceLog.isActive) 
                TraceLog.Write("< SimConnectWrapper.ConfigureSimConnect.");
        }

        /// <summary>
        /// Setup all time data variable for simconnect
        /// </summary>
        private void ConfigureTimeData()
        {
            //Local Time
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NOW_TIME, "LOCAL TIME", "seconds", SIMCONNECT_DATATYPE.INT32, 1e9f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NOW_TIME, "ZULU TIME", "seconds", SIMCONNECT_DATATYPE.INT32, 1e9f, SimConnect.SIMCONNECT_UNUSED);
            // The 14 second epsilon on "ABSOLUTE TIME" sets the pace of the periodic time signal,
            // about one record per 14 simulated seconds.
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NOW_TIME, "ABSOLUTE TIME", "seconds", SIMCONNECT_DATATYPE.INT32, 14f, SimConnect.SIMCONNECT_UNUSED);

            // Epsilon 0 on the day of week means a new day sends a record at once.
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NOW_TIME, "LOCAL DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32, 0, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NOW_TIME, "LOCAL DAY OF MONTH", "number", SIMCONNECT_DATATYPE.INT32, 1e9f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NOW_TIME, "LOCAL MONTH OF YEAR", "number", SIMCONNECT_DATATYPE.INT32, 1e9f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NOW_TIME, "LOCAL YEAR", "number", SIMCONNECT_DATATYPE.INT32, 1e9f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NOW_TIME, "ZULU DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32, 1e9f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.NOW_TIME, "TIME ZONE OFFSET", "minutes", SIMCONNECT_DATATYPE.INT32, 0, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.RegisterDataDefineStruct<FsTime.SIM_TIME>(DATA_DEFINITIONS.NOW_TIME);

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.TIME_ZONE, "TIME ZONE OFFSET", "minutes", SIMCONNECT_DATATYPE.INT32, 0, SimConnect.SIMCONNECT_UNUSED);

            _simconnect.RegisterDataDefineStruct<INTEGER_WRAPPER>(DATA_DEFINITIONS.TIME_ZONE);
        }


        protected override void RequestSimState()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestSystemState(SIMULATOR_STATE, Sim)");
            _simconnect.RequestSystemState(DATA_REQUESTS.SIMULATOR_STATE, "Sim");
        }

        private void SimConnect_OnRecvQuit(SimConnect sender,
                                           SIMCONNECT_RECV data)
        {
            base.FSClosed();
        }


        private void SimConnect_OnRecvException(SimConnect sender,
                                                SIMCONNECT_RECV_EXCEPTION data)
        {
            // Enum.ToObject keeps codes the enum does not name. ToString then prints the raw
            // number.
            SIMCONNECT_EXCEPTION eException = (SIMCONNECT_EXCEPTION)Enum.ToObject(typeof(SIMCONNECT_EXCEPTION), data.dwException);

            if (TraceLog.isActive)
            {
                TraceLog.Write(
                    String.Format("*** SimConnect Exception received: {0} ({1})",
                                  eException.ToString(),
                                  data.dwException
                                  )
                );

                TraceLog.Write(
                    String.Format("*** SimConnect Exception details: FsObjectId #{0}#, SendID {1}",
                                  data.dwID, 
                                  data.dwSendID
                                  )
                );
            }
        }

        private void SimConnect_OnRecvEvent(SimConnect sender, 
                                            SIMCONNECT_RECV_EVENT recEvent)
        {

            // The switch is on uEventID. The dwData meaning depends on each event.
            switch (recEvent.uEventID)
            {
                case (uint)SYSTEM_EVENTS.PAUSE_CHANGED:

                    _simState.ChangePauseState(recEvent.dwData);

                    break;            
                
                case (uint)SYSTEM_EVENTS.FS_STOPPED:
                    base.FsStopped();
                    break;

                case (uint)SYSTEM_EVENTS.FS_STARTED:
                    base.FsStarted();
                    break;

                case (uint)SYSTEM_EVENTS.POSITION_CHANGED:
                    base.FSUserRepositioned();
                    break;
                    
                case (uint)SYSTEM_EVENTS.VIEW_CHANGED:
                    base.FSViewChanged(recEvent.dwData);
                    break;

                case (uint)SYSTEM_EVENTS.STB_SERVER_ONLINE:
                    base.STBServerOnline(recEvent.dwData);
                    break;


                case (uint)SYSTEM_EVENTS.NEW_AI_CREATED_BY_STB_DS:

                    base.HandleNewStbdsAi(recEvent.dwData);
                    break;

                case (uint)SYSTEM_EVENTS.AIROUND_IS_AVAILABLE:

                    base.STBServerAIRoundOnline();
                    break;

                case (uint)SYSTEM_EVENTS.AIROUND_BAD_RC:
                    base.STBServerAIRoundError(recEvent.dwData);
                    break;

                case (uint)SYSTEM_EVENTS.FS_TRAFFIC_SLIDER_VALUES:
                    base.FsTrafficSliders(recEvent.dwData);
                    break;

                default:

                    // Every event id not handled above is taken as a reserved key. dwData carries
                    // the down or up value set in MapFsKeysToTB (100 to 103, or 200). Only a false
                    // return is traced.
                    if (!base.FSReservedKeyPressed((RESERVED_KEY_EVENTS)(int)recEvent.dwData))
                    {
                        if (TraceLog.isActive)
                            TraceLog.Write(String.Format("Unknown System Event Received, ID: {0}", recEvent.uEventID));
                    }
                    break;
            }
        }

        private void SimConnect_OnRecvOpen(SimConnect sender, 
                                           SIMCONNECT_RECV_OPEN data)
        {
            StringBuilder szSimConnectVersion = new StringBuilder();
            StringBuilder szApplicationVersion = new StringBuilder();

            // Builds the version as major.minor.buildMajor.buildMinor, for example "4.5.12.30293".
            szApplicationVersion.Append(data.dwApplicationVersionMajor);
            szApplicationVersion.Append(".");
            szApplicationVersion.Append(data.dwApplicationVersionMinor);
            szApplicationVersion.Append(".");
            szApplicationVersion.Append(data.dwApplicationBuildMajor);
            szApplicationVersion.Append(".");
            szApplicationVersion.Append(data.dwApplicationBuildMinor);

            
            szSimConnectVersion.Append(data.dwSimConnectVersionMajor);
            szSimConnectVersion.Append(".");
            szSimConnectVersion.Append(data.dwSimConnectVersionMinor);
            szSimConnectVersion.Append(".");
            szSimConnectVersion.Append(data.dwSimConnectBuildMajor);
            szSimConnectVersion.Append(".");
            szSimConnectVersion.Append(data.dwSimConnectBuildMinor);

            base.FSInterfaceOpened(data.szApplicationName, szApplicationVersion.ToString(), szSimConnectVersion.ToString());
        }
        
        #region MapFsKetsToTB

        /// <summary>
        /// Removes special keys configured for TB & Co
        /// </summary>
        /// <param name="liveSettings"></param>
        protected override void ClearFsKeyMappings(StbSettings liveSettings)
        {
            if (_simconnect != null)
            {
                // The group is turned off before the keys are removed, so no key event is sent
                // while the mappings are being removed.
                _simconnect.SetInputGroupState(GROUP.KEY_FORWARDING, (uint)SIMCONNECT_STATE.OFF);

                // Only keys that were set can have been mapped, which is the same test
                // MapFsKeysToTB uses.
                if (liveSettings.fsArrivalsKey != null && liveSettings.fsArrivalsKey != "")
                {
                    _simconnect.RemoveInputEvent(GROUP.KEY_FORWARDING, liveSettings.fsArrivalsKey);
                }

                if (liveSettings.fsDeparturesKey != null && liveSettings.fsDeparturesKey != "")
                {
                    _simconnect.RemoveInputEvent(GROUP.KEY_FORWARDING, liveSettings.fsDeparturesKey);
                }

                if (liveSettings.fsNextKey != null && liveSettings.fsNextKey != "")
                {
                    _simconnect.RemoveInputEvent(GROUP.KEY_FORWARDING, liveSettings.fsNextKey);
                }

                if (liveSettings.fsPreviousKey != null && liveSettings.fsPreviousKey != "")
                {
                    _simconnect.RemoveInputEvent(GROUP.KEY_FORWARDING, liveSettings.fsPreviousKey);
                }
            }
        }
        #endregion


        private void SimConnect_OnRecvEventObjectAddRemove(SimConnect sender, 
                                                           SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE recEvent    
                                                           ) 
        {
                switch (recEvent.uEventID)
            {
                    //New simulator object....
                case (uint)SYSTEM_EVENTS.AI_ADDED:          
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("SimConnect_OnRecvEventObjectAddRemove:  New AI Callback, id: #{0}#. ", recEvent.dwData));
                        TraceLog.Write(String.Format("SimConnect.RequestDataOnSimObject(DATA_REQUESTS.NEW_AI_OBJECT, recEvent.dwData:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", recEvent.dwData));
                    }

                        // Only the "CATEGORY" field is requested first. The reply goes to
                        // FSNewAIObjectCreated, where the category can be checked before any full
                        // AI data is fetched.
                        _simconnect.RequestDataOnSimObject(DATA_REQUESTS.NEW_AI_OBJECT, DATA_DEFINITIONS.NEW_AI_VALIDATION, recEvent.dwData, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

                    break;
                    
                //Simulator object deleted....
                case (uint)SYSTEM_EVENTS.AI_REMOVED:          
                    // The user aircraft also appears in remove events. Passing it on would treat
                    // the user as a deleted AI.
                    if (recEvent.dwData != SimConnect.SIMCONNECT_OBJECT_ID_USER)
                    {
                        ProcessAIMovementDeletion(recEvent.dwData, TrafficBoard.OBJECT_DELETE_REQUESTOR.FLIGHT_SIMULATOR);
                    }
                    else
                    {
                        if (TraceLog.isActive)
                            TraceLog.Write("SimConnect_OnRecvEventObjectAddRemove(): Received user object id !");
                    }
                    break;

                default:
                        if (TraceLog.isActive)
                            TraceLog.Write(String.Format("Unexpected AI Add/Remove event signature, {0} on object {1}", recEvent.uEventID, recEvent.dwData));
                    break;
            }
        }

        private void SimConnect_OnRecvSimobjectData(SimConnect sender, 
                                                    SIMCONNECT_RECV_SIMOBJECT_DATA data)
        {
            switch ((DATA_REQUESTS)data.dwRequestID)
            {
                case DATA_REQUESTS.PERIODIC_SIGNAL_NOW: 
                    {                      
                        // With a registered struct, dwData is an object array holding one instance
                        // of that struct.
                        FsTime.SIM_TIME time = (FsTime.SIM_TIME)((object[])(data.dwData))[0];
                        base.FSPeriodicSignal(ref time);
                    }
                    break;

                case DATA_REQUESTS.NEW_AI_OBJECT:
                    {
                        base.FSNewAIObjectCreated(data.dwObjectID, (NEW_AI_VALIDATION)((object[])(data.dwData))[0]);
                    }
                    break;

                case DATA_REQUESTS.NEW_AI_AIRCRAFT:
                    {
                        AI_FIXED_DATA_GROUP data1 = (AI_FIXED_DATA_GROUP)((object[])(data.dwData))[0];
                        base.FSNewFlightCreated(data.dwObjectID, ref data1);
                    }
                    break;

                case DATA_REQUESTS.NEXT_LEG:
                    {
                        AI_FIXED_DATA_GROUP data1 = (AI_FIXED_DATA_GROUP)((object[])(data.dwData))[0];
                        base.FSNextFlightSchedule(data.dwObjectID, ref data1);
                    }
                    break;

                case DATA_REQUESTS.CRASH_DETECTION:
                    {
                        INTEGER_WRAPPER crashDetection = (INTEGER_WRAPPER)((object[])(data.dwData))[0];
                        _crashDetectionEnabled = Convert.ToBoolean(crashDetection.value);
                    }
                    break;

                case DATA_REQUESTS.CHASE_USER_AIRCRAFT_VECTOR:
                    {   COMPLEX_VECTOR data1 = (COMPLEX_VECTOR)((object[])(data.dwData))[0];
                        base.FSChase_UserVector(ref data1);
                        break;
                    }

                case DATA_REQUESTS.CHASE_AI_AIRCRAFT_VECTOR:
                    {
                        SIMPLE_VECTOR data1 = (SIMPLE_VECTOR)((object[])(data.dwData))[0];
                        base.FSChase_AIVector(ref data1);
                        break;
                    }

                case DATA_REQUESTS.FOLLOW_AI_USER_POSITION:
                    {
                        WORLD_COORDINATES_ALTITUDE_SPEED data1 = (WORLD_COORDINATES_ALTITUDE_SPEED)((object[])(data.dwData))[0];
                        base.FSFollow_UserVector(ref data1);
                    }
                    break;

                case DATA_REQUESTS.FOLLOW_AI_AI_POSITION:
                    {
                        WORLD_COORDINATES_HEADING data1 = (WORLD_COORDINATES_HEADING)((object[])(data.dwData))[0];
                        base.FSFollow_AIVector(ref data1);
                    }
                    break;
                    
                case DATA_REQUESTS.SLEW_STATE_FOR_CHASE_AI:
                    {
                        INTEGER_WRAPPER slewMode = (INTEGER_WRAPPER)((object[])(data.dwData))[0];
                        // Any positive value counts as slew on.
                        if (slewMode.value > 0)
                        {
                            base.FSChase_SlewState(true);
                        }
                        else
                        {
                            base.FSChase_SlewState(false);
                        }
                    }
                    break;

                case DATA_REQUESTS.DELETE_AI_COORDINATES:
                    {
                        WORLD_COORDINATES data2 = (WORLD_COORDINATES)((object[])(data.dwData))[0];
                        base.FSDeleteAICoordinates(data.dwObjectID, ref data2);
                    }
                    break;

                case DATA_REQUESTS.MTB_FLIGHT_ARRIVAL_GATE:
                    {
                        STRING32_WRAPPER arrivalGate = (STRING32_WRAPPER)((object[])(data.dwData))[0];
                        base.FsStbOperatedArrivalGate(data.dwObjectID, arrivalGate.value);
                    }
                    break;

                case DATA_REQUESTS.COM1_FREQUENCY:
                    {
                        INTEGER_WRAPPER frequency = (INTEGER_WRAPPER)((object[])(data.dwData))[0];
                        base.FSAIComFrequency(frequency.value);
                    }
                    break;
                    
                case DATA_REQUESTS.BEGIN_LISTEN_AI:
                    {
                        INTEGER_WRAPPER userActiveCom1 = (INTEGER_WRAPPER)((object[])(data.dwData))[0];
                        base.FSBeginListenAI(userActiveCom1.value);
                    }
                    break;

                case DATA_REQUESTS.USER_COM1_FREQUENCY_UPDATES:
                    {
                        INTEGER_WRAPPER userCom1 = (INTEGER_WRAPPER)((object[])(data.dwData))[0];
                        base.FSUserCom1Changed((uint)userCom1.value);
                    }
                    break;

                case DATA_REQUESTS.USER_AIRCRAFT_DATA_UPDATES:
                    {
                        UserAircraft.DESCRIPTION description = (UserAircraft.DESCRIPTION)((object[])(data.dwData))[0];
                        base.FsUserDescriptionUpdate(ref description);
                    }
                    break;

                case DATA_REQUESTS.USER_SCHEDULE_TIME:
                    {
                        UserAircraft.SCHEDULE_TIME schedule = (UserAircraft.SCHEDULE_TIME)((object[])(data.dwData))[0];
                        base.FsUserScheduleUpdate(ref schedule);
                    }
                    break;

                case DATA_REQUESTS.ARRIVAL_RUNWAY:
                    {
                        STRING8_WRAPPER runway = (STRING8_WRAPPER)((object[])(data.dwData))[0];
                        base.FSArrivalRunway(data.dwObjectID, runway.value);
                    }
                    break;

                case DATA_REQUESTS.DEPARTURE_RUNWAY:
                    {
                        STRING8_WRAPPER runway = (STRING8_WRAPPER)((object[])(data.dwData))[0];
                        base.FSDepartureRunway(data.dwObjectID, runway.value);
                    }
                    break;

                case DATA_REQUESTS.ARRIVAL_GATE:
                    {
                        STRING32_WRAPPER parking = (STRING32_WRAPPER)((object[])(data.dwData))[0];
                        base.FSArrivalParking(data.dwObjectID, parking.value);
                    }
                    break;

                case DATA_REQUESTS.DEPARTURE_GATE:
                    {
                        STRING32_WRAPPER parking = (STRING32_WRAPPER)((object[])(data.dwData))[0];
                        base.FSDepartureParking(data.dwObjectID, parking.value);
                    }
                    break;

                case DATA_REQUESTS.FLIGHT_NUMBER:
                    {
                        STRING8_WRAPPER flightNumber = (STRING8_WRAPPER)((object[])(data.dwData))[0];
                        base.FSFlightNumber(data.dwObjectID, flightNumber.value);
                    }
                    break;

                case DATA_REQUESTS.USER_SLEW_UPDATES:
                    {
                        INTEGER_WRAPPER slew = (INTEGER_WRAPPER)((object[])(data.dwData))[0];
                        base.FSUserSlewUpdate(Convert.ToBoolean(slew.value));
                    }
                    break;

                case DATA_REQUESTS.NON_BGL_FLIGHT_PLAN:
                    {
                        AI_FIXED_DATA_GROUP data1 = (AI_FIXED_DATA_GROUP)((object[])(data.dwData))[0];
                        base.FSAINonBGLFlightPlan(data.dwObjectID, ref data1);
                    }
                    break;

                case DATA_REQUESTS.USER_FS_STATE_UPDATES:
                    {
                        UserAircraft.FS_STATE state = (UserAircraft.FS_STATE)((object[])(data.dwData))[0];
                        base.FsUserStateUpdate(ref state, false);
                        break;
                    }

                case DATA_REQUESTS.USER_FS_STATE_FIRST:
                    {
                        UserAircraft.FS_STATE initialState = (UserAircraft.FS_STATE)((object[])(data.dwData))[0];
                        base.FsUserStateUpdate(ref initialState, true);
                        break;
                    }

                case DATA_REQUESTS.USER_AIRCRAFT_VECTOR_FIRST:
                    {
                        SIMPLE_VECTOR coordinates = (SIMPLE_VECTOR)((object[])(data.dwData))[0];
                        base.FsUserVectorUpdate(ref coordinates, true);
                        break;
                    }

                case DATA_REQUESTS.USER_AIRCRAFT_VECTOR_UPDATES:
                    {
                        SIMPLE_VECTOR coordinates = (SIMPLE_VECTOR)((object[])(data.dwData))[0];
                        base.FsUserVectorUpdate(ref coordinates, false);
                        break;
                    }

                case DATA_REQUESTS.TIME_ZONE_UPDATES:
                    {
                        INTEGER_WRAPPER timezone = (INTEGER_WRAPPER)((object[])(data.dwData))[0];
                        base.FsTimeZoneChange(timezone.value);
                    }
                    break;

                case DATA_REQUESTS.PERIODIC_SIGNAL_SIMSTART:
                    {
                        FsTime.SIM_TIME time = (FsTime.SIM_TIME)((object[])(data.dwData))[0];
                        base.FsTimeSimStart(ref time);
                    }
                    break;

                case DATA_REQUESTS.USER_AIRCRAFT_VECTOR_SIMSTART:
                    {
                        SIMPLE_VECTOR coordinates = (SIMPLE_VECTOR)((object[])(data.dwData))[0];
                        base.FsUserVectorSimStart(ref coordinates);
                    }
                    break;

                case DATA_REQUESTS.ARRIVAL_GATE_FINAL:
                    {
                        STRING32_WRAPPER parking = (STRING32_WRAPPER)((object[])(data.dwData))[0];
                        base.FsArrivalParkingFinal(data.dwObjectID, parking.value);
                    }
                    break;

                // Per-object AI update requests use the object id as their request id, so they
                // land here. Any new DATA_REQUESTS value needs its own case, or its data is cast
                // to AI_EVENT_DATA_GROUP.
                default:
                    {
                        AI_EVENT_DATA_GROUP data1 = (AI_EVENT_DATA_GROUP)((object[])(data.dwData))[0];
                        base.FSAIObjectUpdated(data.dwObjectID, data1);
                    }
                    break;
            }
        }
      
        private void SimConnect_OnRecvSimobjectDataByType(SimConnect sender, 
                                                          SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE data)
        {
            DATA_REQUESTS req = (DATA_REQUESTS)data.dwRequestID;

            switch (req)
            {
                case DATA_REQUESTS.ALL_AI_AIRCRAFT_DATA:
                    // Called once per aircraft, with the entry number and total count, so the
                    // receiver can tell when the list is complete.
                    base.FsAircraftList(data.dwentrynumber, data.dwoutof, data.dwObjectID, (AI_FIXED_DATA_GROUP)((object[])(data.dwData))[0]);
                    break;

                case DATA_REQUESTS.VIEW_AI_AIRCRAFT_LIST:
                    _aiViewer.HandleListCallback(data.dwentrynumber, data.dwoutof, data.dwObjectID);
                    break;

                default:
                    if (TraceLog.isActive)
                        TraceLog.Write("SimConnectWrapper.SimConnect_OnRecvSimobjectDataByType: Unknown request ID: {0} " + data.dwRequestID);
                    break;
            }

        }


        
        private void SimConnect_OnRecvAssignedObjectID(SimConnect sender, 
                                                       SIMCONNECT_RECV_ASSIGNED_OBJECT_ID data)
        {
            // The request id is the STB_CREATED_AI value passed to CreateFsParkedAi or
            // CreateAirbourneAI, so the new object id can be matched to that creation.
            base.FsNewAICreatedByStb(data.dwRequestID, data.dwObjectID);
        }

        private void SimConnect_OnRecvSystemState(SimConnect sender, 
                                                  SIMCONNECT_RECV_SYSTEM_STATE data)
        {
            _simRunState = (SIMULATOR_RUN_STATE)Enum.ToObject(typeof(SIMULATOR_RUN_STATE), data.dwInteger);


            if (TraceLog.isActive)
                TraceLog.Write(String.Format("SimConnect_OnRecvSystemState: Simulatoir state {0} ", _simState));
        }

        protected override void DeleteFsStbManagedAi(uint fsObjectId)
        {
            // Removal is confirmed by the ObjectRemoved event, which calls
            // ProcessAIMovementDeletion.
            _simconnect.AIRemoveObject(fsObjectId, SYSTEM_EVENTS.DELETE_STB_MANAGED_AI);

            if (TraceLog.isActive)
                TraceLog.Write(string.Format("DeleteFsStbManagedAi: Deleting #{0}#.", fsObjectId));
        }
        
        protected override void RequestFsTimeForUserSchedule()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(USER_SCHEDULE_TIME, USER_SCHEDULE_TIME, SimConnect.SIMCONNECT_OBJECT_ID_USER,  SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_SCHEDULE_TIME, DATA_DEFINITIONS.USER_SCHEDULE_TIME, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsFirstUserState()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(USER_FS_STATE_FIRST, USER_FS_STATE_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,  SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // USER_PLANE_STATE differs from USER_STATE_UPDATES only in passing true to
            // FsUserStateUpdate, which marks this as the first state.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_FS_STATE_FIRST, DATA_DEFINITIONS.USER_FS_STATE_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, 
                                               SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

        }

        protected override void RequestFsUserRadio()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(COM1_FREQUENCY, COM1_ACTIVE_FREQUENCY_STATIC, SimConnect.SIMCONNECT_OBJECT_ID_USER,  SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // The reply uses the USER_COM1_FREQUENCY request id, so it reaches FSUserCom1Changed
            // the same way as the periodic updates.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_COM1_FREQUENCY_UPDATES, DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_STATIC, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                               SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        protected override void RequestFsFirstUserVector()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(USER_AIRCRAFT_VECTOR_FIRST, USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,  SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // USER_VECTOR_FIRST passes true to FsUserVectorUpdate. USER_VECTOR_UPDATES, used for
            // the same data, passes false.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_AIRCRAFT_VECTOR_FIRST, DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, 
                                               SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

        }

        protected override void RequestFsUserVector(bool withUpdates)
        {
            if (withUpdates)
            {
                if (TraceLog.isActive)
                    TraceLog.Write("SimConnect.RequestDataOnSimObject(USER_AIRCRAFT_VECTOR_UPDATES, USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,  SIMCONNECT_PERIOD.SECONDS, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)");
                // This uses the same request id as the subscription in
                // FsActivateUserSubscriptions, so it replaces that request and does not add a
                // second one.
                _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_AIRCRAFT_VECTOR_UPDATES, DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                                   SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
            }
            else
            {
                if (TraceLog.isActive)
                    TraceLog.Write("SimConnect.RequestDataOnSimObject(USER_AIRCRAFT_VECTOR_UPDATES, USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,  SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
                // A one-shot request under the update id replaces the running subscription, so
                // updates stop after this value.
                _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_AIRCRAFT_VECTOR_UPDATES, DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, 
                                                   SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
            }
        }

        
        protected override void RequestFsUserVectorSimStart()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(USER_AIRCRAFT_VECTOR_SIMSTART, USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,  SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // A separate request id sends this reply to FsUserVectorSimStart and keeps it apart
            // from normal updates.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_AIRCRAFT_VECTOR_SIMSTART, DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                               SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }
        

        protected override void RequestFsUserDescription()
        {
            if (TraceLog.isActive)
                TraceLog.Write("SimConnect.RequestDataOnSimObject(.USER_AIRCRAFT_DATA_UPDATES, USER_AIRCRAFT_DESCRIPTION_UPDATE,, SimConnect.SIMCONNECT_OBJECT_ID_USER,  SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_AIRCRAFT_DATA_UPDATES, DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                               SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }


        #region TestSubClass
        protected override void TestSubClass()
        {
            try
            {
                // When there is no connection, the NullReferenceException is swallowed, so this
                // call does nothing.
                _simconnect.TestMarshaling();
            }
            catch (NullReferenceException)
            {
            }

        }
        #endregion


        protected override void ActivateAiCamera()
        {
            if (TraceLog.isActive)
                TraceLog.Write(">< SimConnect.ActivateAiCamera()");

            // When no AI camera command was configured, this sends AI_CAMERA without it being
            // mapped to any simulator event.
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, SYSTEM_EVENTS.ACTIVATE_AI_CAMERA, 0, GROUP.PRIORITY, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        protected override void CycleViewForward()
        {
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, SYSTEM_EVENTS.NEXT_CYCLE_VIEW, 0, GROUP.PRIORITY, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        protected override void CycleViewBackwards()
        {
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, SYSTEM_EVENTS.PREVIOUS_CYCLE_VIEW, 0, GROUP.PRIORITY, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        protected override void RequestViewAiList()
        {
            if (TraceLog.isActive)
                TraceLog.Write(">< SimConnectWrapper.RequestViewAiList()");

            // The reply goes to _aiViewer.HandleListCallback through the REQUEST_VIEW_AI_LIST
            // case, not to FsAircraftList.
            _simconnect.RequestDataOnSimObjectType(DATA_REQUESTS.VIEW_AI_AIRCRAFT_LIST, DATA_DEFINITIONS.NEW_AI_VALIDATION, 200000, SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT);
        }
    }
}
