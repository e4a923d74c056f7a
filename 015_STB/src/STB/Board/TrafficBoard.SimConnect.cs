using System;
using FSObjects;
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
    }
}
