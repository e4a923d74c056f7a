using System.Runtime.Serialization;

namespace STB.Ut2SqliteApi {
    /// <summary>
    /// Types shared by the UT2 database readers and their callers on both sides of the STB-DS wire.
    /// </summary>
    public static class Ut2SqliteData {
        /// <summary>
        /// The block of STB schedule ids given to one database: a UT2 id maps to start + id and
        /// must not pass end.
        /// </summary>
        [DataContract]
        public struct ID_MAP {
            [DataMember] public uint start;
            [DataMember] public uint end;

            public ID_MAP(uint start, uint end) {
                this.start = start;
                this.end = end;
            }
        }

        [DataContract]
        public enum DIRECTION {
            [EnumMember] DEPART,
            [EnumMember] ARRIVE
        }

        [DataContract]
        public class REQUEST {
            [DataMember] public int requestId;
            [DataMember] public string dbName;
            [DataMember] public int dbFlightId;
            [DataMember] public int dbLinkedFlightId;
            [DataMember] public bool airborne;
        }

        [DataContract]
        public class RESPONSE {
            [DataMember] public int requestId;
            [DataMember] public Ut2DbFlightData primaryFlight;
            [DataMember] public Ut2DbFlightData linkedFlight;
        }
    }
}
