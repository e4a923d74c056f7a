/*
 * Answers every client call for both contracts from three sources. The UT2 SQLite agents supply
 * flights, groups and predictions. The shared CacheManager supplies serialised airport, parking
 * and schedule objects. The UiBroker singleton carries anything that must reach the simulator or
 * the UI. Simulator-facing calls only raise broker events and return, and created AI ids come back
 * later through the broker's request-id table. Data-call failures are shown to the user through
 * the broker and then rethrown to the client. Most data calls also bump a per-operation counter
 * shown in the UI.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Timers;
using System.Diagnostics;
using STB.DeployableObjects;

using STB.Messages;
using STB.Ut2SqliteApi;
using FSObjects;


namespace StbDataTransport
{
    public class StbDataService : IStbUt2Data, IStbAirportData
    {
        /// <summary>
        /// Taken from the process-wide broker in the constructor, so every service instance raises
        /// the same broker's events.
        /// </summary>
        private UiBroker _broker;
        /// <summary>
        /// Each service instance has its own deployer, which both camera calls below delegate to.
        /// </summary>
        private FsCameraDeployer _cameraDeployer = new FsCameraDeployer();
        /// <summary>
        /// Evaluated once when this service object is constructed and never reassigned, so
        /// GetPredictions keeps returning null for this instance even if databases appear later.
        /// </summary>
        private bool _ut2DatabasesAvailable = Ut2SqliteAgent.AreDatabasesAvailable();

        public StbDataService()
        {
            _broker = UiBroker.Instance;
            // Traces each construction of a service object together with the thread it ran on.
            if (TraceLog.isActive) { _broker.ReportTrace(String.Format("StbDataService.ctor: Client connected to service running on thread {0}.", AppDomain.GetCurrentThreadId())); }
        }


        public Ut2DbFlightData GetFlight(string dbName, Int32 dbId)
        {
            if (TraceLog.isActive) { _broker.ReportTrace(String.Format("> StbDataService.GetFlight: db:{0}, id:{1}", dbName, dbId)); }

            try
            {
                // The counter is bumped before the lookup, so requests that then fail are still
                // counted.
                _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.UT2_FLIGHT_DATA);
                Ut2DbFlightData flight = Ut2SqliteAgent.GetFlight(dbName, dbId);

                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetFlight"); }

                return flight;

            }
            catch (Exception ex)
            {
                // The error is shown locally and then rethrown, so the client receives a fault
                // rather than a null flight.
                _broker.ShowDialogue(ex.ToString());
                throw ex;
            }

        }


        /// <summary>
        /// Follows the same pattern as GetFlight: count the call, fetch the airborne group for one
        /// flight from the named database, and show then rethrow any error.
        /// </summary>
        public Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId)
        {
            if (TraceLog.isActive) { _broker.ReportTrace(String.Format("> StbDataService.GetAirbourneGroup: db:{0}, id:{1}", database, flightId)); }

            try
            {
                _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.UT2_AIRBOURNE_GROUP);
                Ut2DbFlightGroup flightGroup = Ut2SqliteAgent.GetAirbourneGroup(database, flightId);

                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetAirbourneGroup"); }

                return flightGroup;

            }
            catch (Exception ex)
            {
                _broker.ShowDialogue(ex.ToString());
                throw ex;
            }

        }


        /// <summary>
        /// linkedFlightId is passed through so the agent can build the ground group from a flight
        /// and its linked flight; the trace records only the database and flightId.
        /// </summary>
        public Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId)
        {
            if (TraceLog.isActive) { _broker.ReportTrace(String.Format("StbDataService.GetGroundGroup: db:{0}, id:{1}", database, flightId)); }

            try
            {
                _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.UT2_GROUND_GROUP);
                Ut2DbFlightGroup flightGroup = Ut2SqliteAgent.GetGroundGroup(database, flightId, linkedFlightId);

                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetGroundGroup"); }

                return flightGroup;

            }
            catch (Exception ex)
            {
                _broker.ShowDialogue(ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Fetches predicted movements for one airport between startTime and endTime, passing the
        /// two slider bytes unchanged to the predictor. Before returning, it rewrites each record's
        /// aircraft type and remote airport name from the caches.
        /// </summary>
        public List<Ut2DbPredictionData> GetPredictions(string airportICAO, uint startTime, uint endTime, byte dailySlider, byte weeklySlider)
        {
            if (TraceLog.isActive) { _broker.ReportTrace(String.Format("> StbDataService.GetPredictions: airport {0}, start:{1}, end:{2}, daily:{3}, weekly:{4}", airportICAO, startTime, endTime, dailySlider, weeklySlider)); }

            // Returns null rather than an empty list, so callers must handle null here as well as
            // when the predictor itself yields null.
            if (!_ut2DatabasesAvailable)
            {
                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataServer.GetPredictions: No UT2 Databases available."); }
                return null;
            }

            try
            {
                _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.UT2_PREDICTIONS);
                // The same shared CacheManager instance serves the aircraft-type lookup, the
                // airport lookup and the clear below.
                CacheManager cache = CacheManager.Instance;
                // A new predictor is built for each call, and its Get result may be null, which
                // the check below allows for.
                List<Ut2DbPredictionData> predictions = new Ut2SqlitePredictAgent(airportICAO, startTime, endTime, dailySlider, weeklySlider).Get();

                // Now we have the Sqlite records we need to determine the details of the record's aircraft type to be correct
                // we need to search for each string constructed from the database and replace it with a valid string from the file.
                // This is actually very slow. It's not our contribution to the latency since this represents an exchange with uk2000
                // and therefore important we get these a.s.a.p.
                if (predictions != null)
                {
                    // Records are changed in place, so the returned list carries the
                    // cache-resolved values.
                    foreach (Ut2DbPredictionData record in predictions)
                    {
                        // We use a cache. The fastest way to compare would be to match the strings but if we do that we may have
                        // differing types for the same sting because for example UK2000 uses darkest as their name for the Dash-8 300
                        // than we may have two differeing stings and therefore two different aircraft generated for the same
                        // type. This gives an unrealistic abundance of aircraft at one time.
                        record.aircraftType = cache.ut2Aircraft.Get(record.aircraftTitle);
                        // The resolved airport's description is copied onto the record, so the
                        // client needs no second lookup for the name.
                        Airport remoteAirport = cache.airports.Get(record.remoteAirport, true);
                        record.remoteAirportName = remoteAirport.description;
                    }
                }

                // Runs after every successful query, including one that returned no records,
                // because it sits outside the null check.
                cache.airports.ClearCache();

                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataServer.GetPredictions"); }

                return predictions;
            }
            catch (Exception ex)
            {
                _broker.ShowDialogue(ex.ToString());
                throw ex;
            }
        }

        /*********************** NO LONGER USED! **********************************************/
        [Obsolete("Not required.  Latest testing shows excellent response time on many individual transactions even when the Simulator is running.  Batching of requests is no longer required.", false)]
        public Ut2SqliteData.RESPONSE[] getFlights(Ut2SqliteData.REQUEST[] requests)
        {
            Stopwatch sw = null;
            Ut2SqliteData.RESPONSE[] batchResponses = new Ut2SqliteData.RESPONSE[requests.Length];

            try
            {
                if (TraceLog.isActive) { _broker.ReportTrace(String.Format("Received batch request containing {0} flights on thread {1}.", requests.Length, AppDomain.GetCurrentThreadId())); }
                if (TraceLog.isActive) { sw = new Stopwatch(); sw.Start(); }

                for (int i = 0; i < requests.Length; i++)
                {
                    Ut2SqliteData.REQUEST request = requests[i];
                    Ut2SqliteData.RESPONSE response = new Ut2SqliteData.RESPONSE();
                    response.requestId = request.requestId;

                    if (request.dbFlightId > -1)
                        response.primaryFlight = Ut2SqliteAgent.GetFlight(request.dbName, request.dbFlightId);

                    Int64 findLinkedFlightId;
                    if (response.primaryFlight == null)
                        findLinkedFlightId = request.dbLinkedFlightId;
                    else
                    {
                        if (request.airborne)
                            findLinkedFlightId = response.primaryFlight.nextDBFlightID;
                        else
                            findLinkedFlightId = response.primaryFlight.prevDBFlightID;
                    }

                    if (findLinkedFlightId > -1)
                        response.linkedFlight = Ut2SqliteAgent.GetFlight(request.dbName, (int)findLinkedFlightId);

                    batchResponses[i] = response;

                }

                if (TraceLog.isActive) { sw.Stop(); _broker.ReportTrace(String.Format("StbDataService.getFlight: Batch transactions took {0} ms.", sw.ElapsedMilliseconds)); }
            }
            catch (Exception ex)
            {
                _broker.ShowDialogue(ex.ToString());
                throw ex;
            }

            return batchResponses;
        }

        /************** NO LONGER USED - END ***************************************************/

        public byte[] GetCacheObject(byte cacheType, Int32 offset, Int32 length)
        {
            // Returns one serialised cache object, or a one-byte status reply. The status is {1}
            // while a compilation is running, a single zero byte when the cache's store is missing
            // or not open, and {2} for an unknown cache type. Example: a PARKING request with
            // offset 4096 and length 200 asks the parking store for the object described by that
            // offset and length.
            if (TraceLog.isActive) { _broker.ReportTrace(String.Format("> StbDataService.GetCacheObject Type:{0}, Offset:{1}, Length:{2}", cacheType, offset, length)); }

            // The byte is cast straight to the enum, so any value without a matching member falls
            // through to the default branch.
            CacheManager.CACHE_TYPE typeCache = (CacheManager.CACHE_TYPE)cacheType;
            CacheManager cache = CacheManager.Instance;

            // All three cache types follow the same steps: count the request, answer with a status
            // byte if the cache is null or not open, and otherwise read the object from its
            // backing store.
            switch (typeCache)
            {
                case CacheManager.CACHE_TYPE.FACILITY:
                    {
                        _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.AIRPORTS);

                        // A closed cache is answered with a status byte rather than an exception,
                        // and CompilationBroker decides which byte is sent.
                        if (cache.airports == null || !cache.airports.isOpen())
                        {
							if (TraceLog.isActive) { _broker.ReportTrace("StbDataService.GetCacheObject: Airport cache is currently closed, request denied.."); }

                            CompilationBroker cb = CompilationBroker.Instance;
                            // compilationManager can be null, so it is checked first; a null
                            // manager is treated the same as not compiling.
                            if (cb.compilationManager != null && cb.compilationManager.IsCompiling())
                            {
                                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetCacheObject (AirportCache): Airport database is currently compiling."); }
                                return new byte[] { 1 };
                            }
                            else
                            {
                                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetCacheObject: Airport cache backing store is missing."); }

                                // new byte[1] holds a single zero byte, which keeps a missing
                                // store distinct from the compiling reply {1}.
                                return new byte[1];
                            }
                        }

						// The index is passed by ref, so GetSerialisedObject may change it, but
						// the changed value is not read back here.
						Cache.BACKING_STORE_INDEX index = new Cache.BACKING_STORE_INDEX(offset, length);
                        byte[] objectBytes = cache.airports.GetSerialisedObject(ref index);
                        if (TraceLog.isActive) { _broker.ReportTrace(String.Format("< StbDataService.GetCacheObject: Airport Object Size {0}", objectBytes.Length)); }

                        return objectBytes;
                    }

                // Handles the parking cache the same way the FACILITY branch handles the airport
                // cache.
                case CacheManager.CACHE_TYPE.PARKING:
                    {
                        _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.PARKING);

                        if (cache.parking == null || !cache.parking.isOpen())
                        {
							if (TraceLog.isActive) { _broker.ReportTrace("StbDataService.GetCacheObject: Parking cache is currently closed, request denied.."); }

                            CompilationBroker cb = CompilationBroker.Instance;
                            if (cb.compilationManager != null && cb.compilationManager.IsCompiling())
                            {
                                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetCacheObject (ParkingCache): Airport database is currently compiling."); }
                                return new byte[] { 1 };
                            }
                            else
                            {
                                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetCacheObject: Parking cache backing store is missing."); }

                                return new byte[1];
                            }
                        }

						Cache.BACKING_STORE_INDEX index = new Cache.BACKING_STORE_INDEX(offset, length);
                        byte[] objectBytes = cache.parking.GetSerialisedObject(ref index);
                        if (TraceLog.isActive) { _broker.ReportTrace(String.Format("< StbDataService.GetCacheObject: Parking Object Size {0}", objectBytes.Length)); }

                        return objectBytes;
                    }

                // Schedule requests read from cache.flightPlans, and their compiling check uses
                // the same CompilationBroker as the other two types.
                case CacheManager.CACHE_TYPE.SCHEDULE:
                    {
                        _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.SCHEDULES);

                        if (cache.flightPlans == null || !cache.flightPlans.isOpen())
                        {
							if (TraceLog.isActive) { _broker.ReportTrace("StbDataService.GetCacheObject: Schedule cache is currently closed, request denied.."); }

                            CompilationBroker cb = CompilationBroker.Instance;
                            if (cb.compilationManager != null && cb.compilationManager.IsCompiling())
                            {
                                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetCacheObject (ScheduleCache): Airport database is currently compiling."); }
                                return new byte[] { 1 };
                            }
                            else
                            {
                                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetCacheObject: Schedule cache backing store is missing."); }

                                return new byte[1];
                            }
                        }

						Cache.BACKING_STORE_INDEX index = new Cache.BACKING_STORE_INDEX(offset, length);
                        byte[] objectBytes = cache.flightPlans.GetSerialisedObject(ref index);
                        if (TraceLog.isActive) { _broker.ReportTrace(String.Format("< StbDataService.GetCacheObject: Flight Plan Object Size {0}", objectBytes.Length)); }

                        return objectBytes;
                    }

                // Unknown types are shown to the user as well as traced, and are answered with
                // {2}, which differs from both closed-cache replies.
                default:
                    _broker.ShowDialogue(String.Format("GetCacheObjectType: Cache type not recognised {0}.", cacheType));
                    if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetCacheObject Cache type not recognised " + cacheType.ToString()); }
                    return new byte[] { 2 };
            }
        }

        public byte[] GetAirportIndex()
        {
            // Serves only the airport cache's index and returns {1} when that cache is null or not
            // open. Unlike GetCacheObject, it makes no compiling check and bumps no counter.
            if (TraceLog.isActive) { _broker.ReportTrace("> StbDataService.GetAirportIndex"); }

            // The only thing this index is used for is to provide either an icao or iata index for comparisons.
            // It therefore makes no sense to include schedules in the set of indicies served.
            // Only the index is served, never the whole file.
            CacheManager cache = CacheManager.Instance;

            if (cache.airports == null || !cache.airports.isOpen())
            {
                if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.GetAirportIndex: Airport cache is currently closed, request denied."); }

                return new byte[] { 1 };
            }

            byte[] objectBytes = cache.airports.GetSerialisedIndicies();
            if (TraceLog.isActive) { _broker.ReportTrace(String.Format("< StbDataService.GetAirportIndex: Object Size {0}", objectBytes.Length)); }

            return objectBytes;
        }

        public Dictionary<String, Ut2SqliteData.ID_MAP> GetIdMap()
        {
            if (TraceLog.isActive) { _broker.ReportTrace("> StbDataService.GetIdMap"); }

            // A null map is passed to the client unchanged and is traced as no UT2 data.
            Dictionary<String, Ut2SqliteData.ID_MAP> map = Ut2IdMapper.MakeMap();

            if (TraceLog.isActive)
            {
                if (map == null) { _broker.ReportTrace("< StbDataService.GetIdMap. No UT2"); }
                else { _broker.ReportTrace(String.Format("< StbDataService.GetIdMap records {0}", map.Count)); }
            }

            return map;
        }

        public string GetStbDsVersion()
        {
            if (TraceLog.isActive) { _broker.ReportTrace("> StbDataService.GetStbDsVersion "); }
            // The version comes from VRMF.getVersion and is sent to the client as its ToString
            // text.
            Version version = STB.Utilities.VRMF.getVersion();
            if (TraceLog.isActive) { _broker.ReportTrace(String.Format("< StbDataService.GetStbDsVersion {0}", version.ToString())); }
            return version.ToString();
        }

        public bool IsViewAiCameraDeployed()
        {
            if (TraceLog.isActive) { _broker.ReportTrace("> StbDataService.DeployViewAiCamera"); }
            // Asks this instance's deployer whether the camera is already in place.
            bool deployed = _cameraDeployer.IsDeployed();
            if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.DeployViewAiCamera result:"+deployed.ToString()); }
            return deployed;
        }
        /// <summary>
        /// Deploys the ViewAI camera 
        /// </summary>
        /// <param name="errorMsg">Will be populated with a message suitable for display to the user if there is a failure.</param>
        /// <returns>true: Success</returns>
        public bool DeployViewAiCamera(ref string errorMsg)
        {
            if (TraceLog.isActive) { _broker.ReportTrace("> StbDataService.DeployViewAiCamera"); }
            // The deployer's result is returned as is, and the trace records both the result and
            // the message.
            bool result = _cameraDeployer.Deploy(ref errorMsg);
            if (TraceLog.isActive) { _broker.ReportTrace(string.Format("< StbDataService.DeployViewAiCamera result:{0}, error:{1}.", result, errorMsg)); }
            return result;
        }
        public bool ViewAI(UInt32 simObjectId)
        {
            if (TraceLog.isActive) { _broker.ReportTrace("> StbDataService.ViewAI: "+ simObjectId.ToString()); }
            // Only raises the broker's view event; the reply is true even when no server is
            // attached and nothing happens.
            _broker.ViewAi(simObjectId);
            if (TraceLog.isActive) { _broker.ReportTrace("< StbDataServiceViewAI: "+ simObjectId.ToString()); }
            return true;
        }

        public bool CreateAndLoadAiFlightPlan(UInt32 simObjectId, string departureIcao, string arrivalIcao, UInt16 cruiseAlt)
        {
            if (TraceLog.isActive) {_broker.ReportTrace(String.Format("> StbDataService.CreateAndLoadAiFlightPlan: simObjectId:{0}, dep:{1}, arr:{2}, alt:{3}.", simObjectId.ToString(), departureIcao, arrivalIcao, cruiseAlt.ToString()));}
            // The broker returns false when no server is set, but that result is ignored and true
            // is always sent back.
            _broker.CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
            if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.CreateAndLoadAiFlightPlan: " + simObjectId.ToString());}
            return true;
        }

        public bool CreateAirbourneAi(UInt32 requestId, string title, string registration, int flightNumber, FlightPlannerBase plan)
        {
            if (TraceLog.isActive) { _broker.ReportTrace(String.Format("> CreateAirbourneAi() request:{0}, title:{1}, reg:{2}, flightNumber:{3}, plan:{4}", requestId, title, registration, flightNumber, plan)); }
            // The simulator object id is not known at this point; it is fetched later by
            // GetStbDsCreatedAiId with the same requestId.
            _broker.CreateAirbourneAi(requestId, title, registration, flightNumber, plan);
            if (TraceLog.isActive) { _broker.ReportTrace("< StbDataService.CreateAirbourneAi()" + requestId.ToString()); }
            return true;
        }
        public UInt32 GetStbDsCreatedAiId(UInt32 requestId)
        {
            if (TraceLog.isActive) { _broker.ReportTrace("> GetStbDsCreatedAiId() requestId:" + requestId.ToString()); }
            // Reading removes the entry, so a repeated call with the same requestId returns 0, as
            // does a call made before the id was recorded.
            UInt32 simObjectId = _broker.GetAndDeleteCreatedAiData(requestId);
            if (TraceLog.isActive) { _broker.ReportTrace("< GetStbDsCreatedAiId() simObjectId:" + simObjectId.ToString()); }
            return simObjectId;
        }
    }
}
