namespace FSObjects
{
    using STB.Messages;
    using STB.Utilities;

    /// <summary>
    /// Base for cache agents. Subclasses open and close the cache and hand out its contents as
    /// serialised bytes.
    /// </summary>
    public abstract class FlightPlanAgent : IEmbeddedCacheAgent
    {
        protected FileHelper        _fileHelper;

        public FlightPlanAgent()
        {
            // The shared FileHelper is taken once, at construction, for use by subclasses.
            _fileHelper = FileHelper.Instance;

            if (TraceLog.isActive)
            {
                TraceLog.Write("FlightPlanAgent.ctor(): FileHelperFactory vended type: " + _fileHelper.ToString());
            }
        }

        public abstract void OpenCache();
        public abstract void CloseCache();
        public abstract bool isOpen();

        /// <summary>
        /// This function is useful for single objects, such as the parking cache, but for multiple transceiver objects, such as the array of cached flight plans, this method returns a 1D byte array that must be deserialised by the caller.
        /// </summary>
        public abstract byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX parkingIndex);
    }
}
