/*
 * Exercises the board's UT2 link against sample schedules. WithSimulator copies a simulator folder
 * to a temporary place and builds the daily and weekly SQLite databases there from SQL scripts. It
 * also points the registry's AppPath value at that copy for as long as each check runs. One test
 * hosts the service on its own thread and drives it with an external sender program while watching
 * the broker's events; the others call the local database, ID map and prediction classes directly.
 * Every test runs inside WithSimulator, which removes the registry value again afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using ExternalSharing;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using STB.Ut2Interface;
using STB.Ut2SqliteApi;
using Xunit;

namespace STB.Tests
{
    // The board's UT2 link against the stand-in UT2: its sample schedules (stubs/ut2) in a temp
    // copy of the stand-in simulator, and its sender (stubs/Ut2Sender).
    public class Ut2Tests
    {
        /// <summary>
        /// The current-user registry key whose AppPath value names the simulator root; the tests
        /// write the temporary copy's path here so lookups resolve to it.
        /// </summary>
        private const string FsxKey = @"Software\Microsoft\Microsoft Games\Flight Simulator\10.0";
        /// <summary>
        /// Database file names, also used as the DBPath and database values the tests compare
        /// against.
        /// </summary>
        private const string Daily = "UT2Daily.db";
        private const string Weekly = "UT2Weekly.db";

        // The abstract board, as the broker holds it (the program's own board is the SimConnect wrapper).
        private class Board : TestBoard { }

        private static string Ut2Folder(string sim)
        {
            // The folder under the simulator root that holds both schedule databases.
            return Path.Combine(sim, "Flight One Software", "Ultimate Traffic 2");
        }

        /// <summary>
        /// Builds a throwaway simulator, runs check with its root path and then clears the registry
        /// value; withDatabases false leaves the UT2 folder with no database files.
        /// </summary>
        private static void WithSimulator(bool withDatabases, Action<string> check)
        {
            string sim = TestSupport.TempFolder();
            TestSupport.CopyFolder(Path.Combine(TestSupport.StubsFolder, "sim", "FSX"), sim);
            foreach (string db in new[] { Daily, Weekly })
            {
                string path = Path.Combine(Ut2Folder(sim), db);
                // File.Delete does not fail on a missing file, and it clears any database copied
                // from the stubs so each run starts from the scripts alone.
                File.Delete(path);
                if (!withDatabases)
                    continue;
                // The shared schema comes first, then the per-database rows; ChangeExtension maps
                // UT2Daily.db to UT2Daily.sql, for example.
                string sql = File.ReadAllText(Path.Combine(TestSupport.StubsFolder, "ut2", "schema.sql"))
                    + File.ReadAllText(Path.Combine(TestSupport.StubsFolder, "ut2", Path.ChangeExtension(db, ".sql")));
                using (SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Version=3"))
                {
                    connection.Open();
                    // The whole concatenated script runs as one command, and opening the
                    // connection creates the file at path.
                    new SqliteCommand(sql, connection).ExecuteNonQuery();
                }
            }
            // CreateSubKey opens the key if it exists or creates it, so this works on a machine
            // with no simulator installed.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                key.SetValue("AppPath", sim);
            try
            {
                check(sim);
            }
            finally
            {
                // Passing false means a missing value raises no error; the value is removed, not
                // restored to anything set before the test.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                    key.DeleteValue("AppPath", false);
            }
        }

        [Fact]
        public void TrafficSentByUt2ReachesTheBoardThroughTheService()
        {
            WithSimulator(true, sim =>
            {
                // The broker is a process-wide instance, so every handler added here is removed
                // and Clear is called in the finally block, keeping state from leaking into other
                // tests.
                Ut2StbBroker broker = Ut2StbBroker.Instance;
                // Auto-reset events let the test block until the broker raises its events from the
                // service's threads.
                AutoResetEvent available = new AutoResetEvent(false);
                AutoResetEvent dropped = new AutoResetEvent(false);
                Ut2StbBroker.Ut2AiEventHandler onAvailable = () => available.Set();
                Ut2StbBroker.Ut2AiEventHandler onDropped = () => dropped.Set();
                Ut2StbBroker.Ut2MessageHandler onMessage = text => { };
                broker.trafficBoard = new Board();
                broker.AiDataAvailableEvent += onAvailable;
                broker.AiDataDroppedEvent += onDropped;
                broker.ReportMessageEvent += onMessage;
                broker.Clear();
                // Started on a thread of its own, as the board starts it.
                Ut2ServiceManager manager = new Ut2ServiceManager();
                // Start runs to completion on this thread and Join waits for it; the host is then
                // expected to stay Opened after the thread has ended.
                Thread server = new Thread(manager.Start);
                server.Start();
                server.Join();
                try
                {
                    Assert.Equal(CommunicationState.Opened, manager.ReportState());
                    string database = Path.Combine(Ut2Folder(sim), Daily);

                    // 09:00: N101AA flies 101 (KAAA-KBBB); N202BL waits at KCCC for 202, N303AA at KAAA for 301.
                    Assert.Equal(0, TestSupport.RunProgram("Ut2Sender.exe", database, "540"));
                    // Waits up to 10 seconds for the batch to arrive.
                    Assert.True(available.WaitOne(10000));
                    UT2ExternalData data = broker.ut2RuntimeData;
                    PlaneInfo inAir = Assert.Single(data.InAir);
                    // Current leg 1, previous 4 and next 2 for N101AA: the previous leg is the
                    // day's last because the schedule repeats.
                    Assert.Equal(new[] { 1, 4, 2 }, new[] { inAir.DBFlightID, inAir.PrevDBFlightID, inAir.NextDBFlightID });
                    Assert.Equal(Daily, inAir.DBPath);
                    Assert.Equal("N101AA", inAir.TailNumber);
                    // Ground order is not fixed, so the IDs are sorted before they are compared.
                    Assert.Equal(new[] { 6, 7 }, data.OnGround.Select(p => p.DBFlightID).OrderBy(id => id));

                    // The board has not consumed that batch: the next one is dropped.
                    Assert.Equal(0, TestSupport.RunProgram("Ut2Sender.exe", database, "600"));
                    Assert.True(dropped.WaitOne(10000));
                    // The dropped batch must not replace the data already held.
                    Assert.Same(data, broker.ut2RuntimeData);
                }
                finally
                {
                    manager.Stop();
                    broker.AiDataAvailableEvent -= onAvailable;
                    broker.AiDataDroppedEvent -= onDropped;
                    broker.ReportMessageEvent -= onMessage;
                    broker.Clear();
                }
                // Checked after cleanup so that Stop has fully closed the host.
                Assert.Equal(CommunicationState.Closed, manager.ReportState());
            });
        }

        [Fact]
        public void AnAirborneFlightGetsItsLegsBeforeAndAfter()
        {
            WithSimulator(true, sim =>
            {
                Ut2LocalDatabase database = new Ut2LocalDatabase();
                PlaneInfo flight = new PlaneInfo { DBFlightID = 4, DBPath = Daily, PublicFlightNumber = "104", PrevDBFlightID = -1, NextDBFlightID = -1 };

                // The group keeps the PlaneInfo it was given and fills its fields in place, which
                // the following asserts read back.
                Ut2Ai.FlightGroup group = database.GetAirbourneGroup(flight);

                Assert.Same(flight, group.primaryFlightData);
                // The flight number becomes a two-part comma-joined value: "104" turns into
                // "ALA,104".
                Assert.Equal("ALA,104", flight.PublicFlightNumber);
                Assert.Equal("KCCC,KAAA", flight.AirportICAO);
                // Departure and arrival in minutes of the day: 1080 is 18:00 and 1200 is 20:00.
                Assert.Equal(new[] { 1080, 1200 }, new[] { flight.DepTime, flight.ArrTime });
                Assert.Equal("ALA,103", group.previousFlightData.PublicFlightNumber);
                Assert.Equal(3, group.previousFlightData.DBFlightID);
                // The schedule repeats: the day's first leg follows the last.
                Assert.Equal("ALA,101", group.nextFlightData.PublicFlightNumber);
                Assert.Equal("KAAA,KBBB", group.nextFlightData.AirportICAO);
                Assert.False(group.IsAsleep);

                // An aircraft with a single leg has no other.
                group = database.GetAirbourneGroup(new PlaneInfo { DBFlightID = 7, DBPath = Daily });
                Assert.Null(group.previousFlightData);
                Assert.Null(group.nextFlightData);
                // With no other legs the -1 placeholders stay as they were.
                Assert.Equal(new[] { -1, -1 }, new[] { group.primaryFlightData.PrevDBFlightID, group.primaryFlightData.NextDBFlightID });

                // An unknown ID and -1 both give null rather than an exception.
                Assert.Null(database.GetAirbourneGroup(new PlaneInfo { DBFlightID = 99, DBPath = Daily }));
                Assert.Null(database.GetAirbourneGroup(new PlaneInfo { DBFlightID = -1, DBPath = Daily }));
            });
        }

        [Fact]
        public void AGroundedAircraftGetsItsArrivalAndNextDeparture()
        {
            WithSimulator(true, sim =>
            {
                Ut2LocalDatabase database = new Ut2LocalDatabase();
                // The arrival leg 5 comes from PrevDBFlightID and the next departure 6 from
                // DBFlightID.
                PlaneInfo aircraft = new PlaneInfo { DBFlightID = 6, PrevDBFlightID = 5, DBPath = Daily };

                Ut2Ai.FlightGroup group = database.GetGroundGroup(aircraft);

                Assert.True(group.IsAsleep);
                Assert.Null(group.errorMsg);
                Assert.Equal("BRV,202", aircraft.PublicFlightNumber);
                Assert.Equal("KCCC,KBBB", aircraft.AirportICAO);
                Assert.Equal("BRV,201", group.previousFlightData.PublicFlightNumber);
                Assert.Equal("KBBB,KCCC", group.previousFlightData.AirportICAO);
                // A grounded aircraft's group carries its arrival as previous data and has no next
                // data.
                Assert.Null(group.nextFlightData);

                // A departure that is not in the database: the fields keep their two-part shape.
                aircraft = new PlaneInfo { DBFlightID = 99, PrevDBFlightID = 5, DBPath = Daily, AirportICAO = "KCCC" };
                group = database.GetGroundGroup(aircraft);
                // Even with nothing found, the comma is kept: an empty flight number gives ",",
                // and the known airport gives "KCCC,".
                Assert.Equal(",", aircraft.PublicFlightNumber);
                Assert.Equal("KCCC,", aircraft.AirportICAO);
                Assert.Contains("99", group.errorMsg);
                // The arrival is still filled even though the departure lookup failed.
                Assert.Equal("BRV,201", group.previousFlightData.PublicFlightNumber);
            });
        }

        [Fact]
        public void EachDatabaseGetsItsOwnBlockOfScheduleIds()
        {
            WithSimulator(true, sim =>
            {
                Ut2LocalDatabase database = new Ut2LocalDatabase();
                Ut2SqliteData.ID_MAP daily = database.GetScheduleIdMap(Daily);
                Ut2SqliteData.ID_MAP weekly = database.GetScheduleIdMap(Weekly);
                // Each database's ID range must not overlap the other's.
                Assert.True(daily.end < weekly.start || weekly.end < daily.start);
                Assert.True(daily.start > 0 && daily.end > daily.start && weekly.end > weekly.start);
                // A database name outside the two known files throws rather than returning an
                // empty map.
                Assert.Throws<InvalidOperationException>(() => database.GetScheduleIdMap("UT2Other.db"));
            });
        }

        [Fact]
        public void PredictionsAreTheLegsInTheWindowWithinTheSliders()
        {
            WithSimulator(true, sim =>
            {
                Assert.True(Ut2SqlitePredictAgent.ArePredictionsAvailable());
                // Sunday 22:50 to Monday 02:10 (week minutes): daily 1370-130, weekly 10010-130.
                var wrapping = new Ut2SqlitePredictAgent("KAAA", 6 * 1440 + 1370, 130, 50, 50).Get();
                // The daily result comes before the weekly one.
                Assert.Equal(new[] { Daily + " 7", Weekly + " 1" }, wrapping.Select(p => p.database + " " + p.dbId));
                Assert.All(wrapping, p => Assert.Equal(Ut2SqliteData.DIRECTION.DEPART, p.direction));
                Assert.Equal("KCCC", wrapping[0].remoteAirport);
                Assert.Equal("Test Jet Alpha Air", wrapping[0].aircraftTitle);

                // Wednesday 16:40 to 20:50: only the arrival of 104 (density 60) at KAAA.
                Assert.Empty(new Ut2SqlitePredictAgent("KAAA", 2 * 1440 + 1000, 2 * 1440 + 1250, 59, 100).Get());
                Ut2DbPredictionData arrival = Assert.Single(new Ut2SqlitePredictAgent("KAAA", 2 * 1440 + 1000, 2 * 1440 + 1250, 60, 100).Get());
                Assert.Equal(Ut2SqliteData.DIRECTION.ARRIVE, arrival.direction);
                // The arrival also carries its neighbour legs: previous 3 and next 1.
                Assert.Equal(new object[] { 4, "KCCC", "104", "N101AA", 3, 1 },
                    new object[] { arrival.dbId, arrival.remoteAirport, arrival.flightNumber, arrival.aircraftRegistration, arrival.prevDBFlightID, arrival.nextDBFlightID });
            });
        }

        [Fact]
        public void WithoutDatabasesThereIsNoMapAndNoPrediction()
        {
            WithSimulator(false, sim =>
            {
                Assert.False(Ut2SqliteAgent.AreDatabasesAvailable());
                Assert.Null(Ut2IdMapper.MakeMap());
                Ut2LocalDatabase database = new Ut2LocalDatabase();
                var board = new System.Collections.Generic.List<FSObjects.FlightSchedule.BOARD_DATA>();
                var simTime = new STB.Utilities.FsTime.SIM_TIME();
                // 0 to 10079 covers every minute of a 7 × 1440 = 10080-minute week, so emptiness
                // cannot come from the time window.
                var timers = new FSObjects.Flights.PREDICTED_FLIGHT_TIMERS { ut2Start = 0, ut2End = 10079 };
                var sliders = new FSObjects.Sliders.TRAFFIC(100);
                database.GetPlannedFlights(ref board, "KAAA", ref simTime, ref timers, ref sliders);
                Assert.Empty(board);
                // Reading a flight with no database present must fail.
                Assert.ThrowsAny<Exception>(() => Ut2SqliteAgent.GetFlight(Daily, 1));
            });
        }
    }
}
