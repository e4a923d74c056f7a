using System;
using System.Linq;

using ExternalSharing;

namespace Ut2Interface
{
    /// <summary>
    ///  Broker singleton is the common memory location between both processes.  It also contains events which
    /// are used for communication from the UT2 process (server) to the Traffic Board process (client). 
    /// </summary>
    public sealed class Ut2StbBroker
    {
        #region Attributes

        private Ut2TraceLog _ut2Logger = Ut2TraceLog.Instance;
        /// <summary>
        /// Guards only the data slot; event signalling runs outside it.
        /// </summary>
        private object _theGate = new object();                 // Broker thread lock object.
        private Traffic_Board.TrafficBoard _trafficBoard = null;
        /// <summary>
        /// Null means the slot is empty and ready for the next batch from UT2.
        /// </summary>
        private UT2ExternalData _ut2RuntimeData = null;
        private static readonly Ut2StbBroker instance = null;            // Static singleton.

        #endregion
        #region Accessors
        /// <summary>
        /// Write-only; the board must be registered before SignalTB or ReportMessage, or they
        /// throw.
        /// </summary>
        public Traffic_Board.TrafficBoard trafficBoard { set { this._trafficBoard = value; } }

        public UT2ExternalData ut2RuntimeData { get { return this._ut2RuntimeData; } }

        #endregion

        #region Constructor

        //Private constructor of a singleton "attach ready" - but not attached to a specific object yet
        private Ut2StbBroker() { }

        //Singleton static constructor to ensure no race conditions
        static Ut2StbBroker()
        {
            // Runs once under the runtime's type-initialisation lock, so every caller shares one
            // broker.
            instance = new Ut2StbBroker();
        }

        //Public singleton singleton accessor
        public static Ut2StbBroker Instance { get { return instance; } }
        #endregion
        #region Public Events
        // -------------------------------------------------------------------------------------------------------------
        // 
        // Events & Delegates.  Server to Client.  TB is client and UT2 is server.  This is also the basic description 
        // of STB and UT2 in the Configurator in terms of which is the source of the data and which is the sink.
        //
        // The Ut2AiEventHandler is the delegate for the events AiDataAvailableEvent and AiDataDroppedEvent.  SPOT data
        // is dropped if TB is too busy to consume the data held in the broker singleton, so the consuming side looks
        // to see whether data was dropped.  If data is dropped, it can look for the most recent data or simply know
        // it is time to let go.
        //
        public delegate void Ut2AiEventHandler();      // Event Handler for UT2 AI data
        public delegate void Ut2MessageHandler(string text);

        public event Ut2AiEventHandler AiDataAvailableEvent;   // The event variable.
        public event Ut2AiEventHandler AiDataDroppedEvent;     // Event for slow consumer, drop of data.
        public event Ut2MessageHandler ReportMessageEvent;

        #endregion

        #region Public Methods
        //
        // Set the Ut2RuntimeData singleton.
        // The singleton remains untouched and False is returned so the caller can check for a failed set.
        // 
        // Parameter: ut2RuntimeData
        // 
        //
        // If the singleton data has not been consumed by the client, this method returns
        // False.  If data is overwritten before TB takes it, bad things happen such as
        // flight planning terminating when a duplicate pilot record is encountered by the
        // Aircraft factory parser as a duplicate callsign.
        //
        public bool Set(UT2ExternalData ut2RuntimeData)
        {
            lock (_theGate)
            {
                // Accepts data only when the slot is empty; the check and the store share one lock
                // so two calls cannot both succeed.
                if (null == this._ut2RuntimeData)
                {
                    this._ut2RuntimeData = ut2RuntimeData;
                    return true;
                }
            }

            // Reached only when the slot still held unconsumed data.
            return false;
        }

        //
        // Clear the data in the singleton, done between flights.
        //
        public void Clear()
        {
            lock (_theGate)
            {
                // Empties the slot so the next Set can succeed; until then every batch is reported
                // as dropped.
                this._ut2RuntimeData = null;
            }
        }

        //
        // Helper to signal the dropped or available event.
        //
        public void SignalTB(bool dropped)
        {
            // A null board is an error, not a no-op, so the sender learns the link is not ready.
            if (this._trafficBoard == null)
            {
                string message =
                    string.Format(
                        "Ut2StbBroker.SignalTB: Cannot signal as the traffic board instance is not registered.");
                if (_ut2Logger.isActive)
                {
                    _ut2Logger.Write(message);
                }
                throw new ArgumentException(message);
            }

            if (_ut2Logger.isActive)
            {
                _ut2Logger.Write(string.Format("Ut2StbBroker.SignalTB: Sending Event, dropped:{0}.",
                    dropped));
            }

            if (dropped)
            {
                // Registering the board does not register the event, so an unsubscribed drop is
                // skipped.
                Ut2AiEventHandler droppedHandler = AiDataDroppedEvent;
                if (droppedHandler != null) droppedHandler( );  //always invoke!
            }
            else
            {
                // As with the dropped event, a missing subscriber makes this call throw.
                AiDataAvailableEvent( );        // sink should always register this event to process the buffer
            }
        }

        //
        // Report a message back to TB when it is safe for TB.
        //
        public void ReportMessage(string text)
        {
            // The message text names SignalTB although this is ReportMessage, so the log cannot
            // tell the two callers apart.
            if (this._trafficBoard == null)
            {
                string message = string.Format("Ut2StbBroker.SignalTB: Cannot signal as the traffic board instance is not registered.");
                if (_ut2Logger.isActive) { _ut2Logger.Write(message); }

                throw new ArgumentException(message);
            }

            // Throws if nothing is subscribed to ReportMessageEvent.
            this.ReportMessageEvent(text);
        }

        #endregion
    }
}
