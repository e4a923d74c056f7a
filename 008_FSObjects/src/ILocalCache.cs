/*
 * Internal contract for storing a cache member under a string key.
 */
namespace FSObjects
{
    internal interface ILocalCache
    {
        void WriteToBackingStore(string key, object cacheMember);
    }
}
