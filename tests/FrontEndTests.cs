using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using STB.Board;
using STB.DeployableObjects;
using STB.SimConnectWrapper;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // The program's start: the FSX wrapper that Program creates first, connected to the SimConnect
    // stand-in (stubs/SimConnect, scenario stubs/sim/simconnect-scenario.txt) through its window.
    public class FrontEndTests : IDisposable
    {
        private readonly StandInSimulator _sim = new StandInSimulator();
        private readonly SimConnectWrapperFsxXPack _board = new SimConnectWrapperFsxXPack();
        private readonly AiCamera _camera;

        // The AI camera is already set up, as on a machine the wizard has configured, so the
        // connect does not stop at the "camera deployed" notice.
        public FrontEndTests()
        {
            _camera = new AiCamera();
        }

        public void Dispose()
        {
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

        [Fact]
        public void ConnectListsTheSimulatorsTrafficInTheFlightTable()
        {
            Call("ConnectButton_Click", _board, EventArgs.Empty);
            DataTable table = Field<DataTable>("_aiDataTable");
            // The stand-in posts its messages to the board's window; DefWndProc receives them.
            Stopwatch watch = Stopwatch.StartNew();
            TestSupport.Pump(() => table.Rows.Count >= 3);

            Assert.Equal(StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING_FIRST_TIME, Field<StbSimConnect.FS_CONNECTION_STATE>("_fsConnectionState"));
            List<string> flights = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                // The scenario's flight numbers, as the board codes them (with the airline's code
                // where it has one).
                string code = (string)row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
                flights.Add(string.Format("{0} {1}-{2}", code.Substring(code.Length - 3),
                    row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO],
                    row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]));
            }
            flights.Sort(StringComparer.Ordinal);
            Assert.Equal(new[] { "101 KAAA-KBBB", "202 KAAA-KBBB", "301 KBBB-KZZZ" }, flights);

            // The simulator's first report of each aircraft gives its remarks: 101 flies, 202 is
            // parked until 14:00 (its paint's callsign is Alpha Express's).
            DataRow flying = table.Rows.Find(2u), parked = table.Rows.Find(3u);
            TestSupport.Pump(() => (string)parked[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] != "NO_VALUE", 20 - watch.Elapsed.TotalSeconds);
            Assert.Equal(new[] { "On Time", "Departed" }, new[] { flying[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION],
                ((string)flying[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION]).Split(' ')[0] });
            Assert.Equal(new[] { "AX202", "On Time", "Scheduled" }, new[] { parked[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER],
                parked[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION], parked[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] });

            Call("Disconnect");
            Assert.Equal(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED, Field<StbSimConnect.FS_CONNECTION_STATE>("_fsConnectionState"));
        }

        [Fact]
        public void ACommunicationsErrorIsShownToTheUserAndDisconnects()
        {
            Call("ConnectButton_Click", _board, EventArgs.Empty);
            TestSupport.Pump(() => Field<DataTable>("_aiDataTable").Rows.Count >= 3);

            // The program's handler, as Program sets it up, meets the simulator closing under it.
            STB.FrontEnd.ClientExceptionHandler handler = new STB.FrontEnd.ClientExceptionHandler { trafficBoard = _board };
            int shown = 0;
            Timer closer = new Timer { Interval = 100 };
            closer.Tick += (o, e) =>
            {
                foreach (Form form in Application.OpenForms)
                    if (form.Modal) { shown++; form.Close(); break; }
            };
            closer.Start();
            handler.GetType().GetMethod("HandleException", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(handler, new object[] { new System.Runtime.InteropServices.COMException("Exception from HRESULT: 0xC000020D"), false });
            closer.Dispose();

            Assert.Equal(1, shown);
            Assert.Equal(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED, Field<StbSimConnect.FS_CONNECTION_STATE>("_fsConnectionState"));
        }
    }
}
