using System;
using FSObjects;
using STB.Messages;
using static FSObjects.Aircraft;
using static STB.Board.StbSimConnect;

namespace STB.Board
{
    /// <summary>
    /// The simulator side of the board: what a SimConnect wrapper (007, SimConnectWrapper_*) implements,
    /// with the wrapper's signatures. The board calls these; the wrapper calls back the board's FS* methods.
    /// </summary>
    public abstract partial class TrafficBoard
    {
        /// <summary>
        /// Every member here is abstract, so only a subclass that implements all of them can be
        /// instantiated.
        /// </summary>
        protected abstract void CloseSimConnect(bool dispose);
        protected abstract void RequestFsTimeSimStart();
        protected abstract SIMCONNECT_CONNECT_RESULT MakeFsConnection();
        protected abstract void LoadFsAiFlightPlan(uint fsObjectId, string flightPlanFile);
        protected abstract void CreateFsParkedAi(STB_CREATED_AI requestId, string title, string registration, string airportCode);
        protected abstract void CreateAirbourneAI(STB_CREATED_AI requestId, String title, String registration, Int32 flightNumber, String flightPlanPath, Double flightPlanPosition);
        protected abstract void ReleaseFsAiControl(uint fsObjectId);
        protected abstract void RequestFsAiChaseVector(uint fsObjectId);
        protected abstract void RequestFollowAiVector(uint fsObjectId, uint repeatPeriod);
        protected abstract void RequestFsAiStateDataForExternal(uint fsObjectId);
        protected abstract void RequestFsCrashDetectionState();
        protected abstract void RequestFsUserSlewStateForChaseAi();
        protected abstract void RequestFsAiArrivalGate(uint fsObjectId, bool isFinal);
        protected abstract void RequestFsAiDepartureGate(uint fsObjectId);
        protected abstract void RequestFsAiArrivalRunway(uint fsObjectId);
        protected abstract void RequestFsAiDepartureRunway(uint fsObjectId);
        protected abstract void RequestFsAiFlightNumber(uint fsObjectId);
        protected abstract void RequestDataForNewAircraft(uint fsObjectId);
        protected abstract void RequestFsAiNextSchedule(uint fsObjectId);
        protected abstract void RequestFsStbFlightArrivalGate(uint fsObjectId);
        protected abstract void RequestFsCoordinatesForAiDeletion(uint fsObjectId);
        protected abstract void RequestFsUserCom1DataForListenAi();
        protected abstract void RequestFsUserVectorForChaseAi();
        protected abstract void RequestFsUserPositionForFollowAi();
        protected abstract void RequestFsAiUpdates(uint fsObjectId);
        protected abstract void RequestFsAiData(uint fsObjectId);
        protected abstract void RequestFsAiCom1Updates(uint fsObjectId);
        protected abstract void FsActivateUserSubscriptions();
        protected abstract void CancelFsFollowAiUpdates(uint fsObjectId);
        protected abstract void CancelFsAiStateUpdates(uint fsObjectId);
        protected abstract void CancelFsAiCom1Updates(uint fsObjectId);
        protected abstract void SendFsPause();
        protected abstract void SendFsResume();
        protected abstract void TransmitClientEvent(SYSTEM_EVENTS systemEvent, uint value);
        protected abstract void TransmitClientEvent(SYSTEM_EVENTS systemEvent, GROUP group, uint value);
        protected abstract void TransmitClientAIEvent(SYSTEM_EVENTS systemEvent, uint fsObjectId, uint value);
        protected abstract void SetFsAiFlightNumber(uint fsObjectId, string flightNumber);
        protected abstract void SetFsAiRegistration(uint fsObjectId, string registration);
        protected abstract void SetFsAiAtcData(uint fsObjectId, string flightNumber, string callSign);
        protected abstract void SetFsAiDeleteCoordinates(uint fsObjectId, double latitude, double longitude);
        protected abstract void SetFsAiFlaps(uint fsObjectId, uint flapsPosition);
        protected abstract void SetFsUserSimpleVector(SIMPLE_VECTOR vector);
        protected abstract void SetFsUserComplexVector(COMPLEX_VECTOR vector);
        protected abstract void SetFsUserCoordinates(WORLD_COORDINATES coordinates);
        protected abstract void SetFsUserCoordsAltSpeed(WORLD_COORDINATES_ALTITUDE_SPEED data);
        protected abstract void RequestFsAiList(DATA_REQUESTS dataRequest);
        protected abstract void MapFsKeysToTB();
        protected abstract void ConfigureSimConnect(string aiCameraCommand);
        protected abstract void RequestSimState();
        protected abstract void ClearFsKeyMappings(StbSettings liveSettings);
        protected abstract void DeleteFsStbManagedAi(uint fsObjectId);
        protected abstract void RequestFsTimeForUserSchedule();
        protected abstract void RequestFsFirstUserState();
        protected abstract void RequestFsUserRadio();
        protected abstract void RequestFsFirstUserVector();
        protected abstract void RequestFsUserVector(bool withUpdates);
        protected abstract void RequestFsUserVectorSimStart();
        protected abstract void RequestFsUserDescription();
        protected abstract void TestSubClass();
        protected abstract void ActivateAiCamera();
        protected abstract void CycleViewForward();
        protected abstract void CycleViewBackwards();
        protected abstract void RequestViewAiList();

        // The wrapper's replies that no board piece receives: the board keeps what they report.

        /// <summary>Next leg of an AI flight: a flight without schedule airports (not from a traffic BGL) takes the non-BGL path, as in FSNewFlightCreated.</summary>
        protected void FSNextFlightSchedule(uint fsObjectId, ref AI_FIXED_DATA_GROUP aiData)
        {
            // Only an exact empty string takes the non-BGL path. A null departureIcao does not
            // equal "" in C#, so it takes the BGL path.
            if (aiData.departureIcao == "")
                FSNextNonBglFlightSchedule(fsObjectId, ref aiData);
            else
                FsNextBglFlightSchedule(fsObjectId, ref aiData);
        }

        /// <summary>Reply to RequestFsAiFlightNumber: the flight number the simulator now gives the aircraft.</summary>
        protected void FSFlightNumber(uint fsObjectId, string flightNumber)
        {
            // Rows.Find searches the table's primary key and throws MissingPrimaryKeyException
            // when the table has none. It returns null for an aircraft that is not in the table,
            // and the reply is then dropped.
            System.Data.DataRow flight = _aiDataTable.Rows.Find(fsObjectId);
            // C# allows assigning a field of a cast result only when the type is a reference type.
            // So this writes into the object the row already holds, and the row needs nothing
            // stored back.
            if (flight != null)
                ((Flights.InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS]).fsFlightNumber = flightNumber;
        }

        protected void FSUserCom1Changed(uint bcdFrequency)
        {
            // The frequency is kept in the BCD form it arrives in; nothing here decodes it.
            _userAircraft.com1Frequency = bcdFrequency;
        }

        protected void FSUserSlewUpdate(bool slewActive)
        {
            _userAircraft.slewActive = slewActive;
        }

        /// <summary>The user aircraft's description: performance and the airports of its flight plan
        /// (empty codes without a flight plan: no airport, as in UserDepartureAirportChange).</summary>
        protected void FsUserDescriptionUpdate(ref UserAircraft.DESCRIPTION description)
        {
            _userAircraft.cruiseSpeed = description.cruiseSpeed;
            // Any nonzero value counts as true.
            _userAircraft.gearsWork = description.gearsWork != 0;
            _userAircraft.flapsWork = description.flapsWork != 0;
            // A null or empty code leaves the aircraft's earlier airport as it was instead of
            // clearing it.
            if (!string.IsNullOrEmpty(description.departureAirport))
                _userAircraft.SetDepartureAirport(description.departureAirport);
            if (!string.IsNullOrEmpty(description.arrivalAirport))
                _userAircraft.SetArrivalAirport(description.arrivalAirport);
        }

        /// <summary>The user aircraft's schedule time: its time zone is the simulator's current one.</summary>
        protected void FsUserScheduleUpdate(ref UserAircraft.SCHEDULE_TIME schedule)
        {
            // FsTimeZoneChange is called only when the zone differs, so a repeated report of the
            // same zone does nothing here.
            if (schedule.timeZone != _currentTimeZone)
                FsTimeZoneChange(schedule.timeZone);
        }

        /// <summary>The STB server plug-in answered STB.IsServerAvailable.</summary>
        protected void STBServerOnline(uint data)
        {
            // The reply's data is not read, so any answer marks the server online. Nothing here
            // sets the flag back to false.
            _STBServerOnline = true;
        }

        /// <summary>AI-Round answered STB.IsAIRoundAvailable: its views are offered in the flight menu.</summary>
        protected void STBServerAIRoundOnline()
        {
            _STBServerAIRoundAvailable = true;
        }

        /// <summary>AI-Round refused a view: no view is pending any more.</summary>
        protected void STBServerAIRoundError(uint returnCode)
        {
            _aiRoundViewPendingObjectID = 0;
            // The return code is only traced, and only while tracing is active. It has no effect
            // on what is cleared above.
            if (TraceLog.isActive)
                TraceLog.Write(string.Format("STBServerAIRoundError: AI-Round returned {0}", returnCode));
        }
    }
}
