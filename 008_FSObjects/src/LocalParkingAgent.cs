/*
 * Serves parking records from a local file. The constructor resolves the file path through the
 * base class's FileHelper, wraps it in a BackingStoreAgent and attaches it at once, so a new
 * instance is already open for reads. Reads go through GetSerialisedObject with an index into the
 * store. Writes follow their own sequence: OpenBackingStoreForWriting, any number of
 * WriteToBackingStore calls that each return the index of the stored object, then
 * CloseBackingStoreForWriting. Attaching and writing are kept apart, because OpenCache refuses to
 * run while the writer is open.
 */
namespace FSObjects
{
    using System;
    using STB.Messages;

    public class LocalParkingAgent : ParkingAgent, ILocalCacheAgent, IEmbeddedCacheAgent, ILocalEmbeddedCacheAgent
    {
        #region member variables
        /// <summary>
        /// File name that _fileHelper.GetStbAppDataFile turns into the full backing store path in
        /// the constructor.
        /// </summary>
        public const string BACKING_STORE = "Parking.bin";
        private BackingStoreAgent _backingStore;
        #endregion
        #region construction
        //__________________________________________________________________________constructor
        //    date      description
        // 09/12/2010   Created.
        public LocalParkingAgent()
            : base()
        {
            // _fileHelper is already set here because the ParkingAgent constructor runs before
            // this body.
            string backingStoreFile = _fileHelper.GetStbAppDataFile(BACKING_STORE);
            _backingStore = new BackingStoreAgent(backingStoreFile);

            // Because the constructor opens the cache, a second OpenCache call on the same
            // instance throws until CloseCache has detached the store.
            OpenCache();
        }
        #endregion
        #region ICacheAgent
        //________________________________________________________________________OpenCache
        //    date      description
        // 09/12/2010   Created.
        public override void OpenCache()
        {
            // The two checks throw different exception types: InvalidOperationException when the
            // store is already attached, ArgumentException when it is open for writing.
            if (_backingStore.isAttached())
            {
                throw new InvalidOperationException("LocalParkingCache.OpenCache: Embedded Parking Cache is already open.");
            }
            if (_backingStore.isWriterOpen())
            {
                throw new ArgumentException("LocalParkingCache.OpenCache: Embedded Parking Cache backing store is open for write.");
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("LocalParkingCache.OpenCache: Opening the cache!");
            }

            _backingStore.Attach();
        }

        //________________________________________________________________________CloseCache
        //    date      description
        // 09/12/2010   Created.
        public override void CloseCache()
        {
            // When the store is already detached this only logs and returns, so CloseCache can be
            // called repeatedly.
            if (!_backingStore.isAttached())
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("LocalParkingAgent.CloseCache:Embedded Parking Cache backing store is not open.");
                }
                return;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("LocalParkingAgent.CloseCache: Closing Embedded Paring cache by detaching the backing store.");
            }

            _backingStore.Detach();
        }

        //_________________________________________________________________________isOpen
        //    date      description
        // 09/12/2010   Created.
        public override bool isOpen()
        {
            return (_backingStore.isAttached());
        }
        #endregion
        #region ILocalCacheAgent
        //_____________________________________________________OpenBackingStoreForWriting
        //    date      description
        // 02/12/2010   Created.
        public void OpenBackingStoreForWriting()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("LocalParkingAgent.OpenBackingStoreForWriting: Opening Embedded Parking backing store for writing.");
            }
            // A second open throws instead of reopening, so each OpenBackingStoreForWriting must
            // be matched by exactly one CloseBackingStoreForWriting.
            if (_backingStore.isWriterOpen())
            {
                throw new InvalidOperationException("LocalParkingAgent.OpenBackingStoreForWriting: Embedded Parking Backing Store is already open for writing.");
            }

            _backingStore.OpenForWriting();
        }

        //_________________________________________________________________DeleteBackingStore
        //    date      description
        // 02/12/2010   Created.
        public void DeleteBackingStore()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("LocalParkingAgent.DeleteBackingStore: Deleting Embedded Parking backing store.");
            }

            // No attach or writer check is made before deleting.
            _backingStore.Delete();
        }

        //_____________________________________________________CloseBackingStoreForWriting
        //    date      description
        // 02/12/2010   Created.
        public void CloseBackingStoreForWriting()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("LocalParkingAgent.CloseBackingStoreForWriting: Closing Embedded Parking backing store for writing.");
            }

            if (!_backingStore.isWriterOpen())
            {
                throw new InvalidOperationException("LocalParkingAgent.CloseBackingStoreForWriting: Embedded Parking Backing Store is already closed for writing.");
            }

            _backingStore.CloseForWriting();
        }
        #endregion
        #region ILocalEmbeddedCacheAgent
        //_______________________________________________________________GetSerialisedObject
        //    date      description
        // 02/12/2010   Created.
        public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
        {
            // While detached, this returns a one-byte array holding zero instead of throwing. That
            // is the same one-byte shape that RemoteParkingAgent and RemoteFlightPlanAgent read as
            // a failure code.
            if (!_backingStore.isAttached())
            {
                return (new byte[1] { 0 });
            }

            return _backingStore.Get(ref index);
        }

        //_______________________________________________________________WriteToBackingStore
        //    date      description
        // 26/11/2010   Created.
        public Cache.BACKING_STORE_INDEX WriteToBackingStore(object cacheMember)
        {
            // Writes are refused unless OpenBackingStoreForWriting has been called and
            // CloseBackingStoreForWriting has not yet followed it.
            if (!_backingStore.isWriterOpen())
            {
                throw new InvalidOperationException("LocalParkingAgent.WriteToBackingStore: Parking Backing Store is not open for writing.");
            }

            return (_backingStore.WriteToBackingStore(cacheMember));
        }
        #endregion
    }
}
