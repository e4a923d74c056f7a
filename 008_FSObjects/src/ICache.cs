using System;

namespace FSObjects
{
	public interface ICache
	{
        /// <summary>
        /// Called by server to inform client of cache name, size, count, etc.
        /// </summary>
        void OpenCache();

		void CloseCache();

		void ClearCache();

		/// <summary>
		/// The index is passed by ref, so an implementation can change the caller's copy.
		/// </summary>
		bool isOpen();

		/// <summary>
		/// To be called from the SimConnect client, after obtaining index of an item from the master index of the cache.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		Byte[] GetSerialisedObject( ref Cache.BACKING_STORE_INDEX index);

	}
}
