/*
 * Models paired radios whose frequencies are held both as packed BCD integers and as display
 * strings. ComRadio and NavRadio each hold up to two BasicRadio instances, created only when the
 * matching active BCD value is nonzero, so callers must check com1, com2, nav1 and nav2 for null.
 * BasicRadio keeps active and standby values in both forms and converts between them only when
 * asked, through its two static helpers, which map four BCD nibbles to a readout with a leading 1.
 */
using System;

namespace FSRadio
{
    public class ComRadio
    {
        /// <summary>
        /// Stays null unless the constructor receives a nonzero active value for this radio.
        /// </summary>
        public BasicRadio com1 = null;
        public BasicRadio com2 = null;

        /// <summary>
        /// Only a zero active value stops a radio from being created; the matching standby value is
        /// not checked. Each radio that is created has its readouts filled from BCD at once.
        /// </summary>
        public ComRadio(int com1ActiveBCDValue, int com1StandByBCDValue, int com2ActiveBCDValue, int com2StandByBCDValue)
        {
            if (com1ActiveBCDValue != 0)
            {
                this.com1 = new BasicRadio(com1ActiveBCDValue, com1StandByBCDValue, true);
            }

            if (com2ActiveBCDValue != 0)
            {
                this.com2 = new BasicRadio(com2ActiveBCDValue, com2StandByBCDValue, true);
            }
        }

        public void SetStandByValue(byte comRadio, float frequency)
        {
        }

        public void SendPulse(byte comRadio, BasicRadio.READ_OUT_GROUP column, BasicRadio.PULSE_DIRECTION direction)
        {
        }

        public void toggleActiveStandBy()
        {
        }
    }


    public class BasicRadio
    {
        public enum RADIO_TYPE
        {
            NAV = 0,
            COM
        };

        public enum READ_OUT_GROUP
        {
            INTEGER = 0,
            FRACTION
        };

        public enum PULSE_DIRECTION
        {
            UP = 0,
            DOWN
        };

        /// <summary>
        /// The readout strings and BCD integers are separate copies; a pair matches only after
        /// SetReadOutsFromBCD, SetBCDFromReadOuts or a setter asked to convert.
        /// </summary>
        private string _activeReadOut;
        private string _standbyReadOut;
        private Int32 _activeFrequencyBCD;
        private Int32 _standbyFrequencyBCD;

        /// <summary>
        /// Leaves the readouts null, so GetActiveReadOut returns null and SetBCDFromReadOuts throws
        /// until readouts are set.
        /// </summary>
        public BasicRadio()
        {
            this._activeReadOut = null;
            this._standbyReadOut = null;
            this._activeFrequencyBCD = 0;
            this._standbyFrequencyBCD = 0;
        }


        public BasicRadio(Int32 activeFrequencyBCD, Int32 standbyFrequencyBCD, bool convertToReadOut)
        {
            this._activeFrequencyBCD = activeFrequencyBCD;
            this._standbyFrequencyBCD = standbyFrequencyBCD;

            if (convertToReadOut)
                this.SetReadOutsFromBCD();
        }

        /// <summary>
        /// Only the readouts are set here; the BCD fields stay zero until SetBCDFromReadOuts is
        /// called.
        /// </summary>
        public BasicRadio(string activeFrequencyBCD, string standbyFrequencyBCD)
        {
            this._activeReadOut = activeFrequencyBCD;
            this._standbyReadOut = standbyFrequencyBCD;
        }

        public void SetReadOutsFromBCD()
        {
            this._activeReadOut = ConvertBCDToString(this._activeFrequencyBCD);
            this._standbyReadOut = ConvertBCDToString(this._standbyFrequencyBCD);
        }

        public void SetBCDFromReadOuts()
        {
            this._activeFrequencyBCD = ConvertStringToBCD(this._activeReadOut);
            this._standbyFrequencyBCD = ConvertStringToBCD(this._standbyReadOut);
        }

        public Int32 GetActiveFrequencyBCD()
        {
            return this._activeFrequencyBCD;
        }

        public Int32 GetStandbyFrequencyBCD()
        {
            return this._standbyFrequencyBCD;
        }

        /// <summary>
        /// With convertToReadout false the active readout keeps its old text, so GetActiveReadOut
        /// can disagree with GetActiveFrequencyBCD.
        /// </summary>
        public void SetActiveFrequency(Int32 frequencyBCD, bool convertToReadout)
        {
            this._activeFrequencyBCD = frequencyBCD;
            if (convertToReadout)
                this._activeReadOut = ConvertBCDToString(this._activeFrequencyBCD);
        }

        public string GetActiveReadOut()
        {
            return this._activeReadOut;
        }

        public static string ConvertBCDToString(Int32 bcdValue)
        {
            byte[] curBCD = new byte[4];
            // Takes the four lowest nibbles, least significant first, so curBCD[0] holds the last
            // digit; bits above bit 15 are dropped.
            for (int i = 0; i < 4; i++)
            {
                curBCD[i] = Convert.ToByte(bcdValue & 0x0f);
                bcdValue = bcdValue >> 4;
            }

            // The leading 1 is always added, so 0x2345 becomes "123.45" and 0 becomes "100.00".
            return (String.Format("1{0}{1}.{2}{3}",
                                        curBCD[3],
                                        curBCD[2],
                                        curBCD[1],
                                        curBCD[0]));
        }

        public static int ConvertStringToBCD(string value)
        {
            int returnValue = 0;
            // Every non-digit character is skipped and only the lowest four nibbles are kept, so
            // "123.45" gives 0x2345, as ConvertBCDToString reads it. A null value throws here.
            for (int i = 0; i < value.Length; i++)
            {
                char currentString = value[i];
                if (currentString < '0' || currentString > '9')
                    continue;
                byte curByte = Convert.ToByte(currentString - '0');
                // Each digit moves the earlier ones up a nibble; for "123.45" the value grows to
                // 0x12345 before the final mask drops the leading 1.
                returnValue = returnValue << 4;
                returnValue += curByte;
            }
            return returnValue & 0xFFFF;
        }
    }

    public class NavRadio
    {
        public BasicRadio nav1 = null;
        public BasicRadio nav2 = null;

        /// <summary>
        /// A zero active value leaves that radio null, and its standby value is not checked.
        /// </summary>
        public NavRadio(int nav1ActiveBCDValue, int nav1StandByBCDValue, int nav2ActiveBCDValue, int nav2StandByBCDValue)
        {
            if (nav1ActiveBCDValue != 0)
            {
                this.nav1 = new BasicRadio(nav1ActiveBCDValue, nav1StandByBCDValue, true);
            }

            if (nav2ActiveBCDValue != 0)
            {
                this.nav2 = new BasicRadio(nav2ActiveBCDValue, nav2StandByBCDValue, true);
            }
        }

        public void SetStandByValue(byte navRadio, float frequency)
        {
        }

        public void SendPulse(byte navRadio, BasicRadio.READ_OUT_GROUP column, BasicRadio.PULSE_DIRECTION direction)
        {
        }

        public void toggleActiveStandBy()
        {
        }
    }
}
