/*
 * Holds one scheduled flight for a remote airport: its time, flight number, aircraft type, title
 * and callsign, plus the AI percentage and IFR flag taken from compiled aircraft data. A
 * constructor fixes these values. After that, only the id (set through AllocateId) and the next
 * and previous ids that link plans together can change. Clone builds a fresh instance through the
 * eight-argument constructor. ToFlightPlanId maps a schedule id down to a boundary of 24 above a
 * fixed base.
 */
using System;
using System.Text;
using FSObjects;

using STB.Utilities;

namespace FSObjects
{
    [Serializable]
    public sealed class FlightPlan
    {
        /// <summary>
        /// Clone hands the same StbTime instance to the copy, so both plans share it.
        /// </summary>
        private StbTime _time;

        private String _remoteAirport;
        private String _flightNumber;

        private String _aircraftType;
        private String _aircraftTitle;        
        private String _callsign;
        
        /// <summary>
        /// Zero until AllocateId is called. Clone does not carry it over, nor the next and previous
        /// ids.
        /// </summary>
        private uint _id;
        /// <summary>
        /// Ids of neighbouring plans, zero until set through the nextId and prevId properties.
        /// </summary>
        private uint _nextId;
        private uint _prevId;

        /// <summary>
        /// Copied from percentAI of the operating aircraft data. It stays zero for constructors
        /// that get no such data.
        /// </summary>
        private byte _slider;
        private bool _isIfr;

        #region properties

        public StbTime time
        {
            get
            {
                return _time;
            }
        }

        public String remoteAirport
        {
            get 
            {
                return _remoteAirport;
            }
        }

        public String flightNumber
        {
            get 
            {
                return _flightNumber;
            }
        }

        public String aircraftType
        {
            get 
            {
                return _aircraftType;
            }
        }

        public String aircraftTitle
        {
            get
            {
                return _aircraftTitle;
            }
        }

        public String callsign
        {
            get 
            {
                return _callsign;
            }
        }

        public uint id
        {
            get 
            {
                return _id;
            }
        }

        public uint nextId
        {
            get
            {
                return _nextId;
            }

            set
            {
                _nextId = value;
            }
        }

        public uint prevId
        {
            get
            {
                return _prevId;
            }

            set
            {
                _prevId = value;
            }
        }

        public byte slider
        {
            get
            {
                return _slider;
            }
        }

        public bool isIfr
        {
            get
            {
                return _isIfr;
            }
        }

        #endregion properties

        /// <summary>
        /// Takes aircraftCfg by value and leaves the aircraft title null, unlike the seven-argument
        /// overload, which takes both structs by ref and sets the title.
        /// </summary>
        public FlightPlan(StbTime time, String remoteAirport, String flightNumber, AircraftCompiler.SCHEDULE_AIRCRAFT_DATA aircraftCfg,
            ref FlightPlanBglDatabase.OPERATING_AIRCRAFT_BGL aircraftBglData)
        {
            _time = time;
            _remoteAirport = remoteAirport;
            _flightNumber = flightNumber;
            _aircraftType = aircraftCfg.type;
            _callsign = aircraftCfg.callSign;

            //Required to assist firstCut and dispatch
            _slider = aircraftBglData.percentAI;
            _isIfr = aircraftBglData.isIfr;
        }

        /// <summary>
        /// Only time, airport and flight number are set. Type, title and callsign stay null, slider
        /// zero and IFR false, so Clone cannot be used on such an instance.
        /// </summary>
        public FlightPlan(StbTime time, String remoteAirport, String flightNumber)
        {
            _time = time;
            _remoteAirport = remoteAirport;
            _flightNumber = flightNumber;
        }

        public FlightPlan(
            FsScaledTime departureTime,
            FsScaledTime arrivalTime,
            String remoteAirport,
            ushort flightNumber,
            String aircraftTitle,
            ref AircraftCompiler.SCHEDULE_AIRCRAFT_DATA aircraftCfg,
            ref FlightPlanBglDatabase.OPERATING_AIRCRAFT_BGL aircraftBglData)
        {
            _time = new StbTime(departureTime, arrivalTime);
            _remoteAirport = remoteAirport;
            // The numeric flight number is stored as text, e.g. 123 becomes "123".
            _flightNumber = flightNumber.ToString();
            _aircraftType = aircraftCfg.type;
            _aircraftTitle = aircraftTitle;
            _callsign = aircraftCfg.callSign;

            //Required to assist firstCut and dispatch
            _slider = aircraftBglData.percentAI;
            _isIfr = aircraftBglData.isIfr;
        }

        public FlightPlan(StbTime time, String remoteAirport, String flightNumber, String aircraftType, String aircraftTitle, String callsign, byte slider, bool isIfr)
        {
            _time = time;
            _remoteAirport = remoteAirport;
            _flightNumber = flightNumber;
            _aircraftType = aircraftType;
            _aircraftTitle = aircraftTitle;
            _callsign = callsign;
            _slider = slider;
            _isIfr = isIfr;
        }

        /// <summary>
        /// The flight number starts as an empty string rather than null, so ToString prints it
        /// blank. Every other reference field is null and the id is zero.
        /// </summary>
        public FlightPlan()
        {
            _time = null;
            _remoteAirport = null;
            _flightNumber = "";
            _aircraftType = null;
            _callsign = null;
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ID:");
            sb.Append(_id);
            sb.Append(", Time:");
            sb.Append(_time);
            sb.Append(", Dest:");
            sb.Append(remoteAirport);
            sb.Append(", FLT#:");
            sb.Append(_flightNumber);
            sb.Append(", Callsign:");
            sb.Append(_callsign);
            sb.Append(", Aircraft:");
            sb.Append(_aircraftType);

            return sb.ToString();
        }

        /// <summary>
        /// Only the aircraft title may be null here. Remote airport, flight number, aircraft type
        /// and callsign are dereferenced without a check. The time is passed on as the same
        /// instance, and id, nextId and prevId stay zero in the copy.
        /// </summary>
        public FlightPlan Clone()
        {
            String leadingAircraftTitle = null;
            if (_aircraftTitle != null)
            {
                leadingAircraftTitle = (String)_aircraftTitle.Clone();
            }
            return new FlightPlan(_time, (String)_remoteAirport.Clone(), (String)_flightNumber.Clone(), (String)_aircraftType.Clone(), leadingAircraftTitle, (String)(this.callsign.Clone()), _slider, _isIfr);
        }

        /// <summary>
        /// Takes its value from FlightPlanCounter.GetIncrement, replacing any id already held.
        /// </summary>
        public void AllocateId()
        {
            _id = FlightPlanCounter.GetIncrement();
        }

        public void AllocateId(uint id)
        {
            _id = id;
        }

        /// <summary>
        /// Rounds the id down to a multiple of 24 counted from 3000000000. For 3000000050 the
        /// offset is 50 % 24 = 2, giving 3000000048. An id already on such a boundary comes back
        /// unchanged.
        /// </summary>
        public static uint ToFlightPlanId(uint scheduleId)
        {
            int startOfWeek = 24;
            uint offset = (scheduleId - 3000000000u) % (uint)startOfWeek;
            return scheduleId - offset;
        }
    }
}
