/*
 * Fetches serialised flight-plan objects from the remote data service through a
 * StbAirportDataClient. The constructor opens the client, GetSerialisedObject reads an object by
 * offset and length from the FLIGHTPLAN data set, and CloseCache drops the client. Unlike
 * RemoteAirportCache, opening loads no index, a read with no client throws, and a one-byte reply
 * is treated as a failure code. A communication error gets one reconnect before the failure is
 * reported as StbDisconnectException.
 */
namespace FSObjects
{
    using System;
    using STB.Messages;
    using System.ServiceModel;
    using STB.Utilities;
    using STB.Simulator;
    using System.Diagnostics;

    using STB.Network;

    public class RemoteFlightPlanAgent : FlightPlanAgent, IEmbeddedCacheAgent
    {
        #region member variables
        /// <summary>
        /// The client's presence is the open state: isOpen returns true exactly when this field is
        /// not null.
        /// </summary>
        private StbAirportDataClient _client;

        /// <summary>
        /// To tweak the performance of the client, this instrumented timer measures time to download.
        /// </summary>
        Stopwatch _sw;
        #endregion

        public RemoteFlightPlanAgent()
            : base()
        {
            // Because the constructor opens the client, a failed connection makes construction
            // itself throw StbDisconnectException.
            OpenCache();
        }

        #region ICacheAgent
        //________________________________________________________________________OpenCache
        //    date      description
        // 13/09/2010   Created.
        public override void OpenCache()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> RemoteFlightPlanAgent.OpenCache: Opening the Embedded FlightPlan cache through instantiating the network client.");
            }

            // Repeated opens keep the existing client.
            if (_client != null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< RemoteFlightPlanAgent.OpenCache: Embedded FlightPlan cache is already open.");
                }
                return;
            }

            try
            {
                _client = new StbAirportDataClient();
                _client.Open();
            }

            catch (Exception ex)
            {
                // We can't advise the user from here so just wrap the exception so that handler outside the Simulator Agent can do that.
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< RemoteFlightPlanAgent.OpenCache: Embedded FlightPlan cache opened.");
            }
        }

        //________________________________________________________________________CloseCache
        //    date      description
        // 13/09/2010   Created.
        public override void CloseCache()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> RemoteFlightPlanAgent.CloseCache: Closing the Embedded FlightPlan cache via nulling the network client.");
            }

            if (_client == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< RemoteFlightPlanAgent.CloseCache: FlightPlan Embedded FlightPlan  is alredy closed.");
                }
                return;
            }

            try
            {
                // Close errors are logged and swallowed; the field is cleared below either way, so
                // the next OpenCache creates a new client.
                _client.Close();
            }

            catch (Exception ex)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("RemoteFlightPlanAgent: Exception during client close: {0}", ex));
                }
            }

            // Setting the field to null is what marks the agent closed for isOpen and the read
            // method.
            _client = null;

            _client = null;

            if (TraceLog.isActive)
            {
                TraceLog.Write("< RemoteFlightPlanAgent: Embedded FlightPlan cache is closed.");
            }
        }

        //_________________________________________________________________________isOpen
        //    date      description
        // 13/09/2010   Created.
        public override bool isOpen()
        {
            return (_client != null);
        }
        #endregion
        #region IRemoteCacheAgent
        //________________________________________________________GetSerialisedObject
        //    date      description
        // 13/09/2010   Created.
        public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
        {
            // This is the entry point for callers, and it allows one reconnect.
            return GetSerialisedObject(ref index, true);
        }

        //________________________________________________________GetSerialisedObject
        //    date      description
        // 13/09/2010   Created.
        private byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> RemoteFlightPlanCache.GetSerialisedObject, retry:" + retry.ToString());
            }

            // Reads need OpenCache to have succeeded; after CloseCache this throws
            // InvalidOperationException.
            if (_client == null)
            {
                throw new InvalidOperationException("A failure (the STB-DS client is not available) occurred while loading airport schedule data into the cache.");
            }

            // For performance tweaking.
            if (TraceLog.isActive)
            {
                // Timing runs only while tracing is on, and the same stopwatch is shared by the
                // nested retry call.
                if (_sw == null)
                {
                    _sw = new Stopwatch();
                }
                _sw.Reset();
                _sw.Start();
            }

            byte[] serialisedObject;
            try
            {
                // The FLIGHTPLAN value selects which server-side data set the offset and length
                // refer to.
                serialisedObject = _client.GetCacheObject((int)NETWORK_DATA_SERVICE_INDICES.FLIGHTPLAN,
                                                         index.Offset,
                                                         index.Length);
            }

            catch (CommunicationException cx)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("RemoteFlightPlanCache.GetSerialisedObject: Retrying after Communication Exception\n{0}\n{1}", cx, cx.InnerException));
                }

                // Trace with retry true. The first CommunicationException closes and reopens the
                // client and calls again with retry false. If that call raises another one, it is
                // thrown as StbDisconnectException, so at most two requests are made. The catch
                // below handles only the try block, so an exception from OpenCache or from the
                // nested call here passes out without being rewrapped.
                if (retry)
                {
                    CloseCache();
                    OpenCache();
                    serialisedObject = GetSerialisedObject(ref index, false);
                }
                else
                {
                    // We can't advise the user from here so just wrap the exception so that handler outside the Simulator Agent can do that.
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", cx);
                }
            }
            catch (Exception ex)
            {
                // We can't advise the user from here so just wrap the exception so that handler outside the Simulator Agent can do that.
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }

            // A reply of exactly one byte is a failure code, not data. Its byte is cast to
            // LOAD_FAILURES: COMPILING ends the connection with StbDisconnectException, and any
            // other code throws InvalidOperationException naming that code. Any object exactly one
            // byte long is therefore rejected as well.
            if (serialisedObject.Length == 1)
            {
                CacheManager.LOAD_FAILURES reason = (CacheManager.LOAD_FAILURES)Enum.ToObject(typeof(CacheManager.LOAD_FAILURES), serialisedObject[0]);
                if (reason == CacheManager.LOAD_FAILURES.COMPILING)
                {
                    throw new StbDisconnectException(string.Format("The SuperTrafficBoard airport database is currently being compiled.  Please reconnect to {0} when compilation has finished.", FlightSimulator.GetSimulatorName()));
                }

                throw new InvalidOperationException(string.Format("A failure {0} occurred while loading an airport schedule into the cache.", Enum.GetName(typeof(CacheManager.LOAD_FAILURES), reason)));
            }

            if (TraceLog.isActive)
            {
                // After a reconnect, this elapsed time is for the last attempt only, because the
                // inner call reset the stopwatch.
                _sw.Stop();
                TraceLog.Write(string.Format("< RemoteFlightPlanAgent.GetSerialisedObject: Loaded object at {0} in {1} ms.", index.Offset, _sw.ElapsedMilliseconds));
            }

            return (serialisedObject);
        }
        #endregion
    }
}
