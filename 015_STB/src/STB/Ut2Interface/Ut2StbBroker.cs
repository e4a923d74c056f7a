/*
 * Process-wide handoff point between the WCF thread that receives UT2 data and the traffic board.
 * It holds at most one snapshot: Set stores one only when the slot is empty, and Clear empties it
 * so the next push can land. The board reads ut2RuntimeData after the available event and then
 * clears it. SignalTB and ReportMessage raise events to the board, and both require trafficBoard
 * to be set first.
 */
namespace STB.Ut2Interface {
    public sealed class Ut2StbBroker {
        #region  singleton setup
        /// <summary>
        /// The explicit static constructor below keeps this initializer from running before the
        /// type is first used.
        /// </summary>
        private static readonly Ut2StbBroker instance = new Ut2StbBroker();

        static Ut2StbBroker() {}

        private Ut2StbBroker() {}
        #endregion

        /// <summary>
        /// Used only as a registration check before raising events; the events themselves carry the
        /// delivery.
        /// </summary>
        STB.Board.TrafficBoard _trafficBoard = null;
        public STB.Board.TrafficBoard trafficBoard {
            set { _trafficBoard = value; }
        }
        ExternalSharing.UT2ExternalData _ut2RuntimeData;
        public ExternalSharing.UT2ExternalData ut2RuntimeData {
            get {
                return _ut2RuntimeData;
            }
        }

        #region Events from UT2, destined for TrafficBoard
        public delegate void Ut2AiEventHandler();
        public event Ut2AiEventHandler AiDataAvailableEvent;
        public event Ut2AiEventHandler AiDataDroppedEvent;

        public delegate void Ut2MessageHandler(string text);
        public event Ut2MessageHandler ReportMessageEvent;
        #endregion
        /// <summary>
        /// Guards _ut2RuntimeData in Set and Clear so that a check followed by a store cannot
        /// interleave with another thread.
        /// </summary>
        private object _theGate = new object();

        private STB.Board.Ut2TraceLog _ut2Logger = STB.Board.Ut2TraceLog.Instance;

        public static Ut2StbBroker Instance {
            get {
                return instance;
            }
        }
        /// <summary>
        /// For example, the first Set returns true and stores the snapshot, and a second Set before
        /// Clear returns false and keeps the first one.
        /// </summary>
        public bool Set(ExternalSharing.UT2ExternalData ut2RuntimeData) {
            lock(_theGate){
                if (_ut2RuntimeData == null) {
                    _ut2RuntimeData = ut2RuntimeData;
                    return true;
                } else
                    return false;
            }
        }

        public void Clear() {
            lock(_theGate){
                _ut2RuntimeData = null;
            }
        }

        /// <summary>
        /// dropped is true when Set refused the snapshot, which raises AiDataDroppedEvent; false
        /// raises AiDataAvailableEvent.
        /// </summary>
        public void SignalTB(bool dropped) {
            if (_trafficBoard == null) {
                string text = "Ut2StbBroker.SignalTB: Cannot signal as the traffic board instance is not registered.";
                if (_ut2Logger.isActive)
                    _ut2Logger.Write(text);
                throw new System.ArgumentException(text);
            } else {
                if (_ut2Logger.isActive) 
                    _ut2Logger.Write(string.Format("Ut2StbBroker.SignalTB: Sending Event, dropped:{0}.", dropped));

                if (dropped)
                    AiDataDroppedEvent();
                else
                    AiDataAvailableEvent();
            }
        }

        /// <summary>
        /// Passes the text to ReportMessageEvent subscribers; it throws the same ArgumentException
        /// as SignalTB when no board is registered.
        /// </summary>
        public void ReportMessage(string text) {
            if (_trafficBoard == null) {
                string msg = "Ut2StbBroker.SignalTB: Cannot signal as the traffic board instance is not registered.";
                if (_ut2Logger.isActive)
                    _ut2Logger.Write(msg);
                throw new System.ArgumentException(msg);
            } else {
                ReportMessageEvent(text);
            }
        }
    }
}
