using System;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace STB.Messages
{
	public class Language
	{
		/// <summary>
		/// The base name must match the embedded resource's full name in this assembly; otherwise
		/// every lookup fails and every message shows as a missing translation.
		/// </summary>
		private static ResourceManager m_ResourceManager = new ResourceManager("STB.Messages.TBMessages", System.Reflection.Assembly.GetExecutingAssembly());
 
		private const string DEFAULT_NLS_MESSAGE = "Missing Translation: ";

		private const char MESSAGE_REPLACABLE_TOKEN_START = '{';
		private const char MESSAGE_REPLACABLE_TOKEN_END = '}';

		public static System.Globalization.NumberFormatInfo fsNFI {get {return _fsNFI;}}	
		private static NumberFormatInfo _fsNFI = new NumberFormatInfo();

		/// <summary>
		/// Keys are resolved by name in the resource file. The trailing number comments track each
		/// member's position, so inserting a member anywhere but the end makes the numbers after it
		/// out of date.
		/// </summary>
		public enum STRING_KEYS
		{
			NO_VALUE,						//  0

			FLIGHT_SIMULATOR_NOT_INSTALLED,	//  1	
			MISSING_SIMCONNECT_CLIENT_RTM,
			COLOURS_TAB,
			CONNECTED_TO_FS,
			CONNECTING_TO_FS,				//  5
			DISCONNECTED_FROM_FS,			
			NO_INI_FILE,
			GENERAL_ERROR,
			GENERAL_ERROR_TERMINATING,
			HRESULT13C,						// 10		// Cannot connect simulator
			HRESULT14B,				
			FLIGHT_SIMULATOR_DOWN,
			ACTIVE_AIRPORT_MOVEMENTS_BELOW_ZERO,
			DELETE_MISSING_ACTIVE_AIRPORT,
			SIMCONNECT_REGISTRATION_EXCEPTION,					// 15
			BAD_CONNECT_CLICK,
			TT_FS_TIME,
			SIMULATOR_STOPPED,
			SIMULATOR_STARTED,
			CONNECT_BUTTON_CONNECT,			// 20
			CONNECT_BUTTON_DISCONNECT,
			TRACE_FILE_NOT_OPEN,
			ARRIVALS_HEADER,
			DEPARTURES_HEADER,
			EVERYTHING_HEADER,// 25
			VIEW_DEAD_MOVEMENT,
			CM_CHASE_AI,					// applies to followed and shadowed AIs
			VIEW_AIRCRAFT_COMMAND,
			HIDE_COLUMN_CONTEXT_MENU,
			RESET_COLUMNS_CONTEXT_MENU,	// 30
			SETTINGS_BUTTON,
			PREVIOUS_BUTTON,
			NEXT_BUTTON,
			USER_AIRPORT_CONTROL,
			PAGE,						// 35
			OF,
			ARRIVALS,
			DEPARTURES,
			SPLIT_DEP_ARR,
			SPLIT_ARR_DEP,				// 40
			ARRIVALS_PREFIX,
			DEPARTURES_PREFIX,
			ALL_AIRPORTS_DESCRIPTION,
			LANGUAGE_CONTROL,
			SCROLL_BARS_CONTROL,		// 45
			ALWAYS_ON_TOP_CONTROL,
			INTERPRET_TERMINATIONS_CONTROL,
			HIDE_DEPARTED_DEPARTURES_CONTROL,
			TERMINATED_ARRIVAL_PERIOD_CONTROL,
			REMOVE_CANCELLED_DEPARTURE_CONTROL,	// 50
			BAGGAGE_RECLAIM_PERIOD_CONTROL,
			ARRIVAL_SCHEDULE_OFFSET_CONTROL,
			AIRPORT_MOVEMENT_THRESHOLD_CONTROL,
			REMAINS_IN_VIEW_PERIOD_CONTROL,
			FS_PREVIOUS_KEY_CONTROL,	// 55
			FS_NEXT_KEY_CONTROL,
			FS_ARRIVALS_KEY_CONTROL,
			FS_DEPARTURES_KEY_CONTROL,
			ROW_TEXT_CONTROL,
			COLUMN_HEADING_TEXT_CONTROL,	// 60
			BOARD_HEADING_TEXT_CONTROL,
			BOARD_BACK_COLOUR_CONTROL,
			ROW1_BACK_COLOUR_CONTROL,
			ROW2_BACK_COLOUR_CONTROL,
			CHASE_AI_INITIAL_DISTANCE_CONTROL,  // 65
			CHASE_AI_INITIAL_BEARING_CONTROL,
			ALTITUDE_OFFSET_CONTROL,
			BOARD_CONTROL_TAB,
			DATA_INTERPRETATION_TAB,
			PRESENTATION_TAB,			// 70
			COMMANDS_TAB,				
			LOAD_BUTTON,
			SAVE_BUTTON,
			RESET_BUTTON,
			OK_BUTTON,					// 75
			CANCEL_BUTTON,
			FONT_BUTTON,
			COLOUR_BUTTON,
			SUNDAY,
			MONDAY,						// 80
			TUESDAY,
			WEDNESDAY,
			THURSDAY,
			FRIDAY,
			SATURDAY,					// 85
			ALL_DAYS,
			CM_FOLLOW_AI,					// applies to followed and shadowed AIs
			RETURN_TO_BASE_CONTEXT_MENU,	// applies to followed and shadowed AIs
			FS_KEYSTROKE_FORWARDING,
			MINUTES,						// 90
			AIRPORTS,
			FS_APPLICATION_NAME,
			INVALID_BAGGAGE_CLAIM_PERIOD,
			INVALID_DEPARTURE_IN_VIEW_PERIOD,
			INVALID_TERMINATED_ARRIVAL_PERIOD,	// 95
			INVALID_CANCELLED_DEPARTURE_PERIOD,
			INVALID_ARRIVAL_SCHEDULE_OFFSET,
			INVALID_AIRPORT_MOVEMENT_THRESHOLD,
			INVALID_CHASE_AI_INITIAL_DISTANCE,
			INVALID_CHASE_AI_INITIAL_BEARING,	// 100
			INVALID_CHASE_AI_ALTITUDE_OFFSET,
			INVALID_AIRLINE_LOGO_WIDTH,
			INVALID_AIRLINE_LOGO_HEIGHT,
			INVALID_AIRPORT_LOGO_WIDTH,
			INVALID_AIRPORT_LOGO_HEIGHT,// 105
			CONTROLS_BACK_COLOUR_CONTROL,
			SHOW_TODAYS_DATA_CONTROL,
			AIRLINE_LOGO_WIDTH,
			AIRLINE_LOGO_HEIGHT,
			PIXELS,						// 110
			SHOW_AIRLINE_NAMES,
			USER_LOGO_PATH_CONTROL,
			PATH,
			NO_USER_INI_FILE,
			DUMP_DATABASE_COMMAND,		// 115
			DATABASE_DUMPED,
			MILITARY_FLIGHT_NUMBER,
			EVERYTHING,
			BAD_AIRLINE_ENUM,
			BAD_AIRLINE_RECORD,			// 120
			SETTINGS_UPGRADE,
			BAD_SETTINGS_FILE,
			VERSION,
			RELEASE,
			BUILD,						// 125
			REVISION,
			RECONNECT_REQUIRED,
			DELETE_AIRCRAFT_CONTEXT_MENU,
			LOAD_DEFAULT_SETTINGS,
			RESTART_REQUIRED,			// 130
			APPLICATION_LOADING,
			INVALID_USER_LOGO_PATH,
			NOT_APPLICABLE,
			RECONNECT_OPTIONAL,
			RECONNECT_MANDATORY,		// 135
			RESTART_FS,
			UNSAVED_SETTINGS,
			EXIT_UNSAVED_SETTINGS,
			TT_FS_PREVIOUS_KEY,
			TT_FS_NEXT_KEY,				// 140
			TT_FS_ARRIVALS_KEY,
			TT_FS_DEPARTURES_KEY,
			TT_ALWAYS_ON_TOP,
			TT_SCROLL_BARS,
			TT_LANGUAGE,				// 145
			TT_ARRIVALS_SCHEDULE_OFFSET,
			TT_BAGGAGE_RECLAIM_PERIOD,
			TT_HIDE_DEPARTED_DEPARTURES,
			TT_REMAINS_IN_VIEW_PERIOD,
			TT_INTERPRET_TERMINATIONS,	// 150
			TT_TERMINATED_ARRIVAL_PERIOD,
			TT_REMOVE_CANCELLED_DEPARTURE_CONTROL,
			TT_AIRPORT_MOVEMENT_THRESHOLD,
			TT_SHOW_TODAYS_DATA_ONLY,
			TT_AIRPORT_REALITY_BUBBLE,// 155
			TT_AIRCRAFT_VECTORS,
			TT_APPROACH_SEPARATION,
			TT_MINIMUM_SEPARATION,
			TT_WARP_DECISION_POINT,
			TT_CHASE_AI_INITIAL_DISTANCE,//160
			TT_CHASE_AI_INITIAL_BEARING,			
			TT_CHASE_ALTITUDE_OFFSET,
			FS_SERVER_VERSION,
			FLIGHT_TYPE_GENERAL,
			FLIGHT_TYPE_PASSENGER,		// 165
			FLIGHT_TYPE_CARGO,
			FLIGHT_TYPE_MILITARY,
			FS_STATE_INIT,
			FS_STATE_SLEEP,
			FS_STATE_FLT_PLAN,			// 170
			FS_STATE_STARTUP,
			FS_STATE_PREFLIGHT_SUPPORT,
			FS_STATE_CLEARANCE,
			FS_STATE_PUSH_BACK_1,
			FS_STATE_PUSH_BACK_2,		// 175
			FS_STATE_PRE_TAXI_OUT,
			FS_STATE_TAXI_OUT,
			FS_STATE_TAKEOFF_1,
			FS_STATE_TAKEOFF_2,
			FS_STATE_T_G_DEPART,		//180
			FS_STATE_ENROUTE,
			FS_STATE_PATTERN,
			FS_STATE_LANDING,
			FS_STATE_ROLLOUT,
			FS_STATE_GO_AROUND,			// 185
			FS_STATE_TAXI_IN,
			FS_STATE_SHUTDOWN,
			FS_STATE_POSTFLIGHT_SUPPORT,
			FS_STATE_NO_DATA,
			FS_STATE_ARRIVED,			// 190
			FS_STATE_TERMINATED,
			FS_STATE_TERMINATED_TAXI_IN,
			FS_STATE_TERMINATED_ROLLOUT,
			FS_STATE_WARP,
			FS_STATE_DEPARTURE_SLEEP,	// 195
			FS_STATE_ARRIVAL_SLEEP,
			FS_STATE_PREDICTED,
			FS_STATE_UNKNOWN,
			FS_STATE_SCHEDULED,
			SETTINGS_SAVED,				// 200
			SETTINGS_LOADED,
			SETTINGS_NOT_FOUND,
			VFR,
			TT_MY_TRAFFIC_BUTTON,
			POP_PURCHASE,				// 205
			POP_SUPPORT,
			POP_SCREENSHOT,
			POP_USER_GUIDE,
			FS_CLIENT_VERSION,
			MTB_VERSION,				// 210
			SOFTWARE_LEVELS_GROUP,
			JANUARY,
			FEBRUARY,
			MARCH,
			APRIL,						// 215
			MAY,
			JUNE,
			JULY,
			AUGUST,
			SEPTEMBER,					// 220
			OCTOBER,
			NOVEMBER,
			DECEMBER,
			ORDER_DEPARTURE_CONTEXT_MENU,
			MISSING_SIMCONNECT_CLIENT,	// 225
			MISSING_ICAO_CODE,
			CANNOT_RETURN_TO_COCKPIT_VIEW,
			VIEW_RETURN_TO_COCKPIT,
			INVALID_SET_ARRIVALS_COUNT,
			BAD_TIME_LENGTH,			// 230
			BAD_TIME_VALUE,
			FLIGHT_SCHEDULE_CONSTRUCTOR_EXCEPTION,
			INVALID_SET_DAY_OF_THE_WEEK,
			INVALID_MINIMUM_SEPARATION,
			INVALID_WARP_DECISION_POINT,	// 235
			INVALID_ORDER_DEPARTURE_NOT_SLEEPING,
			INVALID_ORDER_DEPARTURE_NOT_IN_FS,
			NO_SCHEDULING_SOURCE_FILES,
			SCHEDULE_GROUP_INTRODUCER_WRONG,
			SCHEDULE_GROUP_NOT_ENOUGH_FLIGHTS,	// 240
			SCHEDULE_GROUP_ENDED_BUT_NOT_STARTED,
			AIRCRAFT_DATA_INSIDE_SCHEDULE_GROUP,
			UNSUPPORTED_REPEAT_PERIOD,
			SCHEDULE_OUTSIDE_GROUP,
			BAD_FLIGHT_NUMBER,			// 245
			BAD_FLIGHT_SCHEDULE,
			BAD_SCHEDULE_FOLDER,
			EXECEPTION_WRITING_AIRPORT_FILES,
			VIEW_AIRCRAFT_DATA_COMMAND,
			DELETED_FLIGHT_DATA_MISSING,	// 250
			OPTIMISED_AI_COUNT,
			DEPART_NOW_ON_TERMINATION,
			SLEW_ACTIVE_FOR_CHASE_AI,
			FLIGHT_NOT_FOUND,
			FOLLOW_AI_FLIGHT_NOT_FOUND,	// 255
			OPTIMISE_TRAFFIC_SURE,
			INVALID_OPTIMISE_AI_DEPARTURE_MINUTES,
			FOLLOW_AI_DELETION_RTB,
			OPTIMISE_ALL_AIRPORTS,
			DELETE_AIRCRAFT_CMD_DISABLED,// 260
			OPTIMISE_TRAFFIC_CMD_DISABLED_PAUSE,
			OPTIMISE_TRAFFIC_CMD_DISABLED_FOLLOW,
			CM_AI_ACTIVE,
			RETURN_TO_COCKPIT_CMD_DISABLED,
			RETURN_TO_COCKPIT_COMMAND,	// 265
			BAD_FLAPS,
			BAD_CRUISE_ALTITUDE,
			BAD_CRUISE_SPEED,
			BAD_AIRCRAFT_DATA,
			COLUMNS_TAB,				// 270
			FLIGHT_GROUP,
			SHOW_FLIGHT_NUMBER_CONTROL,
			SHOW_FLIGHT_TYPE_CONTROL,
			SHOW_STATE_DESCRIPTIONS_CONTROL,
			SHOW_GATE_CONTROL,			// 275
			SHOW_RUNWAY_CONTROL,
			SHOW_SPEED_CONTROL,
			SHOW_DISTANCE_CONTROL,
			SHOW_ALTITUDE_CONTROL,
			SHOW_HEADING_CONTROL,		// 280
			AIRLINE_LOGO_GROUP,
			AIRPORT_LOGO_GROUP,
			SHOW_AIRLINE_NAME_CONTROL,
			SHOW_CALLSIGN_CONTROL,
			SHOW_LOGO_CONTROL,			// 285
			AIRCRAFT_GROUP,
			SHOW_AIRCRAFT_TYPE_CONTROL,
			SHOW_AIRCRAFT_NAME_CONTROL,
			SHOW_REGISTRATION_CONTROL,
			SHOW_FS_ID_CONTROL,			// 290
			SHOW_FS_STATE_CONTROL,
			AIRPORT_GROUP,
			SHOW_AIRPORT_NAMES_CONTROL,
			SHOW_AIRPORT_CODES_CONTROL,
			AIRPORT_REALITY_BUBBLE_CONTROL,	// 295
			VECTOR_GROUP,
			AIRCRAFT_VECTOR_CONTROL,
			APPROACH_CONTROL_GROUP,
			APPROACH_SEPARATION_CONTROL,
			MINIMUM_SEPARATION_LABEL,	// 300
			WARP_DECISION_POINT_LABEL,
			STATISTICS_TAB,
			AIRCRAFT_STATS_GROUP,
			FSAI_COUNT_LABEL,
			MTB_FLIGHT_COUNT_LABEL, // 305
			AIRPORT_STATS_GROUP,
			AIRPORT_COUNT_LABEL,
			CACHE_HITS_LABEL,
			CACHE_MISSES_LABEL,
			CACHE_DELETIONS_LABEL,	// 310
			SELECTED_AIRPORT_GROUP,
			DELETE_LOCAL_DEPARTING_AI,
			DELETE_LOCAL_TAXIS,
			REMOTE_AIRPORT_GROUP,
			AIRLINE,					// 315
			AIRCRAFT,
			FLIGHT,
			NEXT_SCHEDULE_GROUP,
			DEPARTURE,
			ARRIVAL,					// 320
			OPTIMISE_TRAFFIC_PARENT_CM,
			OPTIMISE_TRAFFIC_BY_ROLE,
			OPTIMISE_TRAFFIC_BY_PERCENT,
			REDUCE_AI_VOLUME,
			OPTIMISE_TRAFFIC_BY_DENSITY_SURE,				// 325
			CANNOT_OPTIMIZE_AI_WHEN_SIM_PAUSED,
			INVALID_OPTIMISE_AI_DENSITY,
			FS_MY_DOCUMENTS,
			TT_FS_MY_DOCUMENTS,
			MISSING_MTB_AIRPORT_NAMES_FILE,	// 330
			INVALID_AIRPORT_NAME_TOKENS,
			AIRPORT_COMPILE_FAILED,
			AUTO_SELECT_AIRPORT_CONTROL,
			AUTO_CONNECT_CONTROL,
			TT_AUTO_SELECT_AIRPORT,		// 335
			TT_AUTO_CONNECT,
			RESTART_TB,
			TEXT_TAB,
			EDIT_AIRPORTS,				
			EDIT_AIRLINES,				// 340
			EDIT_AIRCRAFT,
			EDIT_COLUMN_HEADINGS,
			EDIT_ARRIVAL_STATES,
			EDIT_DEPARTURE_STATES,
			BAD_TTOOLS_REPEAT_PERIOD,		// 345
			BAD_TTOOLS_DEPARTURE_HOUR,
			BAD_TTOOLS_DEPARTURE_DAY,
			TEXT_LOADED,
			BAD_TEXT_FLIGHT_TYPE,
			BAD_TEXT_NUMBER,				// 350
			LANGUAGE_CHANGED,
			FS_NORMALIZED_STATE,
			TB_STATE_TEXT,
			KEY,
			HEADING_TEXT,   //355
			FLIGHT_NUMBER_LENGTH,
			DEPARTURE_FLAPS_HANDLE,
			CRUISE_SPEED,
			CRUISE_ALTITUDE,
			FS_AIRCRAFT_NAME,//360
			TB_AIRCRAFT_NAME,
			LOADING,
			LOAD_TEXT,
			LOAD_DEFAULT_TEXT,
			FILTER_GROUP,//365
			ADD_ROW,
			DELETE_ROW,
			BLANKS_NOT_SUPPORTED,
			TEXT_LOAD_WARNING,
			DUPLICATE_KEY,//370
			UNRECOGNISED_SCHEDULE_FILE,
			ZERO_LENGTH_TEXT_FILE,
			EXCEPTION_WHILE_COMPILING_AIRPORTS,
			UNSUPPORTED_TEXT_CHARACTER,
			HIDE_DUPLICATES,//375
			TT_HIDE_DUPLICATES,
			DUPLICATE_FLIGHTS,
			VIEW_AI_DELETED,
			CAMERA_CFG_MISSING,
			PILOT_MODE,//380
			SPOTTER_MODE,
			BAD_FLIGHT_NUMBER_DIGITS,
			TT_PILOT_MODE,
			TT_SPOTTER_MODE,
			TT_UPPER_CASE,//385
			RECOVER_TAXI_IN_KILL,
			TT_RECOVER_TAXI_IN_KILL,
			MTS_MISSING_DATA,
			MTS_WRONG_STATE,
			MTS_TOO_FAR_AWAY,//390
			MOVE_TO_ARRIVAL_STAND,
			CM_SHADOW_AI,
			FS_STATE_DEPARTED,
			INVALID_REMOVE_DEPARTURES_PERIOD,
			REMOVE_DEPARTURES_PERIOD_COONTROL,//395
			TT_REMOVE_DEPARTURES_PERIOD_CONTROL,
			STUCK_SLEW_ON,
			STUCK_SLEW_OFF,
			TOGGLE_SLEW_ON_CONTEXT_MENU,
			TOGGLE_SLEW_OFF_CONTEXT_MENU,//400
			CM_TOGGLE_SLEW_DISABLED,
			SELECTED_FLIGHT_MISSING,
			FS_STATE_SLEW,
			CALLSIGN_OVERRIDE_CONFIG_PAINT_COLUMN,
			CALLSIGN_OVERRIDE_CONFIG_CALLSIGN_COLUMN,// 405
			MISSING_FLIGHT_RECORD,
			SLEW_ON_DEAD_AIRCRAFT,
			DELAYED_ARRIVAL_DELETED,
			DELAYED_FLIGHT_DELETED,
			RECOVER_STUCK_AIRCRAFT,  // 410
			TT_RECOVER_STUCK_AIRCRAFT,
			STB_SERVER_ONLINE,
			CM_AI_ALREADY_TRACKING,
			SWITCH_VIEW_FOR_SHADOW,
			TT_SWITCH_VIEW_FOR_SHADOW,//415
			DEPLOY_BUTTON,
			REMOVE_BUTTON,
			INSTALLED,
			NOT_INSTALLED,
			INVISIBLE_AIRCRAFT_GROUP,//420
			STB_SERVER_GROUP,
			FS_NOT_INSTALLED,
			FS_XML_NOT_INSTALLED,
			INSTALL_C_RUNTIME,
			TT_INVISIBLE_AIRCRAFT_GROUP,//425
			TT_STB_SERVER_GROUP,
			EDIT_CALLSIGNS,
			SCHEDULING_DATA_GROUP,
			UPPER_CASE_TEXT,
			WINDOWS_BEHAVIOUR_GROUP,//430
			DEPLOYMENT_TAB,
			CM_CRASH_DETECTION_ENABLED,
			CM_AI_UNAVAILABLE,
			STB_AIROUND_RET_AI_STATE_MISMATCH,
			STB_AIROUND_RET_FORBIDDEN,//435
			STB_AIROUND_RET_NO_AI,
			STB_AIROUND_RET_UNKNOWN,
			AIROUND_ONLINE,
			WARPED_TAXI_IN_DEADLOCK,
			WARPED_USER_REQUESTED,// 440
			WARPED_APPROACH_SEPARATION_USER_AIRCRAFT,
			WARPED_APPROACH_SEPARATION,
			WARPED_GO_AROUND,
			WARPED_APPROACH_SEPARATION_USER_AIRCRAFT_UT2,
			WARPED_APPROACH_SEPARATION_UT2,// 445
			WARPED_GO_AROUND_UT2,
			STBSERVER_DELETE_AI_ONLINE,
			STBSERVER_DELETE_AI_DISABLED,
			LISTEN_AI,
			LISTEN_AI_UNAVAILABLE,//450
			LISTEN_AI_USER_AIRCRAFT,
			RESET_COM1,
			USER_COM1_CHANGED_LISTEN_AI,
			COM1_IS_RESET,
			LISTEN_AI_ENDED_BY_USER,//455
			LISTEN_AI_ENDED_BY_DELETE,
			LISTEN_AI_ENDED_BY_ARRIVAL,
			SELECT_AIRPORT,
			CUSTOM_FILTER_CONTROL,
			USER_AIRCRAFT_IN_USE_INDICATOR,	// 460
			COM1_IN_USE_INDICATOR,
			AUTO_AIRPORT_SELECT_INDICATOR,
			USER_FLIGHT_CONTROL,
			CF_TITLE,
			CF_SAME_ATC_CONTROL,			// 465
			CF_FLIGHT_CATEGORY,	
			CM_AIROUND,
			CM_AIROUND_FLYBY,
			CM_AIROUND_FORWARD,
			CM_AIROUND_LOCKED_SPOT,			// 470
			CM_AIROUND_RUNWAY_MOBILE,
			CM_AIROUND_RUNWAY_FIXED,
			CM_AIROUND_LANDING,
			CM_AIROUND_TOPDOWN,
			CM_AIROUND_RESET_PENDING,		// 475
			AIROUND_LANDING_SWITCH,
			AIROUND_TAKEOFF_SWITCH,
			CM_CONFIGURE_FLIGHT,
			CM_CONFIGURE_AIRLINE,
			CM_CONFIGURE_CALLSIGN_OVERRIDE,	// 480
			CM_CONFIGURE_AIRCRAFT,
			LISTEN_AI_CHANGE_USER_COM1,
			AIROUND_PENDING_RUNWAY,
			AIROUND_PENDING_RUNWAY_CANCEL,
			PREDICTION_MODE,				// 485
			TT_USE_FS_MODE,
			OPERATIONAL_MODE,
			TT_SAME_ATC_CONTROL,
			TT_FLIGHT_CATEGORY_CONTROL,
			FOLLOW_CRASH_DETECTION,			// 490
			LISTEN_AI_ENDED_BY_CLOSE,
			INDICATOR_USER_AIRCRAFT_FOLLOW_AI,
			INDICATOR_USER_AIRCRAFT_SHADOW_AI,
			INDICATOR_USER_AIRCRAFT_OFF,
			INDICATOR_USER_FLIGHT_CONTROLLER,// 495
			INDICATOR_AUTO_AIRPORT,
			INDICATOR_AIROUND_VIEW_OFF,
			INDICATOR_COM1_OFF,
			INDICATOR_COM1_IN_USE,
			USE_STB_SERVER_DELETE_AI,		// 500
			CF_WINDOW_TITLE,
			FLIGHT_DETAILS_WINDOW,
			AIROUND_PENDING_MISSING_FLIGHT,
			CM_AIROUND_NO_AIRCRAFT,
			AIROUND_PENDING_INDICATOR,
			FOLLOW_AI_GROUP,						// 506
			FOLLOW_AI_DISTANCE,
			INVALID_FOLLOW_AI_DISTANCE,
			TT_FOLLOW_AI_DISTANCE,
			CM_USER_AIRBOURNE,
			COMMAND_UNAVAILABE_USER_AIRBOURNE,		// 511
			STB_OPERATED_AIRCRAFT,
			SELECTED_FLIGHT_NOT_FOUND,
			INVALID_USER_DEPARTURE_IN,
			INVALID_USER_FLIGHT_TIME,
			LOADING_AIRPORT_DESCRIPTIONS,			// 516
			LOADING_SCHEDULE,
			LOADING_AIRPORT_NAMES,
			DUPLICATE_COMPILE,	
			PREPARE_AIRPORT_COMPILE,
			CORRUPT_MEMORY,							// 521
			INVALID_COMPILE_REQUEST,
			MAKE_RUNWAYS_WARNING,
			COMPILE_WHILE_MAKE_RUNWAYS,
			INVALID_DESGINATOR,
			INVALID_GENERAL_RUNWAY,					// 526
			LOADING_RUNWAYS,
			RUNWAYS_ALREADY_ADDED,
			INVALID_XML_TEXT,
			INVALID_XML_END_ELEMENT,
			LOADING_PARKING_DATA,					// 531
			LOADING_RUNWAY_DATA,
			INVALID_USER_AIRPORT,
			NO_RUNWAY_FILE,
			NO_PARKING_FILE,
			RUNWAYS_NOT_AVAILABLE,					// 536
			PARKING_NOT_AVAILABLE,
			NO_AIRPORTS_FILE,
			NO_FS_DOCUMENTS_FOR_DB_COPY,
			DATABASE_MOVE_ERROR,
			DATABASE_COPY_ERROR,					// 541
			MAKE_RUNWAYS_ALREADY_RUNNING,
			TRACE_FILE_CREATE_FAILED,
			CARGO_FLIGHT_NUMBER,
			SIMULATOR_STARTED_FIRST_TIME,
			LOADING_FLIGHTS,						// 546
			INITIALISING,
			SW_UPDATE_EXCEPTION,
			SW_UPDATE_NULL,
			VERSION_UP_TO_DATE,
			UPDATE_AVAILABLE,						// 551
			TT_NOT_IN_SERVICE_PERIOD,
			REMOVE_DELAYED_DEPARTURE_CONTROL,
			INVALID_REMOVE_DELAYED_DEPARTURE_PERIOD,
			DELAY_PREPARED_FLIGHT_PERIOD,
			TT_DELAY_PREPARED_FLIGHT_PERIOD,		// 556
			INVALID_DELAY_PREPARED_FLIGHT_PERIOD,
			GENERAL_ERROR_PLUS_INNER_TERMINATING,
			GENERAL_ERROR_PLUS_INNER,
			MTAS_NOT_BGL,
			HONOUR_VFR_SLIDER,						// 561
			HONOUR_IFR_SLIDER,
			TT_SUMMARY_MODE_BUTTON,
			TT_HISTORICAL_MODE_BUTTON,
			TT_PREDICTION_MODE_BUTTON,
			TT_PREDICTION_PERIOD,					// 566
			TT_TRAFFIC_SLIDERS,
			TT_REMOVE_DELAYED_CANCELLED_FLIGHT_CONTROL,
			TT_USER_LOGO_PATH,						
			LOCK_COM1,
			TT_LOCK_COM1,							// 571
			TT_FLIGHT_DISPLAY_GROUP,
			TT_ALTERNATIVE_COLOUR_GROUP,
			TT_CAC_OFF,
			TT_CAC_REMARK,
			TT_CAC_SCHEDULE,						// 576
			TT_CAC_CODE,
			TT_CAC_AIRPORT,
			TT_CAC_COLOUR,
			TT_CC_GROUP,
			TT_CC_ENABLE_CONTROL,					// 581
			TT_CC_BOARDING,
			TT_CC_BOARDING_TEXT,
			TT_CC_BOARDING_FILL,
			TT_CC_BOARDING_TFILL,
			TT_CC_DEPARTED,							// 586
			TT_DEPARTED_TEXT,
			TT_CC_DEPARTED_FILL,
			TT_CC_DEPARTED_TFILL,
			TT_CC_ARRIVED,
			TT_CC_ARRIVED_TEXT,						// 591
			TT_CC_ARRIVED_FILL,
			TT_CC_ARRIVED_TFILL,
			TT_CC_DELAYED,
			TT_CC_DELAYED_TEXT,
			TT_CC_DELAYED_FILL,						// 596
			TT_CC_DELAYED_TFILL,
			TT_CC_CANCELLED,
			TT_CC_CANCELLED_TEXT,
			TT_CC_CANCELLED_FILL,
			TT_CC_CANCELLED_TFILL,					// 601
			STBDS_TIMEOUT,
			STB_WINDOW_TOO_SMALL,
			CANNOT_DEPLOY_AI_CAMERA,
			AI_CAMERA_DEPLOYED,
			TT_SIM_PLUGIN,							// 606
			TT_VIEW_AI_CAMERA,
			TT_COMPILE_AIRPORT_DATABASE,				// 608
			NO_AIRCRAFT_CONFIGURATION,
			AIRCRAFT_CONFIGURATION_REFRESH,
			ExceptionReportHeader,
			IOExceptionReportHeader,
			ET_STB_DETECTED_OBJECTS_SCENERY_AIRPORT_COORDINATES_NONZERO,		// 613
			S016,
			SIM_CONNECT_INIT_ERROR,
			BUTTON_CLICKED_BUT_BUSY,
			RESULT_120,
			RESULT_121,
			RESULT_122,
			RESULT_123,
			RESULT_393,
			CANCEL_209,
			DELETE_211,
			CANCEL_118,
			OB,
			SLW,
			AUTO_FOLLOW_ON_TIP,
			USER_AIRCRAFT_SERVERSAVE_INDICATOR,
			AUTO_FOLLOW,
			BOARD_HEADER,
			S_ARRIVE_BAGGAGE_RECLAIM,
			BLIND_LISTEN_VIA_AI_FERRY_STATE,
			PARKING_POSITION_UPDATED,
			RETURN_TO_COCKPIT_DEPARTURES,
			DELETE_AI_COUNT,
			OPTIMIZING_COUNT,
			ID_31254,
			ID_31252,
			ID_31236,
			ID_31237,
			ID_31253,
			ID_31490,
			ID_31511,
			ID_31492,
			ID_31494,
			UT2FLT,
			RTBACTIVE,
			UT2_FLIGHT,
			AIRCRAFT_AIRBORN,
			UT2_CANT_LISTEN,
			USER_AIRCRAFT,
			ONLY_FLIGHT_PLAN,
			RESET_TO_BEGIN,
			TT_NO_FLIGHT_FOR_ROW,
			TAKE_OFF_SEQUENCE,
			STBQC_REFRESH_BOARD,
			INDEX_388,
			INDEX_389,
			INDEX_390,
			INDEX_254,
			INDEX_407,
			INDEX_498,
			INDEX_499,
			INDEX_455,
			INDEX_454,
			INDEX_482,
			INDEX_26,
			latitude,
			longitude,
			UnsupportedFS,
			AccessViolation,
			FsRtmRuntimeException,
			ConnectionTimedOutMessage,
			ALREADY_RUNNING

		}

		public static void setCulture (string newLanguageCode )
		{
			// This affects only the calling thread, so other threads keep their own UI culture. An
			// unknown code makes the CultureInfo constructor throw CultureNotFoundException before
			// anything else changes.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(newLanguageCode);

			// Most common decimal separator is adopted for internal transfer, not to be displayed to the user:

			_fsNFI.NumberDecimalSeparator = ".";

		}
		public static string getNLSFileName(string file, string lang)
		{
			// The language code goes before the last dot. Example: ("Airports.txt", "de") gives
			// "Airports.de.txt". A name with no dot gives -1 here, and Substring(0, -1) then
			// throws ArgumentOutOfRangeException.
			int dotLocation = file.LastIndexOf('.');

			return String.Format("{0}.{1}.{2}",file.Substring(0, dotLocation), lang,file.Substring(dotLocation+ 1));
		}
		/// <summary>
		/// This is the same as passing no replacements, so the text comes back with any tokens
		/// untouched.
		/// </summary>
		public static string GetNLSText (STRING_KEYS messageKey )
		{
			return GetNLSText (messageKey, null);
		}
		/// <summary>
		/// Numbered placeholders "{n}" in the translated text are filled from replacements[n]. An
		/// index may appear more than once or not at all.
		/// </summary>
		public static string GetNLSText (STRING_KEYS messageKey, string [] replacements)
		{
			// Retrieve message from resource file:

			string translatedText = m_ResourceManager.GetString (messageKey.ToString());

			if  (translatedText == null)
			{
				// Missing text is returned at once, without substitution. The constant already
				// ends with a space, so the result has two spaces, for example "Missing
				// Translation:  COLOURS_TAB".
				translatedText = String.Format("{0} {1}",DEFAULT_NLS_MESSAGE, messageKey);
	
				if (TraceLog.isActive)
				{
					TraceLog.Write(translatedText);
				}
				return translatedText;
			}

			// Without replacements, the text is returned as stored, so any "{n}" tokens in it
			// appear literally.
			if (replacements == null)
			{
				return translatedText;
			}

			// Perform inter-message token substitution:

			int searchStart = 0;
			int replacableMarker = 0;
			bool stop = false;
			System.Text.StringBuilder replaced = new System.Text.StringBuilder();

			while (stop == false)
			{
				// Every '{' starts a token; there is no escape for a literal brace in translated
				// text that is formatted with replacements.
				replacableMarker = translatedText.IndexOf(MESSAGE_REPLACABLE_TOKEN_START,searchStart);
				if (replacableMarker > -1)
				{
					// Despite its name, this holds the index of the closing brace, not a length.
					// With marker 5 and closing brace 7, the substring is Substring(6, 1), giving
					// the single digit between them.
					int replacableLength = translatedText.IndexOf(MESSAGE_REPLACABLE_TOKEN_END, replacableMarker);

					// An opening brace with no closing brace after it anywhere in the message
					// aborts the whole lookup, instead of returning partial text.
					if (replacableLength == -1)
					{
						throw new Exception ("GetNLSText: Incorrectly formed replacable parameter at "+replacableMarker+" in message "+messageKey);
					}

					// The text between the braces must be a decimal integer. Empty braces "{}" or
					// text such as "{x}" make Convert.ToInt32 throw a FormatException, which
					// propagates to the caller.
					int replacableArg = Convert.ToInt32 (translatedText.Substring(replacableMarker+1,replacableLength - replacableMarker - 1));
				
					// This copies the literal text between the previous token (or the start) and
					// this opening brace.
					replaced.Append (translatedText.Substring(searchStart,replacableMarker - searchStart));

					// A token whose index has no matching replacement is not fatal. The key name
					// and index, for example "ARRIVALS (2)", are placed in the text instead, and
					// substitution carries on with the rest of the message.
					if (replacableArg >= replacements.Length)
					{
						replaced.Append (String.Format("{0} ({1})",messageKey, replacableArg));

						if (TraceLog.isActive)
						{
							TraceLog.Write (String.Format("GetNLSText: Parameter {0} not supplied in message key {1}", replacableArg, messageKey));
						}
					}
					else
					{
						replaced.Append (replacements [replacableArg]);		
					}
					// Scanning resumes just after the closing brace, so replacement values are
					// never themselves scanned for tokens. Example: "Gate {0} at {1}" with {"12",
					// "EGLL"} becomes "Gate 12 at EGLL".
					searchStart = replacableLength + 1;

				}
				else
				{
					stop = true;
				}
			}

			if (replaced.Equals (""))
			{
				return translatedText;
			}
			
			// This appends the text after the last token. When no token was found, searchStart is
			// still 0 and the whole message is appended.
			replaced.Append (translatedText.Substring(searchStart));

			return replaced.ToString();			
		}

		/// <summary>
		/// The box is modal, so this blocks until the user presses OK. The message is traced only
		/// after the box closes.
		/// </summary>
		public static void Dialogue (string message)
		{
			System.Windows.Forms.MessageBox.Show (message, System.Windows.Forms.Application.ProductName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			if (TraceLog.isActive)
			{
				TraceLog.Write (message);
			}
		}

		/// <summary>
		/// Passing null replacements means any "{n}" tokens in the message are shown literally.
		/// </summary>
		public static void Dialogue (Language.STRING_KEYS msgKey)
		{
			Dialogue (msgKey, null);
		}

		/// <summary>
		/// Unlike the string overload, this traces the key and text before the box is shown, so the
		/// trace records the message even while the modal box is still open.
		/// </summary>
		public static void Dialogue (Language.STRING_KEYS msgKey, string [] replacements)
		{
			string message = GetNLSText(msgKey, replacements);

			if (TraceLog.isActive)
			{
				TraceLog.Write (String.Format("{0}:\n\n{1}",msgKey ,message));
			}

			System.Windows.Forms.MessageBox.Show (message, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);

		}
	}
}
