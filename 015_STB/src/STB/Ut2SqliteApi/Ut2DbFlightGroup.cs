using System.Runtime.Serialization;

namespace STB.Ut2SqliteApi {
    /// <summary>
    /// A flight leg with the legs before and after it; a leg that is not found is null, and
    /// errorMsg tells which one was asked for and missing.
    /// </summary>
    [DataContract]
    public class Ut2DbFlightGroup {
        [DataMember] public Ut2DbFlightData currentFlight;
        [DataMember] public Ut2DbFlightData previousFlight;
        [DataMember] public Ut2DbFlightData nextFlight;
        [DataMember] public string errorMsg;
    }
}
