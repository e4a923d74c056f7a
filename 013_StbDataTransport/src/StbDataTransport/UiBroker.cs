/*
 * Forms the single, process-wide bridge between service objects and the StbDataServer UI. Service
 * calls go through its methods, which raise events for the server's handlers, but only after the
 * server has been assigned through stbDs. It also holds a locked table that maps AI creation
 * request ids to simulator object ids until a client collects them.
 */
using System;
using System.Collections.Generic;


namespace StbDataTransport
{
    public sealed class UiBroker
    {
        private StbDataServer _stbDs;

        /// <summary>
        /// Write-only; until it is set, every event-raising method below returns without raising
        /// anything, so calls made before a server exists are dropped.
        /// </summary>
        public StbDataServer stbDs { set { _stbDs = value; } }

        private static readonly UiBroker instance;
        /// <summary>
        /// The static constructor creates the one instance before first use, and the private
        /// constructor stops others from being made.
        /// </summary>
        static UiBroker() { instance = new UiBroker(); }

        /// <summary>
        /// Maps request id to simulator object id; it is accessed under lock through
        /// AddCreatedAiData and GetAndDeleteCreatedAiData.
        /// </summary>
        public Dictionary<UInt32, UInt32> _stbdsCreatedAircraft = new Dictionary<uint, uint>();
        private UiBroker() { }

        public static UiBroker Instance { get { return instance; } }

        public delegate void UiDialogueEventHandler(string text);
        public event UiDialogueEventHandler SendDialogueEvent;

        public delegate void UiTraceEventHandler(string text);
        public event UiTraceEventHandler SendTraceEvent;

        public delegate void UiAirportEventHandler(string airport);

        public delegate void UiIncrementEventHandler(StbDataServer.COUNTER_TYPES counterTypes);
        public event UiIncrementEventHandler SendIncrementEvent;

        public delegate void ViewAiEventHandler(UInt32 simObjectId);
        public event ViewAiEventHandler SendViewAiEvent;

        public delegate void LoadAiFlightPlanEventHandler(UInt32 simObjectId, string departureIcao, string arrivalIcao, UInt16 cruiseAlt);
        public event LoadAiFlightPlanEventHandler SendLoadAiFlightPlanEvent;

        public delegate void CreateAirbourneAiEventHandler(UInt32 requestId, string title, string registration, int flightNumber, FSObjects.FlightPlannerBase plan);
        public event CreateAirbourneAiEventHandler SendCreateAirbourneAiEvent;

        public void ShowDialogue(string text)
        {
            // A null server means there is nothing to raise to; the event is invoked without a
            // null check, so a handler must be attached once stbDs is set.
            if(_stbDs == null)
                return;

            SendDialogueEvent(text);
        }

        public void ReportTrace(string text)
        {
            if(_stbDs == null)
                return;

            SendTraceEvent(text);
        }

        public void IncrementCounter(StbDataServer.COUNTER_TYPES counterType)
        {
            if(_stbDs == null)
                return;

            SendIncrementEvent(counterType);
        }

        public void ViewAi(UInt32 simObjectId)
        {
            if (_stbDs == null) 
                return;

            SendViewAiEvent(simObjectId);
        }

        public bool CreateAndLoadAiFlightPlan(UInt32 simObjectId, string departureIcao, string arrivalIcao, UInt16 cruiseAlt)
        {
            // Returns false only when no server is set; true means the event was raised, not that
            // the plan was loaded.
            if (_stbDs == null)
                return false;

            SendLoadAiFlightPlanEvent(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
            return true;
        }

        public bool CreateAirbourneAi(UInt32 requestId, string title, string registration, int flightNumber, FSObjects.FlightPlannerBase plan)
        {
            if (_stbDs == null)
                return false;
            SendCreateAirbourneAiEvent(requestId, title, registration, flightNumber, plan);
            return true;
        }

        /// <summary>
        /// Returns false and keeps the existing entry when requestId is already present, so the
        /// first recorded id wins.
        /// </summary>
        public bool AddCreatedAiData(UInt32 requestId, UInt32 simObjectId)
        {
            lock (_stbdsCreatedAircraft)
            {
                if (_stbdsCreatedAircraft.ContainsKey(requestId))
                {
                    return false;
                }
                else
                {
                    _stbdsCreatedAircraft.Add(requestId, simObjectId);
                    return true;
                }
            }
        }
        /// <summary>
        /// Returns 0 for an unknown request id; a found entry is removed, so each id is handed out
        /// only once.
        /// </summary>
        public UInt32 GetAndDeleteCreatedAiData(UInt32 requestId)
        {
            lock (_stbdsCreatedAircraft)
            {
                UInt32 id = 0;
                if (_stbdsCreatedAircraft.TryGetValue(requestId, out id))
                {
                    _stbdsCreatedAircraft.Remove(requestId);
                }
                return id;
            }
        }
    }
}
