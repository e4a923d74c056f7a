using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using FSObjects;
using STB.Board;
using STB.DeployableObjects;
using STB.SimConnectWrapper;
using STB.Utilities;
using StbDataTransport;
using Xunit;

namespace STB.Tests
{
    // The data server as StbDataServer.exe opens it (local caches, then the service on a thread of
    // its own), in an application domain of its own: the board's remote caches replace the caches
    // of its own domain, which the server must not read.
    public sealed class DataServerDomain : MarshalByRefObject
    {
        private ServiceManager _manager;

        public CommunicationState Start()
        {
            CacheManager.Instance.OpenCaches(true, false);
            _manager = new ServiceManager();
            Thread starter = new Thread(_manager.Start);
            starter.Start();
            starter.Join();
            return _manager.GetState();
        }

        public void Stop()
        {
            _manager.Stop();
        }
    }

    // The board in remote mode (a SimConnect.cfg in its folder), connected to the SimConnect
    // stand-in, with its airports, schedules, UT2 link and AI camera from the data server on
    // localhost.
    public class RemoteBoardTests : IDisposable
    {
        private readonly StandInSimulator _sim = new StandInSimulator();
        private readonly string _simConnectCfg = Path.GetFullPath("SimConnect.cfg");
        private readonly DataServerDomain _server;
        private readonly SimConnectWrapperFsxXPack _board;
        private readonly AiCamera _camera;

        public RemoteBoardTests()
        {
            _sim.EnsureCompiled();
            _camera = new AiCamera();
            File.WriteAllText(_simConnectCfg, "[SimConnect]\r\nProtocol=IPv4\r\nAddress=localhost\r\nPort=2024\r\n");

            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
            };
            AppDomain domain = AppDomain.CreateDomain("StbDataServer", null, setup);
            _server = (DataServerDomain)domain.CreateInstanceAndUnwrap(typeof(DataServerDomain).Assembly.FullName, typeof(DataServerDomain).FullName);
            Assert.Equal(CommunicationState.Opened, _server.Start());
            _board = new SimConnectWrapperFsxXPack();
        }

        public void Dispose()
        {
            _board.Dispose();
            CacheManager.Instance.CloseCaches();
            File.Delete(_simConnectCfg);
            CacheManager.Instance.OpenCaches(true, false);
            // The domain stays loaded: once a domain that hosted a WCF service is unloaded, Mono
            // crashes (SIGSEGV) in the accept loop of the next ServiceHost the process opens.
            _server.Stop();
            _camera.Dispose();
            _sim.Dispose();
            // Mono's WCF client leaves a finished transaction on the calling thread.
            System.Transactions.Transaction.Current = null;
        }

        private object Call(string name, params object[] args)
        {
            return BoardMembers.Call(_board, name, args);
        }

        private List<string> Flights(DataTable table, Func<DataRow, bool> which)
        {
            List<string> flights = new List<string>();
            foreach (DataRow row in table.Rows.Cast<DataRow>().Where(which))
                flights.Add(string.Format("{0} {1}-{2}", row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER],
                    row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION],
                    row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]));
            flights.Sort(StringComparer.Ordinal);
            return flights;
        }

        [Fact]
        public void ConnectListsTheTrafficWithTheAirportsOfTheDataServer()
        {
            // The connect asks the server's version (Ut2RemoteDatabase) and its AI camera
            // (RemoteViewAiDeployer), then the airports of the live flights (RemoteAirportCache).
            Call("ConnectButton_Click", _board, EventArgs.Empty);
            DataTable table = (DataTable)typeof(TrafficBoard).GetField("_aiDataTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_board);
            StandInSimulator.Pump(() => table.Rows.Count >= 3);
            Assert.IsType<RemoteAirportCache>(CacheManager.Instance.airports);
            Assert.Equal(new[] { "AA101 Aville Alpha Field-Bville Bravo ", "AX202 Aville Alpha Field-Bville Bravo ", "BL301 Bville Bravo -KZZZ" },
                Flights(table, row => true));

            // Choosing KBBB predicts its scheduled flights from the server's schedules
            // (RemoteFlightPlanAgent; the UT2 query goes to the server too).
            Call("UpdateUserSelectedAirport", "KBBB", false, false);
            Assert.Equal(new[] { "AX202 Aville Alpha Field-Bville Bravo ", "BL302 KZZZ-Bville Bravo " },
                Flights(table, row => (uint)row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] > 1000000000u));
            Call("Disconnect");
        }
    }
}
