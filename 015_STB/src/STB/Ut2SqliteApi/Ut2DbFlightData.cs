using System.Runtime.Serialization;

namespace STB.Ut2SqliteApi {
    /// <summary>
    /// One flight leg of a UT2 schedule database: the values that the board merges into a
    /// PlaneInfo. Times are minutes from the start of the database's repeat period (day or week).
    /// A neighbour id is -1 when the aircraft flies no other leg.
    /// </summary>
    [DataContract]
    public class Ut2DbFlightData {
        [DataMember] public string carrierCode;
        [DataMember] public string flightNumber;
        [DataMember] public string depAirport;
        [DataMember] public string arrAirport;
        [DataMember] public string registration;
        [DataMember] public int depTime;
        [DataMember] public int arrTime;
        [DataMember] public int prevDBFlightID;
        [DataMember] public int nextDBFlightID;
    }
}
