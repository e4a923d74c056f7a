/*
 * Forwards flight, flight-group, prediction, id-map and AI-creation requests to a remote data
 * server through the StbUt2DataClient proxy held in _client. The constructor opens that proxy
 * before it builds the id map. Most calls go through a public or override entry point that hands
 * off to a private worker with retry set to true. If a worker gets a CommunicationException, it
 * closes and reopens the proxy and calls itself once with retry false, so a second failure becomes
 * an StbDisconnectException. An unreachable endpoint, or any other exception whose type name
 * starts with the System.ServiceModel namespace, becomes an StbDisconnectException at once; all
 * other exceptions are rethrown.
 */
using ExternalSharing;
using FSObjects;
using static FSObjects.Flights;
using static FSObjects.Sliders;
using STB.Messages;
using STB.Ut2SqliteApi;
using STB.Utilities;
using System;
using System.Collections.Generic;
using STB.Simulator;

namespace STB.Ut2Interface
{
    /// <summary>
    /// Derived class that handles connections to an STB Data Server as a remote user.
    /// </summary>
    public class Ut2RemoteDatabase : Ut2Database
    {
        /// <summary>
        /// Compared against the start of the exception's full type name. For example,
        /// System.ServiceModel.QuotaExceededException matches, and so does any type in a namespace
        /// nested under System.ServiceModel.
        /// </summary>
        private const string SERVICE_MODEL_SIGNATURE = "System.ServiceModel"; // Used for detection of WCF exceptions

        /// <summary>
        /// Proxy to the data server. It is null between CloseAgent and the next OpenAgent, and it
        /// is replaced by a new instance on every reconnect.
        /// </summary>
        private StbUt2DataClient _client;

        // ----------------------------------------------------------------------
        // Constructor
        // ----------------------------------------------------------------------
        public Ut2RemoteDatabase()
        {

            // Order matters: OpenAgent creates _client, which every remote method here uses, so
            // the id map is built only after the channel is open. If the open fails, an
            // StbDisconnectException leaves the constructor.
            if (TraceLog.isActive)
                TraceLog.Write("Remote UT2 Database support is active");

            // Open channel to UT2 service agent.
            OpenAgent();

            // Build the Id Map
            MakeIdMap();
        }

        // ----------------------------------------------------------------------
        // RemoteAccess Functions
        // ----------------------------------------------------------------------
        public string GetStbDsVersion()
        {
            // Unlike the other remote calls, the version query has no retry path. A
            // CommunicationException that is not an EndpointNotFoundException falls to the general
            // handler, and its type name turns it into an StbDisconnectException.
            string result = null;

            try
            {
                result = _client.GetStbDsVersion();
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (Exception ex)
            {
                // For example, a System.InvalidOperationException does not match the prefix and is
                // rethrown as it is. A ServiceModel type becomes a disconnect, with the original
                // kept as the inner exception.
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            // Reached only when the call succeeds; every failure above ends in a throw.
            return result;
        }

        // --------------------------------------------------------------------
        // Get Data from UT2 Overrides
        // ---------------------------------------------------------------------
        public override void GetFlight(int flightId, PlaneInfo ut2FlightData)
        {
            // Looks up the flight in the database named by the caller's DBPath, then passes the
            // caller's object and the fetched data to Merge. Nothing is returned.
            Ut2DbFlightData pt = GetFlight(ut2FlightData.DBPath, flightId);
            Merge(ut2FlightData, pt);
        }

        public override Ut2DbFlightData GetFlight(string database, int flightId)
        {
            // Public entry point, which always allows one reconnect and retry.
            return GetFlight(database, flightId, true);
        }

        private Ut2DbFlightData GetFlight(string database, int flightId, bool retry)
        {
            // The retry flag is traced on entry, so a log shows True for the first attempt and
            // False for the retried one.
            if (TraceLog.isActive)
                TraceLog.Write("> Ut2RemoteDatabase.GetFlight Retry " + retry);

            Ut2DbFlightData mapItem;

            try
            {
                mapItem = _client.GetFlight(database, flightId);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                // Comes before the CommunicationException clause because EndpointNotFoundException
                // derives from it. An unreachable server is treated as final and is never retried.
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetFlight Retrying after Communication Exception\n{0}\n{1}", ex, ex.InnerException));

                // Retry path: close the failed channel, open a new one, then call again with retry
                // false. If the second attempt also fails with a CommunicationException, it
                // reaches the else branch. Exceptions thrown inside this catch block, including
                // those from OpenAgent, skip the sibling catch clauses below and go straight to
                // the caller.
                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    mapItem = GetFlight(database, flightId, false);
                }
                else
                {
                    // Reached only on the second attempt, so each request makes at most two server
                    // calls.
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ex);
                }
            }
            catch (Exception ex)
            {
                // Fallback for anything not derived from CommunicationException. For example, a
                // System.TimeoutException from the proxy has a type name that starts with System.
                // but not System.ServiceModel, so it is rethrown rather than converted.
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            // The exit trace is written once per call level, so a retried call logs two exit
            // lines.
            if (TraceLog.isActive)
                TraceLog.Write("< Ut2RemoteDatabase.GetFlight");

            return mapItem;
        }

        /// <summary>
        /// Same retry-once pattern as GetFlight, fetching the group for a flight id through the
        /// server's GetAirbourneGroup.
        /// </summary>
        protected override Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId)
        {
            return GetAirbourneGroup(database, flightId, true);
        }

        private Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId, bool retry)
        {
            if (TraceLog.isActive)
                TraceLog.Write("> Ut2RemoteDatabase.GetAirbourneGroup Retry " + retry);

            Ut2DbFlightGroup group;

            try
            {
                group = _client.GetAirbourneGroup(database, flightId);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetAirbourneGroup Retrying after Communication Exception\n{0}\n{1}", ex, ex.InnerException));

                // One retry only: the recursive call passes false, so a repeated failure throws
                // instead of recursing again.
                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    group = GetAirbourneGroup(database, flightId, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ex);
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            if (TraceLog.isActive)
                TraceLog.Write("< Ut2RemoteDatabase.GetAirbourneGroup");

            return group;
        }

        /// <summary>
        /// Ground groups also take the linked flight id, which is sent to the server unchanged in
        /// both attempts.
        /// </summary>
        protected override Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId)
        {
            return GetGroundGroup(database, flightId, linkedFlightId, true);
        }

        private Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId, bool retry)
        {
            if (TraceLog.isActive)
                TraceLog.Write("> Ut2RemoteDatabase.GetGroundGroup Retry " + retry);

            Ut2DbFlightGroup group;

            try
            {
                group = _client.GetGroundGroup(database, flightId, linkedFlightId);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetGroundGroup Retrying after Communication Exception\n{0}\n{1}", ex, ex.InnerException));

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // The recursive retry also passes linkedFlightId, so a change to the parameter
                    // list must be made both here and in the override above.
                    group = GetGroundGroup(database, flightId, linkedFlightId, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ex);
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            if (TraceLog.isActive)
                TraceLog.Write("< Ut2RemoteDatabase.GetGroundGroup");

            return group;
        }

        /// <summary>
        /// This path only reads ut2Start and ut2End from timers and ut2Daily and ut2Weekly from
        /// sliders, and never assigns to either, so passing them by ref leaves the caller's values
        /// unchanged here.
        /// </summary>
        protected override List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO, ref PREDICTED_FLIGHT_TIMERS timers, ref TRAFFIC sliders)
        {
            return GetPlannedFlights(airportICAO, ref timers, ref sliders, true);
        }

        private List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO, ref PREDICTED_FLIGHT_TIMERS timers, ref TRAFFIC sliders, bool retry)
        {

            if (TraceLog.isActive)
                TraceLog.Write("> Ut2RemoteDatabase.GetPlannedFlights: Retry " + retry );

            List<Ut2DbPredictionData> result;
            
            try
            {
                // The server receives the airport code, the two time bounds and the two traffic
                // values as separate arguments rather than as the structs.
                result = _client.GetPredictions(airportICAO, timers.ut2Start, timers.ut2End, sliders.ut2Daily, sliders.ut2Weekly); 
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetPlannedFlights: Retrying after Communication Exception\n{0}\n{1}", ex, ex.InnerException));

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // The same ref arguments are passed to the retry, so both attempts send
                    // identical values.
                    result = GetPlannedFlights(airportICAO, ref timers, ref sliders, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ex);
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            if (TraceLog.isActive)
                TraceLog.Write("< Ut2RemoteDatabase.GetPlannedFlights");

            return result;
        }

        // -----------------------------------------------------------------
        // AI Functions
        // -----------------------------------------------------------------

        public bool ViewAI(uint fsObjectId)
        {
            // Forwards the simulator object id to the server's ViewAI. The bool result is whatever
            // the server returns, after at most one reconnect.
            return ViewAI(fsObjectId, true);
        }

        private bool ViewAI(uint fsObjectId, bool retry)
        {
            if (TraceLog.isActive)
                TraceLog.Write("> Ut2RemoteDatabase.ViewAI: Retry " + retry );

            bool result;

            try
            {
                result = _client.ViewAI(fsObjectId);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.ViewAI: Retrying after Communication Exception\n{0}\n{1}", ex, ex.InnerException));
                
                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    result = ViewAI(fsObjectId, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ex);
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            if (TraceLog.isActive)
                TraceLog.Write("< Ut2RemoteDatabase.ViewAI");

            return result;
        }

        /// <summary>
        /// Forwards the departure and arrival ICAO codes and the cruise altitude unchanged. Nothing
        /// is checked on this side, so empty codes or a zero altitude are sent as they are.
        /// </summary>
        public bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt)
        {
            return CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt, true);
        }
        
        private bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt, bool retry)
        {
            if (TraceLog.isActive)
                TraceLog.Write("> Ut2RemoteDatabase.CreateAndLoadAiFlightPlan(): Retry " + retry );

            bool result;

            try
            {
                // cruiseAlt is a ushort, so the value is already limited to 0 to 65535 before it
                // reaches the server.
                result = _client.CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.CreateAndLoadAiFlightPlan: Retrying after Communication Exception\n{0}\n{1}", ex, ex.InnerException));
                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    result = CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ex);
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            if (TraceLog.isActive)
                TraceLog.Write("< Ut2RemoteDatabase.CreateAndLoadAiFlightPlan()");

            return result;
        }

        /// <summary>
        /// The public name is CreateAirboureAi and the private worker is CreateAirbourneAi. The
        /// plan object is sent to the server along with the request id, title, registration and
        /// flight number.
        /// </summary>
        public bool CreateAirboureAi(uint requestId, string title, string registration, int flightNumber, FlightPlannerBase plan)
        {
            return CreateAirbourneAi(requestId, title, registration, flightNumber, plan, true);
        }

        private bool CreateAirbourneAi(uint requestId, string title, string registration, int flightNumber, FlightPlannerBase plan, bool retry)
        {
            if (TraceLog.isActive)
                TraceLog.Write("> Ut2RemoteDatabase.CreateAirboureAi(): Retry " + retry );

            bool result;

            try
            {
                result = _client.CreateAirbourneAi(requestId, title, registration, flightNumber, plan);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.CreateAirboureAi: Retrying after Communication Exception\n{0}\n{1}", ex, ex.InnerException));

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    result = CreateAirbourneAi(requestId, title, registration, flightNumber, plan, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ex);
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            if (TraceLog.isActive)
                TraceLog.Write("< Ut2RemoteDatabase.CreateAirboureAi()");

            return result;
        }

        public uint GetStbDsCreatedAiId(uint requestId)
        {
            return GetStbDsCreatedAiId(requestId, true);
        }

        /// <summary>
        /// Unlike the other workers this overload is public. A caller can pass retry false to fail
        /// on the first CommunicationException without reconnecting.
        /// </summary>
        public uint GetStbDsCreatedAiId(uint requestId, bool retry)
        {
            if (TraceLog.isActive)
                TraceLog.Write("> Ut2RemoteDatabase.GetStbDsCreatedAiId(): Retry " + retry );

            uint result;

            try
            {
                result = _client.GetStbDsCreatedAiId(requestId);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetStbDsCreatedAiId: Retrying after Communication Exception\n{0}\n{1}", ex, ex.InnerException));

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    result = GetStbDsCreatedAiId(requestId, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ex);
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            if (TraceLog.isActive)
                TraceLog.Write("< Ut2RemoteDatabase.GetStbDsCreatedAiId()");

            return result;
        }

        /// <summary>
        /// Fills the inherited _ut2DatabaseMap from the server's GetIdMap result, with the same
        /// retry-once handling.
        /// </summary>
        protected override void MakeDatabaseMap()
        {
            MakeDatabaseMap(true);
        }

        /// <summary>
        /// A void worker, so the retry path has no result to assign; success shows only in the
        /// field.
        /// </summary>
        private void MakeDatabaseMap(bool retry)
        {
            if (TraceLog.isActive)
                TraceLog.Write("> Ut2RemoteDatabase.MakeDatabaseMap: Retry " + retry);

            try
            {
                // The field is assigned only after GetIdMap returns, so a failed call leaves the
                // previous map in place. On retry, the recursive call does the assignment.
                _ut2DatabaseMap = _client.GetIdMap();
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.MakeDatabaseMap: Retrying after Communication Exception\n{0}\n{1}", ex, ex.InnerException));

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // The retry writes the map itself, so nothing is assigned here after it
                    // returns.
                    MakeDatabaseMap(false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ex);
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", ex);
                else
                    throw ex;
            }

            if (TraceLog.isActive)
                TraceLog.Write("< Ut2RemoteDatabase.MakeDatabaseMap");
        }


        /// <summary>
        /// Public so that callers can drop the channel; every retry path calls it before OpenAgent.
        /// </summary>
        public override void CloseAgent()
        {
            // Close communications channel to UT2 data agent.
            if (TraceLog.isActive)
                TraceLog.Write("Ut2RemoteDatabase: Closing Agent");

            // Any failure from Close is traced and swallowed. The retry paths therefore always go
            // on to OpenAgent, and _client is cleared either way.
            try
            {
                _client.Close();
            }
            catch (Exception ex)
            {
                // The client channel is already in a faulted state.
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("Ut2RemoteDatabase: Exception during client close: {0}", ex));
            }

            // After this, the remote methods need OpenAgent to run first, because each one uses
            // _client.
            _client = null;
        }

        /// <summary>
        /// Both failure paths throw StbDisconnectException. A retry whose reconnect fails therefore
        /// ends in a disconnect instead of a second server call.
        /// </summary>
        private void OpenAgent()
        {
            if (TraceLog.isActive)
                TraceLog.Write("Ut2RemoteDatabase: Opening Agent");

            // Open communications channel to UT2 data agent.
            try
            {
                // A new proxy instance is created before Open, so an earlier failed proxy is never
                // reused.
                _client = new StbUt2DataClient();
                _client.Open();
            }
            catch (TimeoutException ex)
            {
                // The exception text and the simulator name become arguments to a localized
                // message. Unlike the other paths, the original exception is kept only as text,
                // not as the inner exception.
                string[] args = { ex.ToString(), FlightSimulator.GetSimulatorName() };
                throw new StbDisconnectException(Language.GetNLSText(Language.STRING_KEYS.STBDS_TIMEOUT, args));
            }
            catch (Exception ex)
            {
                // Any other failure while creating or opening the proxy is wrapped, with the
                // original as the inner exception.
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }
        }

    }

}
