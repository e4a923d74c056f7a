using System;

using STB.DeployableObjects;

using STB.Messages;
using STB.Utilities;

namespace FSObjects
{
	/// <summary>
	/// This agent class services a Local Cache for blocks of memory containing Flight Plans.
	/// </summary>
	/// <remarks>
	/// This class differes from the peer services in its constructor. It doesn't cache Flight Plans database wide, it
	/// cannot open and close the cached binary file as it too is embedded in other caches.
	/// </remarks>
	public class LocalFlightPlanAgent : FlightPlanAgent, ILocalCacheAgent, IEmbeddedCacheAgent
	{
		/// <summary>
		/// This property stores the name of the binary data container in ApplicationData.
		/// </summary>
		public const String BACKING_STORE	= "FlightPlans.bin";


		/// <summary>
		/// This property stores a reference to the flight plan cache instance' backing store.
		/// </summary>
		private BackingStoreAgent _backingStore;


		/// <summary>
		/// This instance constructor produces a local cache using current STB variables. It is available for client-side use.
		/// </summary>
		public LocalFlightPlanAgent()
        {
            String path = _fileHelper.GetStbAppDataFile(BACKING_STORE);
            _backingStore = new BackingStoreAgent(path);

            // Unlike the airport cache, closing this store later when it is not open only traces
            // and returns.
            OpenCache();
        }

		
		/// <summary>
		/// Opens the Embedded FlightPlan cache by attaching its backing store for reading.
		/// </summary>
		public override void OpenCache()
		{
			if (_backingStore.isAttached())
			{
				throw new InvalidOperationException("LocalFlightPlanCache.OpenCache: Embedded FlightPlan Cache is already open.");
			}

			if (_backingStore.isWriterOpen())
			{
				throw new ArgumentException("LocalFlightPlanCache.OpenCache: Embedded FlightPlan Cache backing store is open for write.");
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalFlightPlanCache.OpenCache: Opening the cache!");
			}

			_backingStore.Attach();
		}


		/// <summary>
		/// Closes the Embedded Flight plan cached RIFF backing store metadata and binary database, but doesn't re-open it for reading.
		/// </summary>
		/// <remarks>
		/// <para>
		/// As this is an embedded subcache of an agent or  container cache, closing it is relative to the caller, and done by 
		/// another cache at the AIRPORT level.
		/// </para>
		/// </remarks>
		public override void CloseCache()
		{
			if (!_backingStore.isAttached())
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("LocalFlightPlanAgent.CloseCache:Embedded Flight Plan Cache backing store is not open.");
				}

				// Closing twice is allowed because a parent cache controls the life of this
				// embedded one.
				return;
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalFlightPlanAgent.CloseCache: Closing Embedded FlightPlan cache by detaching the backing store.");
			}
			_backingStore.Detach();
		}


		public override bool isOpen()
		{
			return _backingStore.isAttached();
		}


		/// <summary>
		/// Opens access the the data provider's Embedded FlightPlan data for building the backing store.
		/// </summary>
		public void OpenBackingStoreForWriting()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalFlightPlanAgent.OpenBackingStoreForWriting: Opening Embedded FlightPlan backing store for writing.");
			}

			if (_backingStore.isWriterOpen())
			{
				throw new InvalidOperationException("LocalFlightPlanAgent.OpenBackingStoreForWriting: Embedded FlightPlan Backing Store is already open for writing.");
			}

			
			// There is no attached check here, unlike the airport cache, so a store can be opened
			// for writing while it is attached for reading.
			_backingStore.OpenForWriting();
		}


		/// <summary>
		/// Deletes the Local Flight plan cache backing store.
		/// </summary>
		public void DeleteBackingStore()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalFlightPlanAgent.DeleteBackingStore: Deleting Embedded FlightPlan backing store.");
			}
			
			_backingStore.Delete();
		}


		/// <summary>
		/// This method closes down access to the Embedded FlightPlan data provider's backing store.
		/// </summary>
		public void CloseBackingStoreForWriting()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalFlightPlanAgent.CloseBackingStoreForWriting: Closing Embedded FlightPlan backing store for writing.");
			}

			if (!_backingStore.isWriterOpen())
			{
				throw new InvalidOperationException("LocalFlightPlanAgent.CloseBackingStoreForWriting: Embedded FlightPlan Backing Store is already closed for writing.");
			}

			_backingStore.CloseForWriting();
		}


		/// <summary>
		/// This method recalls any serialised object in the cache and returns its bytes to the caller.
		/// </summary>
		/// <param name="index">
		/// This is a reference to the rack/offset within a binary cache file that holds the serialised object.
		/// </param>
		/// <returns>
		/// The serialised object, or a single zero byte if the backing store is not attached.
		/// </returns>
		public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
		{
			if (!_backingStore.isAttached())
			{
				// A single zero byte stands in for data when nothing is attached; callers must
				// test for this, not for null.
				return new Byte[] { 0 };
			}

			return _backingStore.Get(ref index);
		}


		/// <summary>
		/// This method serialises a cache member into the next record in the backing store.
		/// </summary>
		/// <param name="cacheMember">
		/// This parameter holds the cached entity to write.
		/// </param>
		/// <returns>
		/// This method returns the BACKING_STORE_INDEX so that calling cache can update the parent cache and save it.
		/// </returns>
		public Cache.BACKING_STORE_INDEX WriteToBackingStore( object cacheMember)
		{
			if (!_backingStore.isWriterOpen())
			{
				throw new InvalidOperationException("LocalFlightPlanAgent.WriteToBackingStore: FlightPlan Backing Store is not open for writing.");
			}

			// The returned index must be stored by the parent cache, which is the only way to find
			// the object again.
			return _backingStore.WriteToBackingStore(cacheMember);
		}
	}//LocalFlightPlanAgent
}//FSObjects
