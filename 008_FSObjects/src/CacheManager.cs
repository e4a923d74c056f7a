using System.Windows.Forms;

using STB.Messages;
using STB.Utilities;
using STB.Simulator;

namespace FSObjects
{
    /// <summary>
    ///     This singleton class exposes the caches. It firstly determines which cache should be used (Local
    ///     or Remote) and instantiates the necessary object. Once that it complete, it exposes the Agents
    ///     via the public accessors: parking, flightPlans, and airports. If no cache is available or in use,
    ///     each of those accessors answers null.
    /// </summary>      
    public class CacheManager
    {
        public enum CACHE_TYPE : byte
        {
            /// <summary>
            /// Each value is used directly as an index, so these numbers must stay fixed.
            /// </summary>
            FACILITY = 0, // The value + 1 are the indices for Backing store and
            SCHEDULE = 1, // the serialised index. Basically the value is the index.
            PARKING = 2
        }

        public enum LOAD_FAILURES
        {
            NO_BACKING_STORE,
            COMPILING,
            UNKNOWN_CACHE
        }

        #region Fields

        /// <summary>
        /// Every agent stays null until OpenCaches runs and goes back to null after CloseCaches.
        /// </summary>
        private ParkingAgent _parkingAgent;
        private FlightPlanAgent _fpAgent;
        private AirportCache _airportCache;
        private AircraftTypeLookup _ut2Aircraft;

        /// <summary>
        /// Declare the singleton class and partially implement it here.
        /// </summary>
        /// <remarks>
        /// The internal singleton variable is declared first, with a simple assignment, and then immediately after it is the static 
        /// constructor. This satifies the lazy instantiation required of a singleton, and handles thread safety without needing an 
        /// explicit lock. The continuing issue in C# is that instantiation can occur before the first reference to the static member.
        /// </remarks>
        private static readonly CacheManager instance = new CacheManager();

        #endregion                

        #region Properties

        /// <summary>
        ///     Exposes the parking agent attached to the cache, if available.
        /// </summary>      
        public ParkingAgent parking
        {
            get { return _parkingAgent; }
        }
       
        /// <summary>
        ///     Exposes the flight plan attached to the cache, if available.
        /// </summary>      
        public FlightPlanAgent flightPlans
        {
            get { return _fpAgent; }
        }

        /// <summary>
        ///     Exposes the airport cache.
        /// </summary>
        public AirportCache airports
        {
            get { return _airportCache; }
        }

        /// <summary>
        ///     The lookup for this installation's UT2 equipped aircraft.
        /// </summary>
        public AircraftTypeLookup ut2Aircraft
        {
            get { return _ut2Aircraft; }
        }

        #endregion				//Properties

        /// <summary>
        /// An explicit static constructor stops the type from being marked beforefieldinit, so the
        /// instance is not built any earlier than the first use of the class.
        /// </summary>
        static CacheManager()
        {
        }

        /// <summary>
        ///    we do not have to worry about explicitly making the constructor private as 
        ///    we are using the object reference type, and of course we create an instance of 
        ///    the class.
        /// </summary>
        /// <remarks>
        ///    If you're worried about the fact that the constructor isn't being explicitly 
        ///    declared as private, you may find it helps to reassure yourself that a class 
        ///    to which you only keep references and whose constructor you don't explicitly 
        ///    declare can't be publicly instantiated. However, if you're really worried, put 
        ///    in a private constructor.         
        ///    
        ///    The thread safety of our singleton pattern is implemented for us, because we 
        ///    are effectively using regular object oriented coding.
        /// </remarks>
        private CacheManager() {}

        #region Properties        

        /// <summary>
        ///    declare an instance property which will be used by client classes to 
        ///    access this singleton class.
        /// </summary>
        public static CacheManager Instance
        {
            get { return instance; }
        }
        #endregion                      // Properties

        #region Public Interface

        /// <summary>
        ///     Opens the relevant cache agents for local or remote access. Local access (in process) is
        ///     determined by the absence of SimConnect. Remote access uses WCF. Either can be forced via
        ///     the parameters.
        /// </summary>      
        public void OpenCaches(bool forceToLocal, bool forceToRemote)
        {
            
            // Local mode is chosen when no SimConfigFileFactory result is involved: it depends
            // only on whether the SimConnect lookup finds nothing.
            bool local = FileHelper.FindSimConnect() == null;

            if (forceToRemote)
            {
                local = false;
            }
            // forceToLocal is applied second, so it wins when both flags are set.
            if (forceToLocal)
            {
                local = true;
            }

            if (local)
            {
                _parkingAgent = new LocalParkingAgent();
                _fpAgent = new LocalFlightPlanAgent();
                _airportCache = new LocalAirportCache();
                // The aircraft lookup is created only in local mode; in remote mode ut2Aircraft
                // stays null or keeps any earlier value.
                _ut2Aircraft = new AircraftTypeLookup();
				if (TraceLog.isActive) TraceLog.Write("CacheManager.CreateAgents: Local Mode.");
            }
            else
            {
				if (TraceLog.isActive) TraceLog.Write("CacheManager.CreateAgents: Remote Mode.");
				_parkingAgent = new RemoteParkingAgent();
                _fpAgent = new RemoteFlightPlanAgent();
                _airportCache = new RemoteAirportCache();
            }
        }


        /// <summary>
        ///     Closes the caches.
        /// </summary>      
        public void CloseCaches()
        {
            // Each agent is closed before its reference is dropped. _ut2Aircraft is not reset
            // here.
            if (_airportCache != null) _airportCache.CloseCache();
            if (_parkingAgent != null) _parkingAgent.CloseCache();
            if (_fpAgent != null) _fpAgent.CloseCache();
            _parkingAgent = null;
            _fpAgent = null;
            _airportCache = null;
        }
        #endregion  // Public Interface
    }
}
