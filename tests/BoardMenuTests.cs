using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FSObjects;
using STB.Board;
using STB.DeployableObjects;
using STB.SimConnectWrapper;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // The board's menus, run on the FSX wrapper connected to the SimConnect stand-in (as in
    // FrontEndTests); a timer answers the dialogues they open.
    public class BoardMenuTests : IClassFixture<BoardMenuTests.Simulator>, IDisposable
    {
        // The stand-in simulator, with the AI camera already set up (as on a machine the wizard has
        // configured, so the connect does not stop at the "camera deployed" notice), once a class.
        public sealed class Simulator : IDisposable
        {
            public readonly StandInSimulator Sim = new StandInSimulator();
            private readonly AiCamera _camera;

            public Simulator()
            {
                _camera = new AiCamera();
            }

            public void Dispose()
            {
                Sim.Dispose();
                _camera.Dispose();
            }
        }

        private readonly StandInSimulator _sim;
        private readonly SimConnectWrapperFsxXPack _board = new SimConnectWrapperFsxXPack();
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        // The modal dialogues shown, in order.
        private readonly List<Form> _shown = new List<Form>();
        // Looks at a settings notebook as it is shown, before the timer closes it.
        private Action<Form> _seen;

        public BoardMenuTests(Simulator simulator)
        {
            _sim = simulator.Sim;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(_context);
            _board.Dispose();
        }

        private object Call(string name, params object[] args)
        {
            return BoardMembers.Call(_board, name, args);
        }

        private T Field<T>(string name)
        {
            return BoardMembers.Field<T>(_board, name);
        }

        private StbSimConnect.FS_CONNECTION_STATE State
        {
            get { return Field<StbSimConnect.FS_CONNECTION_STATE>("_fsConnectionState"); }
        }

        // Runs a menu handler while a timer answers its dialogues: OK on the board's warnings,
        // every other modal window closed (Cancel).
        private void Menu(string handler, params object[] args)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (o, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!form.Modal || _shown.Contains(form))
                        continue;
                    _shown.Add(form);
                    if (_seen != null && form is SettingsNotebook) _seen(form);
                    if (form is WarningDialogue)
                        ((Button)form.AcceptButton).PerformClick();
                    else
                        form.Close();
                }
            };
            timer.Start();
            try { Call(handler, args); }
            finally { timer.Dispose(); }
        }

        // A started timer that closes each modal window as it opens (Cancel), recording it in _shown.
        private System.Windows.Forms.Timer ClosingDialogues()
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (o, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !_shown.Contains(f)).ToArray())
                {
                    _shown.Add(form);
                    form.Close();
                }
            };
            timer.Start();
            return timer;
        }

        private void Menu(string handler)
        {
            Menu(handler, _board, EventArgs.Empty);
        }

        private static CheckBox DialogueBox(Form dialogue, string name)
        {
            return (CheckBox)dialogue.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialogue);
        }

        private void Connect()
        {
            Call("ConnectButton_Click", _board, EventArgs.Empty);
            DataTable table = Field<DataTable>("_aiDataTable");
            StandInSimulator.Pump(() => table.Rows.Count >= 3);
        }

        [Fact]
        public void CompileAirportsDisconnectsCompilesAndConnectsAgain()
        {
            Connect();
            // Make Runways from the menu writes the files the compile reads.
            foreach (string file in new[] { "runways.xml", "r5.csv", "g5.csv", "f5.csv" })
                File.Delete(Path.Combine(_sim.Sim, file));
            Menu("makeRunwaysToolStripMenuItem_Click");
            StandInSimulator.Pump(() => File.Exists(Path.Combine(_sim.Sim, "f5.csv")));
            StandInSimulator.Pump(() => Field<Button>("ConnectButton").Enabled);

            Menu("compileAirportsToolStripMenuItem_Click");
            // The warning's promise: the board leaves the simulator for the compile...
            Assert.Equal(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED, State);
            Assert.True(Field<bool>("_autoReconnect"));
            // ... and connects again when it has ended, with the simulator's flights listed once.
            StandInSimulator.Pump(() => !Field<bool>("_autoReconnect") && State == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING_FIRST_TIME);
            DataTable table = Field<DataTable>("_aiDataTable");
            StandInSimulator.Pump(() => table.Rows.Count >= 3);
            Application.DoEvents();
            Assert.Equal(3, table.Rows.Count);
            // The two warnings were answered (besides them only notices: MakeRwys installed the first time).
            Assert.Contains(_shown, f => f is MakeRunwaysWarning);
            Assert.Contains(_shown, f => f is UserCompileWarning);
        }

        [Fact]
        public void CheckForUpdatesFailsAsAFailedDownloadOnTheConfiguredAddress()
        {
            Menu("UpdaterMenuItem_Click");
            // The program's config points the check at this machine, where nothing serves it.
            Assert.Equal("http://localhost/updates/stbp3dv3.txt", Field<NetUpdate>("_downloader").url);
            TextBox message = Field<TextBox>("MessageControl");
            using (ClosingDialogues())
                StandInSimulator.Pump(() => message.Text.StartsWith("Finshed") && _shown.Count == 1);
        }

        [Fact]
        public void UserAircraftMenusDescribeAndResetTheStateAndPickNothingWithoutAFlightPlan()
        {
            _sim.EnsureCompiled();
            Connect();
            // The user aircraft's state reaches the board (the stand-in's user is parked at KAAA,
            // brake set, avionics on).
            StandInSimulator.Pump(() => Field<UserAircraft.FS_STATE>("_userStateGroup").onGround == 1);
            Menu("describeStateToolStripMenuItem_Click");
            UserStateValuesDlg dialogue = Assert.IsType<UserStateValuesDlg>(Assert.Single(_shown));
            Assert.True(DialogueBox(dialogue, "onGround").Checked);
            Assert.True(DialogueBox(dialogue, "parkingBrakeOn").Checked);
            Assert.True(DialogueBox(dialogue, "avionicsOn").Checked);
            Assert.False(DialogueBox(dialogue, "enginesRunning").Checked);
            Assert.False(DialogueBox(dialogue, "pushingBack").Checked);
            // The stand-in's user aircraft files no flight plan: no airport to pick a runway or stand at.
            Menu("userSpecifiedRunwayToolStripMenuItem_Click");
            Menu("userSpecifiedParkingToolStripMenuItem_Click");
            Assert.Single(_shown);

            // Reset state starts the user's flight phases over: a phase reached is reached again.
            StbSettings settings = new StbSettings();
            settings.SetDefaults();
            UserAircraft user = Field<UserAircraft>("_userAircraft");
            user.SetDepartureAirport("KAAA");
            user.SetArrivalAirport("KBBB");
            user.vector = new FSObjects.Aircraft.SIMPLE_VECTOR { latitude = 40.003, longitude = -75.001 };
            user.UpdateDepartureDistance();
            user.UpdateArrivalDistance();
            UserAircraft.FS_STATE parked = new UserAircraft.FS_STATE { onGround = 1, exitIsOpen = 1, parkingBrakeIsOn = 1, gearDown = 1 };
            Assert.Equal("preflight support", user.EvaluateState(ref parked, settings));
            Assert.Null(user.EvaluateState(ref parked, settings));
            Field<ToolStripMenuItem>("resetStateToolStripMenuItem").PerformClick();
            Assert.Equal("preflight support", user.EvaluateState(ref parked, settings));

            // A stand picked in the parking dialogue (it lists the arrival airport's) is the user
            // flight's arrival stand, also while the aircraft is still nearest its departure airport.
            DataTable table = Field<DataTable>("_aiDataTable");
            DataRow userFlight = table.NewRow();
            userFlight.ItemArray = table.Select("ARRIVAL_AIRPORT_ICAO = 'KBBB'")[0].ItemArray;
            userFlight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = 1u;
            table.Rows.Add(userFlight);
            user.internalData = new FSObjects.Flights.InternalData();
            Call("SetUserGate", null, "Ramp 1");
            Assert.Equal("Ramp 1", userFlight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING]);
        }

        // A Make Runways run that fails (MakeRwys.exe finds no airports listing) is reported, and
        // the board can connect again.
        [Fact]
        public void AFailedMakeRunwaysRunIsReportedAndTheBoardCanConnect()
        {
            string listing = Path.Combine(_sim.Sim, "airports.txt");
            File.Move(listing, listing + ".aside");
            try
            {
                Menu("makeRunwaysToolStripMenuItem_Click");
                Assert.False(Field<Button>("ConnectButton").Enabled);
                int before = _shown.Count;
                using (ClosingDialogues())
                    StandInSimulator.Pump(() => Field<ToolStripMenuItem>("makeRunwaysToolStripMenuItem").Enabled && _shown.Count > before);
            }
            finally { File.Move(listing + ".aside", listing); }
            Assert.True(Field<Button>("ConnectButton").Enabled);
        }

        [Fact]
        public void ConfigureRecordItemsOpenTheSettingsAtTheirTableWithTheRecord()
        {
            Connect();
            // Flight 202: its airline and paint are in the shipped tables, its aircraft (Dash 8) is not:
            // that item adds a row for it.
            DataRow flight = Field<DataTable>("_aiDataTable").Rows.Cast<DataRow>()
                .First(r => ((string)r[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]).EndsWith("202"));
            typeof(TrafficBoard).GetField("_selectedObjectID", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(_board, (uint)flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]);
            FSObjects.Flights.InternalData sch = (FSObjects.Flights.InternalData)flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // The notebook reads the front end's config beside the running program (its program not
            // built into the tests' folder: an empty file of its name stands for it).
            string frontEnd = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrafficBoardFrontEnd.exe");
            bool made = !File.Exists(frontEnd);
            if (made) File.WriteAllText(frontEnd, "");
            try
            {
                foreach (var item in new[] {
                    Tuple.Create("ConfigureFlight_Airline", SettingsNotebook.TEXT_TABLES.AIRLINES, (string)flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME]),
                    Tuple.Create("ConfigureFlight_Callsign", SettingsNotebook.TEXT_TABLES.CALLSIGN_OVERRIDES, (string)flight[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE]),
                    Tuple.Create("ConfigureFlight_Aircraft", SettingsNotebook.TEXT_TABLES.AIRCRAFT, sch.fsAircraftName) })
                {
                    // Seen as the notebook opens: the table chosen and the key in the grid's current row
                    // (the record, or the new row it is given); then the user picks the airlines table.
                    object table = null, key = null, picked = null;
                    _seen = form =>
                    {
                        FieldInfo selected = typeof(SettingsNotebook).GetField("_selectedTextTable", BindingFlags.Instance | BindingFlags.NonPublic);
                        table = selected.GetValue(form);
                        DataGridView grid = (DataGridView)typeof(SettingsNotebook).GetField("TextGrid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        key = grid.CurrentCell == null ? null : grid.Rows[grid.CurrentCell.RowIndex].Cells[0].Value;
                        ((RadioButton)typeof(SettingsNotebook).GetField("EditAirlinesChoice", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
                        picked = selected.GetValue(form);
                    };
                    _shown.Clear();
                    Menu(item.Item1);
                    Assert.Contains(_shown, f => f is SettingsNotebook);
                    Assert.Equal(item.Item2, table);
                    Assert.Equal(item.Item1 + " " + item.Item3, item.Item1 + " " + key);
                    Assert.Equal(SettingsNotebook.TEXT_TABLES.AIRLINES, picked);
                }
            }
            finally { if (made) File.Delete(frontEnd); }
        }

        [Fact]
        public void RearmConfigWizardClearsTheWizardsMark()
        {
            stbRegistry reg = RegistryFactory.Vend(RegistryFactory.STB);
            bool before = reg.IsSet(stbRegistry.SubKeyItemType.ConfigWizardHasRun);
            typeof(TrafficBoard).GetField("_reg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_board, reg);
            reg.Set(stbRegistry.SubKeyItemType.ConfigWizardHasRun);
            try
            {
                Menu("RearmConfigWizard");
                Assert.False(reg.IsSet(stbRegistry.SubKeyItemType.ConfigWizardHasRun));
                Assert.Single(_shown);
            }
            finally
            {
                if (before) reg.Set(stbRegistry.SubKeyItemType.ConfigWizardHasRun);
            }
        }
    }
}
