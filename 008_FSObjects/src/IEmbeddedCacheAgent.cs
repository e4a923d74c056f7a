namespace FSObjects
{
    /// <summary>
    /// This is the same open, close and read surface as ICache without ClearCache, and it also
    /// takes the index by ref.
    /// </summary>
    public interface IEmbeddedCacheAgent
    {
        void OpenCache();

        void CloseCache();

        bool isOpen();

        /// <summary>
        /// To be called from the SimConnect client, after obtaining index of an item from the master index of the cache.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index);
    }
}
