/*
 * Holds the shared vocabulary for tracking flights: schedule and operation type enums, normalised
 * departure, arrival and flight state enums, timing constants, and a value type of predicted
 * timers. InternalData is the mutable per-flight record of times, flags, runways, schedule links
 * and states; it can be copied shallowly and printed for logs. Two static helpers build
 * comma-separated flight ids. NormaliseFlightState maps raw state text onto a few broad phases.
 */
using System;
using System.Text;
using FSObjects;
using STB.Utilities;
using STB.Simulator;

namespace FSObjects
{
    public class Flights
    {
        #region enums

        /// <summary>
        /// Byte-backed with NO_VALUE as zero, so a new InternalData reports NO_VALUE until a type
        /// is assigned.
        /// </summary>
        public enum SCHEDULE_TYPE : byte
        {
            NO_VALUE,

            BGL,
            UT2,
            OTHER,
            NOT_IN_SERVICE,
        }

        public enum UT2_SCHEDULE_TYPE : byte
        {
            NO_VALUE,

            WEEKLY,
            DAILY,
        }

        /// <summary>
        /// NOT_STB_OPERATED is zero and is the default for a new InternalData.
        /// </summary>
        public enum STB_OPERATED_TYPE : byte
        {
            NOT_STB_OPERATED,

            WARP_REPLACEMENT,
            DEPART_NOW,
            APPROACH_NOW,
        }

        /// <summary>
        /// Numeric values follow declaration order, with NO_VALUE as zero, so adding a member in
        /// the middle shifts every later value.
        /// </summary>
        public enum NORMALISED_DEPARTURE_STATE : byte
        {
            NO_VALUE,

            SCHEDULED,
            WAIT_IN_LOUNGE,
            DELAYED,
            CANCELLED,
            PRE_BOARDING,
            BOARDING,
            FINAL_CALL,
            CLOSED,
            TAXI,
            TERMINATED,
            NOT_IN_SERVICE,
            ON_RUNWAY,
            DEPARTED,

            DEPARTED_FROM_REALITY_BUBBLE,
        }

        /// <summary>
        /// NO_VALUE is zero here too; adding members before LANDED would change the value
        /// ARRIVAL_STATE_GROUND_INDEX matches.
        /// </summary>
        public enum NORMALISED_ARRIVAL_STATE : byte
        {
            NO_VALUE,

            SCHEDULED,
            DELAYED,
            ON_TIME,
            LANDING,
            LANDED,
            BAGGAGE_RECLAIM,
            TERMINATED,
            NOT_IN_SERVICE,
            CANCELLED,
        }

        /// <summary>
        /// SLEEP is the zero value, so a default NORMALISED_FLIGHT_STATE reads as SLEEP, not
        /// UNKNOWN.
        /// </summary>
        public enum NORMALISED_FLIGHT_STATE : byte
        {
            SLEEP,
            INBOUND,
            OUTBOUND,
            ENROUTE,
            UNKNOWN
        }

        #endregion enums

        #region constants

        /// <summary>
        /// Equals the numeric value of LANDED in NORMALISED_ARRIVAL_STATE, counting from NO_VALUE
        /// at zero.
        /// </summary>
        public const ushort ARRIVAL_STATE_GROUND_INDEX = 5;
        public const byte KEEP_ALIVE_PERIOD = 5; //Seconds

        /// <summary>
        /// 1800 seconds is 30 minutes; the slew period of 900 seconds is 15 minutes.
        /// </summary>
        public const ushort BEFORE_DELETE_PERIOD = 1800; //seconds
        public const ushort BEFORE_SLEW_PERIOD = 900; //seconds

        public const ushort MIMIMUM_FS_ARRIVAL_TURNAROUND_TIME = 0; //seconds

        #endregion constants

        #region structs

        /// <summary>
        /// A plain value type: copies are independent, and every timer is zero until assigned.
        /// </summary>
        public struct PREDICTED_FLIGHT_TIMERS
        {
            public uint bglStart;
            public uint bglEnd;
            public uint refresh;

            public uint ut2Start;
            public uint ut2End;

            public override String ToString()
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("bglStart=");
                sb.Append(this.bglStart);
                sb.Append(", bglEnd=");
                sb.Append(this.bglEnd);
                sb.Append(", refresh=");
                sb.Append(this.refresh);
                // ut2Start and ut2End appear under the labels ut2WeeklyStart and ut2WeeklyEnd in
                // this output.
                sb.Append(", ut2WeeklyStart=");
                sb.Append(this.ut2Start);
                sb.Append(", ut2WeeklyEnd=");
                sb.Append(this.ut2End);

                return sb.ToString();
            }
        }

        #endregion structs

        #region members
        /// <summary>
        /// Mutable per-flight state whose public fields callers read and write directly.
        /// </summary>
        public sealed class InternalData
        {
            public uint preFlightAbsTime;
            /// <summary>
            /// Starts at UInt32.MaxValue rather than zero, unlike the other absolute times in this
            /// class.
            /// </summary>
            public uint preBoardStartAbsTime = UInt32.MaxValue;
            public uint postFlightAbsTime;

            public bool slewActive;

            public bool slewAppliedForPre;
            public bool slewAppliedForPost;

            public Flights.STB_OPERATED_TYPE stbOperatedFlight;

            public bool mimimumSeparationChecked;

            public bool delayedArrival;
            public bool deletedByUser;
            public bool deletedByFlightControl;
            public uint terminationAbsTime;
            public uint delayedAbsTime;
            public uint replacedBy;
            public uint replaces;
            public bool flightPlanLoaded;
            public Aircraft.WORLD_COORDINATES coordinates;
            public String fsFlightNumber;
            public String fsAircraftName;
            public bool departureFlapsDeployed;
            public Flights.NORMALISED_ARRIVAL_STATE normalisedArrivalState;
            public Flights.NORMALISED_DEPARTURE_STATE normalisedDepartureState;
            /// <summary>
            /// Starts as "unknown", which NormaliseFlightState maps to UNKNOWN, while
            /// initialFsState starts null.
            /// </summary>
            public String fsState = "unknown";
            public String initialFsState;

            public short scheduleTimeZone;
            public int departureDaySeconds;
            public int arrivalDaySeconds;

            public uint departedAtAbsTime;

            /// <summary>
            /// The departed and landed day seconds and week days start at their type's maximum
            /// instead of zero.
            /// </summary>
            public int departedAtDaySeconds = Int32.MaxValue;
            public byte departedAtWeekDay = Byte.MaxValue;

            public int landedAtDaySeconds = Int32.MaxValue;
            public byte landedAtWeekDay = Byte.MaxValue;

            public Aircraft.FLIGHT_TYPE flightType;

            public Runway departureRunway;
            public Runway arrivalRunway;
            public Parking arrivalParking;

            public uint scheduleId;
            public Flights.SCHEDULE_TYPE scheduleType;

            //New UT2 Schedule info
            public Flights.UT2_SCHEDULE_TYPE ut2ScheduleType;
            public String ut2Database;
            /// <summary>
            /// Both UT2 database links start at -1.
            /// </summary>
            public int prevUT2DbId = -1;
            public int nextUT2DbId = -1;

            //New Schedule type - this is a duplicate of an existing schedule
            public uint scheduleDuplicateOf;

            /// <summary>
            /// MemberwiseClone copies each field, so objects referenced by fields, such as strings
            /// and runways, are shared with the original.
            /// </summary>
            public InternalData Clone()
            {
                return (InternalData)this.MemberwiseClone();
            }

            public override String ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("preFlightAbsTime=");
                sb.Append(this.preFlightAbsTime);
                sb.Append(",postFlightAbsTime=");
                sb.Append(this.postFlightAbsTime);
                sb.Append(",preBoardStartAbsTime=");
                sb.Append(this.preBoardStartAbsTime);
                sb.Append(",slewActive=");
                sb.Append(this.slewActive);
                sb.Append(",slewAppliedForPre=");
                sb.Append(this.slewAppliedForPre);
                sb.Append(",slewAppliedForPost=");
                sb.Append(this.slewAppliedForPost);
                sb.Append(",stbOperatedFlight=");
                sb.Append(this.stbOperatedFlight);
                sb.Append(",mimimumSeparationChecked=");
                sb.Append(this.mimimumSeparationChecked);
                sb.Append(",delayedArrival=");
                sb.Append(this.delayedArrival);
                sb.Append(",deletedByUser=");
                sb.Append(this.deletedByUser);
                // deletedByFlightControl is printed under the label deletedByApproachControl.
                sb.Append(",deletedByApproachControl=");
                sb.Append(this.deletedByFlightControl);
                sb.Append(",terminationAbsTime=");
                sb.Append(this.terminationAbsTime);
                sb.Append(",replacedBy=#");
                sb.Append(this.replacedBy);
                sb.Append("#");
                sb.Append(",replaces=#");
                sb.Append(this.replaces);
                sb.Append("#");
                sb.Append(",flightPlanLoaded=");
                sb.Append(this.flightPlanLoaded);
                sb.Append(",lattitude=");
                sb.Append(this.coordinates.latitude);
                sb.Append(",longitude=");
                sb.Append(this.coordinates.longitude);
                sb.Append(",fsFlightNumber=");
                sb.Append(this.fsFlightNumber);
                sb.Append(",fsAircraftName=");
                sb.Append(this.fsAircraftName);
                sb.Append(",DepartureFlapsDeployed=");
                sb.Append(this.departureFlapsDeployed);
                sb.Append(",normalisedArrivalState=");
                sb.Append(this.normalisedArrivalState);
                sb.Append(",normalisedDepartureState=");
                sb.Append(this.normalisedDepartureState);
                sb.Append(",fsState=");
                sb.Append(this.fsState);
                sb.Append(",departedAtAbsTime=");
                sb.Append(this.departedAtAbsTime);
                sb.Append(",scheduleTimeZone=");
                sb.Append(this.scheduleTimeZone);
                sb.Append(",departureDaySeconds=");
                sb.Append(this.departureDaySeconds);
                sb.Append(",arrivalDaySeconds=");
                sb.Append(this.arrivalDaySeconds);
                sb.Append(",departedAtDaySeconds=");
                sb.Append(this.departedAtDaySeconds);
                sb.Append(",departedAtWeekDay=");
                sb.Append(this.departedAtWeekDay);
                sb.Append(",landedAtDaySeconds=");
                sb.Append(this.landedAtDaySeconds);
                sb.Append(",landedAtWeekDay=");
                sb.Append(this.landedAtWeekDay);
                sb.Append(",flightType=");
                sb.Append(this.flightType);
                sb.Append(",departureRunway=");
                sb.Append(this.departureRunway);
                sb.Append(",arrivalRunway=");
                sb.Append(this.arrivalRunway);
                sb.Append(",arrivalParking=");
                sb.Append(this.arrivalParking);
                sb.Append(",scheduleType=");
                sb.Append(this.scheduleType);
                sb.Append(",ut2Database=");
                sb.Append(this.ut2Database);
                sb.Append(",scheduleId=");
                sb.Append(this.scheduleId);
                sb.Append(",prevUT2DbId=");
                sb.Append(this.prevUT2DbId);
                sb.Append(",nextUT2DbId=");
                sb.Append(this.nextUT2DbId);
                sb.Append(",ut2ScheduleType=");
                sb.Append(this.ut2ScheduleType);
                sb.Append(",scheduleType=");
                sb.Append(this.scheduleType);
                sb.Append(",scheduleDuplicateOf=");
                sb.Append(this.scheduleDuplicateOf);

                return sb.ToString();
            }
        }

        #endregion members

        #region public methods

        /// <summary>
        /// The callsign comes first in the id although it is the fourth parameter: arguments A, B,
        /// R, C, F, T give "C,A,B,R,F,T". A comma inside any value blurs the field boundaries.
        /// </summary>
        public static String formatFlightID(String depAirport, String arrAirport, String aircraftReg, String callsign, String flightNumber, String aircraftType)
        {
            return String.Format("{0},{1},{2},{3},{4},{5}", callsign, depAirport, arrAirport, aircraftReg, flightNumber, aircraftType);
        }

        /// <summary>
        /// Three-part form in parameter order, e.g. A, B, R gives "A,B,R".
        /// </summary>
        public static String formatFlightID(String depAirport, String arrAirport, String aircraftReg)
        {
            return String.Format("{0},{1},{2}", depAirport, arrAirport, aircraftReg);
        }

        #endregion public methods

        /// <summary>
        /// Matching is exact and case-sensitive: null and any unlisted text, such as "Sleep" or a
        /// trailing space, fall to UNKNOWN. States up to takeoff map to OUTBOUND, landing through
        /// post-flight support map to INBOUND, and both "enroute" and "pattern" map to ENROUTE.
        /// </summary>
        public static NORMALISED_FLIGHT_STATE NormaliseFlightState(string fsState)
        {
            switch (fsState)
            {
                case "sleep":
                    {
                        return NORMALISED_FLIGHT_STATE.SLEEP;
                    }
                case "preflight support":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "flt plan":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "clearance":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "startup":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "push back 1":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "push back 2":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "pre taxi out":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "taxi out":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "takeoff 1":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "takeoff 2":
                    {
                        return NORMALISED_FLIGHT_STATE.OUTBOUND;
                    }
                case "enroute":
                    {
                        return NORMALISED_FLIGHT_STATE.ENROUTE;
                    }
                case "landing":
                    {
                        return NORMALISED_FLIGHT_STATE.INBOUND;
                    }
                // A go-around counts as INBOUND, not ENROUTE.
                case "go around":
                    {
                        return NORMALISED_FLIGHT_STATE.INBOUND;
                    }
                case "rollout":
                    {
                        return NORMALISED_FLIGHT_STATE.INBOUND;
                    }
                case "taxi in":
                    {
                        return NORMALISED_FLIGHT_STATE.INBOUND;
                    }
                case "shutdown":
                    {
                        return NORMALISED_FLIGHT_STATE.INBOUND;
                    }
                case "postflight support":
                    {
                        return NORMALISED_FLIGHT_STATE.INBOUND;
                    }
                case "pattern":
                    {
                        return NORMALISED_FLIGHT_STATE.ENROUTE;
                    }
                // The initial "unknown" value of InternalData.fsState also ends up here.
                default:
                    {
                        return NORMALISED_FLIGHT_STATE.UNKNOWN;
                    }
            }
        }
    }
}
