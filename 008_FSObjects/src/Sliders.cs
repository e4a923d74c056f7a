namespace FSObjects
{
    using System.Text;

    /// <summary>
    /// All of the traffic data types utilised by the STB are contained in these structures.
    /// A Teacher Slider object and an STB object.
    /// </summary>
    public class Sliders
    {
        #region constants
        public const byte INVALID_TRAFFIC = 101;
        /// <summary>
        /// Equals uint.MaxValue.
        /// </summary>
        public const uint COMBINED_INVALID_TRAFFIC = 4294967295;
        #endregion

        public Sliders()
        {
        }

        /// <summary>
        /// The STB specification requires 0-100%* for IFR and VFR airline,
        /// and daily and weekly civil activity.  Percentages are always set 
        /// to 101 to indicate that the values have not been obtained yet.  Normally they
        /// are obtained from the following sources in this order (and the check of each
        /// source is cumulative):
        ///  1)   The AirTeacher BGL if Airtraffic=1.
        ///  2)   The UT2 aircraft.cfg Airtraffic if BGL not found or Airtraffic<>1.
        /// </summary>
        public struct TRAFFIC
        {
            public byte bglIFR;
            public byte bglVFR;
            public byte ut2Daily;
            public byte ut2Weekly;

            /// <summary>
            /// Passing INVALID_TRAFFIC marks all four values as not yet obtained. The default
            /// struct holds 0, which displays as 0% rather than N/A.
            /// </summary>
            public TRAFFIC(byte value)
            {
                this.bglIFR = value;
                this.bglVFR = value;
                this.ut2Daily = value;
                this.ut2Weekly = value;
            }

            public override string ToString()
            {
                return (this.ToDisplayString(true));
            }

            /// <summary>
            /// Prints each value as a percentage, or as N/A when it equals INVALID_TRAFFIC. UT2
            /// weekly is printed before daily. For example, IFR 40 and VFR 60 with includeUt2 false
            /// give "IFR:40%, VFR:60%.".
            /// </summary>
            public string ToDisplayString(bool includeUt2)
            {
                StringBuilder result = new StringBuilder();

                result.Append("IFR:");
                if (this.bglIFR == INVALID_TRAFFIC)
                {
                    result.Append("N/A, ");
                }
                else
                {
                    result.Append(this.bglIFR);
                    result.Append("%, ");
                }

                result.Append("VFR:");
                if (this.bglVFR == INVALID_TRAFFIC)
                {
                    result.Append("N/A, ");
                }
                else
                {
                    result.Append(this.bglVFR);
                    result.Append("%");
                }

                // Without UT2 the text ends after VFR with a full stop.
                if (includeUt2 == false)
                {
                    result.Append(".");
                    return (result.ToString());
                }

                result.Append(", UT2 Weekly:");
                if (this.ut2Weekly == INVALID_TRAFFIC)
                {
                    result.Append("N/A, ");
                }
                else
                {
                    result.Append(this.ut2Weekly);
                    result.Append("%, ");
                }

                result.Append("UT2 Daily:");
                if (this.ut2Daily == INVALID_TRAFFIC)
                {
                    result.Append("N/A");
                }
                else
                {
                    result.Append(this.ut2Daily);
                    result.Append("%.");
                }

                return (result.ToString());
            }
        }
    }
}
