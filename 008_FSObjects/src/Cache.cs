/*
 * Base for caches that count hits, misses and deletions over a Hashtable index.
 * BACKING_STORE_INDEX records where one serialised item sits in a backing store file, as a byte
 * offset and a length.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using STB.Messages;
using STB.Utilities;

namespace FSObjects
{
    public class Cache
    {
        protected uint _cacheHits;
        protected uint _cacheMisses;
        protected uint _cacheDeletions;
        protected Hashtable _index;

        public uint CacheHits
        {
            get { return _cacheHits; }
        }
        public uint CacheMisses
        {
            get { return _cacheMisses; }
        }
        public uint CacheDeletions
        {
            get { return _cacheDeletions; }
        }

        /// <summary>
        /// Marked serialisable because BackingStoreAndIndexAgent serialises a whole Hashtable of
        /// these values as the index file.
        /// </summary>
        [Serializable()]
        public struct BACKING_STORE_INDEX
        {
            private int _offset;
            private int _length;

            public int Offset
            {
                get { return _offset; }
            }

            public int Length
            {
                get { return _length; }
            }

            public BACKING_STORE_INDEX(int offset, int length)
            {
                _offset = offset;
                _length = length;
            }
        }
    }
}
