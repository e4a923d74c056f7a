using System;


namespace FSObjects
{
    /// <summary>
    /// A class to hold an Aircraft's flight plan.
    /// </summary>
    class Traffic
    {
        /// <summary>
        /// Stored as a byte. NO_VALUE is the zero value, so an unassigned flightPlanType reads as
        /// NO_VALUE.
        /// </summary>
        public enum FLIGHTPLAN_TYPE : byte { NO_VALUE, TRAFFIC_TOOLS, TRAFFIC_DATABASE_BUILDER, BGL, BGL_NON_TRAFFIC }
        public FLIGHTPLAN_TYPE FlightPlanType { get => flightPlanType; }
        protected FLIGHTPLAN_TYPE flightPlanType;
        protected enum FLIGHT_TYPE { NO_VALUE, IFR, VFR }

        protected const UInt16 FS_AIRCRAFT_REGISTRATION_TRUNCATION_LENGTH = 7;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Traffic()
        {
        }       
    }
}
