/*
 * Holds one deferred board action, an AI slew change for one simulator object, with a description
 * and a countdown of cycles before it starts. Callers create it with a cycle count and call
 * decrementCycles once per cycle until it returns true.
 */
using System;

namespace STB.Board
{
    /// <summary>
    /// Describes board logic that is to be completed in the future.
    /// </summary>
    public class WorkItem
    {
        public enum ACTION
        {
            AI_SLEW_ON,
            AI_SLEW_OFF,
            AI_SLEW_ON_OFF,
        };

        private ACTION _action;
        private ushort _cyclesBeforeStart;
        private UInt32 _fsObjectId;
        private string _description;

        public WorkItem(ACTION action, ushort cyclesBeforeStart, UInt32 fsObjectId, string description)
        {
            _action = action;
            _cyclesBeforeStart = cyclesBeforeStart;
            _fsObjectId = fsObjectId;
            _description = description;
        }

        public ACTION action
        {
            get
            {
                return _action;
            }
        }

        public UInt32 fsObjectId
        {
            get
            {
                return _fsObjectId;
            }
        }

        public string description
        {
            get
            {
                return _description;
            }
        }

        /// <summary>
        /// The count is decremented before the check. For example, a start value of 3 gives false,
        /// false, then true, and a start value of 1 gives true on the first call.
        /// </summary>
        public bool decrementCycles()
        {
            _cyclesBeforeStart--;
            if (_cyclesBeforeStart == 0)
                return true;
            else
                return false;
        }

    }
}
