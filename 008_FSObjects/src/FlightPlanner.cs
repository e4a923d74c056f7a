/*
 * Builds a route between a departure and an arrival airport and writes it as an indented XML
 * flight plan file. A planner is made from two airports, or resolved from a base planner through
 * the airport cache, and the distance between the airports is stored once at construction. Callers
 * set distanceToArrival from a position, then may derive the cruise altitude and the user's
 * distance from it, and add waypoints. CreateXmlPlan opens a writer held in a field shared by the
 * private Write helpers, writes header, departure airport, waypoints in the order added and
 * arrival airport, and closes it. Static helpers build the plan path and name pattern and delete
 * matching files.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

using STB.Messages;
using STB.Utilities;
using STB.Simulator;

namespace FSObjects
{
    public class FlightPlanner : FlightPlannerBase
    {
        #region constants

        /// <summary>
        /// The {0} slot takes the object id. FormatFlightPlanSearch fills it with * to match every
        /// such file.
        /// </summary>
        private const String FLIGHT_PLAN_PATTERN = "_SuperTrafficBoard.{0}.pln";
        private const String FLIGHT_PLAN_FOLDER = "stb";

        public const uint REALITY_BUBBLE_RADIUS = 60;

        /// <summary>
        /// Multiplied by a distance in feet to give the height above the arrival airport; see
        /// SetGlideScopeAltitude.
        /// </summary>
        private const double GLIDE_SLOPE_FACTOR = 0.03492076949174773;
        #endregion constants

        #region instance members

        private Airport _depAirport;
        private Airport _arrAirport;
        /// <summary>
        /// Left at zero when the cache constructor cannot resolve either airport.
        /// </summary>
        private double _totalDistance;
        /// <summary>
        /// Open only during CreateXmlPlan. The Write helpers assume it is positioned inside the
        /// plan element.
        /// </summary>
        private XmlTextWriter _xmlWriter;

        #endregion instance members

        #region public variables

        /// <summary>
        /// Filled by SetArrivalDistance and read by SetGlideScopeAltitude and SetUserDistance, so
        /// it must be set before either of them runs.
        /// </summary>
        public uint distanceToArrival;
        /// <summary>
        /// Result of SetUserDistance, cut to a whole number by the cast.
        /// </summary>
        public uint distanceToUser;

        #endregion public variables

        #region properties

        public Airport depAirport
        {
            get
            {
                return _depAirport;
            }
        }

        public Airport arrAirport
        {
            get
            {
                return _arrAirport;
            }
        }

        public double totalDistance
        {
            get
            {
                return _totalDistance;
            }
        }

        #endregion properties

        #region constructors

        /// <summary>
        /// Copies the ICAO codes into the base class fields and computes the airport-to-airport
        /// distance once. This overload does not set the cruise altitude.
        /// </summary>
        public FlightPlanner(Airport depAirport, Airport arrAirport)
        {
            _depAirport = depAirport;
            _arrAirport = arrAirport;

            _depIcao = depAirport.icaoCode;
            _arrIcao = arrAirport.icaoCode;

            _totalDistance = depAirport.GetDistance(arrAirport.latitude, arrAirport.longitude);
        }

        public FlightPlanner(Airport depAirport, Airport arrAirport, string cruiseAltitude)
        {
            _depAirport = depAirport;
            _arrAirport = arrAirport;

            _depIcao = depAirport.icaoCode;
            _arrIcao = arrAirport.icaoCode;

            this.cruiseAltitude = cruiseAltitude;

            _totalDistance = depAirport.GetDistance(arrAirport.latitude, arrAirport.longitude);
        }

        /// <summary>
        /// The numeric altitude is stored as text, e.g. 35000 becomes "35000", because the plan
        /// writes it as a string.
        /// </summary>
        public FlightPlanner(Airport depAirport, Airport arrAirport, ushort cruiseAltitude)
        {
            _depAirport = depAirport;
            _arrAirport = arrAirport;

            _depIcao = depAirport.icaoCode;
            _arrIcao = arrAirport.icaoCode;

            this.cruiseAltitude = cruiseAltitude.ToString();

            _totalDistance = depAirport.GetDistance(arrAirport.latitude, arrAirport.longitude);
        }

        /// <summary>
        /// Create the specialized FlightPlanner from the airport cache and the base object we recover from the compiled 'other' data
        /// </summary>
        /// <param name="airportCache">In memory copy of the airport database that we search to resolve the specialisation</param>
        /// <param name="basePlanner">It really would be better if we could specialise this, but this is the simplest mechanism</param>
        public FlightPlanner(AirportCache airportCache, FlightPlannerBase basePlanner)
        {
            // Either airport may come back null from the cache. The distance then stays zero, and
            // CreateXmlPlan and ToString, which read both airports' codes, need both to be
            // present.
            _depIcao = basePlanner.departureIcao;
            _arrIcao = basePlanner.arrivalIcao;

            _depAirport = airportCache.Get(_depIcao, true);
            _arrAirport = airportCache.Get(_arrIcao, true);

            if (_depAirport != null && _arrAirport != null)
            {
                _totalDistance = _depAirport.GetDistance(_arrAirport.latitude, _arrAirport.longitude);
            }

            // Waypoints are copied into this planner before position and altitude, so the
            // specialised planner carries the same route as the base one.
            basePlanner.CopyWayPointsToFlightPlanner(this);
            position = basePlanner.position;
            cruiseAltitude = basePlanner.cruiseAltitude;
        }

        #endregion constructors

        #region public methods

        /// <summary>
        /// Converts distanceToArrival to feet at 6076 per mile, scales it by the glide slope factor
        /// and adds the field altitude. Example: 10 miles gives 60760 feet, which times the factor
        /// is about 2121.8; adding an altitude of 500 gives 2621.8, stored rounded as "2622".
        /// </summary>
        public void SetGlideScopeAltitude()
        {
            uint arrivalDist = this.distanceToArrival * 6076; // convert miles to feet

            cruiseAltitude = Math.Round((arrivalDist * GLIDE_SLOPE_FACTOR) + this.arrAirport.altitude).ToString();
        }

        /// <summary>
        /// Convert.ToUInt32 rounds the distance to a whole number and throws for values below zero
        /// or beyond the uint range.
        /// </summary>
        public void SetArrivalDistance(ref Aircraft.WORLD_COORDINATES point)
        {
            this.distanceToArrival = Convert.ToUInt32(arrAirport.GetDistance(point.latitude, point.longitude));
        }

        /// <summary>
        /// The list is created on first use, so _wayPoints stays null until a waypoint is added.
        /// CreateXmlPlan and ToString check for that.
        /// </summary>
        public void AddWayPoint(ref WayPoint wayPoint)
        {
            if(_wayPoints == null)
            {
                _wayPoints = new List<WayPoint>();
            }

            _wayPoints.Add(wayPoint);
        }

        public void AddWayPoint(WayPoint wayPoint)
        {
            if (_wayPoints == null)
            {
                _wayPoints = new List<WayPoint>();
            }

            _wayPoints.Add(wayPoint);
        }

        /// <summary>
        /// Only latitude and longitude are copied; other waypoint fields keep their defaults.
        /// </summary>
        public void AddWayPoint(ref Aircraft.WORLD_COORDINATES point)
        {
            WayPoint wayPoint = new WayPoint();
            wayPoint.latitude = point.latitude;
            wayPoint.longitude = point.longitude;

            this.AddWayPoint(ref wayPoint);
        }

        /// <summary>
        /// Finds the bearing from the arrival airport toward the departure airport and steps
        /// distanceToArrival along it from the arrival airport to get a point on the route. It then
        /// measures the user's distance to that point, so distanceToArrival must be current before
        /// this call.
        /// </summary>
        public void SetUserDistance(ref Aircraft.SIMPLE_VECTOR userVector)
        {
            Aircraft.WORLD_COORDINATES departurePoint = new Aircraft.WORLD_COORDINATES();
            departurePoint.latitude = this.depAirport.latitude;
            departurePoint.longitude = this.depAirport.longitude;

            double bearing = Coordinates.CalculateBearing(arrAirport.latitude, arrAirport.longitude, departurePoint);
            Aircraft.WORLD_COORDINATES point = Coordinates.CalculateCoordinates(arrAirport.latitude, arrAirport.longitude, bearing, distanceToArrival);
            distanceToUser = (uint) Coordinates.CalculateDistance(userVector.latitude, userVector.longitude, point.latitude, point.longitude);
        }

        /// <summary>
        /// Only DirectoryNotFoundException is turned into a user message naming the folder, the
        /// exception details and the simulator name. Any other error from CreateDirectory
        /// propagates unchanged.
        /// </summary>
        public void CreateStbFlightPlanFolder(String folder)
        {
            try
            {
                if (STB.Messages.TraceLog.isActive) STB.Messages.TraceLog.Write(String.Format("CreateXmLFlightPlan: Creating folder {0}", folder));

                Directory.CreateDirectory(folder);
            }
            catch (DirectoryNotFoundException fnf)
            {
                throw new StbUserException(String.Format("Unable to locate create STB Flight Plan Folder {0}.  Please verify you '{2} My Documents Folder' value on the commands tab of the Settings Notebook.\n\nAdditional Details:\n{1}", folder, fnf, FlightSimulator.GetSimulatorName()));
            }
        }

        /// <summary>
        /// Needs both airports and the cruise altitude set. The target folder is created first if
        /// it is missing, and the file is opened as UTF-8, truncating any existing file at that
        /// path.
        /// </summary>
        public void CreateXmlPlan(string path)
        {
            if (TraceLog.isActive) TraceLog.Write("> FlightPlanner.CreateXmlPlan");

            string folder = Path.GetDirectoryName(path);
            if (!Directory.Exists(folder))
            {
                CreateStbFlightPlanFolder(folder);
            }

            String departureLatLong = Coordinates.ConvertToDMS(_depAirport.latitude, _depAirport.longitude);
            String arrivalLatLong = Coordinates.ConvertToDMS(_arrAirport.latitude, _arrAirport.longitude);

            try
            {
                this._xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
            }
            catch (DirectoryNotFoundException fnf)
            {
                throw new StbUserException(String.Format("Unable to locate {2} My Documents Folder while creating flight plan {0}.  Please verify you 'Flight Simulator My Documents Folder' value on the commands tab of the Settings Notebook.\n\nAdditional Details:\n{1}", path, fnf, FlightSimulator.GetSimulatorName()));
            }

            if (STB.Messages.TraceLog.isActive) STB.Messages.TraceLog.Write(String.Format("Creating flight plan from {0} to {1} in file {2}", _depAirport.icaoCode, _arrAirport.icaoCode, path));

            //Just to pretty things up
            _xmlWriter.Formatting = Formatting.Indented;
            _xmlWriter.Indentation = 4;

            //Write the XML!
            _xmlWriter.WriteStartDocument();

            // The preamble opens the document element without closing it. WriteEndDocument later
            // closes it together with anything else still open.
            WriteXmlPreamble();

            _xmlWriter.WriteStartElement("FlightPlan.FlightPlan");

            _xmlWriter.WriteStartElement("Title");
            _xmlWriter.WriteString("TrafficBoard");
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("FPType");
            _xmlWriter.WriteString("IFR");
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("CruisingAlt");
            _xmlWriter.WriteString(cruiseAltitude);
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("DepartureID");
            _xmlWriter.WriteString(_depAirport.icaoCode);
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("DepartureLLA");
            // Every position is the DMS text from Coordinates.ConvertToDMS followed by the same
            // fixed suffix; waypoints and airports use it identically.
            _xmlWriter.WriteString(String.Format("{0},+0.000327.00", departureLatLong));
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("DestinationID");
            _xmlWriter.WriteString(_arrAirport.icaoCode);
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteStartElement("DestinationLLA");
            _xmlWriter.WriteString(String.Format("{0},+0.000327.00", arrivalLatLong));
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("Descr");
            _xmlWriter.WriteString(String.Format("{0} to {1}", _depAirport.icaoCode, _arrAirport.icaoCode));
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("DeparturePosition");
            _xmlWriter.WriteString("33");
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("DepartureName");
            _xmlWriter.WriteString(_depAirport.icaoCode);
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("DestinationName");
            _xmlWriter.WriteString(_arrAirport.icaoCode);
            _xmlWriter.WriteEndElement();

            // The route goes departure airport first, then the added waypoints in list order, then
            // the arrival airport, so a planner without waypoints still gets two entries.
            WriteApplicationSignature();

            WriteAirportWaypoint(_depAirport.icaoCode, departureLatLong);

            if (_wayPoints != null)
            {
                foreach (WayPoint wayPoint in _wayPoints)
                {
                    WriteWaypoint(wayPoint);
                }
            }

            WriteAirportWaypoint(_arrAirport.icaoCode, arrivalLatLong);

            //Close off FlightPlan.FlightPlan
            _xmlWriter.WriteEndElement();

            //And we're done
            _xmlWriter.WriteEndDocument();

            // Closing flushes the file. The field keeps the closed writer, so the helpers must not
            // run again until a new plan is started.
            _xmlWriter.Close();

            if (STB.Messages.TraceLog.isActive) STB.Messages.TraceLog.Write("< FlightPlanner.CreateXmlPlan");

        }

        private void WriteXmlPreamble()
        {
            _xmlWriter.WriteStartElement("SimBase.Document");
            _xmlWriter.WriteStartAttribute("Type");
            _xmlWriter.WriteValue("AceXML");
            _xmlWriter.WriteEndAttribute();
            
            _xmlWriter.WriteStartAttribute("version");
            _xmlWriter.WriteValue("1,0");
            _xmlWriter.WriteEndAttribute();

            _xmlWriter.WriteStartElement("Descr");
            _xmlWriter.WriteString("AceXML Document");
            _xmlWriter.WriteEndElement();
        }

        private void WriteApplicationSignature()
        {
            _xmlWriter.WriteStartElement("AppVersion");

            _xmlWriter.WriteStartElement("AppVersionMajor");
            _xmlWriter.WriteString("10");
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("AppVersionBuild");
            _xmlWriter.WriteString("61355");
            _xmlWriter.WriteEndElement();

            //Close off AppVersion
            _xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Every added waypoint is written with the same id, type and ICAO values; only its
        /// position differs.
        /// </summary>
        private void WriteWaypoint(WayPoint wayPoint)
        {
            _xmlWriter.WriteStartElement("ATCWaypoint");

            _xmlWriter.WriteStartAttribute("id");
            _xmlWriter.WriteValue("STB");
            _xmlWriter.WriteEndAttribute();

            _xmlWriter.WriteStartElement("ATCWaypointType");
            _xmlWriter.WriteString("VOR");
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("WorldPosition");
            string latlong = Coordinates.ConvertToDMS(wayPoint.latitude, wayPoint.longitude);
            _xmlWriter.WriteString(String.Format("{0},+0.000327.00", latlong));
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("ICAO");
            _xmlWriter.WriteStartElement("ICAORegion");
            _xmlWriter.WriteString("STB");
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteStartElement("ICAOIdent");
            _xmlWriter.WriteString("STB");
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteEndElement();

            //Close off ATCWaypoint
            _xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Airport entries use the ICAO code as both id and ident and have no region element,
        /// unlike WriteWaypoint.
        /// </summary>
        private void WriteAirportWaypoint(string airport, string coordinates)
        {
            _xmlWriter.WriteStartElement("ATCWaypoint");

            _xmlWriter.WriteStartAttribute("id");
            _xmlWriter.WriteValue(airport);
            _xmlWriter.WriteEndAttribute();

            _xmlWriter.WriteStartElement("ATCWaypointType");
            _xmlWriter.WriteString("Airport");
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("WorldPosition");
            _xmlWriter.WriteString(String.Format("{0},+0.000327.00", coordinates));
            _xmlWriter.WriteEndElement();

            _xmlWriter.WriteStartElement("ICAO");
            _xmlWriter.WriteStartElement("ICAOIdent");
            _xmlWriter.WriteString(airport);
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteEndElement();

            //Close off ATCWaypoint
            _xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Builds the path under the given documents folder instead of the simulator documents path
        /// used by the newer overload.
        /// </summary>
        [Obsolete(" We no longer support the use of a remote path or a user specified path for STB flight plans. Use FormatFlightPlanPath(uint fsObjectId)")]
        public static String FormatFlightPlanPath(uint fsObjectId, String fsMyDocuments)
        {
            String fileName = String.Format(FLIGHT_PLAN_PATTERN, fsObjectId);

            String folder = FormatFlightPlanFolder(fsMyDocuments);

            return String.Format(@"{0}\{1}", folder, fileName);
        }

        [Obsolete(" We no longer support the use of a remote path or a user specified path for STB flight plans. Use FileHelper fh = FileHelper.Instance; String flightPlanFolder = fh.GetSimDocumentsPath(FLIGHT_PLAN_FOLDER);")]
        public static String FormatFlightPlanFolder(String fsMyDocuments)
        {
            return String.Format(@"{0}\{1}", fsMyDocuments, FLIGHT_PLAN_FOLDER);
        }

        /// <summary>
        /// Example: id 42 gives the plans folder, a backslash and the pattern with 42 filled in.
        /// The backslash separator is fixed in the format string.
        /// </summary>
        public static string FormatFlightPlanPath(uint fsObjectId)
        {
            FileHelper fh = FileHelper.Instance;
            string flightPlanFolder = fh.GetSimDocumentsPath(FLIGHT_PLAN_FOLDER);
            String fileName = String.Format(FLIGHT_PLAN_PATTERN, fsObjectId);
            return String.Format(@"{0}\{1}", flightPlanFolder, fileName);
        }

        public static string FormatFlightPlanSearch()
        {
            return String.Format(FLIGHT_PLAN_PATTERN, "*");
        }

        /// <summary>
        /// Reads both airports' codes directly, so both must be resolved. The waypoint count is
        /// appended only once the list exists.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("DepIcao:");
            sb.Append(_depAirport.icaoCode);
            sb.Append(", ArrIcao:");
            sb.Append(_arrAirport.icaoCode);
            sb.Append(", Alt:");
            sb.Append(this.cruiseAltitude);
            sb.Append(", fpDist:");
            sb.Append(_totalDistance);
            sb.Append(", Pos:");
            sb.Append(this.position);
            sb.Append(", distArr:");
            sb.Append(this.distanceToArrival);
            sb.Append(", distUser:");
            sb.Append(this.distanceToUser);

            if (_wayPoints != null)
            {
                sb.Append(", wayPoints:");
                sb.Append(_wayPoints.Count);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the folder path even when create is false and the folder does not exist.
        /// </summary>
        public static String GetPath(bool create)
        {
            STB.Utilities.FileHelper fh = STB.Utilities.FileHelper.Instance;
            if (TraceLog.isActive) TraceLog.Write("FlightPlanner.GetPath(): FileHelperFactory vended type: " + fh.ToString());

            String folder = fh.GetSimDocumentsPath(FLIGHT_PLAN_FOLDER);
            if (create && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                if (TraceLog.isActive) TraceLog.Write("FlightPlanner.GetPath() Created folder " + folder);
            }

            return folder;
        }

        /// <summary>
        /// Does nothing if the folder is absent. Otherwise it deletes only files matching the
        /// search pattern, so other files in the folder are kept; a failing File.Delete ends the
        /// loop with its exception.
        /// </summary>
        public static void ClearPlans()
        {
            string folder = STB.Utilities.FileHelper.Instance.GetSimDocumentsPath(FLIGHT_PLAN_FOLDER);
            if (!Directory.Exists(folder))
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("FlightPlanner.ClearPlans: Folder {0} does not exist, nothing to do.", folder));
                return;
            }

            string pattern = FormatFlightPlanSearch();

            if (TraceLog.isActive) TraceLog.Write(string.Format("FlightPlanner.ClearPlans: Looking for STB flight plans in {0} using pattern {1}", folder, pattern));

            string[] files = Directory.GetFiles(folder, pattern);
            foreach (string fileName in files)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("FlightPlanner.ClearPlans: Deleting flight plan {0}", fileName));
                File.Delete(fileName);
            }
        }

        #endregion public methods
    }
}
