using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using STB.Board;
using STB.DeployableObjects;
using STB.SimConnectWrapper;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // The board's view jobs on the FSX wrapper connected to the SimConnect stand-in (as in
    // FrontEndTests): airport choice and view switching, the header menu's hide and reset, the
    // periodic tick.
    public class BoardViewTests : IDisposable, IClassFixture<BoardViewTests.Simulator>
    {
        // The stand-in simulator with its airports compiled, and the AI camera set up , once for the class.
        public sealed class Simulator : IDisposable
        {
            public readonly StandInSimulator Sim = new StandInSimulator();
            private readonly AiCamera _camera;

            public Simulator()
            {
                _camera = new AiCamera();
                // The traffic BGL's flights only (UT2's databases, made by the setup script, stay
                // out), as in CI.
                foreach (string db in Directory.GetFiles(Sim.Sim, "*.db", SearchOption.AllDirectories))
                    File.Delete(db);
                Sim.EnsureCompiled();
            }

            public void Dispose()
            {
                Sim.Dispose();
                _camera.Dispose();
            }
        }

        private readonly SimConnectWrapperFsxXPack _board = new SimConnectWrapperFsxXPack();

        public void Dispose()
        {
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

        private void SetField(string name, object value)
        {
            BoardMembers.SetField(_board, name, value);
        }

        // Connects and waits for the scenario's three AI flights.
        private void Connect()
        {
            // Showing the board makes the grids' windows before its Load (Mono binds the grids again then).
            Assert.NotEqual(IntPtr.Zero, Field<DataGridView>("upperGrid").Handle);
            Assert.NotEqual(IntPtr.Zero, Field<DataGridView>("lowerGrid").Handle);
            // The form's Load: the saved grid arrangement (arrivals by default).
            Call("HandleFormLoading", _board, EventArgs.Empty);
            Call("ConnectButton_Click", _board, EventArgs.Empty);
            DataTable table = Field<DataTable>("_aiDataTable");
            TestSupport.Pump(() => table.Select("FS_OBJECT_ID < 3000000000").Length >= 3
                && Field<StbSimConnect.FS_CONNECTION_STATE>("_fsConnectionState") == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING_FIRST_TIME);
        }

        // Types an airport code in the airport box, as a user does.
        private void TypeAirport(string code)
        {
            ComboBox box = Field<ComboBox>("AirportSelectionControl");
            box.Text = code;
            Call("AirportSelectionControl_TextUpdate", box, EventArgs.Empty);
            TestSupport.Pump(() => false, 1.5);
        }

        private DataGridViewColumn UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS column)
        {
            return Field<DataGridView>("upperGrid").Columns[(int)column];
        }

        private List<uint> UpperFlights()
        {
            List<uint> ids = new List<uint>();
            foreach (DataGridViewRow row in Field<DataGridView>("upperGrid").Rows)
                ids.Add((uint)row.Cells[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value);
            return ids;
        }

        [Fact]
        public void TypedAirportCodeAndViewButtonsChooseTheFlightsShown()
        {
            Connect();
            // Loaded: the board's name in the header until an airport is chosen.
            Assert.NotEqual("Initialising...", Field<Label>("BoardHeaderText").Text, StringComparer.OrdinalIgnoreCase);
            TypeAirport("KBBB");
            Assert.Equal("KBBB", Field<string>("_selectedAirportCode"));
            // The typed airport's summary: its name with its arrivals and departures counts.
            Assert.Matches(new System.Text.RegularExpressions.Regex(@"^Bville Bravo +\(Arrivals \d+, Departures \d+\)$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase), Field<Label>("BoardHeaderText").Text);
            // ALPHA 101 (object 2) flies KAAA -> KBBB: an arrival at KBBB.
            Assert.Equal(TrafficBoard.VIEW_CONTEXT.ARRIVALS, Field<TrafficBoard.FlightView>("_upperView").listType);
            Assert.Contains(2u, UpperFlights());
            // Arrivals name where each flight comes from, not the board's own airport.
            Assert.True(UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION).Visible);
            Assert.False(UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION).Visible);
            DataGridViewRow aa101 = Field<DataGridView>("upperGrid").Rows.Cast<DataGridViewRow>()
                .Single(row => (uint)row.Cells[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value == 2u);
            Assert.Equal("Aville Alpha Field", aa101.Cells[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION].Value);

            // A four-letter code that is no airport leaves the choice as it is.
            TypeAirport("QQQQ");
            Assert.Equal("KBBB", Field<string>("_selectedAirportCode"));

            TypeAirport("KAAA");
            Field<RadioButton>("DeparturesControl").Checked = true;
            Assert.Equal(TrafficBoard.VIEW_CONTEXT.DEPARTURES, Field<TrafficBoard.FlightView>("_upperView").listType);
            Assert.Contains(3u, UpperFlights());
            Assert.DoesNotContain(4u, UpperFlights());
            Assert.True(UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION).Visible);
            Assert.False(UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION).Visible);
            // Departures name where each flight goes.
            Assert.True(UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION).Visible);
            Assert.False(UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION).Visible);
            // The departure time shown, the arrival time not (the grid's columns at their table indexes).
            Assert.Equal("SCHEDULED_DEPARTURE_LOCAL_TIME", UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME).DataPropertyName);
            Assert.True(UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME).Visible);
            Assert.False(Field<DataGridView>("upperGrid").Columns["SCHEDULED_ARRIVAL_LOCAL_TIME"].Visible);
            // Ctrl (the action bar) moves only the header and the grids, so the view controls sit
            // below the grids, where the moved grids do not cover them.
            Assert.True(Field<ComboBox>("AirportSelectionControl").Top >= Field<SplitContainer>("splitContainer1").Bottom);
            Assert.True(Field<RadioButton>("ArrivalsControl").Top >= Field<SplitContainer>("splitContainer1").Bottom);
            // The view buttons are readable on the board's dark background once enabled.
            Assert.NotEqual(Field<RadioButton>("DeparturesControl").ForeColor.ToArgb(), _board.BackColor.ToArgb());

            // Arrivals over departures: both grids, one list type each.
            Field<RadioButton>("SplitAD").Checked = true;
            Assert.False(Field<SplitContainer>("splitContainer1").Panel2Collapsed);
            Assert.Equal(TrafficBoard.VIEW_CONTEXT.ARRIVALS, Field<TrafficBoard.FlightView>("_upperView").listType);
            Assert.Equal(TrafficBoard.VIEW_CONTEXT.DEPARTURES, Field<TrafficBoard.FlightView>("_lowerView").listType);
        }

        [Fact]
        public void HeaderMenuHidesAColumnAndResetShowsItAgain()
        {
            Connect();
            TypeAirport("KBBB");
            DataGridViewColumn flight = UpperColumn(TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER);
            Assert.True(flight.Visible);
            // The header's right click records the column, then the menu item acts on it.
            SetField("_selectedColumnIndex", (int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER);
            Call("HideArrColumn", null, EventArgs.Empty);
            Assert.False(flight.Visible);
            Call("ResetArrColumns", null, EventArgs.Empty);
            Assert.True(flight.Visible);
        }

        [Fact]
        public void TickMovesTheClockAndRetiresPastPredictions()
        {
            Connect();
            TypeAirport("KBBB");
            DataTable table = Field<DataTable>("_aiDataTable");
            DataRow[] predicted = table.Select("FS_OBJECT_ID >= 3000000000");
            Assert.NotEmpty(predicted);
            uint predictedId = (uint)predicted[0][(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
            Label clock = Field<Label>("BoardTimeNow");
            Assert.Equal("08:30", clock.Text);
            // The clock's text fits its label (Mono draws no line that does not fit).
            Assert.True(clock.PreferredHeight <= clock.Height);

            // The simulator's clock a day on: the predicted flights are long past, cancelled on
            // one tick and gone after the terminated period on a later one.
            object time = typeof(TrafficBoard).GetField("_simTime", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_board);
            object next = null;
            for (int step = 1; step <= 2; step++)
            {
                next = time;
                Type t = next.GetType();
                t.GetField("absoluteTime").SetValue(next, (uint)t.GetField("absoluteTime").GetValue(time) + (uint)(step * 3600 * 12) + 60);
                t.GetField("localDaySeconds").SetValue(next, 30660);
                t.GetField("zuluDaySeconds").SetValue(next, 48660);
                Call("FSPeriodicSignal", next);
            }
            Assert.Equal("08:31", clock.Text);
            Assert.Null(table.Rows.Find(predictedId));

            // Auto-follow: the tick chooses the airport closest to the user's aircraft (parked at
            // KAAA), not one the simulator lacks (KZZZ, no location).
            Field<StbSettings>("_liveSettings").autoFollowAirport = true;
            Field<UserAircraft>("_userAircraft").vector = new FSObjects.Aircraft.SIMPLE_VECTOR { latitude = 40.002, longitude = -75.001 };
            Call("FSPeriodicSignal", next);
            Assert.Equal("KAAA", Field<string>("_selectedAirportCode"));
        }
    

        [Fact]
        public void PreviousAndNextPageThroughTheFlightsWithoutScrollBars()
        {
            // Scroll bars off in the settings, as the form applies them at its start: the page
            // buttons and counter instead, the counter once connected.
            Field<StbSettings>("_liveSettings").areScrollBarsEnabled = false;
            Call("ConfigureVerticalScroll");
            Label counter = Field<Label>("PageCounter");
            // (The control's own Visible flag, Mono's field: the form itself is not shown.)
            FieldInfo visible = typeof(Control).GetField("is_visible", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.False((bool)visible.GetValue(counter));
            Connect();
            Assert.True((bool)visible.GetValue(counter));
            TypeAirport("KBBB");
            // Thirty more arrivals at KBBB: copies of ALPHA 101 under other simulator ids.
            DataTable table = Field<DataTable>("_aiDataTable");
            DataRow alpha = table.Rows.Find(2u);
            for (uint id = 100; id < 130; id++)
            {
                DataRow copy = table.NewRow();
                copy.ItemArray = alpha.ItemArray;
                copy[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = id;
                table.Rows.Add(copy);
            }
            DataGridView grid = Field<DataGridView>("upperGrid");
            int pageSize = grid.DisplayedRowCount(false);
            Assert.InRange(pageSize, 1, 15);
            // Exactly two pages of flights.
            TrafficBoard.FlightView view = Field<TrafficBoard.FlightView>("_upperView");
            for (uint id = 129; view.list.Count > 2 * pageSize; id--)
                table.Rows.Remove(table.Rows.Find(id));
            int rows = view.list.Count, pages = 2;
            Assert.Equal(2 * pageSize, rows);
            Call("UpdatePageSummary");
            Assert.Equal("Page 1 of " + pages, counter.Text, StringComparer.OrdinalIgnoreCase);

            Call("NextButton_Click", null, EventArgs.Empty);
            Assert.Equal(pageSize, grid.FirstDisplayedScrollingRowIndex);
            Assert.Equal("Page 2 of " + pages, counter.Text, StringComparer.OrdinalIgnoreCase);
            // Next at the end shows the last full page, as the last page.
            for (int page = 2; page <= pages; page++)
                Call("NextButton_Click", null, EventArgs.Empty);
            Assert.Equal(rows - pageSize, grid.FirstDisplayedScrollingRowIndex);
            Assert.Equal("Page " + pages + " of " + pages, counter.Text, StringComparer.OrdinalIgnoreCase);
            Call("PreviousButton_Click", null, EventArgs.Empty);
            Assert.Equal(rows - 2 * pageSize, grid.FirstDisplayedScrollingRowIndex);
            for (int page = 1; page <= pages; page++)
                Call("PreviousButton_Click", null, EventArgs.Empty);
            Assert.Equal(0, grid.FirstDisplayedScrollingRowIndex);
            Assert.Equal("Page 1 of " + pages, counter.Text, StringComparer.OrdinalIgnoreCase);
        }
    }
}
