using System;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Description;

using ExternalSharing;

using STB.SharedComponents;
using STB;

using Ut2SqliteInterface;

namespace Ut2Interface
{
    /// <summary>
    /// Support for UT2 AI flight data
    /// </summary>
    public class Ut2Ai
    {
        /// <summary>
        /// Class encapsulating attributes of a UT2 flight hierarchy.
        /// </summary>
        public class FlightGroup
        {
            #region flightData
            /// <summary>
            /// Set by the constructor and never replaced, so the group always returns the object it
            /// was given.
            /// </summary>
            private ExternalSharing.PlaneInfo _flight;
            /// <summary>
            /// Primary flight. Will be airborne.
            /// </summary>
            public ExternalSharing.PlaneInfo primaryFlightData { get { return _flight; } }
            #endregion // flightData

            #region previousFlightData
            private ExternalSharing.PlaneInfo _previousFlight;
            /// <summary>
            /// Previous flight to primary. As this could be the 
            /// end of the chain there may not be a previous flight.
            /// </summary>
            public ExternalSharing.PlaneInfo previousFlightData { get { return _previousFlight; } }
            #endregion // prevFlightData

            #region nextFlightData
            private ExternalSharing.PlaneInfo _nextFlight;

            /// <summary>
            /// Next flight to arrive after _flight. May not be defined when _isAsleep is true
            /// </summary>
            public ExternalSharing.PlaneInfo nextFlightData { get { return _nextFlight; } }
            #endregion // nextFlightData

            #region isAsleep
            /// <summary>
            /// Holds the constructor's isOnGround argument: GetGroundGroup passes true and
            /// GetAirbourneGroup passes false.
            /// </summary>
            private bool _isAsleep;

            /// <summary>
            /// True if there is no when airborne flight data available for the flight and the traffic director
            /// has decided to stop the flight.
            /// </summary>
            public bool IsAsleep { get { return _isAsleep; } }
            #endregion // isAsleep

            #region dbId
            /// <summary>
            /// May differ from the DBFlightID in the flight data when that data describes the
            /// previous flight.
            /// </summary>
            private int _dbId;

            /// <summary>
            /// Id on which the query of the UT2 was performed. This id may not appear in the _flight
            /// data as it may have provided data about the previous flight (when the traffic director is asleeo).
            /// </summary>
            public int dbId { get { return _dbId; } }
            #endregion // dbId

            #region errorMsg
            private string _errorMsg;

            /// <summary>
            /// A message relating to an error encountered during processing of the data supplied
            /// by UT2, will be null unless error occurred.
            /// </summary>
            public string errorMsg { get { return _errorMsg; } }
            #endregion // errorMsg

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="dbId">The database id used to search the database.</param>
            public FlightGroup(ExternalSharing.PlaneInfo flight,
                               ExternalSharing.PlaneInfo previousFlight,
                               ExternalSharing.PlaneInfo nextFlight,
                               bool isOnGround,
                               int dbId)
            {
                _flight = flight;
                _previousFlight = previousFlight;
                _nextFlight = nextFlight;
                _isAsleep = isOnGround;
                _dbId = dbId;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="dbId">The database id used to search the database.</param>
            public FlightGroup(ExternalSharing.PlaneInfo flight,
                               ExternalSharing.PlaneInfo previousFlight,
                               ExternalSharing.PlaneInfo nextFlight,
                               bool isOnGround,
                               int dbId,
                               string errorMsg)
            {
                _flight = flight;
                _previousFlight = previousFlight;
                _nextFlight = nextFlight;
                _isAsleep = isOnGround;
                _dbId = dbId;
                _errorMsg = errorMsg;
            }

            /// <summary>
            /// Lets a caller drop an error once it has been reported, without rebuilding the group.
            /// </summary>
            public void ClearErrorMsg()
            {
                _errorMsg = null;
            }

            public override string ToString()
            {
                // ToString on any of the three flights may be called with null; PlaneInfoToString
                // prints "NULL" for those.
                return string.Format("DbId:{0}, IsOnGround:{1}, \nflightData: {2}, \nprevFlightData {3}\nnextFlightData {4}\nErrorMsg:{5}",
                                     _dbId,
                                     _isAsleep,
                                     Ut2Ai.PlaneInfoToString(_flight),
                                     Ut2Ai.PlaneInfoToString(_previousFlight),
                                     Ut2Ai.PlaneInfoToString(_nextFlight),
                                     errorMsg);
            }

        } // End class FlightGroup

        /// <summary>
        /// Clone and ExternalSharing.PlaneInfo object.
        /// </summary>
        public static ExternalSharing.PlaneInfo Clone(ExternalSharing.PlaneInfo flight, int dbId)
        {
            // Only identity fields are copied from the source aircraft; airport, times, flight
            // number and links are reset so that Merge fills them from the database row. Merge
            // formats the flight number only while it is null, so the null here matters.
            ExternalSharing.PlaneInfo clone = new ExternalSharing.PlaneInfo();

            clone.AircraftTypeName = flight.AircraftTypeName;
            // Set to null so that a stale airport from the source aircraft is never shown for the
            // linked flight.
            clone.AirportICAO = null;
            clone.ArrTime = -1;
            // The clone takes the linked flight's id, not the source aircraft's, so it can
            // describe the previous or next flight.
            clone.DBFlightID = dbId;
            clone.DBPath = flight.DBPath;
            clone.DepTime = -1;
            clone.FSXObjectID = flight.FSXObjectID;
            clone.IsWeekly = flight.IsWeekly;
            // -1 marks an unknown link, the same marker GetAirbourneGroup tests for on DBFlightID.
            clone.NextDBFlightID = -1;
            clone.PrevDBFlightID = -1;
            clone.PublicCarrierName = flight.PublicCarrierName;
            clone.PublicFlightNumber = null;
            clone.TailNumber = flight.TailNumber;

            return clone;
        }

        /// <summary>
        /// Convert ExternalSharing.PlaneInfo to a string representation.
        /// </summary>
        public static string PlaneInfoToString(ExternalSharing.PlaneInfo flight)
        {
            // Null is allowed because the previous and next flights of a group are often absent.
            if (flight == null) return "NULL";

            StringBuilder sb = new StringBuilder();

            sb.Append("Aircraft:");
            sb.Append(flight.AircraftTypeName);

            sb.Append(", Airline:");
            sb.Append(flight.PublicCarrierName);

            sb.Append(", Flt#");
            sb.Append(flight.PublicFlightNumber);

            sb.Append(", Reg:");
            sb.Append(flight.TailNumber);

            sb.Append(", Icao:");
            sb.Append(flight.AirportICAO);

            sb.Append(", DepTime:");
            sb.Append(flight.DepTime);

            sb.Append(", ArrTime:");
            sb.Append(flight.ArrTime);

            sb.Append(", isWeekly:");
            sb.Append(flight.IsWeekly);

            sb.Append(", DbID:");
            sb.Append(flight.DBFlightID);

            sb.Append(", DbPrevId:");
            sb.Append(flight.PrevDBFlightID);

            sb.Append(", DbNextId:");
            sb.Append(flight.NextDBFlightID);

            sb.Append(", DbPath:");
            sb.Append(flight.DBPath);

            sb.Append(", FSObjectID:#");
            sb.Append(flight.FSXObjectID);

            sb.Append(", #");

            return sb.ToString();
        }
    } // End class Ut2Ai
} // End namespace Ut2Interface
