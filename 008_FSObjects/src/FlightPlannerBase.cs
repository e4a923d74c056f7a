/*
 * Holds a serialisable flight plan: the departure and arrival codes, an ordered waypoint list, the
 * cruise altitude and a position value. Clone makes a new planner that shares the same waypoint
 * list. CopyWayPointsToFlightPlanner feeds each waypoint, in list order, into a FlightPlanner.
 */
using System.Collections.Generic;
using System.Text;

namespace FSObjects
{
    [System.Serializable()]
    public class FlightPlannerBase
    {
        #region Internal Structures

        /// <summary>
        ///     WayPoint represents moves between navigation points in accordance with SimConnect.
        ///     Specifically, it does the following.
        ///     1. Holds the types and structures required by simconnect and does not depend on others.
        ///     2. Does not perform COM actions.
        /// </summary>      
        [System.Serializable()]
        public struct WayPoint
        {
            /// <summary>
            /// WayPoint is a struct, so assigning or adding one copies all six fields.
            /// </summary>
            public string id;
            public string type;
            public double latitude;
            public double longitude;
            public string icaoRegion;
            public string icaoIdent;

            /// <summary>
            /// StringBuilder.Append formats the two coordinates using the current culture.
            /// </summary>
            public override string ToString()
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("ID:");
                stringBuilder.Append(id);
                stringBuilder.Append(", Type:");
                stringBuilder.Append(type);
                stringBuilder.Append(", Lattitude:");
                stringBuilder.Append(latitude);
                stringBuilder.Append(", Longitude:");
                stringBuilder.Append(longitude);
                stringBuilder.Append(", ICAORegion:");
                stringBuilder.Append(icaoRegion);
                stringBuilder.Append(", ICAOIdent:");
                stringBuilder.Append(icaoIdent);
                return stringBuilder.ToString();
            }
        }
        #endregion  // Internal

        #region Fields

        protected string _depIcao;
        protected string _arrIcao;
        /// <summary>
        /// This is null after the parameterless constructor; CopyWayPointsToFlightPlanner then adds
        /// nothing.
        /// </summary>
        protected List<WayPoint> _wayPoints;
        // ReSharper disable InconsistentNaming
        public string cruiseAltitude;
        public double position;
        // ReSharper restore InconsistentNaming
        #endregion  // Fields

        #region Constructors

        public FlightPlannerBase(string depIcao, string arrIcao, List<WayPoint> wayPoints,
            string cruiseAltitude, double position)
        {
            _depIcao = depIcao;
            _arrIcao = arrIcao;
            _wayPoints = wayPoints;
            this.cruiseAltitude = cruiseAltitude;
            this.position = position;
        }

        /// <summary>
        /// Leaves the codes, the waypoint list and the cruise altitude null, and the position zero.
        /// </summary>
        public FlightPlannerBase()
        {

        }

        #endregion  // Constructors

        #region Properties

        public string departureIcao
        {
            get { return _depIcao; }
        }
        public string arrivalIcao
        {
            get { return _arrIcao; }
        }
        #endregion  // Properties

        #region Public Interface

        public FlightPlannerBase Clone()
        {
            // The list reference is passed on, not copied, so adding or removing waypoints through
            // either planner changes both.
            return new FlightPlannerBase(_depIcao, _arrIcao, _wayPoints, cruiseAltitude, position);
        }


        /// <summary>
        ///     Takes list of WayPoints and adds them to the supplied (Flight Planner) target.
        /// </summary>      
        /// <param name="thePlanner"></param>
        public void CopyWayPointsToFlightPlanner(FlightPlanner thePlanner)
        {
            if (_wayPoints == null) return;
            foreach (WayPoint wayPoint in _wayPoints)
            {
                // Waypoints are handed over in list order, so the route order is kept.
                thePlanner.AddWayPoint(wayPoint);
            }
        }
        #endregion  // Public Interface
    }
}
