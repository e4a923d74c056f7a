/*
 * Loads airport data from a remote data service through a StbAirportDataClient. The constructor
 * opens the client, and OpenCache also downloads the serialised airport index and deserialises it
 * into the inherited _index table, so the index is reloaded whenever a new client is made. Objects
 * are then fetched by offset and length through GetSerialisedObject, which reconnects once after a
 * communication failure. Connection problems reach callers as StbDisconnectException, and
 * CloseCache drops the client so the next OpenCache starts fresh.
 */
namespace FSObjects
{
    using System;
    using STB.Messages;
    using System.ServiceModel;
    using STB.Utilities;
    using System.Collections;
    using STB.Simulator;
    using System.Diagnostics;

    using STB.Network;

    public class RemoteAirportCache : AirportCache, ICache
    {
        #region member variables
        /// <summary>
        /// Null means closed; isOpen, OpenCache, CloseCache and both fetch methods all test this
        /// field.
        /// </summary>
        private StbAirportDataClient _client;

        /// <summary>
        /// To tweak the performance of the client, this timer measures the time to download.
        /// </summary>
        Stopwatch _sw;
        #endregion

        public RemoteAirportCache()
            : base()
        {
            OpenCache();
        }

        #region ICacheAgent
        //_________________________________________________________________________________OpenCache
        //    date      description
        // 24/08/2010   Created.
        public override void OpenCache()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> RemoteAirportCache.OpenCache: Opening the Airport cache client.");
            }

            // An already open client is kept, and the index is not reloaded.
            if (_client != null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< RemoteAirportCache.OpenCache: Airport cache client is already open.");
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

            // The index is fetched only after the client is opened, because GetSerialisedIndicies
            // throws when _client is null. The deserialised result is cast to Hashtable, so any
            // other serialised type throws InvalidCastException.
            byte[] serialisedIndicies = GetSerialisedIndicies();
            _index = (Hashtable)FileHelper.Deserialise(serialisedIndicies);
        }

        //_________________________________________________________________________________CloseCache
        //    date      description
        // 24/08/2010   Created.
        public override void CloseCache()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> RemoteAirportCache.CloseCache: Closing the Airport Cache client.");
            }

            if (_client == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< RemoteAirportCache:CloseCache: Airport Cache client is alredy closed.");
                }
                return;
            }

            // Errors while closing are only logged, since the client is discarded either way.
            try
            {
                _client.Close();
            }

            catch (Exception ex)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("RemoteAirportCache: Exception during client close: {0}", ex));
                }
            }

            // The field is cleared even after a failed Close, so the next OpenCache builds a new
            // client.
            _client = null;

            _client = null;

            if (TraceLog.isActive)
            {
                TraceLog.Write("< RemoteAirportCache: Airport Cache client is closed.");
            }
        }

        //______________________________________________________________________________________isOpen
        //    date      description
        // 24/08/2010   Created.
        public override bool isOpen()
        {
            return (_client != null);
        }
        #endregion
        #region IRemoteCacheAgent
        //_______________________________________________________GetSerialisedObject
        //    date      description
        // 24/08/2010   Created.
        public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
        {
            // The public read path allows one reconnect attempt.
            return GetSerialisedObject(ref index, true);
        }

        //_______________________________________________________GetSerialisedObject
        //    date      description
        // 24/08/2010   Created.
        private byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index, bool retry)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> RemoteAirportCache.GetSerialisedObject, retry:" + retry.ToString());
            }

            // With no client, a one-byte zero array is returned instead of throwing.
            if (_client == null)
            {
                return (new byte[1] { 0 });
            }

            // For performance tweaking.
            if (TraceLog.isActive)
            {
                // The stopwatch is created on the first traced call and reused. Timing happens
                // only while tracing is active, and the stop further down checks the same flag.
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
                // Unlike GetSerialisedIndicies, this method returns a one-byte reply to the caller
                // unchanged instead of reading it as a failure code.
                serialisedObject = _client.GetCacheObject((int)NETWORK_DATA_SERVICE_INDICES.AIRPORT,
                                                         index.Offset,
                                                         index.Length);
            }

            // The WCF data service disconnects the client agent after a period inactivity.
            // When a connection is lost, try once to re-connect.
            catch (CommunicationException cx)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("RemoteAirportCache.GetSerialisedObject: Retrying after Communication Exception\n{0}\n{1}", cx, cx.InnerException));
                }

                // Trace with retry true. A CommunicationException closes and reopens the client,
                // which also reloads the index, and then fetches again with retry false. A second
                // CommunicationException lands in the else branch and is thrown as
                // StbDisconnectException, so there are at most two attempts. The catch (Exception)
                // clause below covers only the try block, so anything thrown inside this handler,
                // including from the nested call, passes out unwrapped.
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

            if (TraceLog.isActive)
            {
                // After a reconnect, the nested call has already reset the shared stopwatch, so
                // this time covers only the second attempt.
                _sw.Stop();
                TraceLog.Write(string.Format("< RemoteAirportCache.GetSerialisedObject: Loaded object at {0}, size {1} in {2} ms.", index.Offset, serialisedObject.Length, _sw.ElapsedMilliseconds));
            }

            return (serialisedObject);
        }

        //________________________________________________________GetSerialisedIndicies
        //    date      description
        // 24/08/2010   Created.
        public override byte[] GetSerialisedIndicies()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> RemoteAirportCache.GetSerialisedIndicies, retry:");
            }

            // Reaching this point without a client throws InvalidOperationException, not
            // StbDisconnectException.
            if (_client == null)
            {
                throw new InvalidOperationException("A failure (the STB-DS client is not available) occurred while loading the airport database index into the cache.");
            }

            byte[] serialisedIndicies;
            try
            {
                serialisedIndicies = _client.GetAirportIndex();
            }

            // We can't advise the user from here so just wrap the exception so that handler outside the Simulator Agent can do that.
            catch (Exception ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }

            // A one-byte reply carries a failure code instead of an index, and the byte is cast to
            // LOAD_FAILURES. COMPILING becomes a StbDisconnectException naming the simulator, and
            // any other code becomes an InvalidOperationException with the code's name. A byte
            // that matches no member gets a null name from Enum.GetName, which formats as empty
            // text.
            if (serialisedIndicies.Length == 1)
            {
                CacheManager.LOAD_FAILURES reason = (CacheManager.LOAD_FAILURES)Enum.ToObject(typeof(CacheManager.LOAD_FAILURES), serialisedIndicies[0]);
                if (reason == CacheManager.LOAD_FAILURES.COMPILING)
                {
                    throw new StbDisconnectException(string.Format("The SuperTrafficBoard airport database is currently being compiled.  Please reconnect to {0} when compilation has finished.", FlightSimulator.GetSimulatorName()));
                }

                throw new InvalidOperationException(string.Format("A failure {0} occurred while loading the airport database index into the cache.", Enum.GetName(typeof(CacheManager.LOAD_FAILURES), reason)));
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< RemoteAirportCache.GetSerialisedIndicies: Loaded indicies, size {0}", serialisedIndicies.Length));
            }

            return (serialisedIndicies);
        }
        #endregion
        #region ICacheAgentIdentifier
        //___________________________________________________________GetBackingStoreName
        //    date      description
        // 24/08/2010   Created.
        public override string GetBackingStoreName()
        {
            // Returns a constant label for this source; no file path is involved.
            return ("STB-DS");
        }
        #endregion
    }
}
