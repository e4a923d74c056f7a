namespace FSObjects
{
    /// <summary>
    /// An interface for accessing the backing store that the caches use to store their contents.
    /// </summary>
    internal interface ILocalEmbeddedCacheAgent
    {
        /// <summary>
        /// The returned index is the value GetSerialisedObject later takes to read the object back.
        /// </summary>
        Cache.BACKING_STORE_INDEX WriteToBackingStore(object cacheMember);
    }
}
