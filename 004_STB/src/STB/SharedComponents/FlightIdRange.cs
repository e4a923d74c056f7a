using System;


namespace STB.SharedComponents
{
    /// <summary>
    /// Flight IDs are split into ranges that follow each other without gaps: AI, then BGL plans,
    /// then UT2 plans, then terminated flights from 4000000000 upward.
    /// </summary>
    public class FlightIdRange
    {
        public const UInt32 AI_MIN = 2;
        public const UInt32 AI_MAX = 2999999999;
        public const UInt32 BGL_PLAN_ID_MIN = 3000000000;
        public const UInt32 BGL_PLAN_ID_MAX = 3499999999;
        public const UInt32 UT2_PLAN_ID_MIN = 3500000000;
        public const UInt32 UT2_PLAN_ID_MAX = 3999999999;
        /// <summary>
        /// Min of predicted flight range.
        /// </summary>
        public const UInt32 PREDICTED_ID_MIN = 3000000000;
        /// <summary>
        /// Max of predicted flight range
        /// </summary>
        public const UInt32 PREDICTED_ID_MAX = 3999999999;
        /// <summary>
        /// Min of terminated flight range which is predicted flights + 1.
        /// </summary>
        public const UInt32 TERMINATED_FLIGHT_MIN = 4000000000;
    }
}
