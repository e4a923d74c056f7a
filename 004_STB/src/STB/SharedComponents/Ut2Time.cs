/*
 * Adds and formats UT2 week times given in minutes. Unlike FsTime, its day table starts on Monday
 * at index 0, so week minute 0 is Monday 00:00. The names are read through Language when the type
 * is first used, so language text must be available by then.
 */
using System;

namespace STB.SharedComponents
{
    public class Ut2Time
    {
        private static string[] daysOfTheWeek = new string[]
        {
              Language.GetNLSText(Language.STRING_KEYS.MONDAY)
            , Language.GetNLSText(Language.STRING_KEYS.TUESDAY)
            , Language.GetNLSText(Language.STRING_KEYS.WEDNESDAY)
            , Language.GetNLSText(Language.STRING_KEYS.THURSDAY)
            , Language.GetNLSText(Language.STRING_KEYS.FRIDAY)
            , Language.GetNLSText(Language.STRING_KEYS.SATURDAY)
            , Language.GetNLSText(Language.STRING_KEYS.SUNDAY)
        };

        /// <summary>
        /// Sums two week times and wraps at 10080: 10000 + 200 gives 120.
        /// </summary>
        public static UInt32 AddWeekMinutes(UInt32 time1, UInt32 time2)
        {
            UInt32 newWeekMinutes = time1 + time2;
            if (newWeekMinutes >= FsTime.MINUTES_PER_WEEK)
                newWeekMinutes %= FsTime.MINUTES_PER_WEEK;
            return newWeekMinutes;
        }        
        
        /// <summary>
        /// Turns minutes into zero-padded HH:MM: 75 gives 01:15. Nothing wraps, so callers pass
        /// 0..1439.
        /// </summary>
        public static string ConvertDailyToString(Int32 time)
        {
            Int32 hours = time / 60;
            Int32 minutes = time % 60;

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
        /// Expects 0..10079: 1500 is day 1 (Tuesday) at 60 minutes, giving the Tuesday name then
        /// 01:00.
        /// </summary>
        public static string ConvertWeeklyToString(Int32 time)
        {
            Int32 day = time/1440;
            Int32 restOfTime = time % 1440;
            string daily = ConvertDailyToString(restOfTime);
            string weekly = String.Format("{0} {1}", daysOfTheWeek[day], daily);
            return weekly;
        }
    }
}
