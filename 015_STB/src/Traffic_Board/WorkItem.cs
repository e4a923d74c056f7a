/*
 * Holds one pending slew action on a simulator object identified by fsObjectId, along with a
 * description and a cycle countdown. decrementCycles reports when the countdown reaches zero so
 * the action can start.
 */
using System;
using STB.SharedComponents;
using STB.Wizard;
using STB.SharedComponents.TargetHub;

namespace Traffic_Board
{
    public class WorkItem
    {
        public enum ACTION
        {
            AI_SLEW_ON = 0,
            AI_SLEW_OFF = 1,
            AI_SLEW_ON_OFF = 2
        }

        private ACTION _action;
        private UInt16 _cyclesBeforeStart;
        private uint _fsObjectId;
        private string _description; 

        public WorkItem(ACTION action, UInt16 cyclesBeforeStart, uint fsObjectId, string description)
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

        public uint fsObjectId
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

        public bool decrementCycles()
        {
            // Example: a count of 3 returns true on the third call. A count of 0 wraps the UInt16
            // to 65535 in an unchecked context, so true comes only on the 65535th call; calls
            // after reaching zero wrap the same way.
            _cyclesBeforeStart--;
            if (_cyclesBeforeStart == 0)
                return true;
            else
                return false;
        }
    }
}
