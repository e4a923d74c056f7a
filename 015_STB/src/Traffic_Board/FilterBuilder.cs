using System;
using System.Text;
using FSObjects;

using STB.SharedComponents;

namespace Traffic_Board {

    /// <summary>
    /// Constructs a filter that is applied to the dictionaries of aircraft. Uses charaterisitics
    /// of the fligth such as zulu time etc to add to the filter.
    /// </summary>
    class FilterBuilder {

        /// <summary>
        /// Stays null until the first condition is added, and GetFilter then returns null, meaning
        /// no filter.
        /// </summary>
        private StringBuilder _filter;
        private const int DEFAULT_FILTER_LENGTH = 100;

        /// <summary>
        /// Initialises the filter incase there is a need for hiding duplicates or departed departures.
        /// </summary>
        private void InitialiseFilter()
        {
            // The first condition creates the builder; every later one is joined with AND, so the
            // order of the calls only affects text order.
            if(_filter == null)
            {
                _filter = new StringBuilder(DEFAULT_FILTER_LENGTH);
            }
            else
            {
                _filter.Append(" AND ");
            }
        }

        public void SetFlightContext(TrafficBoard.VIEW_CONTEXT context, string airportCode)
        {
            switch (context)
            {
                case TrafficBoard.VIEW_CONTEXT.ARRIVALS:
                    // "_ALL" adds no airport condition, so every airport is shown.
                    if (airportCode != "_ALL")
                    {
                        InitialiseFilter();
                        _filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO);
                        _filter.Append("='");
                        _filter.Append(airportCode);
                        _filter.Append("'");
                    }
                    break;
                case TrafficBoard.VIEW_CONTEXT.DEPARTURES:
                    if (airportCode != "_ALL")
                    {
                        InitialiseFilter();
                        _filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO);
                        _filter.Append("='");
                        _filter.Append(airportCode);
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

        public void ShowTodaysEverything(byte currentDayOfTheWeek)
        {
            InitialiseFilter();
            _filter.Append("(");
            _filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK);
            _filter.Append("='");
            _filter.Append(currentDayOfTheWeek);
            // The day is written in quotes in the filter expression.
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

        /// <summary>
        /// The frequency is written unquoted, as a number, unlike the day and flight type values.
        /// </summary>
        public void RestrictByUserRadio(int bcdFrequency)
        {
            InitialiseFilter();
            _filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY);
            _filter.Append("=");
            _filter.Append(bcdFrequency);
        }

        /// <summary>
        /// Adds the same variable to the filter but with different types. eg flight_type =0 or flight_type = 1 etc.
        /// </summary>
        /// <param name="type">Flight-type to be added to the filter</param>
        /// <param name="firstOne">Only adds a starting bracket '(' if this is the first element to be added to the filter. 
        /// This could be conducted in the method itself but this method is public.</param>
        public void AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE type, bool firstOne)
        {
            // Only the first type starts a new AND term with an opening bracket; later types are
            // ORed inside it, and the caller must close the bracket.
            if (firstOne)
            {
                InitialiseFilter();
                _filter.Append("(");
            }
            else
            {
                _filter.Append(" OR ");
            }

            _filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE);
            _filter.Append("='");
            _filter.Append(Convert.ToInt32(type));
            _filter.Append("'");
        }

        /// <summary>
        /// Filters individual flight type, stored by the passed struct.
        /// </summary>
        /// <param name="flightTypes"></param>
        public void RestrictByFlightType(CustomFilterProperties.FlightTypeStates flightTypes)
        {
            // Example: passenger and military enabled gives (FLIGHT_TYPE='n' OR FLIGHT_TYPE='m');
            // if no types are enabled nothing is added at all, so every type is shown.
            bool firstOne = true;

            if (flightTypes.isPaxEnabled)
            {
                AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.CIVILIAN_PASSENGER, firstOne);
                firstOne = false;
            }

            if (flightTypes.isCargoEnabled)
            {
                AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.CIVILIAN_CARGO, firstOne);
                firstOne = false;
            }

            if (flightTypes.isMilitaryEnabled)
            {
                AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.MILITARY, firstOne);
                firstOne = false;
            }

            if (flightTypes.isGaEnabled)
            {
                AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.GA, firstOne);
                firstOne = false;
            }

            // The bracket is closed only when at least one type opened it.
            if (!firstOne)
            {
                _filter.Append(")");
            }
        }

        
        /// <summary>
        /// Returns the built filter. This should be called once all variables in the filter have
        /// been used otherwise the filter may only be partialy built.
        /// </summary>
        /// <returns>String of the built filter.</returns>
        public string GetFilter()
        {
            if (_filter == null)
            {
                return null;
            }

            return _filter.ToString();
        }

        /// <summary>
        /// Returns a string that can be placed in as the dictionary filter that will return nothing
        /// as the departure day of the week will never be this value. Has to be a string so the 
        /// type === Int works.
        /// </summary>
        /// <returns></returns>
        public static string NoRows()
        {
            // The value is quoted to match the way the day columns are compared elsewhere in this
            // builder.
            return string.Format("{0}='999999'", TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK);
        }

        public void HideIncompleteFlights()
        {
            InitialiseFilter();
            // Rows whose arrival day equals UInt16.MaxValue are excluded by this condition.
            _filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK);
            _filter.Append("<");
            _filter.Append(UInt16.MaxValue);
        }

        public void HideNotInServiceAircraft()
        {
            InitialiseFilter();
            _filter.Append(TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_ORPHAN);
            _filter.Append("=false");
        }

    }
}
