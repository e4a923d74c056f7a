/*
 * Converts and formats the simulator's week-based clock values. Two day numberings meet here: sim
 * days run 0 (Sunday) to 6 (Saturday), while plan days run 0 (Monday) to 6 (Sunday).
 * ConvertPlanDayToSimDay and ConvertSimDayToPlanDay shift between them by one, with wrap. Static
 * helpers move times across time zones, measure forward distances that wrap once around the week,
 * and build HH:MM or day-name strings. LoadDateStrings fills the name tables and must run before
 * any display that adds a day name, or those names format as empty text.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace STB.SharedComponents
{
	// Time representation:
    //  Day of week is represented by simDays which is 0 (Sunday) to 6 (Saturday)
    //  Weekly elapsed time is represented as zero (midnight Sunday) to 10080 (midnight Sunday)
    //  Daily elapsed time is represented as zero (midnight) to 1440 (midnight)

    [Serializable]
    public sealed class FsTime
    {
        public const ushort SECONDS_PER_MINUTE = 60;
        public const ushort MINUTES_PER_HOUR = 60;
        public const ushort SECONDS_PER_HOUR = 3600;
        public const int SECONDS_PER_DAY = 86400;
        public const int SECONDS_PER_WEEK = 604800;
        public const ushort MINUTES_PER_DAY = 1440;
        public const ushort MINUTES_PER_WEEK = 10080;
        public const ushort DAYS_PER_WEEK = 7;
        /// <summary>
        /// AdjustDisplayTime passes this marker through unchanged, and WEEK_CLOCK uses it as the
        /// display for an invalid day.
        /// </summary>
        public const string INVALID_TIME_HHMM = "??:??";
        public const ushort INVALID_TIME_DAY_OF_THE_WEEK = ushort.MaxValue;

        /// <summary>
        /// Indexed by sim day, so element 0 is Sunday.
        /// </summary>
        public static string[] simDayNames = new String[7];
        /// <summary>
        /// Indexed by month number 1..12; element 0 is never filled.
        /// </summary>
        public static string[] monthNames = new String[13];

        // ******************************** STATIC METHODS ****************************
        public static void LoadDateStrings()
        {
            simDayNames[0] = Language.GetNLSText(Language.STRING_KEYS.SUNDAY);
            simDayNames[1] = Language.GetNLSText(Language.STRING_KEYS.MONDAY);
            simDayNames[2] = Language.GetNLSText(Language.STRING_KEYS.TUESDAY);
            simDayNames[3] = Language.GetNLSText(Language.STRING_KEYS.WEDNESDAY);
            simDayNames[4] = Language.GetNLSText(Language.STRING_KEYS.THURSDAY);
            simDayNames[5] = Language.GetNLSText(Language.STRING_KEYS.FRIDAY);
            simDayNames[6] = Language.GetNLSText(Language.STRING_KEYS.SATURDAY);

            monthNames[1] = Language.GetNLSText(Language.STRING_KEYS.JANUARY);
            monthNames[2] = Language.GetNLSText(Language.STRING_KEYS.FEBRUARY);
            monthNames[3] = Language.GetNLSText(Language.STRING_KEYS.MARCH);
            monthNames[4] = Language.GetNLSText(Language.STRING_KEYS.APRIL);
            monthNames[5] = Language.GetNLSText(Language.STRING_KEYS.MAY);
            monthNames[6] = Language.GetNLSText(Language.STRING_KEYS.JUNE);
            monthNames[7] = Language.GetNLSText(Language.STRING_KEYS.JULY);
            monthNames[8] = Language.GetNLSText(Language.STRING_KEYS.AUGUST);
            monthNames[9] = Language.GetNLSText(Language.STRING_KEYS.SEPTEMBER);
            monthNames[10] = Language.GetNLSText(Language.STRING_KEYS.OCTOBER);
            monthNames[11] = Language.GetNLSText(Language.STRING_KEYS.NOVEMBER);
            monthNames[12] = Language.GetNLSText(Language.STRING_KEYS.DECEMBER);
        }
        
        /// <summary>
        /// Shifts an HH:MM string by a random number of minutes. Any text up to the first space is
        /// dropped, so a day name before the time is lost in the result.
        /// </summary>
        public static string AdjustDisplayTime(string scheduledDepartureTime, short range)
        {
            if (scheduledDepartureTime == INVALID_TIME_HHMM)
            {
                return INVALID_TIME_HHMM;
            }

            int iIndex = scheduledDepartureTime.IndexOf(' ');
            if (iIndex > -1)
            {
                scheduledDepartureTime = scheduledDepartureTime.Substring(iIndex + 1);
            }

            // Hours come from the first two characters and minutes from index 3 on, so the time
            // must be zero-padded HH:MM.
            int minutes = Convert.ToInt32(scheduledDepartureTime.Substring(3));
            int hours = Convert.ToByte(scheduledDepartureTime.Substring(0, 2));
            
            // Next(|range|) yields 0..|range|-1 minutes, made negative when range is negative; a
            // range of 0 gives no shift.
            int sign = RandomNumbers.generator.Next(Math.Abs(range));
            if (range < 0)
                sign = -sign;
            // One hour carry is applied, and the hour wraps 23 to 0 and 0 to 23 without any day
            // change. Example: 23:58 with a draw of 3 gives 61 minutes, then 1 minute and hour 0,
            // shown as 00:01.
            minutes += sign;
            if (minutes > 59)
            {
                minutes -= 60;
                if (hours == 23)
                {
                    hours = 0;
                }
                else
                {
                    ++hours;
                }
            }
            else if (minutes < 0)
            {
                minutes += 60;
                if (hours == 0)
                {
                    hours = 23;
                }
                else
                {
                    --hours;
                }
            }

            string hoursPrefix = null; 
            if (hours < 10)
                hoursPrefix = "0";

            string minutesPrefix = null;
            if (minutes < 10)
                minutesPrefix = "0";

            string sTime = String.Format("{0}{1}:{2}{3}",
                hoursPrefix, hours, minutesPrefix, minutes);

            return sTime;
        }

        /// <summary>
        /// Adds an offset in minutes to a day time and rolls the day by one in either direction,
        /// wrapping sim day 6 to 0 and back. Example: day 6 at 1430 with offset +30 gives 1460, so
        /// 20 minutes on day 0.
        /// </summary>
        public static WEEK_DATA ToTimeZone(UInt16 zone1SimDays, UInt16 zone1DayMinutes, Int32 newZoneOffset)
        {
            WEEK_DATA week = new WEEK_DATA();

            Int32 tz2DayMinutes = zone1DayMinutes + newZoneOffset;
            if (tz2DayMinutes >= MINUTES_PER_DAY)
            {
                week.dayMinutes = (UInt16)(tz2DayMinutes - MINUTES_PER_DAY);
                week.simDays = (UInt16)(zone1SimDays + 1);
                if (week.simDays > DAYS_PER_WEEK - 1)
                    week.simDays = 0;
            }
            else if (tz2DayMinutes < 0)
            {
                week.dayMinutes = (UInt16)(tz2DayMinutes + MINUTES_PER_DAY);
                if (zone1SimDays == 0)
                    week.simDays = DAYS_PER_WEEK - 1;
                else
                    week.simDays = (UInt16)(zone1SimDays - 1);
            }
            else
            {
                week.dayMinutes = (UInt16)tz2DayMinutes;
                week.simDays = zone1SimDays;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("Converted zone 1 time {0}, day {1}, time zone offset {2}...",
                    zone1DayMinutes, zone1SimDays, newZoneOffset));
                TraceLog.Write(String.Format("...to zone 2 time {0}, day {1}.",
                    week.dayMinutes, week.simDays));
            }

            return week;
        }

        // ***************************    SIMULATOR INDEPENDETN CODE    ****************************

        public static Int32 ToDayMinutes(string display)
        {
            // "07:45" gives 7*60+45 = 465; tokens after the second are ignored.
            string[] tokens = display.Split(':');
            Int32 minutes = Convert.ToUInt16(tokens[0]) * MINUTES_PER_HOUR + Convert.ToUInt16(tokens[1]);
            return minutes;
        }

        /// <summary>
        /// Unsigned absolute difference, whichever argument is larger.
        /// </summary>
        public static UInt32 CalculateDifference(Int32 day1Time, UInt32 day2Time)
        {
            if (day1Time > day2Time)
                return (UInt32)(day1Time - day2Time);
            else
                return (UInt32)(day2Time - day1Time);
        }

        /// <summary>
        /// Forward distance in minutes from time 1 to time 2 within one week, with sim days 0..6.
        /// Both become week minutes (at most 6*1440+1439 = 10079, which fits UInt16), and the trace
        /// prints these week values rather than the inputs.
        /// </summary>
        public static UInt16 CalculateDifference(
                UInt16 time1Day, UInt16 time1Minutes, 
                UInt16 time2Day, UInt16 time2Minutes)
        {
            time1Minutes += (UInt16)(time1Day * 1440);
            time2Minutes += (UInt16)(time2Day * 1440);

            UInt16 difference;
            // Example: time 1 Saturday 23:00 is 10020 and time 2 Sunday 01:00 is 60. Since 60 <
            // 10020, the distance wraps to 10080 - 10020 + 60 = 120.
            if (time2Minutes >= time1Minutes)
            {
                difference = (UInt16)(time2Minutes - time1Minutes);
            }
            else
            {
                // From the next week circle around to the last packet in the week.
                difference = (UInt16)(10080 - time1Minutes + time2Minutes);
            }
            
            if(TraceLog.isActive)
                TraceLog.Write(String.Format("time1Day {0}, startTime {1}, time2Day {2}, futureTime {3}, difference {4}",
                    time1Day, time1Minutes, time2Day, time2Minutes, difference));

            return difference;
        }

        // Round trip clock calculation. Day2 time is greater than time 1. DaySeconds for both.
        public static UInt32 CalculateDifference(Int32 day1, Int32 day1Seconds, UInt16 day2, Int32 day2Seconds)
        {
            // Example: day 6 at 82800 gives 601200, and day 0 at 3600 gives 3600. Being smaller,
            // the second becomes 608400, so the result is 7200. Equal times give 0, not a full
            // week.
            day1Seconds += (day1 * SECONDS_PER_DAY);
            day2Seconds += (day2 * SECONDS_PER_DAY);
            if (day2Seconds < day1Seconds)
                day2Seconds += SECONDS_PER_WEEK;// One week around.

            Int32 difference = day2Seconds - day1Seconds;
            return (UInt32)difference;
        }

        // This is called when we are departed and waiting for an arrival time. It is also called when we are
        // waiting for a departure time so the departed day may be up to one week ago.
        public static Int32 CalculateDifference(UInt16 time1Day, Int32 time1Seconds, ref WEEK_CLOCK departureClock)
        {
            // Convert to minutes.
            UInt16 time1Minutes = (UInt16)(time1Seconds / SECONDS_PER_MINUTE);
            // Seconds are truncated to whole minutes first, so the result is always a multiple of
            // 60. A departure clock earlier in the week than time 1 counts forward around the
            // week.
            UInt16 time2Minutes = (UInt16)(departureClock.daySeconds / SECONDS_PER_MINUTE);
            UInt16 difference = CalculateDifference(time1Day, time1Minutes, departureClock.simDays, time2Minutes);
            return difference * SECONDS_PER_MINUTE;
        }

        /// <summary>
        /// Immutable pair of a day number and seconds into that day, used as input and output of
        /// the zone conversions.
        /// </summary>
        public struct DAY_AND_SECONDS
        {
            private Int32 _day;
            private Int32 _seconds;

            public Int32 day
            {
                get { return _day; }
            }

            public Int32 seconds
            {
                get { return _seconds; }
            }

            public DAY_AND_SECONDS(Int32 day, Int32 seconds)
            {
                _day = day;
                _seconds = seconds;
            }

			override public string ToString()
			{
				return String.Format("Day: {0}, Seconds: {1}", _day, _seconds);
			}
        }
        /// <summary>
        /// Adds the zone offset, given in minutes, to local seconds and moves the day by at most
        /// one. Positive offsets lie west of GMT, matching FormatTimeZone. Example: day 2 at 82800
        /// with offset 120 gives 90000, which becomes day 3 at 3600.
        /// </summary>
        public static DAY_AND_SECONDS ConvertLocalToZulu(ref DAY_AND_SECONDS timeL, Int16 timeZoneOffset)
        {            
            Int32 dayZ;
            Int32 daySecondsZ = timeL.seconds + (timeZoneOffset * 60);
            if (daySecondsZ < 0)
            {
                dayZ = DecrementDay(timeL.day);
                daySecondsZ += 86400;// Add 24 hours.
            }
            else if (daySecondsZ > 86400)
            {
                dayZ = IncrementDay(timeL.day);
                daySecondsZ -= 86400;// Subtract 24 hours.
            }
            else
            {
                dayZ = timeL.day;
            }
            
            DAY_AND_SECONDS zulu = new DAY_AND_SECONDS(dayZ, daySecondsZ);
            return zulu;
        }

        /// <summary>
        /// Reverses ConvertLocalToZulu by subtracting the offset. Example: Zulu day 0 at 1800 with
        /// offset 60 gives -1800, so local is day 6 at 84600.
        /// </summary>
        public static DAY_AND_SECONDS ConvertZuluToLocal(Int32 dayZ, Int32 daySecondsZ, Int32 timeZoneOffset)
        {
            Int32 dayL;
            Int32 daySecondsL = daySecondsZ - (timeZoneOffset * 60);
            if (daySecondsL < 0)
            {
                dayL = DecrementDay(dayZ);
                daySecondsL += 86400;// Add 24 hours.
            }
            else if (daySecondsL > 86400)
            {
                dayL = IncrementDay(dayZ);
                daySecondsL -= 86400;// Subtract 24 hours.
            }
            else
            {
                dayL = dayZ;
            }
            
            DAY_AND_SECONDS local = new DAY_AND_SECONDS(dayL, daySecondsL);
            
            return local;
        }

        /// <summary>
        /// A sim day is one higher than its plan day: sim 0 (Sunday) becomes plan 6 and sim 1
        /// (Monday) becomes plan 0.
        /// </summary>
        public static Int32 ConvertSimDayToPlanDay(Int32 simDay)
        {
            return DecrementDay(simDay);
        }
        
        /// <summary>
        /// Expects 0..6; only 0 wraps, so values outside that range are simply shifted.
        /// </summary>
        public static Int32 DecrementDay(Int32 day)
        {
            if (day == 0)
            {
                return 6;// Wrap around to Sunday (6).
            }

            return day - 1;// The next lower day.
        }
        
        public static Int32 ConvertPlanDayToSimDay(Int32 schedDay)
        {
            return IncrementDay(schedDay);
        }
        
        /// <summary>
        /// Expects 0..6; only 6 wraps, so 7 would become 8.
        /// </summary>
        public static Int32 IncrementDay(Int32 day)
        {
            if (day == 6)
            {
                return 0;// Wrap around to Sunday (0).
            }

            return day + 1;// The next higher day.
        }

        /// <summary>
        /// The offset is in minutes, and integer division keeps whole hours only: 300 gives GMT-5,
        /// 330 also gives GMT-5, -60 gives GMT+1 and 0 gives GMT+0.
        /// </summary>
        public static string FormatTimeZone(Int32 timeZone)
        {
            if (timeZone > 0)
            {
                return String.Format("GMT-{0}", timeZone / MINUTES_PER_HOUR);
            }
            return String.Format("GMT+{0}", -timeZone / MINUTES_PER_HOUR);
        }

        /// <summary>
        /// Values above 1440 are reduced modulo a day, and negatives are raised by one day: -30
        /// becomes 1410, shown as 23:30. Exactly 1440 is kept and shows as 24:00, the midnight end
        /// of the daily range.
        /// </summary>
        public static string ToDayDisplay(Int32 dayMinutes)
        {
            if (dayMinutes > MINUTES_PER_DAY)
            {
                dayMinutes = dayMinutes % MINUTES_PER_DAY;
            }
            if (dayMinutes < 0)
            {
                dayMinutes = (dayMinutes % MINUTES_PER_DAY) + MINUTES_PER_DAY;
            }

            string sHours;
            string sMinutes;

            Int32 hours = dayMinutes / 60;
            Int32 minutes = dayMinutes % 60;
            if (hours < 10)
            {
                sHours = String.Format("0{0}", hours);
            }
            else
            {
                sHours = hours.ToString();
            }

            if (minutes < 10)
            {
                sMinutes = String.Format("0{0}", minutes);
            }
            else
            {
                sMinutes = minutes.ToString();
            }
            
            return String.Format("{0}:{1}", sHours, sMinutes);
        }

        public static string ToDayDisplay(Int32 weekDay, Int32 dayMinutes)
        {
            // An out-of-range day number gives N/A text instead of throwing.
            if (weekDay < 0 || weekDay >= simDayNames.Length)
            {
                return String.Format("N/A: {0}", weekDay);
            }

            return String.Format("{0} {1}", simDayNames[weekDay], ToDayDisplay(dayMinutes));
        }

        /// <summary>
        /// Input is week minutes counted from plan day 0 (Monday). Example: 1500 is plan day 1 at
        /// 60 minutes, which is sim day 2, shown as the Tuesday name then 01:00.
        /// </summary>
        public static string ToWeekDisplay(UInt16 schedWeekMinutes)
        {
            Int32 schedDay = schedWeekMinutes / MINUTES_PER_DAY;
            Int32 dayMinutes = schedWeekMinutes % MINUTES_PER_DAY;
            schedDay = ConvertPlanDayToSimDay(schedDay);
            string display = String.Format("{0} {1}", simDayNames[schedDay], ToDayDisplay(dayMinutes));
            return display;
        }

        /// <summary>
        /// Moves an absolute time in seconds back by the given number of days. A negative
        /// difference is taken around the week, so -1 subtracts 6 days (518400 seconds).
        /// </summary>
        public static void AdjustToEarlier(Int32 dayDifference, ref UInt32 absTime)
        {
            if (dayDifference < 0)
            {
                dayDifference += DAYS_PER_WEEK;
            }

            absTime -= (UInt32)(dayDifference * SECONDS_PER_DAY);
        }

        // ***************************    SIMULATOR INDEPENDETN STRUCTURES    ****************************

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SIM_TIME
        {
            /// <summary>
            /// Sequential layout with 1-byte packing fixes field order with no padding, so
            /// reordering or resizing fields changes the binary layout.
            /// </summary>
            public Int32 localDaySeconds;
            public Int32 zuluDaySeconds;
            public UInt32 absoluteTime;
            public Int32 localSimDay;
            public UInt32 localMonthDay;
            public UInt32 localMonth;
            public UInt32 localYear;
            public Int32 zuluSimDay;
            public Int32 timeZoneOffset;

			/// <summary>
			/// localDaySeconds and timeZoneOffset are not part of this text.
			/// </summary>
			override public String ToString()
			{
				StringBuilder buffer = new StringBuilder();
				buffer.Append("ABS:");
				buffer.Append(absoluteTime);
				buffer.Append(", ZuluDay:");
				buffer.Append(zuluSimDay);
				buffer.Append(", ZuluSeconds:");
				buffer.Append(zuluDaySeconds);
				buffer.Append(", Day:");
				buffer.Append(localSimDay);
				buffer.Append(", DayOfMonth:");
				buffer.Append(localMonthDay);
				buffer.Append(", Month:");
				buffer.Append(localMonth);
				buffer.Append(", Year:");
				buffer.Append(localYear);
				return buffer.ToString();
			}
        }

        /// <summary>
        /// A normalized point in the week: a sim day, seconds into that day, and display text. The
        /// text is HH:MM, prefixed by the day name when the day differs from the current sim day.
        /// </summary>
        public struct WEEK_CLOCK
        {
            private string _display;
            private UInt16 _simDays;// 0..6
            private Int32 _daySeconds; // Day relative.

            public string display
            {
                get { return _display; }
            }

            public UInt16 simDays
            {
                get { return _simDays; }
            }

            public Int32 daySeconds
            {
                get { return _daySeconds; }
            }

            /// <summary>
            /// A simDays value above 6 marks the clock invalid, with maximum values and ??:?? text.
            /// Otherwise daySeconds may run before or past the given day and is folded into the
            /// correct day.
            /// </summary>
            public WEEK_CLOCK(Int32 simDays, Int32 daySeconds, Int32 currentSimDay)
            {
                // This is an invalid request. Set all values and exit.
                if (simDays > DAYS_PER_WEEK - 1)
                {
                    _simDays = ushort.MaxValue;
                    _daySeconds = Int32.MaxValue;
                    _display = INVALID_TIME_HHMM;
                    return;
                }

                if (daySeconds < 0)
                {
                    // Determine the number of days back we are.
                    Int32 howMany = (daySeconds / SECONDS_PER_DAY) - 1;
                    // Example: day 0 with -3600 gives howMany -1, so the day is (0-1+7)%7 = 6 and
                    // the seconds are -3600+86400 = 82800, which is Saturday 23:00.
                    this._simDays = (UInt16)((simDays + howMany + DAYS_PER_WEEK) % DAYS_PER_WEEK);
                    this._daySeconds = (daySeconds % SECONDS_PER_DAY) + SECONDS_PER_DAY;
                }
                else
                {
                    // Determine the number of days later we are.
                    Int32 howMany = daySeconds / SECONDS_PER_DAY;
                    // Example: day 6 with 90000 gives howMany 1, so the clock lands on day 0 at
                    // 3600 seconds.
                    this._simDays = (UInt16)((simDays + howMany) % DAYS_PER_WEEK);
                    this._daySeconds = daySeconds % SECONDS_PER_DAY;
                }
                
                // This will be the display we give back if it is the same day.
                this._display = FsTime.ToDayDisplay((UInt16)((this._daySeconds) / SECONDS_PER_MINUTE));

                // Add the day name at the front if it is a different day.
                if(this._simDays != currentSimDay)
                    this._display = String.Format("{0} {1}", simDayNames[this._simDays], this._display); 
            }

            // Weekly elapsed time is represented as zero (midnight Sunday) to 10080 (midnight Sunday)
            // We will allow it to count up or count down from one end to the other.
            public WEEK_CLOCK(Int32 fpWeekMinutes, Int32 currentSimDay)
            {
                // Drop into the proper range to compute the day.
                if (fpWeekMinutes < 0)
                {
                    // One week of wrap is applied in each direction. Example: -60 becomes 10020,
                    // which is plan day 6 at 1380 minutes, so sim day 0 at 23:00.
                    fpWeekMinutes += MINUTES_PER_WEEK;
                }
                else if (fpWeekMinutes >= MINUTES_PER_WEEK)
                {
                    fpWeekMinutes -= MINUTES_PER_WEEK;
                }

                // Get the corrected FlightPlan day.
                Int32 departedFpDays = fpWeekMinutes / MINUTES_PER_DAY;

                // The week minutes count plan days, so the day is shifted to sim numbering before
                // it is compared with currentSimDay and used to index simDayNames.
                this._simDays = (UInt16)FsTime.ConvertPlanDayToSimDay(departedFpDays);

                // Remove the day information.
                Int32 departureDayMinutes = fpWeekMinutes % MINUTES_PER_DAY;

                this._daySeconds = departureDayMinutes * SECONDS_PER_MINUTE;

                // This will be the display we give back if it is the same day.
                this._display = FsTime.ToDayDisplay(departureDayMinutes);

                // Add the day name at the front if it is a different day.
                if(this._simDays != currentSimDay)
                    this._display = String.Format("{0} {1}", simDayNames[this._simDays], this._display); 
            }

			override public string ToString()
			{
				return String.Format("WeekDays:{0}, DaySeconds:{1}, Display:{2}", _simDays, _daySeconds, _display);
			}
        }

        /// <summary>
        /// Mutable day and minute pair that ToTimeZone fills and returns.
        /// </summary>
        public struct WEEK_DATA
        {
            private UInt16 _simDays;// 0..6
            private UInt16 _dayMinutes; // Day relative.
            
            public UInt16 simDays
            {
                get { return _simDays; }
                set { _simDays = value; }
            }

            public UInt16 dayMinutes
            {
                get { return _dayMinutes; }
                set { _dayMinutes = value; }
            }
        }

        /// <summary>
        /// Pairs seconds within the day with an absolute seconds count.
        /// </summary>
        public struct SECONDS
        {
            public Int32 daySeconds;
            public UInt32 absSeconds;

			override public String ToString()
			{
				return String.Format("Day: {0}, Abs:{1}.", daySeconds, absSeconds);
			}
        }
    }
}
