/*
 * Builds the simulator's airport database in one run: an aircraft compiler is run first, then
 * airports are read from an XML file, then parking and runway rows from two CSV files are attached
 * to them, and then flight plans are read from every active traffic BGL in the scenery library.
 * All stages share the _compiledAirports dictionary, keyed by ICAO code, so the airports must be
 * loaded before anything is attached to them. At the end, SaveAirports splits each airport across
 * three backing stores: airports, parking and flight plans. Progress and trace output go out
 * through events, which are also forwarded to the aircraft compiler and to each BGL reader. Any
 * failure in Compile deletes all three stores and is raised again as a single StbUserException.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using STB.Utilities;
using STB.Messages;
using STB.Simulator;

namespace FSObjects
{
    /// <summary>
    /// Every Compile call rebuilds all per-run state from nothing. Callers should subscribe to the
    /// events before calling Compile, because the sub-compilers and BGL readers take a copy of the
    /// handler lists at the moment they are wired.
    /// </summary>
    public sealed class AirportCompiler
    {
        /// <summary>
        /// Each file name is resolved against the simulator folder by FileHelper.GetSimFile. If a
        /// file is missing, its loader throws IOException, and that stops the compile through
        /// Compile's catch.
        /// </summary>
        private const string FS_AIRPORTS_DATA_FILE = "runways.xml";
        private const string FS_PARKING_DATA_FILE = "g5.csv";
        private const string FS_RUNWAY_DATA_FILE = "r5.csv";
        /// <summary>
        /// ReadAirportXml removes this three-character suffix from the airport name before it joins
        /// the city and the name, then appends it again so that it stays at the end of the combined
        /// text.
        /// </summary>
        private const string ABANDONED_AIRPORT_SIGIL = " AB";

        public const string ALL_AIRPORTS_CODE = "_ALL";

        // Progress Reporting
        public event CompilationManager.IntEventHandler ReportProgress;
        public event CompilationManager.StringEventHandler ReportTraceMsg;
        public event CompilationManager.StringEventHandler ReportException;
        public event CompilationManager.StringEventHandler SetProgressMessage;
        /// <summary>
        /// Loaders call ResetProgress with a new maximum, usually a file length in bytes or a count
        /// of airports, and then raise ReportProgress with values inside that range.
        /// </summary>
        public event CompilationManager.IntEventHandler ResetProgress;
        public event CompilationManager.StringEventHandler ReportUserMsg;

        /// <summary>
        /// This method does nothing but resolve the empty event handlers specific to this 
        /// class.  The predefined handlers are excluded because they are established by
        /// the ConfigureSlaveEventHandlers() methods.
        /// </summary>
        /// <param name="s"></param>
        private void donothing(string s){}
        private void donothing(int i){}

        /// <summary>
        /// Wire up the dummy handlers.
        /// </summary>
        private void ConfigureLocalEventHandlers()
        {
            // The no-op subscriptions give these events a non-null invocation list, so the code
            // below can raise them directly, without null checks, even when no outside listener is
            // attached.
            ReportProgress += new CompilationManager.IntEventHandler(donothing);
            ReportTraceMsg += new CompilationManager.StringEventHandler(donothing);
            ReportException += new CompilationManager.StringEventHandler(donothing);
            SetProgressMessage += new CompilationManager.StringEventHandler(donothing);
            ResetProgress += new CompilationManager.IntEventHandler(donothing);
        }

        // The list of non-traffic BGLs in the simulation.
        private List<string> _nonTrafficFiles;

        // Whether we are being invoked by the wizard.
        private bool _invokedByWizard; 

        /// <summary>
        /// Filled only by LoadAirports. Parking, runways and flight plans are attached by looking
        /// up codes here, and the dictionary is emptied at the start of each compile.
        /// </summary>
        private Dictionary<string, Airport> _compiledAirports = new Dictionary<string, Airport>();
        /// <summary>
        /// The three agents own separate backing stores. They are deleted together at the start of
        /// a run and again after a failure, and SaveAirports opens and closes them together.
        /// </summary>
        private LocalAirportCache _airportCache = new LocalAirportCache();
        private LocalParkingAgent _parkingAgent = new LocalParkingAgent();
        private LocalFlightPlanAgent _fpAgent = new LocalFlightPlanAgent();
        /// <summary>
        /// Assigned in LoadAircraft. It must be set before LoadFlightPlans passes it to each
        /// traffic BGL's loader.
        /// </summary>
        private AircraftCompiler _aircraftCompiler = null;

        /// <summary>
        /// Assigned only at the start of Compile, so the other methods depend on Compile being the
        /// entry point.
        /// </summary>
        private FileHelper _fileHelper = null;
        /// <summary>
        /// When this is true and tracing is active, the airport schedules are written to text files
        /// before the save.
        /// </summary>
        private bool _traceSchedule = false;

        public AirportCompiler(bool invokedByAssistant, bool traceSchedule)
        {
            // Wired first, so the events can be raised even when the caller subscribes to nothing.
            ConfigureLocalEventHandlers();
            _invokedByWizard = invokedByAssistant;
            _traceSchedule = traceSchedule;
        }
        
        public void Compile()
        {
            _fileHelper = FileHelper.Instance;
            if (TraceLog.isActive) TraceLog.Write("AirportCompiler.Compile(): FileHelperFactory vended type: " + _fileHelper.ToString());  
              
            try
            {
                // Any exception from the steps ends up in the catch below. That includes the
                // IOException and InvalidDataException thrown by the loaders and a duplicate-key
                // ArgumentException from LoadAirports.
                PerformCompileSteps();
            }
            catch (Exception e)
            {
                if (TraceLog.isActive) ReportTraceMsg("AirportCompiler.Compile(): Handing Exception");
                // All three stores are deleted so that no store is left partly rebuilt or out of
                // step with the other two.
                _airportCache.DeleteBackingStore();
                _parkingAgent.DeleteBackingStore();
                _fpAgent.DeleteBackingStore();
                string[] args = new string[] { 
                    Language.GetNLSText(Language.STRING_KEYS.ExceptionReportHeader), e.Message, e.StackTrace};
                string msg = Language.GetNLSText(Language.STRING_KEYS.EXCEPTION_WHILE_COMPILING_AIRPORTS, args);
                // The caller gets one StbUserException whose localised text carries the original
                // exception's message and stack trace.
                throw new StbUserException(msg);
            }
            // Reached only when the steps finish without throwing. A false result from
            // SaveAirports, which catches its own errors, still reaches this line.
            GC.Collect();
        }

        private void PerformCompileSteps()
        {
            // The in-memory cache, the three stores and the dictionary are all cleared, so a
            // second call to Compile starts empty and never merges with an earlier run.
            _airportCache.ClearCache(); 
            _airportCache.DeleteBackingStore();
            _parkingAgent.DeleteBackingStore();
            _fpAgent.DeleteBackingStore();
            _compiledAirports.Clear();

            // The order is required. Aircraft come first because flight plans are loaded against
            // _aircraftCompiler. Airports must come before parking, runways and flight plans,
            // because rows for codes not yet in _compiledAirports are only traced and then
            // dropped.
            LoadAircraft();
            LoadAirports();
            LoadParking();
            LoadRunways();
            LoadFlightPlans();
            if (TraceLog.isActive)
            {
                ReportTraceMsg(String.Format(
                    "AirportCompiler.PerformCompileSteps() Loaded {0} flight plans.", FlightPlanCounter.value));
                // This must run before SaveAirports, which clears each airport's flight plans as
                // soon as they have been handed to the flight plan agent.
                if (_traceSchedule) DocumentAirportSchedules();
            }
            
            // A false result means SaveAirports has already shown an error dialog. In that case
            // the finished message is simply not set.
            bool result = SaveAirports();
            if (result)
            {
                SetProgressMessage("Finished Airport Compilation");
            }
        }

        /// <summary>
        /// Sends one traffic BGL to the matching loader. Aircraft schedules are added to
        /// _compiledAirports through the airport's LoadAirportFlightPlan; boat schedules are traced
        /// and skipped.
        /// </summary>
        private void LoadFlightPlans(TrafficBgl trafficBgl)
        {
            switch (trafficBgl.trafficType)
            {
                // FS9 files are loaded without any check of SimTrafficType.
                case TrafficBgl.TRAFFIC_TYPE.FS9:
                    trafficBgl.LoadAirportFlightPlan(_compiledAirports, _aircraftCompiler);
                    break;
                case TrafficBgl.TRAFFIC_TYPE.FSX_P3D:
                    switch (trafficBgl.SimTrafficType)
                    {
                        case TrafficBgl.SIM_TRAFFIC_TYPE.AIRCRAFT:
                            trafficBgl.LoadAirportFlightPlan(_compiledAirports, _aircraftCompiler);
                            break;

                        case TrafficBgl.SIM_TRAFFIC_TYPE.BOATS:
                            if (TraceLog.isActive)
                            {
                                string msg = String.Format(
                                    "AirportCompiler.LoadFlightPlans(): BGL File {0} is a boat traffic schedule and will not be processed.", 
                                        trafficBgl.FilePath);
                                ReportTraceMsg(msg);
                            }
                            break;

                        // Any SimTrafficType other than aircraft or boats is skipped, and no trace
                        // message is written for it.
                        default:
                            break;
                    }
                    break;
                default:
                    // An unknown traffic type throws here. LoadFlightPlansFromBGLsInPath wraps the
                    // exception in an InvalidDataException that names the file and the scenery
                    // entry, and that ends the whole compile.
                    throw new ArgumentException(String.Format("Invalid Traffic Type Value {0} for BGL file {1}.", trafficBgl.trafficType, trafficBgl.FilePath));
            }
        }

        /// <summary>
        /// Shows a localised "loading flights" message with the BGL's file name and scenery
        /// description, then resets the progress range to the file's length in bytes.
        /// </summary>
        private void ConfigureProgressReporterForTraffic(string path, string description)
        {
            string[] args = new string[] { Path.GetFileName(path), description };
            string statusMsg = Language.GetNLSText(Language.STRING_KEYS.LOADING_FLIGHTS, args);
            SetProgressMessage(statusMsg);

            FileInfo fi = new FileInfo(path);
            long rawSize = fi.Length;  // the cast truncates leaving an int that is safe for everywhere but Times Square.
            int resetValue = (int)rawSize;
            // A zero-length file would give a progress maximum of 0. Forcing it to 1 keeps the
            // range non-empty: a 0-byte file resets to 1, and a 4096-byte file resets to 4096.
            if (resetValue == 0) resetValue = 1;
            ResetProgress(resetValue);
        }

        /// <summary>
        /// Writes every compiled airport to the three stores and returns false if anything other
        /// than an out-of-memory error happens. Errors are shown as dialogs here instead of being
        /// thrown to Compile.
        /// </summary>
        private bool SaveAirports()
        {
            bool result = true;
            SetProgressMessage("Saving Updated Airports Database");
            // The progress range is set to the airport count, and the loop reports -1 once for
            // each airport.
            ResetProgress(_compiledAirports.Count);
            try
            {
                // All three stores are opened before any write. If one of them fails to open, the
                // outer catch reports it, and the finally block still closes all three.
                _airportCache.OpenBackingStoreForWriting();
                _parkingAgent.OpenBackingStoreForWriting();
                _fpAgent.OpenBackingStoreForWriting();

                foreach (var pair in _compiledAirports)
                {
                    Airport airport = pair.Value;
                    
                    if (TraceLog.isActive) ReportTraceMsg("FSObjects.AirportCompiler.SaveAirports(): Saving airport" + airport.ToString());
                 
                    try
                    {
                        // Flight plans and parking are saved through their own agents and then
                        // cleared from the Airport. The Airport itself is written to the cache
                        // only after both lists have been emptied.
                        airport.SaveFlightPlan(_fpAgent);
                        airport.ClearFlightPlans();
                        airport.SaveParking(_parkingAgent);
                        airport.ClearParking();
                        _airportCache.WriteToBackingStore(airport.icaoCode, airport);
                    }
                    catch (System.OutOfMemoryException memEx)
                    {
                        // An out-of-memory error costs only this airport: a dialog is shown and
                        // the loop carries on with the next airport, still reporting progress for
                        // this one.
                        Language.Dialogue(String.Format(
                            "FSObjects.AirportCompiler.SaveAirports: Airport {0} has too many flights to be saved in the airport database.  Exception details:\n\n{1}",
                                airport, memEx));
                    }
                    catch (Exception e)
                    {
                        Language.Dialogue(String.Format(
                            "FSObjects.AirportCompiler.SaveAirports: The following exception occurred while processing airport {0}:\n\n{1}", airport, e));
                        // Any other error is shown here and rethrown. The outer catch then shows a
                        // second dialog that includes the store path and index, and the method
                        // returns false.
                        throw e;
                    }
                    ReportProgress(-1);
                }
            }
            catch (Exception e)
            {
                string[] args = new string[] { e.ToString(), 
                    Language.GetNLSText(Language.STRING_KEYS.IOExceptionReportHeader),
                    _airportCache.primaryBackingStorePath, _airportCache.primaryBackingStoreIndex };
                Language.Dialogue(Language.STRING_KEYS.EXECEPTION_WRITING_AIRPORT_FILES, args);
                result = false;
            }
            finally
            {
                // These closes are in finally, so they run on success and on failure alike, and no
                // store stays open whatever happened inside the loop.
                _airportCache.CloseBackingStoreForWriting();
                _parkingAgent.CloseBackingStoreForWriting();
                _fpAgent.CloseBackingStoreForWriting();
            }
            return result;
        }

        /// <summary>
        /// Sets the status text and resets the progress range to the file length. Unlike
        /// ConfigureProgressReporterForTraffic, this method lets a zero-length file reset the range
        /// to 0.
        /// </summary>
        private void InitialiseProgressBar(string msg, string path)
        {
            SetProgressMessage(msg);
            FileInfo fi = new FileInfo(path);
            long rawSize = fi.Length;  // the cast truncates leaving an int that is safe for everywhere but Times Square.
            int resetVal = (int)rawSize;
            ResetProgress(resetVal);
        }

        /// <summary>
        /// Reads the runway CSV in a single pass and groups rows by their first field, the airport
        /// code. Each group is handed to the matching compiled airport as a list of Runway objects.
        /// </summary>
        private void LoadRunways()
        {
            string fsDataFile = _fileHelper.GetSimFile(FS_RUNWAY_DATA_FILE);
            if (!File.Exists(fsDataFile))
            {
                string[] args = new string[] { fsDataFile };
                throw new IOException(Language.GetNLSText(Language.STRING_KEYS.NO_RUNWAY_FILE, args));
            }
            if (TraceLog.isActive) ReportTraceMsg(String.Format(
                "AirportCompiler.LoadRunways(): Loading FS Runway Data {0}", fsDataFile));

            string[] args2 = new string[] { Path.GetFileName(fsDataFile) };
            string progMsg = Language.GetNLSText(Language.STRING_KEYS.LOADING_RUNWAY_DATA, args2);       
            InitialiseProgressBar(progMsg, fsDataFile);

            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                fs = new FileStream(fsDataFile, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, Encoding.Default);         //OK text CIFP
                // The first line is used only to seed currentAirport with its first field, so the
                // file must contain at least one line.
                string line = sr.ReadLine();                         // Discard header row.
                string[] token = line.Split(new char[] { ',' });
                string currentAirport = token[0];

                // Because we are aggregating data, Simulator always works with a copy of 
                // the runway data, so we don't need to do anything special to enable it 
                // to be sorted without loss.
                fs.Seek(0, SeekOrigin.Begin);
                // Seeking the FileStream back to 0 is not enough on its own, because StreamReader
                // still holds buffered text. Discarding that buffer makes the next ReadLine start
                // again at byte 0, so the first line is also parsed in the loop as a Runway row.
                sr.DiscardBufferedData();
                List<Runway> runways = new List<Runway>();
                while ((line = sr.ReadLine()) != null)
                {
                    // fs.Position counts the bytes StreamReader has pulled into its buffer, not
                    // the bytes ReadLine has used. Progress therefore moves in buffer-sized jumps
                    // and can reach the file length before the last lines are parsed.
                    int filePosition = (int)fs.Position;
                    ReportProgress(filePosition);
                    token = line.Split(new char[] { ',' });
                    string thisAirport = token[0];
                    // Rows must be grouped by code. With codes AAAA, AAAA, BBBB, the change to
                    // BBBB sends two runways to AAAA. If rows for one airport are split by another
                    // code, that airport receives two separate AddRunways calls.
                    if (thisAirport != currentAirport)
                    {
                        AddRunwaysToAirport(currentAirport, runways);
                        currentAirport = thisAirport;
                        runways = new List<Runway>();
                    }
                    // The whole token array goes to the Runway constructor, so the column layout
                    // is handled there.
                    Runway rwy = new Runway(token);
                    runways.Add(rwy);
                }
                // The loop flushes a group only when the code changes, so the last group needs
                // this explicit flush.
                AddRunwaysToAirport(currentAirport, runways);
            }
            finally
            {
                if (sr != null) sr.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Reads the parking CSV the same way as LoadRunways: rows are grouped by airport code and
        /// become dictionaries keyed by a formatted gate name. Blank lines are skipped, and a row
        /// with too few fields stops the compile.
        /// </summary>
        private void LoadParking()
        {
            string fsDataFile = _fileHelper.GetSimFile(FS_PARKING_DATA_FILE); 
            if (!File.Exists(fsDataFile))
            {
                string[] args = new string[] { fsDataFile };
                throw new IOException(Language.GetNLSText(Language.STRING_KEYS.NO_PARKING_FILE, args));
            }
            if (TraceLog.isActive) ReportTraceMsg(String.Format(
                "AirportCompiler.LoadParking(): Loading FS Parking Data {0}", fsDataFile));

            string[] args2 = new string[] { Path.GetFileName(fsDataFile) };
            string progMsg = Language.GetNLSText(Language.STRING_KEYS.LOADING_PARKING_DATA, args2);      
            InitialiseProgressBar(progMsg, fsDataFile);
    
            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                fs = new FileStream(fsDataFile, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, Encoding.Default);  //OK text CIFP
                string line = sr.ReadLine();  //Header line
                string[] tokens = line.Split(new char[] { ',' });  
                string currentAirport = tokens[0];

                // Because we are aggregating data, Simulator always works with a copy of 
                // the parking data, so we don't need to do anything special to enable it 
                // to be sorted without loss.
                fs.Seek(0, SeekOrigin.Begin);
                sr.DiscardBufferedData();
                Dictionary<string, Parking> parkingSpots = new Dictionary<string, Parking>();
                int lineNo = 0;
                while ((line = sr.ReadLine()) != null)
                {
                    lineNo++;
                    int filePosition = (int)fs.Position;
                    ReportProgress(filePosition);
                    tokens = line.Split(new char[] { ',' });
                    // A blank line splits into a single empty token and is skipped here, but it
                    // still counts towards lineNo.
                    if (tokens.Length == 1) continue;

                    const int ALL_GATES = 0;
                    const int GATE_DESIGNATION = 2;
                    const int LONGITUDE = 3;
                    const int LATITUDE = 4;

                    // Each row needs at least five fields, indices 0 to 4. A shorter row throws
                    // InvalidDataException with the file name, line number, row text and field
                    // count.
                    if (tokens.Length < LATITUDE + 1)
                    {
                        string msg = String.Format(
                            "AirportCompiler.LoadParking(): The following entry from {0} line {1} is invalid:\n{2} {3}",
                                FS_PARKING_DATA_FILE, lineNo, line, tokens.Length);
                        throw new InvalidDataException(msg);
                    }

                    // normalise the two ditto tokens we need to process.
                    string prefix = NormaliseParkingPrefix(tokens[1]);

                    string designation = tokens[GATE_DESIGNATION];
                    string longitude = tokens[LONGITUDE];
                    string latitude = tokens[LATITUDE];
                    // The type is taken from the raw token, while the prefix uses the trimmed one.
                    // For example, "Pk3" gives prefix "3" and type 'R'; "Park" gives null and 'R';
                    // "A" gives "A" and 'G'.
                    char type = NormaliseParkingType(tokens[1]);

                    string thisAirport = tokens[ALL_GATES];
                    // Same consecutive-code grouping as in LoadRunways. A change of code flushes
                    // the current dictionary to the previous airport.
                    if (thisAirport != currentAirport)
                    {
                        AddParkingToAirport(currentAirport, parkingSpots);
                        currentAirport = thisAirport;
                        parkingSpots = new Dictionary<string, Parking>();
                    }

                    if (type != 'Z')  // Skip the occasional problem that have entries of the form Park,0," ",--,29.9709649658203, but the scenery designers put anyway.
                    {
                        // Examples with designation 12: a Pk3 row becomes "3 Ramp 12", a Park row
                        // becomes "Ramp 12", a row with prefix A becomes "Gate A 12", and an empty
                        // prefix becomes "Gate 12".
                        Parking parkingSpot = new Parking(longitude, latitude);
                        string gateName = FormatGateName(type, designation, prefix);
                        // When a gate name repeats inside one airport group, the later row's
                        // position wins. The earlier entry is removed first, which also keeps
                        // Dictionary.Add from throwing on the duplicate key.
                        if (parkingSpots.ContainsKey(gateName))
                        {
                            parkingSpots.Remove(gateName);
                            if(TraceLog.isActive) ReportTraceMsg(String.Format(
                                "LoadParking(): Parking {0} at airport {1} is duplicated.", designation, currentAirport));
                        }
                        parkingSpots.Add(gateName, parkingSpot);
                    }
                }

                // Flushes the last airport group, which the loop never reaches a code change for.
                AddParkingToAirport(currentAirport, parkingSpots);
            }
            finally
            {
                if (sr != null) sr.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Builds the dictionary key and display name for a parking spot. Type 'G' gives "Gate
        /// [prefix] designation". The second branch gives "Ramp designation" when the prefix is
        /// null, and otherwise puts the prefix before "Ramp". Any other combination throws
        /// ArgumentException.
        /// </summary>
        private string FormatGateName(char type, string designation, string prefix)
        {
            if (type == 'G')
            {
                if (prefix == null || prefix == "")
                {
                    return String.Format("Gate {0}", designation);
                }
                else
                {
                    return String.Format("Gate {0} {1}", prefix, designation);
                }
            }
            else if(type == 'R' || prefix == "")
            {
                if (prefix == null)
                {
                    return String.Format("Ramp {0}", designation);
                }
                else
                {
                    return String.Format("{0} Ramp {1}", prefix, designation);
                }
            }
            else
            {
                throw new ArgumentException(String.Format(
                    "Invalid Gate type {0}, designation {1}, prefix {2}", type, designation, prefix));
            }
        }

        /// <summary>
        /// This method converts a gate or ramp prefix to a form that can be 
        /// pre-pended to Gate and Ramp names when compiling Parking data.
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        private string NormaliseParkingPrefix(string prefix)
        {
            // Trimming first means " Pk3 " and "Pk3" normalise the same way. The "Pk" test runs
            // before the exact comparisons.
            prefix = prefix.Trim();
            
            if (prefix.StartsWith("Pk"))
            {
                // The "Pk" marker is stripped, so "Pk12" becomes "12", and "Pk" on its own becomes
                // an empty string.
                return prefix.Substring(2);
            }
            else if (prefix == "Park")
            {
                // A null prefix makes FormatGateName produce a plain "Ramp" name with nothing in
                // front.
                return null;
            }
            else if (prefix == "Dock")
            {
                return null;
            }
            else
            {
                return prefix;
            }
        }

        /// <summary>
        /// This method converts the prefix and designation tokens found in gate 
        /// data from g5.csv tokens to token vocabulary used in compiled parking 
        /// data.
        /// </summary>
        private char NormaliseParkingType(string prefix)
        {
            // These comparisons use the untrimmed token. Anything that does not match, including
            // an empty string, is classed as a gate, 'G'.
            if (prefix == "Park")
            {
                return 'R';
            }
            else if (prefix.StartsWith("Pk"))
            {
                return 'R';
            }
            else if (prefix == "Dock")
            {
                return 'R';
            }
            else
            {
                return 'G';
            }
        }

        /// <summary>
        /// Attaches one airport's parking dictionary by looking up its ICAO code. Codes that were
        /// not loaded from the airports XML are traced and their parking is dropped; this is not
        /// treated as an error.
        /// </summary>
        private void AddParkingToAirport(string currentAirport, Dictionary<string, Parking> parkingSpots)
        {
            Airport airport = null;
            if (_compiledAirports.TryGetValue(currentAirport, out airport))
            {
                airport.AddParking(parkingSpots);
            }
            else
            {
                // We are not an airport simulator, so the best thing to do is ignore 
                // these problems and focus on the parking data we have.
                if (TraceLog.isActive) ReportTraceMsg(String.Format(
                    "AddParkingToAirport(): Parking data found for missing airport {0}", currentAirport));
            }
        }

        /// <summary>
        /// Attaches one airport's runway list in the same way. Runways for unknown codes are only
        /// traced, and the trace message uses the AddParkingToAirport name.
        /// </summary>
        private void AddRunwaysToAirport(string currentAirport, List<Runway> runways)
        {
            Airport airport = null;
            if (_compiledAirports.TryGetValue(currentAirport, out airport))
            {
                airport.AddRunways(runways);
            }
            else
            {
                // We are not an airport simulator, so the best thing to do is ignore 
                // these problems, and focus on the runway data we have.
                if (TraceLog.isActive) ReportTraceMsg(String.Format(
                    "AddParkingToAirport(): Runway data found for missing airport {0}", currentAirport));
            }
        }

        /// <summary>
        /// Gets an aircraft compiler from the factory, forwards its events to this class's
        /// listeners, and runs it before anything else is loaded.
        /// </summary>
        private void LoadAircraft()
        {
            _aircraftCompiler = AircraftCompilerFactory.Vend();
            if (TraceLog.isActive) ReportTraceMsg("LoadAircraft: AircraftCompilerFactory vended type: " + _aircraftCompiler.ToString());
            
            // Inside the class, each event name refers to its current delegate. Each new handler
            // therefore wraps the listeners subscribed at this moment, and anything subscribed to
            // this compiler later is not forwarded.
            _aircraftCompiler.SetProgressMessage += new CompilationManager.StringEventHandler(SetProgressMessage);
            _aircraftCompiler.ReportException += new CompilationManager.StringEventHandler(ReportException);
            _aircraftCompiler.ReportProgress += new CompilationManager.IntEventHandler(ReportProgress);
            _aircraftCompiler.ReportTraceMsg += new CompilationManager.StringEventHandler(ReportTraceMsg);
            _aircraftCompiler.ResetProgress += new CompilationManager.IntEventHandler(ResetProgress);
            _aircraftCompiler.ReportUserMsg += new CompilationManager.StringEventHandler(ReportUserMsg);
            // Runs synchronously, so the aircraft data is complete before any flight plan is
            // matched against it.
            _aircraftCompiler.Compile();
        }

        /// <summary>
        /// Streams the airports XML and turns every ICAO element into an Airport in
        /// _compiledAirports, reporting progress by stream position.
        /// </summary>
        private void LoadAirports()
        {
            string fsAirportsData = _fileHelper.GetSimFile(FS_AIRPORTS_DATA_FILE);
            if (!File.Exists(fsAirportsData))
            {
                string[] args = new string[] { fsAirportsData };
                throw new IOException(Language.GetNLSText(Language.STRING_KEYS.NO_AIRPORTS_FILE, args));
            }
            if (TraceLog.isActive) ReportTraceMsg(String.Format("LoadAirports(): Loading FS Airports Data {0}", fsAirportsData));

            string[] args2 = new string[] { Path.GetFileName(fsAirportsData) };
            string pbMsg = Language.GetNLSText(Language.STRING_KEYS.LOADING_AIRPORT_DESCRIPTIONS, args2);          
            InitialiseProgressBar(pbMsg, fsAirportsData);
          
            FileStream fileStream = null;
            XmlTextReader reader = null;
            try
            {
                fileStream = new FileStream(fsAirportsData, FileMode.Open, FileAccess.Read);
                reader = new XmlTextReader(fileStream);
                // With no resolver, the reader does not fetch external DTDs or entities referenced
                // from the file.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    int filePosition = (int)fileStream.Position;
                    ReportProgress(filePosition);

                    // Each ICAO start tag is handed to ReadAirportXml. That method consumes the
                    // reader up to the matching end tag, so the loop then continues with the
                    // following node.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "ICAO")
                    {
                        Airport airport = ReadAirportXml(reader);
                        // Dictionary.Add throws ArgumentException if an ICAO code appears twice,
                        // and Compile turns that into a user error.
                        _compiledAirports.Add(airport.icaoCode, airport);
                    }
                }
            }
            finally
            {
                if (reader != null) reader.Close();
                if (fileStream != null) fileStream.Close();
            }
            if (TraceLog.isActive) ReportTraceMsg(String.Format(
                "LoadFsAirportData(): Compiled {0} airports.", _compiledAirports.Count));
        }

        /// <summary>
        /// This method is deprecated because it did not produce any published value.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private Runway ReadRunwayXml_Deprecated(XmlTextReader reader)
        {
            reader.MoveToAttribute(0);  // ID

            string icaoName = reader.Value;
            string elementId = null;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        elementId = reader.Name;
                        break;

                    case XmlNodeType.Text:
                        switch (elementId)
                        {
                            case "Lon":
                                Convert.ToDouble(reader.Value);
                                break;
                            case "Lat":
                                Convert.ToDouble(reader.Value);
                                break;
                            // Ignore all other attributes.
                        }
                        break;

                    case XmlNodeType.EndElement:
                        string elementNameEnd = reader.Name;
                        if (elementNameEnd == "Runway")
                        {
                            return null;
                        }
                        break;

                    default:
                        break;
                }
            }
            return null;  // never reached.
        }

        /// <summary>
        /// Reads one ICAO element from its start tag to its end tag and builds an Airport. Child
        /// element text supplies the name, city, latitude, longitude and altitude.
        /// </summary>
        private Airport ReadAirportXml(XmlTextReader reader)
        {
            string icaoName = null;
            // The ICAO code is taken from the element's first attribute, whatever that attribute
            // is called.
            reader.MoveToAttribute(0);  // ID
            string icaoCode = reader.Value;
            // If no ICAOName text is found, the airport is named after its code, and with an empty
            // city the combined name is that code.
            string airportName = icaoCode;
            string city = "";
            string latitude = null;
            string longitude = null;
            string altitude = null;
            bool isAbandoned = false;

            try
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // icaoName holds the name of the most recent start tag, and each text
                            // node is stored according to that name. Text under unlisted elements
                            // is ignored.
                            icaoName = reader.Name;
                            break;

                        case XmlNodeType.Text:
                            switch (icaoName)
                            {
                                case "ICAOName":
                                    airportName = reader.Value;
                                    // For example, "County Field AB" becomes "County Field" with
                                    // isAbandoned set to true. The suffix is added back once the
                                    // name has been combined with the city.
                                    if (airportName.EndsWith(ABANDONED_AIRPORT_SIGIL))
                                    {
                                        airportName = airportName.Substring(0, airportName.Length - 3);
                                        isAbandoned = true;
                                    }
                                    break;
                                case "City":
                                    city = reader.Value;
                                    break;
                                case "Longitude":
                                    longitude = reader.Value;
                                    break;
                                case "Latitude":
                                    latitude = reader.Value;
                                    break;
                                case "Altitude":
                                    altitude = reader.Value;
                                    break;
                                default:
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            string elementNameEnd = reader.Name;
                            if (elementNameEnd == "ICAO")
                            {
                                string airportAndCity;
                                // For example, city "Oakton" and name "County Field" give "Oakton
                                // County Field". A name already containing the city, such as
                                // "Oakton Regional", is kept as it is. An empty city is contained
                                // in every name, so the name is kept unchanged.
                                if (city == airportName)
                                {
                                    airportAndCity = airportName;
                                }
                                else if (airportName.Contains(city))
                                {
                                    airportAndCity = airportName;
                                }
                                else
                                {
                                    airportAndCity = String.Format("{0} {1}", city, airportName);
                                }

                                // The last four characters are cut when the text ends in "Intl".
                                // "Oakton Regional Intl" becomes "Oakton Regional " with its space
                                // left in place, and the abandoned suffix is added only after this
                                // cut.
                                if (airportAndCity.EndsWith("Intl"))
                                {
                                    airportAndCity = airportAndCity.Substring(0, airportAndCity.Length - 4);
                                }

                                if (isAbandoned)
                                {
                                    // add the abandoned airport sigil back again at the end where it belongs.
                                    airportAndCity = airportAndCity + ABANDONED_AIRPORT_SIGIL;
                                }

                                // Latitude, longitude and altitude are passed on as raw strings
                                // and are null when their elements are missing.
                                Airport airport = new Airport(icaoCode, airportAndCity, latitude, longitude, altitude);
                                if (TraceLog.isActive) ReportTraceMsg(String.Format(
                                    "AirportCompiler.ReadAirportXml(): Read airport {0}", airport));

                                return airport;
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (XmlException xmlEx)
            {
                // Malformed XML is rethrown with the airport code, the name read so far, and the
                // reader's line and position, so the user can find the entry in the airports file.
                throw new StbDisconnectException(String.Format(
                   "Invalid XML detected for airport {0}({1}).  Please check the {2} file found in the {6} installation folder at line {3} position {4}, and the AFD/AFCAD file that implements the airport.\n\nAdditional details:", 
                        icaoCode, airportName, FS_AIRPORTS_DATA_FILE, reader.LineNumber, reader.LinePosition, xmlEx, FlightSimulator.GetSimulatorName()));
            }
            return null;  // never reached.
        }

        /// <summary>
        /// Scans the scenery library configuration section by section and loads traffic BGLs from
        /// each active entry. It then loads the default world scenery and saves the updated list of
        /// BGLs known not to carry traffic.
        /// </summary>
        private void LoadFlightPlans()
        {
            // Schedule ids are counted from zero for each run, and the final value is traced after
            // loading.
            FlightPlanCounter.Reset();
            // Files recorded here by earlier runs are skipped without being opened again.
            _nonTrafficFiles = _fileHelper.LoadNonTrafficFileList();

            string msg;
            string simScenery = FileHelper.Instance.GetSceneryLibraryPath();
            if (!File.Exists(simScenery))
            {
                msg = String.Format(
                    "Cannot find {1} scenery configuration file {0}", simScenery, FlightSimulator.GetSimulatorName());
                ReportException(msg);
                // This exception is a fatal exception, the compile process must stop.
                throw new IOException(msg);
            }
            if (TraceLog.isActive) ReportTraceMsg(String.Format("LoadFlightPlans: Scanning Scenery Library {0}", simScenery));

            StreamReader sr = new StreamReader(simScenery, Encoding.UTF7);   
            string area = null;
            string title = null;
            string path = null;
            bool active = false;

            while ((msg = sr.ReadLine()) != null)
            {
                if (msg.ToUpper().StartsWith("[AREA"))  // This new AREA entry terminates the processing of prior AREA entry, if any is in process. 
                {
                    // The first [Area line has no earlier section, so it only starts collecting.
                    // Later [Area lines first process the values gathered for the section before
                    // them.
                    if (area != null)
                    {
                        ProcessSceneryEntry(area, title, path, active);
                    }
                    area = msg;
                }
                else
                {
                    string[] tokens = msg.Split(new char[] { '=' });
                    // Keys are compared without regard to case but are not trimmed, so "Title = x"
                    // gives the key "TITLE " and is ignored. The value is the text between the
                    // first '=' and the second.
                    switch (tokens[0].ToUpper())
                    {
                        case "TITLE":
                            title = tokens[1];
                            break;

                        case "LOCAL":
                            path = tokens[1];
                            break;

                        case "ACTIVE":
                            // Any value other than TRUE, in any letter case, marks the entry as
                            // inactive.
                            if (tokens[1].ToUpper().Equals("TRUE")) active = true; else active = false;
                            break;

                        default:
                            break;
                    }
                }
            }
            sr.Close();

            // Process the last entry in the file.
            ProcessSceneryEntry(area, title, path, active);

            // ProcessSceneryEntry skips paths that start with "Scenery", so the default world
            // folder is loaded once here with its own description, whatever the library lists.
            LoadFlightPlansFromLibraryPath("FS Default Scenery\\World", "Scenery\\World");

            // The list now includes the non-traffic files found in this run, so the next run can
            // skip them.
            _fileHelper.SaveNonTrafficFileList(_nonTrafficFiles);
            if (TraceLog.isActive) TraceLog.Write(String.Format("LoadFlightPlans: Last Schedule Id: {0}", FlightPlanCounter.value));
        }

        /// <summary>
        /// Decides what to do with one library section. Inactive entries and entries whose path
        /// starts with "Scenery" are only traced; the rest are loaded. If the file has no sections,
        /// area, title and path are null and active is false, so the call only traces a skip.
        /// </summary>
        private void ProcessSceneryEntry(string area, string title, string path, bool active)
        {
            string description = String.Format("{0}: {1}", area, title);
            if(TraceLog.isActive)  ReportTraceMsg(String.Format(
                "AirportCompiler.ProcessSceneryEntry: Processing item {0}, path {1}.", description, path));

            if (!active)
            {
                if(TraceLog.isActive)  ReportTraceMsg(
                    String.Format("AirportCompiler.ProcessSceneryEntry: Skipping disabled scenery item {0}", description));
            }
            else
            {
                // StartsWith(string) is case-sensitive, so only paths that begin exactly with
                // "Scenery" are treated as built-in.
                if (path.StartsWith("Scenery"))
                {
                    // this is a built-in CAT06-enabled item, so there is no need to process BGLs.
                    if(TraceLog.isActive)  ReportTraceMsg(
                        String.Format("AirportCompiler.ProcessSceneryEntry: Skipping internal scenery item {0}", description));
                }
                else
                {
                    LoadFlightPlansFromLibraryPath(description, path);
                }
            }
        }

        /// <summary>
        /// Turns a library path into an absolute scenery folder and loads the BGLs in it. A missing
        /// install path or a missing folder shows a dialog and skips only this entry.
        /// </summary>
        private void LoadFlightPlansFromLibraryPath(string description, string path)
        {
            if (TraceLog.isActive) ReportTraceMsg(String.Format(
                "AirportCompiler.LoadFlightPlansFromLibraryPath: Description {0}, Path {1}", description, path));

            string simInstallPath = _fileHelper.GetSimInstallPath();
            // Without an install path, relative entries cannot be resolved. The dialog is shown
            // and the method returns, and the compile goes on with the other entries.
            if (simInstallPath == null)
            {
                Language.Dialogue(String.Format(
                    "AirportCompiler.LoadFlightPlansFromLibraryPath:  Cannot determine {0} Installation Path.",
                    FlightSimulator.GetSimulatorName()));
                return;
            }
            // A path with no drive colon is treated as relative, and the install path is joined to
            // it by plain concatenation. An install path of C:\Sim\ and the entry Addon\Traffic
            // give C:\Sim\Addon\Traffic.
            if (!path.Contains(":"))
            {
                path = String.Format("{0}{1}", simInstallPath, path);
            }

            // The scenery folder can be at the beginning or end of the reposted Path entry.
            string sceneryFolder;
            // C:\Sim\Addon\Traffic does not end in "Scenery", so it becomes
            // C:\Sim\Addon\Traffic\scenery. The default "Scenery\World" likewise becomes
            // C:\Sim\Scenery\World\scenery.
            if (path.EndsWith("Scenery", StringComparison.OrdinalIgnoreCase))
            {
                sceneryFolder = path;
            }
            else
            {
                // otherwise, by definition it is a sub-folder beneath the scenery folder
                sceneryFolder = Path.Combine(path, "scenery");
                if (TraceLog.isActive) ReportTraceMsg("AirportCompiler.LoadFlightPlansFromLibraryPath: Normalised path to " + sceneryFolder);
            }
            // A missing folder is reported to the user and skipped; it does not stop the compile.
            if (!Directory.Exists(sceneryFolder))
            {
                string msg = String.Format("Folder {0} does not exist for scenery library entry {1}, {2}.",
                    sceneryFolder, description, path);
                if (TraceLog.isActive) ReportTraceMsg("FSObjects.AirportCompiler.LoadFlightPlansFromLibraryPath: " + msg);
                Language.Dialogue(msg);
                return;
            }
            
            LoadFlightPlansFromBGLsInPath(description, sceneryFolder);
            if (TraceLog.isActive) ReportTraceMsg("< AirportCompiler.LoadFlightPlansFromLibraryPath");
        }

        /// <summary>
        /// Sorts each BGL in one folder into traffic or non-traffic and loads the traffic files.
        /// Any BGL that fails to initialise or to load stops the whole compile with the file and
        /// entry named.
        /// </summary>
        private void LoadFlightPlansFromBGLsInPath(string description, string path)
        {
            if (TraceLog.isActive) ReportTraceMsg("> AirportCompiler.LoadFlightPlansFromBGLsInPath(): Looking for traffic BGL files in path " + path);
            // Only files directly inside the folder are searched; subfolders are not.
            string[] bglPaths = Directory.GetFiles(path, "*.bgl");

            foreach (string bglPath in bglPaths)
            {
                // Paths are matched by exact string comparison with earlier runs, so the same file
                // spelled differently is examined again.
                if (_nonTrafficFiles.Contains(bglPath))
                {
                    continue;  //This BGL has been identified in a prior run of the compiler as non-traffic.
                }

                if (TraceLog.isActive) ReportTraceMsg(String.Format(
                    "LoadFlightPlansFromBGLsInPath(): Processing file {0}",  bglPath));

                // The progress range is reset for each file, to that file's size in bytes.
                ConfigureProgressReporterForTraffic(bglPath, description);

                TrafficBgl trafficBgl = new TrafficBgl(bglPath);
                // Each TrafficBgl gets its own copy of this class's current handler lists, in the
                // same way as the aircraft compiler in LoadAircraft.
                trafficBgl.SetProgressMessage += new CompilationManager.StringEventHandler(SetProgressMessage);
                trafficBgl.ReportException += new CompilationManager.StringEventHandler(ReportException);
                trafficBgl.ReportProgress += new CompilationManager.IntEventHandler(ReportProgress);
                trafficBgl.ReportTraceMsg += new CompilationManager.StringEventHandler(ReportTraceMsg);
                trafficBgl.ResetProgress += new CompilationManager.IntEventHandler(ResetProgress);
                try
                {
                    // A failure while reading the file header is rethrown as InvalidDataException
                    // with the file path and scenery description. It reaches Compile and ends the
                    // run.
                    trafficBgl.Initialise();
                }
                catch (Exception e)
                {
                    throw new InvalidDataException(String.Format(
                        "Invalid BGL file {0} found in scenery library entry {1}.  Additional details:\n{2}", bglPath, description, e));
                }
                // Files that are not BGL format, or that hold other scenery, are recorded so that
                // later runs skip them. Traffic files are loaded now.
                switch (trafficBgl.BglType)
                {
                    case TrafficBgl.BGL_TYPE.NOT_BGL:
                        _nonTrafficFiles.Add(bglPath); // record so not to process this file again on later run.
                        if (TraceLog.isActive) ReportTraceMsg(String.Format(
                            "LoadFlightPlansFromBGLsInPath(): File {0} is not a BGL format file and will not be processed.", bglPath));
                        break;
                    case TrafficBgl.BGL_TYPE.OTHER_SCENERY:
                        _nonTrafficFiles.Add(bglPath); // record so not to process this file again on later run.
                        if (TraceLog.isActive) ReportTraceMsg(String.Format(
                            "LoadFlightPlansFromBGLsInPath(): File {0} is not a traffic BGL and will not be processed.", bglPath));
                        break;
                    case TrafficBgl.BGL_TYPE.TRAFFIC:
                        try
                        {
                            LoadFlightPlans(trafficBgl);
                        }
                        catch (Exception e)
                        {
                            throw new InvalidDataException(String.Format(
                                "Invalid BGL file {0} found in scenery library entry {1}.  Additional details:\n{2}", bglPath, description, e));
                        }
                        break;
                    // Any other BglType is neither loaded nor recorded, so it will be examined
                    // again on the next run.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes every airport's flight plans to one text file and the schedule collision checks
        /// to another. It is called only when tracing and schedule tracing are both on, and before
        /// SaveAirports clears the plans.
        /// </summary>
        private void DocumentAirportSchedules()
        {
            SetProgressMessage("Documenting airports and schedules in trace (Note: progress is not reported).");
            int planCount = 0;
            // Both files are opened with append set to false, so each run replaces the previous
            // output.
            TextWriter sw = new StreamWriter(_fileHelper.GetStbAppDataFile("AirportFlightPlans.txt"), false, Encoding.UTF8);  
            TextWriter sw2 = new StreamWriter(_fileHelper.GetStbAppDataFile("AirportScheduleCollisions.txt"), false, Encoding.UTF8);
            foreach(var pair in _compiledAirports)
            {
                Airport airport = pair.Value;
                // Each airport reports how many plans it wrote. It gets the whole dictionary, so
                // plans can be described in relation to other airports.
                planCount += airport.DocumentFlightPlans(sw, _compiledAirports);
                if (_traceSchedule) airport.CheckForScheduleCollisions(sw2);
            }
            // The running total of all airports' plans is written at the end of the flight plan
            // file.
            sw.WriteLine("Total Flight Count {0}", planCount);
            sw.Close(); 
            sw2.Close(); 
        }
    }
}
