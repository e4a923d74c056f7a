/*
 * Builds a filter expression over TrafficBoard's AI data columns one condition at a time. Every
 * condition goes through InitialiseFilter, which creates the StringBuilder on first use and
 * otherwise appends " AND ", so conditions appear in call order joined by AND. GetFilter returns
 * the text so far, or null if nothing was added.
 */
using System;
using System.Text;
using FSObjects;

namespace STB.Board
{
	class FilterBuilder
	{
		private const int DEFAULT_FILTER_LENGTH = 100;

		private StringBuilder _filter = null;

		private void InitialiseFilter()
		{
			if (_filter == null)
				_filter = new StringBuilder(DEFAULT_FILTER_LENGTH);
			else
				_filter.Append(" AND ");
		}

		/// <summary>
		/// Doubles each single quote so O'HARE becomes 'O''HARE' inside the literal; null passes
		/// through.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// "_ALL" adds no condition, nor does any context other than ARRIVALS or DEPARTURES.
		/// </summary>
		public void SetFlightContext(TrafficBoard.VIEW_CONTEXT context, string airportCode)
		{
			switch (context)
			{
				case TrafficBoard.VIEW_CONTEXT.ARRIVALS:
					if (airportCode != "_ALL")
					{
						InitialiseFilter();
						_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO);
						_filter.Append("='");
						_filter.Append(EscapeLiteral(airportCode));
						_filter.Append("'");
					}
					break;
				case TrafficBoard.VIEW_CONTEXT.DEPARTURES:
					if (airportCode != "_ALL")
					{
						InitialiseFilter();
						_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO);
						_filter.Append("='");
						_filter.Append(EscapeLiteral(airportCode));
						_filter.Append("'");
					}
					break;
			}
		}

		public void HideDepartedDepartures()
		{
			InitialiseFilter();
			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW);
			_filter.Append("=false");

		}

		/// <summary>
		/// Parenthesised so the OR binds as one term among AND-joined conditions; day 3 is written
		/// as ='3'.
		/// </summary>
		public void ShowTodaysEverything(byte currentDayOfTheWeek)
		{
			InitialiseFilter();
			_filter.Append("(");

			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK);
			_filter.Append("='");
			_filter.Append(currentDayOfTheWeek);
			_filter.Append("' OR ");

			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK);
			_filter.Append("='");
			_filter.Append(currentDayOfTheWeek);
			_filter.Append("')");
		}

		public void ShowTodaysArrivals(byte currentDayOfTheWeek)
		{
			InitialiseFilter();
			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK);
			_filter.Append("='");
			_filter.Append(currentDayOfTheWeek);
			_filter.Append("'");
		}

		public void ShowTodaysDepartures(byte currentDayOfTheWeek)
		{
			InitialiseFilter();
			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK);
			_filter.Append("='");
			_filter.Append(currentDayOfTheWeek);
			_filter.Append("'");
		}

		public void HideDuplicates()
		{
			InitialiseFilter();
			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE);
			_filter.Append("=false");
		}

		public void RestrictByUserRadio(int bcdFrequency)
		{
			InitialiseFilter();
			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY);
			_filter.Append("=");
			_filter.Append(bcdFrequency);
		}

		/// <summary>
		/// The first call must pass firstOne true, because that creates the builder and opens the
		/// parenthesis; the caller appends the closing one.
		/// </summary>
		public void AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE type, bool firstOne)
		{
			if (firstOne)
			{
				InitialiseFilter();
				_filter.Append("(");
			}
			else
				_filter.Append(" OR ");

			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE);
			_filter.Append("='");
			_filter.Append(Convert.ToInt32(type));
			_filter.Append("'");
		}

		/// <summary>
		/// Passenger plus cargo gives (type='p' OR type='c') with each enum's integer value; none
		/// enabled adds nothing, and ")" is added only after an opening term.
		/// </summary>
		public void RestrictByFlightType(CustomFilterProperties.FlightTypeStates flightTypes)
		{
			bool firstOne = true;
			if (flightTypes.isPaxEnabled)
			{
				AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.PASSENGER, firstOne);
				firstOne = false;
			}
			if (flightTypes.isCargoEnabled)
			{
				AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.CARGO, firstOne);
				firstOne = false;
			}
			if (flightTypes.isMilitaryEnabled)
			{
				AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.MILITARY, firstOne);
				firstOne = false;
			}
			if (flightTypes.isGaEnabled)
			{
				AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.GENERAL, firstOne);
				firstOne = false;
			}
			if (!firstOne)
				_filter.Append(")");
		}

		public string GetFilter()
		{
			if (_filter == null)
				return null;

			return _filter.ToString();
		}

		/// <summary>
		/// Static and independent of any instance's builder state.
		/// </summary>
		public static string NoRows()
		{
			return (String.Format("{0}='999999'", TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK));

		}

		/// <summary>
		/// Keeps rows whose arrival day is below 65535, excluding those equal to it.
		/// </summary>
		public void HideIncompleteFlights()
		{
			InitialiseFilter();
			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK);
			_filter.Append("<");
			_filter.Append((ushort)65535);
		}

		public void HideNotInServiceAircraft()
		{
			InitialiseFilter();
			_filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_ORPHAN);
			_filter.Append("=false");
		}
	}
}
