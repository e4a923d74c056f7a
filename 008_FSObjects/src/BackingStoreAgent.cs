using System;
using System.IO;

using STB.Messages;
using STB.Utilities;

namespace FSObjects
{
	/// <summary>
	/// Wraps one cache data file: a primary path that is read from or written to, and an optional
	/// default path used only as a read-only fallback. Reading and writing use separate streams.
	/// </summary>
	public class BackingStoreAgent
    {
        private BinaryReader _backingStoreReader;
        private BinaryWriter _backingStoreWriter;
        private string _primaryBackingStorePath;
        private string _defaultBackingStorePath;
        private string _attachedPath;

        public string primaryBackingStorePath
        {
            get { return _primaryBackingStorePath; }
        }

        public string attachedPath
        {
            get { return _attachedPath; }
        }

        public BackingStoreAgent(string backingStorePath)
        {
            _primaryBackingStorePath = backingStorePath;
        }

        public BackingStoreAgent(string backingStorePath,
                                 string defaultBackingStorePath)
        {
            _primaryBackingStorePath = backingStorePath;
            _defaultBackingStorePath = defaultBackingStorePath;
        }

        /// <summary>
        ///     Answers true if the backing store is already attached
        /// </summary>      
        /// <returns>
        ///     Whether this store is attached already
        /// </returns>
        public bool isAttached()
        {
            // A store counts as attached only while the reader is held, so Detach must null the
            // field for this to go back to false.
            return _backingStoreReader != null;
        }


        /// <summary>
        ///     Answers true if the backing store is open for writing.
        /// </summary>      
        /// <returns>
        ///     Whether this store is open for writing already
        /// </returns>
        public bool isWriterOpen()
        {
            return _backingStoreWriter != null;
        }


        /// <summary>
        ///     Attempts to attach to the backing store, either the primary one, 
        ///     if it exists, or defaulting to the default one. If neither the primary
        ///     backing store or the default exists, it just answers false.
        /// </summary>      
        /// <returns>
        ///     True if it had to use the primary backing store, false if it had to settle 
        ///     for the backup, or false if neither existed.
        /// </returns>
        public bool Attach()
        {
            // Stays false for both the default store and no store at all, so callers cannot tell
            // those two apart from the return value alone.
            bool atPrimaryPath = false;

            if (File.Exists(_primaryBackingStorePath))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("BackingStoreAgent.Attach: Using primary backing store {0}",
                                                 _primaryBackingStorePath));
                }
                // File.OpenRead keeps the file open until Detach; creating or deleting the same
                // path meanwhile can fail on Windows.
                _backingStoreReader = new BinaryReader(File.OpenRead(_primaryBackingStorePath));

                _attachedPath = _primaryBackingStorePath;
                atPrimaryPath = true;
            }
            else if (_defaultBackingStorePath != null && File.Exists(_defaultBackingStorePath))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("BackingStoreAgent.Attach: Using default backing store {0}",
                                                 _defaultBackingStorePath));
                }
                _backingStoreReader = new BinaryReader(File.OpenRead(_defaultBackingStorePath));
                _attachedPath = _defaultBackingStorePath;
            }
            else
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format(
                                       "BackingStoreAgent.Attach: Backing store not available, primmary {0}, default {1}.",
                                       _primaryBackingStorePath, _defaultBackingStorePath));
                }
            }

            // When neither file exists no reader is set and isAttached stays false, so Get answers
            // its placeholder.
            return atPrimaryPath;
        }


        /// <summary>
        ///     Detaches from the backing store and nullifies the reference.
        /// </summary>      
        public void Detach()
        {
            // Throws if nothing is attached; callers check isAttached first.
            _backingStoreReader.Close();
            _backingStoreReader = null;
        }


        /// <summary>
        ///     Opens the backing store for writing.
        /// </summary>      
        public void OpenForWriting()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("BackingStoreAgent.OpenForWriting: Opening {0}",
                                             _primaryBackingStorePath));
            }
            // Opening twice would leave the first writer's file handle open with no reference to
            // close it.
            if (isWriterOpen()) throw new ArgumentException("BackingStoreAgent.OpenForWriting: Backing Store is already open for writing");
            // The reader may hold the primary file open, which would make File.Create fail, so it
            // is released first.
            if (isAttached()) Detach();
            // File.Create truncates any existing store, so every index previously handed out for
            // this file becomes invalid.
            _backingStoreWriter = new BinaryWriter(File.Create(_primaryBackingStorePath));
        }


        /// <summary>
        ///     Deletes the backing store and ensures that it is detatched and that the
        ///     writer is closed.
        /// </summary>      
        public void Delete()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("BackingStoreAgent.Delete: Deleting {0}",
                                             _primaryBackingStorePath));
            }
            // Both handles must be closed before File.Delete, or the delete can fail while the
            // file is in use.
            if (isAttached()) Detach();
            if (isWriterOpen()) CloseForWriting();
            File.Delete(_primaryBackingStorePath);
        }


        /// <summary>
        ///     Closes the backing store for writing.
        /// </summary>      
        public void CloseForWriting()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("BackingStoreAgent.CloseForWriting: Closed {0}",
                                             _primaryBackingStorePath));
            }
            // Throws if no writer is open.
            _backingStoreWriter.Close();
            _backingStoreWriter = null;
        }


        /// <summary>
        ///     Retrieves the specified cache member from the backing store.
        ///     To do this however, it must use the supplied backing store index.
        /// </summary>      
        /// <param name="index">The index to the backing store</param>
        /// <returns>The serialised content of the supplied index</returns>
        public byte[] Get(ref Cache.BACKING_STORE_INDEX index)
        {
            if (!isAttached())
            {
                // Something that is known *not to be an object*.
                return new byte[] { 0 };
            }

            // The offset and length come from an index written by WriteToBackingStore against this
            // same file; an index from another file reads the wrong bytes.
            _backingStoreReader.BaseStream.Seek(index.Offset, SeekOrigin.Begin);
            return _backingStoreReader.ReadBytes(index.Length);
        }


        /// <summary>
        ///     Writes the supplied object as serialised bytes to the backing store
        ///     and returns an index.
        /// </summary>      
        /// <param name="cacheMember">A serialisable object</param>
        /// <returns>The index for retrieval of the object in serialised form</returns>
        public Cache.BACKING_STORE_INDEX WriteToBackingStore(object cacheMember)
        {
            // Records are appended one after another, so the current stream position is where this
            // record starts. Convert.ToInt32 throws once the file passes int.MaxValue bytes.
            int position = Convert.ToInt32(_backingStoreWriter.BaseStream.Position);
            byte[] serialised = FileHelper.Serialise(cacheMember);
            _backingStoreWriter.Write(serialised);
            // For example, a second record of 40 bytes written after a first of 120 gets offset
            // 120 and length 40.
            return new Cache.BACKING_STORE_INDEX(position, serialised.Length);
        }
    }
}
