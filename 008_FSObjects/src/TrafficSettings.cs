/*
 * Holds four traffic percentages: BGL airline and GA values plus UT2 weekly and daily values, and
 * formats them as text. Values are copied from another instance in airline-side pairs (BGL airline
 * with UT2 weekly) or GA-side pairs (BGL GA with UT2 daily), or set directly. The two BGL values
 * can also be packed into one uint, with GA in the low byte and airline above it. The unpacking
 * update reports whether anything changed.
 */
using System;
using System.Linq;
using System.Text;


namespace FSObjects
{
    public class TrafficSettings
    {
        /// <summary>
        /// ToDisplayString shows N/A for any field equal to this; it is one more than MAX_TRAFFIC.
        /// </summary>
        public const byte INVALID_TRAFFIC = 0x65;
        public const uint COMBINED_INVALID_TRAFFIC = 0xFFFFFFFF;
        public const byte MAX_TRAFFIC = 100;
        public const byte MIN_TRAFFIC = 0;

        public uint bglAirline { get; private set; }
        public uint bglGA { get; private set; }
        public byte ut2Daily { get; private set; }
        public byte ut2Weekly { get; private set; }

        /// <summary>
        /// Puts the same value in all four fields, so passing INVALID_TRAFFIC makes every field
        /// display as N/A.
        /// </summary>
        public TrafficSettings(byte value)
        {
            this.bglAirline = value;
            this.bglGA = value;
            this.ut2Daily = value;
            this.ut2Weekly = value;
        }

        public override string ToString()
        {
            const bool includeUt2 = true;
            return ToDisplayString(includeUt2);
        }

        /// <summary>
        /// Example: airline 40, GA 10 and includeUt2 false gives "Airline:40%, GA:10%."; with UT2
        /// the string ends in "UT2 Daily:…%." instead.
        /// </summary>
        public string ToDisplayString(bool includeUt2)
        {
            StringBuilder result = new StringBuilder();
            result.Append("Airline:");
            if (bglAirline == INVALID_TRAFFIC)
            {
                result.Append("N/A, ");
            }
            else
            {
                result.Append(bglAirline);
                result.Append("%, ");
            }
            result.Append("GA:");
            if (bglGA == INVALID_TRAFFIC)
            {
                result.Append("N/A");
            }
            else
            {
                result.Append(bglGA);
                result.Append("%");
            }
            // Without UT2 the period closes the string right after the GA part.
            if (!includeUt2)
            {
                result.Append(".");
                return result.ToString();
            }
            result.Append(", UT2 Weekly:");
            if (ut2Weekly == TrafficSettings.INVALID_TRAFFIC)
            {
                result.Append("N/A, ");
            }
            else
            {
                result.Append(ut2Weekly);
                result.Append("%, ");
            }
            result.Append("UT2 Daily:");
            if (ut2Daily == TrafficSettings.INVALID_TRAFFIC)
            {
                result.Append("N/A");
            }
            else
            {
                result.Append(ut2Daily);
                result.Append("%.");
            }
            return result.ToString();
        }

        /// <summary>
        /// Takes only the airline-side pair from the source; this instance's GA and UT2 daily
        /// values stay as they were.
        /// </summary>
        public void SetAirlineValues(TrafficSettings valueSource)
        {
            this.bglAirline = valueSource.bglAirline;
            this.ut2Weekly = valueSource.ut2Weekly;
        }

        public void SetGAValues(TrafficSettings valueSource)
        {
            this.bglGA = valueSource.bglGA;
            this.ut2Daily = valueSource.ut2Daily;
        }

        public void SetBglValues(uint airlineValue, uint gaValue)
        {
            this.bglAirline = airlineValue;
            this.bglGA = gaValue;
        }

        public void SetUt2Values(int weeklyValue, int dailyValue)
        {
            this.ut2Weekly = (byte)weeklyValue;
            this.ut2Daily = (byte)dailyValue;
        }

        //  return true if the value changed else false
        public bool UpdateBglValues(uint combinedValue)
        {
            // Example: 0x2814 gives GA 0x14 = 20 and airline 0x28 = 40; airline keeps every bit
            // above the low byte, not just the next byte.
            uint newGAValue = combinedValue & 0x000000FF;
            uint newAirlineValue = combinedValue >> 8;

            return UpdateBglValues(newAirlineValue, newGAValue);
        }

        public bool UpdateBglValues(uint newAirlineValue, uint newGAValue)
        {
            bool changed = false;


            // Each field is checked and assigned on its own, so both are updated even after the
            // first one changes.
            if (this.bglGA != newGAValue)
            {
                this.bglGA = newGAValue;
                changed = true;
            }
            if (this.bglAirline != newAirlineValue)
            {
                this.bglAirline = newAirlineValue;
                changed = true;
            }

            return changed;
        }

        public uint GetCombinedBglValue()
        {
            // Reverses the split: airline 40 and GA 20 give 40*256+20 = 10260 = 0x2814; this
            // round-trips only while GA fits in one byte.
            UInt32 value = this.bglAirline * 256 + this.bglGA;
            return value;
        }
    }
}
