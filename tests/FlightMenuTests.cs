using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using STB.Board;
using STB.DeployableObjects;
using STB.SimConnectWrapper;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // The flight context menu's jobs: the FSX wrapper connected to the SimConnect stand-in, the
    // menu's handlers called on a listed flight, and what the stand-in's scenario holds afterwards.
    // The scenario is the shipped one with flight 101 (object 2) on final to KBBB and its COM1 on 123.00.
    public class FlightMenuTests : IDisposable
    {
        private readonly StandInSimulator _sim = new StandInSimulator();
        private readonly SimConnectWrapperFsxXPack _board;
        private readonly AiCamera _camera;
        private readonly string _scenario = Path.Combine(TestSupport.TempFolder(), "scenario.txt");

        public FlightMenuTests()
        {
            _camera = new AiCamera();
            string text = File.ReadAllText(Path.Combine(TestSupport.StubsFolder, "sim", "simconnect-scenario.txt"))
                .Replace("PLANE LATITUDE=40.5\nPLANE LONGITUDE=-74.5\nPLANE ALTITUDE=25000\nPLANE ALT ABOVE GROUND=24900",
                         "PLANE LATITUDE=40.95\nPLANE LONGITUDE=-74.05\nPLANE ALTITUDE=2000\nPLANE ALT ABOVE GROUND=1980")
                .Replace("AIRSPEED TRUE=450\nAIRSPEED INDICATED=280\nSIM ON GROUND=0\nCOM ACTIVE FREQUENCY:1=8832",
                         "AIRSPEED TRUE=150\nAIRSPEED INDICATED=140\nSIM ON GROUND=0\nCOM ACTIVE FREQUENCY:1=8960")
                .Replace("REALISM CRASH DETECTION=1", "REALISM CRASH DETECTION=0");
            File.WriteAllText(_scenario, text);
            Environment.SetEnvironmentVariable("STB_SIMCONNECT_SCENARIO", _scenario);
            _board = new SimConnectWrapperFsxXPack();
            Call("ConnectButton_Click", _board, EventArgs.Empty);
            TestSupport.Pump(() => Table.Rows.Count >= 3);
            Assert.Equal(3, Table.Rows.Count);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("STB_SIMCONNECT_SCENARIO", null);
            _board.Dispose();
            _sim.Dispose();
            _camera.Dispose();
        }

        private DataTable Table { get { return Field<DataTable>(_board, typeof(TrafficBoard), "_aiDataTable"); } }

        private object Call(string name, params object[] args)
        {
            return BoardMembers.Call(_board, name, args);
        }

        // A menu item's handler on the given flight, as the menu calls it once the row is selected.
        private void Menu(string handler, uint fsObjectId)
        {
            BoardMembers.SetField(_board, "_selectedObjectID", fsObjectId);
            Call(handler, this, EventArgs.Empty);
            TestSupport.Pump(() => false, 2);
        }

        private static T Field<T>(object o, Type type, string name)
        {
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        // The stand-in simulator's value of a datum of one of its objects (null: no such object).
        private string Sim(uint id, string datum)
        {
            object simconnect = Field<object>(_board, _board.GetType(), "_simconnect");
            IDictionary objects = Field<IDictionary>(simconnect, simconnect.GetType(), "_objects");
            if (!objects.Contains(id))
                return null;
            object o = objects[id];
            IDictionary values = (IDictionary)o.GetType().GetField("values").GetValue(o);
            return values.Contains(datum) ? (string)values[datum] : "";
        }

        private DataRow Row(uint id) { return Table.Rows.Find(id); }

        private object SimField(string name)
        {
            object simconnect = Field<object>(_board, _board.GetType(), "_simconnect");
            return simconnect.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(simconnect);
        }

        private string State(uint id)
        {
            return (string)Row(id)[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE];
        }

        // Slew, Depart now, Move to stand and Remove AI: the requests change the simulator's
        // aircraft, and the board's rows follow what the simulator sends back.
        [Fact]
        public void SlewDepartMoveAndRemoveReachTheSimulator()
        {
            Menu("ToggleAISlew", 2);
            Assert.Equal("1", Sim(2, "IS SLEW ACTIVE"));
            Menu("ToggleAISlew", 2);
            Assert.Equal("0", Sim(2, "IS SLEW ACTIVE"));

            Menu("DepartNow", 3);
            Assert.Equal("taxi out", Sim(3, "AI TRAFFIC STATE"));
            TestSupport.Pump(() => State(3) == "Taxi out", 5);
            Assert.Equal("Taxi out", State(3));

            Menu("MoveToArrivalStand", 2);
            TestSupport.Pump(() => Row(2) == null, 5);
            Assert.Null(Sim(2, "TITLE"));
            Assert.Null(Row(2));

            Menu("DeleteAI", 4);
            TestSupport.Pump(() => Row(4) == null, 5);
            Assert.Null(Sim(4, "TITLE"));
            Assert.Null(Row(4));
        }

        // Flight details (the form View flight details shows, filled from the flight table), View AI,
        // Return to cockpit, Chase, Follow and Return to base: the simulator's camera and the user
        // aircraft's position.
        [Fact]
        public void ViewChaseFollowAndReturnMoveTheCameraAndTheUserAircraft()
        {
            using (FlightDetailsForm details = new FlightDetailsForm())
            {
                Call("PopulateAircraftDetails", details, Row(2), 0u);
                Assert.Equal("Alpha Air (ALPHA)", details.AirlineData.Text);
                Assert.Equal("Boeing 737 (N101AA)", details.AircraftData.Text);
                Assert.Contains("(KBBB)", details.ArrivalData.Text);
            }

            Menu("ViewAI", 2);
            Assert.Equal("Aircraft", SimField("_camera"));
            Assert.Equal(2u, SimField("_viewedObject"));
            Assert.Equal(2u, Field<uint>(_board, typeof(TrafficBoard), "_viewObjectID"));
            Menu("ReturnToCockpitView", 2);
            Assert.Equal("Virtual Cockpit", SimField("_camera"));
            Assert.Equal(0u, Field<uint>(_board, typeof(TrafficBoard), "_viewObjectID"));

            // Chase puts the user aircraft beside the AI; Return to base puts it back.
            Menu("ChaseAI", 2);
            Assert.InRange(double.Parse(Sim(1, "PLANE LATITUDE"), System.Globalization.CultureInfo.InvariantCulture), 40.9, 41.0);
            Assert.Equal("Virtual Cockpit", SimField("_camera"));
            Menu("ReturnToBase", 2);
            Assert.Equal("40.002", Sim(1, "PLANE LATITUDE"));
            Assert.Equal("-75.001", Sim(1, "PLANE LONGITUDE"));

            // Follow views the AI through the AI camera.
            Menu("FollowAI", 2);
            Assert.Equal("Aircraft", SimField("_camera"));
            Assert.Equal(2u, SimField("_viewedObject"));
            Menu("ReturnToBase", 2);
            Assert.Equal("40.002", Sim(1, "PLANE LATITUDE"));
        }

        // Arrive now and Depart now on a predicted flight (ALPHA 202 KAAA -> KBBB of the traffic BGL,
        // KBBB chosen): the board clones it and has the simulator create the clone, in the air on
        // approach, or parked at KAAA and then departing; the clones' rows are live.
        [Fact]
        public void ArriveAndDepartNowOnAPredictedFlightCreateItsAiInTheSimulator()
        {
            _sim.EnsureCompiled();
            ComboBox box = Field<ComboBox>(_board, typeof(TrafficBoard), "AirportSelectionControl");
            box.Text = "KBBB";
            Call("AirportSelectionControl_TextUpdate", box, EventArgs.Empty);
            TestSupport.Pump(() => false, 1.5);
            DataRow predicted = Table.Select("FS_OBJECT_ID >= 3000000000 AND DEPARTURE_AIRPORT_ICAO = 'KAAA' AND ARRIVAL_AIRPORT_ICAO = 'KBBB'")[0];
            uint id = (uint)predicted[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

            // The dialogue's OK (first 100 nm out, more than the 75 nm route, then 30 nm), the
            // boards' notices closed: no modal loop waits.
            decimal distance = 100;
            using (Timer answer = new Timer { Interval = 100 })
            {
                answer.Tick += (o, e) =>
                {
                    foreach (Form form in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                        if (form.GetType().Name == "ApproachNowDialogue")
                        {
                            Field<NumericUpDown>(form, form.GetType(), "_distanceControl").Value = distance;
                            ((Button)form.AcceptButton).PerformClick();
                        }
                        else if (form.Modal)
                            form.Close();
                };
                answer.Start();
                // Too far out: the board refuses, and the next request goes ahead.
                Menu("ApproachNow", id);
                Assert.Equal(3, Table.Select("FS_OBJECT_ID < 3000000000").Length);
                distance = 30;
                Menu("ApproachNow", id);
                TestSupport.Pump(() => Table.Select("FS_OBJECT_ID = 5").Length > 0, 5);
                // The board's plan for the simulator is done with once the AI is created.
                Assert.False(File.Exists(FSObjects.FlightPlanner.FormatFlightPlanPath(id)));
                Menu("DepartNow", id);
                TestSupport.Pump(() => Sim(6, "AI TRAFFIC STATE") == "taxi out", 5);
            }
            // Object 5 on the straight line KAAA -> KBBB, 30 of its 75 nm before KBBB, and enroute.
            Assert.Equal("KBBB", Sim(5, "AI TRAFFIC TOAIRPORT"));
            Assert.InRange(double.Parse(Sim(5, "PLANE LATITUDE"), System.Globalization.CultureInfo.InvariantCulture), 40.5, 40.7);
            Assert.Equal("enroute", Sim(5, "AI TRAFFIC STATE"));
            Assert.NotNull(Row(5));
            // Object 6 parked at KAAA, then on its plan to KBBB.
            Assert.Equal("KAAA", Sim(6, "AI TRAFFIC CURRENT AIRPORT"));
            Assert.Equal("taxi out", Sim(6, "AI TRAFFIC STATE"));
            Assert.NotNull(Row(6));
        }

        // A duplicate of a flight (an STB warp replacement that the simulator's own AI takes over)
        // gets a registration and flight number of its own, in the board and in the simulator.
        [Fact]
        public void ADuplicateFlightGetsItsOwnRegistrationAndFlightNumber()
        {
            DataRow flight = Row(2);
            Call("RemissionStbOpFlight", 2u, flight, flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS]);
            TestSupport.Pump(() => false, 1);
            string registration = (string)flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_ID];
            Assert.StartsWith("N101", registration);
            Assert.Equal(registration, Sim(2, "ATC ID"));
            Assert.Equal("201", Sim(2, "ATC FLIGHT NUMBER"));
        }

        // Listen, Lock COM1 and Reset radio: the user's COM1 in the simulator.
        [Fact]
        public void ListenLockAndResetTuneTheUsersCom1()
        {
            Menu("ListenAI", 2);
            TestSupport.Pump(() => Sim(1, "COM ACTIVE FREQUENCY:1") == "8960", 5);
            Assert.Equal("8960", Sim(1, "COM ACTIVE FREQUENCY:1"));
            Menu("ResetListenAI", 2);
            Assert.Equal("8832", Sim(1, "COM ACTIVE FREQUENCY:1"));
            Menu("ListenAI", 2);
            TestSupport.Pump(() => Sim(1, "COM ACTIVE FREQUENCY:1") == "8960", 5);
            Menu("LockCom1", 2);
            Assert.Equal(0u, Field<uint>(_board, typeof(TrafficBoard), "_listenObjectID"));
            Assert.Equal("8960", Sim(1, "COM ACTIVE FREQUENCY:1"));
        }
    }
}
