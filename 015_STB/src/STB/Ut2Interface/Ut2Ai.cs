/*
 * Builds and prints the per-leg flight records used to group UT2 AI traffic. Clone copies the
 * fields of a PlaneInfo that stay the same across legs (aircraft, carrier, tail number, database
 * path, object id, weekly flag) into a new leg under another database id, and resets the schedule
 * fields. Ut2Database.GetAirbourneGroup and GetGroundGroup then fill those fields through Merge.
 * FlightGroup bundles a current leg with its previous and next legs, a ground flag, the id and an
 * optional error message. PlaneInfoToString renders one leg for FlightGroup.ToString and for logs.
 */
using System;

using STB.Ut2SqliteApi;
using ExternalSharing;
using STB.Utilities;
using STB.Messages;

namespace STB.Ut2Interface {
    public class Ut2Ai {

        /// <summary>
        /// Static data fields in datafrom UT2 are used to populate the new object.
        /// </summary>
        /// <param name="flight"></param>
        /// <param name="dbId"></param>
        /// <returns></returns>
        public static PlaneInfo Clone(PlaneInfo flight, int dbId) {
            // The callers pass the neighbouring leg's id as dbId, for example
            // currentFlight.prevDBFlightID, so the clone shares the airframe data but names a
            // different database row. Merge then overwrites the -1 and null fields set below with
            // that row's values.
            PlaneInfo planeInfo = new PlaneInfo();

            planeInfo.AircraftTypeName = flight.AircraftTypeName;
            planeInfo.AirportICAO = null;       // Assuming this will be filled subsequently.
            planeInfo.ArrTime = -1;             // Assuming this will be filled subsequently.
            planeInfo.DBFlightID = dbId;
            planeInfo.DBPath = flight.DBPath;
            planeInfo.DepTime = -1;             // Assuming this will be filled subsequently.
            planeInfo.FSXObjectID = flight.FSXObjectID;
            planeInfo.IsWeekly = flight.IsWeekly;
            planeInfo.NextDBFlightID = -1;      // Assuming this will be filled subsequently.
            planeInfo.PrevDBFlightID = -1;      // Assuming this will be filled subsequently.
            planeInfo.PublicCarrierName = flight.PublicCarrierName;
            planeInfo.PublicFlightNumber = null;// Assuming this will be filled subsequently.
            planeInfo.TailNumber = flight.TailNumber;

            return planeInfo;
        }
        /// <summary>
        /// Aggregates an AI aircraft into a single structure. Contains a pointer to prev and next in its group.
        /// </summary>
        public class FlightGroup {
            /// <summary>
            /// The current leg. GetAirbourneGroup and GetGroundGroup pass the caller's own
            /// PlaneInfo here after merging into it, so this field refers to the caller's object
            /// rather than to a copy.
            /// </summary>
            private PlaneInfo _flight;
            /// <summary>
            /// Null when the database returned no previous leg.
            /// </summary>
            private PlaneInfo _previousFlight;
            /// <summary>
            /// Null when there is no follow-on leg; ground groups always pass null here.
            /// </summary>
            private PlaneInfo _nextFlight;
            /// <summary>
            /// Set from the isOnGround argument: GetGroundGroup passes true and GetAirbourneGroup
            /// passes false.
            /// </summary>
            private bool _isAsleep;
            private int _dbId;
            /// <summary>
            /// Stays null with the five-argument constructor; ground groups pass the database
            /// group's errorMsg through the six-argument one.
            /// </summary>
            private string _errorMsg = null;

            public PlaneInfo primaryFlightData {
                get { return _flight; }
            }
            public PlaneInfo previousFlightData {
                get { return _previousFlight; }
            }
            public PlaneInfo nextFlightData {
                get { return _nextFlight; }
            }
            public bool IsAsleep {
                get { return _isAsleep; }
            }
            public int dbId {
                get { return _dbId; }
            }
            public string errorMsg {
                get { return _errorMsg; }
            }

            public FlightGroup(PlaneInfo flight, PlaneInfo previousFlight, PlaneInfo nextFlight, bool isOnGround, int dbId) {
                _flight = flight;
                _previousFlight = previousFlight;
                _nextFlight = nextFlight;
                _isAsleep = isOnGround;
                _dbId = dbId;
            }
            public FlightGroup(PlaneInfo flight, PlaneInfo previousFlight, PlaneInfo nextFlight, bool isOnGround, int dbId, string errorMsg) {
                _flight = flight;
                _previousFlight = previousFlight;
                _nextFlight = nextFlight;
                _isAsleep = isOnGround;
                _dbId = dbId;
                _errorMsg = errorMsg;
            }
            /// <summary>
            /// Resetting to null makes ToString print an empty ErrorMsg value.
            /// </summary>
            public void ClearErrorMsg() {
                _errorMsg = null;
            }
            public override string ToString() {
                // Each leg goes through PlaneInfoToString, so a missing previous or next leg
                // prints as NULL instead of throwing.
                return String.Format("DbId:{0}, IsOnGround:{1}, \nflightData: {2}, \nprevFlightData {3}\nnextFlightData {4}\nErrorMsg:{5}", _dbId, _isAsleep,
                    PlaneInfoToString(_flight), PlaneInfoToString(_previousFlight), PlaneInfoToString(_nextFlight), errorMsg);
            }
        }
        /// <summary>
        /// Static so it can format legs outside any FlightGroup. The fields follow a fixed label
        /// order, and null string fields append nothing.
        /// </summary>
        public static string PlaneInfoToString(PlaneInfo flight) {
            if (flight == null)
                return "NULL";

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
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
    }
}
