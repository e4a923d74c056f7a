using System;

using System.Collections;

using System.Linq;


using STB.DeployableObjects;

using STB.Messages;
using STB.Simulator;
using STB.Utilities;


namespace FSObjects
{
	/// <summary>
	/// This class encapsulates the recall and restoration of STB FSCompiler's cached set of sim airports BGL scheduling data.
	/// </summary>
	/// <remarks>
	/// Schedule data is subsequently offered to Boarding Pass and oblelin (ACE) as legacy sim BGL schedules or NG IAC
	/// realworld traffic schedules.
	/// </remarks>
	public class LocalAirportCache : AirportCache, ILocalCacheAgent
	{
		/// <summary>
		/// This constant stores the default path to the local cached airport data.
		/// </summary>
		private const string DEFAULT_AIRPORT_DATABASE_PATH	= "Data/Airports.bin";


		/// <summary>
		/// This constant stores the default path to the local cached airport index.
		/// </summary>
		private const string DEFAULT_AIRPORT_INDEX_PATH		= "Data/Index.bin";


		/// <summary>
		/// This constant stores the name of the airport database cache.
		/// </summary>
		private const string COMPILED_AIRPORT_DATABASE_FILE	= "Airports.bin";
 

		/// <summary>
		/// This constant stores the name of the airport index cache.
		/// </summary>
		private const string COMPILED_AIRPORT_INDEX_FILE	= "Index.bin";
 

		/// <summary>
		/// This constant stores the upper limit of airports for the local cache.
		/// </summary>
		private const int MAX_AIRPORT_COUNT					= 24633;


		/// <summary>
		/// This property holds the BackingStoreAndIndexAgent reference.
		/// </summary>
		private BackingStoreAndIndexAgent _backingStore;


		/// <summary>
		/// This property holds the cache of airport indexes.
		/// </summary>
		/// <remarks>
		/// Airport indexes flie name bgl database filenames to an array of byte offsets into the bgl database.
		/// </remarks>
		private System.Collections.Hashtable _airportIndex = new Hashtable();


		/// <summary>
		/// This property exposes the path to the cached bgl airport cache using its base class.
		/// </summary>
		public string primaryBackingStorePath 
		{	get { return _backingStore.primaryBackingStorePath;		}
		}



		/// <summary>
		/// This property exposes the path to the cached bgl airport index using its base class.
		/// </summary>
		public string primaryBackingStoreIndex 
		{	get { return _backingStore.primaryBackingStoreIndex;	}
		}


		/// <summary>
		/// The default constructor is used for production use, wbere parameters are fixed.
		/// </summary>
		public LocalAirportCache()
		{
			string dataPath		= _fileHelper.GetStbAppDataFile(COMPILED_AIRPORT_DATABASE_FILE);
			string indexPath	= _fileHelper.GetStbAppDataFile(COMPILED_AIRPORT_INDEX_FILE);

			// The local app-data files come first; the Data paths are passed as defaults.
			_backingStore		= new BackingStoreAndIndexAgent(dataPath, indexPath, DEFAULT_AIRPORT_DATABASE_PATH, DEFAULT_AIRPORT_INDEX_PATH);

			// The constructor opens the cache, so a second OpenCache call on the same object
			// throws.
			OpenCache();
		}


		/// <summary>
		/// This method recalls any serialised object in the cache and returns its bytes to the caller.
		/// </summary>
		/// <param name="index">
		/// This is a reference to the rack/offset within a bianry cache file that holds the serialised object.
		/// </param>
		/// <returns>
		/// The serialised object.
		/// </returns>
		public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
		{
			return _backingStore.Get(ref index);
		}


		/// <summary>
		/// Opens the local cached AIRPORT backing store to recall the airports database for readback.
		/// </summary>
		public override void OpenCache()
		{
			if (_backingStore.isAttached())
			{
				throw new InvalidOperationException("LocalAirportCache.OpenCache: Airport Cache backing store is already attached.");
			}

			// Reading and writing are exclusive; a store open for writing cannot be attached.
			if (_backingStore.isWriterOpen())
			{
				throw new ArgumentException("LocalAirportCache.OpenCache: Opening Airport Cache backing store for write.");
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalAirportCache.OpenCache: Opening the cache!");
			}

            _backingStore.Attach();

			//
			//	Deserialise the block of bytes as a civilised C# object.
			//
			_index = (Hashtable)FileHelper.Deserialise(_backingStore.serialisedIndex);
		}


		/// <summary>
		/// Closes the AIRPORT cached backing store metadata and binary bgl database, but doesn't re-open it for reading.
		/// </summary>
		public override void CloseCache()
		{
			if (!_backingStore.isAttached())
			{
				throw new InvalidOperationException("LocalAirportCache.CloseCache: Airport backing store is not attached.");
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalAirportCache.CloseCache: Detaching backing store from airport cache.");
			}
			_backingStore.Detach();

			// After detaching, in-memory entries are cleared so none outlive their backing file.
			ClearCache();
		}

		public override bool isOpen()
		{
			return _backingStore.isAttached();
		}


		/// <summary>
		/// Opens access the the data provider's airport data for building the backing store.
		/// </summary>
		public void OpenBackingStoreForWriting()
		{
			if (_backingStore.isAttached())
			{
				throw new InvalidOperationException("LocalAirportCache.OpenBackingStoreForWriting: Airport Cache backing store is currently open.");
			}

			if (_backingStore.isWriterOpen())
			{
				throw new InvalidOperationException("LocalAirportCache.OpenBackingStoreForWriting: Airport Cache backing store is already open for writing.");
			}
			
			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalAirportCache.OpenBackingStoreForWriting: Opening cache for writing.");
			}

			// The writer is sized for at most MAX_AIRPORT_COUNT airports.
			_backingStore.OpenForWriting(MAX_AIRPORT_COUNT);

			// Old in-memory entries are dropped so they cannot mix with the store being rebuilt.
			ClearCache();
		}


		/// <summary>
		/// This method serialises a cache member into the next record in the backing store.
		/// </summary>
		/// <param name="key">
		/// This string identifies the member uniquely when it is recalled at startup.
		/// </param>
		/// <param name="cacheMember">
		/// This parameter holds the cached entity to write.
		/// </param>
		public void WriteToBackingStore(string key, Object cacheMember)
		{
			_backingStore.WriteToBackingStore(key, cacheMember);
		}


		/// <summary>
		/// This method closes down access to the data provider's airport data.
		/// </summary>
		public void CloseBackingStoreForWriting()
		{
			if (!_backingStore.isWriterOpen())
			{
				throw new InvalidOperationException("LocalAirportCache.CloseBackingStoreForWriting: Airport Cache backing store is not open for write.");
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalAirportCache.CloseBackingStoreForWriting: Closing cache.");
			}

			_backingStore.CloseForWriting();

			// The cache stays empty after writing; OpenCache must be called to read the new store.
			ClearCache();
		}


		/// <summary>
		/// This method deletes the backing store.
		/// </summary>
		public void DeleteBackingStore()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("LocalAirportCache.DeleteBackingStore Deleting Airprot Cache backing store.");
			}
			
			_backingStore.Delete();
		}


		/// <summary>
		/// This method returns the serialised indexes, which is the physical (actual storage) part of the backing store.
		/// </summary>
		public override byte[] GetSerialisedIndicies()
		{
			return _backingStore.serialisedIndex;
		}


		/// <summary>
		/// Returns the name of the attached backing store.
		/// </summary>
		public override string GetBackingStoreName()
		{
			return _backingStore.attachedPath;
		}
	}
}
