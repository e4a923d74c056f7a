/*
 * Holds the shared state of the abstract TrafficBoard form, grouped in regions: constants,
 * settings and data tables, simulator state, the user aircraft, flight bookkeeping, the UT2 link,
 * context menus and program housekeeping. Fields with initializers are built when the form is
 * constructed. The others keep their type's default (null, 0 or false) until some code assigns
 * them. Members marked protected are visible to the classes that derive from this abstract form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ExternalSharing;
using FSObjects;
using STB.FsRadio;
using STB.Utilities;
using STB.Ut2Interface;

namespace STB.Board
{
    /// <summary>
    /// The board's state: the fields and constants that its pieces share (the declaration half of
    /// the form; the controls are in TrafficBoard.Designer.cs).
    /// </summary>
    public abstract partial class TrafficBoard : Form
    {
        #region constants
        protected const string ARRIVALS_PREFIX = "A_";
        protected const string DEPARTURES_PREFIX = "D_";
        /// <summary>
        /// A relative directory name, so it resolves against a base path rather than naming a fixed
        /// location.
        /// </summary>
        private const string DEFAULT_AIRLINE_LOGO_DIRECTORY = "Logos";
        private const int DEPARTURES_STATE_TIME_STRING_LEN = 5;
        /// <summary>
        /// Equals the BackColor the designer gives PreviousButton and NextButton, so a button set
        /// back to this color looks like those two.
        /// </summary>
        private static readonly Color ENABLED_BACK_COLOR = SystemColors.Control;
        /// <summary>
        /// A margin of 6 by 6 pixels, width then height.
        /// </summary>
        private static readonly Size GROUP_MARGIN = new Size(6, 6);
        /// <summary>
        /// 24 hours times 60 minutes gives 1440.
        /// </summary>
        private const int MINUTES_PER_DAY = 1440;
        /// <summary>
        /// 60 minutes times 60 seconds gives 3600.
        /// </summary>
        private const int SECONDS_PER_HOUR = 3600;
        /// <summary>
        /// 24 times 3600 gives 86400, which also sets the day offsets in _dailyPeriodOffset.
        /// </summary>
        private const int SECONDS_PER_DAY = 86400;
        /// <summary>
        /// 60 times 10.
        /// </summary>
        private const int SIXTY_TIMES_10 = 600;
        // seconds between two refreshes of the predicted flights
        private const uint PREDICTION_REFRESH_TIME = 300;
        // the lowest STB data server version the board works with
        private const string REQUIRED_STBDS_LEVEL = "3.0.0.0";
        // the BGL traffic slider value packs IFR in the high byte and VFR in the low byte
        private const int BYTE_SHIFT = 8;
        /// <summary>
        /// Equals 1 &lt;&lt; BYTE_SHIFT, the 256 values one byte holds. With IFR 100 and VFR 50,
        /// the packed slider value is 100 * 256 + 50 = 25650, and dividing by CHAR_RANGE gives back
        /// 100 with remainder 50.
        /// </summary>
        private const int CHAR_RANGE = 256;
        // the simulator's object id of the user's own aircraft
        private const uint FS_USER_ID = 1;
        #endregion

        #region settings, data sources and tables
        /// <summary>
        /// Created here, so derived classes can read settings before any load step has filled them.
        /// </summary>
        protected StbSettings _liveSettings = new StbSettings();
        private ClientConfigFile _config;
        private CacheManager _cacheManager;
        /// <summary>
        /// All board tables share the DataSet named "STB".
        /// </summary>
        private DataSet _aiDataSet = new DataSet("STB");
        private DataTable _aiDataTable;
        private DataTable _airlineLogoCache;
        /// <summary>
        /// Starts empty rather than null, so string operations on it work before the first query is
        /// built.
        /// </summary>
        private string _aiFlightQuery = string.Empty;
        private Aircraft.ConfigurationDatabase _aircraftDB;
        private Dictionary<string, Airline.CONFIGURATION_DATA> _airlineDatabase = new Dictionary<string, Airline.CONFIGURATION_DATA>();
        private Dictionary<string, string> _callSignOverridesDatabase = new Dictionary<string, string>();
        private Hashtable _columnHeadingText = new Hashtable();
        private string[,,] _stateTranslations;
        private List<string> _excludedAirports = new List<string>();
        private FlightView _upperView;
        private FlightView _lowerView;
        /// <summary>
        /// Arrivals sort by scheduled arrival local time, while departures and the combined list
        /// below sort by scheduled departure local time.
        /// </summary>
        private SORT _arrivalsSort = new SORT(AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME);
        private SORT _departuresSort = new SORT(AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME);
        private SORT _allSort = new SORT(AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME);
        /// <summary>
        /// These flags all start false.
        /// </summary>
        private bool _isEverythingListed;
        private string _selectedAirportCode;
        private bool _airportTyping;
        private bool _ignoreUserAirportChange;
        private string _lastHeaderMsg = string.Empty;
        private ToolTip _tbTips;
        #endregion

        #region simulator state
        /// <summary>
        /// The board starts disconnected, with the simulator taken as stopped, until a connection
        /// reports otherwise.
        /// </summary>
        private StbSimConnect.FS_CONNECTION_STATE _fsConnectionState = StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED;
        protected StbSimConnect.SIMULATOR_RUN_STATE _simRunState = StbSimConnect.SIMULATOR_RUN_STATE.STOPPED;
        protected SimulatorState _simState = new SimulatorState();
        private FsTime.SIM_TIME _simTime;
        /// <summary>
        /// Starts empty rather than null, so the time can be shown before any simulator time
        /// arrives.
        /// </summary>
        private string _simLocalTimeHHMM = string.Empty;
        private byte _fsLocalWeekDay;
        private int _currentTimeZone;
        private ushort _simAbsZuluDayMinutes;
        private uint _simAbsZuluWeekMinutes;
        private uint _simDayStartAbsZuluTime;
        private uint _simWeekStartAbsZuluTime;
        // offsets (seconds) of yesterday, today and tomorrow, and of last, this and next week
        private readonly long[] _dailyPeriodOffset = { -SECONDS_PER_DAY, 0, SECONDS_PER_DAY };
        /// <summary>
        /// 7 * 86400 gives 604800 seconds, so the entries are minus one week, zero and plus one
        /// week. Index 1 is always the current period in both arrays.
        /// </summary>
        private readonly long[] _weeklyPeriodOffset = { -7 * SECONDS_PER_DAY, 0, 7 * SECONDS_PER_DAY };
        private string _fsVersion = string.Empty;
        private bool _fsIsRemote;
        private bool _dataSourceIsRemote;
        private bool _ignoreSimStart;
        protected bool _crashDetectionEnabled;
        private bool _autoReconnect;
        private bool _restartStb;
        private TrafficSettings _simTrafficSettings = new TrafficSettings(101);
        private Sliders.TRAFFIC _trafficSliders = new Sliders.TRAFFIC(100);
        private Flights.PREDICTED_FLIGHT_TIMERS _predictionTimers = new Flights.PREDICTED_FLIGHT_TIMERS();
        protected bool _STBServerOnline;
        private bool _STBServerDeleteAIAvailable;
        private bool _STBServerAIRoundAvailable;
        private bool _isShadowAiSupported;
        protected AiViewer _aiViewer;
        /// <summary>
        /// Typed as an interface, so any deployer implementation can be assigned.
        /// </summary>
        private IStbCameraDeployer _viewAiCameraDeployer;
        #endregion

        #region user aircraft
        /// <summary>
        /// The designer's "Reset state" menu item calls ResetState on this field directly. It must
        /// therefore be assigned before that item is clicked, or the click throws a
        /// NullReferenceException.
        /// </summary>
        private UserAircraft _userAircraft;
        private UserAircraft.FS_STATE _userStateGroup;
        private RETURN_TO_BASE _rtbMode = RETURN_TO_BASE.NOT_ACTIVE;
        private Aircraft.COMPLEX_VECTOR _rtbVector;
        private Aircraft.WORLD_COORDINATES_ALTITUDE_SPEED _rtbCoordinates;
        private bool _followActive;
        /// <summary>
        /// Created with the form, so the AI COM1 radio object exists before any connection.
        /// </summary>
        private BasicRadio _aiCom1 = new BasicRadio();
        #endregion

        #region flights
        private uint _selectedObjectID;
        private uint _trackedObjectID;
        private uint _viewObjectID;
        private uint _listenObjectID;
        private uint _deletedObjectID;
        private uint _replacementObjectID;
        private uint _aiRoundViewPendingObjectID;
        private PENDING_AIROUND_VIEW_TYPE _pendingAiRoundViewType;
        private int _selectedColumnIndex;
        private int _aiAircraftCount;
        private int _stbNowAircraft;
        private int _stbWarpAircraft;
        private int _predictedFlightCount;
        private int _notInService;
        private uint _aiEventRegistrationCounter;
        /// <summary>
        /// Starts at 1 rather than the uint default of 0.
        /// </summary>
        private uint _stbAiRequestId = 1;
        /// <summary>
        /// The lists and dictionaries in this region are created empty, so lookups and counts work
        /// before any flight is seen.
        /// </summary>
        private List<uint> _incompleteAI = new List<uint>();
        private Dictionary<uint, uint> _scheduleAssociations = new Dictionary<uint, uint>();
        private Dictionary<uint, uint> _terminatedArrivals = new Dictionary<uint, uint>();
        private Dictionary<uint, uint> _arrivalsParking = new Dictionary<uint, uint>();
        private Dictionary<uint, StbOperatedFlight> _stbAiBroker = new Dictionary<uint, StbOperatedFlight>();
        private List<uint> _stbOperatedFlightIDs = new List<uint>();
        private List<WorkItem> _workQueue = new List<WorkItem>();
        // terminated flights stay on the board under ids from TERMINATED_FLIGHT_MIN up
        private uint _deadAiCounter = FlightIdRange.TERMINATED_FLIGHT_MIN;
        /// <summary>
        /// Built with default properties, so the Filter check box has an object to work with from
        /// the start.
        /// </summary>
        private CustomFilterProperties _customFilterProperties = new CustomFilterProperties();
        #endregion

        #region UT2
        /// <summary>
        /// Reads the broker's static Instance property once, when the form is constructed.
        /// </summary>
        private Ut2StbBroker _broker = Ut2StbBroker.Instance;
        private Ut2Database _ut2Database;
        private Dictionary<uint, Ut2Ai.FlightGroup> _ut2Cache = new Dictionary<uint, Ut2Ai.FlightGroup>();
        private Dictionary<uint, PlaneInfo> _ut2TurnArounds = new Dictionary<uint, PlaneInfo>();
        /// <summary>
        /// These two workers are created here but not started. Their handlers and start calls are
        /// set up separately.
        /// </summary>
        private BackgroundWorker _ut2CacheAgent = new BackgroundWorker();
        private BackgroundWorker _watchDog = new BackgroundWorker();
        private Ut2ServiceManager _ut2ServiceManager;
        private Thread _ut2ServerThread;
        private System.ServiceModel.CommunicationState _ut2ComState;
        private bool _ut2StbConnected;
        private bool _ut2LastPacketDropped;
        private uint _ut2Callbacks;
        private uint _ut2DroppedCallbacks;
        /// <summary>
        /// Starts empty rather than null, so it can be shown before any callback has arrived.
        /// </summary>
        private string _ut2LastCallBackTime = string.Empty;
        #endregion

        #region menus
        private ContextMenu _flightContextMenu;
        private ContextMenu _arrHeaderMenu;
        private ContextMenu _depHeaderMenu;
        private ContextMenu _allHeaderMenu;
        // positions of the items in _flightContextMenu, set while it is built
        private byte _viewAIIndex;
        /// <summary>
        /// Stored as byte, so each index can address at most positions 0 to 255 in the menu.
        /// </summary>
        private byte _aiRoundIndex;
        private byte _returnToCockpitIndex;
        private byte _followIndex;
        private byte _chaseIndex;
        private byte _shadowAIIndex;
        private byte _returnToBaseIndex;
        private byte _listenToAIIndex;
        private byte _lockCom1Index;
        private byte _aiRadioOffIndex;
        private byte _departNowIndex;
        private byte _arriveNowIndex;
        private byte _moveToStandIndex;
        private byte _slewAIIndex;
        private byte _deleteAIIndex;
        #endregion

        #region program housekeeping
        private stbRegistry _reg;
        private RegistryKey _regkeyScreenSaver;
        /// <summary>
        /// Typed object, so it can hold whatever kind of value the screen-saver setting has, to be
        /// written back later.
        /// </summary>
        private object _origScreenSaveSetting;
        private BackgroundWorker _softwareUpdater;
        private NetUpdate _downloader;
        /// <summary>
        /// Starts false, so automatic update checks stay off unless something turns them on.
        /// </summary>
        private bool _autoSoftwareCheck;
        #endregion
    }
}
