using System;
using System.Collections.Generic;
using STB.Simulator;
using STB.Messages;
using STB.Utilities;

namespace FSObjects
{
    /// <summary>
    /// This class presents a nonpersistent cache of Airport objects.  They're retrieved from the backing store
    /// and cached if necessary when requested.
    /// </summary>
	public abstract class AirportCache : Cache, ICache
	{
        public const string UNKNOWN_AIRPORT_CODE = "????";
        protected FileHelper _fileHelper;

        public AirportCache() : base()
		{
            _fileHelper = FileHelper.Instance;
            if (TraceLog.isActive)
            {
                TraceLog.Write("AirportCache.ctor(): FileHelperFactory vended type: " + _fileHelper.ToString());
            }
        }

        /// <summary>
        /// Overridable method to deal with closing whatever backing store mechanism (file, etc.)
        /// you're using.
        /// </summary>
        public abstract void CloseCache();

        /// <summary>
        /// Overridable method to deal with opening whatever backing store mechanism (file, etc.)
        /// you're using.
        /// </summary>
        public abstract void OpenCache();

        /// <summary>
        /// Overridable method to deal with the state of whatever backing store mechanism (file, etc.)
        /// you're using.  How does it know if the backing store is open?
        /// </summary>
        /// <returns>True if the backing store is open.</returns>
        public abstract bool isOpen();

        /// <summary>
        /// Overridable method to get an object from the backing store.  The <paramref>index</paramref>
        /// is essentially a compound key.  For example, there is an "offset" in the airports BACKING_STORE_INDEX.
        /// </summary>
        /// <param name="index">The object to be returned.</param>
        /// <returns>serialised form of index</returns>
        public abstract byte[] GetSerialisedObject(ref BACKING_STORE_INDEX index);

        /// <summary>
        /// Overridable method to get the serialised Hashtable of indicies from the backing store.
        /// </summary>
		public abstract byte[] GetSerialisedIndicies(); 

        /// <summary>
        /// Overridable method to get the full path name to the file backing store.
        /// </summary>
        /// <returns>Full path name to the file.</returns>
        public abstract string GetBackingStoreName(); 
		private Dictionary<string, Airport> _airports = new Dictionary<string, Airport>();
        /// <summary>
        /// One shared placeholder is returned for every "????" lookup, so changes to it are seen by
        /// all callers.
        /// </summary>
        private Airport _unknownAirport = new Airport(null, AirportCache.UNKNOWN_AIRPORT_CODE, 0);

        /// <summary>
		/// Throws all airport objects in the cache away.
		/// </summary>
		public void ClearCache()
        {
            if (TraceLog.isActive) TraceLog.Write("ClearCache(): Clearing airport cache.");
            _airports.Clear();

            // Counters restart with the cache, so hit and miss figures describe only the current
            // session.
            _cacheHits = 0; _cacheMisses = 0; _cacheDeletions = 0;
            // The "_ALL" entry must be re-added after every clear, because Clear removes it along
            // with the real airports.
            CreateFakeAirport();
        }


        /// <summary>
        /// Clear the cache, but be sure to preserve the user's departure and arrival airports.
        /// Then load the cache with these airports for the next session.
        /// </summary>
        /// <param name="userDepartureAirport">User's departure airport entry.</param>
        /// <param name="userArrivalAirport">User's arrrival airport entry.</param>
        public void ClearNonUserAirports(Airport userDepartureAirport, Airport userArrivalAirport)
        {
            if (TraceLog.isActive)
                TraceLog.Write(string.Format("> ClearNonUserAirports(): Clearing airport cache except for user airports {0} and {1}.", 
                                       userDepartureAirport, userArrivalAirport));
            
            //clear the cache
            ClearCache();

            //put the user's airports back in, and reset counts.
            if (userDepartureAirport != null)
            {
                // Counts are reset before the increment, so the kept departure airport starts the
                // new session at one departure.
                userDepartureAirport.ClearCounts();
                userDepartureAirport.IncreaseDeparturesCount();
                // Dictionary.Add throws if the key is already present; ClearCache has just emptied
                // the dictionary and re-added only "_ALL", so this succeeds unless the departure
                // code is "_ALL".
                _airports.Add(userDepartureAirport.icaoCode, userDepartureAirport);
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("ClearNonUserAirports: Reset departure airport counts to {0}, and reloaded into cache.", userDepartureAirport));
            }

            if (userArrivalAirport != null)
            {
                if (userDepartureAirport != userArrivalAirport)
                    userArrivalAirport.ClearCounts();
                userArrivalAirport.IncreaseArrivalsCount();
                // When departure and arrival are the same object it was already added under that
                // code, so a second Add would throw on the duplicate key; the one object keeps
                // both the departure and arrival increments.
                if (userDepartureAirport != userArrivalAirport)
                    _airports.Add(userArrivalAirport.icaoCode, userArrivalAirport);
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("< ClearNonUserAirports: Reset arrival airport counts to {0}, and reloaded into cache.", userArrivalAirport));
            }

        }

		/// <summary>
		/// Removes the airport object from the cache.
		/// </summary>
		/// <param name="icaoCode">Airport object to be removed.</param>
		public void RemoveFromCache(string icaoCode)
		{
			_airports.Remove(icaoCode);
			// The deletion count rises even when the code was not cached, because the result of
			// Remove is ignored.
			_cacheDeletions++;
		}

        /// <summary>
        /// To support the default of "_ALL" selected airport.
        /// </summary>
        public void CreateFakeAirport()
        {
            // Add throws if "_ALL" is already present, so this must only run on a cache that does
            // not hold it, as after Clear.
            _airports.Add("_ALL", new Airport("_ALL", Language.GetNLSText(Language.STRING_KEYS.ALL_AIRPORTS_DESCRIPTION), 0));
        }

        /// <summary>
		/// Lets client code opt not to cache airports that it doesn't need.
		/// </summary>
		/// <param name="icaoCode">The object to be returned.</param>
		/// <param name="andCache">!false will cause the object to be cached.</param>
		/// <returns>The requested airport.</returns>
		public Airport Get(string icaoCode, bool andCache)
        {
            // Return a canned answer for the unknown airport code.
            if (icaoCode == AirportCache.UNKNOWN_AIRPORT_CODE)
            {
                // The "????" code always gets the single shared placeholder and never touches the
                // counters, the index or the cache.
                return _unknownAirport;
            }

            Airport a;

			if(_airports.TryGetValue(icaoCode, out a))
			{
				_cacheHits++;
				return a;
			}
			else
			{
				// A miss is counted even when the code is absent from the store and a placeholder
				// is built, so misses include unknown codes.
				_cacheMisses++;
				if(_index.ContainsKey(icaoCode))
				{
					// The index lookup comes first, so Load can assume the key exists in _index.
					a = Load(icaoCode, andCache);
				}
                else
                {
                    // Codes missing from the index get a placeholder named after the code; when
                    // cached, later lookups are hits instead of repeated index searches.
                    a = CreateUnknownAirportInCache(icaoCode, andCache);
                }
			}

			return a;
		}

        /// <summary>
        /// Is airport object holding <paramref>icaoCode</paramref> in the backing store?
        /// </summary>
        /// <param name="icaoCode">Search key</param>
        /// <returns>True iff in backing store.</returns>
        public bool InBackingStore(string icaoCode)
        {
            return (_index.ContainsKey(icaoCode));
        }



        /// <summary>
		/// This actually does the reading of the data.
		/// </summary>
		/// <param name="icaoCode">The object to be read from the file.</param>
		/// <param name="andCache">Keep the read object in the cache?</param>
		/// <returns>The requested airport.</returns>
		private Airport Load(string icaoCode, bool andCache)
		{
			BACKING_STORE_INDEX bsi = (BACKING_STORE_INDEX)_index[icaoCode];
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> Airport.Load(): Loading airport {0} from backing store at {1}.", icaoCode, bsi.Offset));
            }

            byte[] so = GetSerialisedObject(ref bsi);
            Airport a;
            if (so.Length == 1)
            {
                // A one-byte result is a failure code rather than an airport; the byte is read as
                // a CacheManager.LOAD_FAILURES value.
                CacheManager.LOAD_FAILURES ls = (CacheManager.LOAD_FAILURES)Enum.ToObject(typeof(CacheManager.LOAD_FAILURES), so[0]);
                if (ls == CacheManager.LOAD_FAILURES.COMPILING)
                {
                    // A store that is still being compiled ends the connection instead of
                    // returning a partial airport.
                    throw new StbDisconnectException(
                        string.Format("The SuperTrafficBoard airport database is currently being compiled.  " +
                                      "Please reconnect to {0} when compilation has finished.",
                                      FlightSimulator.GetSimulatorName()));
                }
                else
                {
                    // Every other failure code is reported by name together with the airport code.
                    throw new InvalidOperationException(
                        string.Format("A failure ({0}) occurred loading airport {1} into the cache.",
                                      Enum.GetName(typeof(CacheManager.LOAD_FAILURES), ls),
                                      icaoCode));
                }
            }
            else
            {
                a = (Airport)FileHelper.Deserialise(so);

                //now get rid of the count we accumulated
                a.ClearCounts();

                if (andCache)
                {
                    // Add throws if the code is already cached; Get only calls Load after a cache
                    // miss, so the key is absent on that path.
                    _airports.Add(icaoCode, a);
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("Airport.Load(): Keeping airport {0} in cache.", icaoCode));
                    }
                }
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< Airport.Load(): Airport {0} loaded.", icaoCode));
            }

			return a;
		}

        /// <summary>
        /// Not found!  Create an "unknown" airport in the cache, so we won't search for it in the backing store
        /// every time it's needed.
        /// </summary>
        /// <param name="icaoCode">Object not found on backing store.</param>
        /// <param name="andCache">Keep the read object in the cache?</param>
        /// <returns>The "unknown" airport.</returns>
        private Airport CreateUnknownAirportInCache(string icaoCode, bool andCache)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("CreateUnknownAirportInCache: Creating default cache " +
                                             "object for unknown airport {0}", icaoCode));
            }

            // The placeholder uses the code as its name as well, so displays show the raw code for
            // airports the store lacks.
            Airport a = new Airport(icaoCode, icaoCode, 0);
            a.ClearCounts();

            if (andCache)
            {
                _airports.Add(icaoCode, a);
            }
            return a;
        }

		public bool IsCached(string icaoCode)
		{
			return _airports.ContainsKey(icaoCode);
		}

		public int GetCount()
		{
			return _airports.Count;
		}

        /// <summary>
        /// Returns the cached airports.
        /// </summary>
        /// <returns>The airports dictionary.</returns>
        public Dictionary<string, Airport> GetAirports()
        {
            // The live dictionary is returned rather than a copy, so callers' changes alter the
            // cache itself.
            return _airports;
        }
	}
}
