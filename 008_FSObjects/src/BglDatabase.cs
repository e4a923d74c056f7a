/*
 * Reads one database section of a BGL file into memory and can split its leading index into record
 * offsets. The section runs from the descriptor's file offset up to the nearest offset of any
 * other section, capped at a supplied end. The constructor must supply the reader and descriptor,
 * and LoadDatabase must run before ExtractIndexes or ContainsUsefulContent can say anything
 * useful. The events relay progress, trace and error messages to whoever handles them.
 */
using System;
using System.Collections.Generic;
using System.IO;

using STB.Messages;

namespace FSObjects
{
    public class BglDatabase
    {

        /// <summary>
        /// Describes where one database section sits in the BGL file; of its three values, only the
        /// file position is exposed, through Offset.
        /// </summary>
        public struct DESCRIPTOR
        {
            private uint _databaseIndexLength;
            private uint _databaseRecordSize;
            private uint _databaseIndexFilePos;

            public uint Offset
            {
                get { return _databaseIndexFilePos; }
            }

            public DESCRIPTOR(uint databaseIndexLength, uint databaseRecordSize, uint databaseIndexFilePos)
            {
                _databaseIndexLength = databaseIndexLength;
                _databaseRecordSize = databaseRecordSize;
                _databaseIndexFilePos = databaseIndexFilePos;
            }

        }

        /// <summary>
        /// Keys of the descriptor dictionary given to LoadDatabase; flight plans and sectors have
        /// separate values for FS9 and for FSX/P3D files.
        /// </summary>
        public enum TYPES
        {
            AIRPORTS = 1,
            VEHICLES = 2,
            FLIGHT_PLANS_FS9 = 3,
            SECTORS_FS9 = 4,
            FLIGHT_PLANS_FSX_P3D = 5,
            SECTORS_FSX_P3D = 6,
            PORTS = 7
        }

        /// <summary>
        /// Pairs a record's sequence number with its file offset; ToString exists for trace output.
        /// </summary>
        public struct INDEX
        {
            private int _sequence;
            private int _fileOffset;

            public int Sequence
            {
                get { return _sequence; }
            }

            public int FileOffset
            {
                get { return _fileOffset; }
            }

            public INDEX(int sequence, int fileOffset)
            {
                _sequence = sequence;
                _fileOffset = fileOffset;
            }

            public override string ToString()
            {
                return string.Format("BGL_DATABASE_INDEX: sequence:{0}, offset:{1}. ", _sequence, _fileOffset);
            }
        }

        /// <summary>
        /// Matches the seven members of TYPES.
        /// </summary>
        private const byte DATABASE_TYPES_COUNT = 7; // Number of database types.

        /// <summary>
        /// Absolute file positions bounding the bytes held in _database; LoadDatabase sets both,
        /// and before that both are zero.
        /// </summary>
        protected uint _databaseStart;
        protected uint _databaseEnd;
        /// <summary>
        /// Maps each sequence number to its record's offset; ExtractIndexes fills it, and the first
        /// offset seen for a sequence is the one kept.
        /// </summary>
        protected Dictionary<int, uint> _recordOffsets;

        protected byte[] _database;
        protected BinaryReader _bglReader;
        protected string _bglPath;
        protected DESCRIPTOR _descriptor;

        public event CompilationManager.IntEventHandler ReportProgress;
        /// <summary>
        /// These protected helpers let subclasses raise the events, which a derived class cannot
        /// invoke directly.
        /// </summary>
        protected void Base_ReportProgress(int totalItems)
        {
            ReportProgress(totalItems);
        }

        public event CompilationManager.StringEventHandler ReportTraceMsg;
        protected void Base_ReportTraceMsg(string message)
        {
            ReportTraceMsg(message);
        }

        public event CompilationManager.StringEventHandler ReportException;
        protected void Base_ReportException(string message)
        {
            ReportException(message);
        }

        public event CompilationManager.StringEventHandler SetProgressMessage;
        protected void Base_SetProgressMessage(string message)
        {
            SetProgressMessage(message);
        }

        public event CompilationManager.IntEventHandler ResetProgress;
        protected void Base_ResetProgress(int progress)
        {
            ResetProgress(progress);
        }

        public BglDatabase()
        {
        }

        public BglDatabase(string bglPath, BinaryReader bglReader, DESCRIPTOR descriptor)
        {
            _bglPath = bglPath;
            _bglReader = bglReader;
            _descriptor = descriptor;

        }

        /// <summary>
        /// The end starts at defaultDbEnd and shrinks to the closest other descriptor offset that
        /// lies after this section's start. Example: start 1000, defaultDbEnd 9000, other offsets
        /// 500, 4000 and 6000 give end 4000, so 3000 bytes are read.
        /// </summary>
        public void LoadDatabase(uint defaultDbEnd, Dictionary<TYPES, DESCRIPTOR> dbDescriptors)
        {
            _databaseStart = _descriptor.Offset;
            _databaseEnd = defaultDbEnd;

            foreach (TYPES type in dbDescriptors.Keys)
            {
                uint currentOffset = dbDescriptors[type].Offset;
                if (TraceLog.isActive)
                {
                    ReportTraceMsg(string.Format("BglDatabase.LoadDatabase: DatabaseType:{0}, Offset:{1}.", type, currentOffset));
                }
                // The strict greater-than skips this section's own descriptor, whose offset equals
                // the start, and skips any section that lies before it.
                if ((currentOffset > _databaseStart) && (currentOffset < _databaseEnd))
                {
                    _databaseEnd = currentOffset;
                }
            }
            _bglReader.BaseStream.Seek(_databaseStart, SeekOrigin.Begin);
            uint dbLength = _databaseEnd - _databaseStart;
            // BinaryReader.ReadBytes returns fewer bytes than asked for when the stream ends
            // first.
            _database = _bglReader.ReadBytes((int)dbLength);
        }

        /// <summary>
        /// Scans backwards from the last byte down to index 1, and each zero found becomes the new
        /// length, so the earliest zero at position 1 or later wins. Example: bytes A, B, 0, C, 0
        /// with length 5 give 2. A zero at position 0 is never checked, and with no zero the length
        /// comes back unchanged.
        /// </summary>
        protected int GetStringLength(int startOffset, int length)
        {
            for (int counter = length - 1; counter > 0; counter--)
            {
                if (_database[startOffset + counter] == 0)
                {
                    length = counter;
                }
            }
            return length;
        }

        protected void ExtractIndexes()
        {
            _recordOffsets = new Dictionary<int, uint>();

            // The bytes at position 4 hold the first pair's record offset as an absolute file
            // position; subtracting the section start gives the size of the index table. Example:
            // start 1000, first offset 1080 gives 80 bytes, or 10 pairs.
            uint indexLength = BitConverter.ToUInt32(_database, 4) - _databaseStart;

            // Each 8-byte pair is a signed sequence number followed by an unsigned offset, read in
            // the machine's byte order; offsets are stored as read, still absolute file positions.
            for (int indx = 0; indx < indexLength; indx += 8)
            {
                int sequence = BitConverter.ToInt32(_database, indx);
                uint offset = BitConverter.ToUInt32(_database, indx + 4);
                // A repeated sequence keeps its first offset; later ones are only traced.
                if (!_recordOffsets.ContainsKey(sequence))
                {
                    _recordOffsets.Add(sequence, offset);
                }
                else if (TraceLog.isActive)
                {
                    ReportTraceMsg(string.Format("BglDatabase.ExtractIndexes: Duplicate sequence number {0} with offset {1}.  Existing offset is {2}", sequence, offset, _recordOffsets[sequence]));                    
                }
            }
            if (TraceLog.isActive)
            {
                ReportTraceMsg(string.Format("ExtractIndexes(): Loaded {0} plans from {1}.", _recordOffsets.Count, _bglPath));
               }
        }

        /// <summary>
        ///     Reports whether this BglDatabase has content which is relevant.
        /// </summary>      
        /// <returns></returns>
        public bool ContainsUsefulContent()
        {
            // True only once LoadDatabase has found a non-empty range.
            return _databaseEnd > _databaseStart;
        }
    }
}
