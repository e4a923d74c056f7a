/*
 * Declares the delegates, enumerations and small helper classes nested in the TrafficBoard form.
 * AI_DATA_TABLE_COLUMNS gives the column positions of the aircraft data table. SORT and FlightView
 * hold a chosen column together with a SortOrder. FlightView also pairs a DataView with the
 * DataGridView that shows it. The remaining enums give fixed numeric codes for groups, key events,
 * view slots, warp reasons and camera modes.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.Common;
using FSObjects;

namespace STB.Board {
    public abstract partial class TrafficBoard : System.Windows.Forms.Form {
        #region delegates and enumerations

        /// <summary>
        /// Event signatures that carry one string or one int argument.
        /// </summary>
        public delegate void StringEventHandler(string s);
        public delegate void IntEventHandler(int e);


        /// <summary>
        /// This enumeration defines the columns in the table used to store information about an AI Controlled Aircraft.
        /// <remarks>
        /// The following lines MUST ALWAYS REMAIN in the following order.
        ///     NO_VALUE
        /// </remarks>
        /// </summary>
        public enum AI_DATA_TABLE_COLUMNS : int {

            /// <summary>
            /// Members take consecutive values from 0 in declaration order, so
            /// SCHEDULED_DEPARTURE_LOCAL_TIME is 0, SCHEDULED_ARRIVAL_LOCAL_TIME is 1, and so on.
            /// Inserting, removing or moving a member shifts every value after it. Entries from
            /// SPECIAL_VALUES_START_HERE onward sit above all real columns, so their values can be
            /// told apart from real columns by comparing them with it.
            /// </summary>
            SCHEDULED_DEPARTURE_LOCAL_TIME
            , SCHEDULED_ARRIVAL_LOCAL_TIME
            , ATC_AIRLINE_NAME
            , PUBLIC_AIRLINE_NAME
            , AIRLINE_LOGO
            , TB_FLIGHT_NUMBER
            , DEPARTURE_AIRPORT_DESCRIPTION
            , ARRIVAL_AIRPORT_DESCRIPTION
            , DEPARTURE_STATE_DESCRIPTION
            , ARRIVAL_STATE_DESCRIPTION
            , DEPARTURE_PARKING
            , ARRIVAL_PARKING
            , DEPARTURE_RUNWAY
            , ARRIVAL_RUNWAY
            , AIRCRAFT_TYPE
            , ATC_ID
            , FS_OBJECT_ID
            , ARRIVAL_AIRPORT_ICAO
            , DEPARTURE_AIRPORT_ICAO
            , SCHEDULED_ARRIVAL_ABSOLUTE_TIME
            , SCHEDULED_DEPARTURE_ABSOLUTE_TIME
            , DEPARTURE_DAY_OF_THE_WEEK
            , ARRIVAL_DAY_OF_THE_WEEK
            , NLS_FS_STATE
            , NLS_FLIGHT_TYPE
            , AIRCRAFT_TITLE
            , ARRIVAL_DISTANCE
            , DEPARTURE_DISTANCE
            , SPEED
            , ALTITUDE
            , HEADING
            , DEPARTED_FROM_VIEW
            , IS_A_DUPLICATE
            , INTERNAL_FLIGHT_DETAILS
            , COM1_FREQUENCY
            , FLIGHT_TYPE
            , UT2_DB_ID
            , UT2_ORPHAN

            /// <summary>
            /// The following lines are only used by the user interface and are NEVER written to FS or the database.
            /// </summary>
            , SPECIAL_VALUES_START_HERE
            , EVERYTHING_SCHEDULED_ARRIVAL_LOCAL_TIME
            , EVERYTHING_SCHEDULED_DEPARTURE_LOCAL_TIME
            , EVERYTHING_ARRIVAL_STATE_DESCRIPTION
            , EVERYTHING_DEPARTURE_STATE_DESCRIPTION
            , EVERYTHING_ARRIVAL_RUNWAY
            , EVERYTHING_DEPARTURE_RUNWAY
            , EVERYTHING_ARRIVAL_PARKING
            , EVERYTHING_DEPARTURE_PARKING
            /// <summary>
            /// The following line MUST ALWAYS BE THE LAST LINE OF THIS ENUMERATION
            /// </summary>
            , NO_VALUE

        };

        /// <summary>
        /// Values are ARRIVALS 0, DEPARTURES 1, ALL 2 and NO_VALUE 3. NO_VALUE is what a new
        /// FlightView starts with.
        /// </summary>
        public enum VIEW_CONTEXT : int {
            ARRIVALS,
            DEPARTURES,
            ALL,
            NO_VALUE
        };

        /// <summary>
        /// Two unsigned counters starting at 0. ToString renders them as, for example, "Arrivals:2,
        /// Departures:5".
        /// </summary>
        private class AirportCount {

            public uint arrivals = 0;
            public uint departures = 0;
            public override string ToString() {
                return string.Format("Arrivals:{0}, Departures:{1}", arrivals, departures);
            }
        }

        /// <summary>
        /// Pairs a column with a direction. The constructor always starts at Ascending, and both
        /// fields stay public so callers can flip them later.
        /// </summary>
        private class SORT {
            public SORT(AI_DATA_TABLE_COLUMNS column) {
                this.column = column;
                order = SortOrder.Ascending;
            }

            public AI_DATA_TABLE_COLUMNS column;
            public SortOrder order;

            public override string ToString() {
                return string.Format("Sort Column:{0}, Order:{1}", column, order);
            }
        }

        public class FlightView {

            /// <summary>
            /// Both the visible and the hidden sort start on the same column, ascending. The list
            /// type starts as NO_VALUE. The DataView is created with no table attached, so it is
            /// empty until a table is given to it.
            /// </summary>
            public FlightView(string description, DataGridView grid, AI_DATA_TABLE_COLUMNS column) {
                sortColumn = column;
                sortOrder = SortOrder.Ascending;
                hiddenSortColumn = column;
                hiddenSortOrder = SortOrder.Ascending;
                listType = VIEW_CONTEXT.NO_VALUE;
                _list = new System.Data.DataView();
                _grid = grid;
                _description = description;
            }
            public AI_DATA_TABLE_COLUMNS sortColumn;
            public SortOrder sortOrder;
            public AI_DATA_TABLE_COLUMNS hiddenSortColumn;
            public SortOrder hiddenSortOrder;
            private DataView _list;
            private DataGridView _grid;
            public VIEW_CONTEXT listType;
            private string _description;

            /// <summary>
            /// Public flags with no logic of their own. They start false and are set and read from
            /// outside this class.
            /// </summary>
            public bool deSelectFlight = false;
            public bool didUserSelectRow = false;

            /// <summary>
            /// Only the reference is read-only. Callers can still change the returned DataView, for
            /// example its table, filter or sort.
            /// </summary>
            public DataView list {
                get {
                    return _list;
                }
            }
            public DataGridView grid {
                get {
                    return _grid;
                }
            }
            public string description {
                get {
                    return _description;
                }
            }

            public override string ToString() {
                return string.Format("FlightView Description:{0}, sortColumn:{1}, sortDir:{2}, hiddenSortColumn:{3}, hiddenSortOrder:{4}"
                        , _description, sortColumn, sortOrder, hiddenSortColumn, hiddenSortOrder);
            }
        }

        /// <summary>
        /// NAME is 0 and LOGO is 1, matching the column positions of a two-column logo cache.
        /// </summary>
        private enum LOGO_CACHE_COLUMNS : int {
            NAME,
            LOGO
        } // End of LOGO_CACHE_COLUMNS enumeration


        /// <summary>
        /// 1000 × 1000 × 3000 is 3,000,000,000. That fits in uint (max 4,294,967,295) but not in
        /// int (max 2,147,483,647), which is why the underlying type is uint.
        /// </summary>
        protected enum STB_CREATED_AI : uint {
            NEW_OBJECT = (1000u * 1000u) * 3000u
        }

        protected enum OBJECT_DELETE_REQUESTOR : int {
            FLIGHT_SIMULATOR,
            TRAFFIC_BOARD
        }

        /// <summary>
        /// Numbering starts at 1. PRIORITY has no explicit value, so it takes the next one, 5.
        /// </summary>
        protected enum GROUP : int {
            DEFAULT = 1,
            KEY_FORWARDING = 2,
            STB_SERVER = 3,
            STB_DS = 4,
            PRIORITY

        }

        /// <summary>
        /// Starts at 100, so NEXT is 101, ARRIVALS 102, DEPARTURES 103 and NOT_USED 104.
        /// </summary>
        protected enum RESERVED_KEY_EVENTS : int {
            PREVIOUS = 100,
            NEXT,
            ARRIVALS,
            DEPARTURES,
            NOT_USED
        } // RESERVED_KEY_EVENTS


        /// <summary>
        /// UPPER is 0 and LOWER is 1.
        /// </summary>
        private enum VIEWS : int {
            UPPER,
            LOWER
        } // VIEWS


        /// <summary>
        /// Values run from 0 (AIRSPACE_VIOLATION) to 5 (STOPPED_RESPONDING) in declaration order.
        /// </summary>
        private enum WARP_TO_PARKING_REASON : int {
            AIRSPACE_VIOLATION,
            AIRSPACE_VIOLATION_USER,
            TOO_MANY_GO_AROUNDS,
            TAXI_IN_DEADLOCK,
            USER_REQUESTED,
            STOPPED_RESPONDING
        } // WARP_TO_PARKING_REASON


        /// <summary>
        /// NOT_ACTIVE is 0, so a default-initialised field of this type reads as not active.
        /// </summary>
        private enum RETURN_TO_BASE : int {
            NOT_ACTIVE,
            FROM_CHASE_AI,
            FROM_FOLLOW_AI,
            FROM_SHADOW_AI
        }

        /// <summary>
        /// NO_VALUE is 0, so a default-initialised field of this type has no pending view.
        /// </summary>
        private enum PENDING_AIROUND_VIEW_TYPE : int {
            NO_VALUE,
            FIXED_CAMERA,
            MOVING_CAMERA
        } // enum PENDING_AIROUND_VIEW_TYPE


        #endregion delegates and enumerations
    } // End of TrafficBoard class
} // End namespace STB.Board
