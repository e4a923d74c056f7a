/*
 * Holds the user aircraft's latest simulator switch snapshot, its position vector, its departure
 * and arrival airports with their distances, and an optional COM1 backup radio. It classifies the
 * snapshot into a named flight phase using a table of rows loaded from a CSV file at construction.
 * Callers set both airports and the vector, then call UpdateDepartureDistance and
 * UpdateArrivalDistance before EvaluateState, because EvaluateState first decides which airport is
 * closer. EvaluateState reports a phase only when the matched row comes later in the file than the
 * current one, or when a landing falls back to enroute. In that second case it reports a
 * go-around.
 */
using System;
using System.Collections.Generic;
using System.Text;
using STB.Messages;
using System.Runtime.InteropServices;
using STB.Simulator;
using FSObjects;
using STB.FsRadio;

namespace STB.Board {
    public class UserAircraft {
        /// <summary>
        /// Relative path, so it resolves against the process's current directory. It is read once,
        /// in the constructor.
        /// </summary>
        const string STATE_MAP_FILE = "Data/UserAircraftStates.csv";


        /// <summary>
        /// Sequence number of the row named "push back 1". If no row has that name it stays 0, and
        /// HasPushedBack then returns true for every state.
        /// </summary>
        byte _pushback1Sequence;
        FS_STATE _state;
        Aircraft.SIMPLE_VECTOR _vector;
        /// <summary>
        /// When set, the gear position (or, failing that, the flap position) stands in for the
        /// landing-light switch in some phases of EvaluateState.
        /// </summary>
        public bool gearsWork;
        public bool flapsWork;

        Airport _arrivalAirport;
        Airport _departureAirport;

		 public uint cruiseSpeed {
            get {
                return _cruiseSpeed;
            }
            set {
                _cruiseSpeed = value;
            }
        }
		public bool slewActive {
            get {
                return _slewActive;
            }
            set {
                _slewActive = value;
            }
        }

        public uint com1Frequency {
            get {
                return _com1Frequency;
            }
            set {
                _com1Frequency = value;
            }
        }

        public FS_STATE fsState {
            get {
                return _state;
            }
            set {
                _state = value;
            }
        }

        public Aircraft.SIMPLE_VECTOR vector {
            get {
                return _vector;
            }
            set {
                _vector = value;
            }
        }
        public double DistanceFromDepartureAirport {
            get {
                return _distanceFromDepartureAirport;
            }
        }

        public void UpdateDepartureDistance() {
            // Needs SetDepartureAirport to have been called first. The result is rounded to three
            // decimals with Math.Round's default to-even rule, so 12.34567 becomes 12.346.
            _distanceFromDepartureAirport = Math.Round(_departureAirport.GetDistance(vector.latitude, vector.longitude), 3);
        }

        public double DistanceToArrivalAirport {
            get {
                return _distanceToArrivalAirport;
            }
        }

        public void UpdateArrivalDistance() {
            // Needs SetArrivalAirport to have been called first. It is rounded the same way as the
            // departure distance.
            _distanceToArrivalAirport = Math.Round(_arrivalAirport.GetDistance(vector.latitude, vector.longitude), 3);
        }

        public Airport ArrivalAirport {
            get {
                return _arrivalAirport;
            }
        }
        public void SetArrivalAirport(string airportName) {
            CacheManager cache = CacheManager.Instance;
            // The airport object comes from the shared CacheManager singleton. The distance is not
            // recomputed here, so UpdateArrivalDistance must be called again afterwards.
            _arrivalAirport = cache.airports.Get(airportName, true);
        }

        public Airport DepartureAirport {
            get {
                return _departureAirport;
            }
        }

        public void SetDepartureAirport(string airportName) {
            CacheManager cache = CacheManager.Instance;
            _departureAirport = cache.airports.Get(airportName, true);
        }

        public BasicRadio Com1Backup {
            get {
                return _com1UserBackup;
            }
        }

        public void SetCom1Backup(int bcdFrequency) {
            // Replaces any earlier backup. The frequency is passed on in BCD form as given.
            _com1UserBackup = new BasicRadio(bcdFrequency, 0, true);
        }

        public void ClearCom1Backup() {
            // After this, Com1Backup returns null until SetCom1Backup is called again.
            _com1UserBackup = null;
        }


        /// <summary>
        /// Sequential with Pack = 1, the thirteen Int32 fields form a fixed 52-byte block, so field
        /// order and types must match the data marshaled into it. A field counts as on where it is
        /// greater than zero, except the engine fields, which must equal exactly 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FS_STATE {
            public Int32 onGround;
            public Int32 pushingback;
            public Int32 exitIsOpen;
            public Int32 landingLightsAreOn;
            public Int32 parkingBrakeIsOn;
            public Int32 engine1Running;
            public Int32 engine2Running;
            public Int32 engine3Running;
            public Int32 engine4Running;
            public Int32 avionicsCircuitIsOn;
            public Int32 gearDown;
            public Int32 flapsDown;
            public Int32 fastenBelts;

            /// <summary>
            /// The output lists flapsDown before gearDown, unlike the field order.
            /// </summary>
            public override string ToString() {
                StringBuilder builder = new StringBuilder();

                // Only the true/false inputs
                builder.Append("OnGround:"); builder.Append(onGround);
                builder.Append(", pushingBack:"); builder.Append(pushingback);
                builder.Append(", exitIsOpen:"); builder.Append(exitIsOpen);
                builder.Append(", landingLightsOn:"); builder.Append(landingLightsAreOn);
                builder.Append(", parkingBrakeOn:"); builder.Append(parkingBrakeIsOn);
                builder.Append(", engine1Running:"); builder.Append(engine1Running);
                builder.Append(", engine2Running:"); builder.Append(engine2Running);
                builder.Append(", engine3Running:"); builder.Append(engine3Running);
                builder.Append(", engine4Running:"); builder.Append(engine4Running);
                builder.Append(", avionicsCircuitOn:"); builder.Append(avionicsCircuitIsOn);
                builder.Append(", flapsDown:"); builder.Append(flapsDown);
                builder.Append(", gearDown:"); builder.Append(gearDown);
                builder.Append(", fastenBelts:"); builder.Append(fastenBelts);

                return builder.ToString();
            }
        }

        public void ResetState() {
            // Sequence 0 is below every loaded row (they start at 1), so the next matched row is
            // always accepted.
            _currentState.fsState = "unknown";
            _currentState.sequence = 0;
        }

        /// <summary>
        /// Builds three booleans from the snapshot: which airport is closer, a composite
        /// light/gear/flaps flag, and the final-call switch. It matches them with the raw switches
        /// against the loaded rows. It returns the new phase name, "go around", or null when
        /// nothing advances.
        /// </summary>
        public string EvaluateState(ref FS_STATE fsState, StbSettings settings) {

            bool departureAirportClosest;
            bool landingLightsAreOn;

            // A tie counts as closer to arrival. Before any distance update the departure distance
            // is 0 and the arrival distance is double.MaxValue, so the aircraft starts out closest
            // to departure.
            if (_distanceFromDepartureAirport < _distanceToArrivalAirport) {
                departureAirportClosest = true;
                if (_currentState.fsState == "takeoff 2") {
                    // In "takeoff 2" the composite flag follows the gear if gears work, otherwise
                    // the flaps, otherwise the real landing lights. The form !(x <= 0) is the same
                    // as x > 0.
                    if (gearsWork)
                        landingLightsAreOn = !(fsState.gearDown <= 0);
                    else if (flapsWork)
                        landingLightsAreOn = !(fsState.flapsDown <= 0);
                    else
                        landingLightsAreOn = !(fsState.landingLightsAreOn <= 0);
                }
                else landingLightsAreOn = fsState.landingLightsAreOn > 0;
            } else {
                departureAirportClosest = false;
                if (_currentState.fsState == "enroute" || _currentState.fsState == "landing") {
                    // Near arrival, during "enroute" or "landing" the same
                    // gear-then-flaps-then-lights choice applies. In all other phases the real
                    // light switch is used.
                    if (gearsWork) landingLightsAreOn = fsState.gearDown > 0;
                    else if (flapsWork) landingLightsAreOn = fsState.flapsDown > 0;
                    else landingLightsAreOn = fsState.landingLightsAreOn > 0;
                }
                else {
                    landingLightsAreOn = fsState.landingLightsAreOn > 0;
                }
            }

            bool finalCallSwitchState;

            // The settings decide which physical switch feeds the avionicsOrSeatBelt column of the
            // state rows.
            if (settings.finalCallEvent == FINAL_CALL_EVENT.AVIONICS_SWITCH) {
                if (TraceLog.isActive)
                    TraceLog.Write("UserAircraft.EvaluateState: Using avionics switch as final call event");
                finalCallSwitchState = fsState.avionicsCircuitIsOn > 0;
            } else {
                if (TraceLog.isActive)
                    TraceLog.Write("UserAircraft.EvaluateState: Using seatbelt switch as final call event");
                finalCallSwitchState = fsState.fastenBelts > 0;
            }

            USER_STATES userState = FindUserState(departureAirportClosest, landingLightsAreOn, finalCallSwitchState, ref fsState);

            if (TraceLog.isActive)
                TraceLog.Write(string.Format("EvaluateState: Converting departureAirportClosest:{0}, fsState:({1}) to User State ({2}).", departureAirportClosest, fsState, userState));

            // This is checked before the sequence rule. Falling back from landing to enroute would
            // otherwise be rejected, because enroute has a lower sequence. Setting the sequence to
            // 0 lets the next matched row with sequence 1 or more be accepted.
            if (_currentState.fsState == "landing" && userState.fsState == "enroute") {
                _currentState.fsState = "go around";
                _currentState.sequence = 0;
                if (TraceLog.isActive)
                    TraceLog.Write("EvaluateState(): Go Around");
                return "go around";
            }

            // Phases only move forward. With the current sequence at 5, a match of 3 or 5 returns
            // null and a match of 7 is adopted. An "unknown" result has sequence 0 and so is never
            // adopted.
            if (userState.sequence > _currentState.sequence) {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("EvaluateState(): New User State in force: ({0}) changed from ({1}).", userState, _currentState));
                _currentState = userState;
                return userState.fsState;
            } else {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("EvaluateState(): No changed in user state ({0}) to possible new state ({1}).", _currentState, userState));
                return null;
            }
        }

        public enum AIRPORTS_TYPE : int {
            SIM_FLIGHT_PLAN,
            USER_SPECIFIED,
            NO_VALUE
        }
        public enum ARRIVAL_SCHEDULE_TYPE : int {
            STB_CALCULATED,
            USER_SPECIFIED,
            NO_VALUE
        }

        public enum DEPARTURE_SCHEDULE_TYPE : int {
            STB_CALCULATED,
            USER_SPECIFIED,
            NO_VALUE
        }

        public enum FINAL_CALL_EVENT {
            AVIONICS_SWITCH,
            SEATBELT_SWITCH
        }

        /// <summary>
        /// A phase name with its row position. Larger sequence numbers mean later phases.
        /// </summary>
        public struct USER_STATES {
            public string fsState;
            public byte sequence;
            public override string ToString() {
                return string.Format("fsState: {0}, sequence: {1}", fsState, sequence);
            }
        }

        #region USER_STATES AND FS STATE CODE
        /// <summary>
        /// Rows are kept in file order. FindUserState takes the first row that matches, so an
        /// earlier row shadows a later one with the same conditions.
        /// </summary>
        List<USER_STATES_CONFIGURATION> _userStatesMap = new List<USER_STATES_CONFIGURATION>();
        USER_STATES _currentState = new USER_STATES(); 



        public struct USER_STATES_CONFIGURATION {
            bool _departureAirportClosest;
            bool _exitOpen;
            bool _parkingBrakeOn;
            bool _engineRunning;
            bool _landingLightsOn;
            bool _onGround;
            bool _pushingBack;
            bool _avionicsOrSeatBelt;
            byte _sequence;
            string _state;

            public bool departureAirportClosest {
                get {
                    return _departureAirportClosest;
                }
            }
            public bool exitOpen {
                get {
                    return _exitOpen;
                }
            }

            public bool parkingBrakeOn {
                get {
                    return _parkingBrakeOn;
                }
            }
            public bool engineRunning {
                get {
                    return _engineRunning;
                }
            }
            public bool landingLightsOn {
                get {
                    return _landingLightsOn;
                }
            }
            public bool onGround {
                get {
                    return _onGround;
                }
            }
            public bool pushingBack {
                get {
                    return _pushingBack;
                }
            }

            public bool avionicsOrSeatBelt {
                get {
                    return _avionicsOrSeatBelt;
                }
            }

            public byte sequence {
                get {
                    return _sequence;
                }
            }

            public string state {
                get {
                    return _state;
                }
            }

            /// <summary>
            /// Splits the row on commas. Fields 0 to 7 are the eight conditions in the order
            /// assigned below, and field 8 is the phase name, for example "1,0,0,1,0,1,1,0,push
            /// back 1". A row with fewer than nine fields throws IndexOutOfRangeException, extra
            /// fields are ignored, and a phase name cannot contain a comma.
            /// </summary>
            public USER_STATES_CONFIGURATION(string composite, byte sequence) {
                string[] fields = composite.Split(',');
                _departureAirportClosest = ToBoolean(fields[0]);
                _exitOpen = ToBoolean(fields[1]);
                _parkingBrakeOn = ToBoolean(fields[2]);
                _engineRunning = ToBoolean(fields[3]);
                _landingLightsOn = ToBoolean(fields[4]);
                _onGround = ToBoolean(fields[5]);
                _pushingBack = ToBoolean(fields[6]);
                _avionicsOrSeatBelt = ToBoolean(fields[7]);
                _state = fields[8];
                _sequence = sequence;
            }

            public override string ToString() {
                StringBuilder builder = new StringBuilder();
                builder.Append("departureAirportClosest="); builder.Append(_departureAirportClosest); builder.Append(", ");
                builder.Append("exitOpen="); builder.Append(_exitOpen); builder.Append(", ");
                builder.Append("parkingBrakeOn="); builder.Append(_parkingBrakeOn); builder.Append(", ");
                builder.Append("engineRunning="); builder.Append(_engineRunning); builder.Append(", ");
                builder.Append("landingLightsOn="); builder.Append(_landingLightsOn); builder.Append(", ");
                builder.Append("onGround="); builder.Append(_onGround); builder.Append(", ");
                builder.Append("pushingBack="); builder.Append(_pushingBack); builder.Append(", ");
                builder.Append("avionicsOrSeatBelt="); builder.Append(_avionicsOrSeatBelt); builder.Append(", ");
                builder.Append("state="); builder.Append(state); builder.Append(", ");
                builder.Append("sequence="); builder.Append(sequence);
                return builder.ToString();
            }
        }

        uint _cruiseSpeed = 0;
		bool _slewActive = false;
        uint _com1Frequency = 0;
        double _distanceFromDepartureAirport = 0;
        /// <summary>
        /// double.MaxValue, so the aircraft counts as closer to departure until the first
        /// arrival-distance update.
        /// </summary>
        double _distanceToArrivalAirport = 1.7976931348623157E+308;

        public string sim_FlightPlanDepIcao = null;
        public string sim_FlightPlanArrIcao = null;

        BasicRadio _com1UserBackup = null;

        public FSObjects.Flights.InternalData internalData = null;

        /// <summary>
        /// Loads the state table before resetting. If the state map file is missing, the
        /// StreamReader constructor throws and construction fails.
        /// </summary>
        public UserAircraft() {
            LoadStates();
            ResetState();
        }

        void LoadStates() {
            System.IO.StreamReader reader = new System.IO.StreamReader(STATE_MAP_FILE, System.Text.Encoding.UTF8);
            string row = null;
            byte sequence = 0;
            // Blank lines and lines starting with '#' are skipped without using a sequence number.
            // Data rows are numbered from 1. The counter is a byte, so in an unchecked context a
            // 256th data row wraps to 0.
            while ((row = reader.ReadLine()) != null) {
                row = row.Trim();

                if (row.Equals("") || row[0] == '#') {
                    continue;
                }


                sequence++;

                string[] parts = row.Split(',');

                USER_STATES_CONFIGURATION cfg = new USER_STATES_CONFIGURATION(row, sequence);
                _userStatesMap.Add(cfg);
                if (TraceLog.isActive)
                    TraceLog.Write("UserAircraft.LoadStates() Loaded " + cfg.ToString());

                // If several rows are named "push back 1", the last one sets the value.
                if (cfg.state == "push back 1")
                    _pushback1Sequence = sequence;
            }
        }

        /// <summary>
        /// Returns the first row with the given name. If none matches, it returns the default
        /// struct: every condition false, state null and sequence 0.
        /// </summary>
        public USER_STATES_CONFIGURATION GetStateConfig(string state) {
            foreach (USER_STATES_CONFIGURATION cfg in _userStatesMap) {
                if (cfg.state == state) {
                    return cfg;
                }
            }
            return new USER_STATES_CONFIGURATION();
        }

        public bool HasPushedBack() {
            // True once the current row is at or after "push back 1" in file order. The go-around
            // reset to 0 makes it false again.
            return _currentState.sequence >= _pushback1Sequence;
        }

        public bool IsOnGround() {
            // Reads the stored fsState property, not the snapshot passed to EvaluateState. Any
            // nonzero onGround value counts as true.
            return Convert.ToBoolean(_state.onGround);
        }

        /// <summary>
        /// A row matches only when all eight conditions agree. The engine condition is true when
        /// any of the four engines is running. No match yields "unknown" with sequence 0.
        /// </summary>
        USER_STATES FindUserState(bool departureAirportClosest, bool compositeLightsGearFlaps, bool finalCallState, ref FS_STATE fsState) {
            bool engineRunning = IsAnEngineRunning(ref fsState);
            foreach (USER_STATES_CONFIGURATION cfg in _userStatesMap) {
                if (cfg.avionicsOrSeatBelt == finalCallState
                    && cfg.departureAirportClosest == departureAirportClosest
                    && cfg.engineRunning == engineRunning
                    && cfg.exitOpen == (fsState.exitIsOpen > 0)
                    && cfg.landingLightsOn == compositeLightsGearFlaps
                    && cfg.onGround == (fsState.onGround > 0)
                    && cfg.parkingBrakeOn == (fsState.parkingBrakeIsOn > 0)
                    && cfg.pushingBack == (fsState.pushingback > 0)
                    ) {
                    return new USER_STATES() {
                        fsState = cfg.state
                        ,
                        sequence = cfg.sequence
                    };
                }
            }

            return new USER_STATES() { fsState = "unknown", sequence = 0 };
        }

        public static bool IsAnEngineRunning(ref FS_STATE userStateGroup) {
            // Each engine flag must equal exactly 1. Other nonzero values do not count as running.
            return userStateGroup.engine1Running == 1 || userStateGroup.engine2Running == 1 ||
                userStateGroup.engine3Running == 1 || userStateGroup.engine4Running == 1;
        }


        public bool IsClosestToDeparture() {
            return _distanceFromDepartureAirport < _distanceToArrivalAirport;
        }

        public static bool ToBoolean(string value) {
            // Only "1" or "True" give true. The check is case-sensitive and does not trim, so
            // "true" and " 1" are false. Only the whole row is trimmed, not each field.
            return value == "1" || value == "True";
        }
        #endregion USER_STATES AND FS STATE CODE

        #region Description
        /// <summary>
        /// Each string takes a fixed inline buffer of SizeConst characters including the
        /// terminator, so, for example, flightNumber holds at most 7 characters and longer values
        /// are cut off when marshaled. Field order must match the unmanaged block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DESCRIPTION {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftMake;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftModel;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string aircraftTitle;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string atcId;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string atcAirlineName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string flightNumber;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string departureAirport;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string arrivalAirport;

            public uint cruiseSpeed;
            /// <summary>
            /// Unlike the bool fields on the class, these arrive as uint flags.
            /// </summary>
            public uint gearsWork;
            public uint flapsWork;

            public override string ToString() {
                return string.Format("Type: {0}, Model:{1}, Title:{2}, atcId:{3}, atcAirline:{4}, flightNumber:{5} DepAirport:{6}, ArrAirport:{7}, Cruise:{8}, GearsWork:{9}, FlapsWorks:{10}"
                        , aircraftMake, aircraftModel, aircraftTitle, atcId, atcAirlineName, flightNumber, departureAirport, arrivalAirport, cruiseSpeed, gearsWork, flapsWork);
            }
        }
        #endregion Description

        /// <summary>
        /// Four 4-byte fields packed into 16 bytes in this order. ToString leaves out timeZone.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SCHEDULE_TIME {
            public Int32 daySeconds;
            public UInt32 absoluteTime;
            public Int32 dayOfTheWeek;
            public Int32 timeZone; // designates the airport's associated time zone

            public override string ToString() {
                return string.Format("daySeconds:{0}, absoluteTime:{1}, weekDay: {2}", daySeconds, absoluteTime, dayOfTheWeek);
            }
        }

    }

}
