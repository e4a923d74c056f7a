using System;

#region Using Directives

using STB.Utilities;


#endregion

namespace FSObjects
{
	/// <summary>
	/// This class encapsulates a FLightSchedule. A Flight Schedule combines a FlightPlan, which is schedule-neutral, and a schedule period,
	/// which is derived from the Repeat Period of the FlightPlan, and calculates a Schedule Identifier, which is unique for every flight 
	/// departure (occurence) during the period that a schedule is valid.
	/// </summary>
	public class FlightSchedule
	{
		/// <summary>
		/// This member stores the unique identifier for this schedule.
		/// </summary>
		private UInt32 _scheduleId;

		/// <summary>
		/// This member stores the schedule-neutral FlightPlan assocaited with this scheduled departure.
		/// </summary>
		private FlightPlan _flightPlan;

		/// <summary>
		/// This property returns the unique ID of this schedule.
		/// </summary>
		public UInt32 id
		{
			get	{	return _scheduleId;	}
		}

		/// <summary>
		/// This property returns the FlightPlan associated with this schedule.
		/// </summary>
		public FlightPlan flightPlan
		{
			get	{	return _flightPlan;	}
		}

		/// <summary>
		/// This contructor creates a FlightSchedule object, using a FlightPlan and a schedule Repeat Period identifier.
		/// </summary>
		/// <remarks>
		/// The schedule Repeat Period identifier is actually the FlightPlan repeat period at the time that this departure occured
		/// during that period. For example, if a schedule is repeated weekly and this flight departed on a TUESDAT evening, the
		/// value of "period" will be "3", as TUEWED is the third schedule period in a FsTime.WEEKLY_SCHEDULE_DAY schedule day.
		/// </remarks>
		/// <param name="flightPlan">
		/// FlightSchedule uses the ID of the FlightPlan schedule-neutral FlightPlan object to calculate the unique Schedule ID.
		/// </param>
		/// <param name="period">
		/// This value is the FlightPlan repeat period for the schedule during the departure.
		/// </param>
		public FlightSchedule(FlightPlan flightPlan, byte period)
		{
			// The schedule ID is the plan ID offset by the period, so plan IDs must leave room for
			// every period value; a plan with ID 1000 on period 3 gets schedule 1003, and
			// neighbouring plan IDs closer than the period count would collide.
			_scheduleId = flightPlan.id + period;
			// The plan is held by reference, so later changes to it show through this schedule.
			_flightPlan = flightPlan;
		}


		/// <summary>
		/// This contructor creates a FlightSchedule object, using a FlightPlan and the seconds into the schedule day.
		/// </summary>
		/// <remarks>
		/// The schedule Repeat Period identifier is derived from the seconds into the schedule day and the length of the
		/// FlightPlan repeat period. Repeat periods without a fixed length use period 0.
		/// </remarks>
		/// <param name="flightPlan">
		/// FlightSchedule uses the ID of the FlightPlan schedule-neutral FlightPlan object to calculate the unique Schedule ID.
		/// </param>
		/// <param name="scheduleDaySeconds">
		/// This value is the number of seconds into the schedule day of the departure.
		/// </param>
		public FlightSchedule(FlightPlan flightPlan, UInt32 scheduleDaySeconds)
		{
            // Period stays 0 for NO_VALUE, the only value ordered after the real periods, so every
            // departure of such a plan shares the plan's own ID.
            UInt32 period = 0;
            if (flightPlan.time.repeatPeriod < FsScaledTime.REPEAT_PERIOD.NO_VALUE)
            {
                // Seconds become whole minutes, then whole periods; with a period length of 1440
                // minutes, 200000 seconds gives 3333 minutes and period 2, since integer division
                // drops the remainders.
                period = scheduleDaySeconds / 60 / FsScaledTime.PERIOD_LENGTH[(int)flightPlan.time.repeatPeriod];
            }
			// Same ID rule as the byte constructor, so both constructors give equal IDs for the
			// same plan and period.
			_scheduleId = flightPlan.id + period;
			_flightPlan = flightPlan;
		}


		/// <summary>
		///  This default constructor creates a FightSchedule object, but does nothing else.
		/// </summary>
		public FlightSchedule()
		{
			_scheduleId = 0;
			// A fresh empty plan keeps flightPlan from ever being null, so ToString and callers
			// need no null check.
			_flightPlan = new FlightPlan();
		}


		/// <summary>
		/// A typical overriden ToString() method.
		/// </summary>
		/// <returns>
		/// A string information containing the child object and the FlightSchedule ID.
		/// </returns>
		public override string ToString()
		{
			return string.Format("Plan:{0}, ScheduleId: {1}", _flightPlan, _scheduleId);
		}

		/// <summary>
		/// This class contains all required data to produce a FSX Boarding Pass legacy BGL schedule entry.
		/// </summary>
		[ Serializable ]
		public class BOARD_DATA
		{
			/// <summary>
			/// This member stores the unique identifier for this schedule.
			/// </summary>
			private UInt32 _scheduleId;

			/// <summary>
			/// This member stores the schedule-neutral FlightPlan assocaited with this scheduled departure.
			/// </summary>
			private FlightPlan _flightPlan;

			/// <summary>
			/// This string stores the tail number (usually the FAA TAL designation for Boeing aircraft).
			/// </summary>
			private string _tailReg;

			/// <summary>
			/// This structure stores departure time in Sim Ticks, Real Seconds and StbTime formats.
			/// </summary>
			private StbTime.SCHEDULE_CLOCK _departureClock;

			/// <summary>
			/// This structure stores arrival time in Sim Ticks, Real Seconds and StbTime formats.
			/// </summary>
			private StbTime.SCHEDULE_CLOCK _arrivalClock;

			/// <summary>
			/// his value is set to true if this schedule represents a departure flight.
			/// </summary>
			private bool _isDeparture;

			/// <summary>
			/// This member stores the refresh frequency of a calculated UTMv2 schedule.
			/// </summary>
            private FsScaledTime.REPEAT_PERIOD _ut2ScheduleRepeat;

			/// <summary>
			/// This member stores the weather database attahed to this schedule.
			/// </summary>
			private string _ut2Database;

			/// <summary>
			/// This member stores the airport at the other end of the route from this airport.
			/// </summary>
			/// <remarks>
			/// This is only used in UTMv2 schedules.
			/// </remarks>
			public string remoteAirportName;

			/// <summary>
			/// This property returns the unique identifier for this FlightSchedule object.
			/// </summary>
			public UInt32 scheduleId
			{
				get { return _scheduleId; }
			}

			/// <summary>
			/// This property returns the FlightPlan belonging to this FlightSchedule.
			/// </summary>
			public FlightPlan flightPlan
			{
				get { return _flightPlan; }
			}

			/// <summary>
			/// This property returns the Aircraft Registration (tail) number.
			/// </summary>
			public string tailReg
			{
				get { return _tailReg; }
			}

			/// <summary>
			/// This property returns the corected departure time in schedule format.
			/// </summary>
			public StbTime.SCHEDULE_CLOCK departureClock
			{
				get { return _departureClock; }
			}


			/// <summary>
			/// This property returns the corected arrival time in schedule format.
			/// </summary>
			public StbTime.SCHEDULE_CLOCK arrivalClock
			{
				get { return _arrivalClock; }
			}


			/// <summary>
			/// This property returns true if this schedule is a departure.
			/// </summary>
			public bool isDeparture
			{
				get { return _isDeparture; }
			}

	
			/// <summary>
			/// This property returns the refresh frequency of a claculated UTMv2 schedule.
			/// </summary>
            public FsScaledTime.REPEAT_PERIOD ut2ScheduleRepeat
			{
				get { return _ut2ScheduleRepeat; }
			}

			/// <summary>
			/// This property returns the attached UTMv2 weather database.
			/// </summary>
			public string ut2Database
			{
				get { return _ut2Database; }
			}


			/// <summary>
			/// This constructor creates a BOARD_DATA object for use in BGL schedle compiling with the minimum acceptable information.
			/// </summary>
			/// <remarks>
			/// This constructor is used for normal BGL schedule compiling. The aircraft type is derived from the flightplan.
			/// </remarks>
			/// <param name="flightPlan">
			/// This is the schedule neutral flightplan with which the schedule is associated.
			/// </param>
			/// <param name="period">
			/// This identifies the repeat period to use for the schedule.
			/// </param>
			/// <param name="depClock">
			/// This is the corrected departure time.
			/// </param>
			/// <param name="arrClock">
			/// This is the corrected arrival time.
			/// </param>
			/// <param name="tailReg">
			/// This is the tail number (registration number).
			/// </param>
			/// <param name="isDeparture">
			/// Set this to 'true' if this schedule represents a departure from the airport.
			/// </param>
			public BOARD_DATA(FlightPlan flightPlan, UInt32 period, ref StbTime.SCHEDULE_CLOCK depClock, ref StbTime.SCHEDULE_CLOCK arrClock, string tailReg, bool isDeparture)
			{
				_flightPlan			= flightPlan;
				// Same plan-ID-plus-period rule as FlightSchedule, so a BOARD_DATA and a
				// FlightSchedule for the same departure carry equal IDs.
				_scheduleId			= flightPlan.id + period;
				// The clocks come in by ref but are copied here, so later changes to the caller's
				// variables do not reach this object.
				_departureClock		= depClock;
				_arrivalClock		= arrClock;
				_tailReg			= tailReg;
				_isDeparture		= isDeparture;
                // ONE_WEEK and null database are the fill-ins for plain BGL schedules that carry
                // no UTMv2 settings.
                _ut2ScheduleRepeat = FsScaledTime.REPEAT_PERIOD.ONE_WEEK;
				_ut2Database		= null;
				remoteAirportName	= null;
			}

			/// <summary>
			/// This constructor creates a BOARD_DATA object for use in BGL or UTMv2 schedle compiling requiring all information.
			/// </summary>
			/// <remarks>
			/// This constructor is used for all schedule types. The aircraft type is derived from the flightplan.
			/// </remarks>
			/// <param name="flightPlan">
			/// This is the schedule neutral flightplan with which the schedule is associated.
			/// </param>
			/// <param name="period">
			/// This identifies the repeat period to use for the schedule.
			/// </param>
			/// <param name="depClock">
			/// This is the corrected departure time.
			/// </param>
			/// <param name="arrClock">
			/// This is the corrected arrival time.
			/// </param>
			/// <param name="tailReg">
			/// This is the tail number (registration number).
			/// </param>
			/// <param name="isDeparture">
			/// Set this to 'true' if this schedule represents a departure from the airport.
			/// </param>
			/// <param name="ut2ScheduleRepeat">
			/// This is the refresh frequency of a calculated UTMv2 schedule.
			/// </param>
			/// <param name="ut2Database">
			/// This is UTMv2 weather database attahed to this schedule.
			/// </param>
			/// <param name="remoteAirportName">
			/// This is the airport at the other end of the route from this airport. Required for UTMv2 traffic schedules.
			/// </param>
			public BOARD_DATA(FlightPlan flightPlan, UInt32 period, ref StbTime.SCHEDULE_CLOCK depClock, ref StbTime.SCHEDULE_CLOCK arrClock, string tailReg, bool isDeparture, FsScaledTime.REPEAT_PERIOD ut2ScheduleRepeat, string ut2Database, string remoteAirportName)
			{
				_flightPlan			= flightPlan;
				_scheduleId			= flightPlan.id + period;
				_departureClock		= depClock;
				_arrivalClock		= arrClock;
				_tailReg			= tailReg;
				_isDeparture		= isDeparture;
				_ut2ScheduleRepeat	= ut2ScheduleRepeat;
				_ut2Database		= ut2Database;
				this.remoteAirportName = remoteAirportName;
			}


			/// <summary>
			/// A typical overriden ToString() method.
			/// </summary>
			/// <returns>
			/// A string information containing the child object and the FlightSchedule ID.
			/// </returns>
			public override string ToString()
			{
				return string.Format("Plan:{0}, ScheduleId: {1}, Dep Clock:{2}, Arr Clock:{3}, TailReg:{4}, Departure:{5}, ut2Database:{6}, ut2ScheduleRepeat:{7}", _flightPlan, _scheduleId, _departureClock, _arrivalClock, _tailReg, _isDeparture, _ut2Database, _ut2ScheduleRepeat);
			}
		}
	}
}
