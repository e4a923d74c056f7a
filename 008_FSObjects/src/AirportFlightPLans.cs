/*
 * Groups one aircraft's flight plans at one airport into an arrivals list and a departures list.
 * Callers fill the lists through the add methods and read them back through the properties.
 * ToString reports the airport, the aircraft and the size of each list.
 */
using System;
using System.Collections.Generic;

using STB.Utilities;

namespace FSObjects
{
    [Serializable()]
    public sealed class AirportFlightPlans
    {
        #region Fields

        private string _registration;
        private string _airportIcao;
        private List<FlightPlan> _arrivals = new List<FlightPlan>();
        private List<FlightPlan> _departures = new List<FlightPlan>();

        #endregion  // Fields

        #region Constructors

        /// <summary>
        /// The airport code comes first and the registration second, which is the reverse of the
        /// order the fields are declared in.
        /// </summary>
        public AirportFlightPlans(string airportIcao, string registration)
        {
            _registration = registration;
            _airportIcao = airportIcao;
        }

        #endregion  // Constructors

        #region Properties

        public List<FlightPlan> Arrivals
        {
            // The property returns the live list, not a copy, so callers can change its contents
            // without going through AddArrival or AddDeparture.
            get { return _arrivals; }
        }
        public List<FlightPlan> Departures
        {
            get { return _departures; }
        }

        #endregion Properties


        #region Publci Methods

        public void AddArrival(FlightPlan thePlan)
        {
            // Neither add method checks for null or for duplicates, so adding the same plan twice
            // counts it twice in ToString.
            _arrivals.Add(thePlan);
        }

        public void AddDeparture(FlightPlan thePlan)
        {
            _departures.Add(thePlan);
        }

        public override string ToString()
        {
            return string.Format("Airport:{0}, Aircraft: {1}, Arrivals:{2}, Departures:{3}",
                                 _airportIcao, _registration, _arrivals.Count, _departures.Count);
        }
        #endregion  // Public Methods
    }
}
