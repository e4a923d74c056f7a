using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using FSObjects;
using Mono.Data.Sqlite;
using STB.Ut2SqliteApi;
using STB.Utilities;
using StbDataTransport;
using Xunit;

namespace STB.Tests
{
    // The data server's service (StbDataServer.exe), hosted as the program hosts it (ServiceManager,
    // opened on a thread of its own), over the stand-in simulator's compiled airports and the sample
    // UT2 databases, asked through net.tcp by the board's own clients.
    public sealed class DataServerHost : IDisposable
    {
        /// <summary>
        /// Public so the test constructor can check its state; the same ServiceManager stays open
        /// for every test of the class that uses this fixture.
        /// </summary>
        public readonly ServiceManager Manager = new ServiceManager();

        public DataServerHost()
        {
            // Join makes the constructor wait until Start has returned, so the state check in the
            // test constructor runs only once the open has finished.
            Thread starter = new Thread(Manager.Start);
            starter.Start();
            starter.Join();
        }

        public void Dispose()
        {
            // xUnit disposes a class fixture after the last test of the class, so the service
            // stops once.
            Manager.Stop();
        }
    }

    /// <summary>
    /// xUnit creates one StandInSimulator and one DataServerHost for the class and a new
    /// DataServerTests for every test, so the constructor and Dispose run around each test.
    /// </summary>
    public class DataServerTests : IClassFixture<StandInSimulator>, IClassFixture<DataServerHost>, IDisposable
    {
        private const string Daily = "UT2Daily.db";
        private const string Weekly = "UT2Weekly.db";
        private readonly StandInSimulator _sim;

        public DataServerTests(StandInSimulator sim, DataServerHost host)
        {
            _sim = sim;
            // Every test starts by checking that the shared host is still Opened, so a host
            // faulted by an earlier test fails each later one here.
            Assert.Equal(CommunicationState.Opened, host.Manager.GetState());
        }

        // Mono's WCF client leaves a finished transaction on the calling thread; a later SQLite
        // connection on it would join that transaction and never commit.
        public void Dispose()
        {
            System.Transactions.Transaction.Current = null;
        }

        private static StbAirportDataClient AirportClient()
        {
            // The binding and address must match the endpoint ServiceManager opens, or the first
            // call cannot connect.
            return new StbAirportDataClient(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://localhost:32123/stbdata/AirportService"));
        }

        // A new client is a new session, and so a new service instance.
        private static StbUt2DataClient Ut2Client()
        {
            return new StbUt2DataClient(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://localhost:32123/stbdata/Ut2Service"));
        }

        // The sample UT2 databases in the stand-in simulator's UT2 folder, or none.
        private void WriteUt2Databases(bool present)
        {
            // Both files are rebuilt in turn, and the delete comes first so a database never keeps
            // rows from an earlier call.
            foreach (string db in new[] { Daily, Weekly })
            {
                string path = Path.Combine(_sim.Sim, "Flight One Software", "Ultimate Traffic 2", db);
                File.Delete(path);
                if (!present)
                    continue;
                // The shared schema runs before each database's own rows; Path.ChangeExtension
                // turns UT2Daily.db into UT2Daily.sql.
                string sql = File.ReadAllText(Path.Combine(TestSupport.StubsFolder, "ut2", "schema.sql"))
                    + File.ReadAllText(Path.Combine(TestSupport.StubsFolder, "ut2", Path.ChangeExtension(db, ".sql")));
                // Joins no transaction that a WCF call has left on this thread.
                using (SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Version=3;Enlist=N"))
                {
                    connection.Open();
                    // One ExecuteNonQuery runs the whole concatenated script.
                    new SqliteCommand(sql, connection).ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void AirportsStandsAndSchedulesAreServedFromTheCompiledDatabase()
        {
            // EnsureCompiled also reopens the caches, which an earlier test may have closed.
            _sim.EnsureCompiled();
            CacheManager cache = CacheManager.Instance;
            StbAirportDataClient client = AirportClient();
            try
            {
                // The index is a serialised Hashtable keyed by ICAO code, whose values give each
                // airport's offset and length in the airport cache.
                Hashtable index = (Hashtable)FileHelper.Deserialise(client.GetAirportIndex());
                Assert.True(index.ContainsKey("KAAA") && index.ContainsKey("KBBB"));
                Cache.BACKING_STORE_INDEX at = (Cache.BACKING_STORE_INDEX)index["KAAA"];
                // The board asks with its own indices, which must mean the same caches here.
                Airport kaaa = (Airport)FileHelper.Deserialise(client.GetCacheObject((byte)STB.Network.NETWORK_DATA_SERVICE_INDICES.AIRPORT, at.Offset, at.Length));
                Assert.Equal("Aville Alpha Field", kaaa.description);

                Cache.BACKING_STORE_INDEX parking = kaaa.parkingIndex;
                // The served bytes must equal what the local CacheManager.Instance serialises for
                // the same index; the service reads that same singleton, as the next test shows by
                // closing it here and seeing the service's replies change.
                Assert.Equal(cache.parking.GetSerialisedObject(ref parking),
                    client.GetCacheObject((byte)STB.Network.NETWORK_DATA_SERVICE_INDICES.PARKING, parking.Offset, parking.Length));
                Cache.BACKING_STORE_INDEX plans = kaaa.flightPlanIndex;
                // A reply longer than one byte rules out the one-byte status replies that the next
                // test checks.
                Assert.True(plans.Length > 1);
                Assert.Equal(cache.flightPlans.GetSerialisedObject(ref plans),
                    client.GetCacheObject((byte)STB.Network.NETWORK_DATA_SERVICE_INDICES.FLIGHTPLAN, plans.Offset, plans.Length));
            }
            finally
            {
                // Closed in finally so a failed assert does not leave the session open on the
                // shared host.
                client.Close();
            }
        }

        [Fact]
        public void UnknownTypesClosedCachesAndCompilesAreAnsweredWithOneByte()
        {
            _sim.EnsureCompiled();
            StbAirportDataClient client = AirportClient();
            // A Windows Forms context is installed so that the broker's compile can be driven by
            // Pump; the previous context is put back in finally for later tests on this thread.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                // The expected replies are {2} for type value 3, {0} for an object and {1} for the
                // index while the caches are closed, and {1} while a compile holds them; each step
                // changes the singleton's state, so the order of the asserts matters.
                Assert.Equal(new byte[] { 2 }, client.GetCacheObject(3, 0, 10));

                // No backing store: the caches are closed and nothing compiles.
                CacheManager.Instance.CloseCaches();
                Assert.Equal(new byte[] { 0 }, client.GetCacheObject((byte)CacheManager.CACHE_TYPE.FACILITY, 0, 10));
                Assert.Equal(new byte[] { 1 }, client.GetAirportIndex());

                // A compile handed to the broker closes the caches until it ends.
                CacheManager.Instance.OpenCaches(true, false);
                string result = null;
                Assert.True(CompilationBroker.Instance.Compile(null, s => result = s));
                // Every CACHE_TYPE value is tried, so any cache type added later must also answer
                // {1} during a compile.
                foreach (CacheManager.CACHE_TYPE type in Enum.GetValues(typeof(CacheManager.CACHE_TYPE)))
                    Assert.Equal(new byte[] { 1 }, client.GetCacheObject((byte)type, 0, 10));
                // Pump runs the message loop until the callback has set result; after that the
                // index reply is longer than one byte again.
                StandInSimulator.Pump(() => result != null);
                Assert.Equal(CompilationManager.SUCCESS_MESSAGE, result);
                Assert.True(client.GetAirportIndex().Length > 1);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
                client.Close();
            }
        }

        [Fact]
        public void Ut2FlightsGroupsAndIdsAreServedFromTheUt2Databases()
        {
            // Rebuilds both sample databases so this test does not depend on what an earlier test
            // left.
            WriteUt2Databases(true);
            StbUt2DataClient client = Ut2Client();
            try
            {
                Ut2DbFlightData flight = client.GetFlight(Daily, 1);
                // 480 and 570 are 8:00 and 9:30 in minutes, the same times that the cache test
                // reads for flight 101 in seconds.
                Assert.Equal(new object[] { "101", "KAAA", "KBBB", "N101AA", 480, 570 },
                    new object[] { flight.flightNumber, flight.depAirport, flight.arrAirport, flight.registration, flight.depTime, flight.arrTime });

                // Both groups are asked for by number in the daily database; the ground group
                // takes a second number, and only its previous and current flights are checked.
                Ut2DbFlightGroup airborne = client.GetAirbourneGroup(Daily, 4);
                Assert.Equal(new[] { "103", "104", "101" }, new[] { airborne.previousFlight.flightNumber, airborne.currentFlight.flightNumber, airborne.nextFlight.flightNumber });
                Ut2DbFlightGroup ground = client.GetGroundGroup(Daily, 6, 5);
                Assert.Equal(new[] { "201", "202" }, new[] { ground.previousFlight.flightNumber, ground.currentFlight.flightNumber });

                var map = client.GetIdMap();
                // The id map is keyed by database file name; OrderBy makes the check independent
                // of dictionary order.
                Assert.Equal(new[] { Daily, Weekly }, map.Keys.OrderBy(k => k));
                Assert.NotNull(Version.Parse(client.GetStbDsVersion()));

                // An unknown database fails the call on the client too.
                Assert.ThrowsAny<FaultException>(() => client.GetFlight("UT2Other.db", 1));
            }
            finally
            {
                // Abort ends the session without the closing exchange with the service that Close
                // performs.
                client.Abort();
            }
        }

        [Fact]
        public void PredictionsCarryTheAircraftTypeAndTheRemoteAirportName()
        {
            // Needs both the compiled airports, whose cached KBBB description is the expected
            // remote name, and the UT2 databases for the flights.
            _sim.EnsureCompiled();
            WriteUt2Databases(true);
            StbUt2DataClient client = Ut2Client();
            try
            {
                // Monday 07:00 to 12:30 at KAAA: 101 leaves for KBBB, 102 comes back.
                var predictions = client.GetPredictions("KAAA", 420, 750, 100, 0);
                Assert.Equal(new[] { "101", "102" }, predictions.Select(p => p.flightNumber).OrderBy(n => n));
                // The trailing space is part of the cached KBBB description.
                Assert.All(predictions, p => Assert.Equal("Bville Bravo ", p.remoteAirportName));
                // aircraftType must equal what the local ut2Aircraft cache returns for the
                // prediction's aircraftTitle.
                Assert.All(predictions, p => Assert.Equal(CacheManager.Instance.ut2Aircraft.Get(p.aircraftTitle), p.aircraftType));
            }
            finally
            {
                client.Close();
            }

            // With the files gone, a new client and so a new service instance is opened, and both
            // queries then return null instead of failing.
            WriteUt2Databases(false);
            client = Ut2Client();
            try
            {
                Assert.Null(client.GetPredictions("KAAA", 420, 750, 100, 0));
                Assert.Null(client.GetIdMap());
            }
            finally
            {
                client.Close();
                // Restored in finally so later tests find the databases.
                WriteUt2Databases(true);
            }
        }

        [Fact]
        public void SimulatorRequestsReachTheServerFormAndCreatedAiIsCollectedOnce()
        {
            // UiBroker.Instance is process-wide and shared with the service; the handlers record
            // the last passed-on call in seen and count increment events.
            UiBroker broker = UiBroker.Instance;
            string seen = null;
            int counted = 0;
            UiBroker.UiDialogueEventHandler dialogue = text => { };
            UiBroker.UiTraceEventHandler trace = text => { };
            UiBroker.UiIncrementEventHandler increment = type => counted++;
            UiBroker.ViewAiEventHandler viewAi = id => seen = "view " + id;
            UiBroker.LoadAiFlightPlanEventHandler load = (id, dep, arr, alt) => seen = string.Format("load {0} {1} {2} {3}", id, dep, arr, alt);
            UiBroker.CreateAirbourneAiEventHandler create = (request, title, reg, number, plan) => seen = string.Format("create {0} {1} {2} {3} {4}", request, title, reg, number, plan != null);
            broker.SendDialogueEvent += dialogue;
            broker.SendTraceEvent += trace;
            broker.SendIncrementEvent += increment;
            broker.SendViewAiEvent += viewAi;
            broker.SendLoadAiFlightPlanEvent += load;
            broker.SendCreateAirbourneAiEvent += create;
            WriteUt2Databases(true);
            StbUt2DataClient client = Ut2Client();
            // A server form is created and set on the broker for the calls below, then cleared
            // again in finally.
            StbDataServer form = new StbDataServer(new string[0]);
            broker.stbDs = form;
            try
            {
                Assert.True(client.ViewAI(5));
                Assert.Equal("view 5", seen);
                Assert.True(client.CreateAndLoadAiFlightPlan(6, "KAAA", "KBBB", 24000));
                Assert.Equal("load 6 KAAA KBBB 24000", seen);
                // The handler formats the plan only as True or False by nullness, so any non-null
                // FlightPlannerBase passes.
                Assert.True(client.CreateAirbourneAi(9, "Boeing 737-800 Alpha Air", "N101AA", 101, new FlightPlannerBase()));
                Assert.Equal("create 9 Boeing 737-800 Alpha Air N101AA 101 True", seen);

                // The id the simulator gave the created aircraft is handed out once.
                Assert.Equal(0u, client.GetStbDsCreatedAiId(9));
                Assert.True(broker.AddCreatedAiData(9, 77));
                Assert.Equal(77u, client.GetStbDsCreatedAiId(9));
                Assert.Equal(0u, client.GetStbDsCreatedAiId(9));

                // By this point exactly one increment is expected across all the calls made on
                // this client.
                client.GetFlight(Daily, 1);
                Assert.Equal(1, counted);
            }
            finally
            {
                // Every handler is unsubscribed so the singleton broker does not call into this
                // test's closures later.
                broker.stbDs = null;
                broker.SendDialogueEvent -= dialogue;
                broker.SendTraceEvent -= trace;
                broker.SendIncrementEvent -= increment;
                broker.SendViewAiEvent -= viewAi;
                broker.SendLoadAiFlightPlanEvent -= load;
                broker.SendCreateAirbourneAiEvent -= create;
                client.Close();
                form.Dispose();
            }
        }

        [Fact]
        public void TheViewAiCameraIsDeployedOnTheServerSimulator()
        {
            // Cameras.cfg in the simulator's app-data folder is replaced with the stub copy, and
            // any earlier content is written back in finally.
            string cameras = Path.Combine(FileHelper.Instance.GetSimAppDataFolder(), "Cameras.cfg");
            string saved = File.Exists(cameras) ? File.ReadAllText(cameras) : null;
            File.Copy(Path.Combine(TestSupport.StubsFolder, "sim", "AppData", "Cameras.cfg"), cameras, true);
            StbUt2DataClient client = Ut2Client();
            try
            {
                Assert.False(client.IsViewAiCameraDeployed());
                string error = null;
                // The error message comes back by ref; only the success flag and the deployed
                // state afterwards are checked.
                Assert.True(client.DeployViewAiCamera(ref error));
                Assert.True(client.IsViewAiCameraDeployed());
            }
            finally
            {
                client.Close();
                if (saved != null)
                    File.WriteAllText(cameras, saved);
            }
        }
    }
}
