/*
 * Defines the enums, delegates and small holder classes nested in the TrafficBoard form. The enums
 * give fixed integer codes for table columns, views, key events, groups and reasons. FlightView
 * pairs a DataGridView with its own DataView and keeps the sort and list-type settings for it.
 * SORT and AirportCount hold a sort column with its order, and two counters, with no logic beyond
 * ToString.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.ServiceModel;
using Microsoft.Win32;
using FSObjects;

namespace Traffic_Board
{
    public abstract partial class TrafficBoard : Form
    {
        #region Enumerated Constants
        /// <summary>
        /// Members count up by one from 0, so each value is the member's position. The 38 entries
        /// before SPECIAL_VALUES_START_HERE take 0 to 37, and inserting or reordering a member
        /// changes the integer value of every member after it.
        /// </summary>
        public enum AI_DATA_TABLE_COLUMNS : int
        {
            SCHEDULED_DEPARTURE_LOCAL_TIME = 0,
            SCHEDULED_ARRIVAL_LOCAL_TIME,
            ATC_AIRLINE_NAME,
            PUBLIC_AIRLINE_NAME,
            AIRLINE_LOGO,
            TB_FLIGHT_NUMBER,
            DEPARTURE_AIRPORT_DESCRIPTION,
            ARRIVAL_AIRPORT_DESCRIPTION,
            DEPARTURE_STATE_DESCRIPTION,
            ARRIVAL_STATE_DESCRIPTION,
            DEPARTURE_PARKING,
            ARRIVAL_PARKING,
            DEPARTURE_RUNWAY,
            ARRIVAL_RUNWAY,
            AIRCRAFT_TYPE,
            ATC_ID,
            FS_OBJECT_ID,
            ARRIVAL_AIRPORT_ICAO,
            DEPARTURE_AIRPORT_ICAO,
            SCHEDULED_ARRIVAL_ABSOLUTE_TIME,
            SCHEDULED_DEPARTURE_ABSOLUTE_TIME,
            DEPARTURE_DAY_OF_THE_WEEK,
            ARRIVAL_DAY_OF_THE_WEEK,
            NLS_FS_STATE,
            NLS_FLIGHT_TYPE,
            AIRCRAFT_TITLE,
            ARRIVAL_DISTANCE,
            DEPARTURE_DISTANCE,
            SPEED,
            ALTITUDE,
            HEADING,
            DEPARTED_FROM_VIEW,
            IS_A_DUPLICATE,
            INTERNAL_FLIGHT_DETAILS,
            COM1_FREQUENCY,
            FLIGHT_TYPE,
            UT2_DB_ID,
            UT2_ORPHAN,
            /// <summary>
            /// Takes the value 38. The EVERYTHING_ members after it run 39 to 46, and NO_VALUE is
            /// 47.
            /// </summary>
            SPECIAL_VALUES_START_HERE,
            EVERYTHING_SCHEDULED_ARRIVAL_LOCAL_TIME,
            EVERYTHING_SCHEDULED_DEPARTURE_LOCAL_TIME,
            EVERYTHING_ARRIVAL_STATE_DESCRIPTION,
            EVERYTHING_DEPARTURE_STATE_DESCRIPTION,
            EVERYTHING_ARRIVAL_RUNWAY,
            EVERYTHING_DEPARTURE_RUNWAY,
            EVERYTHING_ARRIVAL_PARKING,
            EVERYTHING_DEPARTURE_PARKING,
            NO_VALUE
        }

        /// <summary>
        /// Explicit values, so NAME is always 0 and LOGO is always 1.
        /// </summary>
        private enum LOGO_CACHE_COLUMNS : int
        {
            NAME = 0,
            LOGO = 1
        }

        
        private enum VIEWS : int
        {
            UPPER = 0,
            LOWER
        }

        /// <summary>
        /// NO_VALUE is 3, and FlightView starts its listType with it until a real context is
        /// assigned.
        /// </summary>
        public enum VIEW_CONTEXT : int
        {
            ARRIVALS = 0,
            DEPARTURES,
            ALL,
            NO_VALUE,
        }

        private enum WARP_TO_PARKING_REASON : int
        {
            AIRSPACE_VIOLATION = 0,
            AIRSPACE_VIOLATION_USER,
            TOO_MANY_GO_AROUNDS,
            TAXI_IN_DEADLOCK,
            USER_REQUESTED,
            STOPPED_RESPONDING
        }

        private enum PENDING_AIROUND_VIEW_TYPE : int
        {
            NO_VALUE = 0,
            FIXED_CAMERA,
            MOVING_CAMERA
        }

        private enum RETURN_TO_BASE : int
        {
            NOT_ACTIVE = 0,
            FROM_CHASE_AI,
            FROM_FOLLOW_AI,
            FROM_SHADOW_AI
        }

        /// <summary>
        /// Starts at 100, so PREVIOUS=100, NEXT=101, ARRIVALS=102, DEPARTURES=103 and NOT_USED=104.
        /// </summary>
        protected enum RESERVED_KEY_EVENTS : int
        {
            PREVIOUS = 100,
            NEXT,
            ARRIVALS,
            DEPARTURES,
            NOT_USED
        }

        protected enum OBJECT_DELETE_REQUESTOR : int
        {
            FLIGHT_SIMULATOR = 0,
            TRAFFIC_BOARD = 1
        }

        /// <summary>
        /// 3000000000 is larger than int.MaxValue (2147483647), so this enum needs the uint
        /// underlying type to hold it.
        /// </summary>
        protected enum STB_CREATED_AI : uint
        {
            NEW_OBJECT = 3000000000U
        }

        /// <summary>
        /// Starts at 1 rather than 0, giving DEFAULT=1, KEY_FORWARDING=2, STB_SERVER=3 and
        /// STB_DS=4.
        /// </summary>
        protected enum GROUP : int
        {
            DEFAULT = 1,
            KEY_FORWARDING,
            STB_SERVER,
            STB_DS
        }
        #endregion

        #region Delegates
        public delegate void IntEventHandler(int e);

        public delegate void StringEventHandler(string s);
        #endregion

        #region Supporting Classes

        /// <summary>
        /// Holds one grid, a DataView for its rows, and two sort settings: the visible
        /// sortColumn/sortOrder and a separate hidden pair.
        /// </summary>
        public class FlightView
        {
            /// <summary>
            /// Both the visible and hidden sort start on the given column, ascending. The DataView
            /// starts empty and unbound to any table.
            /// </summary>
            public FlightView(String description, DataGridView grid,
                              AI_DATA_TABLE_COLUMNS column)
            {
                _grid = grid;
                _description = description;
                sortColumn = column;
                sortOrder = SortOrder.Ascending;
                hiddenSortColumn = column;
                hiddenSortOrder = SortOrder.Ascending;
                listType = VIEW_CONTEXT.NO_VALUE;
                _list = new DataView();
            }

            /// <summary>
            /// Public mutable fields with no validation; callers set them directly.
            /// </summary>
            public bool deSelectFlight;
            public bool didUserSelectRow;
            public AI_DATA_TABLE_COLUMNS sortColumn;
            public SortOrder sortOrder;
            public AI_DATA_TABLE_COLUMNS hiddenSortColumn;
            public SortOrder hiddenSortOrder;
            private DataView _list;
            private DataGridView _grid;
            public VIEW_CONTEXT listType;

            private String _description;

            /// <summary>
            /// There is no setter, so the same DataView instance lives as long as the FlightView;
            /// callers change its settings in place but can't replace it.
            /// </summary>
            public DataView list
            {
                get
                {
                    return _list; 
                }
            }

            public DataGridView grid
            {
                get
                {
                    return _grid;
                }
            }
            

            public String description
            {
                get
                {
                    return _description;
                }
            }

            /// <summary>
            /// The text includes the description and both sort pairs only; grid, listType and the
            /// two flags are left out.
            /// </summary>
            public override string ToString()
            {
                return String.Format("FlightView Description:{0}, sortColumn:{1}, sortDir:{2}, hiddenSortColumn:{3}, hiddenSortOrder:{4}",
                                     _description
                                   , sortColumn
                                   , sortOrder
                                   , hiddenSortColumn
                                   , hiddenSortOrder);
            }
        }

        /// <summary>
        /// A column starts ascending; callers flip order by writing the public field.
        /// </summary>
        private class SORT
        {
            public SORT(AI_DATA_TABLE_COLUMNS column)
            {
                this.column = column;
                this.order = SortOrder.Ascending;
            }

            public AI_DATA_TABLE_COLUMNS column;
            public SortOrder order;

            public override string ToString()
            {
                return String.Format("Sort Column:{0}, Order:{1}", column, order);
            }
        }

        /// <summary>
        /// Both uint counters start at zero and only change through direct field writes.
        /// </summary>
        private class AirportCount
        {
            public override string ToString()
            {
                return String.Format("Arrivals:{0}, Departures:{1}",arrivals, departures);
            }

            public uint arrivals;
            public uint departures;
        }

        #endregion Support Classes
    }
}
