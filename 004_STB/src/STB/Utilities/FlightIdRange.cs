using System;

namespace STB.Utilities
{
    /// <summary>
    /// Constants that identify the type of flight by the flight Id.
    /// </summary>
    public class FlightIdRange
    {
        // Flight Ids for AI flights
        public const UInt32 AI_MIN = 2;             // Minimum Id, FSTraffic AI 
        /// <summary>
        /// The AI range, the planned range and the terminated start are back to back and do not
        /// overlap; the terminated range runs to UInt32.MaxValue.
        /// </summary>
        public const UInt32 AI_MAX = 2999999999;    // Max Id, FSTraffic AI

        // Flight Ids for planned flights
        public const UInt32 BGL_PLAN_ID_MIN = 3000000000;   // Minimum Id for routed flights created from a BGL
        public const UInt32 BGL_PLAN_ID_MAX = 3499999999;   // Max Id for routed flights created from a BGL

        public const UInt32 UT2_PLAN_ID_MIN = 3500000000;   // Min Id for routed flight created from a UT2
        public const UInt32 UT2_PLAN_ID_MAX = 3999999999;   // Max Id for routed flights created from a UT2

        /// <summary>
        /// The predicted range has the same limits as the BGL and UT2 ranges put together, so one
        /// range check covers both kinds.
        /// </summary>
        public const UInt32 PREDICTED_ID_MIN = 3000000000;  // Minimum Id for uins simulated flights
        public const UInt32 PREDICTED_ID_MAX = 3999999999;  // Maximum Id for uins simulated flights

        // Flight Ids for terminated flights
        public const UInt32 TERMINATED_FLIGHT_MIN = 4000000000;    // /Minimim Id, terminated flight
    }
}
