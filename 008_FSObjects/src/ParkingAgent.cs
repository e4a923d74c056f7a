/*
 * Abstract base for parking data sources. It declares the cache operations every subclass must
 * supply, and its constructor gives each subclass the shared FileHelper instance before the
 * subclass constructor body runs.
 */
namespace FSObjects
{
    using System;
    using STB.Utilities;
    using STB.Messages;

    public abstract class ParkingAgent : IEmbeddedCacheAgent
    {
        #region member variables
        protected FileHelper _fileHelper;
        #endregion
        #region ICacheAgent
        public abstract void OpenCache();
        public abstract void CloseCache();
        public abstract bool isOpen();
        #endregion
        #region IRemoteCacheAgent
        public abstract byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX parkingIndex);
        #endregion
        #region construction
        //___________________________________________________________________________constructor
        //    date      description
        // 09/12/2010   Created.
        public ParkingAgent()
            : base()
        {
            // Set here so that LocalParkingAgent can resolve its backing store path during its own
            // construction.
            _fileHelper = FileHelper.Instance;

            if (TraceLog.isActive)
            {
                TraceLog.Write("ParkingAgent.ctor(): FileHelperFactory vended type: " + ((Object)_fileHelper).ToString());
            }
        }
        #endregion
    }
}
