/*
 * Static helpers for simulator week times, which appear in several forms: sim day indexes 0-6 that
 * select from simDayNames (Sunday at 0 after LoadDateStrings), plan days that run one day behind
 * sim days, seconds or minutes past midnight, and minutes into the week. Conversions add or
 * subtract offsets and wrap once across a day or week boundary; the nested structs carry the
 * results. LoadDateStrings must run before the display methods, since the name tables hold nulls
 * until then.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using STB.Messages;

namespace STB.Utilities
{
   [Serializable()]
   public sealed class FsTime
   {
      // General time constants
      public const ushort SECONDS_PER_MINUTE = 60;
      public const ushort MINUTES_PER_HOUR = 60;
      public const ushort SECONDS_PER_HOUR = 3600;
      public const int    SECONDS_PER_DAY = 86400;
      public const int    SECONDS_PER_WEEK = 604800;
      public const ushort MINUTES_PER_DAY = 1440;
      public const ushort MINUTES_PER_WEEK = 10080;
      public const ushort DAYS_PER_WEEK = 7;

      /// <summary>
      /// The marker text is passed through unchanged by AdjustDisplayTime, and WEEK_CLOCK sets both
      /// markers for days above 6.
      /// </summary>
      public const string INVALID_TIME_HHMM = "??:??";
      public const ushort INVALID_TIME_DAY_OF_THE_WEEK = 0xffff;

      /// <summary>
      /// Fills the shared name tables from the language text; day slot 0 holds Sunday, and month
      /// slot 0 stays unset so months index 1-12.
      /// </summary>
      public static void LoadDateStrings ()
      {
         simDayNames[0] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.SUNDAY);
         simDayNames[1] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.MONDAY);
         simDayNames[2] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.TUESDAY);
         simDayNames[3] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.WEDNESDAY);
         simDayNames[4] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.THURSDAY);
         simDayNames[5] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.FRIDAY);
         simDayNames[6] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.SATURDAY);

         monthNames[1 ] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.JANUARY);
         monthNames[2 ] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.FEBRUARY);
         monthNames[3 ] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.MARCH);
         monthNames[4 ] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.APRIL);
         monthNames[5 ] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.MAY);
         monthNames[6 ] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.JUNE);
         monthNames[7 ] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.JULY);
         monthNames[8 ] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.AUGUST);
         monthNames[9 ] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.SEPTEMBER);
         monthNames[10] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.OCTOBER);
         monthNames[11] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.NOVEMBER);
         monthNames[12] = Messages.Language.GetNLSText (Messages.Language.STRING_KEYS.DECEMBER);
      }

      /// <summary>
      /// Takes "hh:mm", optionally preceded by a word and a space that is dropped from the output,
      /// and reads minutes from index 3 and hours from the first two characters. It then adds a
      /// random shift bounded by range, negated when range is negative, and applies at most one
      /// hour carry or borrow (23 wraps to 0, 0 to 23). Example: "Fri 23:55" shifted by 10 gives 65
      /// minutes, so 5 minutes in hour 0, returning "00:05".
      /// </summary>
      public static string AdjustDisplayTime (string scheduledDepartureTime, short range)
      {
         if (scheduledDepartureTime == INVALID_TIME_HHMM)
            return INVALID_TIME_HHMM;

         // scheduled departure time may include day of week (Eg: "09:00" versus "Fri 09:00")
         int pos = scheduledDepartureTime.IndexOf (' ');
         if (pos > -1)
            scheduledDepartureTime = scheduledDepartureTime.Substring (pos + 1);

         int displayTimeMinutes = Convert.ToInt32 (scheduledDepartureTime.Substring (3));
         int displayTimeHours = Convert.ToByte (scheduledDepartureTime.Substring (0, 2));

         int adjust = RandomNumbers.generator.Next ((int) Math.Abs (range));
         if (range < 0)
            adjust = 0 - adjust;

         displayTimeMinutes += adjust;

         if (displayTimeMinutes > 59) {
            displayTimeMinutes -= SECONDS_PER_MINUTE;
            if (displayTimeHours == 23)
               displayTimeHours = 0;
            else
               displayTimeHours++;
         } else if (displayTimeMinutes < 0) {
            displayTimeMinutes += SECONDS_PER_MINUTE;
            if (displayTimeHours == 0)
               displayTimeHours = 23;
            else
               displayTimeHours--;
         }

         string adjustHoursSeperator = null;
         if (displayTimeHours < 10)
            adjustHoursSeperator = "0";
         string adjustMinutesSeperator = null;
         if (displayTimeMinutes < 10)
            adjustMinutesSeperator = "0";
         return string.Format ("{0}{1}:{2}{3}", adjustHoursSeperator, displayTimeHours, adjustMinutesSeperator, displayTimeMinutes);
      }

      /// <summary>
      /// Moves a day-minutes time by an offset in minutes, shifting at most one day and wrapping
      /// between day 6 and day 0. Example: day 6 at 1430 with offset 30 gives 1460, so 20 minutes
      /// on day 0; day 0 at 10 with offset -30 gives 1430 on day 6.
      /// </summary>
      public static WEEK_DATA ToTimeZone(ushort zone1SimDays, ushort zone1DayMinutes, int newZoneOffset)
      {
         WEEK_DATA result = new WEEK_DATA();

         int newDayMinutes = zone1DayMinutes + newZoneOffset;
         if (newDayMinutes >= MINUTES_PER_DAY)
         {
            result.dayMinutes = (ushort)(newDayMinutes - MINUTES_PER_DAY);
            result.simDays = (ushort)(zone1SimDays + 1);
            if (result.simDays > DAYS_PER_WEEK - 1)
               result.simDays = 0;
         }
         else if (newDayMinutes < 0)
         {
            result.dayMinutes = (ushort)(newDayMinutes + MINUTES_PER_DAY);
            if (zone1SimDays == 0)
               result.simDays = DAYS_PER_WEEK - 1;
            else
               result.simDays = (ushort)(zone1SimDays - 1);
         }
         else
         {
            result.dayMinutes = (ushort)newDayMinutes;
            result.simDays = zone1SimDays;
         }

         if (TraceLog.isActive)
         {
            TraceLog.Write(string.Format("Converted zone 1 time {0}, day {1}, time zone offset {2}...",
                                         zone1DayMinutes, zone1SimDays, newZoneOffset));
            TraceLog.Write(string.Format("...to zone 2 time {0}, day {1}.",
                                         result.dayMinutes, result.simDays));
         } 
         return (result);
      }

      /// <summary>
      /// Convert a "hh:mm" string to a day time in minutes.
      /// </summary>
      /// <param name="display">Day time (hh:mm)</param>
      /// <returns>(int) Minutes past midnight</returns>
      public static int ToDayMinutes(string display)
      {
         // Example: "07:30" gives 7 * 60 + 30 = 450; a string without a colon makes tuple[1] throw
         // IndexOutOfRangeException.
         string[] tuple = display.Split(new char [] {':'});
         return Convert.ToUInt16(tuple[0]) * MINUTES_PER_HOUR + Convert.ToUInt16(tuple[1]);
      }

      /// <summary>
      /// Returns the absolute gap between the two values. The int and uint are compared as long, so
      /// a negative day1Time still counts as smaller. Example: 100 and 40 give 60 in either order.
      /// </summary>
      public static uint CalculateDifference(int day1Time, uint day2Time)
      {
         if (day1Time > day2Time)
            return (uint)(day1Time - day2Time);
         return (uint)((int)day2Time - day1Time);
      }

      /// <summary>
      /// Returns minutes from time 1 forward to time 2, wrapping into the next week. Example: day 6
      /// 23:00 (10020) to day 0 01:00 (60) gives 10080 - 10020 + 60 = 120.
      /// </summary>
      public static ushort CalculateDifference(ushort time1Day, ushort time1Minutes,
                                              ushort time2Day, ushort time2Minutes)
      {
         // Both times become minutes into the week; with days 0-6 and minutes below 1440 the
         // largest value, 10079, fits a ushort. From here on the parameters hold week minutes,
         // which is what the trace line records.
         time1Minutes += (ushort)(time1Day * MINUTES_PER_DAY);
         time2Minutes += (ushort)(time2Day * MINUTES_PER_DAY);

         ushort timeDifference;
         if (time2Minutes >= time1Minutes)
            timeDifference = (ushort)(time2Minutes - time1Minutes);
         else
            timeDifference = (ushort)(MINUTES_PER_WEEK - time1Minutes+ time2Minutes);

         if (TraceLog.isActive)
         {
            TraceLog.Write(string.Format("time1Day {0}, startTime {1}, time2Day {2}, futureTime {3}, " +
                                         "difference {4}",
                                         time1Day, time1Minutes, time2Day, time2Minutes, timeDifference));
         }
         
         return (timeDifference);
      }

      /// <summary>
      /// Each time becomes seconds into the week, and a second time that is earlier is taken to
      /// fall in the next week. Example: day 5 to day 1, both at 0 seconds, gives 86400 - 432000 =
      /// -345600, plus 604800 = 259200, which is three days. Equal times give 0.
      /// </summary>
      public static uint CalculateDifference(int day1, int day1Seconds, ushort day2, int day2Seconds)
      {
         day1Seconds += day1 * FsTime.SECONDS_PER_DAY;
         day2Seconds += day2 * FsTime.SECONDS_PER_DAY;

         // next week?
         if (day2Seconds < day1Seconds)
            day2Seconds += FsTime.SECONDS_PER_WEEK;

         return (uint)(day2Seconds - day1Seconds);
      }

      /// <summary>
      /// Determine the differeence between two times specifies in seconds since midnight.
      /// </summary>
      /// <param name="time1Day">First time - sim day of the week (0-6).</param>
      /// <param name="time1Seconds">First time - seconds since midnight.</param>
      /// <param name="departureClock">Second time - departure time specified by departure clock.</param>
      /// <returns>Time difference in seconds.</returns>
      public static int CalculateDifference(ushort time1Day, int time1Seconds, ref WEEK_CLOCK departureClock)
      {
         // Both times are cut to whole minutes before the ushort overload runs, so seconds within
         // a minute are dropped and the result is a multiple of 60.
         ushort time1Minutes = (ushort) (time1Seconds / SECONDS_PER_MINUTE);
         ushort time2Minutes = (ushort) (departureClock.daySeconds / SECONDS_PER_MINUTE);
         return CalculateDifference (time1Day, time1Minutes,
                                     departureClock.simDays, time2Minutes)  * SECONDS_PER_MINUTE;
      }


      /// <summary>
      /// The offset is multiplied by 60, so it is taken as minutes, and added to the local seconds;
      /// the day then moves at most one step. Example: day 0 at 3600 with offset -120 gives 3600 -
      /// 7200 = -3600, so the result is day 6 at 82800.
      /// </summary>
      public static DAY_AND_SECONDS ConvertLocalToZulu(ref DAY_AND_SECONDS timeL, short timeZoneOffset)
      {
         int day;
         int daySeconds = timeL.seconds + (timeZoneOffset * MINUTES_PER_HOUR);
         if (daySeconds < 0)  
         {
            day = DecrementDay(timeL.day);
            daySeconds += SECONDS_PER_DAY;
         }
         else if (daySeconds > SECONDS_PER_DAY)
         {
            day = IncrementDay(timeL.day);
            daySeconds -= SECONDS_PER_DAY;
         }
         else
            day = timeL.day;

         return new DAY_AND_SECONDS(day, daySeconds);
      }
      
      /// <summary>
      /// Mirrors ConvertLocalToZulu by subtracting the scaled offset. Example: day 3 at 1000 with
      /// offset 300 gives 1000 - 18000 = -17000, so the result is day 2 at 69400.
      /// </summary>
      public static DAY_AND_SECONDS ConvertZuluToLocal(int dayZ, int daySecondsZ, int timeZoneOffset)
      {
         int dayL;
         int daySecondsL = daySecondsZ - (timeZoneOffset * MINUTES_PER_HOUR);
         if (daySecondsL < 0)  
         {
            dayL = DecrementDay(dayZ);
            daySecondsL += SECONDS_PER_DAY;
         }
         else if (daySecondsL > SECONDS_PER_DAY)
         {
            dayL = IncrementDay(dayZ);
            daySecondsL -= SECONDS_PER_DAY;
         }
         else
            dayL = dayZ;

         return new DAY_AND_SECONDS(dayL, daySecondsL);
      }
      
      /// <summary>
      /// Plan day 0 is sim day 1; this method and ConvertPlanDayToSimDay undo each other for values
      /// 0-6.
      /// </summary>
      public static int ConvertSimDayToPlanDay(int simDay)
      {
         return DecrementDay (simDay);
      }

      public static int DecrementDay(int day)
      {
         if (day == 0)
            return DAYS_PER_WEEK - 1;
         return day - 1;
      }

      public static int ConvertPlanDayToSimDay (int schedDay)
      {
         return IncrementDay (schedDay);
      }

      public static int IncrementDay(int day)
      {
         if (day == DAYS_PER_WEEK - 1)
            return 0;
         return day + 1;
      }

      /// <summary>
      /// Format the time zone as used by the weather enabler control.
      /// The time zone's sign(Eg: GMT+ 3) is for in the opposite sense to 
      /// the value stored by FSX (Eg: lParmaIn +180).
      /// </summary>
      /// <param name="timeZone">The time zone returned by FSX.</param>
      /// <returns>Formatted time zone (Eg: GMT-3).</returns>
      public static string FormatTimeZone(int timeZone)
      {
         // Shows whole hours only: 180 gives "GMT-3", -330 gives "GMT+5" because integer division
         // drops the 30 minutes, and 0 gives "GMT+0".
         if (timeZone > 0)
            return string.Format ("GMT-{0}", timeZone / FsTime.MINUTES_PER_HOUR);
         else
            return string.Format ("GMT+{0}", (-timeZone) / FsTime.MINUTES_PER_HOUR);
      }

      public static string ToDayDisplay(int dayMinutes)
      {
         // Values over a day are reduced modulo 1440, and negatives are lifted into range, so -30
         // becomes 1410 and prints "23:30"; both fields are zero-padded to two digits.
         if (dayMinutes > MINUTES_PER_DAY)
            dayMinutes = dayMinutes % MINUTES_PER_DAY;

         if (dayMinutes < 0)
            dayMinutes = (dayMinutes % MINUTES_PER_DAY) + MINUTES_PER_DAY;

         int hours = dayMinutes / FsTime.MINUTES_PER_HOUR;
         int minutes = (dayMinutes % FsTime.MINUTES_PER_HOUR);

         string hoursSeperator;
         if (hours < 10)
            hoursSeperator = string.Format ("0{0}", hours);
         else
            hoursSeperator = hours.ToString();

         string minutesSeperator;
         if (minutes < 10)
            minutesSeperator = string.Format ("0{0}", minutes);
         else
            minutesSeperator = minutes.ToString();

         return string.Format ("{0}:{1}", hoursSeperator, minutesSeperator);
      }

      public static string ToDayDisplay(int weekDay, int dayMinutes)
      {
         // An out-of-range day index produces "N/A: " and the index rather than throwing.
         if (weekDay < 0 || weekDay >= simDayNames.Length)
            return string.Format ("N/A: {0}", weekDay);
         return string.Format ("{0} {1}", simDayNames[weekDay], ToDayDisplay (dayMinutes));
      }

      /// <summary>
      /// Splits week minutes into a plan day and day minutes, then names the sim day. Example: 1500
      /// gives plan day 1 with 60 minutes, which is sim day 2 followed by "01:00". Inputs from 0 to
      /// 10079 map to plan days 0-6.
      /// </summary>
      public static string ToWeekDisplay (ushort schedWeekMinutes)
      {
         int weekDay = schedWeekMinutes / MINUTES_PER_DAY;
         int dayMinutes = schedWeekMinutes % MINUTES_PER_DAY;
         weekDay = ConvertPlanDayToSimDay (weekDay);
         return string.Format ("{0} {1}", simDayNames[weekDay], ToDayDisplay (dayMinutes));
      }

      /// <summary>
      /// A negative day difference is read as that many days short of a week. Example: -2 becomes
      /// 5, so 432000 seconds are taken off absTime.
      /// </summary>
      public static void AdjustToEarlier (int dayDifference, ref uint absTime)
      {
         // correction for how difference between days is determined
         if (dayDifference < 0)
            dayDifference += DAYS_PER_WEEK;
         
         absTime = (uint)(absTime - (dayDifference * SECONDS_PER_DAY));
      }

      // Sim Days of the week
      public static string[] simDayNames = new string[7];
      // Month of the year
      public static string[] monthNames = new string[13];

      /// <summary>
      /// Sequential layout with Pack = 1 fixes the field order and removes padding, so these nine
      /// 4-byte fields marshal as one 36-byte block.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, Pack = 1)]
      public struct SIM_TIME
      {
         public int    localDaySeconds;
         public int    zuluDaySeconds;
         public uint   absoluteTime;
         public int    localSimDay;
         public uint   localMonthDay;
         public uint   localMonth;
         public uint   localYear;
         public int    zuluSimDay;
         public int    timeZoneOffset;

         /// <summary>
         /// Create a text version of the sim time information.
         /// </summary>
         /// <returns>(string) Sim time information.</returns>
         public override string ToString()
         {
            StringBuilder timeDetail = new StringBuilder();
            timeDetail.Append("ABS:");
            timeDetail.Append(this.absoluteTime);
            timeDetail.Append(", ZuluDay:");
            timeDetail.Append(this.zuluSimDay);
            timeDetail.Append(", ZuluSeconds:");
            timeDetail.Append(this.zuluDaySeconds);
            timeDetail.Append(", Day:");
            timeDetail.Append(this.localSimDay);
            timeDetail.Append(", DayOfMonth:");
            timeDetail.Append(this.localMonthDay);
            timeDetail.Append(", Month:");
            timeDetail.Append(this.localMonth);
            timeDetail.Append(", Year:");
            timeDetail.Append(this.localYear);
            return timeDetail.ToString();
         }
      }

      public struct DAY_AND_SECONDS
      {
         private int _day;
         public int day
         {
            get { return (_day); }
         }

         private int _seconds;
         public int seconds
         {
            get { return (_seconds); }
         }

         public DAY_AND_SECONDS(int day, int seconds)
         {
            _day = day;
            _seconds = seconds;
         }

         public override string ToString()
         {
            return (string.Format("Day: {0}, Seconds: {1}", _day, _seconds));
         }
      }

      public struct WEEK_DATA
      {
         private ushort _simDays;
         public ushort simDays
         {
            get { return (_simDays); }
            set { _simDays = value; }
         }

         private ushort _dayMinutes;
         public ushort dayMinutes
         {
            get { return (_dayMinutes); }
            set { _dayMinutes = value; }
         }
      }

      /// <summary>
      /// Encapsulate the conversions between different representations of a week day time-of-day
      /// to account for: departure times past midnight, the week wrapping, FPs stored as
      /// either minutes past Saturday (0 - 10080) or week day and minutes past midnight (0-6, 0-1440)
      /// depending on the FP creator, etc.
      /// </summary>
      public struct WEEK_CLOCK
      {
         private string _display;
         public string display
         {
            get { return (_display); }
         }

         private ushort _simDays;
         public ushort simDays
         {
            get { return _simDays; }
         }

         private int _daySeconds;
         public int daySeconds
         {
            get { return _daySeconds; }
         }

         /// <summary>
         /// Normalises a day plus a seconds value that may run past midnight in either direction. A
         /// day above 6 yields the invalid markers, with seconds set to Int32.MaxValue.
         /// </summary>
         public WEEK_CLOCK(int simDays, int daySeconds, int currentSimDay)
         {
            if (simDays > DAYS_PER_WEEK - 1)
            {
               // catch departures too far in the future
               _simDays = INVALID_TIME_DAY_OF_THE_WEEK;
               _daySeconds = Int32.MaxValue;
               _display = INVALID_TIME_HHMM;
            }
            else
            {
               if (daySeconds < 0)
               {
                  // Negative seconds borrow days: day 2 with -3600 gives daysOffset -1, day (2 - 1
                  // + 7) % 7 = 1 and seconds -3600 + 86400 = 82800, which is 23:00 the day before.
                  int daysOffset = (daySeconds / SECONDS_PER_DAY) - 1;
                  _simDays = (ushort) ((simDays + daysOffset + DAYS_PER_WEEK) % DAYS_PER_WEEK);
                  _daySeconds = (daySeconds % SECONDS_PER_DAY) + SECONDS_PER_DAY;
               }
               else
               {
                  // Positive seconds carry whole days: day 6 with 90000 gives daysOffset 1, day 7
                  // % 7 = 0 and 3600 seconds.
                  int daysOffset = (daySeconds / SECONDS_PER_DAY);
                  _simDays = (ushort) ((simDays + daysOffset) % DAYS_PER_WEEK);
                  _daySeconds = (daySeconds % SECONDS_PER_DAY);
               }

               _display = ToDayDisplay ((ushort) (_daySeconds / FsTime.SECONDS_PER_MINUTE));

               // The day name is prefixed only when the result falls on a day other than
               // currentSimDay.
               if (_simDays != currentSimDay)
                  _display = string.Format ("{0} {1}", FsTime.simDayNames[_simDays], _display);
            }
         }

         /// <summary>
         /// Create a clock for a flight plan with a value of minutes from Satuday midnight.
         /// </summary>
         /// <param name="fpWeekMinutes">Minutes with range 0-10080.  FPs created by some versions of FPG may have
         /// a range of 0-24*60(1440) with FP.departure_day specifying the week day.  This ctor cannot be used in
         /// this case.</param>
         /// <param name="currentSimDay">The current day opf the week.</param>
         public WEEK_CLOCK(int fpWeekMinutes, int currentSimDay)
         {
            // Only one week of wrap is applied either way. A value of exactly 10080 wraps to 0.
            if (fpWeekMinutes < 0) // planned at the end of the week, e.g., in FP file, Sat 23:59:59 == -0:00:01
               fpWeekMinutes += MINUTES_PER_WEEK;
            else if (fpWeekMinutes >= MINUTES_PER_WEEK)
               fpWeekMinutes -= MINUTES_PER_WEEK;  // departure after saturday midnight was actually planned for the following week
            // Example: 1500 gives plan day 1, sim day 2, 60 minutes, 3600 seconds and "01:00"; -1
            // first becomes 10079, giving plan day 6, sim day 0, 1439 minutes and "23:59".
            int weekPlanDay = fpWeekMinutes / MINUTES_PER_DAY;
            _simDays = (ushort)FsTime.ConvertPlanDayToSimDay(weekPlanDay);
            int dayMinutes = fpWeekMinutes % MINUTES_PER_DAY;
            _daySeconds = dayMinutes * SECONDS_PER_MINUTE;
            _display = FsTime.ToDayDisplay(dayMinutes);
            if (_simDays != currentSimDay)
               _display = string.Format ("{0} {1}", FsTime.simDayNames[_simDays], _display);
         }

         public override string ToString()
         {
            return (string.Format("WeekDays:{0}, DaySeconds:{1}, Display:{2}", _simDays, _daySeconds, _display));
         }
      }

      public struct SECONDS
      {
         public Int32 daySeconds;
         public UInt32 absSeconds;

         public override string ToString()
         {
            return (string.Format("Day: {0}, Abs:{1}.", daySeconds, absSeconds));
         }
      }
   }
}
