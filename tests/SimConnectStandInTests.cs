using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.FlightSimulator.SimConnect;
using Xunit;
using static FSObjects.Aircraft;

namespace STB.Tests
{
    // The SimConnect stand-in (stubs/SimConnect) driven as the board's wrapper drives it: open with
    // the form's window, data definitions and structs, requests, AI calls, ReceiveMessage.
    public class SimConnectStandInTests
    {
        private enum DEFINITIONS : uint { AI_FIXED_DATA_GROUP = 1, SIMPLE_AIRCRAFT_VECTOR }
        private enum REQUESTS : uint { LIST_AI_AIRCRAFTS = 3000000000, NEW_AI_AIRCRAFT, USER_VECTOR_UPDATES, BAD }
        private enum EVENTS : uint { NEW_AI_OBJECT = 20000, OBJECT_REMOVED, PAUSE_ON, SIM_PAUSE }
        private enum CREATED : uint { PARKED = 1000, ENROUTE }

        // The wrapper's window: the user message makes DefWndProc call ReceiveMessage.
        private sealed class Window : Form
        {
            public SimConnect simconnect;
            protected override void DefWndProc(ref Message m)
            {
                if (m.Msg == 0x0402 && simconnect != null)
                    simconnect.ReceiveMessage();
                else
                    base.DefWndProc(ref m);
            }
        }

        // The wrapper's definition of AI_FIXED_DATA_GROUP (ConfigureSimConnect).
        private static void DefineAiFixedData(SimConnect sc)
        {
            DEFINITIONS d = DEFINITIONS.AI_FIXED_DATA_GROUP;
            string[] strings = { "AI TRAFFIC FROMAIRPORT:8", "AI TRAFFIC TOAIRPORT:8", "AI TRAFFIC STATE:32", "AI TRAFFIC ASSIGNED PARKING:32",
                                 "ATC AIRLINE:64", "ATC FLIGHT NUMBER:8", "AI TRAFFIC ASSIGNED RUNWAY:8", "ATC TYPE:32", "ATC MODEL:32",
                                 "LOCAL TIME", "ABSOLUTE TIME", "LOCAL DAY OF WEEK", "AI TRAFFIC ETA", "AI TRAFFIC ETD", "ATC ID:32",
                                 "ZULU TIME", "ZULU DAY OF WEEK", "TITLE:64", "IS SLEW ACTIVE", "SIM ON GROUND", "AI TRAFFIC CURRENT AIRPORT:8",
                                 "TIME ZONE OFFSET" };
            foreach (string datum in strings)
            {
                string[] parts = datum.Split(':');
                SIMCONNECT_DATATYPE type = parts.Length == 1 ? SIMCONNECT_DATATYPE.INT32
                    : parts[1] == "8" ? SIMCONNECT_DATATYPE.STRING8 : parts[1] == "32" ? SIMCONNECT_DATATYPE.STRING32 : SIMCONNECT_DATATYPE.STRING64;
                sc.AddToDataDefinition(d, parts[0], null, type, 0f, SimConnect.SIMCONNECT_UNUSED);
            }
            sc.RegisterDataDefineStruct<AI_FIXED_DATA_GROUP>(d);
        }

        private static void Until(Func<bool> done, Action pump)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < 10)
            {
                pump();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void OpensThroughTheWindowAndListsTheScenarioTraffic()
        {
            using (Window window = new Window())
            {
                SIMCONNECT_RECV_OPEN open = null;
                var list = new Dictionary<uint, AI_FIXED_DATA_GROUP>();
                uint outOf = 0;
                window.simconnect = new SimConnect("STB", window.Handle, 0x0402, null, 0);
                SimConnect sc = window.simconnect;
                sc.OnRecvOpen += (s, d) => open = d;
                sc.OnRecvSimobjectDataBytype += (s, d) => { list[d.dwObjectID] = (AI_FIXED_DATA_GROUP)d.dwData[0]; outOf = d.dwoutof; };
                DefineAiFixedData(sc);
                sc.RequestDataOnSimObjectType(REQUESTS.LIST_AI_AIRCRAFTS, DEFINITIONS.AI_FIXED_DATA_GROUP, 200000, SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT);
                Until(() => list.Count == 4, Application.DoEvents);
                sc.Dispose();

                Assert.Equal("Microsoft Flight Simulator X", open.szApplicationName);
                Assert.Equal(4u, outOf);
                AI_FIXED_DATA_GROUP flying = list[2], parked = list[3];
                Assert.Equal(new[] { "N101AA", "101", "KAAA", "KBBB", "enroute", "Test Jet Alpha Air" },
                             new[] { flying.atcID, flying.flightNumber, flying.departureIcao, flying.arrivalIcao, flying.fsState, flying.aircraftTitle });
                Assert.Equal(0u, flying.onGround);
                Assert.Equal(new object[] { "GATE A 12", "KAAA", 1u, 19800, 300, 1 },
                             new object[] { parked.parking, parked.atIcao, parked.onGround, parked.estDeparture, parked.timeZone, parked.weekDay });
                // 08:30 local (13:30 zulu, offset 300 minutes) when the scenario starts
                Assert.InRange(parked.daySeconds, 30600u, 30660u);
                Assert.Equal(parked.daySeconds + 300 * 60, (uint)parked.zDaySeconds);
            }
        }

        [Fact]
        public void CarriesOutTheAiCallsOnTheScenario()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Flight Simulator X Files", "stb");
            Directory.CreateDirectory(folder);
            string plan = Path.Combine(folder, "_SuperTrafficBoard.test.pln");
            File.WriteAllText(plan, "<SimBase.Document><FlightPlan.FlightPlan><CruisingAlt>12000</CruisingAlt><DepartureID>KBBB</DepartureID>" +
                                    "<DestinationID>KAAA</DestinationID></FlightPlan.FlightPlan></SimBase.Document>");
            try
            {
                SimConnect sc = new SimConnect("STB", IntPtr.Zero, 0x0402, null, 0);
                var created = new Dictionary<uint, uint>();
                var added = new List<uint>();
                var removed = new List<uint>();
                var exceptions = new List<SIMCONNECT_EXCEPTION>();
                AI_FIXED_DATA_GROUP data = new AI_FIXED_DATA_GROUP();
                sc.OnRecvAssignedObjectId += (s, d) => created[d.dwRequestID] = d.dwObjectID;
                sc.OnRecvEventObjectAddremove += (s, d) => (d.uEventID == (uint)EVENTS.NEW_AI_OBJECT ? added : removed).Add(d.dwData);
                sc.OnRecvException += (s, d) => exceptions.Add((SIMCONNECT_EXCEPTION)d.dwException);
                sc.OnRecvSimobjectData += (s, d) => data = (AI_FIXED_DATA_GROUP)d.dwData[0];
                sc.SubscribeToSystemEvent(EVENTS.NEW_AI_OBJECT, "ObjectAdded");
                sc.SubscribeToSystemEvent(EVENTS.OBJECT_REMOVED, "ObjectRemoved");
                DefineAiFixedData(sc);

                sc.AICreateParkedATCAircraft("Test Jet Bravo Air", "N505BB", "KBBB", CREATED.PARKED);
                sc.AICreateParkedATCAircraft("Test Missing Liner", "N606XX", "KBBB", CREATED.PARKED);
                sc.ReceiveMessage();
                uint parked = created[(uint)CREATED.PARKED];
                Assert.Equal(new[] { parked }, added);
                Assert.Equal(SIMCONNECT_EXCEPTION.CREATE_OBJECT_FAILED, Assert.Single(exceptions));

                sc.AISetAircraftFlightPlan(parked, @"stb\_SuperTrafficBoard.test.pln", REQUESTS.BAD);
                sc.RequestDataOnSimObject(REQUESTS.NEW_AI_AIRCRAFT, DEFINITIONS.AI_FIXED_DATA_GROUP, parked, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
                sc.ReceiveMessage();
                Assert.Equal(new object[] { "N505BB", "BRAVO", "KBBB", "KBBB", "KAAA", "sleep", 1u },
                             new object[] { data.atcID, data.atcAirlineName, data.atIcao, data.departureIcao, data.arrivalIcao, data.fsState, data.onGround });

                sc.AICreateEnrouteATCAircraft("Test Jet Alpha Air", "N707AA", 707, @"stb\_SuperTrafficBoard.test.pln", 0.5, false, CREATED.ENROUTE);
                sc.ReceiveMessage();
                sc.RequestDataOnSimObject(REQUESTS.NEW_AI_AIRCRAFT, DEFINITIONS.AI_FIXED_DATA_GROUP, created[(uint)CREATED.ENROUTE], SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
                sc.AIRemoveObject(parked, REQUESTS.BAD);
                sc.RequestDataOnSimObject(REQUESTS.BAD, DEFINITIONS.AI_FIXED_DATA_GROUP, parked, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
                sc.ReceiveMessage();
                sc.Dispose();
                Assert.Equal(new object[] { "707", "enroute", 0u, "KBBB", "KAAA" },
                             new object[] { data.flightNumber, data.fsState, data.onGround, data.departureIcao, data.arrivalIcao });
                Assert.Equal(new[] { parked }, removed);
                Assert.Equal(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, exceptions[exceptions.Count - 1]);
            }
            finally
            {
                File.Delete(plan);
            }
        }

        [Fact]
        public void SendsChangedUserDataAndPauseEvents()
        {
            SimConnect sc = new SimConnect("STB", IntPtr.Zero, 0x0402, null, 0);
            SIMPLE_VECTOR? update = null;
            uint? pause = null;
            sc.OnRecvSimobjectData += (s, d) => update = (SIMPLE_VECTOR)d.dwData[0];
            sc.OnRecvEvent += (s, d) => { if (d.uEventID == (uint)EVENTS.SIM_PAUSE) pause = d.dwData; };
            DEFINITIONS v = DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR;
            sc.AddToDataDefinition(v, "Airspeed True", "knots", SIMCONNECT_DATATYPE.INT32, 0f, SimConnect.SIMCONNECT_UNUSED);
            sc.AddToDataDefinition(v, "Plane Latitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            sc.AddToDataDefinition(v, "Plane Longitude", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            sc.AddToDataDefinition(v, "Plane Alt Above Ground", "feet", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            sc.AddToDataDefinition(v, "Plane Heading Degrees True", "degrees", SIMCONNECT_DATATYPE.FLOAT64, 0f, SimConnect.SIMCONNECT_UNUSED);
            sc.RegisterDataDefineStruct<SIMPLE_VECTOR>(v);
            sc.MapClientEventToSimEvent(EVENTS.PAUSE_ON, "PAUSE_ON");
            sc.SubscribeToSystemEvent(EVENTS.SIM_PAUSE, "Pause");

            sc.RequestDataOnSimObject(REQUESTS.USER_VECTOR_UPDATES, v, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
            Until(() => update != null, sc.ReceiveMessage);
            Assert.Equal(40.002, update.Value.latitude);
            update = null;
            System.Threading.Thread.Sleep(1500);
            sc.ReceiveMessage();
            Assert.Null(update);

            sc.SetDataOnSimObject(v, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                                  new SIMPLE_VECTOR { airSpeed = 0, latitude = 41.001, longitude = -74.001, altitude = 0, trueHeading = 45 });
            sc.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, EVENTS.PAUSE_ON, 0, CREATED.PARKED, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            Until(() => update != null, sc.ReceiveMessage);
            sc.Dispose();
            Assert.Equal(41.001, update.Value.latitude);
            Assert.Equal(45.0, update.Value.trueHeading);
            Assert.Equal(1u, pause);
        }
    }
}
