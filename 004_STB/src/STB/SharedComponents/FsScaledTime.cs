using System;

namespace STB.SharedComponents
{
    /// <summary>
    /// Genric Current and Scaled time for AI flights.
    /// </summary>
    /// <remarks>
    /// <para>Either FS9 or FSX. FS9 can have scaled time repetition
    /// periods of one hour, two hours, four hours, six and eight hours
    /// and one day.  FSX can have, in addition, 12 hours and oe week.</para>
    /// </remarks>
    [Serializable]
    public class FsScaledTime
    {
        /// <summary>
        /// Repeat period length in minutes for each of the 8 
        /// t/offset scenario repeat periods.
        /// </summary>
        /// <remarks>Indexed by enum FS_SCALED_TIME_REPEAT_PERIOD.</remarks>
        static public UInt16[] PERIOD_LENGTH = { 60, 120, 240, 360, 480, 720, 1440, 10080 };

        /// <summary>
        /// Number of repeat periods in one day, indexed like PERIOD_LENGTH; the week period also
        /// gives 1.
        /// </summary>
        static public byte[] PERIODS_PER_DAY = { 24, 12, 6, 4, 3, 2, 1, 1 };

        #region Constants

		public enum REPEAT_PERIOD : byte
		{
			ONE_HOUR = 0,
			TWO_HOURS = 1,
			FOUR_HOURS = 2,
			SIX_HOURS = 3,
			EIGHT_HOURS = 4,
			TWELVE_HOURS = 5,	// start_24
			ONE_DAY = 6, // start_25
			ONE_WEEK = 7, // start_31
			NO_VALUE = 8
		};
		/// <summary>
		/// A full repeat period is 8192 units for FS9 traffic and 65536 for FSX, so the scale value
		/// is a fraction of the period in these units.
		/// </summary>
		private const UInt32 FS9_PERIOD_UNITS = 8192;
		private const UInt32 FSX_PERIOD_UNITS = 65536;
		#endregion

		#region Fields

		private UInt16 _scaleValue;
		private REPEAT_PERIOD _repeatPeriod;
		private UInt32 _periodUnits;
		#endregion

        #region Properties

        public UInt16 TimeFraction
        {
            get { return _scaleValue; }
        }

        public REPEAT_PERIOD RepeatPeriod
        {
            get { return _repeatPeriod; }
        }
        #endregion

        #region Construction & Serialisation

        /// <summary>
        /// Create a simulation timescale time from 4 bytes contained in the first
        /// AI flight status message each second.
        /// </summary>
        /// <param name="repeatPeriod">Byte list index at value 32 in each flight status message.</param>
        /// <param name="scaleValue">2 bytes at indexes 35 and 36 in each flight status message.</param>
        public FsScaledTime(byte repeatPeriod, UInt16 scaleValue, bool isFs9Traffic)
        {
			_scaleValue = scaleValue;
			// The byte is cast without a range check; values above 8 give an enum with no name,
			// and later lookups treat 8 or above as having no period length.
			_repeatPeriod = (REPEAT_PERIOD)repeatPeriod;
			if(isFs9Traffic)
			{
				_periodUnits = FS9_PERIOD_UNITS;
			}
			else
			{
				_periodUnits = FSX_PERIOD_UNITS;
			}
		}

        #endregion

        #region Methods

        /// <summary>
        /// Format for the Map screen clock Display.
        /// </summary>
        /// <remarks>
        /// If the repeat period is one week, use this format for the current scaled time:
        /// 
        ///    Sun 15:43
        /// </remarks>
        public string ToDisplay()
		{
            if ((byte)_repeatPeriod >= PERIOD_LENGTH.Length)
            {
                return string.Empty;
            }

            //	Convert the fraction and period into minutes
            int minutesFromMidnightEpoch = (int)((PERIOD_LENGTH[(byte)_repeatPeriod] * _scaleValue) / _periodUnits);

            //  If periods of one week, display one special format.
            string formattedDisplayTime = null;
            if (_repeatPeriod == REPEAT_PERIOD.ONE_WEEK)
            {
                // Only a one week period can span more than a day, so only it needs a day name.
                int planDay = minutesFromMidnightEpoch / FsTime.MINUTES_IN_ONE_DAY;   // Plan Days are numbered 0 ... 7
                int simDay = FsTime.ConvertPlanDayToSimDay(planDay);
                int minutesIntoDay = minutesFromMidnightEpoch % FsTime.MINUTES_IN_ONE_DAY;
                formattedDisplayTime = string.Format("{0} {1}", FsTime.simDayNames[simDay], FsTime.ToDayDisplay(minutesIntoDay));
            }
            else
            {
                formattedDisplayTime = FsTime.ToDayDisplay(minutesFromMidnightEpoch);
            }

            return formattedDisplayTime;
		}

		public override string ToString()
		{
            return string.Format("Fraction:{0}, Repeat:{1}", _scaleValue, _repeatPeriod );

		}
        /// <summary>
        /// Change from MSFS time to STB time. Range: 0-1440 unlike MSFS 0 - 65535
        /// </summary>
		public UInt16 ToStbScaleValue()
		{
            // The division is integer division before the double conversion, so the result is
            // always truncated, never rounded.
            if ((byte)_repeatPeriod >= PERIOD_LENGTH.Length)
            {
                return 0;
            }
            double val = PERIOD_LENGTH[(byte)_repeatPeriod] * _scaleValue / _periodUnits;
            UInt16 ret = Convert.ToUInt16(val);
            return ret;
		}
		#endregion
	}
}
