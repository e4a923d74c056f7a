using System;

namespace STB.Utilities
{
    /// <summary>
    /// Represents the time fraction of a repeat cycle as used by FS scripted aircraft and ground points.
    /// 
    /// The input scale time is a fraction of the end of the time window, not of the window itself.
    /// DateTime and TimeSpan structures are not useful because there is no date information.
    /// </summary>
    [Serializable]
    public class FsScaledTime
    {
        /// <summary>
        /// Cast from the instruction file byte without checking, and the order of these values must
        /// stay in step with PERIOD_LENGTH and PERIODS_PER_DAY.
        /// </summary>
        public enum REPEAT_PERIOD : byte
        {
            ONE_HOUR,
            TWO_HOURS,
            FOUR_HOURS,
            SIX_HOURS,
            EIGHT_HOURS,
            TWELVE_HOURS,
            ONE_DAY,
            ONE_WEEK,
            /// <summary>
            /// NO_VALUE has no entry in PERIOD_LENGTH, so ToDisplay and ToStbScaleValue go out of
            /// range for it.
            /// </summary>
            NO_VALUE    // Needed for traffic edit, where it is not in a selected traffic
        }

        // The total number of minutes for each value in the repeat period
        public static UInt16[] PERIOD_LENGTH = {60, 120, 240, 360, 480, 720, 1440, 10080};

        // Number of times per day the period timer gets triggered.
        // This is used for to index into the array above in order to set the next repeat time
        //   so it is aligned on a day.
        public static byte[] PERIODS_PER_DAY = { 24, 12, 6, 4, 3, 2, 1, 1 };

        /// <summary>
        /// Scale values count in these units: a fraction of 8192 for FS9 traffic and of 65536
        /// otherwise.
        /// </summary>
        const uint FS9_PERIOD_UNITS = 8192;
        const uint FSX_PERIOD_UNITS = 65536;

        private UInt16 _scaleValue;
        private REPEAT_PERIOD _repeatPeriod;

        private UInt32 _periodUnits;

        /// <summary>
        /// Constructor for FS Scaled Time using the values from the original instruction file.
        /// </summary>
        public FsScaledTime(byte repeatPeriod, UInt16 scaleValue, bool isFs9Traffic)
        {
            _scaleValue = scaleValue;
            _repeatPeriod = (REPEAT_PERIOD)repeatPeriod;

            if (isFs9Traffic)
            {
                _periodUnits = FS9_PERIOD_UNITS;
            }
            else
            {
                _periodUnits = FSX_PERIOD_UNITS;
            }
        }

        public string ToDisplay()
        {
            // Example: TWO_HOURS with scale 4096 in FS9 units gives 120 * 4096 / 8192 = 60
            // minutes. The value is truncated, not rounded.
            int rawMinutes = (int)(PERIOD_LENGTH[(byte)_repeatPeriod] * _scaleValue / (double)_periodUnits);

            string display = null;

            // A weekly period can run past one day, so the result is split into a day index and
            // the minutes within that day.
            if (_repeatPeriod == REPEAT_PERIOD.ONE_WEEK)
            {
                int simDay = FsTime.ConvertPlanDayToSimDay(rawMinutes / FsTime.MINUTES_PER_DAY);
                rawMinutes = rawMinutes % FsTime.MINUTES_PER_DAY;
                display = string.Format("{0} {1}", FsTime.simDayNames[simDay], FsTime.ToDayDisplay(rawMinutes));
            }
            else
            {
                display = FsTime.ToDayDisplay(rawMinutes);
            }

            return display;
        }

        public override string ToString()
        {
            return string.Format("Fraction:{0}, Repeat:{1}", _scaleValue, _repeatPeriod);
        }

        public UInt16 TimeFraction
        {
            get { return _scaleValue; }
        }

        public REPEAT_PERIOD RepeatPeriod
        {
            get { return _repeatPeriod; }
        }


        /// <summary>
        /// Returns a Scale Time as used by STB.
        /// 
        /// The time fraction field of this structure is the value in minutes that the event occurs.
        /// This can be slightly different from the time the FS traffic scheduler will schedule the
        /// event because we loose fractional parts of the minute (because of truncation).
        /// </summary>
        public UInt16 ToStbScaleValue()
        {
            // Integer arithmetic truncates the minutes. The largest product, 10080 * 65535, still
            // fits in a uint, and the result is always below the period length, so ToUInt16 cannot
            // overflow.
            return System.Convert.ToUInt16(PERIOD_LENGTH[(byte)_repeatPeriod] * _scaleValue / _periodUnits);
        }
    }
}
