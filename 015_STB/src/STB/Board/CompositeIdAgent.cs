using System;
namespace STB.Board
{
    using System.Collections.Generic;
    /// <summary>
    /// STBTrafficBoard could display the same trip schedule twice.
    /// Problem: A UT2 file contains two different trip schedules with the same scheduleId in TTBL, 186 for this example.
    ///     Each table row has times that are non-deterministic, possibly updated alternately hour to hour.
    /// Solution: Create a mapping for each distinct block in the UT2 file.
    /// </summary>
    public class CompositeIdAgent
    {
        #region Fields

        /// <summary>
        /// A map from 'full path UT2 file name + UT2 Db Id' to ScheduleID.
        /// </summary>
        private Dictionary<string, uint> _compositeIds = new Dictionary<string, uint>();

        /// <summary>
        /// This is the lowest Virtual Schedule ID possible.
        /// 3.3 trips reach up to 3.4 billion. This partitions the range for virtual schedule ids.
        /// </summary>
        private uint _nextScheduleId = 3500000000;

        #endregion Fields

        #region Public methods
        /// <summary>
        /// Two different sources merge some tables, but they are unique by full path UT2 name, and zero based count index.
        /// Basis: UT2 Zero-Based Index is guaranteed unique.
        /// </summary>
        public string MakeKey(string database, int ut2DbId)
        {
            // Plain concatenation with no separator, so different pairs can collide, e.g. ("db1",
            // 23) and ("db12", 3) both give "db123".
            return database + ut2DbId;
        }

        /// <summary>
        /// This is the only place Key-ValueType pairs are created.
        /// </summary>
        /// <param name="database">Partial path for the current UT2 file.</param>
        /// <param name="ut2DbId">Database Id for the block.</param>
        /// <returns>A deterministically ordered block Id, monotonically increasing per program run.</returns>
        public uint Create(string database, int ut2DbId)
        {
            string key = this.MakeKey(database, ut2DbId);

            // A second Create for the same database and block throws instead of reissuing, so
            // callers must check ContainsKey or GetId first.
            if (_compositeIds.ContainsKey(key))
            {
                throw new InvalidOperationException(string.Format(
                        "CompositeIdAgent.Create: Key {0} already exists in the collection with virtual schedule id {1}.",
                        key, _compositeIds[key]));
            }

            // The message is formatted only when tracing is on, which avoids string building on
            // every Create.
            if (STB.Messages.TraceLog.isActive)
            {
                STB.Messages.TraceLog.Write(string.Format(
                    "CompositeIdAgent.Create: Adding key {0} ValueType {1}.", key, _nextScheduleId));
            }
            _compositeIds.Add(key, _nextScheduleId);
            // Post-increment returns the id just stored, then advances, so ids run 3500000000,
            // 3500000001, and so on. Nothing checks for uint overflow; past uint.MaxValue the
            // counter wraps to zero, which GetId treats as not found.
            return _nextScheduleId++;
        }

        /// <summary>
        /// Returns the VirtualScheduleID for the given key.
        /// Note: If not found, it returns zero, the invalid schedule id for the block.
        /// </summary>
        /// <param name="database">Full path to UT2 file that contains TTBL and other tables.</param>
        /// <param name="ut2DbId">The zero-based Database Id of the block in the schedule.</param>
        /// <returns>Zero if the key is not found, otherwise the new unique Virtual Schedule Id.</returns>
        public uint GetId(string database, int ut2DbId)
        {
            string key = this.MakeKey(database, ut2DbId);
            uint value;
            // Zero is never issued by Create while the counter starts at 3500000000, so it can
            // safely mean "no id".
            return _compositeIds.TryGetValue(key, out value) ? value : 0;
        }

        /// <summary>
        /// Clears the composite Ids between UT2 files.  Note that it keeps monotonically increasing Ids.
        /// </summary>
        public void Clear()
        {
            // Only the key map is emptied; _nextScheduleId is not reset, so ids issued after a
            // Clear never repeat ones issued earlier in the same run.
            _compositeIds.Clear(); 
        }

        /// <summary>
        /// Indicates whether the CompositeIdAgent contains the given Database configuration and BlockId.
        /// </summary>
        /// <param name="database">Full path to UT2 file that contains TTBL and other tables.</param>
        /// <param name="ut2DbId">The zero-based Database Id of the block in the schedule.</param>
        /// <returns>True if this pair is already Assigned a ScheduleId.</returns>
        public bool ContainsKey(string database, int ut2DbId)
        {
            var key = this.MakeKey(database, ut2DbId);
            return _compositeIds.ContainsKey(key);
        }

        #endregion Public methods

        #region Debug Diagnostics
        /// <summary>
        /// Provides a string to localize the next Id, and also the number of assigned ids.
        /// </summary>
        /// <returns>Tersely-formatted counts.</returns>
        public override string ToString()
        {
            // Count is the number of keys since the last Clear, not the total issued in the run.
            return string.Format("CompositeIdAgent issued:{0}, next {1}",
                _compositeIds.Count, _nextScheduleId);
        }
        #endregion Debug
    }
}
