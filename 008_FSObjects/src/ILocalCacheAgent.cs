namespace FSObjects
{
    public interface ILocalCacheAgent
    {
        /// <summary>
        /// Writes to the backing store sit between this call and CloseBackingStoreForWriting.
        /// </summary>
        void OpenBackingStoreForWriting();

        void CloseBackingStoreForWriting();

        /// <summary>
        /// Deleting the backing store is necessary prior to initiating a rebuild.
        /// </summary>
        void DeleteBackingStore();
    }
}
