/*
 * Declares enumerations nested in the settings form: a required-action level, a text-table
 * selector, and column sets for airline, state, key/value and callsign-override tables, each
 * starting at zero.
 */
using System.Windows.Forms;

using Utilities;
using NoYearDateTime;

namespace Traffic_Board
{
	public sealed partial class SettingsNotebook : Form
	{
		public enum TB_ACTION_REQUIRED
		{
			NO_ACTION = 0,
			RECONNECT_OPTIONAL,
			RECONNECT_MANDATORY,
			RESTART_TB
		}

		public enum AIRLINE_DATABASE_COLUMNS
		{
			CALLSIGN = 0,
			AIRLINE_NAME,
			IATA,
			ICAO,
			FLIGHT_CATEGORY
		}

		public enum TEXT_TABLES
		{
			/// <summary>
			/// Being zero, this is what a default-initialised TEXT_TABLES field holds.
			/// </summary>
			NO_VALUE = 0,
			AIRLINES,
			AIRPORTS,
			AIRCRAFT,
			HEADINGS,
			ARRIVALS,
			DEPARTURES,
			CALLSIGN_OVERRIDES
		}

		public enum STATES_COLUMNS
		{
			FLIGHT_TYPE = 0,
			NORMALISED_FS_STATE,
			TEXT
		}

		enum GENERIC_TEXT_COLUMNS
		{
			KEY = 0,
			VALUE
		}

		enum CALLSIGN_OVERRIDES_COLUMNS
		{
			AIRCRAFT_TITLE = 0,
			CALLSIGN
		}
	}
}
