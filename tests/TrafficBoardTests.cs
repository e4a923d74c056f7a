using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using FSObjects;
using STB.Board;
using STB.Utilities;
using Xunit;
using static STB.Board.StbSimConnect;
using static FSObjects.Aircraft;

namespace STB.Tests
{
    // The board with its simulator side left empty (the SimConnect wrapper is not used here).
    internal class TestBoard : TrafficBoard
    {
        /// <summary>
        /// Each transmitted event is recorded here, in order, and never sent.
        /// </summary>
        public readonly List<SYSTEM_EVENTS> Events = new List<SYSTEM_EVENTS>();
        /// <summary>
        /// Every simulator call below does nothing, so the board runs with no simulator behind it.
        /// </summary>
        protected override void CloseSimConnect(bool dispose) { }
        protected override void RequestFsTimeSimStart() { }
        /// <summary>
        /// The connect attempt reports the default result and opens nothing.
        /// </summary>
        protected override SIMCONNECT_CONNECT_RESULT MakeFsConnection() { return default(SIMCONNECT_CONNECT_RESULT); }
        protected override void LoadFsAiFlightPlan(uint fsObjectId, string flightPlanFile) { }
        protected override void CreateFsParkedAi(STB_CREATED_AI requestId, string title, string registration, string airportCode) { }
        protected override void CreateAirbourneAI(STB_CREATED_AI requestId, String title, String registration, Int32 flightNumber, String flightPlanPath, Double flightPlanPosition) { }
        protected override void ReleaseFsAiControl(uint fsObjectId) { }
        protected override void RequestFsAiChaseVector(uint fsObjectId) { }
        protected override void RequestFollowAiVector(uint fsObjectId, uint repeatPeriod) { }
        protected override void RequestFsAiStateDataForExternal(uint fsObjectId) { }
        protected override void RequestFsCrashDetectionState() { }
        protected override void RequestFsUserSlewStateForChaseAi() { }
        protected override void RequestFsAiArrivalGate(uint fsObjectId, bool isFinal) { }
        protected override void RequestFsAiDepartureGate(uint fsObjectId) { }
        protected override void RequestFsAiArrivalRunway(uint fsObjectId) { }
        protected override void RequestFsAiDepartureRunway(uint fsObjectId) { }
        protected override void RequestFsAiFlightNumber(uint fsObjectId) { }
        protected override void RequestDataForNewAircraft(uint fsObjectId) { }
        protected override void RequestFsAiNextSchedule(uint fsObjectId) { }
        protected override void RequestFsStbFlightArrivalGate(uint fsObjectId) { }
        protected override void RequestFsCoordinatesForAiDeletion(uint fsObjectId) { }
        protected override void RequestFsUserCom1DataForListenAi() { }
        protected override void RequestFsUserVectorForChaseAi() { }
        protected override void RequestFsUserPositionForFollowAi() { }
        protected override void RequestFsAiUpdates(uint fsObjectId) { }
        protected override void RequestFsAiData(uint fsObjectId) { }
        protected override void RequestFsAiCom1Updates(uint fsObjectId) { }
        protected override void FsActivateUserSubscriptions() { }
        protected override void CancelFsFollowAiUpdates(uint fsObjectId) { }
        protected override void CancelFsAiStateUpdates(uint fsObjectId) { }
        protected override void CancelFsAiCom1Updates(uint fsObjectId) { }
        protected override void SendFsPause() { }
        protected override void SendFsResume() { }
        protected override void TransmitClientEvent(SYSTEM_EVENTS systemEvent, uint value) { Events.Add(systemEvent); }
        protected override void TransmitClientEvent(SYSTEM_EVENTS systemEvent, GROUP group, uint value) { Events.Add(systemEvent); }
        protected override void TransmitClientAIEvent(SYSTEM_EVENTS systemEvent, uint fsObjectId, uint value) { Events.Add(systemEvent); }
        protected override void SetFsAiFlightNumber(uint fsObjectId, string flightNumber) { }
        protected override void SetFsAiRegistration(uint fsObjectId, string registration) { }
        protected override void SetFsAiAtcData(uint fsObjectId, string flightNumber, string callSign) { }
        protected override void SetFsAiDeleteCoordinates(uint fsObjectId, double latitude, double longitude) { }
        protected override void SetFsAiFlaps(uint fsObjectId, uint flapsPosition) { }
        protected override void SetFsUserSimpleVector(SIMPLE_VECTOR vector) { }
        protected override void SetFsUserComplexVector(COMPLEX_VECTOR vector) { }
        protected override void SetFsUserCoordinates(WORLD_COORDINATES coordinates) { }
        protected override void SetFsUserCoordsAltSpeed(WORLD_COORDINATES_ALTITUDE_SPEED data) { }
        protected override void RequestFsAiList(DATA_REQUESTS dataRequest) { }
        protected override void MapFsKeysToTB() { }
        protected override void ConfigureSimConnect(string aiCameraCommand) { }
        protected override void RequestSimState() { }
        protected override void ClearFsKeyMappings(StbSettings liveSettings) { }
        protected override void DeleteFsStbManagedAi(uint fsObjectId) { }
        protected override void RequestFsTimeForUserSchedule() { }
        protected override void RequestFsFirstUserState() { }
        protected override void RequestFsUserRadio() { }
        protected override void RequestFsFirstUserVector() { }
        protected override void RequestFsUserVector(bool withUpdates) { }
        protected override void RequestFsUserVectorSimStart() { }
        protected override void RequestFsUserDescription() { }
        protected override void TestSubClass() { }
        protected override void ActivateAiCamera() { }
        protected override void CycleViewForward() { }
        protected override void CycleViewBackwards() { }
        protected override void RequestViewAiList() { }
    }

    // The board form's rules, through its own methods: state texts, flight codes, boarding and
    // delay, the flight table's column scheme, row filters and schedule associations.
    public class TrafficBoardTests : IDisposable
    {
        private readonly StandInSimulator _sim = new StandInSimulator();
        private readonly TestBoard _board;

        public TrafficBoardTests()
        {
            _board = new TestBoard();
        }

        public void Dispose()
        {
            _board.Dispose();
            _sim.Dispose();
        }

        private object Call(string name, params object[] args)
        {
            // Board members are reached by name, so renaming one on the board breaks these tests
            // when they run, not when they compile.
            return BoardMembers.Call(_board, name, args);
        }

        private T Field<T>(string name)
        {
            return BoardMembers.Field<T>(_board, name);
        }

        private void SetField(string name, object value)
        {
            BoardMembers.SetField(_board, name, value);
        }

        private void SetSimTime(uint absoluteTime)
        {
            // Only the absolute time is set; every other field of the sim time is zero.
            FsTime.SIM_TIME time = new FsTime.SIM_TIME();
            time.absoluteTime = absoluteTime;
            SetField("_simTime", time);
        }

        /// <summary>
        /// Ids must differ within one test. FS_OBJECT_ID is the table's primary key, and adding a
        /// duplicate row throws. Columns not set here keep the table's defaults.
        /// </summary>
        private DataRow AddFlight(uint id, string from, string to, Flights.NORMALISED_DEPARTURE_STATE dep, Flights.NORMALISED_ARRIVAL_STATE arr)
        {
            DataTable table = Field<DataTable>("_aiDataTable");
            DataRow row = table.NewRow();
            // InternalData is a class. The row holds this very object, and a test below changes it
            // in place through a cast of the row's value.
            Flights.InternalData data = new Flights.InternalData();
            data.normalisedDepartureState = dep;
            data.normalisedArrivalState = arr;
            row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = id;
            row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = from;
            row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = to;
            row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = "XX" + id;
            row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = data;
            row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE] = false;
            row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW] = false;
            table.Rows.Add(row);
            return row;
        }

        [Fact]
        public void FlightTableColumnsFollowTheDeclaredScheme()
        {
            DataTable table = Field<DataTable>("_aiDataTable");
            // Every reader indexes the table by AI_DATA_TABLE_COLUMNS: column i is named after member i.
            for (int i = 0; i < table.Columns.Count; i++)
                Assert.Equal(((TrafficBoard.AI_DATA_TABLE_COLUMNS)i).ToString(), table.Columns[i].ColumnName);
            // Members from SPECIAL_VALUES_START_HERE on are not columns; its value equals the
            // column count.
            Assert.Equal((int)TrafficBoard.AI_DATA_TABLE_COLUMNS.SPECIAL_VALUES_START_HERE, table.Columns.Count);
            Assert.Equal(typeof(uint), table.Columns[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].DataType);
            Assert.Equal(typeof(Flights.InternalData), table.Columns[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS].DataType);
            // This key is what Rows.Find looks up, including after an object id changes.
            Assert.Same(table.Columns[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], table.PrimaryKey[0]);
        }

        [Fact]
        public void StateTextsComeFromTheStateTablesAndFoldToUpperCase()
        {
            StbSettings settings = Field<StbSettings>("_liveSettings");
            // The setting is read on each translation, so changing it between calls changes the
            // text.
            settings.foldToUpperCase = false;
            Assert.Equal("On Time", Call("TranslateArrivalState", Flights.NORMALISED_ARRIVAL_STATE.ON_TIME, FLIGHT_TYPE.PASSENGER));
            Assert.Equal("Scheduled", Call("TranslateDepartureState", Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, FLIGHT_TYPE.PASSENGER));
            settings.foldToUpperCase = true;
            Assert.Equal("ON TIME", Call("TranslateArrivalState", Flights.NORMALISED_ARRIVAL_STATE.ON_TIME, FLIGHT_TYPE.PASSENGER));
        }

        [Fact]
        public void FlightCodeJoinsAirlineCodeAndNumber()
        {
            Field<StbSettings>("_liveSettings").foldToUpperCase = false;
            // Surrounding spaces are trimmed from both parts before they are joined.
            Assert.Equal("BA123", Call("FormatFlightCode", FLIGHT_TYPE.PASSENGER, " BA", "123 "));
            DataRow flight = AddFlight(7, "KAAA", "KBBB", Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED);
            // The description is the object id between hashes, then the flight number, then
            // departure and arrival airports.
            Assert.Equal("#7# XX7 KAAA - KBBB", Call("FormatFlightDescription", flight));
        }

        [Fact]
        public void BoardingAndDelayFollowTheConfiguredPeriods()
        {
            ClientConfigFile config = Field<ClientConfigFile>("_config");
            const uint preboardStart = 10000;
            // Preboarding runs from its start up to, but not including, start + preboardPeriod.
            // Boarding begins exactly there.
            SetSimTime(preboardStart - 1);
            Assert.False((bool)Call("IsPreboarding", preboardStart));
            SetSimTime(preboardStart);
            Assert.True((bool)Call("IsPreboarding", preboardStart));
            Assert.False((bool)Call("IsBoarding", preboardStart));
            SetSimTime(preboardStart + config.preboardPeriod);
            Assert.False((bool)Call("IsPreboarding", preboardStart));
            Assert.True((bool)Call("IsBoarding", preboardStart));

            // An AI at its stand is delayed only after the delayed-flight period; one that taxies is not.
            const uint departure = 20000;
            // Exactly at departure + delayedFlightPeriod the flight is not yet delayed; one more
            // and it is.
            SetSimTime(departure + config.delayedFlightPeriod);
            Assert.False((bool)Call("IsDelayed", 5u, departure, Aircraft.SLEEP_STATE));
            SetSimTime(departure + config.delayedFlightPeriod + 1);
            Assert.True((bool)Call("IsDelayed", 5u, departure, Aircraft.SLEEP_STATE));
            // A flight taxiing out is not delayed, whatever the time.
            Assert.False((bool)Call("IsDelayed", 5u, departure, Aircraft.TAXI_OUT_STATE));
            // The user's flight is late as soon as its time has passed.
            SetSimTime(departure + 1);
            Assert.True((bool)Call("IsUserDelayed", departure, Aircraft.SLEEP_STATE));
        }

        [Fact]
        public void RowFiltersShowTheSelectedAirportsArrivalsOrDepartures()
        {
            AddFlight(2, "KAAA", "KBBB", Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED);
            AddFlight(3, "KBBB", "KAAA", Flights.NORMALISED_DEPARTURE_STATE.DEPARTED, Flights.NORMALISED_ARRIVAL_STATE.ON_TIME);
            AddFlight(4, "KCCC", "KBBB", Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED);
            TrafficBoard.FlightView view = Field<TrafficBoard.FlightView>("_upperView");
            StbSettings settings = Field<StbSettings>("_liveSettings");
            // Both filters are off, so only the selected airport and the view context pick rows.
            settings.showTodaysDataOnly = false;
            settings.hideIncomplete = false;

            SetField("_selectedAirportCode", "KAAA");
            // Arrivals are flights landing at the selected airport, which here is only flight 3,
            // KBBB to KAAA.
            Call("ApplyDataFilter", view, TrafficBoard.VIEW_CONTEXT.ARRIVALS);
            Assert.Equal(1, view.list.Count);
            Assert.Equal(3u, view.list[0].Row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]);
            // Departures are flights leaving the selected airport, which here is only flight 2.
            Call("ApplyDataFilter", view, TrafficBoard.VIEW_CONTEXT.DEPARTURES);
            Assert.Equal(1, view.list.Count);
            Assert.Equal(2u, view.list[0].Row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]);

            // All airports: the arrivals are not restricted by airport.
            SetField("_selectedAirportCode", "_ALL");
            Call("ApplyDataFilter", view, TrafficBoard.VIEW_CONTEXT.ARRIVALS);
            Assert.Equal(3, view.list.Count);

            // No airport selected: nothing is shown.
            SetField("_selectedAirportCode", null);
            Call("ApplyDataFilter", view, TrafficBoard.VIEW_CONTEXT.ARRIVALS);
            Assert.Equal(0, view.list.Count);
        }

        [Fact]
        public void ScheduleAssociationsBelongToTheirFirstFlight()
        {
            // The live dictionary comes back, so the board's later changes show up in it.
            Dictionary<uint, uint> associations = Field<Dictionary<uint, uint>>("_scheduleAssociations");
            Call("CreateScheduleAssociation", 100u, 2u);
            // A second flight does not replace the schedule's first association.
            Call("CreateScheduleAssociation", 100u, 3u);
            Assert.Equal(2u, associations[100u]);
            // Deleting with a flight other than the associated one leaves the association in
            // place.
            Call("DeleteScheduleAssociation", 100u, 3u);
            Assert.True(associations.ContainsKey(100u));

            // A materialised prediction takes the association over with its new object id.
            DataRow flight = AddFlight(3000000001, "KAAA", "KBBB", Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED);
            ((Flights.InternalData)flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS]).scheduleId = 200;
            Call("CreateScheduleAssociation", 200u, 3000000001u);
            // The row's key and the schedule association both move to the new id.
            Call("ChangeObjectId", flight, 3000000001u, 9u, false);
            Assert.Equal(9u, associations[200u]);
            Assert.Equal(9u, flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]);

            // Removing the flight drops both its schedule association and its row.
            Call("RemoveFlight", 9u, flight, flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS]);
            Assert.False(associations.ContainsKey(200u));
            Assert.Null(Field<DataTable>("_aiDataTable").Rows.Find(9u));
        }

        [Fact]
        public void ConnectionStateSetsTheConnectButton()
        {
            // The connect button is enabled while the simulator is flying and disabled while
            // connecting.
            Call("SetConnectionState", FS_CONNECTION_STATE.SIMULATOR_FLYING);
            Assert.Equal(FS_CONNECTION_STATE.SIMULATOR_FLYING, Field<FS_CONNECTION_STATE>("_fsConnectionState"));
            System.Windows.Forms.Button connect = Field<System.Windows.Forms.Button>("ConnectButton");
            Assert.True(connect.Enabled);
            Call("SetConnectionState", FS_CONNECTION_STATE.CONNECTING_TO_SIM);
            Assert.False(connect.Enabled);
        }
    }
}
