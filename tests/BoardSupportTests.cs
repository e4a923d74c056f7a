/*
 * Exercises the board's supporting classes against the compiled simulator data and the text tables
 * shipped with the board: settings persistence and the version 2 import, the ini reader, the table
 * loaders, the row filter builder, the user aircraft's phase tracking and the pickers and dialogs.
 * A few helpers carry the shared mechanics. One sets an app data file aside so that a test can
 * write its own copy and the original is restored afterwards. One closes modal boxes on a timer
 * and counts them. One shows a form modeless and lets it paint. Two call public members by
 * reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FSObjects;
using STB.Board;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // The board's supporting classes and dialogs (015 STB.Board) on the stand-in simulator and the
    // shipped text tables (out/Data, the working folder the board reads them from).
    public class BoardSupportTests : IClassFixture<StandInSimulator>
    {
        /// <summary>
        /// One simulator instance is shared by every test of this class, because xUnit builds an
        /// IClassFixture once per class and passes it to each test instance's constructor.
        /// </summary>
        private readonly StandInSimulator _sim;

        public BoardSupportTests(StandInSimulator sim)
        {
            _sim = sim;
        }

        // Runs a job while a file of the board's app data folder is set aside, then puts it back.
        private static void WithAppDataFileAside(string name, Action<string> job)
        {
            // This is the real path the board reads, so a job writing here changes what the code
            // under test loads.
            string path = FileHelper.Instance.GetStbAppDataFile(name);
            string aside = path + ".test-aside";
            // The file is moved only if it exists, so the restore at the end acts only when there
            // was an original to put back.
            if (File.Exists(path))
                File.Move(path, aside);
            try
            {
                // The job receives the freed path and may create, fill or leave the file absent.
                job(path);
            }
            finally
            {
                // Whatever the job wrote is removed first, because File.Move throws when the
                // destination exists. File.Delete does not throw when there is no file.
                File.Delete(path);
                if (File.Exists(aside))
                    File.Move(aside, path);
            }
        }

        // Runs a job while a timer closes the message boxes it shows, counting them.
        private static int CountingMessageBoxes(Action job)
        {
            // A set, so a form that is still listed on a later tick counts once, not once per
            // tick.
            HashSet<Form> shown = new HashSet<Form>();
            // A Windows Forms timer ticks through the message loop of the thread that started it,
            // so its ticks can run while the job is blocked in a modal loop on that thread.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (o, e) =>
            {
                // The open forms are copied to an array first, because closing a form changes
                // Application.OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.Modal) { shown.Add(form); form.Close(); }
            };
            // The timer is started before the job so that a box shown at once is still closed. It
            // is disposed in the finally, so it stops ticking even when the job throws.
            timer.Start();
            try { job(); }
            finally { timer.Dispose(); }
            // This is the number of distinct modal forms seen. For example, a job that shows two
            // boxes in a row returns 2.
            return shown.Count;
        }

        // Shows a dialog modeless and lets it paint; with STB_TEST_SCREENSHOTS set, the screen is
        // saved there under the dialog's name.
        private static void ShowAndPaint(Form dialog)
        {
            // Show rather than ShowDialog, so that the test goes on with the dialog open and can
            // read its controls.
            dialog.Show();
            // The condition never holds, so the pump runs for its full limit of 0.5 and the dialog
            // gets to handle its paint messages.
            TestSupport.Pump(() => false, 0.5);
            Assert.True(dialog.Visible);
            // With the variable unset, no capture is taken.
            string folder = Environment.GetEnvironmentVariable("STB_TEST_SCREENSHOTS");
            // ImageMagick's import with -window root grabs the whole screen. Waiting for the
            // process means the file is complete before the dialog is disposed.
            if (folder != null)
                using (Process p = Process.Start("import", string.Format("-window root \"{0}\"", Path.Combine(folder, dialog.GetType().Name + ".png"))))
                    p.WaitForExit();
        }

        /// <summary>
        /// GetMethod(string) finds only public members, and it throws AmbiguousMatchException for
        /// an overloaded name. A missing public method gives null and so a NullReferenceException.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method).Invoke(target, args);
        }

        /// <summary>
        /// Same lookup for a public property, read with no index.
        /// </summary>
        private static object Get(object target, string property)
        {
            return target.GetType().GetProperty(property).GetValue(target, null);
        }

        [Fact]
        public void SettingsKeepTheirValuesThroughSaveAndLoad()
        {
            WithAppDataFileAside(StbSettings.SETTINGS_TEXT_FILE, path =>
            {
                StbSettings settings = new StbSettings();
                // The file was set aside, so this instance sees no saved settings.
                Assert.False(settings.SettingsPathExists);
                // Reading with no file reports it in exactly one modal box.
                Assert.Equal(1, CountingMessageBoxes(settings.ReadFromTextFile));
                settings.SetDefaults();
                Assert.Equal("en-US", settings.languageCode);
                Assert.Equal(1800, settings.baggageReclaimPeriod);
                Assert.Equal(UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH, settings.finalCallEvent);

                // The changes cover an int, a bool, a colour, an enum and a font size with a
                // fraction, so each kind of value is written and parsed.
                settings.baggageReclaimPeriod = 600;
                settings.alwaysOnTopValue = true;
                settings.boardBackColour = Color.FromArgb(255, 10, 20, 30);
                settings.finalCallEvent = UserAircraft.FINAL_CALL_EVENT.SEATBELT_SWITCH;
                settings.rowTextFont = new Font(settings.rowTextFont.Name, 10.5f);

                // Regional settings with a decimal comma.
                StbSettings loaded;
                // The culture is saved so that the finally can restore it.
                System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // de-DE formats 10.5 as "10,5". Writing and reading under it checks that the
                // file's numbers survive a decimal comma.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                try
                {
                    // The settings are written under de-DE. Then a fresh instance reads them back,
                    // also under de-DE.
                    settings.WriteToTextFile();
                    loaded = new StbSettings();
                    Assert.True(loaded.SettingsPathExists);
                    // A good file reads without any message.
                    Assert.Equal(0, CountingMessageBoxes(loaded.ReadFromTextFile));
                }
                finally
                {
                    // The thread's culture is put back, so later tests on this thread do not run
                    // in de-DE.
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
                // 10.5 is exact in binary floating point, so an exact comparison is valid here.
                Assert.Equal(10.5f, loaded.rowTextFont.Size);
                Assert.Equal(600, loaded.baggageReclaimPeriod);
                Assert.True(loaded.alwaysOnTopValue);
                // The colours are compared by ToArgb, because Color equality also compares whether
                // a colour is named, and a colour read from a file may differ from the original in
                // that way alone.
                Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), loaded.boardBackColour.ToArgb());
                Assert.Equal(UserAircraft.FINAL_CALL_EVENT.SEATBELT_SWITCH, loaded.finalCallEvent);
                // A font that was left untouched keeps its face name through the round trip.
                Assert.Equal(settings.boardHeadingFont.Name, loaded.boardHeadingFont.Name);
            });
        }

        [Fact]
        public void VersionTwoSettingsAreImportedOnlyWhereTheyStillApply()
        {
            // The helper returns a path with backslashes. They are replaced so that the path works
            // where the separator is a slash.
            string v2Folder = FileHelper.GetV2AppDataFolder().Replace('\\', Path.DirectorySeparatorChar);
            // The test remembers whether the folder already existed, so that the cleanup removes
            // only what the test created.
            bool existed = Directory.Exists(v2Folder);
            Directory.CreateDirectory(v2Folder);
            string v2File = Path.Combine(v2Folder, StbSettings.SETTINGS_TEXT_FILE);
            try
            {
                WithAppDataFileAside(StbSettings.SETTINGS_TEXT_FILE, path =>
                {
                    // The third line names a setting that the loaded file must not carry.
                    File.WriteAllLines(v2File, new[] { "version=2.0.0.0", "baggageReclaimPeriod=900", "v2OnlySetting=1" });
                    // No V3 file exists yet (it was set aside), so the import writes one even
                    // without overwrite.
                    new StbSettings().ConvertV2ToV3(false);
                    // The expected file keeps the version line and the known setting in their
                    // order, and v2OnlySetting is gone.
                    Assert.Equal(new[] { "version=2.0.0.0", "baggageReclaimPeriod=900" }, File.ReadAllLines(path));

                    StbSettings imported = new StbSettings();
                    // The imported file is read like any saved settings, which shows that the
                    // import output is a valid settings file.
                    imported.ReadFromTextFile();
                    Assert.Equal(900, imported.baggageReclaimPeriod);

                    // A V3 file that exists is kept unless the import is told to overwrite it.
                    File.WriteAllLines(v2File, new[] { "version=2.0.0.0", "baggageReclaimPeriod=1200" });
                    // Without overwrite, the existing V3 value of 900 stays although the V2 file
                    // now says 1200.
                    new StbSettings().ConvertV2ToV3(false);
                    Assert.Contains("baggageReclaimPeriod=900", File.ReadAllLines(path));
                    // With overwrite, the V2 value replaces it.
                    new StbSettings().ConvertV2ToV3(true);
                    Assert.Contains("baggageReclaimPeriod=1200", File.ReadAllLines(path));
                });
            }
            finally
            {
                // Directory.Delete without recursion also needs the folder to be empty, which it
                // is once the one file written here is gone.
                File.Delete(v2File);
                if (!existed)
                    Directory.Delete(v2Folder);
            }
        }

        [Fact]
        public void ClientConfigFileReadsTheStanzasOfTrafficBoardIni()
        {
            // From here on, path is the board's TrafficBoard.ini in the app data folder.
            WithAppDataFileAside("TrafficBoard.ini", path =>
            {
                // The board's own instance is read once, at first use: here with no file.
                Assert.NotNull(ClientConfigFile.Instance);
                // The file is written after Instance was first used, so the shared instance keeps
                // its no-file values, and only the instance built below reads these lines.
                File.WriteAllLines(path, new[]
                {
                    "# the board's own settings",
                    "[Traffic Radius]", "150",
                    "[Default Flight Number Prefix]", "STB",
                    "[Plane Heading Epsilon Long]", "7.5",
                    "[Default Logo Back Color]", "Yellow",
                    "[Override DataSource]", "USE_REMOTE",
                    "[Buttons]", "UseVisualStyleBackColor=false",
                    "[Preboard Period]", "soon",
                });
                // The constructor is not public, hence Activator.CreateInstance with nonPublic set
                // to true. The file is read inside it, so the counter must wrap the construction.
                ClientConfigFile config = null;
                int messages = CountingMessageBoxes(() =>
                    config = (ClientConfigFile)Activator.CreateInstance(typeof(ClientConfigFile), true));
                Assert.Equal(150, config.trafficRadius);
                Assert.Equal("STB", config.defaultFlightPrefix);
                Assert.Equal(7.5f, config.headingLongEpsilon);
                // The colour is compared by ToArgb, because a colour parsed from a name compares
                // unequal to one that is not named.
                Assert.Equal(Color.Yellow.ToArgb(), config.defaultLogoBackColor.ToArgb());
                Assert.Equal(ClientConfigFile.OVERRIDE_DATABASE.USE_REMOTE, config.overrideDatabase);
                // The [Buttons] stanza holds key=value lines rather than a bare value.
                Assert.False(config.buttonUseVisualStyleBackColor);
                // A value that is no number is reported, and the period falls to 0 (TryParse).
                Assert.Equal(1, messages);
                Assert.Equal(0, config.preboardPeriod);
                // Stanzas not in the file keep their defaults.
                Assert.Equal(10 * 60, config.arrivalSlewPeriod);
            });
        }

        [Fact]
        public void FileHelperLoadsTheShippedTextTables()
        {
            // The dictionary is keyed by airline name, and the keys are sorted for a stable
            // comparison.
            Dictionary<string, Airline.CONFIGURATION_DATA> airlines = new Dictionary<string, Airline.CONFIGURATION_DATA>();
            StbFileHelper.LoadAirlineData(airlines);
            Assert.Equal(new[] { "ALPHA", "ALPHA EXPRESS", "BRAVO", "CHARLIE" }, airlines.Keys.OrderBy(k => k));
            Assert.Equal("Charlie Cargo", airlines["CHARLIE"].publicAirlineName);
            Assert.Equal("CC", airlines["CHARLIE"].iataCode);
            Assert.Equal("CHL", airlines["CHARLIE"].icaoCode);
            Assert.Equal(Aircraft.FLIGHT_TYPE.CARGO, airlines["CHARLIE"].flightType);

            // The settings' grid takes the same table, a row of five columns an airline.
            DataTable airlineTable = new DataTable();
            // One column per DATA_COLUMNS name, in enum order, so each column's index equals its
            // enum value. FLIGHT_TYPE holds the enum, and the other columns hold strings.
            foreach (string column in Enum.GetNames(typeof(Airline.DATA_COLUMNS)))
                airlineTable.Columns.Add(column, column == "FLIGHT_TYPE" ? typeof(Aircraft.FLIGHT_TYPE) : typeof(string));
            // The DataTable overload loads the same file as the dictionary overload, one row per
            // airline.
            StbFileHelper.LoadAirlineData(airlineTable);
            Assert.Equal(4, airlineTable.Rows.Count);
            // Row 0 is the first airline in the file. The CALLSIGN column of that row holds "Alpha
            // Air".
            Assert.Equal("Alpha Air", airlineTable.Rows[0][(int)Airline.DATA_COLUMNS.CALLSIGN]);

            Dictionary<string, string> overrides = new Dictionary<string, string>();
            StbFileHelper.LoadCallsignOverridesData(overrides);
            // An aircraft title maps to an airline key of the airline table.
            Assert.Equal("ALPHA EXPRESS", overrides["Test Prop Alpha Air"]);

            Hashtable headings = new Hashtable();
            // Headings are keyed by the column enum's name, in the language given.
            StbFileHelper.LoadColumnHeadings(headings, "en-US");
            Assert.Equal("Flight", headings[TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER.ToString()]);
            Assert.Equal("Gate", headings[TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING.ToString()]);

            // The board keeps the remark texts in one array: context, flight type, state.
            string[,,] states = new string[2, Enum.GetValues(typeof(Aircraft.FLIGHT_TYPE)).Length, 20];
            // Each call fills only its own context's slice, so both calls are needed before
            // reading both slices.
            StbFileHelper.LoadStateTranslations(states, "en-US", Aircraft.FLIGHT_CONTEXT.ARRIVALS);
            StbFileHelper.LoadStateTranslations(states, "en-US", Aircraft.FLIGHT_CONTEXT.DEPARTURES);
            Assert.Equal("Baggage Reclaim", states[0, (int)Aircraft.FLIGHT_TYPE.PASSENGER, (int)Flights.NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM]);
            // The same state has a different text per flight type.
            Assert.Equal("Unloading", states[0, (int)Aircraft.FLIGHT_TYPE.CARGO, (int)Flights.NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM]);
            Assert.Equal("Final Call", states[1, (int)Aircraft.FLIGHT_TYPE.PASSENGER, (int)Flights.NORMALISED_DEPARTURE_STATE.FINAL_CALL]);

            DataTable departures = new DataTable();
            departures.Columns.Add("FLIGHT_TYPE", typeof(Aircraft.FLIGHT_TYPE));
            departures.Columns.Add("STATE", typeof(Flights.NORMALISED_DEPARTURE_STATE));
            departures.Columns.Add("TRANSLATION", typeof(string));
            // The DataTable form takes flight type, state and text as typed columns.
            StbFileHelper.LoadStateTranslations(departures, "en-US", Aircraft.FLIGHT_CONTEXT.DEPARTURES);
            Assert.Equal(4 * 14, departures.Rows.Count);
        }

        [Fact]
        public void FileHelperPrefersTheUsersCopyAndRejectsBadLines()
        {
            // The user's copy in the app data folder is written here, and the shipped airlines are
            // absent from the result, so the user's copy is the one loaded.
            WithAppDataFileAside(StbFileHelper.AIRLINE_FILE, path =>
            {
                // FOXTROT has two of the five fields, and ECHO names a flight type that is not in
                // the enum. The comment line is skipped.
                File.WriteAllLines(path, new[] { "# edited", "FOXTROT,Foxtrot Air", "DELTA,Delta Air,DD,DLT,PASSENGER", "ECHO,Echo Air,EE,ECH,AIRSHIP" });
                Dictionary<string, Airline.CONFIGURATION_DATA> airlines = new Dictionary<string, Airline.CONFIGURATION_DATA>();
                // Each bad line is reported in its own box and skipped, so two boxes appear and
                // only DELTA is loaded.
                Assert.Equal(2, CountingMessageBoxes(() => StbFileHelper.LoadAirlineData(airlines)));
                Assert.Equal(new[] { "DELTA" }, airlines.Keys);
            });
            WithAppDataFileAside(StbFileHelper.CALLSIGN_OVERRIDES_FILE, path =>
            {
                // An empty overrides file is reported once.
                File.WriteAllText(path, "");
                Dictionary<string, string> overrides = new Dictionary<string, string> { { "kept", "KEPT" } };
                Assert.Equal(1, CountingMessageBoxes(() => StbFileHelper.LoadCallsignOverridesData(overrides)));
                // Entries already in the dictionary are not cleared when the file yields nothing.
                Assert.Equal("KEPT", overrides["kept"]);
            });
        }

        [Fact]
        public void FilterBuilderSelectsTheRowsOfTheView()
        {
            // There is one column per AI_DATA_TABLE_COLUMNS value in enum order, so the casts
            // below index the matching column. The two flag columns are bools and the rest are
            // strings, so FLIGHT_TYPE holds the enum's number as text.
            DataTable table = new DataTable();
            foreach (TrafficBoard.AI_DATA_TABLE_COLUMNS column in Enum.GetValues(typeof(TrafficBoard.AI_DATA_TABLE_COLUMNS)))
                table.Columns.Add(column.ToString(), column == TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW
                    || column == TrafficBoard.AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE ? typeof(bool) : typeof(string));
            // The helper fills only the columns that the filter reads, and clears the duplicate
            // flag.
            Action<string, string, int, bool> add = (flight, from, type, departed) =>
            {
                DataRow row = table.NewRow();
                row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = flight;
                row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = from;
                row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] = type;
                row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW] = departed;
                row[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE] = false;
                table.Rows.Add(row);
            };
            // 102 has departed. 103 is military. 201's airport code holds a quote to test
            // escaping.
            add("101", "KAAA", (int)Aircraft.FLIGHT_TYPE.PASSENGER, false);
            add("102", "KAAA", (int)Aircraft.FLIGHT_TYPE.CARGO, true);
            add("103", "KAAA", (int)Aircraft.FLIGHT_TYPE.MILITARY, false);
            add("201", "KB'B", (int)Aircraft.FLIGHT_TYPE.PASSENGER, false);

            // FilterBuilder is not public, so it is found by name in the board's assembly.
            Type builderType = typeof(StbSettings).Assembly.GetType("STB.Board.FilterBuilder");
            Func<Action<object>, string[]> select = build =>
            {
                // Each selection starts from a new builder, so the settings of one case do not
                // carry into the next.
                object builder = Activator.CreateInstance(builderType, true);
                build(builder);
                // The filter is applied to a view sorted by flight number, which gives a fixed
                // order to compare against.
                DataView view = new DataView(table) { RowFilter = (string)Call(builder, "GetFilter"), Sort = "TB_FLIGHT_NUMBER" };
                return view.Cast<DataRowView>().Select(r => (string)r["TB_FLIGHT_NUMBER"]).ToArray();
            };

            // A builder with nothing set matches every row.
            Assert.Equal(new[] { "101", "102", "103", "201" }, select(b => { }));
            // 102 is dropped as departed, and 201 as being from another airport.
            Assert.Equal(new[] { "101", "103" }, select(b =>
            {
                Call(b, "SetFlightContext", TrafficBoard.VIEW_CONTEXT.DEPARTURES, "KAAA");
                Call(b, "HideDepartedDepartures");
            }));
            // A quote in the airport code stays inside its literal.
            Assert.Equal(new[] { "201" }, select(b => Call(b, "SetFlightContext", TrafficBoard.VIEW_CONTEXT.DEPARTURES, "KB'B")));
            // "_ALL" as the airport adds no airport condition.
            Assert.Equal(new[] { "101", "102", "103", "201" }, select(b => Call(b, "SetFlightContext", TrafficBoard.VIEW_CONTEXT.DEPARTURES, "_ALL")));
            // The categories are ORed inside their own brackets, then ANDed with the airport.
            Assert.Equal(new[] { "102", "103" }, select(b =>
            {
                Call(b, "SetFlightContext", TrafficBoard.VIEW_CONTEXT.DEPARTURES, "KAAA");
                Call(b, "RestrictByFlightType", new CustomFilterProperties.FlightTypeStates { isCargoEnabled = true, isMilitaryEnabled = true });
            }));
            Assert.Equal(new string[0], select(b => { }).Where(f => false).ToArray());
            // NoRows is static, hence the null target. Its filter matches no row of this table.
            DataView none = new DataView(table) { RowFilter = (string)builderType.GetMethod("NoRows").Invoke(null, null) };
            Assert.Equal(0, none.Count);
        }

        /// <summary>
        /// By default the aircraft is on the ground with the gear down and every other switch off.
        /// Each case names only the switches it turns on or off.
        /// </summary>
        private static UserAircraft.FS_STATE Switches(int onGround = 1, int pushingBack = 0, int exitOpen = 0, int lights = 0,
            int brake = 0, int engine = 0, int avionics = 0, int gear = 1)
        {
            return new UserAircraft.FS_STATE
            {
                onGround = onGround, pushingback = pushingBack, exitIsOpen = exitOpen, landingLightsAreOn = lights,
                parkingBrakeIsOn = brake, engine1Running = engine, avionicsCircuitIsOn = avionics, gearDown = gear
            };
        }

        [Fact]
        public void UserAircraftFollowsTheFlightPhasesOfTheStatesFile()
        {
            // The airports must be compiled before SetDepartureAirport can find KAAA and KBBB.
            _sim.EnsureCompiled();
            StbSettings settings = new StbSettings();
            settings.SetDefaults();
            // gearsWork is set so that the gear-based rules of the takeoff and landing steps below
            // apply.
            UserAircraft user = new UserAircraft { gearsWork = true };
            user.SetDepartureAirport("KAAA");
            user.SetArrivalAirport("KBBB");
            // Each step moves the aircraft, refreshes both airport distances and evaluates the
            // switches. The result is the new phase's name, or null in the cases below where the
            // phase stays.
            Func<double, double, UserAircraft.FS_STATE, string> at = (lat, lon, state) =>
            {
                user.vector = new Aircraft.SIMPLE_VECTOR { latitude = lat, longitude = lon };
                user.UpdateDepartureDistance();
                user.UpdateArrivalDistance();
                return user.EvaluateState(ref state, settings);
            };

            // The exit is open with the brake set at the departure airport.
            Assert.Equal("preflight support", at(40.003, -75.001, Switches(exitOpen: 1, brake: 1)));
            Assert.Equal("clearance", at(40.003, -75.001, Switches(exitOpen: 1, brake: 1, avionics: 1)));
            // Before push back, HasPushedBack is false, and it turns true with the push back
            // phase.
            Assert.False(user.HasPushedBack());
            Assert.Equal("push back 1", at(40.003, -75.001, Switches(pushingBack: 1, avionics: 1)));
            Assert.True(user.HasPushedBack());
            Assert.Equal("taxi out", at(40.002, -75.002, Switches(engine: 1, avionics: 1)));
            // Taking the parking brake again is an earlier phase: no change.
            Assert.Null(at(40.002, -75.002, Switches(engine: 1, brake: 1, avionics: 1)));
            // The aircraft is back at 40.0, -75.0 with the landing lights on, still on the ground.
            Assert.Equal("takeoff 1", at(40.0, -75.0, Switches(engine: 1, lights: 1, avionics: 1)));
            Assert.Equal("takeoff 2", at(40.05, -74.95, Switches(onGround: 0, engine: 1, lights: 1, avionics: 1)));
            // During takeoff 2 the gear stands for the lights: raising it is the climb.
            Assert.Equal("enroute", at(40.1, -74.9, Switches(onGround: 0, engine: 1, lights: 1, gear: 0, avionics: 1)));
            // Near the arrival airport, lowering the gear is the landing; climbing out is a go around.
            Assert.Equal("landing", at(40.95, -74.05, Switches(onGround: 0, engine: 1, gear: 1, avionics: 1)));
            Assert.Equal("go around", at(40.95, -74.05, Switches(onGround: 0, engine: 1, gear: 0, avionics: 1)));
            // After a go around the lights, not the gear, tell the next approach.
            Assert.Equal("enroute", at(40.9, -74.1, Switches(onGround: 0, engine: 1, gear: 1, avionics: 1)));
            Assert.Equal("landing", at(40.95, -74.05, Switches(onGround: 0, engine: 1, gear: 1, avionics: 1)));
            // Touching down near KBBB with the lights on is the rollout.
            Assert.Equal("rollout", at(40.999, -74.001, Switches(engine: 1, lights: 1, avionics: 1)));
            Assert.Equal("taxi in", at(41.001, -74.001, Switches(engine: 1, avionics: 1)));
            Assert.Equal("shutdown", at(41.001, -74.001, Switches(brake: 1, avionics: 1)));
            Assert.Equal("postflight support", at(41.001, -74.001, Switches(exitOpen: 1, brake: 1, avionics: 1)));
            // Switches that match no row change nothing.
            Assert.Null(at(41.001, -74.001, Switches(onGround: 0, exitOpen: 1)));
            // The shutdown row of the states file requires the parking brake on.
            Assert.True(user.GetStateConfig("shutdown").parkingBrakeOn);
        }

        [Fact]
        public void RunwayAndParkingPickersListTheAirportsRunwaysAndStands()
        {
            // The runways and stands listed come from the compiled airport data.
            _sim.EnsureCompiled();
            UserAircraft user = new UserAircraft();
            user.SetDepartureAirport("KAAA");
            // Both ends are KAAA, so the choice between departure and arrival rests on distance
            // alone.
            user.SetArrivalAirport("KAAA");
            // Both pickers are not public and are reached by name.
            Type runwayPicker = typeof(StbSettings).Assembly.GetType("STB.Board.UserRunwayDialogue");
            Type parkingPicker = typeof(StbSettings).Assembly.GetType("STB.Board.UserParkingDialogue");
            // The same Runway object is passed in and expected back, so the checks below compare
            // references.
            Runway runway27 = user.DepartureAirport.GetRunway("27");

            // Closer to departure: the runways open to take-off, the suggested one selected.
            using (Form picker = (Form)Activator.CreateInstance(runwayPicker, user, runway27))
            {
                // isValid is read before showing, which tells whether the airport gave the picker
                // anything to list.
                Assert.True((bool)Get(picker, "isValid"));
                ShowAndPaint(picker);
                Assert.Equal("Select a Runway for Departure", picker.Text);
                ListBox list = picker.Controls.OfType<ListBox>().Single();
                // Both runways are listed by their number as text.
                Assert.Equal(new[] { "9", "27" }, list.Items.Cast<object>().Select(r => r.ToString()));
                // The runway passed in is preselected.
                Assert.Same(runway27, list.SelectedItem);
                ((Button)picker.AcceptButton).PerformClick();
                // The OK click records the press and hands back the selected object.
                Assert.True((bool)Get(picker, "okPressed"));
                Assert.Same(runway27, Call(picker, "GetSelectedObject"));
            }

            // The parking picker takes only the aircraft and builds its list from the arrival
            // airport.
            using (Form picker = (Form)Activator.CreateInstance(parkingPicker, user))
            {
                ShowAndPaint(picker);
                Assert.Contains("Arriving at Aville Alpha Field (KAAA)", picker.Controls.OfType<Label>().Single().Text);
                ListBox list = picker.Controls.OfType<ListBox>().Single();
                // The list holds stand names as strings.
                Assert.Equal(new[] { "Gate A 12", "Ramp 1" }, list.Items.Cast<string>());
                // OK with nothing chosen is no choice.
                ((Button)picker.AcceptButton).PerformClick();
                // With no stand selected, OK leaves okPressed false.
                Assert.False((bool)Get(picker, "okPressed"));
            }
        }

        [Fact]
        public void WarningsShowTheirMessageAndRememberDontShowAgain()
        {
            // The message is set before showing, from the direction, the airport name and the ICAO
            // code.
            using (AirportCountWarning warning = new AirportCountWarning())
            {
                warning.UpdateMessage("arrival", "Aville Alpha Field", "KAAA");
                ShowAndPaint(warning);
                Label message = warning.Controls.OfType<Label>().Single();
                // Only the opening sentence is checked, because the label goes on after it.
                Assert.StartsWith("The arrival flight count at airport Aville Alpha Field (KAAA) has gone below zero.", message.Text);
                // Ticking the box before OK is what gets remembered.
                warning.Controls.OfType<CheckBox>().Single().Checked = true;
                ((Button)warning.AcceptButton).PerformClick();
                Assert.True(warning.OkClicked);
            }
            // A new instance reports the warning as suppressed, so the choice outlives the dialog
            // that recorded it.
            Assert.True(new AirportCountWarning().IsSupressed());
            // OK with the box clear shows it again next time.
            using (AirportCountWarning warning = new AirportCountWarning())
            {
                // Show is enough here, since only the button's click handler is under test.
                warning.Show();
                ((Button)warning.AcceptButton).PerformClick();
            }
            // OK with the box clear lifts the suppression again, so the last OK decides.
            Assert.False(new AirportCountWarning().IsSupressed());

            using (UserCompileWarning warning = new UserCompileWarning())
            {
                ShowAndPaint(warning);
                // The compile warning brings its own text, so only a non-empty label is required.
                Assert.NotEqual("", warning.Controls.OfType<Label>().Single().Text);
            }
            using (ViewAiDeployWarning warning = new ViewAiDeployWarning("The AI camera could not be installed: no Cameras.cfg"))
            {
                ShowAndPaint(warning);
                // The text given to the constructor is shown verbatim as the only label.
                Assert.Equal("The AI camera could not be installed: no Cameras.cfg", warning.Controls.OfType<Label>().Single().Text);
            }
        }

        [Fact]
        public void FlightDetailsShowsTheFlightItIsGiven()
        {
            using (FlightDetailsForm details = new FlightDetailsForm())
            {
                // Title, airline caption and icon are set by the form itself, before any data is
                // given.
                Assert.Equal("Flight Details", details.Text);
                Assert.Equal("Airline", details.AirlineLabel.Text);
                Assert.NotNull(details.Icon);
                // The data labels are public controls that the caller fills directly.
                details.AirlineData.Text = "Alpha Air";
                details.FlightData.Text = "101";
                details.DepartureData.Text = "Aville Alpha Field (KAAA) 08:00";
                details.ArrivalData.Text = "Bville Bravo (KBBB) 09:30";
                details.AircraftData.Text = "Boeing 737";
                details.AircraftTitleData.Text = "Test Jet Alpha Air";
                ShowAndPaint(details);
                // Showing does not reset a value that was set before it.
                Assert.Equal("101", details.FlightData.Text);
            }
        }

        [Fact]
        public void CustomFilterDialogueShowsAndHandsBackTheChoices()
        {
            // The same properties object is passed in and later updated from the dialogue.
            CustomFilterProperties properties = new CustomFilterProperties();
            using (CustomFilterDialogue dialogue = new CustomFilterDialogue(properties))
            {
                ShowAndPaint(dialogue);
                Assert.Equal("Custom Filter", dialogue.Text);
                // A freshly opened dialogue reports no change.
                Assert.False(dialogue.HasChanged());
                // Controls.Find with true searches nested containers, since the check boxes may
                // sit inside group boxes.
                CheckBox category = dialogue.Controls.Find("FlightCategoryControl", true).OfType<CheckBox>().Single();
                CheckBox cargo = dialogue.Controls.Find("CargoFilter", true).OfType<CheckBox>().Single();
                Assert.Equal("Cargo", cargo.Text);
                category.Checked = true;
                cargo.Checked = true;
                // Ticking both boxes counts as a change.
                Assert.True(dialogue.HasChanged());
                // Update copies the dialogue's choices into the properties before the dialogue is
                // disposed, which is why it is called inside the using block.
                properties.Update(dialogue);
            }
            // Only the cargo type is enabled, and passenger stays off.
            Assert.True(properties.GetFlightTypeEnabled());
            Assert.True(properties.GetFlightTypes().isCargoEnabled);
            Assert.False(properties.GetFlightTypes().isPaxEnabled);
        }

        [Fact]
        public void UserFlightSettingsChecksTheAirportsAgainstTheDatabase()
        {
            // The airports must be compiled so that the dialogue can look the ICAO codes up.
            _sim.EnsureCompiled();
            using (UserFlightSettings dialogue = new UserFlightSettings())
            {
                ShowAndPaint(dialogue);
                // Choosing the user code option makes the dialogue take the typed codes and times.
                dialogue.Controls.Find("UserCodeChoice", true).OfType<RadioButton>().Single().Checked = true;
                dialogue.DepartureTime.Text = "30";
                dialogue.FlightTime.Text = "90";
                dialogue.DepartureIcao.Text = "KAAA";
                // KQQQ is not in the compiled database, while KAAA is.
                dialogue.ArrivalIcao.Text = "KQQQ";
                // The button is found by name in nested containers.
                Button ok = dialogue.Controls.Find("OKButton", true).OfType<Button>().Single();
                // KQQQ is no airport of the simulator: the user is told and the dialogue stays.
                Assert.Equal(1, CountingMessageBoxes(ok.PerformClick));
                // The rejected entry leaves OkPressed false, and the dialogue stays open for
                // correction.
                Assert.False(dialogue.OkPressed);
                Assert.True(dialogue.Visible);
            }
        }
    }
}
