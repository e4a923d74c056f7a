/*
 * Holds one airport's location, movement counters, runways, parking spots and per-aircraft flight
 * plans, and answers schedule, runway, parking and distance questions about it. Coordinates and
 * altitude are fixed by the constructor, while runways, parking and flight plans are filled by
 * loader calls or read on demand from the CacheManager backing store through a stored index.
 * Flight plan lookups search each aircraft's arrival or departure list and pick the plan whose
 * repeating time is nearest to a target minute, measured around the plan's repeat period. Counters
 * move up and down as aircraft are added or leave, and the reporting methods write schedule
 * collisions and a CSV-style plan listing to a TextWriter.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using STB.Messages;
using STB.Utilities;

namespace FSObjects
{
    [Serializable()]
    public sealed class Airport
    {
        /// <summary>
        /// Public so we can use it to get to preplaced aircraft
        /// </summary>
        public const ushort EXCLUSION_ZONE_RADIUS = 10;

        /// <summary>
        /// When an airport times out the arrivals and departures, the scheduler is called to welcome the new planes.  If the best
        /// schedule is outside this range of minutes, we assume that it's been scheduled elsewhere and don't ask for more service time.
        /// </summary>
        public const UInt16 FLIGHT_PLAN_DELTA_MAX = 2;
        /// <summary>
        /// Result of a counter decrement: HAS_FLIGHTS while either counter is still at least one,
        /// NO_FLIGHTS once both are below one, and BELOW_ZERO when the decremented counter itself
        /// has gone negative. BELOW_ZERO is checked first, so it wins even if the other counter is
        /// also empty.
        /// </summary>
        public enum DECREASE_MOVEMENT_OUTCOME { HAS_FLIGHTS, NO_FLIGHTS, BELOW_ZERO };

        #region Internal data

        // Most fields are set once only at start-up, by getting data from the Scenery.cfg files and
        // accessing FSDataAccess.  After that they are read only.
        private string _icaoCode;
        private string _description;
        private double _latitude;	// Decimal degrees, +ve is north.
        private double _longitude;	// Decimal degrees, +ve is east.
        private Int16 _altitude;	// Feet above sea level.
        /// <summary>
        /// Both counters start at zero and are only changed by the Increase, Decrease, Set and
        /// Clear methods or by AddFlightPlan. They are Int16, so they can hold negative values
        /// after a BELOW_ZERO decrement.
        /// </summary>
        private Int16 _arrivalsCount = 0;
        private Int16 _departuresCount = 0;

        // Runway data is built the first time we need it to save space and time at start-up and, once built, is static.
        private Runway[] _runways;

        // Parking data is built the first time we need it to save space and time at start-up and, once built, is static.
        private Dictionary<string, Parking> _parking;

        // The list of visiting aircraft will change as the sim progresses.
        public Dictionary<string, AirportFlightPlans> _flightPlans;

        /// <summary>
        /// Offset and length of this airport's serialised flight plans in the backing store. A
        /// length of zero is read by LoadFlightPlansToCache as "nothing stored", so the zero index
        /// set here and by ClearFlightPlanIndex stops any load.
        /// </summary>
        private Cache.BACKING_STORE_INDEX _fpIndex = new Cache.BACKING_STORE_INDEX(0, 0);
        /// <summary>
        /// Same role as _fpIndex, but for the serialised parking dictionary read by
        /// LoadParkingToCache.
        /// </summary>
        private Cache.BACKING_STORE_INDEX _parkingIndex = new Cache.BACKING_STORE_INDEX(0, 0);

        #endregion

        #region Properties

        public string icaoCode
        {
            get { return _icaoCode; }
        }

        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        public double latitude
        {
            get { return _latitude; }
        }

        public double longitude
        {
            get { return _longitude; }
        }

        public Int16 altitude
        {
            get { return _altitude; }
        }

        public Int16 arrivalsCount
        {
            get { return _arrivalsCount; }
        }

        /// <summary>
        /// If departureCount == arrivalsCount == 0, the airport is only active as a flight plan destination
        /// and does not have visiting aircraft.  Return a special value to the flight plan cached so that 
        /// the next query will know what do to.
        /// </summary>
        public Int16 departuresCount
        {
            get { return _departuresCount; }
        }

        public Cache.BACKING_STORE_INDEX flightPlanIndex
        {
            get { return _fpIndex; }
        }

        public Cache.BACKING_STORE_INDEX parkingIndex
        {
            get { return _parkingIndex; }
        }

        #endregion

        #region Generic methods

        /// <summary>
        /// Called by StbData to build an airport record from lines in the FSData database.
        /// </summary>
        /// <param name="icaoName"></param>
        /// <param name="description"></param>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <param name="altitude"></param>
        public Airport(string icaoName, string description, string latitude, string longitude, string altitude)
        {
            _icaoCode = icaoName;
            _description = description;
            // Coordinates are parsed with Language.fsNFI rather than the current culture, so the
            // source text is read with one fixed number format whatever the machine's locale is.
            _latitude = Convert.ToDouble(latitude, Language.fsNFI);
            _longitude = Convert.ToDouble(longitude, Language.fsNFI);

            // Some airports have an exact altitude specified (e.g. 410 for EDDF) and some have a floating
            // point number, which appears to be the "average" altitude (e.g. 416.18 for EDDF).
            try
            {
                // A decimal altitude is truncated, not rounded, by cutting the text at the point:
                // "416.18" becomes "416" and "-5.7" becomes "-5". A whole value such as "410" is
                // converted as it stands.
                int dp = altitude.IndexOf('.');
                if (dp == -1)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("FSObjects.Airport.ctor: Whole number used for altitude " + altitude + " at " + icaoName);
                    }
                    _altitude = Convert.ToInt16(altitude);
                }
                else
                {
                    // Only the text before the decimal point is kept, so an input starting with
                    // "." leaves an empty string, which makes Convert.ToInt16 throw and lands in
                    // the catch below.
                    String newAltitude = altitude.Substring(0, dp);
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("FSObjects.Airport.ctor: FP number altitude rounded down from " + altitude + " to " + newAltitude + " at " + icaoName);
                    }
                    _altitude = Convert.ToInt16(newAltitude);
                }
            }
            catch (Exception ae)
            {
                // Any failure here, including a value outside the Int16 range or a null altitude
                // string, is rethrown as InvalidCastException with the airport named and the first
                // exception kept as the inner exception.
                throw new InvalidCastException(String.Format("Altitude {0} is invalid at airport {1} ({2}).", altitude, description, icaoCode), ae);
            }
        }

        /// <summary>
        /// Special creator used to create an aircraft "type" that contains the number of aircraft in service.
        /// </summary>
        /// <param name="icaoName"></param>
        /// <param name="description"></param>
        /// <param name="arrivalsCount"></param>
        public Airport(String icaoName, String description, Int16 arrivalsCount)
        {
            _icaoCode = icaoName;
            _description = description;
            _arrivalsCount = arrivalsCount;
            // Coordinates and altitude stay at zero with this constructor. Because of that,
            // SetArrivalsCount is allowed and GetDistance returns 0. The departures counter is set
            // to 9999, so totalFlights stays large and a decrement of arrivals reports HAS_FLIGHTS
            // rather than NO_FLIGHTS.
            this._departuresCount = 9999;
        }

        /// <summary>
        /// Called to create an airport that has no aircraft and is only being used as a destination.
        /// </summary>
        /// <param name="icaoName"></param>
        public Airport(String icaoName)
        {
            // Everything except the code and description keeps its default: zero coordinates, zero
            // counts, no runways, no parking, and a zero-length index. Lookups on such an airport
            // therefore load nothing and return null.
            _icaoCode = icaoName;
            _description = icaoName;
        }

        /// <summary>
        /// Drops only the in-memory dictionary. The backing store index is kept, so the next lookup
        /// that finds _flightPlans null reloads the plans from the store.
        /// </summary>
        public void ClearFlightPlans()
        {
            _flightPlans = null;
        }

        /// <summary>
        /// Once the index has zero length, LoadFlightPlansToCache returns straight away and every
        /// plan lookup returns null until a new index is written by SaveFlightPlan.
        /// </summary>
        public void ClearFlightPlanIndex()
        {
            _fpIndex = new Cache.BACKING_STORE_INDEX(0, 0);
        }

        /// <summary>
        /// Replaces any loaded plans with the dictionary read from the given bytes. The byte array
        /// is only read, even though it is passed by reference.
        /// </summary>
        public void SetFlightPlans(ref byte[] serialisedPlans)
        {
            _flightPlans = (Dictionary<string, AirportFlightPlans>)(object)FileHelper.Deserialise(serialisedPlans);            
        }

        /// <summary>
        /// Same as SetFlightPlans but for the parking dictionary. Any parking already held is
        /// replaced.
        /// </summary>
        public void SetParking(ref byte[] serialisedParking)
        {
            _parking = (Dictionary<string, Parking>)(object)FileHelper.Deserialise(serialisedParking);
        }

        /// <summary>
        /// After this call LoadParkingToCache loads nothing, so GetParking, FindNearestGate and
        /// GetAllParking return null unless parking is already in memory.
        /// </summary>
        public void ClearParkingIndex()
        {
            _parkingIndex = new Cache.BACKING_STORE_INDEX(0, 0);
        }

        /// <summary>
        /// Frees the parking dictionary. It is reloaded from the store on the next parking lookup
        /// if the parking index still has a length.
        /// </summary>
        public void ClearParking()
        {
            _parking = null;
        }

        /// <summary>
        /// Reads the serialised plans at _fpIndex and stores them in _flightPlans. It leaves
        /// _flightPlans unchanged when there is no stored data or no backing store, so callers must
        /// test it for null again after the call.
        /// </summary>
        private void LoadFlightPlansToCache()
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("> Airport.LoadFlightPlansToCache: Loading data for {0} at {1}.", _icaoCode, _fpIndex.Offset));

            // If this is a special airport, there is no flight plan data to load.
            if (_fpIndex.Length == 0)
            {
                // Special or destination-only airports never had plans written, so their index
                // keeps length zero and the method returns without touching the cache.
                if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.LoadFlightPlansToCache: No flight plans exist for {0}.", _icaoCode));
                return;
            }

            // The index is passed by reference, so the cache call can change the stored offset or
            // length.
            byte[] serialisedObject = CacheManager.Instance.flightPlans.GetSerialisedObject(ref _fpIndex);

            // Check the first byte to see if the backing store is not attached or we are compiling the indexes.
            if (serialisedObject.Length == 1)
            {
                // A one-byte result is a failure code from CacheManager, not data.
                // NO_BACKING_STORE returns quietly with _flightPlans left null, COMPILING raises a
                // user-facing exception asking for a restart, and any other code raises
                // InvalidOperationException.
                switch ((CacheManager.LOAD_FAILURES)serialisedObject[0])
                {
                    case CacheManager.LOAD_FAILURES.NO_BACKING_STORE:
                        if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.LoadFlightPlansToCache: The flight plan backing store is not attached at {0}.", _icaoCode));
                        return;
                    case CacheManager.LOAD_FAILURES.COMPILING:
                        throw new StbUserException("Airport.LoadFlightPlansToCache: The airport cache is being compiled.  Please restart SuperTrafficBoard when complete.");
                     default:
                        throw new InvalidOperationException(String.Format("Airport.LoadFlightPlansToCache: Unknown error while loading flight plans for airport {0}.", _icaoCode));
                }                 
            }

            // The deserialised object replaces _flightPlans outright. Plans are not merged with
            // any that are already held.
            _flightPlans = (Dictionary<string, AirportFlightPlans>)(object)FileHelper.Deserialise(serialisedObject);

            if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.LoadFlightPlansToCache: Loaded flight plans for {0}, aircraft {1}.", _icaoCode, _flightPlans.Count));            
        }

        /// <summary>
        /// Writes the in-memory plans through the agent and keeps the returned index, which is
        /// later used to load them back. When nothing is held, the current index is left as it is.
        /// </summary>
        public void SaveFlightPlan(LocalFlightPlanAgent fpAgent)
        {
            // Don't save empty flight plans.
            if (_flightPlans == null)
            {
                return;
            }

            // The old index is overwritten, so the earlier stored copy can no longer be reached
            // from this airport.
            _fpIndex = fpAgent.WriteToBackingStore(_flightPlans);

            if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.SaveFlightPlans: Airport {0} has flight plan cache object size {1}.", _icaoCode, _fpIndex.Length));

        }

        /// <summary>
        /// Parking counterpart of SaveFlightPlan. The returned index replaces _parkingIndex, and a
        /// null dictionary leaves the index unchanged.
        /// </summary>
        public void SaveParking(LocalParkingAgent parkingAgent)
        {
            // Don't save empty parking lists.
            if (_parking == null)
            {
                return;
            }

            _parkingIndex = parkingAgent.WriteToBackingStore(_parking);

            if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.SaveParking: Airport {0} has parking cache object size {1}.", _icaoCode, _parkingIndex.Length));
        }

        public int totalFlights
        {
            // Adding two Int16 values gives an int in C#, so the sum cannot overflow: for example
            // 9999 departures plus 20 arrivals gives 10019.
            get { return _arrivalsCount + _departuresCount; }
        }

        /// <summary>
        /// double.ToString uses the current culture, and replacing the comma gives a point decimal
        /// separator for cultures that write a decimal comma, for example "51,47" becomes "51.47".
        /// </summary>
        public string GetFSLatitude()
        {
            return _latitude.ToString().Replace(",", ".");
        }

        public string GetFSLongitude()
        {
            return _longitude.ToString().Replace(",", ".");
        }

        public string ToString(String arrivalsPrefix, String departuresPrefix)
        {
            // The _ALL record is formatted differently because its arrivals counter holds a total
            // rather than real arrivals, and its departures counter is not shown.
            if (!_icaoCode.Equals("_ALL"))
            {
                // With prefixes "A:" and "D:", an airport described as "Example" with 3 arrivals
                // and 4 departures is written as "Example (A:3, D:4)".
                StringBuilder sb = new StringBuilder(40);
                sb.Append(_description);
                sb.Append(" (");
                sb.Append(arrivalsPrefix);
                sb.Append(_arrivalsCount);
                sb.Append(", ");
                sb.Append(departuresPrefix);
                sb.Append(_departuresCount);
                sb.Append(")");

                return sb.ToString();
            }
            else
            {
                // ALL is the master airport that contains the number of different aircraft types.  Don't usually print it.
                return String.Format("{0} ({1})", _description, _arrivalsCount);
            }
        }

        /// <summary>
        /// Used in most trace lines of this class. The runway count is added only after runways
        /// have been loaded, so the same airport can print differently before and after AddRunways
        /// or ClearRunways.
        /// </summary>
        public override string ToString()
        {

            StringBuilder sb = new StringBuilder(40);
            sb.Append(_description);
            sb.Append(" (");
            sb.Append(this.icaoCode);
            sb.Append(", Alt:");
            sb.Append(_altitude);
            sb.Append(", A:");
            sb.Append(_arrivalsCount);
            sb.Append(", D:");
            sb.Append(_departuresCount);
            if (_runways != null)
            {
                sb.Append(", R:");
                sb.Append(_runways.Length);
            }
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Gives the form "description (code)", with no counters.
        /// </summary>
        public string ToDescriptiveString()
        {
            return String.Format("{0} ({1})", _description, _icaoCode);
        }

        /// <summary>
        /// Two airports are equal when their codes match exactly. This is an overload, not an
        /// override of object.Equals, so dictionaries and List.Contains do not use it. A null
        /// argument throws NullReferenceException.
        /// </summary>
        public bool Equals(Airport comparisonAirport)
        {
            if (_icaoCode == comparisonAirport.icaoCode)
            {
                return (true);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null both when runways have not been loaded and when no designation matches. The
        /// match uses string.Equals, so it is ordinal and case-sensitive, and the first runway that
        /// matches wins.
        /// </summary>
        public Runway GetRunway(String name)
        {
            if (_runways == null)
            {
                return null;
            }
            else
            {
                Runway foundRunway = null;
                for (int i = 0; i < _runways.Length; i++)
                {
                    if (_runways[i].designation.Equals(name)) 
                    {
                        foundRunway = _runways[i];
                        break;
                    }
                }
                return foundRunway;
            }
        }
    
        /// <summary>
        /// Parking counterpart of LoadFlightPlansToCache, with the same zero-length early exit and
        /// the same one-byte failure codes. It leaves _parking null when nothing could be loaded.
        /// </summary>
        private void LoadParkingToCache()
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("> LoadParkingToCache: Loading parking data for {0} at {1}.", _icaoCode, _parkingIndex.Offset));

            // If this is a special airport, there is no parking data to load.
            if (_parkingIndex.Length == 0)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.LoadParkingToCache: No parking data exists for {0}.", _icaoCode));
                return;
            }

            // The parking index is passed by reference in the same way, so the cache call can
            // change it.
            byte[] serialisedObject = CacheManager.Instance.parking.GetSerialisedObject(ref _parkingIndex);

            // Check the first byte to see if the backing store is not attached or we are compiling the indexes.
            if (serialisedObject.Length == 1)
            {
                switch ((CacheManager.LOAD_FAILURES)serialisedObject[0])
                {
                    case CacheManager.LOAD_FAILURES.NO_BACKING_STORE:
                        if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.LoadParkingToCache: The flight plan backing store is not attached at {0}.", _icaoCode));
                        return;
                    case CacheManager.LOAD_FAILURES.COMPILING:
                        throw new StbUserException("Airport.LoadParkingToCache: The airport cache is being compiled.  Please restart SuperTrafficBoard when complete.");
                    default:
                        throw new InvalidOperationException(String.Format("Airport.LoadParkingToCache: Unknown error while loading flight plans for airport {0}.", _icaoCode));
                }
            }

            // Parking loaded here stays in memory until ClearParking runs, unlike flight plans in
            // FindPreviousArrivalPlan and FindNextDeparturePlan, which are dropped again.
            _parking = (Dictionary<string, Parking>)(object)FileHelper.Deserialise(serialisedObject);

            if (TraceLog.isActive) TraceLog.Write(String.Format("< LoadParkingToCache: Loaded serialised parking object for {0}, positions {1}.", _icaoCode, _parking.Count));
        }

        public Parking GetParking(String name)
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("> Airport.GetParking at {0}.", _icaoCode));

            if (_parking == null)
            {
                // Lazy load: the first lookup pulls parking from the backing store. A second null
                // check is needed because the load can finish without setting _parking.
                LoadParkingToCache();
                if (_parking == null)
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.GetParking No parking data at {0}.", _icaoCode));
                    return null;
                }
            }

            Parking parkingSpot;
            // An unknown name leaves parkingSpot null, so null is returned. A null name makes
            // Dictionary.TryGetValue throw ArgumentNullException.
            _parking.TryGetValue(name, out parkingSpot);

            if (TraceLog.isActive) TraceLog.Write("< Airport.GetParking.");

            return parkingSpot;
        }

        /// <summary>
        /// Uses the airport's own coordinates as one end of the distance. An airport at exactly
        /// 0,0, as left by the two short constructors, always gives 0.
        /// </summary>
        public double GetDistance(double latitude, double longitude)
        {

            // _ALL has a bogus location that will hose the code that does the calculation
            if (this._latitude == 0 && this._longitude == 0)
            {
                return 0;
            }

            return Coordinates.CalculateDistance(this._latitude, this._longitude, latitude, longitude);
        }

        /// <summary>
        /// The coordinate check runs before the _ALL check, so double.MaxValue is returned only for
        /// an _ALL record that has non-zero coordinates.
        /// </summary>
        public double GetDistance(Aircraft.WORLD_COORDINATES point)
        {

            // _ALL has a bogus location that will hose the code that does the calculation
            if (this._latitude == 0 && this._longitude == 0)
            {
                return 0;
            }

            // During repositioning, pick a null airport for the destination with huge arrival count.
            if (this._icaoCode == "_ALL")
            {
                // A maximum distance makes _ALL lose any "nearest airport" comparison that uses
                // this value.
                return double.MaxValue;
            }
            else
            {
                return Coordinates.CalculateDistance(this._latitude, this._longitude, point.latitude, point.longitude);
            }

        }

        /// <summary>
        /// Lowers arrivals by one and reports what is left. Example: 0 departures and 1 arrival
        /// gives 0 arrivals and NO_FLIGHTS, while 0 arrivals gives -1 and BELOW_ZERO. The counter
        /// is not put back when it goes negative.
        /// </summary>
        public DECREASE_MOVEMENT_OUTCOME DecreaseArrivalsCount()
        {
            // An airport with no code is left unchanged and reported as still having flights,
            // which matches IncreaseArrivalsCount skipping the same case.
            if (_icaoCode == null)
            {
                return DECREASE_MOVEMENT_OUTCOME.HAS_FLIGHTS;
            }

            _arrivalsCount--;
            if (TraceLog.isActive) TraceLog.Write("DecreaseArrivalsCount: Arrivals count now " + _arrivalsCount + " at " + this);

            if (_arrivalsCount < 0)
            {
                if (TraceLog.isActive) TraceLog.Write("DecreaseArrivalusCountSPOT: Arrivals count gone negative at " + this);
                return DECREASE_MOVEMENT_OUTCOME.BELOW_ZERO;
            }

            // The test is below one rather than equal to zero, so a departures counter that has
            // already gone negative also counts as empty.
            if (_departuresCount < 1 && _arrivalsCount < 1)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("Airport {0} ({1}) no longer has any listed flights.", _description, _icaoCode));
                return DECREASE_MOVEMENT_OUTCOME.NO_FLIGHTS;
            }
            else
            {
                return DECREASE_MOVEMENT_OUTCOME.HAS_FLIGHTS;
            }
        }

        /// <summary>
        /// Same outcome rules as DecreaseArrivalsCount, but there is no null-code guard, so the
        /// counter changes for every airport.
        /// </summary>
        public DECREASE_MOVEMENT_OUTCOME DecreaseDeparturesCount()
        {
            _departuresCount--;
            if (TraceLog.isActive) TraceLog.Write("DecreaseDeparturesCount: Departures count now " + _departuresCount + " at " + this);

            if (_departuresCount < 0)
            {
                if (TraceLog.isActive) TraceLog.Write("DecreaseDeparturesCount SPOT: Departures count gone negative at " + this);
                return DECREASE_MOVEMENT_OUTCOME.BELOW_ZERO;
            }

            if (_departuresCount < 1 && _arrivalsCount < 1)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("Airport {0} ({1}) no longer has any listed flights.", _description, _icaoCode));
                return DECREASE_MOVEMENT_OUTCOME.NO_FLIGHTS;
            }
            else
            {
                return DECREASE_MOVEMENT_OUTCOME.HAS_FLIGHTS;
            }
        }

        /// <summary>
        /// Does nothing when the code is null, the same as DecreaseArrivalsCount. The increment is
        /// not checked, so it wraps past Int16.MaxValue.
        /// </summary>
        public void IncreaseArrivalsCount()
        {
            if (_icaoCode != null)
            {
                _arrivalsCount++;
                if (TraceLog.isActive) TraceLog.Write("IncreaseArrivalsCount: Arrivals count now " + _arrivalsCount + " at " + this);
            }
        }

        /// <summary>
        /// Unlike arrivals, this always increments, even when the code is null.
        /// </summary>
        public void IncreaseDeparturesCount()
        {
            _departuresCount++;
            if (TraceLog.isActive) TraceLog.Write("IncreaseDeparturesCount: Departures count now " + _departuresCount + " at " + this);
        }

        /// <summary>
        /// Used by AddFlightPlan while loading, where one trace line per plan would build up. There
        /// is no null-code guard.
        /// </summary>
        public void IncreaseArrivalsCountNoTrace()
        {
            _arrivalsCount++;
        }

        public void IncreaseDeparturesCountNoTrace()
        {
            _departuresCount++;
        }

        /// <summary>
        /// Resets both counters, for example before SetMovementCounts or before plans are added
        /// again.
        /// </summary>
        public void ClearCounts()
        {
            _arrivalsCount = 0;
            _departuresCount = 0;
        }

        /// <summary>
        /// Allowed only on an airport whose coordinates are both zero, that is one built by the
        /// short constructors. A located airport throws ArgumentException with localised text.
        /// </summary>
        public void SetArrivalsCount(Int16 value)
        {

            // Only legal if this is a whole airport object, not one that exists as part of a route.
            if (this.latitude == 0 && this.longitude == 0)
            {
                _arrivalsCount = value;
            }
            else
            {
                throw new ArgumentException(Language.GetNLSText(Language.STRING_KEYS.ET_STB_DETECTED_OBJECTS_SCENERY_AIRPORT_COORDINATES_NONZERO));
            }
        }

        /// <summary>
        /// Used during a reposition with the _ALL destination to set the counts for one airport.
        /// </summary>
        /// <param name="arrivals"></param>
        /// <param name="departures"></param>
        public void SetMovementCounts(Int16 arrivals, Int16 departures)
        {
            // Sets both counters directly, with no range or coordinate check and no outcome
            // reported.
            _arrivalsCount = arrivals;
            _departuresCount = departures;
            if (TraceLog.isActive) TraceLog.Write("SetMovementCounts: Aiport " + this);
        }

        /// <summary>
        /// Finds the arrival with the given plan id for one aircraft. When the plans had to be
        /// loaded just for this call, the finally block drops them again on every exit path, so the
        /// lookup leaves memory as it found it.
        /// </summary>
        public FlightPlan FindPreviousArrivalPlan(string aircraftReg, UInt32 planId)
        {
            bool removeFPs = false;
            if (_flightPlans == null)
            {
                LoadFlightPlansToCache();
                removeFPs = true;
            }

            // The try/finally makes the unload happen after either return, including the early
            // null when the aircraft is not listed.
            try
            {
                AirportFlightPlans afp;
                if (_flightPlans == null || !_flightPlans.TryGetValue(aircraftReg, out afp))
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindPreviousArrivalPlan: SPOT Aircraft {0} not found in the visting aircraft list at {1} ({2})", aircraftReg, _icaoCode, _description));
                    return null;
                }

                // This is a linear scan of that aircraft's arrivals, and the first plan with a
                // matching id is returned.
                FlightPlan foundFlightPlan = null;
                foreach (FlightPlan fp in afp.Arrivals)
                {
                    if (fp.id == planId)
                    {
                        foundFlightPlan = fp;
                        break;
                    }
                }

                if (foundFlightPlan == null && TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindPreviousArrivalPlan: SPOT Flight plan {0} not found in the arrivals for aircraft {1} at {2} ({3})", planId, aircraftReg, _icaoCode, _description));

                return foundFlightPlan;
            }
            finally
            {
                // Plans that were already in memory before the call are left in place; only plans
                // loaded by this call are released.
                if (removeFPs)
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindPreviousArrivalPlan: Removed flight plans from cache for airport {0}", this));
                    _flightPlans = null;
                }
            }
        }

        /// <summary>
        /// Departure counterpart of FindPreviousArrivalPlan, with the same load-then-release
        /// behaviour around a linear search of afp.Departures.
        /// </summary>
        public FlightPlan FindNextDeparturePlan(string aircraftReg, UInt32 planId)
        {
            bool removeFPs = false;
            if (_flightPlans == null)
            {
                LoadFlightPlansToCache();
                removeFPs = true;
            }

            try
            {
                AirportFlightPlans afp;
                if (_flightPlans == null || !_flightPlans.TryGetValue(aircraftReg, out afp))
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindNextDeparturePlan: SPOT Aircraft {0} not found in the visting aircraft list at {1} ({2})", aircraftReg, _icaoCode, _description));
                    return null;
                }

                FlightPlan foundFlightPlan = null;
                foreach (FlightPlan fp in afp.Departures)
                {
                    if (fp.id == planId)
                    {
                        foundFlightPlan = fp;
                        break;
                    }
                }

                if (foundFlightPlan == null && TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindNextDeparturePlan: SPOT Flight plan {0} not found in the departures for aircraft {1} at {2} ({3})", planId, aircraftReg, _icaoCode, _description));

                return foundFlightPlan;
            }
            finally
            {
                if (removeFPs)
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindNextDeparturePlan: Removed flight plans from cache for airport {0}", this));
                    _flightPlans = null;
                }
            }
        }



        /// <summary>
        /// Picks the plan for this aircraft whose repeating time is nearest to the aircraft's
        /// estimated departure or arrival time, in either direction around its repeat period. It
        /// returns null unless the best distance is within FLIGHT_PLAN_DELTA_MAX minutes. Plans
        /// loaded here stay in memory.
        /// </summary>
        public FlightSchedule FindCurrentSchedule(ref Aircraft.AI_FIXED_DATA_GROUP fsAiData, bool isDeparture)
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("> Airport.FindCurrentSchedule: Finding best flight plan for flight {0} at airport {1}, isDeparture {2}", fsAiData, this, isDeparture));

            // There is no release afterwards, unlike the FindPrevious and FindNext lookups.
            if (_flightPlans == null)
            {
                LoadFlightPlansToCache();
            }

            AirportFlightPlans afp;
            if (_flightPlans == null || !_flightPlans.TryGetValue(fsAiData.atcID, out afp))
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.FindCurrentSchedule: SPOT Aircraft {0} not found in the visting aircraft list at {1} ({2})", fsAiData, _icaoCode, _description));
                return null;
            }

            // Docs use double and add sim start week.  I can't see why we need to keep that stuff for interpolation.
            int weekDay = FsTime.ConvertSimDayToPlanDay(fsAiData.zWeekDay);
            int zuluDaySeconds;
            if (isDeparture)
            {
                // The target is the current zulu second of the day plus the estimated offset and
                // one more second. It may fall outside a single day, which is handled below.
                zuluDaySeconds = fsAiData.zDaySeconds + fsAiData.estDeparture + 1;
            }
            else
            {
                zuluDaySeconds = fsAiData.zDaySeconds + fsAiData.estArrival + 1;
            }
            // Integer division truncates to whole minutes. Taking an 86400-second day, plan day 6
            // with 86501 seconds gives (518400 + 86501) / 60 = 10081 minutes, which the next check
            // brings down to 1.
            int zuluWeekMinutes = (weekDay * FsTime.SECONDS_PER_DAY + zuluDaySeconds) / FsTime.SECONDS_PER_MINUTE;

            // Handle the week rollover (10080 minutes in a week) because it makes the search code simpler.
            if (zuluWeekMinutes < 0)
                zuluWeekMinutes += FsTime.MINUTES_PER_WEEK;
            // Only one week is added or taken away, so the value ends in range only when it was
            // off by less than a week.
            if (zuluWeekMinutes >= FsTime.MINUTES_PER_WEEK)
                zuluWeekMinutes -= FsTime.MINUTES_PER_WEEK;

            // Minutes past midnight.  Need to normalise to deal with the rollover.
            if (zuluDaySeconds < 0)
                zuluDaySeconds = (zuluDaySeconds % FsTime.SECONDS_PER_DAY) + FsTime.SECONDS_PER_DAY;
            // Worked example: 86501 seconds becomes 101, and a value of -100 becomes (-100 %
            // 86400) + 86400 = 86300. This normalised value is what gets passed to FlightSchedule.
            if (zuluDaySeconds >= FsTime.SECONDS_PER_DAY)
                zuluDaySeconds = zuluDaySeconds % FsTime.SECONDS_PER_DAY;

            if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindCurrentSchedule: AI ActualZuluPlanDay:{0}, ActualZuluDaySeconds:{1}, ActualZuluWeekMinutes:{2}", weekDay, zuluDaySeconds, zuluWeekMinutes));

            // Speed up calculation time by noting the number of minutes since the start of repeats 
            // for each repeat type so that we can do a simple calculation.  The convention will be
            // that daily = 0, weekly = 1 etc.
            UInt16[] offsets = { UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, (ushort)zuluWeekMinutes };

            // Starting at Int32.MaxValue means that, when no plan matches, the delta check below
            // returns null.
            int bestDelta = Int32.MaxValue;
            int thisDelta;
            FlightPlan selectedFp = null;

            string fpAirport;
            List<FlightPlan> fpSearchSpace;
            // A departure plan must point to the aircraft's arrival airport, and an arrival plan
            // must point to its departure airport, so only plans for the same route leg are
            // compared.
            if (isDeparture)
            {
                fpSearchSpace = afp.Departures;
                fpAirport = fsAiData.arrivalIcao;
            }
            else
            {
                fpSearchSpace = afp.Arrivals;
                fpAirport = fsAiData.departureIcao;
            }

            foreach (FlightPlan fp in fpSearchSpace)
            {
                if (fp.remoteAirport == fpAirport)
                {
                    Int32 planTime;
                    if (isDeparture)
                    {
                        planTime = fp.time.departureTime;
                    }
                    else
                    {
                        planTime = fp.time.arrivalTime;
                    }

                    // If not calculated yet, do so once and cache afterwards.
                    if (offsets[(int)fp.time.repeatPeriod] == UInt16.MaxValue)
                    {
                        // Each repeat period's position within the week is computed once, with a
                        // modulo of its length, and reused for later plans with the same period.
                        // UInt16.MaxValue marks "not computed yet", and the last slot is already
                        // preset to the week-minute value.
                        offsets[(int)fp.time.repeatPeriod] = (ushort)(zuluWeekMinutes % FsScaledTime.PERIOD_LENGTH[(int)fp.time.repeatPeriod]);
                    }

                    // The delta is the shorter way round the period between the current position
                    // and the plan time. Taking a 1440-minute period, position 1430 and plan time
                    // 5 give min(1425, 15) = 15.
                    if (offsets[(int)fp.time.repeatPeriod] > planTime)
                    {
                        thisDelta = Math.Min(offsets[(int)fp.time.repeatPeriod] - planTime, FsScaledTime.PERIOD_LENGTH[(int)fp.time.repeatPeriod] - offsets[(int)fp.time.repeatPeriod] + planTime);
                    }
                    else
                    {
                        // When the plan time is at or ahead of the position, the forward gap is
                        // compared with the gap going backwards through the wrap. Position 10 and
                        // plan time 1435 give forward 1425 and rollover 15, so 15 is used.
                        int deltaForwards = planTime - offsets[(int)fp.time.repeatPeriod];
                        int deltaRollover = FsScaledTime.PERIOD_LENGTH[(int)fp.time.repeatPeriod] + offsets[(int)fp.time.repeatPeriod] - planTime;
                        if (deltaForwards < deltaRollover)
                        {
                            thisDelta = deltaForwards;
                        }
                        else
                        {
                            thisDelta = deltaRollover;
                        }
                    }

                    // If this schedule is closest to the start of period, choose it, but don't fuss about ties.
                    if (thisDelta < bestDelta)
                    {
                        // Only a strictly smaller delta replaces the choice, so when two plans
                        // tie, the first one in list order is kept.
                        bestDelta = thisDelta;
                        selectedFp = fp;
                    }
                }
            }

            if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindCurrentSchedule: Best match with delta {0} is flight plan {1}", bestDelta, selectedFp));
            // With FLIGHT_PLAN_DELTA_MAX at 2, a best delta of 2 is accepted and a delta of 3
            // returns null.
            if (bestDelta > Airport.FLIGHT_PLAN_DELTA_MAX)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.FindCurrentSchedule: SPOT Returning null flight plan due to excessive delta.", bestDelta, selectedFp));
                return null;
            }

            FlightSchedule fs = null;
            // This branch runs only when a plan passed the delta check.
            if (selectedFp != null)
            {
                fs = new FlightSchedule(selectedFp, (UInt32)zuluDaySeconds);
            }

            if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.FindCurrentSchedule."));

            return fs;
        }

        /// <summary>
        /// Finds the departure plan for this aircraft whose repeating time is nearest to the given
        /// plan day and minute. Unlike FindCurrentSchedule, it does not filter by remote airport
        /// and applies no delta limit, so any plan can be returned. Loaded plans are kept.
        /// </summary>
        public FlightPlan FindFutureFlightPlan(string aircraftReg, Int32 departureDay, Int32 departureMinutes)
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindFutureFlightPlan: Finding best plan for flight {0} at airport {1} leaving after day {2} minutes {3}", aircraftReg, _icaoCode, departureDay, departureMinutes));

            if (_flightPlans == null)
            {
                LoadFlightPlansToCache();
            }

            AirportFlightPlans afp;
            if (_flightPlans == null || !_flightPlans.TryGetValue(aircraftReg, out afp))
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindFutureFlightPlan: Aircraft {0} not found in the visting aircraft list at {1} ({2})", aircraftReg, _icaoCode, _description));
                return null;
            }
            
            // The day is converted from sim to plan numbering before the week minute is built, the
            // same way as in FindCurrentSchedule. The day is given in days and the time in
            // minutes, so no division by 60 is needed here.
            departureDay = FsTime.ConvertSimDayToPlanDay(departureDay);
            // Example: plan day 3 at minute 600 gives 3 * MINUTES_PER_DAY + 600. There is no wrap
            // at the end of the week here.
            long weekMinutes = departureDay * FsTime.MINUTES_PER_DAY + departureMinutes;

            if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindFutureFlightPlan: Looking for plans departing after {0} week minutes.", weekMinutes));

            // Speed up calculation by noting the hour since the start of repeats for each repeat type so
            // that we can do a simple calculation.  The convention will be that daily = 0, weekly = 1 etc.
            UInt16[] offsets = { UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, UInt16.MaxValue, (ushort)weekMinutes };

            int bestDelta = Int32.MaxValue;
            int thisDelta;
            FlightPlan selectedFp = null;
            // Every departure of this aircraft is a candidate, whatever its destination.
            foreach (FlightPlan fp in afp.Departures)
            {
                byte periodIndex = (byte)fp.time.repeatPeriod;
                if (offsets[periodIndex] == UInt16.MaxValue)
                {
                    // Per-period positions are computed lazily and stored in the same way as in
                    // FindCurrentSchedule.
                    offsets[periodIndex] = (UInt16)(weekMinutes % (UInt32)FsScaledTime.PERIOD_LENGTH[(int)periodIndex]);
                }

                // A plan time already passed in this period is measured forwards into the next
                // period. Taking a 1440-minute period, position 600 and departure 500 give 1440 -
                // 600 + 500 = 1340.
                if (offsets[periodIndex] > fp.time.departureTime)
                {
                    thisDelta = (FsScaledTime.PERIOD_LENGTH[periodIndex] - offsets[periodIndex]) + fp.time.departureTime;
                }
                else
                {
                    // Otherwise the smaller of the forward gap and the rollover gap is taken.
                    // Position 600 and departure 620 give forward 20 and rollover 1420, so 20 is
                    // used.
                    int deltaForwards = fp.time.departureTime - offsets[periodIndex];
                    int deltaRollover = FsScaledTime.PERIOD_LENGTH[(int)fp.time.repeatPeriod] + offsets[periodIndex] - fp.time.departureTime;
                    if (deltaForwards < deltaRollover)
                    {
                        thisDelta = deltaForwards;
                    }
                    else
                    {
                        thisDelta = deltaRollover;
                    }
                }

                // If this schedule is closest to the start of period, choose it, but don't fuss about ties.
                if (thisDelta < bestDelta)
                {
                    bestDelta = thisDelta;
                    selectedFp = fp;
                }
            }

            if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.FindFutureFlightPlan: Best match with delta {0} is flight plan {1}", bestDelta, selectedFp));
            // The result is null only when the aircraft has no departures. Ties keep the earlier
            // plan.
            return selectedFp;
        }
        #endregion


        #region Loader methods

        /// <summary>
        /// Routine to be called by FSDataAccess to add AI data.
        /// </summary>
        /// <param name="aircraftReg"></param>
        /// <param name="flightPlan"></param>
        public void AddFlightPlan(string aircraftReg, FlightPlan flightPlan, bool isDeparture)
        {
            // The dictionary is created on the first plan, so an airport that never gets plans
            // keeps _flightPlans null, and lookups then go to the backing store.
            if (_flightPlans == null)
            {
                _flightPlans = new Dictionary<string, AirportFlightPlans>();
            }

            AirportFlightPlans fp;
            // Each registration gets one AirportFlightPlans entry that holds both its arrivals and
            // its departures at this airport.
            if (!_flightPlans.TryGetValue(aircraftReg, out fp))
            {
                fp = new AirportFlightPlans(_icaoCode, aircraftReg);
                _flightPlans.Add(aircraftReg, fp);
            }

            // Every call adds to a counter, so after loading the counters equal the number of
            // plans added rather than the number of distinct aircraft.
            if (isDeparture)
            {
                IncreaseDeparturesCountNoTrace();
                fp.AddDeparture(flightPlan);
            }
            else
            {
                IncreaseArrivalsCountNoTrace();
                fp.AddArrival(flightPlan);
            }
        }

        /// <summary>
        /// Called by StbData to add runway data in into the airport record.
        /// </summary>
        /// <param name="runways"></param>
        public void AddRunways(List<Runway> runways)
        {
            // The list is copied into an array, so later changes to the caller's list do not
            // affect this airport.
            _runways = runways.ToArray();
        }

        /// <summary>
        /// Called when building the cache to copy it back ion
        /// </summary>
        /// <param name="parkingSpots"></param>
        public void AddParking(Dictionary<string, Parking> parkingSpots)
        {
            // Keeps a reference to the caller's dictionary, which SaveParking later writes out and
            // GetParking reads.
            _parking = parkingSpots;
        }

        /// <summary>
        /// Returns -1 when parking is not in memory, which is different from 0 for a loaded but
        /// empty dictionary. It never triggers a load.
        /// </summary>
        public int GetParkingCount()
        {
            if (_parking == null)
            {
                return -1;
            }
            else
            {
                return _parking.Count;
            }
        }



        #endregion


        #region Scheduler methods

        /// <summary>
        /// Find the runway that is nearest to where the aircraft is headed and would likely as not be using.
        /// This is not a proper calculation, but is designed to work in the real cases that I found in the data
        /// that are given in Scenery.cfg.
        /// </summary>
        /// <param name="vector"></param>
        [Obsolete("Does not support closed runways", false)]
        public Runway FindClosestRunway(Aircraft.SIMPLE_VECTOR vector)
        {
            if (_runways == null)
            {
                if (TraceLog.isActive) TraceLog.Write("FindClosestRunway(): No runways listed at airport " + this + ".");
                return null;
            }

            // Pick huge numbers, which will get overwritten at the first run.
            double closestCentreDistance = Double.MaxValue;

            // The nearest runway is the one with the smallest positive start distance from the
            // vector. This overload does not look at runway closures.
            Runway closestRunway = null;
            for (int i = 0; i < _runways.Length; i++)
            {
                Runway thisRunway = _runways[i];
                // The vector is passed by reference to the runway calculation. A zero or negative
                // result is never chosen.
                double thisCentreDistance = thisRunway.CalculateStartDistance(ref vector);

                // Only runways in the correct direction are candidates.
                if (thisCentreDistance > 0)
                {
                    if (thisCentreDistance < closestCentreDistance)
                    {
                        closestRunway = thisRunway;
                        closestCentreDistance = thisCentreDistance;
                    }
                }
            }

            // Null here means that no runway gave a positive distance, for example when every
            // runway lies behind the aircraft.
            if (closestRunway == null)
            {
                if (TraceLog.isActive) TraceLog.Write("FindClosestRunway(): Unable to find a runway closer than infinity at airport " + this + ".");
                return null;
            }
            else
            {
                return closestRunway;
            }
        }

        /// <summary>
        /// Same selection as the public overload, but runways closed for the requested use are
        /// skipped first. A type other than DEPARTURE or ARRIVAL skips no runway.
        /// </summary>
        private Runway FindClosestRunway(ref Aircraft.SIMPLE_VECTOR vector, Runway.TYPES type)
        {
            if (_runways == null)
            {
                if (TraceLog.isActive) TraceLog.Write("FindClosestRunway(): No runways listed at airport " + this + ".");
                return null;
            }

            // Pick huge numbers, which will get overwritten at the first run.
            double closestCentreDistance = Double.MaxValue;

            Runway closestRunway = null;
            for (int i = 0; i < _runways.Length; i++)
            {
                Runway thisRunway = _runways[i];

                // eliminate closed helasd quickly.
                if ((type == Runway.TYPES.DEPARTURE && thisRunway.isClosedToTakeOff) ||
                    (type == Runway.TYPES.ARRIVAL && thisRunway.isClosedToLanding))
                {
                    continue;
                }

                // The closure test runs before this call, so distances are computed only for
                // runways that can be used.
                double thisCentreDistance = thisRunway.CalculateStartDistance(ref vector);

                // Only runways in the correct direction are candidates.
                if (thisCentreDistance > 0)
                {
                    if (thisCentreDistance < closestCentreDistance)
                    {
                        closestRunway = thisRunway;
                        closestCentreDistance = thisCentreDistance;
                    }
                }
            }

            if (closestRunway == null)
            {
                if (TraceLog.isActive) TraceLog.Write("FindClosestRunway(): Unable to find a runway closer than infinity at airport " + this + ".");
                return null;
            }
            else
            {
                return closestRunway;
            }
        }

        /// <summary>
        /// The public wrappers take the vector by value and pass a local copy by reference, so the
        /// caller's vector is not touched.
        /// </summary>
        public Runway FindClosestDepartureRunway(Aircraft.SIMPLE_VECTOR vector)
        {
            return FindClosestRunway(ref vector, Runway.TYPES.DEPARTURE);
        }

        public Runway FindClosestArrivalRunway(Aircraft.SIMPLE_VECTOR vector)
        {
            return FindClosestRunway(ref vector, Runway.TYPES.ARRIVAL);
        }

        public string FindNearestGate(Aircraft.SIMPLE_VECTOR vector)
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("> Airport.FindNearestGate at {0}.", _icaoCode));

            // Parking is loaded on first use in the same way as GetParking and stays loaded.
            if (_parking == null)
            {
                LoadParkingToCache();
                if (_parking == null)
                {
                    if (TraceLog.isActive) TraceLog.Write(string.Format("< Airport.FindNearestGate no parking data available at {0}.", _icaoCode));
                    return null;
                }
            }

            // Starting from double.MaxValue, an empty parking dictionary gives a null key.
            double minimumDistance = double.MaxValue;
            string closest = null;

            foreach (KeyValuePair<string, Parking> kvp in _parking)
            {
                // The name of the spot with the smallest distance is returned, not the Parking
                // object. On equal distances the spot enumerated first is kept.
                double thisDistance = kvp.Value.CalculateDistance(ref vector);
                if (thisDistance < minimumDistance)
                {
                    minimumDistance = thisDistance;
                    closest = kvp.Key;
                }
            }

            if (TraceLog.isActive) TraceLog.Write("< Airport.GetParking.");

            return closest;
        }

        public double CalculateArrivalDistance(Flights.InternalData internalData, Double latitude, Double longitude)
        {
            double result = 0;

            // The reference point is chosen in order of preference: the assigned runway's centre,
            // then the assigned parking spot, then the airport itself.
            if (internalData.arrivalRunway != null)
            {
                result = internalData.arrivalRunway.CalculateCentreDistance(latitude, longitude);
            }
            else if (internalData.arrivalParking != null)
            {
                // Parking distance is negated, so callers can tell a parking-based value from a
                // runway or airport distance by its sign.
                result = -internalData.arrivalParking.CalculateDistance(latitude, longitude);
            }
            else
            {
                result = GetDistance(latitude, longitude);
            }

            return result;
        }

        // Returns THRESHOLD distance when landing, but returns CENTRELINE distance when roling, 
        // but possibly inverted to allow accurate DR marker placement.
        public double CalculateDepartureDistance(Flights.InternalData internalData, Double latitude, Double longitude)
        {
            double result = 0;

            if (internalData.departureRunway != null)
            {
                // While taxiing or closed, the runway start distance is negated, so its sign
                // separates ground movement from the roll and climb-out that follow.
                if (internalData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.TAXI ||
                    internalData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.CLOSED)
                {
                    result = -internalData.departureRunway.CalculateStartDistance(latitude, longitude);
                }
                else
                {
                    result = internalData.departureRunway.CalculateStartDistance(latitude, longitude);
                }
            }
            else
            {
                // With no runway assigned, only a departed flight gets a distance from the
                // airport. In every other state the result stays 0.
                if (internalData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.DEPARTED)
                {
                    result = GetDistance(latitude, longitude);
                }
            }
            return result;
        }
        #endregion

        #region Summary API methods

        /// <summary>
        /// Returns the stored array itself, or null before AddRunways or after ClearRunways.
        /// </summary>
        public Runway[] GetAllRunways()
        {
            return _runways;
        }

        /// <summary>
        /// Returns the live dictionary, or null if plans are not in memory. It does not load from
        /// the backing store.
        /// </summary>
        public Dictionary<string, AirportFlightPlans> GetAllFlightPlans()
        {
            return _flightPlans;
        }

        /// <summary>
        /// Finds a departure by plan id, loading plans if they are absent. Unlike
        /// FindNextDeparturePlan, it keeps the loaded plans and does not trace when the id is
        /// missing.
        /// </summary>
        public FlightPlan GetDeparturePlan(string tailReg, UInt32 currentPlanId)
        {
            if (_flightPlans == null)
            {
                LoadFlightPlansToCache();
            }

            AirportFlightPlans afp;
            if (_flightPlans == null || !_flightPlans.TryGetValue(tailReg, out afp))
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("Airport.GetDeparturePlans: SPOT Aircraft {0} not found in the visting aircraft list at {1} ({2})", tailReg, _icaoCode, _description));
                return null;
            }

            FlightPlan foundFlightPlan = null;
            foreach (FlightPlan fp in afp.Departures)
            {
                if (fp.id == currentPlanId)
                {
                    foundFlightPlan = fp;
                    break;
                }
            }

            return foundFlightPlan;
        }

        #endregion

        /// <summary>
        /// Returns the live key collection of the parking dictionary, loading it first if needed.
        /// Null means that no parking could be loaded.
        /// </summary>
        public Dictionary<String, Parking>.KeyCollection GetAllParking()
        {
            if (TraceLog.isActive) TraceLog.Write(String.Format("> Airport.GetAllParking at {0}.", _icaoCode));

            if (_parking == null)
            {
                LoadParkingToCache();
                if (_parking == null)
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.GetAllParking No parking data at {0}.", _icaoCode));
                    return null;
                }
            }

            if (TraceLog.isActive) TraceLog.Write("< Airport.GetAllParking.");
            return _parking.Keys;
        }


        /// <summary>
        /// Used to free the memory when runways are not needed.
        /// </summary>
        public void ClearRunways()
        {
            // Frees the runway array, so GetRunway and FindClosestRunway return null until
            // AddRunways runs again.
            _runways = null;
        }

        /// <summary>
        /// Called by the planned flights predictor to find the flights that are scheduled to occur in this hour.  All the time marker arrays
        /// (e.g. planningOffsets, slotsBoards) should contain the same number of entries and the same value in each entry and ditto for consistentRemoteAirports.
        /// </summary>
        /// <param name="simTime"></param>
        /// <param name="timers"></param>
        /// <param name="sliders"></param>
        /// <param name="arrivalOffset"></param>
        /// <returns></returns>
        public List<FlightSchedule.BOARD_DATA> GetPlannedFlights(ref FsTime.SIM_TIME simTime, ref Flights.PREDICTED_FLIGHT_TIMERS timers, ref Sliders.TRAFFIC sliders, Int32 arrivalOffset)
        {
            // Builds board entries for every plan occurrence whose local time falls inside the
            // timer window. Plans loaded here stay in memory for later calls.
            if (TraceLog.isActive) TraceLog.Write(String.Format("> Airport.GetPlannedFlights: Predicting for {0}.", _icaoCode));

            if (_flightPlans == null)
            {
                LoadFlightPlansToCache();
            }
            if (_flightPlans == null)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< Airport.GetPlannedFlights: No flight plans exist for {0}.", _icaoCode));
                return null;
            }

            // One BOARD_DATA is added per matching occurrence, so a plan that repeats several
            // times inside the window gives several entries.
            List<FlightSchedule.BOARD_DATA> thesePlans = new List<FlightSchedule.BOARD_DATA>();
            foreach (string tailReg in _flightPlans.Keys)
            {
                AirportFlightPlans afp = _flightPlans[tailReg];

                foreach (FlightPlan fp in afp.Departures)
                {
                    // Only put it up on the board if there is a check to display this class of NPC.  Speeds up the
                    // calculation and reduces the size of the sorted list drastically for big airports.
                    if (!fp.isIfr || fp.slider <= sliders.bglIFR)
                    {
                        // Together the two tests mean that an IFR plan needs slider <= bglIFR and
                        // a VFR plan needs slider <= bglVFR. For example, an IFR plan at slider 40
                        // passes when bglIFR is 50, whatever bglVFR is.
                        if (fp.isIfr || fp.slider <= sliders.bglVFR)
                        {
                            // Each occurrence index i is used for both the departure and arrival
                            // clock arrays, which relies on both arrays having at least as many
                            // entries as the one being looped over.
                            StbTime.ALL_SCHEDULE_CLOCKS localClocks = fp.time.ExpandDepartureToLocal(ref simTime, arrivalOffset);
                            
                            for (UInt32 i = 0; i < localClocks.departureClocks.Length; i++)
                            {
                                UInt32 thisDepartureTime = localClocks.departureClocks[i].absoluteTime;

                                // The window is inclusive at both ends, so an occurrence exactly
                                // at bglStart or bglEnd is shown.
                                if (thisDepartureTime >= timers.bglStart && thisDepartureTime <= timers.bglEnd)
                                {
                                    // The last argument is true for departures and false for
                                    // arrivals, which tells the board entry which end of the
                                    // flight this airport is.
                                    FlightSchedule.BOARD_DATA newPair = new FlightSchedule.BOARD_DATA(fp, i, ref localClocks.departureClocks[i], ref localClocks.arrivalClocks[i], tailReg, true);
                                    thesePlans.Add(newPair);
                                }
                            }
                        }
                    }
                }

                // Arrivals go through the same slider filter and time window, but use the arrival
                // clocks.
                foreach (FlightPlan fp in afp.Arrivals)
                {
                    // Some data sets (NL) have circular flights, where the aircraft flies to and from the
                    // same airport as an excercise, intending to land at the departure airport, not this one.
                    if (fp.remoteAirport == _icaoCode)
                    {
                        if (TraceLog.isActive) TraceLog.Write(String.Format("GetPlannedFlights: Skipping arrival {0} as it is a circular flight.", fp));
                        continue;
                    }

                    // Only put it up on the board if there is a check to display this class of NPC.  Speeds up the
                    // calculation and reduces the size of the sorted list drastically for big airports.
                    if (!fp.isIfr || fp.slider <= sliders.bglIFR)
                    {
                        if (fp.isIfr || fp.slider <= sliders.bglVFR)
                        {
                            StbTime.ALL_SCHEDULE_CLOCKS localClocks = fp.time.ExpandArrivalToLocal(ref simTime, arrivalOffset);

                            for (UInt32 i = 0; i < localClocks.arrivalClocks.Length; i++)
                            {
                                UInt32 thisArrivalTime = localClocks.arrivalClocks[i].absoluteTime;

                                if (thisArrivalTime >= timers.bglStart && thisArrivalTime <= timers.bglEnd)
                                {
                                    FlightSchedule.BOARD_DATA newPair = new FlightSchedule.BOARD_DATA(fp, i, ref localClocks.departureClocks[i], ref localClocks.arrivalClocks[i], tailReg, false);
                                    thesePlans.Add(newPair);
                                }
                            }
                        }
                    }
                }
            }

            // The count covers both departures and arrivals added for this airport.
            if (TraceLog.isActive) TraceLog.Write(String.Format("> Airport.LoadFlightPlansToCache: Predicted {0} flights at {1}.", thesePlans.Count, _icaoCode));

            return thesePlans;
        }

        /// <summary>
        /// Writes one line per colliding pair, with the tail registration added after the message,
        /// which ends with "aircraft ". Airports whose plans are not in memory are skipped.
        /// </summary>
        public void CheckForScheduleCollisions(TextWriter tw)
        {
            // Flight plans are added as part of setup.  No need to do dynamic load here.
            if (_flightPlans == null) return;


            foreach (string tailReg in _flightPlans.Keys)
            {
                AirportFlightPlans afp = _flightPlans[tailReg];

                // Check arrivals, including circulars which go out and back to the same place to simulate a flight.
                List<String> collisions = CheckAircraftScheduleForCollisions(afp.Arrivals, false);
                // A null list means that nothing collided. The method allocates a list only when
                // the first collision is found.
                if (collisions != null)
                {
                    foreach (String s in collisions)
                    {
                        tw.WriteLine(s + tailReg);
                    }
                }


                collisions = CheckAircraftScheduleForCollisions(afp.Departures, true);
                if (collisions != null)
                {
                    foreach (String s in collisions)
                    {
                        tw.WriteLine(s + tailReg);
                    }
                }
            }

        }

        /// <summary>
        /// Expands every plan into its week-minute occurrences, keeping the remote airport
        /// alongside each time, then compares each occurrence with every other one. Two occurrences
        /// collide when they are at most 2 minutes apart and go to the same remote airport.
        /// </summary>
        private List<String> CheckAircraftScheduleForCollisions(List<FlightPlan> aircraftFlightPlans, bool areDepartures)
        {
            List<String> collisions = null;

            // Build an array of the times and remote airports for checking.

            List<int> allTimes = new List<int>();
            List<string> allAirports = new List<string>();

            // allTimes and allAirports are filled in step, so the same index always refers to one
            // occurrence and its remote airport.
            foreach (FlightPlan fp in aircraftFlightPlans)
            {

                int[] scheduleOffsets;
                if (areDepartures)
                {
                    scheduleOffsets = fp.time.ExpandDeparturesToWeekMinutes();
                }
                else
                {
                    scheduleOffsets = fp.time.ExpandArrivalsToWeekMinutes();
                }

                for (Int32 scheduleTime = 0; scheduleTime < scheduleOffsets.Length; scheduleTime++)
                {
                    allTimes.Add(scheduleOffsets[scheduleTime]);
                    allAirports.Add(fp.remoteAirport);
                }
            }

            // Both loops cover the whole list, so each colliding pair is reported twice, once from
            // each side, and the work grows with the square of the occurrence count.
            for (Int32 thisAircraftIndex = 0; thisAircraftIndex < allTimes.Count; thisAircraftIndex++)
            {
                Int32 currentTime = allTimes[thisAircraftIndex];

                for (Int32 otherAircraftIndex = 0; otherAircraftIndex < allTimes.Count; otherAircraftIndex++)
                {
                    if (thisAircraftIndex == otherAircraftIndex)
                    {
                        // Same aircraft.  No need to consider.
                        continue;
                    }

                    Int32 compareTime = allTimes[otherAircraftIndex];
                    Int32 distance;
                    // The distance is a plain absolute difference with no wrap at the end of the
                    // week, so times 0 and 10079 count as 10079 minutes apart.
                    if (currentTime > compareTime)
                    {
                        distance = currentTime - compareTime;
                    }
                    else
                    {
                        distance = compareTime - currentTime;
                    }

                    // Distance is minutes, but may be one minute inaccurate due to rounding for different sim rates.
                    if (distance <= 2 && allAirports[thisAircraftIndex] == allAirports[otherAircraftIndex])
                    {
                        if (collisions == null)
                        {
                            collisions = new List<String>();
                        }
                        collisions.Add(String.Format("SPOT: Schedule collision at airport {0}, areDepartures {1}, remote airport {2}, thisTime {3}, otherTime {4}, aircraft ", this, areDepartures, allAirports[thisAircraftIndex], currentTime, compareTime));
                    }
                }
            }

            return collisions;
        }

        /// <summary>
        /// Only the code "_ALL" marks the special record.
        /// </summary>
        public bool IsSpecial()
        {
            if (_icaoCode == "_ALL")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Writes this airport's summary, then its arrivals and departures as comma-separated rows
        /// sorted by zulu time, remote airport and plan id. It returns the number of rows written,
        /// or 0 when plans are not in memory, in which case only the summary line is written.
        /// </summary>
        public int DocumentFlightPlans(TextWriter tw, Dictionary<string, Airport> allAirports)
        {
            tw.WriteLine(this);

            // if we haven't cached our flight plans, then we have no flight plan data to write.
            if (_flightPlans == null)
            {
                return 0;
            }

            // SortedList orders by its string key, so rows come out in the text order of the
            // formatted time first.
            SortedList<string, string> departures = new SortedList<string, string>();
            SortedList<string, string> arrivals = new SortedList<string, string>();

            foreach (String thisReg in _flightPlans.Keys)
            {
                AirportFlightPlans plan = _flightPlans[thisReg];

                foreach (FlightPlan fp in plan.Departures)
                {
                    // The remote airport must be present in allAirports, otherwise the indexer
                    // throws KeyNotFoundException.
                    Airport otherAirport = allAirports[fp.remoteAirport];

                    String[] times1 = fp.time.ExpandDeparturesToZulu();
                    String[] times2 = fp.time.ExpandArrivalsToZulu();
                    // Departure rows loop over the departure times and read the arrival time with
                    // the same index.
                    for (int i = 0; i < times1.Length; i++)
                    {
                        String sortKey = String.Format("{0},{1},{2}", times1[i], otherAirport, fp.id);
                        String val = BuildFlightPlanDescription(fp, times1[i], times2[i], thisReg, this, otherAirport);
                        // SortedList.Add throws ArgumentException if two rows produce the same
                        // time, remote airport and plan id key.
                        departures.Add(sortKey, val);
                    }
                }

                foreach (FlightPlan fp in plan.Arrivals)
                {
                    Airport otherAirport = allAirports[fp.remoteAirport];

                    String[] times1 = fp.time.ExpandDeparturesToZulu();
                    String[] times2 = fp.time.ExpandArrivalsToZulu();
                    // Arrival rows are keyed by arrival time, and the origin and destination are
                    // swapped so that the remote airport is shown as the origin.
                    for (int i = 0; i < times2.Length; i++)
                    {
                        String sortKey = String.Format("{0},{1},{2}", times2[i], otherAirport, fp.id);
                        String val = BuildFlightPlanDescription(fp, times2[i], times1[i], thisReg, otherAirport, this);
                        arrivals.Add(sortKey, val);
                    }
                }
            }

            // The arrivals section is written before the departures section, each under its own
            // header line.
            tw.WriteLine("Arrival Time,CallSign,FltNumber,From,ICAO,To,ICAO,DepartureTime,Aircraft,Reg,PrevPlanId,PlanId,NextPlanId");
            foreach (String val in arrivals.Values)
            {
                tw.WriteLine(val);
            }

            tw.WriteLine("Departure Time,CallSign,FltNumber,From,ICAO,To,ICAO,ArrivalTime,Aircraft,Reg,PrevPlanId,PlanId,NextPlanId");
            foreach (String val in departures.Values)
            {
                tw.WriteLine(val);
            }


            // Each row added to a sorted list is counted, so the total equals the number of rows
            // written.
            return arrivals.Count + departures.Count;
        }

        /// <summary>
        /// Builds one comma-separated row: first time, a combined flight-rule and slider field,
        /// callsign, flight number, origin name and code, destination name and code, second time,
        /// aircraft type, registration, then the previous, current and next plan ids.
        /// </summary>
        private String BuildFlightPlanDescription(FlightPlan flightPlan, String time1, String time2, String tailReg, Airport origin, Airport destination)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(time1);
            sb.Append(",");
            if (flightPlan.isIfr)
            {
                sb.Append("I");
            }
            else
            {
                sb.Append("V");
            }
            sb.Append(flightPlan.slider);
            sb.Append("%,");
            sb.Append(flightPlan.callsign);
            sb.Append(",");
            sb.Append(flightPlan.flightNumber);
            sb.Append(",");
            sb.Append(origin.description);
            sb.Append(",");
            sb.Append(origin.icaoCode);
            sb.Append(",");
            sb.Append(destination.description);
            sb.Append(",");
            sb.Append(destination.icaoCode);
            sb.Append(",");
            sb.Append(time2);
            sb.Append(",");
            sb.Append(flightPlan.aircraftType);
            sb.Append(",");
            sb.Append(tailReg);
            sb.Append(",");
            sb.Append(flightPlan.prevId);
            sb.Append(",");
            sb.Append(flightPlan.id);
            sb.Append(",");
            sb.Append(flightPlan.nextId);

            return sb.ToString();
        }

    }
}
