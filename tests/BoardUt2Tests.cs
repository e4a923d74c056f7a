using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FSObjects;
using Mono.Data.Sqlite;
using STB.Board;
using STB.DeployableObjects;
using STB.SimConnectWrapper;
using STB.Ut2Interface;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // The running board (the FSX wrapper that Program starts) with its UT2 link as it starts it on
    // show, connected to the SimConnect stand-in, fed by the UT2 stand-in (stubs/Ut2Sender).
    public class BoardUt2Tests : IDisposable
    {
        private const string ScenarioVariable = "STB_SIMCONNECT_SCENARIO";
        private readonly StandInSimulator _sim = new StandInSimulator();
        private readonly AiCamera _camera;
        private SimConnectWrapperFsxXPack _board;

        // The airports compiled and the AI camera set up, as on a machine the wizard has configured
        // (UT2's predicted flights take their aircraft types from the compiled database).
        public BoardUt2Tests()
        {
            _sim.EnsureCompiled();
            _camera = new AiCamera();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(ScenarioVariable, null);
            if (_board != null)
                _board.Dispose();
            _sim.Dispose();
            _camera.Dispose();
        }

        private object Call(string name, params object[] args)
        {
            return BoardMembers.Call(_board, name, args);
        }

        private T Field<T>(string name)
        {
            return BoardMembers.Field<T>(_board, name);
        }

        private string Database(string name)
        {
            string path = Path.Combine(_sim.Sim, "Flight One Software", "Ultimate Traffic 2", name + ".db");
            File.Delete(path);
            string sql = File.ReadAllText(Path.Combine(TestSupport.StubsFolder, "ut2", "schema.sql"))
                + File.ReadAllText(Path.Combine(TestSupport.StubsFolder, "ut2", name + ".sql"));
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Version=3"))
            {
                connection.Open();
                new SqliteCommand(sql, connection).ExecuteNonQuery();
            }
            return path;
        }

        [Fact]
        public void TrafficThatUt2PutInTheSimulatorIsListedWithItsSchedule()
        {
            string daily = Database("UT2Daily");
            Database("UT2Weekly");
            Environment.SetEnvironmentVariable(ScenarioVariable, Path.Combine(TestSupport.StubsFolder, "sim", "simconnect-scenario-ut2.txt"));
            _board = new SimConnectWrapperFsxXPack();
            // As the board starts it when shown.
            Call("ConfigureUt2Server");
            try
            {
                Call("ConnectButton_Click", _board, EventArgs.Empty);
                DataTable table = Field<DataTable>("_aiDataTable");
                List<uint> incomplete = Field<List<uint>>("_incompleteAI");
                // UT2's aircraft come without schedule times: the board waits for UT2 to complete them.
                TestSupport.Pump(() => incomplete.Count == 2);
                Assert.Equal(new[] { 101u, 103u }, incomplete.OrderBy(id => id));
                Assert.Equal("??:??", table.Rows.Find(101u)[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME]);

                // KBBB chosen: its predicted flights include UT2's 101 from the sample database.
                typeof(TrafficBoard).GetField("_selectedAirportCode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_board, "KBBB");
                Call("PredictFlights", new object[] { null });
                Assert.NotNull(table.Rows.Find(3500000001u));

                // 09:00 zulu: N101AA flies 101 KAAA-KBBB (08:00-09:30 zulu) and takes over its
                // predicted row; N303AA waits at KAAA for 301 to KCCC (23:00-23:50 zulu). Local
                // time is zulu - 5 hours.
                Assert.Equal(0, TestSupport.RunProgram("Ut2Sender.exe", daily, "540"));
                TestSupport.Pump(() => incomplete.Count == 0);
                Assert.Empty(incomplete);
                Assert.Null(table.Rows.Find(3500000001u));
                Assert.Equal(new[] { "AA101 KAAA-KBBB 03:00-04:30 UT2Daily.db", "ALA301 KAAA-KCCC 18:00-18:50 UT2Daily.db" },
                    new[] { 101u, 103u }.Select(id => Describe(table.Rows.Find(id))));
            }
            finally
            {
                Field<Ut2ServiceManager>("_ut2ServiceManager").Stop();
                // The broker outlives the board: its handlers go with it.
                Ut2StbBroker broker = Ut2StbBroker.Instance;
                broker.AiDataAvailableEvent -= (Ut2StbBroker.Ut2AiEventHandler)Handler(typeof(Ut2StbBroker.Ut2AiEventHandler), "Ut2AiDataAvailable");
                broker.AiDataDroppedEvent -= (Ut2StbBroker.Ut2AiEventHandler)Handler(typeof(Ut2StbBroker.Ut2AiEventHandler), "Ut2AiDataDropped");
                broker.ReportMessageEvent -= (Ut2StbBroker.Ut2MessageHandler)Handler(typeof(Ut2StbBroker.Ut2MessageHandler), "ReportMessage");
                broker.Clear();
                // The watchdog polls no more once its 10 s wait ends.
                Field<System.ComponentModel.BackgroundWorker>("_watchDog").RunWorkerCompleted -=
                    (System.ComponentModel.RunWorkerCompletedEventHandler)Handler(typeof(System.ComponentModel.RunWorkerCompletedEventHandler), "watchDog_WorkComplete");
            }
        }

        private Delegate Handler(Type type, string name)
        {
            return Delegate.CreateDelegate(type, _board, typeof(TrafficBoard).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic));
        }

        private static string Describe(DataRow flight)
        {
            Flights.InternalData data = (Flights.InternalData)flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            return string.Format("{0} {1}-{2} {3}-{4} {5}", flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER],
                flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO], flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO],
                flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME], flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME],
                data.ut2Database);
        }
    }
}
