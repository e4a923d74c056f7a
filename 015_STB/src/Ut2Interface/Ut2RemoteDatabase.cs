/*
 * Forwards the flight, group, prediction and AI requests of the Ut2Database base class to the STB
 * Data Server through a WCF client instead of answering them locally. The constructor opens the
 * client and then builds the id map. Most operations are a thin public or override entry that
 * calls a private overload with retry set to true. On a CommunicationException that overload
 * closes the client, opens a new one and calls itself once more with retry false. A second
 * failure, an EndpointNotFoundException, or any exception whose full type name begins with
 * System.ServiceModel becomes a StbDisconnectException, and all calls share the single _client
 * field that each reconnect replaces.
 */
using System;
using System.Collections.Generic;

using ExternalSharing;
using FSObjects;
using FSObjects.Flights;
using STB.SharedComponents;
using Ut2SqliteInterface;
using System.ServiceModel;

namespace Ut2Interface
{
    /// <summary>
    /// The public members here can throw StbDisconnectException, and so can the constructor, so
    /// callers must expect the data server connection to end during any of these calls.
    /// </summary>
    public class Ut2RemoteDatabase : Ut2Database
    {
        /// <summary>
        /// Prefix compared against the full type name of a caught exception, for example
        /// System.ServiceModel.FaultException; a match means the failure came from the WCF stack
        /// and is treated as a lost connection rather than an ordinary error.
        /// </summary>
        private const string SERVICE_MODEL_SIGNATURE = "System.ServiceModel";

        /// <summary>
        /// Proxy for the data server used by every remote call; CloseAgent sets it to null and
        /// OpenAgent assigns a fresh instance, so a reference held across a reconnect would point
        /// at a closed client.
        /// </summary>
        private StbUt2DataClient _client;

        public Ut2RemoteDatabase()
            : base()
        {
            if (TraceLog.isActive)
                TraceLog.Write("Remote UT2 Database support is active");
            // The client is opened before MakeIdMap so that _client is set before the base class
            // builds its id map; if opening fails, the constructor throws StbDisconnectException
            // and no instance is produced.
            OpenAgent();
            MakeIdMap();
        }

        /// <summary>
        /// Retrieves the version number of STB DataServer
        /// </summary>
        /// <returns>The STB-DS version number</returns>
        public String GetStbDsVersion()
        {
            // Starts null but is only returned after a successful call, because every failure path
            // below throws.
            String versionNumber = null;

            try
            {

                // Unlike the other calls, this one has no retry: a CommunicationException that is
                // not an EndpointNotFoundException falls to the general catch, where its
                // System.ServiceModel type name turns it straight into a StbDisconnectException.
                versionNumber = _client.GetStbDsVersion();
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                // EndpointNotFoundException derives from CommunicationException, so this catch has
                // to come first; it means nothing is listening at the configured address, which a
                // reconnect would not change.
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (Exception fae)
            {
                // Any exception from outside WCF, such as a NullReferenceException when _client
                // has been cleared, fails this test and is rethrown without wrapping.
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            return versionNumber;
        }


        /// <summary>
        /// Retrieves and populates an existing PlaneInfo with the information from the database
        /// </summary>
        /// <param name="flightId">The flight id returned from the SimConnect system event</param>
        public override void GetFlight(int flightId, PlaneInfo ut2FlightData)
        {
            // The database path comes from the PlaneInfo itself, and the fetched record is passed
            // with it to the base class's Merge; an exception from the remote fetch returns before
            // Merge runs, leaving ut2FlightData untouched.
            Ut2DbFlightData dbFlightData = GetFlight(ut2FlightData.DBPath, flightId);
            Merge(ut2FlightData, dbFlightData);
        }

        /// <summary>
        /// Retrieves and returns a Ut2DbFlightData using the provided id
        /// </summary>
        /// <param name="flightId">The flight id returned from the SimConnect system event</param>
        public override Ut2DbFlightData GetFlight(string database, int flightId)
        {
            // Entry point with retry enabled, so at most two calls reach the server for one
            // request.
            return GetFlight(database, flightId, true);
        }

        /// <summary>
        /// Example trace: GetFlight("db", 42) calls this with retry true; a CommunicationException
        /// closes and reopens the client and calls again with retry false; if that also fails, the
        /// else branch throws the "after retry" StbDisconnectException, which leaves through both
        /// frames.
        /// </summary>
        private Ut2DbFlightData GetFlight(string database, int flightId, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2RemoteDatabase.GetFlight Retry " + retry);
            }

            Ut2DbFlightData retrievedFlightData;

            try
            {
                retrievedFlightData = _client.GetFlight(database, flightId);
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (CommunicationException ce)
            {
                // Both the exception and its inner exception are logged before the retry decision,
                // so the first failure is recorded even when the retry succeeds.
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetFlight Retrying after Communication Exception\n{0}\n{1}",
                        ce, ce.InnerException));
                }

                if (retry)
                {
                    // Closing first discards the faulted proxy, because a WCF channel in the
                    // Faulted state cannot be reused, and OpenAgent replaces it; if OpenAgent
                    // throws, its StbDisconnectException leaves this method directly.
                    CloseAgent();
                    OpenAgent();
                    // An exception thrown inside this catch block, including one from the
                    // recursive call, is not handled by the catch (Exception) below, since sibling
                    // catch clauses of one try do not catch each other's exceptions.
                    retrievedFlightData = GetFlight(database, flightId, false);
                }
                else
                {
                    // Only reached on the second attempt, so the exception passed on is the second
                    // failure; the first one is visible only in the trace log.
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
                }
            }
            catch (Exception fae)
            {
                // Reached for exceptions that are neither EndpointNotFoundException nor
                // CommunicationException; WCF types outside that hierarchy still cause a
                // disconnect through the name prefix test.
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Ut2RemoteDatabase.GetFlight");
            }

            return retrievedFlightData;
        }

        /// <summary>
        /// Retrieves a list of flight ids associated with this Airbourne flight, typicaly only the flight itself, but sometimes helicopters and parachutists, mostly helicopters.
        /// </summary>
        /// <param name="flightId">The flight id of the requested flight</param>
        /// <returns>List of flight ids</returns>
        protected override Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId)
        {
            // Same two-attempt pattern as GetFlight, returning the flight group that the server
            // builds for an airborne flight.
            return GetAirbourneGroup(database, flightId, true);
        }

        private Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2RemoteDatabase.GetAirbourneGroup Retry " + retry);
            }

            Ut2DbFlightGroup flights;
            try
            {

                // The group is built entirely on the server; this side only passes the database
                // and flight id through.
                flights = _client.GetAirbourneGroup(database, flightId);
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (CommunicationException ce)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetAirbourneGroup Retrying after Communication Exception\n{0}\n{1}",
                        ce, ce.InnerException));
                }

                if (retry)
                {
                    // Reconnects and makes one further attempt; passing false as the retry
                    // argument makes the recursion stop after this call.
                    CloseAgent();
                    OpenAgent();
                    flights = GetAirbourneGroup(database, flightId, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
                }
            }
            catch (Exception fae)
            {
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Ut2RemoteDatabase.GetAirbourneGroup");
            }

            return flights;
        }

        /// <summary>
        /// Retrieves a list of flight ids associated with this Ground flight, typicaly enroute or arriving aircraft, sometimes helicopters
        /// </summary>
        /// <param name="flightId">The flight id returned from the SimConnect system event</param>
        /// <param name="linkedFlightId">A flight id that may have some associated ground aircraft</param>
        /// <returns>A list of flight ids</returns>
        protected override Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId)
        {
            // Both ids are forwarded unchanged; the server resolves how the flight and
            // linkedFlightId relate.
            return GetGroundGroup(database, flightId, linkedFlightId, true);
        }

        private Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2RemoteDatabase.GetGroundGroup Retry " + retry);
            }

            Ut2DbFlightGroup flights;

            try
            {
                // Errors are mapped exactly as in GetFlight: a missing endpoint or a second
                // communication failure disconnects, and a first communication failure reconnects
                // and repeats.
                flights = _client.GetGroundGroup(database, flightId, linkedFlightId);
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (CommunicationException ce)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetGroundGroup Retrying after Communication Exception\n{0}\n{1}",
                        ce, ce.InnerException));
                }

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    flights = GetGroundGroup(database, flightId, linkedFlightId, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
                }
            }
            catch (Exception fae)
            {
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Ut2RemoteDatabase.GetGroundGroup");
            }

            return flights;
        }

        /// <summary>
        /// Retrievs a list of predictions based on the current time
        /// </summary>
        protected override List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO, ref PREDICTED_FLIGHT_TIMERS timers, ref TrafficSettings predictedTrafficSettings)
        {
            // The settings lose their ref here because the private overload only reads two of
            // their fields; timers keeps ref, though only its ut2Start and ut2End are read below.
            return GetPlannedFlights(airportICAO, ref timers, predictedTrafficSettings, true);
        }

        private List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO, ref PREDICTED_FLIGHT_TIMERS timers, TrafficSettings predictedTrafficSettings, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2RemoteDatabase.GetPlannedFlights: Retry " + retry);
            }
            List<Ut2DbPredictionData> returnList;
            try
            {
                // The time window comes from timers, and the daily and weekly values of the
                // traffic settings are sent as they are; the returned list goes back to the caller
                // without change.
                returnList = _client.GetPredictions(airportICAO,
                      timers.ut2Start,
                      timers.ut2End,
                      predictedTrafficSettings.ut2Daily,
                      predictedTrafficSettings.ut2Weekly);
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (CommunicationException ce)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetPlannedFlights: Retrying after Communication Exception\n{0}\n{1}",
                        ce, ce.InnerException));
                }

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // timers is passed on by ref, so the second attempt sends the same window as
                    // the first.
                    returnList = GetPlannedFlights(airportICAO, ref timers, predictedTrafficSettings, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
                }
            }
            catch (Exception fae)
            {
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Ut2RemoteDatabase.GetPlannedFlights");
            }

            return returnList;
        }

        /// <summary>
        /// Public wrapper with retry enabled; the result is the server's answer for the given
        /// object id, returned unchanged.
        /// </summary>
        public bool ViewAI(uint fsObjectId)
        {
            return ViewAI(fsObjectId, true);
        }

        private bool ViewAI(uint fsObjectId, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2RemoteDatabase.ViewAI: Retry " + retry);
            }

            bool viewed;
            try
            {
                viewed = _client.ViewAI(fsObjectId);
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (CommunicationException ce)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.ViewAI: Retrying after Communication Exception\n{0}\n{1}",
                        ce, ce.InnerException));
                }

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // Each public call allows at most one reconnect, because this nested call
                    // passes retry as false.
                    viewed = ViewAI(fsObjectId, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
                }
            }
            catch (Exception fae)
            {
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Ut2RemoteDatabase.ViewAI");
            }

            return viewed;
        }

        public bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt)
        {
            // Forwards the object id, both ICAO codes and the cruise altitude with retry enabled;
            // the bool is whatever the server returns.
            return CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt, true);
        }

        private bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2RemoteDatabase.CreateAndLoadAiFlightPlan(): Retry " + retry);
            }

            bool loaded;
            try
            {
                // The retry sends the same request again, so the server may receive it twice when
                // the first failure happened after delivery.
                loaded = _client.CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (CommunicationException ce)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.CreateAndLoadAiFlightPlan: Retrying after Communication Exception\n{0}\n{1}",
                        ce, ce.InnerException));
                }

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    loaded = CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
                }
            }
            catch (Exception fae)
            {
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Ut2RemoteDatabase.CreateAndLoadAiFlightPlan()");
            }

            return loaded;
        }


        public bool CreateAirboureAi(uint requestId, string title, string registration, int flightNumber, FlightPlannerBase plan)
        {
            // Starts the two-attempt call with retry enabled; the request id, title, registration,
            // flight number and plan are sent unchanged.
            return CreateAirbourneAi(requestId, title, registration, flightNumber, plan, true);
        }

        private bool CreateAirbourneAi(uint requestId, string title, string registration, int flightNumber, FlightPlannerBase plan, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2RemoteDatabase.CreateAirboureAi(): Retry " + retry);
            }

            bool ok;
            try
            {
                // The plan object travels to the server as a call argument, so it has to be
                // serialisable by the WCF client.
                ok = _client.CreateAirbourneAi(requestId, title, registration, flightNumber, plan);
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (CommunicationException ce)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.CreateAirboureAi: Retrying after Communication Exception\n{0}\n{1}",
                        ce, ce.InnerException));
                }

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    ok = CreateAirbourneAi(requestId, title, registration, flightNumber, plan, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
                }
            }
            catch (Exception fae)
            {
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Ut2RemoteDatabase.CreateAirboureAi()");
            }

            return ok;
        }


        public uint GetStbDsCreatedAiId(uint requestId)
        {
            // Asks the server for the object id recorded for a request id, with one reconnect
            // allowed.
            return GetStbDsCreatedAiId(requestId, true);
        }

        /// <summary>
        /// Unlike the other overloads, this one is public, so a caller can pass false to make a
        /// single attempt with no reconnect.
        /// </summary>
        public uint GetStbDsCreatedAiId(uint requestId, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2RemoteDatabase.GetStbDsCreatedAiId(): Retry " + retry);
            }

            uint objectId;
            try
            {
                objectId = _client.GetStbDsCreatedAiId(requestId);
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (CommunicationException ce)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.GetStbDsCreatedAiId: Retrying after Communication Exception\n{0}\n{1}",
                        ce, ce.InnerException));
                }

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    objectId = GetStbDsCreatedAiId(requestId, false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
                }
            }
            catch (Exception fae)
            {
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Ut2RemoteDatabase.GetStbDsCreatedAiId()");
            }

            return objectId;
        }


        /// <summary>
        /// Make a new mapping for flight_id's and objectid's (normal and bizjet games only). 
        /// Only called when we are loading a new game in order to reestablish this mapping
        /// </summary>
        protected override void MakeDatabaseMap()
        {
            // Runs through the same two-attempt path; the base class's _ut2DatabaseMap is replaced
            // by the map the server returns.
            MakeDatabaseMap(true);
        }

        private void MakeDatabaseMap(bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Ut2RemoteDatabase.MakeDatabaseMap: Retry " + retry);
            }

            try
            {
                // The field is only assigned on success, so a failure leaves the previous map in
                // place; in the retry branch the recursive call makes the assignment.
                _ut2DatabaseMap = _client.GetIdMap();
            }
            catch (EndpointNotFoundException unableToContactDs)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", unableToContactDs);
            }
            catch (CommunicationException ce)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase.MakeDatabaseMap: Retrying after Communication Exception\n{0}\n{1}",
                        ce, ce.InnerException));
                }

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // Nothing is returned to carry back: the nested call writes _ut2DatabaseMap
                    // itself.
                    MakeDatabaseMap(false);
                }
                else
                {
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
                }
            }
            catch (Exception fae)
            {
                if (fae.GetType().ToString().StartsWith(SERVICE_MODEL_SIGNATURE))
                    throw new StbDisconnectException("A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", fae);

                throw fae;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Ut2RemoteDatabase.MakeDatabaseMap");
            }
        }

        /// <summary>
        /// Closes the WCF Client for the DataServer
        /// Should be called shutdown
        /// WILL affect any STB Clients still connected
        /// </summary>
        public override void CloseAgent()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("Ut2RemoteDatabase: Closing Agent");
            }

            try
            {
                // Errors while closing are logged and swallowed, because the proxy is dropped
                // anyway and a faulted channel can throw on Close.
                _client.Close();
            }
            catch (Exception ec)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("Ut2RemoteDatabase: Exception during client close: {0}",
                    ec));
                }
            }

            // Set to null whatever Close did; only the retry paths call OpenAgent again, so a call
            // made after this without reconnecting reaches the general catch as a non-WCF
            // exception and is rethrown as it is.
            _client = null;
        }

        /// <summary>
        /// Opens and starts the WCF Client
        /// </summary>
        private void OpenAgent()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("Ut2RemoteDatabase: Opening Agent");
            }

            try
            {
                // The new proxy is stored before Open, so if Open fails, _client refers to an
                // unopened instance rather than null.
                _client = new StbUt2DataClient();
                _client.Open();
            }
            catch (TimeoutException te)
            {
                // The exception text and the simulator name are the two parameters of the
                // localised message chosen for a timeout.
                string[] messageParams =
				{
					te.ToString(),
					FlightSimulator.GetSimulatorName()
				};

                throw new StbDisconnectException(Language.GetNLSText(Language.STRING_KEYS.NO_MATCH_UT2, messageParams));
            }
            catch (Exception e)
            {
                // Every other failure while creating or opening the client is wrapped the same
                // way, so the constructor and the retry paths only ever see StbDisconnectException
                // from here.
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }
        }

    }
}
