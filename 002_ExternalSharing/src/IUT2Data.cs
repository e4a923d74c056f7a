using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;


namespace ExternalSharing
{
    [DataContract]
    public class UT2ExternalData
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor when deserializing, so a receiver
        /// can still get null lists if the sender omits them.
        /// </summary>
        public UT2ExternalData()
        {
            OnGround   = new List<PlaneInfo>();
            InAir      = new List<PlaneInfo>();
        }

        /// <summary>
        /// Each DataMember is matched on the wire by property name, so renaming any member breaks
        /// peers built against the old contract.
        /// </summary>
        [DataMember]
        public int WeeklyTrafficDensity { get; set; } // from ACTION trafficpatterns.sb - # of planes weekly

        [DataMember]
        public int DailyTrafficDensity { get; set; } // from ACTION trafficpatterns.sb - # of planes daily

        [DataMember]
        public List<PlaneInfo> OnGround { get; set; } // list of planes on the ground to display

        [DataMember]
        public List<PlaneInfo> InAir { get; set; } // list of planes in the air to display
    }

    [DataContract]
    public class PlaneInfo
    {
        [DataMember]
        public uint FSXObjectID { get; set; }    // SimConnect ObjectID or -1 if above AGL 30k
        [DataMember]
        public string PublicFlightNumber { get; set; }   // "AA2335"
        [DataMember]
        public string PublicCarrierName { get; set; }   // "American"
        [DataMember]
        public string AircraftTypeName { get; set; }   // "B737-800"
        [DataMember]
        public string TailNumber { get; set; }   // "N120DJ"
        [DataMember]
        public string AirportICAO { get; set; }   // "KJFK"
        /// <summary>
        /// Stored as an int, so a time written 0830 arrives as 830 and must be zero-padded to four
        /// digits for display.
        /// </summary>
        [DataMember]
        public int ArrTime { get; set; }   // "0830"
        [DataMember]
        public int DepTime { get; set; }    // "0739
        [DataMember]
        public int DBFlightID { get; set; }
        [DataMember]
        public int NextDBFlightID { get; set; }
        [DataMember]
        public int PrevDBFlightID { get; set; }
        [DataMember]
        public string DBPath { get; set; }
        [DataMember]
        public bool IsWeekly { get; set; }
    }

    [ServiceContract]
    public interface IUT2Data
    {
        /// <summary>
        /// The sender gets no reply and does not see faults raised inside the receiver's handler.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void TransferData(UT2ExternalData ut2Data);
    }
}
