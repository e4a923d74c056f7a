/*
 * Tracks the user's aircraft and works out its flight phase from simulator switch and position
 * data. The constructor reads Data/UserAircraftStates.csv into an ordered list of state rows, each
 * tagged with its 1-based data-row number as a sequence. EvaluateState builds eight true/false
 * flags from an FS_STATE snapshot and the two airport distances. FindUserState returns the first
 * row matching all of them, and the current state moves only to a row with a higher sequence;
 * landing followed by enroute is reported as "go around". Callers must set the airports and vector
 * and call the two Update*Distance methods before evaluating, or departure counts as closest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using FSObjects;
using FSObjects.Flights;
using FSRadio;
using STB;
using STB.SharedComponents;

namespace Traffic_Board
{
    public class UserAircraft
    {
        public enum DEPARTURE_SCHEDULE_TYPE : int
        {
            STB_CALCULATED = 0,
            USER_SPECIFIED,
            NO_VALUE
        }
        public enum ARRIVAL_SCHEDULE_TYPE : int
        {
            STB_CALCULATED = 0,
            USER_SPECIFIED,
            NO_VALUE
        }
        public enum AIRPORTS_TYPE : int
        {
            SIM_FLIGHT_PLAN = 0,
            USER_SPECIFIED,
            NO_VALUE
        }
        /// <summary>
        /// EvaluateState compares settings.finalCallEvent to AVIONICS_SWITCH as an int; any other
        /// value falls through to the seatbelt switch.
        /// </summary>
        public enum FINAL_CALL_EVENT : int
        {
            AVIONICS_SWITCH = 0,
            SEATBELT_SWITCH,
        }

        /// <summary>
        /// A named phase plus its sequence; "unknown" with sequence 0 is both the reset value and
        /// the result when no row matches.
        /// </summary>
        public struct USER_STATES
        {
            public string fsState;
            public byte sequence;

            public override string ToString()
            {
                return string.Format("fsState: {0}, sequence: {1}", fsState, sequence);
            }
        }

        /// <summary>
        /// Sequential with Pack = 1, so the 13 int fields lie back to back in 52 bytes in
        /// declaration order; reordering or adding fields changes the binary layout this struct is
        /// read from.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        public struct FS_STATE
        {
            public int onGround;
            public int pushingback;
            public int exitIsOpen;
            public int landingLightsAreOn;
            public int parkingBrakeIsOn;
            public int engine1Running;
            public int engine2Running;
            public int engine3Running;
            public int engine4Running;
            public int avionicsCircuitIsOn;
            public int gearDown;
            public int flapsDown;
            public int fastenBelts;

            public override string ToString()
            {
                StringBuilder message = new StringBuilder();

                message.Append("OnGround:");
                message.Append(this.onGround);
                message.Append(", pushingBack:");
                message.Append(this.pushingback);
                message.Append(", exitIsOpen:");
                message.Append(this.exitIsOpen);
                message.Append(", landingLightsOn:");
                message.Append(this.landingLightsAreOn);
                message.Append(", parkingBrakeOn:");
                message.Append(this.parkingBrakeIsOn);
                message.Append(", engine1Running:");
                message.Append(this.engine1Running);
                message.Append(", engine2Running:");
                message.Append(this.engine2Running);
                message.Append(", engine3Running:");
                message.Append(this.engine3Running);
                message.Append(", engine4Running:");
                message.Append(this.engine4Running);
                message.Append(", avionicsCircuitOn:");
                message.Append(this.avionicsCircuitIsOn);
                message.Append(", flapsDown:");
                message.Append(this.flapsDown);
                message.Append(", gearDown:");
                message.Append(this.gearDown);
                message.Append(", fastenBelts:");
                message.Append(this.fastenBelts);


                return message.ToString();
            }
        }

        /// <summary>
        /// Each ByValTStr string is marshalled as an inline character array of SizeConst
        /// characters. Under the default ANSI character set the struct is 248 character bytes plus
        /// three uints, 260 bytes in total, so field order and sizes must stay as they are.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,Pack = 1)]
        public struct DESCRIPTION
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftMake;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftModel;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 64)]
            public string aircraftTitle;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
            public string atcId;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 64)]
            public string atcAirlineName;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 8)]
            public string flightNumber;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 8)]
            public string departureAirport;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 8)]
            public string arrivalAirport;

            public uint cruiseSpeed;

            public uint gearsWork;

            public uint flapsWork;

            public override string ToString()
            {
                return string.Format("Type: {0}, Model:{1}, Title:{2}, atcId:{3}, atcAirline:{4}, flightNumber:{5} DepAirport:{6}, ArrAirport:{7}, Cruise:{8}, GearsWork:{9}, FlapsWorks:{10}",
                                      aircraftMake,
                                      aircraftModel,
                                      aircraftTitle,
                                      atcId,
                                      atcAirlineName,
                                      flightNumber,
                                      departureAirport,
                                      arrivalAirport,
                                      cruiseSpeed,
                                      gearsWork,
                                      flapsWork);

            }
        };

        /// <summary>
        /// Packed sequential layout of four 4-byte fields; ToString leaves out timeZone.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,Pack = 1)]
        public struct SCHEDULE_TIME
        {
            public int daySeconds;
            public uint absoluteTime;
            public int dayOfTheWeek;
            public int timeZone;

            public override string ToString()
            {
                return string.Format("daySeconds:{0}, absoluteTime:{1}, weekDay: {2}", 
                                      daySeconds,
                                      absoluteTime,
                                      dayOfTheWeek);
            }
        }

        /// <summary>
        /// One parsed data row of the state CSV. A default-constructed value has every flag false,
        /// sequence 0 and a null state.
        /// </summary>
        public struct USER_STATES_CONFIGURATION
        {
            /// <summary>
            /// Needs at least nine comma-separated fields; fewer throw IndexOutOfRangeException,
            /// and any extra fields are ignored. Fields are not trimmed, so "1,0,1,0,0,1,0,0,X"
            /// gives departureAirportClosest true, parkingBrakeOn true, onGround true, the rest
            /// false, and state "X", while " 1" would read as false.
            /// </summary>
            public USER_STATES_CONFIGURATION(string composite, byte sequence)
            {
                string[] fields = composite.Split(',');

                this._departureAirportClosest = ToBoolean(fields[0]);
                this._exitOpen                = ToBoolean(fields[1]);
                this._parkingBrakeOn          = ToBoolean(fields[2]);
                this._engineRunning           = ToBoolean(fields[3]);
                this._landingLightsOn         = ToBoolean(fields[4]);
                this._onGround                = ToBoolean(fields[5]);
                this._pushingBack             = ToBoolean(fields[6]);
                this._avionicsOrSeatBelt      = ToBoolean(fields[7]);
                this._state                   = fields[8];
                this._sequence                = sequence;
            }

            public bool departureAirportClosest
            {
                get { return this._departureAirportClosest; }
            }
            public bool exitOpen
            {
                get { return this._exitOpen; }
            }
            public bool parkingBrakeOn
            {
                get { return this._parkingBrakeOn; }
            }
            public bool engineRunning
            {
                get { return this._engineRunning; }
            }
            public bool landingLightsOn
            {
                get { return this._landingLightsOn; }
            }
            public bool onGround
            {
                get { return this._onGround; }
            }
            public bool pushingBack
            {
                get { return this._pushingBack; }
            }
            public bool avionicsOrSeatBelt
            {
                get { return this._avionicsOrSeatBelt; }
            }
            public byte sequence
            {
                get { return this._sequence; }
            }
            public string state
            {
                get { return this._state; }
            }

            private bool _departureAirportClosest;
            private bool _exitOpen;
            private bool _parkingBrakeOn;
            private bool _engineRunning;
            private bool _landingLightsOn;
            private bool _onGround;
            private bool _pushingBack;
            private bool _avionicsOrSeatBelt;
            private byte _sequence;
            private string _state;

            public override string ToString()
            {
                StringBuilder message = new StringBuilder();

                message.Append("departureAirportClosest=");
                message.Append(_departureAirportClosest);
                message.Append(", exitOpen=");
                message.Append(_exitOpen);
                message.Append(", parkingBrakeOn=");
                message.Append(_parkingBrakeOn);
                message.Append(", engineRunning=");
                message.Append(_engineRunning);
                message.Append(", landingLightsOn=");
                message.Append(_landingLightsOn);
                message.Append(", onGround=");
                message.Append(_onGround);
                message.Append(", pushingBack=");
                message.Append(_pushingBack);
                message.Append(", avionicsOrSeatBelt=");
                message.Append(_avionicsOrSeatBelt);
                message.Append(", state=");
                message.Append(state);
                message.Append(", sequence=");
                message.Append(sequence);

                return message.ToString();
            }
        }

        /// <summary>
        /// A relative path, so StreamReader resolves it against the process's current working
        /// directory.
        /// </summary>
        private const string STATE_MAP_FILE = "Data/UserAircraftStates.csv";
        /// <summary>
        /// Sequence of the row named "push back 1". It stays 0 if no such row exists, which makes
        /// HasPushedBack true for every state.
        /// </summary>
        private byte _pushback1Sequence;
        private uint _cruiseSpeed;
        private bool _slewActive;
        private uint _com1Frequency;
        private FS_STATE _state;
        private Aircraft.SIMPLE_VECTOR _vector;
        /// <summary>
        /// When set, the gear (or else flaps) flag stands in for the landing-lights flag while the
        /// state is "takeoff 2" near departure, or "enroute"/"landing" near arrival.
        /// </summary>
        public bool gearsWork;
        public bool flapsWork;
        /// <summary>
        /// Order matters: FindUserState returns the first matching row, and each row's sequence is
        /// its position among data rows.
        /// </summary>
        private List<USER_STATES_CONFIGURATION> _userStatesMap = new List<USER_STATES_CONFIGURATION>();
        private double _distanceFromDepartureAirport;
        private USER_STATES _currentState = new USER_STATES();
        /// <summary>
        /// Starts at double.MaxValue while the departure distance starts at 0, so until both Update
        /// methods run the aircraft counts as closest to departure.
        /// </summary>
        private double _distanceToArrivalAirport = double.MaxValue;
        private Airport _arrivalAirport;
        private Airport _departureAirport;
        public string sim_FlightPlanDepIcao;
        public string sim_FlightPlanArrIcao;
        private BasicRadio _com1UserBackup;

        public InternalData internalData;

        public uint cruiseSpeed { get { return _cruiseSpeed; } set { _cruiseSpeed = value; } }
        public bool slewActive { get { return _slewActive; } set { _slewActive = value; } }
        public uint com1Frequency { get { return _com1Frequency; } set { _com1Frequency = value; } }
        public FS_STATE fsState { get { return _state; } set { _state = value; } }
        public Aircraft.SIMPLE_VECTOR vector { get { return _vector; } set { _vector = value; } }
        public double DistanceFromDepartureAirport { get { return _distanceFromDepartureAirport; } }
        /// <summary>
        /// Needs SetDepartureAirport first, because a null airport makes this throw. It uses the
        /// current vector's position and rounds to three decimals, e.g. 12.34567 becomes 12.346.
        /// </summary>
        public void UpdateDepartureDistance() 
        { 
            _distanceFromDepartureAirport = 
                Math.Round(_departureAirport.GetDistance(this.vector.latitude, 
                                                         this.vector.longitude), 3); 
        }
        public double DistanceToArrivalAirport { get { return _distanceToArrivalAirport; } }
        /// <summary>
        /// Same as UpdateDepartureDistance but for the arrival airport, which SetArrivalAirport
        /// must have set.
        /// </summary>
        public void UpdateArrivalDistance() 
        { 
            _distanceToArrivalAirport = 
                Math.Round(_arrivalAirport.GetDistance(this.vector.latitude, 
                                                       this.vector.longitude), 3); 
        }
        public Airport ArrivalAirport { get { return _arrivalAirport; } }
        /// <summary>
        /// Looks the airport up in the shared CacheManager singleton's airport cache and replaces
        /// any previous arrival airport.
        /// </summary>
        public void SetArrivalAirport(string airportName)
        {
            CacheManager cacheManager = CacheManager.Instance;

            _arrivalAirport = cacheManager.airports.Get(airportName, true);
        }
        public Airport DepartureAirport { get { return _departureAirport; } }
        public void SetDepartureAirport(string airportName)
        {
            CacheManager cacheManager = CacheManager.Instance;

            _departureAirport = cacheManager.airports.Get(airportName, true);
        }
        public BasicRadio Com1Backup { get { return _com1UserBackup; } }
        /// <summary>
        /// Stores the given BCD-encoded frequency as a new BasicRadio; ClearCom1Backup drops it
        /// back to null.
        /// </summary>
        public void SetCom1Backup(int bcdFrequency)
        {
            _com1UserBackup = new BasicRadio(bcdFrequency, 0, true);
        }
        public void ClearCom1Backup()
        {
            _com1UserBackup = null;
        }

        /// <summary>
        /// LoadStates reads the CSV synchronously, so a missing or unreadable file makes the
        /// constructor throw. ResetState then sets the starting state.
        /// </summary>
        public UserAircraft()
        {
            LoadStates();
            ResetState();
        }

        /// <summary>
        /// Sequence 0 means that on the next evaluation any matched row, all of which have sequence
        /// 1 or higher, becomes the current state.
        /// </summary>
        public void ResetState()
        {
            _currentState.fsState = "unknown";
            _currentState.sequence = 0;
        }

        /// <summary>
        /// Returns the new state name when it advances, "go around" for the landing-to-enroute
        /// case, and null when nothing changes. It reads _currentState before updating it, so calls
        /// must come in time order.
        /// </summary>
        public string EvaluateState(ref FS_STATE fsState, StbSettings settings)
        {
            bool isClosest;
            bool compositeLightsGearFlaps;

            // Determine if the aircrafts location puts it near the departure or arrival airports
            if (_distanceFromDepartureAirport < _distanceToArrivalAirport)
            {
                isClosest = true;
                // Only while the current state is "takeoff 2" does gear, then flaps, replace
                // landing lights in the light flag, in that order of preference.
                if (_currentState.fsState == "takeoff 2")
                {
                    if (gearsWork)
                        compositeLightsGearFlaps = fsState.gearDown > 0;
                    else if (flapsWork)
                        compositeLightsGearFlaps = fsState.flapsDown > 0;
                    else
                        compositeLightsGearFlaps = fsState.landingLightsAreOn > 0;
                }
                else
                    compositeLightsGearFlaps = fsState.landingLightsAreOn > 0;
            }
            else
            {
                isClosest = false;
                // Near arrival the substitution applies only in "enroute" or "landing"; every
                // other state uses the landing lights.
                if (_currentState.fsState == "enroute" ||
                    _currentState.fsState == "landing")
                {
                    if (gearsWork)
                        compositeLightsGearFlaps = fsState.gearDown > 0;
                    else if (flapsWork)
                        compositeLightsGearFlaps = fsState.flapsDown > 0;
                    else
                        compositeLightsGearFlaps = fsState.landingLightsAreOn > 0;
                }
                else
                    compositeLightsGearFlaps = fsState.landingLightsAreOn > 0;
            }

            bool finalCallState;
            
            // The chosen switch becomes the avionicsOrSeatBelt flag that the CSV rows are matched
            // on.
            if ((int)settings.finalCallEvent == (int)FINAL_CALL_EVENT.AVIONICS_SWITCH)
            {
                if (TraceLog.isActive)
                    TraceLog.Write("UserAircraft.EvaluateState: Using avionics switch as final call event");

                finalCallState = fsState.avionicsCircuitIsOn > 0;
            }
            else
            {
                if (TraceLog.isActive)
                    TraceLog.Write("UserAircraft.EvaluateState: Using seatbelt switch as final call event");

                finalCallState = fsState.fastenBelts > 0;
            }

            // Yields "unknown" with sequence 0 when no row matches, and the sequence test below
            // then ignores that result.
            USER_STATES newState = FindUserState(isClosest,
                                                 compositeLightsGearFlaps,
                                                 finalCallState,
                                                 ref fsState);

            if (TraceLog.isActive)
                TraceLog.Write(String.Format("EvaluateState: Converting departureAirportClosest:{0}, fsState:({1}) to User State ({2}).",
                                              isClosest,
                                              fsState,
                                              newState));

            // Check for go arounds equal here because new enroute state can be same as landing state
            if (_currentState.fsState == "landing" &&
                newState.fsState == "enroute")
            {
                // Sequence 0 lets the next matched row, whatever its position, replace "go
                // around". It also makes HasPushedBack false until a row at or past "push back 1"
                // matches again.
                _currentState.fsState = "go around";
                _currentState.sequence = 0;
                if (TraceLog.isActive)
                    TraceLog.Write("EvaluateState(): Go Around");
                
                return "go around";
            }

            // Strictly higher only, so phases move forward through the CSV order. For example,
            // current sequence 5 with a match at 3 or 5 returns null, while a match at 7 becomes
            // current and its name is returned.
            if (newState.sequence > _currentState.sequence)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("EvaluateState(): New User State in force: ({0}) changed from ({1}).",
                                                  newState, _currentState));

                _currentState = newState;

                return newState.fsState;
            }
            else
            {
                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("EvaluateState(): No changed in user state ({0}) to possible new state ({1}).",
                                                  _currentState, newState));

                return null;
            }
        }

        /// <summary>
        /// Linear scan in file order. The simulator int fields count as true when &gt; 0, but
        /// engines go through IsAnEngineRunning, which needs exactly 1. The first row whose eight
        /// flags all agree wins, so later rows with the same flags are never reached.
        /// </summary>
        private USER_STATES FindUserState(bool departureAirportClosest,
                                          bool compositeLightsGearFlaps,
                                          bool finalCallState,
                                          ref FS_STATE fsState)
        {
            bool engineRunning = IsAnEngineRunning(ref fsState);

            foreach (USER_STATES_CONFIGURATION state in _userStatesMap)
            {
                if ((state.avionicsOrSeatBelt     == finalCallState) &&
                    (state.departureAirportClosest== departureAirportClosest) &&
                    (state.engineRunning          == engineRunning) &&
                    (state.exitOpen               == fsState.exitIsOpen > 0) &&
                    (state.landingLightsOn        == compositeLightsGearFlaps) &&
                    (state.onGround               == fsState.onGround > 0) &&
                    (state.parkingBrakeOn         == fsState.parkingBrakeIsOn > 0) &&
                    (state.pushingBack            == fsState.pushingback > 0))
                {
                    USER_STATES s = new USER_STATES();           
                    s.fsState = state.state;
                    s.sequence = state.sequence;
                    return s;
                }
            }

            USER_STATES t = new USER_STATES();
            t.fsState = "unknown";
            t.sequence = 0;
            return t;
        }

        /// <summary>
        /// Exact, case-sensitive name match on the first such row. On a miss it returns a default
        /// struct with a null state, all flags false and sequence 0.
        /// </summary>
        public USER_STATES_CONFIGURATION GetStateConfig(string state)
        {
            foreach (USER_STATES_CONFIGURATION s in _userStatesMap)
            {
                if (s.state == state)
                    return s;
            }

            USER_STATES_CONFIGURATION t = new USER_STATES_CONFIGURATION();

            return t;
        }

        /// <summary>
        /// Blank lines and lines starting with '#' after trimming are skipped and not counted, so
        /// sequence is the 1-based index among data rows only. lineNumber is a byte, so past 255
        /// data rows it wraps to 0 under default unchecked arithmetic.
        /// </summary>
        private void LoadStates()
        {
             StreamReader sr = new StreamReader(STATE_MAP_FILE, Encoding.UTF8);

             string line;

             byte lineNumber = 0;
             while ((line = sr.ReadLine()) != null)
             {
                 line = line.Trim();
                 if (!line.Equals(String.Empty))
                 {
                     // if line does not have comment at front
                     if (line[0] != '#')
                     {
                         lineNumber++;
                         USER_STATES_CONFIGURATION userState = new USER_STATES_CONFIGURATION(line, lineNumber);
                         _userStatesMap.Add(userState);
                         if (TraceLog.isActive)
                             TraceLog.Write("UserAircraft.LoadStates() Loaded " + userState.ToString());
                         // If several rows share this name, the last one's sequence is kept.
                         if (userState.state == "push back 1")
                             _pushback1Sequence = lineNumber;

                     }
                 }
             }
        }

        /// <summary>
        /// True once the current sequence is at or past the "push back 1" row. For example, with
        /// that row at sequence 4, states at 4 or above return true and "unknown" (0) returns
        /// false.
        /// </summary>
        public bool HasPushedBack()
        {
            return (_currentState.sequence >= _pushback1Sequence) ? true : false; 
        }

        /// <summary>
        /// Reads the stored fsState snapshot rather than the struct passed to EvaluateState;
        /// Convert.ToBoolean treats any non-zero int as true.
        /// </summary>
        public bool IsOnGround()
        {
            return Convert.ToBoolean(_state.onGround);
        }

        /// <summary>
        /// Only a value of exactly 1 counts as running, so 2 or -1 in every engine field returns
        /// false.
        /// </summary>
        public static bool IsAnEngineRunning(ref FS_STATE userStateGroup)
        {
            if (userStateGroup.engine1Running == 1 || userStateGroup.engine2Running == 1 ||
                userStateGroup.engine3Running == 1 || userStateGroup.engine4Running == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same comparison as EvaluateState; equal distances count as closest to arrival.
        /// </summary>
        public bool IsClosestToDeparture()
        {
            if (_distanceFromDepartureAirport < _distanceToArrivalAirport)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Case-sensitive and exact: only "1" and "True" give true, so "true", "yes" or null all
        /// give false.
        /// </summary>
        public static bool ToBoolean(string value)
        {
            if (value == "1" || value == "True")
                return true;
            else
                return false;
        }
    }
}
