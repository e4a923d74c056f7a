using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using STB.Messages;
using STB.Utilities;

namespace FSObjects
{

    /// <summary>
    ///     Implements a back store access object which serialises cache items.
    /// </summary>      
    public class BackingStoreAndIndexAgent : BackingStoreAgent
    {

        /// <summary>
        /// The index files pair with the data files: primary with primary, default with default.
        /// </summary>
        private string _primaryBackingStoreIndex;
        private string _defaultBackingStoreIndex;
        private BinaryWriter _backingStoreIndexWriter;
        private Hashtable _index;
        private byte[] _serialisedIndex;

        public string primaryBackingStoreIndex
        {
            get { return _primaryBackingStoreIndex; }
        }

        public byte[] serialisedIndex
        {
            get { return _serialisedIndex; }
        }

        /// <summary>
        /// The base class receives only the data paths; the index paths are kept here.
        /// </summary>
        public BackingStoreAndIndexAgent(string primaryBackingStorePath, string primaryBackingStoreIndex,
                                         string defaultBackingStorePath, string defaultBackingStoreIndex)
            : base(primaryBackingStorePath, defaultBackingStorePath)
        {
            _primaryBackingStoreIndex = primaryBackingStoreIndex;
            _defaultBackingStoreIndex = defaultBackingStoreIndex;
        }


        /// <summary>
        ///     Attaches to the supplied backing store and index. The attempt to attach
        ///     (and load) the index is, arguably, more likely to throw an exception.
        /// </summary>
        public new void Attach()
        {
            // The data store is attached before the index is loaded; a store from one location
            // read with an index from the other would resolve to the wrong offsets.
            bool atPrimaryDataStore = base.Attach();
            bool atPrimaryIndex = Load();
            // This check also fires when the data store is missing but an index exists, because
            // the base answers false in that case.
            if (atPrimaryDataStore != atPrimaryIndex)
            {
                throw new InvalidOperationException(
                    string.Format("BackingStoreAndIndexAgent.Load: Mismatch between backing data store ({0}) and index ({1}).",
                                  atPrimaryDataStore, atPrimaryIndex));
            }
        }


        /// <summary>
        /// Throws instead of answering false when neither index exists. Only the raw bytes are read
        /// here; _index is not filled.
        /// </summary>
        private bool Load()
        {
            string pathOfIndex = null;
            bool atPrimaryPath = false;
            if (File.Exists(_primaryBackingStoreIndex))
            {
                pathOfIndex = _primaryBackingStoreIndex;
                atPrimaryPath = true;
            }
            else if (File.Exists(_defaultBackingStoreIndex))
            {
                pathOfIndex = _defaultBackingStoreIndex;
            }
            if (pathOfIndex == null) throw new InvalidOperationException(
                string.Format(
                    "BackingStoreAndIndexAgent.Load: Unable to open either primary backing store index {0} or default index {1}.  The current directory is {2}",
                    _primaryBackingStoreIndex, _defaultBackingStoreIndex, Directory.GetCurrentDirectory()));

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("BackingStoreIndexAgent.Load: Loading index {0}", pathOfIndex));
            }
            // The whole index file is held in memory as serialised bytes for callers to
            // deserialise.
            _serialisedIndex = File.ReadAllBytes(pathOfIndex);
            return atPrimaryPath;
        }


        /// <summary>
        ///     Detaches from the backing store and index, and nullifies the 
        ///     references to release memory.
        /// </summary>      
        public new void Detach()
        {
            base.Detach();
            if (TraceLog.isActive) TraceLog.Write("BackingStoreAndIndexAgent.Detach:  Nullifying index collection.");
            // Base.Detach runs first and throws if no reader is attached, in which case the index
            // is left as it was.
            _index = null;
        }


        /// <summary>
        ///     Opens the backing store for writing. This also sets up the index 
        ///     which is used when writing objects to the backing store. The object 
        ///     serialisation to the backing store is done by the base class.
        /// </summary>      
        public void OpenForWriting(int cacheCountEstimate)
        {
            // Calls the base method, since the overload is picked by signature; that truncates the
            // primary data file.
            OpenForWriting();
            // This isWriterOpen is the hidden version that tests only the index writer, so it does
            // not see the data writer opened just above.
            if (isWriterOpen()) throw new ArgumentException("BackingStoreAndIndex.OpenForWriting: Backing Store is already open for writing");
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format(
                                   "BackingStoreAndIndex.OpenForWriting: Backing store index {0} opening for writing.",
                                   _primaryBackingStoreIndex));
            }
            // The estimate only sizes the initial Hashtable; more entries still fit.
            _index = new Hashtable(cacheCountEstimate);
            _backingStoreIndexWriter = new BinaryWriter(File.Create(_primaryBackingStoreIndex));
        }


        /// <summary>
        ///     Closes the files for writing, to both the backing store and index.
        /// </summary>      
        public new void CloseForWriting()
        {
            base.CloseForWriting();
            if (TraceLog.isActive)
            {
                TraceLog.Write(
                    string.Format("BackingStoreAndIndex.CloseForWriting: Writing Index to {0}.", _primaryBackingStoreIndex));
            }
            // The whole index is serialised in one piece at close time, so if the process stops
            // before this the data file has no usable index.
            byte[] serialisedIndex = FileHelper.Serialise(_index);
            _backingStoreIndexWriter.Write(serialisedIndex);
            _backingStoreIndexWriter.Close();
            _backingStoreIndexWriter = null;
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("BackingStoreAndIndex.CloseForWriting: Closed {0}.",
                                             _primaryBackingStoreIndex));
            }
        }


        /// <summary>
        ///     Deletes the backing store and index. This first Detaches and closes the 
        ///     writer, if necessary. The base class deletes the backing store, and this
        ///     deletes the index.
        /// </summary>      
        public new void Delete()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("BackingStoreAndIndex.Delete: Deleting {0}",
                                             _primaryBackingStoreIndex));
            }
            // The index is released directly, since base.Detach needs an attached reader.
            if (isIndexAttached()) _index = null;
            // The index writer is closed but not nulled here.
            if (isWriterOpen()) _backingStoreIndexWriter.Close();
            base.Delete();
            File.Delete(_primaryBackingStoreIndex);
        }


        /// <summary>
        ///     Answers true if the index is already attached
        /// </summary>      
        /// <returns>
        ///     Whether the index is attached already
        /// </returns>
        public bool isIndexAttached()
        {
            return _index != null;
        }


        /// <summary>
        ///     Answers true if the index is open for writing.
        /// </summary>      
        /// <returns>
        ///     Whether the index is open for writing already
        /// </returns>
        public new bool isWriterOpen()
        {
            // This hides the base check and covers only the index writer; the data writer is
            // checked through base.isWriterOpen.
            return _backingStoreIndexWriter != null;
        }


        /// <summary>
        ///     Writes the object to the backing store, via the base clsss, then 
        ///     makes a note in our index for future recovery.
        /// </summary>      
        /// <param name="key">The key to access the object</param>
        /// <param name="cacheMember">The object to be written.</param>
        public void WriteToBackingStore(string key, object cacheMember)
        {
            Cache.BACKING_STORE_INDEX backingStoreIndex = base.WriteToBackingStore(cacheMember);
            // Hashtable.Add throws on a duplicate key, and by then the record has already been
            // appended to the data file.
            _index.Add(key, backingStoreIndex);
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("BackingStoreAndIndexAgent.WriteToBackingStore Key {0} has cache object size {1}.",
                                             key, backingStoreIndex.Length));
            }
        }
    }
}
