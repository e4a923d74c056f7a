using System.Runtime.Serialization;

namespace STB.Ut2SqliteApi {
    /// <summary>
    /// A scheduled departure from, or arrival at, the predicted airport. remoteAirport is the
    /// other end of the leg; aircraftType and remoteAirportName are left for the caller to fill.
    /// </summary>
    [DataContract]
    public class Ut2DbPredictionData {
        [DataMember] public string database;
        [DataMember] public int dbId;
        [DataMember] public Ut2SqliteData.DIRECTION direction;
        [DataMember] public int depTime;
        [DataMember] public int arrTime;
        [DataMember] public string remoteAirport;
        [DataMember] public string remoteAirportName;
        [DataMember] public string flightNumber;
        [DataMember] public string callsign;
        [DataMember] public string aircraftTitle;
        [DataMember] public string aircraftType;
        [DataMember] public string aircraftRegistration;
        [DataMember] public int prevDBFlightID;
        [DataMember] public int nextDBFlightID;

        public override string ToString() {
            return string.Format("Database:{0}, Id:{1}, {2} {3}, Remote:{4}, Dep:{5}, Arr:{6}",
                database, dbId, direction, flightNumber, remoteAirport, depTime, arrTime);
        }
    }
}
