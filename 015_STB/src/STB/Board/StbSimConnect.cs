using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace STB.Board
{
    public class StbSimConnect
    {
        // GeoteManager's defines:
        public const uint USER_OBJECT_ID = 1;
        /// <summary>
        /// The position and speed given to an AI aircraft when it is deleted through the
        /// coordinates definition; keep these values unchanged.
        /// </summary>
        public const int DELETE_ALTITUDE = -10000;	// DO NOT change.
        public const uint DELETE_AIRSPEED = 0;	// DO NOT change.

        public StbSimConnect() { }


        /// <summary>
        /// Packed with no padding: 8 characters of flight number followed by 64 of call sign, 72 in
        /// all. Longer strings are cut to fit, and each field keeps one character for the
        /// terminator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ATC_HANDLE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string flightNumber;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string callSign;
        }

        /// <summary>
        /// These IDs start at 40000 and count up in the order listed. Adding or moving an entry
        /// shifts every value after it, so keep the order unless every user of these IDs changes
        /// with it.
        /// </summary>
        public enum DATA_DEFINITIONS
        {
            AI_FIXED_DATA_GROUP = 40000,
            /// <summary>
            /// The 288 and 416 byte sizes must match the layouts registered for these definitions,
            /// or received data will be read at the wrong offsets.
            /// </summary>
            AI_EVENT_DATA_GROUP_SHORT,		// Used for AIController to find aircraft in SimConnect size 288 bytes.
            AI_EVENT_DATA_GROUP_LONG,		// Used for StbServer to find AI by callsign, size 416 bytes.
            NOW_TIME,
            SIMPLE_AIRCRAFT_VECTOR,			// Used to get aircraft XYZ coords.
            COMPLEX_AIRCRAFT_VECTOR,		// Used to get all EVENT_DEFINITION items for an aircraft.
            NEW_AI_VALIDATION,				// Used for AIController to make sure the new aircraft is created.
            FLIGHT_NUMBER,					// Used for AIController to get aircraft flight number.
            FLAPS,							// Not used for 2.0.0.
            SLEW_ACTIVE,					// Used by AIController when moving an aircraft in real time.
            COORDINATES,					// Used for GeoteManager to delete an AI.
            COORDINATES_ALTITUDE_SPEED,
            COORDINATES_HEADING,
            CRASH_DETECTION,				// Used for GeoteManager to changne aircraft crash flag.
            ATC_HANDLE,
            COM1_ACTIVE_FREQUENCY_STATIC,
            COM1_ACTIVE_FREQUENCY_DYNAMIC,
            PARKING,						// Used to send AI gate information to local rendering.
            RUNWAY,							// Used to send AI runway information to local rendering.
            SLEW_UPDATE,
            USER_FS_STATE_UPDATE,			// Used to tell StbServer when the user changed simulator state.
            USER_AIRCRAFT_DESCRIPTION_UPDATE,
            USER_AIRCRAFT_VECTOR_UPDATE,
            USER_SCHEDULE_TIME,				// Used by StbServer to set user aircraft's scheduled time.
            TIME_ZONE,						// Used for StbServer to set user timezone.
            WAYPOINT,						// Used for laser pointer visualization.
            SIM_STATE,
            REGISTRATION,					// Used to give a duplicate AI its own registration.
        };

        /// <summary>
        /// Request IDs start at 3000000000, so they cannot collide with the 20000-based event IDs
        /// or the 40000-based definition IDs. Each new entry adds 1, and the uint range leaves
        /// plenty of room.
        /// </summary>
        public enum DATA_REQUESTS : uint
        {
            ALL_AI_AIRCRAFT_DATA = 3000000000,
            PERIODIC_SIGNAL,
            PERIODIC_SIGNAL_NOW,
            NEW_AI_AIRCRAFT,
            CHASE_USER_AIRCRAFT_VECTOR,
            FOLLOW_AI_USER_POSITION,
            CHASE_AI_AIRCRAFT_VECTOR,
            FOLLOW_AI_AI_POSITION,
            NEXT_LEG,						// Not used for 2.0.0.
            NEW_AI_OBJECT,					// Used by CreateAircraft to request the actual objectID.
            VIEW_AI_AIRCRAFT_LIST,
            LOAD_FLIGHT_PLAN,	 			// Not used for 2.0.0.
            SLEW_STATE_FOR_FOLLOW_AI,
            SLEW_STATE_FOR_CHASE_AI,
            ENGINE_RUNNING,
            DELETE_AI_COORDINATES,			// Used for GeoteManager to delete AI.
            SIMULATOR_STATE,
            MTB_FLIGHT_ARRIVAL_GATE,
            CRASH_DETECTION,				// Used for GeoteManager to get aircraft crash flag.			
            BEGIN_LISTEN_AI,				// Used by AIController to indicate FS2004 that list is done.
            COM1_FREQUENCY,
            DEPARTURE_GATE,					// Used by StbServer to get departure gate name.
            DEPARTURE_RUNWAY,				// Used by StbServer to get departure runway name.
            ARRIVAL_GATE,					// Used by StbServer to get arrival gate name.
            ARRIVAL_GATE_FINAL,				// Used by StbServer to get current on arrival gate name.
            ARRIVAL_RUNWAY,					// Used by StbServer to get arrival runway name.
            FLIGHT_NUMBER,
            INTERCEPT_AI,					// Used by AIController to find the intercept point.
            NON_BGL_FLIGHT_PLAN,			// Used by AIController to let StbServer know when non-BGL FP must be loaded.
            USER_SLEW_UPDATES,
            USER_FS_STATE_UPDATES,			// Used by StbServer to request user state updates.
            USER_FS_STATE_FIRST,			// Used by StbServer to request first user flight state update.
            USER_AIRCRAFT_DATA_UPDATES,
            USER_AIRCRAFT_VECTOR_FIRST,		// Used by StbServer to request first user flight state update.
            USER_AIRCRAFT_VECTOR_UPDATES,	// Used by StbServer to periodically request updates for user aircraft vector.
            USER_COM1_FREQUENCY_UPDATES,
            USER_SCHEDULE_TIME,
            TIME_ZONE_UPDATES,				// Used by StbServer when flight starts.
            USER_AIRCRAFT_VECTOR_SIMSTART,	// Used by StbServer to request first user vector update.
            PERIODIC_SIGNAL_SIMSTART,		// Used by StbServer to request first periodic signal update.
            WAYPOINT,						// Used for laser pointer visualization.
        };

        /// <summary>
        /// Fields in this struct and the next ones line up byte for byte with what the simulator
        /// sends, so they must keep their order and size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DOUBLE_WRAPPER
        {
            public double value;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FLIGHT_NUMBER
        {
            /// <summary>
            /// Holds at most 7 visible characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string value;
        };

        /// <summary>
        /// Tracks the connection steps in order, from disconnected to flying. Code that compares
        /// these values relies on DISCONNECTED staying at 0.
        /// </summary>
        public enum FS_CONNECTION_STATE
        {
            DISCONNECTED = 0,
            CONNECTING_TO_SIM,
            CONNECTING_TO_STBDS,
            LOADING_FLIGHTS,
            SIMULATOR_STOPPED,
            SIMULATOR_FLYING,
            SIMULATOR_FLYING_FIRST_TIME,
            APPLICATION_CLOSING
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct INTEGER_WRAPPER
        {
            public int value;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NEW_AI_VALIDATION
        {
            /// <summary>
            /// The aircraft data string is cut to 31 characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftData;
        };

        /// <summary>
        /// Request ids of an AI aircraft's state updates: the aircraft's object id itself, below the
        /// DATA_REQUESTS range, so replies to ids the enums do not name are AI updates.
        /// </summary>
        public enum AI_AIRCRAFT_STATE_UPDATE : uint { }

        public enum SIMCONNECT_CONNECT_RESULT
        {
            ALREADY_CONNECTED,
            EXCEPTION,
            CONNECTED_SUCCESSFULLY
        }

        /// <summary>
        /// Stored in one byte. The values follow the simulator's flag, with 0 for stopped and 1 for
        /// flying, and 2 marks that no state has been received yet.
        /// </summary>
        public enum SIMULATOR_RUN_STATE : byte
        {
            NO_VALUE = 2,
            FLYING = 1,
            STOPPED = 0
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct STRING32_WRAPPER
        {
            /// <summary>
            /// Holds up to 31 characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string value;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct STRING8_WRAPPER
        {
            /// <summary>
            /// Holds up to 7 characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string value;
        };

        //UINT_MAX/10 = 429496729 (3000000000/10 = 300000000)
        public enum SYSTEM_EVENTS : uint
        {
            /// <summary>
            /// Event IDs run upward from 20000 in the order listed. Inserting an entry changes the
            /// value of every event after it.
            /// </summary>
            AI_ADDED = 20000,
            AI_REMOVED,
            NEXT_CYCLE_VIEW,
            PREVIOUS_CYCLE_VIEW,
            ACTIVATE_AI_CAMERA,
            ACTIVATE_COCKPIT_CAMERA,
            PAUSE_FS,
            RESUME_FS,
            SLEW_ON,
            SLEW_OFF,
            FS_STARTED,
            FS_STOPPED,
            PAUSE_CHANGED,
            RELEASE_ATC_CONTROL,
            POSITION_CHANGED,
            FREEZE_ALTITUDE,
            FREEZE_ATTITUDE,
            FREEZE_COORDINATES,
            CREATE_PARKED_AI,

            //Auxiliary events.
            RELEASE_FROM_ATC,				// Used by GeoteManager to delete user from ATC.
            VIEW_CHANGED,					// Used by GeoteManager to know when to look for AIs.
            /// <summary>
            /// The ID marked by this event is kept out of deletion until it is released again.
            /// </summary>
            SHADOW_AI_ON,					// Used by GeoteManager to never delete a specified ID.
            SHADOW_AI_OFF,					// Used by GeoteManager to release a specified ID.

            //Auxiliary events to StbServer.
            IS_STB_SERVER_AVAILABLE,		// Used to tell SimConnect to request server to check for reply.
            STB_SERVER_ONLINE,				// Used to tell SimConnect to send the message to the server.
            SET_COM_RADIO,					
            STB_SERVER_DELETE_AI,			// Used to request server to load COMPLEX_EVENT_AIRCRAFT_DATA.
            IS_AIROUND_AVAILABLE,			// Used to tell SimConnect to request AIController to check for reply.
            AIROUND_IS_AVAILABLE,			// Used to tell SimConnect to send the message to the AIController.
            AIROUND_VIEW_NONE,				// Used to tell SimConnect to send the message to the AIController.
            AIROUND_VIEW_FORWARD,			// Used to tell SimConnect to send the message to the AIController.
            AIROUND_VIEW_LOCKED_S,			// Used to tell SimConnect to send the message to the AIController.
            AIROUND_VIEW_FLY_BY,			// Used to tell SimConnect to send the message to the AIController.
            AIROUND_VIEW_TOP_DOWN,			// Used to tell SimConnect to send the message to the AIController.
            AIROUND_VIEW_LANDING,			// Used to tell SimConnect to send the message to the AIController.
            AIROUND_VIEW_ON_GRND_FOLLOW,	// Used to tell SimConnect to send the message to the AIController.
            AIROUND_VIEW_TAKE_OFF,			// Used to tell SimConnect to send the message to the AIController.
            AIROUND_VIEW_OFF,				// Used to tell SimConnect to send the message to the AIController.
            AIROUND_BAD_RC,					// Used to tell SimConnect to send the message to the AIController.
            /// <summary>
            /// Deleting the aircraft also frees its call sign so it can be used again.
            /// </summary>
            DELETE_STB_MANAGED_AI,			// Used by deleteTimer in StbServer. Delete AI and release callsign.
            GET_FS_TRAFFIC_SLIDERS,			// Used by Debug data in StbServer to ask GeoteManager for FS Traffic values.
            FS_TRAFFIC_SLIDER_VALUES,		// Used by Debug data in StbServer to hold the values in separate attributes.
            TOGGLE_JETWAY,					// Used for toggling the jetway.

            //Special events:
            NEW_AI_CREATED_BY_STB_DS = 99999,
        };

    }
}
