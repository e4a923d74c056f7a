// STAND-IN of the simulator's managed SimConnect API: one source built twice, as
// Microsoft.FlightSimulator.SimConnect (FSX, Fsx/) and as LockheedMartin.Prepar3D.SimConnect
// (Prepar3D v2, P3d/, with P3D defined). Only the members that the board's SimConnect wrapper calls.
// It is a plain simulator: it reads a small scenario file (the user aircraft, AI traffic, clock,
// known aircraft titles and airports; see stubs/sim/simconnect-scenario.txt) when a client opens
// it, answers the client's data definitions and requests from the scenario's values, carries out
// the AI calls on the scenario's objects, and raises the system events ObjectAdded, ObjectRemoved
// and Pause. Messages wait in a queue that ReceiveMessage delivers by raising the OnRecv events
// on the caller's thread; while messages wait, the user message is posted to the window that the
// client named (under Mono through the internal System.Windows.Forms.XplatUI.PostMessage).
// The scenario file: the environment variable STB_SIMCONNECT_SCENARIO, else
// simconnect-scenario.txt beside this assembly. Without it the constructor throws a COMException,
// as when no simulator runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

#if P3D
namespace LockheedMartin.Prepar3D.SimConnect
#else
namespace Microsoft.FlightSimulator.SimConnect
#endif
{
    public enum SIMCONNECT_PERIOD { NEVER, ONCE, SECOND }
    public enum SIMCONNECT_DATA_REQUEST_FLAG { DEFAULT, CHANGED }
    public enum SIMCONNECT_DATATYPE { INT32, FLOAT64, STRING8, STRING32, STRING64 }
    public enum SIMCONNECT_SIMOBJECT_TYPE { AIRCRAFT }
    public enum SIMCONNECT_EVENT_FLAG { GROUPID_IS_PRIORITY }
    public enum SIMCONNECT_DATA_SET_FLAG { DEFAULT }
    public enum SIMCONNECT_STATE { OFF, ON }
    public enum SIMCONNECT_EXCEPTION { SIZE_MISMATCH, UNRECOGNIZED_ID, NAME_UNRECOGNIZED, CREATE_OBJECT_FAILED, LOAD_FLIGHTPLAN_FAILED }

    public class SIMCONNECT_RECV { public uint dwID; }
    public class SIMCONNECT_RECV_OPEN : SIMCONNECT_RECV
    {
        public string szApplicationName;
        public uint dwApplicationVersionMajor, dwApplicationVersionMinor, dwApplicationBuildMajor, dwApplicationBuildMinor;
        public uint dwSimConnectVersionMajor, dwSimConnectVersionMinor, dwSimConnectBuildMajor, dwSimConnectBuildMinor;
    }
    public class SIMCONNECT_RECV_EXCEPTION : SIMCONNECT_RECV { public uint dwException, dwSendID; }
    public class SIMCONNECT_RECV_EVENT : SIMCONNECT_RECV { public uint uEventID, dwData; }
    public class SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE : SIMCONNECT_RECV_EVENT { }
    public class SIMCONNECT_RECV_SIMOBJECT_DATA : SIMCONNECT_RECV { public uint dwRequestID, dwObjectID; public object[] dwData; }
    public class SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE : SIMCONNECT_RECV_SIMOBJECT_DATA { public uint dwentrynumber, dwoutof; }
    public class SIMCONNECT_RECV_ASSIGNED_OBJECT_ID : SIMCONNECT_RECV { public uint dwRequestID, dwObjectID; }
    public class SIMCONNECT_RECV_SYSTEM_STATE : SIMCONNECT_RECV { public uint dwRequestID; public uint dwInteger; }

    public class SimConnect : IDisposable
    {
        public const uint SIMCONNECT_OBJECT_ID_USER = 0;
        public const uint SIMCONNECT_UNUSED = 0xFFFFFFFF;
        public const uint SIMCONNECT_GROUP_PRIORITY_STANDARD = 1900000000;

#if P3D
        private const string APPLICATION_NAME = "Lockheed Martin® Prepar3D® v2";
        private const uint VERSION_MAJOR = 2;
        private const string DOCUMENTS_FOLDER = "Prepar3D v2 Files";
#else
        private const string APPLICATION_NAME = "Microsoft Flight Simulator X";
        private const uint VERSION_MAJOR = 10;
        private const string DOCUMENTS_FOLDER = "Flight Simulator X Files";
#endif
        public delegate void RecvOpenEventHandler(SimConnect sender, SIMCONNECT_RECV_OPEN data);
        public delegate void RecvQuitEventHandler(SimConnect sender, SIMCONNECT_RECV data);
        public delegate void RecvExceptionEventHandler(SimConnect sender, SIMCONNECT_RECV_EXCEPTION data);
        public delegate void RecvEventEventHandler(SimConnect sender, SIMCONNECT_RECV_EVENT data);
        public delegate void RecvEventObjectAddremoveEventHandler(SimConnect sender, SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE data);
        public delegate void RecvSimobjectDataEventHandler(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data);
        public delegate void RecvSimobjectDataBytypeEventHandler(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE data);
        public delegate void RecvAssignedObjectIdEventHandler(SimConnect sender, SIMCONNECT_RECV_ASSIGNED_OBJECT_ID data);
        public delegate void RecvSystemStateEventHandler(SimConnect sender, SIMCONNECT_RECV_SYSTEM_STATE data);

        public event RecvOpenEventHandler OnRecvOpen;
        public event RecvQuitEventHandler OnRecvQuit;
        public event RecvExceptionEventHandler OnRecvException;
        public event RecvEventEventHandler OnRecvEvent;
        public event RecvEventObjectAddremoveEventHandler OnRecvEventObjectAddremove;
        public event RecvSimobjectDataEventHandler OnRecvSimobjectData;
        public event RecvSimobjectDataBytypeEventHandler OnRecvSimobjectDataBytype;
        public event RecvAssignedObjectIdEventHandler OnRecvAssignedObjectId;
        public event RecvSystemStateEventHandler OnRecvSystemState;

        private sealed class Datum { public string name; public SIMCONNECT_DATATYPE type; public float epsilon; }
        private sealed class Request { public uint definition, objectId, interval, wait; public bool changed; public object[] last; }
        private sealed class SimObject
        {
            public uint id;
            public bool frozen;
            public Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        private static readonly string[] TIME_DATUMS = { "LOCAL TIME", "ZULU TIME", "ABSOLUTE TIME", "LOCAL DAY OF WEEK", "LOCAL DAY OF MONTH",
                                                          "LOCAL MONTH OF YEAR", "LOCAL YEAR", "ZULU DAY OF WEEK", "TIME ZONE OFFSET" };

        private readonly object _sync = new object();
        private readonly Queue<SIMCONNECT_RECV> _queue = new Queue<SIMCONNECT_RECV>();
        private readonly IntPtr _hWnd;
        private readonly uint _userMessage;
        private bool _posted;
        private uint _sendId;
        private System.Threading.Timer _timer;
        private DateTime _lastTick = DateTime.UtcNow;

        private readonly Dictionary<uint, List<Datum>> _definitions = new Dictionary<uint, List<Datum>>();
        private readonly Dictionary<uint, Type> _structs = new Dictionary<uint, Type>();
        private readonly Dictionary<uint, Request> _requests = new Dictionary<uint, Request>();
        private readonly Dictionary<uint, string> _clientEvents = new Dictionary<uint, string>();
        private readonly Dictionary<string, uint> _systemEvents = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<uint> _notifiedEvents = new HashSet<uint>();

        // The scenario: sim state, clock, known aircraft (title -> type, model, airline, cruise
        // speed), airports (ICAO -> latitude, longitude, altitude, parking) and objects by id.
        private uint _simState;
        private DateTime _zulu;
        private int _timeZoneOffset;
        private bool _paused;
        private readonly Dictionary<string, string[]> _aircraft = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string[]> _airports = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private readonly SortedDictionary<uint, SimObject> _objects = new SortedDictionary<uint, SimObject>();
        private uint _userId, _nextId;

        public SimConnect(string szName, IntPtr hWnd, uint UserEventWin32, WaitHandle hEventHandle, uint ConfigIndex)
        {
            string file = Environment.GetEnvironmentVariable("STB_SIMCONNECT_SCENARIO");
            if (string.IsNullOrEmpty(file))
                file = Path.Combine(Path.GetDirectoryName(typeof(SimConnect).Assembly.Location), "simconnect-scenario.txt");
            if (!File.Exists(file))
                throw new COMException("No simulator to connect to: scenario file " + file + " not found", unchecked((int)0x80004005));
            LoadScenario(file);

            _hWnd = hWnd;
            _userMessage = UserEventWin32;
            Enqueue(new SIMCONNECT_RECV_OPEN
            {
                szApplicationName = APPLICATION_NAME,
                dwApplicationVersionMajor = VERSION_MAJOR,
                dwSimConnectVersionMajor = VERSION_MAJOR
            });
            Post();
            _timer = new System.Threading.Timer(delegate { Tick(); }, null, 1000, 1000);
        }

        private void LoadScenario(string file)
        {
            SimObject current = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int equals = line.IndexOf('=');
                if (current != null && equals > 0)
                {
                    current.values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    continue;
                }
                string[] f = line.Split(',').Select(s => s.Trim()).ToArray();
                switch (f[0])
                {
                    case "sim":
                        _simState = uint.Parse(f[1]);
                        _zulu = DateTime.ParseExact(f[2], "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                        _timeZoneOffset = int.Parse(f[3]);
                        break;
                    case "aircraft":
                        _aircraft[f[1]] = f;
                        break;
                    case "airport":
                        _airports[f[1]] = f;
                        break;
                    case "object":
                        current = new SimObject { id = uint.Parse(f[1]) };
                        _objects[current.id] = current;
                        if (f.Length > 2 && f[2] == "user")
                            _userId = current.id;
                        _nextId = Math.Max(_nextId, current.id + 1);
                        break;
                }
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                if (_timer != null)
                    _timer.Dispose();
                _timer = null;
                _queue.Clear();
            }
        }

        // Delivers the waiting messages by raising their events on this thread.
        public void ReceiveMessage()
        {
            while (true)
            {
                SIMCONNECT_RECV message;
                lock (_sync)
                {
                    if (_queue.Count == 0)
                    {
                        _posted = false;
                        return;
                    }
                    message = _queue.Dequeue();
                }
                Dispatch(message);
            }
        }

        private void Dispatch(SIMCONNECT_RECV m)
        {
            if (m is SIMCONNECT_RECV_OPEN) { if (OnRecvOpen != null) OnRecvOpen(this, (SIMCONNECT_RECV_OPEN)m); }
            else if (m is SIMCONNECT_RECV_EXCEPTION) { if (OnRecvException != null) OnRecvException(this, (SIMCONNECT_RECV_EXCEPTION)m); }
            else if (m is SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE) { if (OnRecvEventObjectAddremove != null) OnRecvEventObjectAddremove(this, (SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE)m); }
            else if (m is SIMCONNECT_RECV_EVENT) { if (OnRecvEvent != null) OnRecvEvent(this, (SIMCONNECT_RECV_EVENT)m); }
            else if (m is SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE) { if (OnRecvSimobjectDataBytype != null) OnRecvSimobjectDataBytype(this, (SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE)m); }
            else if (m is SIMCONNECT_RECV_SIMOBJECT_DATA) { if (OnRecvSimobjectData != null) OnRecvSimobjectData(this, (SIMCONNECT_RECV_SIMOBJECT_DATA)m); }
            else if (m is SIMCONNECT_RECV_ASSIGNED_OBJECT_ID) { if (OnRecvAssignedObjectId != null) OnRecvAssignedObjectId(this, (SIMCONNECT_RECV_ASSIGNED_OBJECT_ID)m); }
            else if (m is SIMCONNECT_RECV_SYSTEM_STATE) { if (OnRecvSystemState != null) OnRecvSystemState(this, (SIMCONNECT_RECV_SYSTEM_STATE)m); }
            else if (OnRecvQuit != null) OnRecvQuit(this, m);
        }

        // Checks that every registered struct has the size of its definition's datums.
        public void TestMarshaling()
        {
            lock (_sync)
            {
                foreach (KeyValuePair<uint, Type> s in _structs)
                    if (!_definitions.ContainsKey(s.Key) || Marshal.SizeOf(s.Value) != Size(_definitions[s.Key]))
                        Fail(SIMCONNECT_EXCEPTION.SIZE_MISMATCH, NextSend());
            }
            Post();
        }

        #region Definitions and subscriptions
        public void AddToDataDefinition(Enum DefineID, string DatumName, string UnitsName, SIMCONNECT_DATATYPE DatumType, float fEpsilon, uint DatumID)
        {
            lock (_sync)
            {
                NextSend();
                uint id = Convert.ToUInt32(DefineID);
                if (!_definitions.ContainsKey(id))
                    _definitions[id] = new List<Datum>();
                _definitions[id].Add(new Datum { name = DatumName, type = DatumType, epsilon = fEpsilon });
            }
        }

        public void RegisterDataDefineStruct<T>(Enum dwID)
        {
            lock (_sync)
                _structs[Convert.ToUInt32(dwID)] = typeof(T);
        }

        public void MapClientEventToSimEvent(Enum EventID, string EventName)
        {
            lock (_sync)
            {
                NextSend();
                _clientEvents[Convert.ToUInt32(EventID)] = EventName;
            }
        }

        public void SubscribeToSystemEvent(Enum EventID, string SystemEventName)
        {
            lock (_sync)
            {
                NextSend();
                _systemEvents[SystemEventName] = Convert.ToUInt32(EventID);
            }
        }

        public void AddClientEventToNotificationGroup(Enum GroupID, Enum EventID, bool bMaskable)
        {
            lock (_sync)
            {
                NextSend();
                _notifiedEvents.Add(Convert.ToUInt32(EventID));
            }
        }

        // Keys and group priorities: no keyboard here, so they are accepted and never fire.
        public void SetNotificationGroupPriority(Enum GroupID, uint uPriority) { lock (_sync) NextSend(); }
        public void MapInputEventToClientEvent(Enum GroupID, string szInputDefinition, Enum DownEventID, uint DownValue, Enum UpEventID, uint UpValue, bool bMaskable) { lock (_sync) NextSend(); }
        public void SetInputGroupState(Enum GroupID, uint dwState) { lock (_sync) NextSend(); }
        public void RemoveInputEvent(Enum GroupID, string szInputDefinition) { lock (_sync) NextSend(); }
        #endregion

        #region Requests
        public void RequestSystemState(Enum RequestID, string szState)
        {
            lock (_sync)
            {
                uint send = NextSend();
                if (szState.Equals("Sim", StringComparison.OrdinalIgnoreCase))
                    Enqueue(new SIMCONNECT_RECV_SYSTEM_STATE { dwRequestID = Convert.ToUInt32(RequestID), dwInteger = _simState });
                else
                    Fail(SIMCONNECT_EXCEPTION.NAME_UNRECOGNIZED, send);
            }
            Post();
        }

        public void RequestDataOnSimObject(Enum RequestID, Enum DefineID, uint ObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit)
        {
            lock (_sync)
            {
                uint send = NextSend();
                uint requestId = Convert.ToUInt32(RequestID);
                uint definition = Convert.ToUInt32(DefineID);
                SimObject o = Find(ObjectID);
                _requests.Remove(requestId);
                if (Period == SIMCONNECT_PERIOD.NEVER)
                    return;
                if (o == null || !_definitions.ContainsKey(definition))
                {
                    Fail(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, send);
                }
                else if (Period == SIMCONNECT_PERIOD.ONCE)
                {
                    Send(new SIMCONNECT_RECV_SIMOBJECT_DATA { dwRequestID = requestId, dwObjectID = o.id }, definition, o, send);
                }
                else
                {
                    // Each second, after skipping interval seconds; with CHANGED the first record,
                    // then only when a value moved by more than its epsilon from the last record.
                    bool changed = Flags == SIMCONNECT_DATA_REQUEST_FLAG.CHANGED;
                    _requests[requestId] = new Request { definition = definition, objectId = o.id, interval = interval, wait = interval,
                                                         changed = changed };
                }
            }
            Post();
        }

        public void RequestDataOnSimObjectType(Enum RequestID, Enum DefineID, uint dwRadiusMeters, SIMCONNECT_SIMOBJECT_TYPE type)
        {
            lock (_sync)
            {
                uint send = NextSend();
                uint definition = Convert.ToUInt32(DefineID);
                if (!_definitions.ContainsKey(definition))
                {
                    Fail(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, send);
                }
                else
                {
                    SimObject user = _objects[_userId];
                    List<SimObject> found = _objects.Values.Where(o => Distance(user, o) <= dwRadiusMeters).ToList();
                    for (int i = 0; i < found.Count; i++)
                        Send(new SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE { dwRequestID = Convert.ToUInt32(RequestID), dwObjectID = found[i].id,
                                                                         dwentrynumber = (uint)i + 1, dwoutof = (uint)found.Count },
                             definition, found[i], send);
                }
            }
            Post();
        }

        public void SetDataOnSimObject(Enum DefineID, uint ObjectID, SIMCONNECT_DATA_SET_FLAG Flags, object pDataSet)
        {
            lock (_sync)
            {
                uint send = NextSend();
                uint definition = Convert.ToUInt32(DefineID);
                SimObject o = Find(ObjectID);
                if (o == null || !_definitions.ContainsKey(definition))
                {
                    Fail(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, send);
                }
                else if (Marshal.SizeOf(pDataSet) != Size(_definitions[definition]))
                {
                    Fail(SIMCONNECT_EXCEPTION.SIZE_MISMATCH, send);
                }
                else
                {
                    byte[] buffer = new byte[Marshal.SizeOf(pDataSet)];
                    GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                    try { Marshal.StructureToPtr(pDataSet, pin.AddrOfPinnedObject(), false); }
                    finally { pin.Free(); }
                    Unpack(_definitions[definition], buffer, o);
                }
            }
            Post();
        }
        #endregion

        #region Client events
        public void TransmitClientEvent(uint ObjectID, Enum EventID, uint dwData, Enum GroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
            lock (_sync)
            {
                uint send = NextSend();
                uint eventId = Convert.ToUInt32(EventID);
                SimObject o = Find(ObjectID);
                string name;
                if (o == null || !_clientEvents.TryGetValue(eventId, out name))
                {
                    Fail(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, send);
                }
                else
                {
                    switch (name)
                    {
                        case "PAUSE_ON":
                        case "PAUSE_OFF":
                            _paused = name == "PAUSE_ON";
                            SystemEvent("Pause", _paused ? 1u : 0u, false);
                            break;
                        case "SLEW_ON":
                        case "SLEW_OFF":
                            o.values["IS SLEW ACTIVE"] = name == "SLEW_ON" ? "1" : "0";
                            break;
                        case "FREEZE_ALTITUDE_SET":
                        case "FREEZE_ATTITUDE_SET":
                        case "FREEZE_LATITUDE_LONGITUDE_SET":
                            o.frozen = dwData != 0;
                            break;
                        case "COM_RADIO_SET":
                            o.values["COM ACTIVE FREQUENCY:1"] = dwData.ToString(CultureInfo.InvariantCulture);
                            break;
                    }
                    // The simulator hands a client event to every client that listens to it.
                    if (_notifiedEvents.Contains(eventId))
                        Enqueue(new SIMCONNECT_RECV_EVENT { uEventID = eventId, dwData = dwData });
                }
            }
            Post();
        }
        #endregion

        #region AI
        public void AICreateParkedATCAircraft(string szContainerTitle, string szTailNumber, string szAirportID, Enum RequestID)
        {
            lock (_sync)
            {
                uint send = NextSend();
                string[] aircraft, airport;
                if (!_aircraft.TryGetValue(szContainerTitle, out aircraft) || !_airports.TryGetValue(szAirportID, out airport))
                {
                    Fail(SIMCONNECT_EXCEPTION.CREATE_OBJECT_FAILED, send);
                }
                else
                {
                    SimObject o = Create(aircraft, szTailNumber, Convert.ToUInt32(RequestID));
                    Place(o, airport, 0);
                    o.values["AI TRAFFIC STATE"] = "sleep";
                    o.values["AI TRAFFIC CURRENT AIRPORT"] = airport[1];
                    o.values["AI TRAFFIC ASSIGNED PARKING"] = airport[5];
                    o.values["SIM ON GROUND"] = "1";
                }
            }
            Post();
        }

        public void AICreateEnrouteATCAircraft(string szContainerTitle, string szTailNumber, int iFlightNumber, string szFlightPlanPath, double dFlightPlanPosition, bool bTouchAndGo, Enum RequestID)
        {
            lock (_sync)
            {
                uint send = NextSend();
                string[] aircraft, from, to;
                XmlDocument plan = LoadPlan(szFlightPlanPath, out from, out to);
                if (!_aircraft.TryGetValue(szContainerTitle, out aircraft) || plan == null)
                {
                    Fail(SIMCONNECT_EXCEPTION.CREATE_OBJECT_FAILED, send);
                }
                else
                {
                    SimObject o = Create(aircraft, szTailNumber, Convert.ToUInt32(RequestID));
                    o.values["ATC FLIGHT NUMBER"] = iFlightNumber.ToString(CultureInfo.InvariantCulture);
                    SetPlan(o, from, to);
                    // Along the straight line between the two airports, at the plan's cruise altitude.
                    Place(o, from, 0);
                    double lat = Number(from[2]) + (Number(to[2]) - Number(from[2])) * dFlightPlanPosition;
                    double lon = Number(from[3]) + (Number(to[3]) - Number(from[3])) * dFlightPlanPosition;
                    double heading = Math.Atan2((Number(to[3]) - Number(from[3])) * Math.Cos(lat * Math.PI / 180), Number(to[2]) - Number(from[2])) * 180 / Math.PI;
                    o.values["PLANE LATITUDE"] = lat.ToString("R", CultureInfo.InvariantCulture);
                    o.values["PLANE LONGITUDE"] = lon.ToString("R", CultureInfo.InvariantCulture);
                    o.values["PLANE HEADING DEGREES TRUE"] = ((heading + 360) % 360).ToString("R", CultureInfo.InvariantCulture);
                    o.values["PLANE ALTITUDE"] = plan.GetElementsByTagName("CruisingAlt").Cast<XmlNode>().Select(n => n.InnerText).FirstOrDefault() ?? "10000";
                    o.values["AIRSPEED TRUE"] = o.values["AIRSPEED INDICATED"] = aircraft[5];
                    o.values["AI TRAFFIC STATE"] = "enroute";
                    o.values["SIM ON GROUND"] = "0";
                }
            }
            Post();
        }

        public void AISetAircraftFlightPlan(uint ObjectID, string szFlightPlanPath, Enum RequestID)
        {
            lock (_sync)
            {
                uint send = NextSend();
                SimObject o = Find(ObjectID);
                string[] from, to;
                if (o == null)
                    Fail(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, send);
                else if (LoadPlan(szFlightPlanPath, out from, out to) == null)
                    Fail(SIMCONNECT_EXCEPTION.LOAD_FLIGHTPLAN_FAILED, send);
                else
                    SetPlan(o, from, to);
            }
            Post();
        }

        // The client steers the aircraft from now on: the simulator no longer moves it.
        public void AIReleaseControl(uint ObjectID, Enum RequestID)
        {
            lock (_sync)
            {
                uint send = NextSend();
                SimObject o = Find(ObjectID);
                if (o == null || o.id == _userId)
                    Fail(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, send);
                else
                    o.frozen = true;
            }
            Post();
        }

        public void AIRemoveObject(uint ObjectID, Enum RequestID)
        {
            lock (_sync)
            {
                uint send = NextSend();
                SimObject o = Find(ObjectID);
                if (o == null || o.id == _userId)
                {
                    Fail(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, send);
                }
                else
                {
                    _objects.Remove(o.id);
                    foreach (uint request in _requests.Where(r => r.Value.objectId == o.id).Select(r => r.Key).ToList())
                        _requests.Remove(request);
                    SystemEvent("ObjectRemoved", o.id, true);
                }
            }
            Post();
        }

        private SimObject Create(string[] aircraft, string tail, uint requestId)
        {
            SimObject o = new SimObject { id = _nextId++ };
            o.values["TITLE"] = aircraft[1];
            o.values["ATC TYPE"] = aircraft[2];
            o.values["ATC MODEL"] = aircraft[3];
            o.values["ATC AIRLINE"] = aircraft[4];
            o.values["ESTIMATED CRUISE SPEED"] = aircraft[5];
            o.values["ATC ID"] = tail;
            o.values["CATEGORY"] = "Airplane";
            _objects[o.id] = o;
            Enqueue(new SIMCONNECT_RECV_ASSIGNED_OBJECT_ID { dwRequestID = requestId, dwObjectID = o.id });
            SystemEvent("ObjectAdded", o.id, true);
            return o;
        }

        private static void Place(SimObject o, string[] airport, double heading)
        {
            o.values["PLANE LATITUDE"] = airport[2];
            o.values["PLANE LONGITUDE"] = airport[3];
            o.values["PLANE ALTITUDE"] = airport[4];
            o.values["PLANE HEADING DEGREES TRUE"] = heading.ToString(CultureInfo.InvariantCulture);
        }

        private static void SetPlan(SimObject o, string[] from, string[] to)
        {
            o.values["AI TRAFFIC FROMAIRPORT"] = from[1];
            o.values["AI TRAFFIC TOAIRPORT"] = to[1];
        }

        // A flight plan file (AceXML .pln), relative to the simulator's documents folder, between
        // two airports of the scenario; null when it cannot be loaded.
        private XmlDocument LoadPlan(string path, out string[] from, out string[] to)
        {
            from = to = null;
            string file = path;
            if (!Path.IsPathRooted(file.Replace('\\', '/')))
                file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DOCUMENTS_FOLDER, path);
            if (Path.DirectorySeparatorChar == '/')
                file = file.Replace('\\', '/');
            if (!file.EndsWith(".pln", StringComparison.OrdinalIgnoreCase))
                file += ".pln";
            try
            {
                XmlDocument plan = new XmlDocument();
                plan.Load(file);
                XmlNode departure = plan.GetElementsByTagName("DepartureID").Item(0);
                XmlNode destination = plan.GetElementsByTagName("DestinationID").Item(0);
                if (departure == null || destination == null || !_airports.TryGetValue(departure.InnerText.Trim(), out from)
                    || !_airports.TryGetValue(destination.InnerText.Trim(), out to))
                    return null;
                return plan;
            }
            catch (Exception e) when (e is IOException || e is XmlException || e is UnauthorizedAccessException)
            {
                return null;
            }
        }
        #endregion

        #region The simulator's run
        // Once a second: the clock runs (unless paused), aircraft in the air fly on, and the
        // periodic requests send their records.
        private void Tick()
        {
            lock (_sync)
            {
                if (_timer == null)
                    return;
                DateTime now = DateTime.UtcNow;
                double seconds = (now - _lastTick).TotalSeconds;
                _lastTick = now;
                if (!_paused)
                {
                    _zulu = _zulu.AddSeconds(seconds);
                    foreach (SimObject o in _objects.Values)
                        Fly(o, seconds);
                }
                foreach (KeyValuePair<uint, Request> r in _requests.ToList())
                {
                    Request request = r.Value;
                    SimObject o = Find(request.objectId);
                    if (o == null || request.wait-- > 0)
                        continue;
                    request.wait = request.interval;
                    if (request.changed)
                    {
                        object[] values = Values(_definitions[request.definition], o);
                        if (request.last != null && !Moved(_definitions[request.definition], request.last, values))
                            continue;
                        request.last = values;
                    }
                    Send(new SIMCONNECT_RECV_SIMOBJECT_DATA { dwRequestID = r.Key, dwObjectID = o.id }, request.definition, o, 0);
                }
            }
            Post();
        }

        private static void Fly(SimObject o, double seconds)
        {
            if (o.frozen || Value(o, "SIM ON GROUND") != "0" || Value(o, "IS SLEW ACTIVE") == "1")
                return;
            double nm = Number(Value(o, "AIRSPEED TRUE")) * seconds / 3600;
            double heading = Number(Value(o, "PLANE HEADING DEGREES TRUE")) * Math.PI / 180;
            double lat = Number(Value(o, "PLANE LATITUDE"));
            o.values["PLANE LATITUDE"] = (lat + nm * Math.Cos(heading) / 60).ToString("R", CultureInfo.InvariantCulture);
            o.values["PLANE LONGITUDE"] = (Number(Value(o, "PLANE LONGITUDE")) + nm * Math.Sin(heading) / (60 * Math.Cos(lat * Math.PI / 180))).ToString("R", CultureInfo.InvariantCulture);
        }

        private static bool Moved(List<Datum> datums, object[] last, object[] now)
        {
            for (int i = 0; i < datums.Count; i++)
            {
                if (now[i] is string ? !now[i].Equals(last[i]) : Math.Abs((double)now[i] - (double)last[i]) > datums[i].epsilon)
                    return true;
            }
            return false;
        }
        #endregion

        #region Values and marshalling
        private SimObject Find(uint id)
        {
            SimObject o;
            return _objects.TryGetValue(id == SIMCONNECT_OBJECT_ID_USER ? _userId : id, out o) ? o : null;
        }

        private static string Value(SimObject o, string name)
        {
            string v;
            return o.values.TryGetValue(name, out v) ? v : "";
        }

        private static double Number(string s)
        {
            double d;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        // The datums' values for an object, as they go on the wire: a string cut to its size, an
        // INT32 cut to an integer (kept as a double for comparisons), a FLOAT64.
        private object[] Values(List<Datum> datums, SimObject o)
        {
            object[] values = new object[datums.Count];
            for (int i = 0; i < datums.Count; i++)
            {
                int index = Array.FindIndex(TIME_DATUMS, t => t.Equals(datums[i].name, StringComparison.OrdinalIgnoreCase));
                string text = index >= 0 ? Clock(index) : Value(o, datums[i].name);
                int size = StringSize(datums[i].type);
                if (size > 0)
                    values[i] = text.Length < size ? text : text.Substring(0, size - 1);
                else if (datums[i].type == SIMCONNECT_DATATYPE.INT32)
                    values[i] = (double)unchecked((int)(long)Number(text));
                else
                    values[i] = Number(text);
            }
            return values;
        }

        // The time datums, from the simulator's clock (local = zulu - offset minutes).
        private string Clock(int index)
        {
            DateTime local = _zulu.AddMinutes(-_timeZoneOffset);
            long[] time = { (long)local.TimeOfDay.TotalSeconds, (long)_zulu.TimeOfDay.TotalSeconds, _zulu.Ticks / TimeSpan.TicksPerSecond,
                            (int)local.DayOfWeek, local.Day, local.Month, local.Year, (int)_zulu.DayOfWeek, _timeZoneOffset };
            return (index == 2 ? unchecked((uint)time[2]) : time[index]).ToString(CultureInfo.InvariantCulture);
        }

        private static int StringSize(SIMCONNECT_DATATYPE type)
        {
            return type == SIMCONNECT_DATATYPE.STRING8 ? 8 : type == SIMCONNECT_DATATYPE.STRING32 ? 32 : type == SIMCONNECT_DATATYPE.STRING64 ? 64 : 0;
        }

        private static int Size(List<Datum> datums)
        {
            return datums.Sum(d => d.type == SIMCONNECT_DATATYPE.INT32 ? 4 : d.type == SIMCONNECT_DATATYPE.FLOAT64 ? 8 : StringSize(d.type));
        }

        // Queues a data record: the definition's datums packed in order, marshalled into the
        // struct registered for the definition (dwData[0]).
        private void Send(SIMCONNECT_RECV_SIMOBJECT_DATA message, uint definition, SimObject o, uint send)
        {
            List<Datum> datums = _definitions[definition];
            object[] values = Values(datums, o);
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            for (int i = 0; i < datums.Count; i++)
            {
                if (values[i] is string)
                {
                    byte[] text = new byte[StringSize(datums[i].type)];
                    Encoding.ASCII.GetBytes((string)values[i], 0, ((string)values[i]).Length, text, 0);
                    writer.Write(text);
                }
                else if (datums[i].type == SIMCONNECT_DATATYPE.INT32)
                    writer.Write((int)(double)values[i]);
                else
                    writer.Write((double)values[i]);
            }
            byte[] buffer = stream.ToArray();
            Type type;
            if (!_structs.TryGetValue(definition, out type))
            {
                message.dwData = new object[] { buffer };
            }
            else if (Marshal.SizeOf(type) != buffer.Length)
            {
                Fail(SIMCONNECT_EXCEPTION.SIZE_MISMATCH, send);
                return;
            }
            else
            {
                GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try { message.dwData = new object[] { Marshal.PtrToStructure(pin.AddrOfPinnedObject(), type) }; }
                finally { pin.Free(); }
            }
            Enqueue(message);
        }

        // Writes a packed record of a definition back into the object's values.
        private static void Unpack(List<Datum> datums, byte[] buffer, SimObject o)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(buffer));
            foreach (Datum d in datums)
            {
                int size = StringSize(d.type);
                if (size > 0)
                    o.values[d.name] = Encoding.ASCII.GetString(reader.ReadBytes(size)).Split('\0')[0];
                else if (d.type == SIMCONNECT_DATATYPE.INT32)
                    o.values[d.name] = reader.ReadInt32().ToString(CultureInfo.InvariantCulture);
                else
                    o.values[d.name] = reader.ReadDouble().ToString("R", CultureInfo.InvariantCulture);
            }
        }

        private static double Distance(SimObject a, SimObject b)
        {
            double lat1 = Number(Value(a, "PLANE LATITUDE")) * Math.PI / 180, lat2 = Number(Value(b, "PLANE LATITUDE")) * Math.PI / 180;
            double dLon = (Number(Value(b, "PLANE LONGITUDE")) - Number(Value(a, "PLANE LONGITUDE"))) * Math.PI / 180;
            double h = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }
        #endregion

        #region Message queue
        private uint NextSend() { return ++_sendId; }

        private void Fail(SIMCONNECT_EXCEPTION exception, uint send)
        {
            Enqueue(new SIMCONNECT_RECV_EXCEPTION { dwException = (uint)exception, dwSendID = send });
        }

        private void SystemEvent(string name, uint data, bool objectEvent)
        {
            uint eventId;
            if (!_systemEvents.TryGetValue(name, out eventId))
                return;
            Enqueue(objectEvent ? new SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE { uEventID = eventId, dwData = data }
                                : new SIMCONNECT_RECV_EVENT { uEventID = eventId, dwData = data });
        }

        private void Enqueue(SIMCONNECT_RECV message)
        {
            lock (_sync)
            {
                message.dwID = (uint)_queue.Count + 1;
                _queue.Enqueue(message);
            }
        }

        // Posts the user message to the client's window once while messages wait.
        private void Post()
        {
            lock (_sync)
            {
                if (_posted || _queue.Count == 0 || _hWnd == IntPtr.Zero)
                    return;
                _posted = true;
            }
            Assembly forms = typeof(Control).Assembly;
            Type xplatUI = forms.GetType("System.Windows.Forms.XplatUI");
            if (xplatUI == null)
            {
                PostMessage(_hWnd, _userMessage, IntPtr.Zero, IntPtr.Zero);
                return;
            }
            Type msg = forms.GetType("System.Windows.Forms.Msg");
            MethodInfo post = xplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic,
                                                null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            post.Invoke(null, new object[] { _hWnd, Enum.ToObject(msg, _userMessage), IntPtr.Zero, IntPtr.Zero });
        }

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        #endregion
    }
}
