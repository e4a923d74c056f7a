namespace FSObjects
{
	/// <summary>
	/// Groups the per-airline settings record. The class itself has no members.
	/// </summary>
	public class Airline
	{
		/// <summary>
		/// An immutable record pairing an airline's public name and its IATA and ICAO codes with
		/// the kind of flights it operates.
		/// </summary>
		public struct CONFIGURATION_DATA
		{
			private string _publicAirlineName;
			private string _iataCode;
			private string _icaoCode;
			private Aircraft.FLIGHT_TYPE _flightType;

			public CONFIGURATION_DATA(string publicAirlineName, string iataCode, string icaoCode, Aircraft.FLIGHT_TYPE flightType)
			{
				_publicAirlineName = publicAirlineName;
				_iataCode = iataCode;
				_icaoCode = icaoCode;
				_flightType = flightType;
			}

			public string publicAirlineName
			{
				get{return _publicAirlineName;}
			}

			public string iataCode
			{
				get{return _iataCode;}
			}

			public string icaoCode
			{
				get{return _icaoCode;}
			}

			public Aircraft.FLIGHT_TYPE flightType
			{
				get{return _flightType;}
			}
		}

		/// <summary>
		/// The columns of a line of the airline table (Data/Airlines.txt) and of a DataTable
		/// loaded from it: the airline code, then the CONFIGURATION_DATA values in order.
		/// </summary>
		public enum DATA_COLUMNS { AIRLINE, CALLSIGN, CALLSIGN_ALT_CHAR, CALLSIGN_ALT_INT, FLIGHT_TYPE }
	}
}
