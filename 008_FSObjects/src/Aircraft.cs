/*
 * Reads a comma-separated aircraft configuration file into either a DataTable or a dictionary
 * keyed by the first column, and wraps such a dictionary in ConfigurationDatabase, which answers
 * per-aircraft lookups with fallbacks. LoadAircraftData(object) prefers the app-data copy of
 * Aircraft.txt and otherwise uses the relative default path; the path overload parses and
 * validates each line. ConfigurationDatabase fills itself at construction and can be rebuilt from,
 * or copied into, a DataTable whose columns follow DATABASE_COLUMNS. The class also holds
 * flight-state strings, enums and packed structs whose fields are laid out byte for byte for
 * marshalling.
 */
namespace FSObjects
{
    using System;
    using System.Collections.Generic;           // Dictionary
    using System.Data;                          // DataTable
    using System.IO;                            // FileInfo, StreamReader
    using System.Runtime.InteropServices;       // MarshalAs, StructLayout
    using System.Text;                          // StringBuilder
    using STB.Messages;                         // Language, TraceLog
    using STB.Utilities;                        // FileHelper

    public static class Aircraft
    {
        public const string PREFLIGHT_STATE   = "preflight support";
        public const string POSTFLIGHT_STATE  = "postflight support";
        public const string FLIGHT_PLAN_STATE = "flt plan";
        public const string CLEARANCE_STATE = "clearance";
        public const string START_UP_STATE    = "startup";
        public const string PUSH_BACK_1_STATE = "push back 1";
        public const string PUSH_BACK_2_STATE = "push back 2";
        public const string PRE_TAXI_OUT_STATE = "pre taxi out";
        public const string TAXI_OUT_STATE    = "taxi out";
        public const string TAKE_OFF_1_STATE  = "takeoff 1";
        public const string TAKE_OFF_2_STATE  = "takeoff 2";
        public const string ENROUTE_STATE     = "enroute";
        public const string PATTERN_STATE     = "pattern";
        public const string LANDING_STATE     = "landing";
        public const string GO_AROUND_STATE     = "go around";
        public const string ROLL_OUT_STATE    = "rollout";
        public const string TAXI_IN_STATE     = "taxi in";
        public const string SHUTDOWN_STATE    = "shutdown";
        public const string SLEEP_STATE       = "sleep";
        public const string NO_DATA_STATE     = "no data";
        /// <summary>
        /// Both takeoff states begin with this text, so a prefix test against it matches "takeoff
        /// 1" and "takeoff 2" alike.
        /// </summary>
        public const string TAKEOFF_PREFIX    = "take";
        public const string UNKNOWN_STATE     = "unknown";
        public const string SLEW_STATE        = "slew";
        public const string DEPARTURE_SLEEP   = "departure sleep";
        public const string ARRIVAL_SLEEP     = "arrival sleep";

        public const string PREDICTED_STATE = "Scheduled";
        public const string AIRCRAFT_FILE = "Aircraft.txt";
        /// <summary>
        /// This is a relative path, so File.Exists and StreamReader resolve it against the
        /// process's current directory rather than the app-data folder.
        /// </summary>
        public const string AIRCRAFT_DEFAULT_PATH = @"Data/Aircraft.txt";
        /// <summary>
        /// GetCruiseAltitude falls back to this value when no name is given, no record exists, or
        /// the record holds 0.
        /// </summary>
        public const ushort DEFAULT_CRUISE_ALTITUDE = 10000;

        private const int DEFAULT_DEPARTURE_FLAPS_HANDLE = -1;
        private const byte DEFAULT_CRUISE_SPEED = 200;

        public enum FLIGHT_CONTEXT 
        { 
            ARRIVALS = 0, 
            DEPARTURES = 1 
        };

        /// <summary>
        /// Joins make and model with one space, so "Boeing" and "737-800" give "Boeing 737-800". A
        /// null part formats as empty, so "Boeing" with null gives "Boeing " with a trailing space.
        /// </summary>
        public static string FormatType(string aircraftMake, string aircraftModel)
        {
            return string.Format("{0} {1}", aircraftMake, aircraftModel);
        }

        /// <summary>
        /// The relative default path is used only when the per-user app-data copy is absent, and
        /// this overload never shows the confirmation dialogue.
        /// </summary>
        public static void LoadAircraftData(object aircraftDatabase)
        {
            string path = FileHelper.Instance.GetStbAppDataFile(AIRCRAFT_FILE);
            if (!File.Exists(path))
            {
                path = AIRCRAFT_DEFAULT_PATH;
            }

            LoadAircraftData(aircraftDatabase, path, false);
        }

        public static void LoadAircraftData(object aircraftDatabase, string path, bool confirmationMessage)
        {
            // Load aircraft defaults if the configuration file exists
            FileInfo fileInfo = new FileInfo(path);
            // A missing or empty file is reported and returns before the target collection is
            // cleared, so the collection keeps its previous contents.
            if (!fileInfo.Exists || fileInfo.Length == 0L)
            {
                Language.Dialogue(Language.STRING_KEYS.NO_AIRCRAFT_CONFIGURATION, new string[] { path });
                return;
            }

            if(TraceLog.isActive)
            {
                TraceLog.Write(string.Format("Reading aircraft data from {0}", path));
            }

            DataTable databaseTable = null;
            Dictionary<string, CONFIGURATION_DATA> databaseDictionary = null;
            // The target is cleared before parsing. An object of any other type is left alone:
            // lines are still read and validated, but nothing is stored.
            if (aircraftDatabase is DataTable)
            {
                databaseTable = (DataTable)aircraftDatabase;
                databaseTable.Clear();
            }
            else if (aircraftDatabase is Dictionary<string, CONFIGURATION_DATA>)
            {
                databaseDictionary = (Dictionary<string, CONFIGURATION_DATA>)aircraftDatabase;
                databaseDictionary.Clear();
            }

            StreamReader textFile = new StreamReader(path, Encoding.UTF8);
            string line = null;
            // aircraftCount counts every non-blank, non-comment line, including malformed and
            // duplicate ones. configCount counts only the lines actually stored, so the final
            // dialogue can show, say, 7 of 10.
            ushort aircraftCount = 0;
            ushort configCount = 0;
            while ((line = textFile.ReadLine()) != null)
            {
                // Trimming first means indented comments and whitespace-only lines are skipped
                // too, and it guarantees that line[0] exists below.
                line = line.Trim();
                if(line.Equals(""))
                {
                    continue;
                }

                // Ignore comments
                if(line[0] == '#')
                {
                    continue;
                }

                aircraftCount++;
                // This is a plain split, so a field that itself contains a comma changes the count
                // from five and the whole line is rejected as bad data.
                string[] columns = line.Split(',');
                if(columns.Length == 5)
                {
                    // An empty numeric column passes validation and leaves its value at 0. A
                    // non-empty one must parse within 0..65535, so "-1" or "70000" raises the
                    // matching dialogue and the line is skipped. The checks run in column order
                    // and only the first failure is reported.
                    ushort departureFlaps = 0;
                    ushort cruiseAltitude = 0;
                    ushort cruiseSpeed = 0;
                    if(columns[(int)DATABASE_COLUMNS.DEPARTURE_FLAPS_HANDLE] != "" &&
                        !ushort.TryParse(columns[(int)DATABASE_COLUMNS.DEPARTURE_FLAPS_HANDLE], out departureFlaps))
                    {
                        Language.Dialogue(Language.STRING_KEYS.BAD_FLAPS, new string[] { path, line, columns[(int)DATABASE_COLUMNS.DEPARTURE_FLAPS_HANDLE] });
                    }
                    else if (columns[(int)DATABASE_COLUMNS.CRUISE_ALTITUDE] != "" &&
                        !ushort.TryParse(columns[(int)DATABASE_COLUMNS.CRUISE_ALTITUDE], out cruiseAltitude))
                    {
                        Language.Dialogue(Language.STRING_KEYS.BAD_CRUISE_ALTITUDE, new string[] { path, line, columns[(int)DATABASE_COLUMNS.CRUISE_ALTITUDE] });
                    }
                    else if (columns[(int)DATABASE_COLUMNS.CRUISE_SPEED] != "" &&
                        !ushort.TryParse(columns[(int)DATABASE_COLUMNS.CRUISE_SPEED], out cruiseSpeed))
                    {
                        Language.Dialogue(Language.STRING_KEYS.BAD_CRUISE_SPEED, new string[] { path, line, columns[(int)DATABASE_COLUMNS.CRUISE_SPEED] });
                    }
                    // Populate a data table
                    else if (aircraftDatabase is DataTable)
                    {
                        // The table receives the raw column strings, not the parsed values, so any
                        // conversion to the column types is left to the DataTable.
                        DataRow row = databaseTable.NewRow();
                        row[(int)DATABASE_COLUMNS.FS_AIRCRAFT_NAME] = columns[(int)DATABASE_COLUMNS.FS_AIRCRAFT_NAME];
                        row[(int)DATABASE_COLUMNS.TB_AIRCRAFT_NAME] = columns[(int)DATABASE_COLUMNS.TB_AIRCRAFT_NAME];
                        row[(int)DATABASE_COLUMNS.DEPARTURE_FLAPS_HANDLE] = columns[(int)DATABASE_COLUMNS.DEPARTURE_FLAPS_HANDLE];
                        row[(int)DATABASE_COLUMNS.CRUISE_ALTITUDE] = columns[(int)DATABASE_COLUMNS.CRUISE_ALTITUDE];
                        row[(int)DATABASE_COLUMNS.CRUISE_SPEED] = columns[(int)DATABASE_COLUMNS.CRUISE_SPEED];
                        try
                        {
                            // A row that violates one of the table's constraints raises
                            // ConstraintException. The exception is only traced, and the row is
                            // not counted in configCount.
                            databaseTable.Rows.Add(row);
                            configCount++;
                        }
                        catch(ConstraintException exception)
                        {
                            if(TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("LoadAircraftData: Line:{0}, Exception:{1}", line, exception));
                            }
                        }
                    }
                    // Populate a dictionary
                    else if (aircraftDatabase is Dictionary<string, CONFIGURATION_DATA>)
                    {
                        // When the same simulator name appears twice, the first line wins and
                        // later lines are dropped silently without being counted.
                        if(!databaseDictionary.ContainsKey(columns[(int)DATABASE_COLUMNS.FS_AIRCRAFT_NAME]))
                        {
                            databaseDictionary.Add(columns[(int)DATABASE_COLUMNS.FS_AIRCRAFT_NAME], new CONFIGURATION_DATA(
                                columns[(int)DATABASE_COLUMNS.TB_AIRCRAFT_NAME],
                                departureFlaps,
                                cruiseAltitude,
                                cruiseSpeed));
                            configCount++;
                        }
                    }
                }
                else
                {
                    // A line that does not split into exactly five columns is reported with the
                    // line and file path, and parsing continues with the next line.
                    Language.Dialogue(Language.STRING_KEYS.BAD_AIRCRAFT_DATA, new string[] { line, path });
                }
            }
            textFile.Close();

            // Reports stored entries against data lines read. For example, ten data lines with two
            // bad and one duplicate show 7 and 10.
            if (confirmationMessage)
            {
                Language.Dialogue(Language.STRING_KEYS.AIRCRAFT_CONFIGURATION_REFRESH, new string[] { configCount.ToString(), aircraftCount.ToString() });
            }
        }

        /// <summary>
        /// Only strings containing an apostrophe are trimmed and have each apostrophe turned into a
        /// space, so "  O'Hare " becomes "O Hare". Other strings come back unchanged and untrimmed,
        /// and a null input throws on Contains.
        /// </summary>
        public static string NormaliseString(string sourceString)
        {
            string newString;

            if(sourceString.Contains("'"))
            {
                newString = sourceString.Trim().Replace('\'', ' ');
            }
            else
            {
                newString = sourceString;
            }


            return newString;
        }

        /// <summary>
        /// Builds the resource key name from the enum name, so CARGO gives "FLIGHT_TYPE_CARGO".
        /// Enum.Parse throws ArgumentException when STRING_KEYS has no member of that name, as for
        /// an undefined value such as 7, which formats as "FLIGHT_TYPE_7".
        /// </summary>
        public static string getNlsFlightType(FLIGHT_TYPE flightType)
        {
            return Language.GetNLSText((Language.STRING_KEYS)Enum.Parse(typeof(Language.STRING_KEYS), string.Format("FLIGHT_TYPE_{0}", flightType)));
        }

        // *** Native Types ***
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AI_FIXED_DATA_GROUP
        {
            /// <summary>
            /// Sequential layout with Pack = 1 leaves no padding, and each ByValTStr sits inline at
            /// SizeConst bytes under the default Ansi character set, so this struct spans 368
            /// bytes. A string keeps at most SizeConst - 1 characters because the last slot holds
            /// the terminator. Reordering, resizing or inserting a field shifts every field after
            /// it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string departureIcao;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string arrivalIcao;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string fsState;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string parking;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string atcAirlineName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string flightNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string runway;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftMake;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftModel;
            public uint daySeconds;
            public uint absoluteTime;
            public int weekDay;
            public int estArrival;
            public int estDeparture;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string atcID;
            public int zDaySeconds;
            public int zWeekDay;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string aircraftTitle;
            public uint isSlewActive;
            public uint onGround;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string atIcao;
            public int timeZone;

            // Diagnostic 
            public override string ToString()
            {
                // Dumps only the ID, callsign, route, state and ground flag, leaving out the
                // timing, parking, runway and type fields.
                StringBuilder dump = new StringBuilder();

                dump.Append("AtcId:");
                dump.Append(atcID);
                dump.Append(", Callsign:");
                dump.Append(atcAirlineName);
                dump.Append(", From:");
                dump.Append(departureIcao);
                dump.Append(", To:");
                dump.Append(arrivalIcao);
                dump.Append(", FsState:");
                dump.Append(fsState);
                dump.Append(", OnGround:");
                dump.Append(onGround);

                return dump.ToString();
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AI_EVENT_DATA_GROUP
        {
            /// <summary>
            /// Packed to 64 bytes: the 32-byte state string, then speed, latitude, longitude,
            /// altitude, heading and frequency with no gaps between them.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string fsState;
            public int speed;
            public double latitude;
            public double longitude;
            public int altitude;
            public int heading;
            public int com1Frequency;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WORLD_COORDINATES_HEADING
        {
            /// <summary>
            /// Packed to 20 bytes, with two doubles followed by an integer heading.
            /// </summary>
            public double latitude;
            public double longitude;
            public int heading;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WORLD_COORDINATES
        {
            public double latitude;
            public double longitude;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WORLD_COORDINATES_ALTITUDE_SPEED
        {
            /// <summary>
            /// Packed to 24 bytes, with the two coordinates followed by integer altitude and speed.
            /// </summary>
            public double latitude;
            public double longitude;
            public int altitude;
            public int speed;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SIMPLE_VECTOR
        {
            /// <summary>
            /// Because Pack = 1, latitude starts at byte 4, directly after the uint with no
            /// alignment gap, and the struct spans 36 bytes.
            /// </summary>
            public uint airSpeed;
            public double latitude;
            public double longitude;
            public double altitude;
            public double trueHeading;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct COMPLEX_VECTOR
        {
            /// <summary>
            /// This struct is the same 36-byte size as SIMPLE_VECTOR, but altitude and heading are
            /// ints here and pitch and bank follow, so the two layouts are not interchangeable.
            /// </summary>
            public uint airSpeed;
            public double latitude;
            public double longitude;
            public int altitude;
            public int trueHeading;
            public int pitchDegrees;
            public int bankAngle;
        }

        /// <summary>
        /// Holds immutable per-aircraft settings: values are set only by the constructor and read
        /// through getters. A value is 0 where LoadAircraftData found an empty column.
        /// </summary>
        public struct CONFIGURATION_DATA
        {
            public CONFIGURATION_DATA(string name, ushort departureFlaps, ushort cruiseAltitide, ushort cruiseSpeed)
            {
                _name = name;
                _departureFlaps = departureFlaps;
                _cruiseAltitude = cruiseAltitide;
                _cruiseSpeed = cruiseSpeed;
            }

            public string name
            {
                get { return _name; }
            }
            private string _name;

            public ushort departureFlaps
            {
                get { return _departureFlaps; }
            }
            private ushort _departureFlaps;

            public ushort cruiseAltitude
            {
                get { return _cruiseAltitude; }
            }
            private ushort _cruiseAltitude;

            public ushort cruiseSpeed
            {
                get { return _cruiseSpeed; }
            }
            private ushort _cruiseSpeed;
        }

        /// <summary>
        /// Wraps a dictionary keyed by the simulator aircraft name. The constructor fills it
        /// immediately from the file LoadAircraftData picks, so construction reads from disk and
        /// may show dialogues.
        /// </summary>
        public class ConfigurationDatabase
        {
            private Dictionary<string, CONFIGURATION_DATA> _aircraftDatabase = new Dictionary<string, CONFIGURATION_DATA>();

            public ConfigurationDatabase()
            {
                LoadAircraftData(_aircraftDatabase);
            }

            /// <summary>
            /// A null name makes the dictionary throw ArgumentNullException. An unknown name
            /// returns false with a default struct.
            /// </summary>
            public bool Get(string fsAircraftName, out CONFIGURATION_DATA theAircraft)
            {
                return _aircraftDatabase.TryGetValue(fsAircraftName, out theAircraft);
            }

            /// <summary>
            /// Maps a simulator name to its configured replacement name, returning the input
            /// unchanged when it is null or not listed.
            /// </summary>
            public string OverrideName(string name)
            {
                string aircraftName = name;
                CONFIGURATION_DATA aircraft;
                if (name != null)
                {
                    if (_aircraftDatabase.TryGetValue(name, out aircraft))
                    {
                        aircraftName = aircraft.name;
                    }
                }

                return aircraftName;
            }

            /// <summary>
            /// Falls back to 10000 in three cases: a null or empty name, no record, or a record
            /// whose altitude is 0 from an empty file column. A record holding 35000 returns 35000.
            /// </summary>
            public ushort GetCruiseAltitude(string fsAircraftName)
            {
                ushort cruiseAltitude = DEFAULT_CRUISE_ALTITUDE;
                if (string.IsNullOrEmpty(fsAircraftName))
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("GetCruiseAltitude() fsAircraftName is null or empty, defaulting to {1}", fsAircraftName, Aircraft.DEFAULT_CRUISE_ALTITUDE));
                    }
                    return cruiseAltitude;
                }

                CONFIGURATION_DATA aircraft;
                if (_aircraftDatabase.TryGetValue(fsAircraftName, out aircraft))
                {
                    if (aircraft.cruiseAltitude > 0)
                    {
                        cruiseAltitude = aircraft.cruiseAltitude;
                    }
                }
                else
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("GetCruiseAltitude(). Aircraft database record not found for {0}, defaulting to {1}", fsAircraftName, Aircraft.DEFAULT_CRUISE_ALTITUDE));
                    }
                }

                return cruiseAltitude;
            }

            /// <summary>
            /// Unlike GetCruiseAltitude, a found record's value is returned even when it is 0, so
            /// an aircraft whose flaps column was empty yields 0 rather than defaultPosition. Only
            /// an empty name or a missing record gives the default.
            /// </summary>
            public uint CalculateFlapsPosition(string fsAircraftName, uint defaultPosition)
            {
                if (string.IsNullOrEmpty(fsAircraftName))
                {
                    return defaultPosition;
                }

                uint flapsPosition = defaultPosition;
                CONFIGURATION_DATA aircraft;
                if (_aircraftDatabase.TryGetValue(fsAircraftName, out aircraft))
                {
                    flapsPosition = aircraft.departureFlaps;
                }

                return flapsPosition;
            }

            /// <summary>
            /// Rebuilds the dictionary from every row of the table. Each numeric cell must hold a
            /// boxed UInt16 and each name a string, because unboxing casts accept no other type. A
            /// repeated simulator name makes Add throw.
            /// </summary>
            public void ReloadConfigurationDatabase(DataTable aircraftDataTable)
            {
                _aircraftDatabase.Clear();
                foreach (DataRow row in aircraftDataTable.Select())
                {
                    CONFIGURATION_DATA aircraft = new CONFIGURATION_DATA(
                        (string)row[(int)DATABASE_COLUMNS.TB_AIRCRAFT_NAME],
                        (ushort)row[(int)DATABASE_COLUMNS.DEPARTURE_FLAPS_HANDLE],
                        (ushort)row[(int)DATABASE_COLUMNS.CRUISE_ALTITUDE],
                        (ushort)row[(int)DATABASE_COLUMNS.CRUISE_SPEED]);

                    _aircraftDatabase.Add((string)row[(int)DATABASE_COLUMNS.FS_AIRCRAFT_NAME], aircraft);
                }
            }

            /// <summary>
            /// Appends one row per entry without clearing the table first, so calling it on a
            /// filled table adds the entries again after the existing rows.
            /// </summary>
            public void PopulateDataTable(DataTable uiAircraftConfigDatabase)
            {
                foreach (string fsAircraftName in _aircraftDatabase.Keys)
                {
                    DataRow row = uiAircraftConfigDatabase.NewRow();
                    CONFIGURATION_DATA aircraft = _aircraftDatabase[fsAircraftName];

                    row[(int)DATABASE_COLUMNS.FS_AIRCRAFT_NAME] = fsAircraftName;
                    row[(int)DATABASE_COLUMNS.CRUISE_ALTITUDE] = aircraft.cruiseAltitude;
                    row[(int)DATABASE_COLUMNS.CRUISE_SPEED] = aircraft.cruiseSpeed;
                    row[(int)DATABASE_COLUMNS.DEPARTURE_FLAPS_HANDLE] = aircraft.departureFlaps;
                    row[(int)DATABASE_COLUMNS.TB_AIRCRAFT_NAME] = aircraft.name;

                    uiAircraftConfigDatabase.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Gives the column positions shared by the text file, the DataTable rows and the parsing
        /// code: file column n goes to table column n.
        /// </summary>
        public enum DATABASE_COLUMNS
        {
            FS_AIRCRAFT_NAME = 0,
            TB_AIRCRAFT_NAME = 1,
            DEPARTURE_FLAPS_HANDLE = 2,
            CRUISE_ALTITUDE = 3,
            CRUISE_SPEED = 4
        }

        /// <summary>
        /// Member names must match STRING_KEYS entries prefixed with FLIGHT_TYPE_, because
        /// getNlsFlightType looks the key up by name.
        /// </summary>
        public enum FLIGHT_TYPE : int
        {
            NO_VALUE = 0,
            PASSENGER = 1,
            CARGO = 2,
            MILITARY = 3,
            GENERAL = 4
        }

        public enum FLAPS_COMMAND
        {
            RAISE = 0,
            LOWER = 1
        }
    }
}
