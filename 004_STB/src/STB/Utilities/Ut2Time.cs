using System;
using STB.Messages;

namespace STB.Utilities
{
   /// <summary>
   /// A class related to UT2 times.
   /// </summary>
   public class Ut2Time
   {
      #region Week day names
      /// <summary>
      /// Index 0 is Monday here, unlike the Sunday-based simDayNames in FsTime. These names are
      /// read from the language table once, when the class is first used, not when LoadDateStrings
      /// runs.
      /// </summary>
      private static string[] daysOfTheWeek = new string[7] {Language.GetNLSText (Language.STRING_KEYS.MONDAY),
                                                            Language.GetNLSText (Language.STRING_KEYS.TUESDAY),
                                                            Language.GetNLSText (Language.STRING_KEYS.WEDNESDAY),
                                                            Language.GetNLSText (Language.STRING_KEYS.THURSDAY),
                                                            Language.GetNLSText (Language.STRING_KEYS.FRIDAY),
                                                            Language.GetNLSText (Language.STRING_KEYS.SATURDAY),
                                                            Language.GetNLSText (Language.STRING_KEYS.SUNDAY)};
      #endregion

      /// <summary>
      /// Add two weekly times
      /// </summary>
      public static UInt32 AddWeekMinutes(UInt32 time1, UInt32 time2)
      {
         UInt32 time = time1 + time2;
         // The sum of two in-range week times always wraps back into 0-10079, e.g. 10000 + 200
         // gives 120.
         if(time >= FsTime.MINUTES_PER_WEEK)
            time %= FsTime.MINUTES_PER_WEEK;
         
         return time;
      }

      /// <summary>
      /// Converts the daily time (in minutes after 0000 hrs) to a time string in the form "hh:mm".
      /// </summary>
      /// <param name="time">the time in specified in minutes</param>
      /// <returns>the converted string</returns>
      public static String ConvertDailyToString(int time)
      {
         int hours = time / FsTime.MINUTES_PER_HOUR;
         int mins = time % FsTime.MINUTES_PER_HOUR;

         string hrsSep = null;
         // Appending to null gives "0", the same result as plain assignment.
         if (hours < 10)
            hrsSep += "0";

         string minSep = null;
         if (mins < 10)
            minSep = "0";
         
         return String.Format("{0}{1}:{2}{3}", hrsSep, hours, minSep, mins);
      }
      
      /// <summary>
      /// Converts the weekly time (in minutes after Saturday 0000 Zulu hrs) to a time string in the form "ddd hh:mm".
      /// </summary>
      /// <param name="time">the time in minutes</param>
      /// <returns>the converted string</returns>
      public static String ConvertWeeklyToString(int time)
      {
         // The input must be below 10080, or the day index passes Sunday and throws.
         int day = time / FsTime.MINUTES_PER_DAY;
         
         // get the daily time string for the remaining minutes
         String dailyTime = ConvertDailyToString(time % FsTime.MINUTES_PER_DAY);
         return String.Format("{0} {1}", daysOfTheWeek[day],dailyTime);
      }

   }
}
