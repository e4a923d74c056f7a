using System;

#region Using Directives

using STB.Messages;
using STB.Utilities;

#endregion

namespace FSObjects
{
	/// <summary>
	/// This object stores departure and arrival times for the current week or month for a sim database BGL schedule.
	/// </summary>
	public class FlightScheduleTimes
	{
        /// <summary>
        /// This structure holds the WEEK_CLOCK of a departure flight.
        /// </summary>
        private FsTime.WEEK_CLOCK _departureClock;

        /// <summary>
        /// This structure holds the WEEK_CLOCK of an arrival flight.
        /// </summary>
        private FsTime.WEEK_CLOCK _arrivalClock;

		/// <summary>
		/// This object holds the FlightPlan for this schedule.
		/// </summary>
		private FlightPlan _flightPlan;

		/// <summary>
		/// This property holds the currect ISO8601 day of the week.
		/// </summary>
		private Int32 _simToday;

		/// <summary>
		/// This property holds the location timezone offset.
		/// </summary>
		private Int16 _timeZoneOffset;


		/// <summary>
		/// This property returns held in _departureClock (DAY & SECONDS).
		/// </summary>
		public FsTime.WEEK_CLOCK departureClock
		{
			get { return _departureClock; }
		}


		/// <summary>
		/// This property returns held in _arrivalClock (DAY & SECONDS).
		/// </summary>
		public FsTime.WEEK_CLOCK arrivalClock
		{
			get { return _arrivalClock; }
		}


		/// <summary>
		/// This constructor imports a FlightPlan and the location timezone offset.
		/// </summary>
		/// <param name="flightPlan">
		/// This is the FlightPlan from which to generate departure and arrival DAY & SECONDS clocks.
		/// </param>
		/// <param name="simToday">
		/// This parameter contains the ISO 8601 timezone day number now.
		/// </param>
		/// <param name="timeZoneOffset">
		/// This is the location timezone offset from zulu no Daylight Savings Time!
		/// </param>
		public FlightScheduleTimes(FlightPlan flightPlan, Int32 simToday, Int16 timeZoneOffset)
		{
			_flightPlan = flightPlan;
			_simToday = simToday;
			_timeZoneOffset = timeZoneOffset;
		}


		/// <summary>
		/// This method takes the iinformation in the flightPlan member, plus an arrival offset, and generates DAY & SECONDS
		/// time values for both departure and arrival.
		/// </summary>
		/// <param name="earlyDepTimeL">
		/// A DEATY & SECONDS clock for the earliest departure for this flight.
		/// </param>
		/// <param name="arrivalOffset">
		/// This is the duration of the flight in minutes.
		/// </param>
		public void CalculateNextClocks(ref FsTime.DAY_AND_SECONDS earlyDepTimeL, UInt16 arrivalOffset)
		{
			// The departure must be found first, because the arrival search starts from it.
			_departureClock = _flightPlan.time.GetNextDeparture(ref earlyDepTimeL, _simToday, _timeZoneOffset);

			// Rebuild the departure as a DAY_AND_SECONDS so it can be passed by ref as the start
			// point for the arrival search.
			FsTime.DAY_AND_SECONDS depTimeL = new FsTime.DAY_AND_SECONDS((int)departureClock.simDays, departureClock.daySeconds);

			// The flight duration in minutes is added onto the departure found above, so the
			// arrival always falls after it.
			_arrivalClock = _flightPlan.time.GetNextArrival(ref depTimeL, _simToday, _timeZoneOffset, arrivalOffset);
		}


		/// <summary>
		/// This method takes the information in the flightPlan member, plus an arrival offset, and generates DAY & SECONDS
		/// time values for both departure and arrival, working back from the latest arrival.
		/// </summary>
		/// <param name="latestArrTimeL">
		/// A DEATY & SECONDS clock for the latest arrival for this flight in the period beginning now.
		/// </param>
		/// <param name="arrivalOffset">
		/// This is the duration of the flight in minutes.
		/// </param>
		public void CalculatePrevClocks(ref FsTime.DAY_AND_SECONDS latestArrTimeL, UInt16 arrivalOffset)
		{
			// This runs the other way round from CalculateNextClocks: the arrival is found first,
			// back from the latest allowed time, and the departure is then found before it.
			_arrivalClock = _flightPlan.time.GetPreviousArrival(ref latestArrTimeL, _simToday, _timeZoneOffset, arrivalOffset);
			// The arrival clock is rebuilt as a DAY_AND_SECONDS so it can be passed by ref as the
			// bound for the departure search.
			FsTime.DAY_AND_SECONDS arrTimeL = new FsTime.DAY_AND_SECONDS((int)arrivalClock.simDays, _arrivalClock.daySeconds);

			_departureClock = _flightPlan.time.GetPreviousDeparture(ref arrTimeL, _simToday, _timeZoneOffset);
		}
	}
}
