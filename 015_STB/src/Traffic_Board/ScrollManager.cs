/*
 * Base of the scroll managers. It holds the grid view they act on and the state shared by record
 * and recover: the selected flight's id, where 0 means none, and that row's offset from the top
 * visible row.
 */
using STB.SharedComponents;
using FSObjects;

namespace Traffic_Board {
    public abstract class ScrollManager {
        protected TrafficBoard.FlightView _view = null;
        protected uint _preSelectedId = 0;
        protected int _preOffsetFromTop = 0;

        abstract public void RecordScrollPosition();
        abstract public void RecoverScrollPosition();

        public ScrollManager (TrafficBoard.FlightView view) {
            _view = view;

            if (TraceLog.isActive)
            {
                TraceLog.Write("><ScrollManager.ctor() View:" + _view.ToString());
            }

        }
    }//class
}//namespace
