/*
 * StandInSimulator builds a simulator install for the tests that need one: a temporary copy of the
 * stub simulator, the registry's AppPath, configuration files in the places FileHelper reports,
 * and a traffic BGL generated by a Python script. It runs MakeRwys and the airport database
 * compile on demand and keeps the compile's result. FSObjectsTests shares one such fixture across
 * its tests and covers MakeRwys, the compile and its reports, cache queries for runways, stands
 * and schedules, flight plans, SimConnect configuration files, aircraft settings, BGL section
 * parsing, and time and runway-code decoding. Compiles and dialogues run under a Windows Forms
 * synchronization context, with the message loop pumped until a callback sets a result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using FSObjects;
using STB.DeployableObjects;
using STB.Utilities;
using Xunit;

namespace STB.Tests
{
    // A copy of the stand-in simulator (stubs/sim) set up as the programs find it: the registry's
    // AppPath, fsx.cfg in the simulator's app-data folder, Scenery.cfg in the shared app-data
    // folder, the traffic BGL made from its listing; the working folder is the install folder out/.
    public sealed class StandInSimulator : IDisposable
    {
        private const string FsxKey = @"Software\Microsoft\Microsoft Games\Flight Simulator\10.0";
        /// <summary>
        /// A new temporary folder for each fixture instance, so each test class that uses the
        /// fixture gets its own simulator.
        /// </summary>
        public readonly string Sim = TestSupport.TempFolder();
        private readonly string _before = Environment.CurrentDirectory;
        private readonly string _sceneryCfg;
        /// <summary>
        /// Null until the first Compile made through EnsureCompiled, then the message that later
        /// calls re-check.
        /// </summary>
        private string _compileResult;

        public StandInSimulator()
        {
            string stubs = TestSupport.StubsFolder;
            TestSupport.CopyFolder(Path.Combine(stubs, "sim", "FSX"), Sim);
            // DeployerTests writes this same AppPath value, each time pointing it at its own copy.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                key.SetValue("AppPath", Sim);
            // FileHelper is asked for the app-data and scenery library paths after AppPath is set,
            // and their folders are created in case they are missing.
            string appData = FileHelper.Instance.GetSimAppDataFolder();
            Directory.CreateDirectory(appData);
            File.Copy(Path.Combine(stubs, "sim", "AppData", "fsx.cfg"), Path.Combine(appData, "fsx.cfg"), true);
            _sceneryCfg = FileHelper.Instance.GetSceneryLibraryPath();
            Directory.CreateDirectory(Path.GetDirectoryName(_sceneryCfg));
            File.Copy(Path.Combine(stubs, "sim", "ProgramData", "Microsoft", "FSX", "Scenery.cfg"), _sceneryCfg, true);
            // The stub's traffic.txt is the listing that the BGL is built from.
            WriteTraffic(File.ReadAllText(Path.Combine(Sim, "Addon Scenery", "Traffic", "traffic.txt")));
            // The working folder moves to out/, where Compile finds Utilities/MakeRwys.exe;
            // Dispose restores it.
            Environment.CurrentDirectory = Path.Combine(stubs, "..", "out");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _before;
            File.Delete(_sceneryCfg);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FsxKey))
                key.DeleteValue("AppPath", false);
        }

        // The traffic BGL of the scenery library's traffic entry, made by the stand-in tool.
        public void WriteTraffic(string listing)
        {
            string folder = Path.Combine(Sim, "Addon Scenery", "Traffic");
            Directory.CreateDirectory(Path.Combine(folder, "scenery"));
            // The listing is written into the traffic folder, and the script turns it into
            // scenery/traffic.bgl; a nonzero exit code fails the test.
            File.WriteAllText(Path.Combine(folder, "listing.txt"), listing);
            // With UseShellExecute false, python3 runs directly in the given working folder.
            using (Process p = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" listing.txt scenery/traffic.bgl", Path.Combine(TestSupport.StubsFolder, "make-traffic-bgl.py")))
                { WorkingDirectory = folder, UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        // Runs the UI's message loop until done() or a minute has passed.
        public static void Pump(Func<bool> done)
        {
            // TestSupport.Pump stops at the limit even if done() is still false, and the assert
            // then fails the test.
            TestSupport.Pump(done, 60);
            Assert.True(done(), "timed out");
        }

        // MakeRwys' files (as the stand-in writes them), then the airport database compile, as the
        // wizard runs it; answers CompilationEnded's message.
        public string Compile()
        {
            // MakeRwys runs only when its f5.csv output is missing, under mono from out/Utilities
            // with the simulator as its working folder.
            if (!File.Exists(Path.Combine(Sim, "f5.csv")))
            {
                using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.GetFullPath("Utilities/MakeRwys.exe") + "\"")
                    { WorkingDirectory = Sim, UseShellExecute = false }))
                    p.WaitForExit();
            }
            SynchronizationContext context = SynchronizationContext.Current;
            // The compile runs under a Windows Forms context so that Pump's message loop can drive
            // it; the previous context is restored in finally.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                string result = null;
                CompilationManager manager = new CompilationManager(true, false);
                manager.CompilationEnded += s => result = s;
                Assert.True(manager.Compile(null, null));
                // The compile shows its form while it runs; CompilationEnded sets result, and that
                // ends the pump.
                Assert.True(manager.Visible);
                Pump(() => result != null);
                return result;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        // The stand-in's airports compiled once for the query tests, the caches opened on them.
        public void EnsureCompiled()
        {
            // The compile runs once per fixture, and later calls only re-check its message.
            if (_compileResult == null)
                _compileResult = Compile();
            Assert.Equal(CompilationManager.SUCCESS_MESSAGE, _compileResult);
            // Closing and reopening puts the singleton caches on the compiled files, whatever
            // state an earlier test left them in.
            CacheManager.Instance.CloseCaches();
            CacheManager.Instance.OpenCaches(true, false);
        }
    }

    public class FSObjectsTests : IClassFixture<StandInSimulator>
    {
        private readonly StandInSimulator _sim;

        public FSObjectsTests(StandInSimulator sim)
        {
            _sim = sim;
        }

        // Runs a job with the UI's synchronisation context while a timer answers the dialogues
        // it opens: OK on the Make Runways warning, any message box closed.
        private static void WithDialoguesAnswered(Action job)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // A Windows Forms timer ticks only while a message loop runs, such as a modal
            // dialogue's or Pump's, which is when dialogues need answering.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (o, e) =>
            {
                // ToArray copies the open forms first, because closing one changes
                // Application.OpenForms while it is being walked.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form is MakeRunwaysWarning)
                        ((Button)form.AcceptButton).PerformClick();
                    else if (form.Modal)
                        form.Close();
                }
            };
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                // The timer is disposed before the context is restored, so it stops closing forms
                // before later tests run.
                timer.Dispose();
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        [Fact]
        public void MakeRunwaysInstallsAndRunsMakeRwysInTheSimulatorFolder()
        {
            // MakeRwys and its outputs are deleted so that Run has to install the program and
            // produce every file again.
            foreach (string file in new[] { "MakeRwys.exe", "runways.xml", "r5.csv", "g5.csv", "f5.csv" })
                File.Delete(Path.Combine(_sim.Sim, file));
            string result = null;
            WithDialoguesAnswered(() =>
            {
                // Run reports through the callback; Pump waits for it inside the wrapper, whose
                // timer accepts the warning.
                Assert.True(new MakeRunwaysManager().Run(null, null, s => result = s));
                StandInSimulator.Pump(() => result != null);
            });
            Assert.Equal(MakeRunwaysManager.SUCCESS_MESSAGE, result);
            Assert.True(File.Exists(Path.Combine(_sim.Sim, "MakeRwys.exe")));
            // KBBB's entry in runways.xml and the KAAA line at the start of r5.csv show that the
            // stub's airports were read.
            Assert.Contains("<ICAO id=\"KBBB\">", File.ReadAllText(Path.Combine(_sim.Sim, "runways.xml")));
            Assert.StartsWith("KAAA,0090,", File.ReadAllText(Path.Combine(_sim.Sim, "r5.csv")));
            Assert.True(File.Exists(Path.Combine(_sim.Sim, "f5.csv")));
        }

        [Fact]
        public void CompileBuildsTheAirportDatabaseFromTheSimulatorsFiles()
        {
            // Compiles directly rather than through EnsureCompiled, so the build itself is what is
            // tested.
            Assert.Equal(CompilationManager.SUCCESS_MESSAGE, _sim.Compile());
            foreach (string file in new[] { "Airports.bin", "Index.bin", "FlightPlans.bin", "Parking.bin" })
                Assert.True(File.Exists(FileHelper.Instance.GetStbAppDataFile(file)), file);
            // The traffic names an airport and an aircraft that the simulator lacks.
            Assert.Equal(new[] { "KZZZ" }, File.ReadAllLines(FileHelper.Instance.GetStbAppDataFile("traffic.bgl.MissingAirports.txt")));
            Assert.Equal(new[] { "Test Missing Liner" }, File.ReadAllLines(FileHelper.Instance.GetStbAppDataFile("traffic.bgl.MissingAircraft.txt")));
        }

        [Fact]
        public void CompileRefusesWithoutMakeRwysFiles()
        {
            // Compiling first makes sure f5.csv exists before it is moved away.
            _sim.Compile();
            string f5 = Path.Combine(_sim.Sim, "f5.csv");
            File.Move(f5, f5 + ".away");
            try
            {
                // The refusal is returned at once, and the wrapper's timer closes any message box
                // it raises.
                WithDialoguesAnswered(() => Assert.False(new CompilationManager(true, false).Compile(null, null)));
            }
            finally
            {
                // Moved back in finally so the fixture's later compiles find it.
                File.Move(f5 + ".away", f5);
            }
        }

        [Fact]
        public void CachesAnswerRunwaysAndStandsOfACompiledAirport()
        {
            _sim.EnsureCompiled();
            Airport kaaa = CacheManager.Instance.airports.Get("KAAA", true);
            Assert.Equal("Aville Alpha Field", kaaa.description);
            // Runways are expected in the order the airport returns them.
            Assert.Equal(new[] { "9", "27", "18L" }, kaaa.GetAllRunways().Select(r => r.designation));
            Assert.True(kaaa.GetRunway("18L").isClosedToTakeOff);
            Assert.Equal(270.0, kaaa.GetRunway("27").orientation);
            // Descending order puts Ramp 1 before Gate A 12.
            Assert.Equal(new[] { "Ramp 1", "Gate A 12" }, kaaa.GetAllParking().OrderByDescending(n => n));
            Assert.Equal(40.003, kaaa.GetParking("Gate A 12").latitude);
            Assert.Equal(-75.001, kaaa.GetParking("Gate A 12").longitude);
            // The city goes before the name, a closing "Intl" is dropped.
            Assert.Equal("Bville Bravo ", CacheManager.Instance.airports.Get("KBBB", true).description);
        }

        [Fact]
        public void CachesAnswerTheScheduledFlightsOfACompiledAirport()
        {
            _sim.EnsureCompiled();
            Airport kaaa = CacheManager.Instance.airports.Get("KAAA", true);
            // Midnight zulu of a sim day; the board's window is the next day.
            FsTime.SIM_TIME now = new FsTime.SIM_TIME { absoluteTime = 864000 };
            // 864000 is ten times 86400 seconds; the window runs 86399 seconds from there, one day
            // less a second.
            Flights.PREDICTED_FLIGHT_TIMERS window = new Flights.PREDICTED_FLIGHT_TIMERS { bglStart = 864000, bglEnd = 864000 + 86399 };
            Sliders.TRAFFIC sliders = new Sliders.TRAFFIC(100);
            // ToDictionary throws on a duplicate key, so each flight number may appear only once
            // per direction.
            var flights = kaaa.GetPlannedFlights(ref now, ref window, ref sliders, 0)
                .ToDictionary(f => f.flightPlan.flightNumber + (f.isDeparture ? " dep" : " arr"));
            Assert.Equal(new[] { "101 dep", "102 arr", "201 arr", "202 dep" }, flights.Keys.OrderBy(k => k));
            FlightSchedule.BOARD_DATA to = flights["101 dep"];
            Assert.Equal("N101AA", to.tailReg);
            Assert.Equal("KBBB", to.flightPlan.remoteAirport);
            // Flight 101 leaves at 8:00 and arrives at 9:30, counted in seconds into the day.
            Assert.Equal(8 * 3600, to.departureClock.daySeconds);
            Assert.Equal(9 * 3600 + 30 * 60, to.arrivalClock.daySeconds);
            Assert.Equal("Boeing 737", to.flightPlan.aircraftType);
            // An arrival entry still carries a departure clock: 7:15 for flight 201.
            Assert.Equal(7 * 3600 + 15 * 60, flights["201 arr"].departureClock.daySeconds);
        }

        [Fact]
        public void FlightPlannerWritesAPlanAndClearsOldPlans()
        {
            _sim.EnsureCompiled();
            FlightPlanner planner = new FlightPlanner(CacheManager.Instance.airports.Get("KAAA", true),
                CacheManager.Instance.airports.Get("KBBB", true), (ushort)25000);
            // The plan file for id 7, which ClearPlans must then remove.
            string path = FlightPlanner.FormatFlightPlanPath(7);
            planner.CreateXmlPlan(path);
            string plan = File.ReadAllText(path);
            Assert.Contains("<DepartureID>KAAA</DepartureID>", plan);
            Assert.Contains("<DestinationID>KBBB</DestinationID>", plan);
            FlightPlanner.ClearPlans();
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void SimConnectClientConfigReadsAndSavesSimConnectCfg()
        {
            string cfg = FileHelper.GetGlobalSimConnectPath();
            // The global SimConnect.cfg is written for the test and deleted in finally.
            File.WriteAllText(cfg, "[SimConnect]\nProtocol=IPv4\nAddress=simpc\nPort=500\n");
            try
            {
                SimConnectClientConfig config = new SimConnectClientConfig();
                // Load returns false here even though the address is read.
                Assert.False(config.Load());
                Assert.Equal("simpc", config.simComputerName);
                // SetPort returns non-null for port 0 and null for 2025, and Save then writes the
                // 2025.
                Assert.NotNull(config.SetPort(new TextBox { Text = "0" }));
                Assert.Null(config.SetPort(new TextBox { Text = "2025" }));
                Assert.True(config.Save());
                // Save keeps the section, protocol and address lines in order and changes only the
                // port.
                Assert.Equal(new[] { "[SimConnect]", "Protocol=IPv4", "Address=simpc", "Port=2025" }, File.ReadAllLines(cfg));
            }
            finally
            {
                File.Delete(cfg);
            }
        }

        [Fact]
        public void SimConnectServerConfigAddsAndEditsTheGlobalEntry()
        {
            string folder = TestSupport.TempFolder();
            // A minimal simconnect.xml with only a local-scope entry, so no global entry exists
            // yet.
            File.WriteAllText(Path.Combine(folder, "simconnect.xml"),
                "<?xml version=\"1.0\"?><SimBase.Document Type=\"SimConnect\" version=\"1,0\"><SimConnect.Comm>" +
                "<Protocol>Auto</Protocol><Scope>local</Scope></SimConnect.Comm></SimBase.Document>");
            SimConnectServerConfig config = new SimConnectServerConfig(folder, "simconnect.xml");
            string error = null;
            Assert.True(config.Load(ref error));
            Assert.False(config.ContainsGlobal());
            Assert.True(config.AddGlobal());
            config.SetSimComputerName(new Label { Text = "192.168.1.9" });
            Assert.True(config.Save());

            SimConnectServerConfig reread = new SimConnectServerConfig(folder, "simconnect.xml");
            // Port 2024 is never set here, so it comes from the entry AddGlobal wrote; the second
            // instance is queried without calling Load.
            Assert.Equal("2024", reread.GetPort());
            Assert.True(reread.ContainsGlobal());
            Label address = new Label();
            reread.InitialiseSimComputerWidget(address);
            Assert.Equal("192.168.1.9", address.Text);
        }

        [Fact]
        public void AircraftSettingsComeFromTheAppDataCopyElseTheShippedFile()
        {
            string own = FileHelper.Instance.GetStbAppDataFile(Aircraft.AIRCRAFT_FILE);
            var settings = new System.Collections.Generic.Dictionary<string, Aircraft.CONFIGURATION_DATA>();
            // With no app-data copy, the shipped file is read.
            File.Delete(own);
            Aircraft.LoadAircraftData(settings);
            Assert.Equal(35000, settings["Boeing 737-800 Paint1"].cruiseAltitude);

            // A copy with a comment line and one entry; reloading the same dictionary must leave
            // only that entry, so the earlier contents go and the comment is skipped.
            File.WriteAllText(own, "# mine\nTest Jet Alpha Air,Alpha 737,2,,460\n");
            try
            {
                Aircraft.LoadAircraftData(settings);
                Aircraft.CONFIGURATION_DATA jet = Assert.Single(settings).Value;
                Assert.Equal("Alpha 737", jet.name);
                // With one field of the line left empty, cruiseAltitude comes out 0 and
                // cruiseSpeed takes the 460.
                Assert.Equal(0, jet.cruiseAltitude);
                Assert.Equal(460, jet.cruiseSpeed);
            }
            finally
            {
                File.Delete(own);
            }
        }

        // The sections of a traffic BGL: its type comes from the section descriptors.
        [Fact]
        public void TrafficBglsTellTheirKindFromTheirSections()
        {
            string bgl = Path.Combine(_sim.Sim, "Addon Scenery", "Traffic", "scenery", "traffic.bgl");
            string folder = TestSupport.TempFolder();
            byte[] bytes = File.ReadAllBytes(bgl);
            // Each read clones the bytes, applies one patch and parses a copy under a new file
            // name, so patches never add up.
            Func<Action<byte[]>, TrafficBgl> read = patch =>
            {
                byte[] b = (byte[])bytes.Clone();
                patch(b);
                string copy = Path.Combine(folder, Guid.NewGuid() + ".bgl");
                File.WriteAllBytes(copy, b);
                TrafficBgl t = new TrafficBgl(copy);
                t.Initialise();
                return t;
            };
            TrafficBgl fsx = read(b => { });
            Assert.Equal(TrafficBgl.BGL_TYPE.TRAFFIC, fsx.BglType);
            Assert.Equal(TrafficBgl.TRAFFIC_TYPE.FSX_P3D, fsx.trafficType);
            Assert.Equal(TrafficBgl.SIM_TRAFFIC_TYPE.AIRCRAFT, fsx.SimTrafficType);
            // The second descriptor's type (at 172 + 20 + 12) made an FS9 flight-plan section.
            Assert.Equal(TrafficBgl.TRAFFIC_TYPE.FS9, read(b => b[204] = 3).trafficType);
            // No flight-plan section at all.
            Assert.Throws<ArgumentException>(() => read(b => b[204] = 7));
            // Zeroing byte 2 leaves a BGL that is no longer a traffic one.
            Assert.Equal(TrafficBgl.BGL_TYPE.OTHER_SCENERY, read(b => b[2] = 0).BglType);
            // The lambda captures the variable, so from here each clone is of an empty array and
            // the copy is an empty file.
            bytes = new byte[0];
            Assert.Equal(TrafficBgl.BGL_TYPE.NOT_BGL, read(b => { }).BglType);
        }

        [Fact]
        public void RepeatPeriodsScaleTimesToMinutes()
        {
            // FSX times are 1/65536ths of the repeat period, FS9 times 1/8192ths.
            Assert.Equal(480, new FsScaledTime(6, 21846, false).ToStbScaleValue());
            // 4096 is half of 8192 on the FS9 scale, and 32768 is half of 65536 on the FSX one.
            Assert.Equal(60, new FsScaledTime(1, 4096, true).ToStbScaleValue());
            Assert.Equal(30, new FsScaledTime(0, 32768, false).ToStbScaleValue());
            // A weekly time counts from the start of the plan week.
            Assert.Equal(1440 + 600, new FsScaledTime(7, (ushort)Math.Ceiling(2040 * 65536 / 10080.0), false).ToStbScaleValue());
        }

        [Fact]
        public void RunwayCodesDecodeToDesignators()
        {
            // Per these asserts, the last digit picks the side (0 none, 1 L, 3 C) and a leading
            // zero is dropped.
            Assert.Equal("9", Runway.DecodeDesignator("090"));
            Assert.Equal("27L", Runway.DecodeDesignator("271"));
            Assert.Equal("4C", Runway.DecodeDesignator("43"));
            Assert.Equal("N-S", Runway.DecodeDesignator("370"));
            // Four digits, or a last digit of 5, are rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => Runway.DecodeDesignator("2711"));
            Assert.Throws<ArgumentException>(() => Runway.DecodeDesignator("275"));
        }
    }
}
