/*
 * Declares nested enumerations for the settings form, used as named values for actions, tables and
 * columns.
 */
using System.Windows.Forms;
using System.Data.SqlClient;


using FSObjects;



namespace STB.Board
{
	public sealed partial class SettingsNotebook : System.Windows.Forms.Form
	{
		/// <summary>
		/// Values follow declaration order from zero, so NO_ACTION is 0 and RESTART_TB is 3;
		/// reordering members changes these numbers.
		/// </summary>
		public enum TB_ACTION_REQUIRED { NO_ACTION, RECONNECT_OPTIONAL, RECONNECT_MANDATORY, RESTART_TB };

		/// <summary>
		/// NO_VALUE is 0, the default of an unassigned TEXT_TABLES variable.
		/// </summary>
		public enum TEXT_TABLES { NO_VALUE, AIRLINES, AIRPORTS, AIRCRAFT, HEADINGS, ARRIVALS, DEPARTURES, CALLSIGN_OVERRIDES };
		private enum GENERIC_TEXT_COLUMNS { KEY, VALUE };

		public enum AIRLINE_DATABASE_COLUMNS { CALLSIGN, AIRLINE_NAME, IATA, ICAO, FLIGHT_CATEGORY };
		private enum CALLSIGN_OVERRIDES_COLUMNS { AIRCRAFT_TITLE, CALLSIGN };

		public enum STATES_COLUMNS { FLIGHT_TYPE, NORMALISED_FS_STATE, TEXT };
	};
}
