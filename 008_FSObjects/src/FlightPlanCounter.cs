/*
 * Hands out flight-plan identifiers from one process-wide counter: Reset sets the starting point
 * and each GetIncrement call advances it by MAX_LEG_COUNT and returns the new value.
 */
namespace FSObjects
{
    using STB.Utilities;
    using STB.Messages;

    public static class FlightPlanCounter
    {
        #region constants
        public const int MAX_LEG_COUNT = 24;
        #endregion
        #region member variables
        private static uint _value;
        #endregion
        #region properties
        //___________________________________________________________________________value
        //    date      description
        // 29/12/2008   Created
        public static uint value
        {
            get { return _value; }
        }
        #endregion
        #region support
        //_________________________________________________________________________________Reset
        //    date      description
        // 29/12/2008   Created.
        public static void Reset()
        {
            _value = 3000000000;
        }

        //_________________________________________________________________________GetIncrement
        //    date      description
        // 29/12/2008   Created.
        public static uint GetIncrement()
        {
            // Stepping by MAX_LEG_COUNT leaves 24 values between results: after Reset the first
            // call returns 3000000024 and the next 3000000048. Without a Reset the counter starts
            // at 0, so the first call returns 24.
            _value += MAX_LEG_COUNT;
            return _value;
        }
        #endregion
    }

}
