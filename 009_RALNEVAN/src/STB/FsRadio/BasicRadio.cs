using System;
using System.Linq;

namespace STB.FsRadio
{
    public class BasicRadio
    {
        #region Value definitions

        #region Types

        public enum RADIO_TYPE
        {
            NAV,
            COM
        }

        public enum PULSE_DIRECTION
        {
            UP,
            DOWN
        }

        public enum READ_OUT_GROUP
        {
            INTEGER,
            FRACTION
        }

        #endregion


        private String _activeReadOut = null;
        private String _standbyReadOut = null;

        private int _activeFrequencyBCD = 0;
        private int _standbyFrequencyBCD = 0;


       

        #endregion

        /**
         * this is just there for legacy purposes
         */ 
        public BasicRadio()
        {

        }

        /**
         * Constructor for setting by BCD
         */
        public BasicRadio(int activeFrequencyBCD, int standbyFrequencyBCD, Boolean convertToReadOut)
        {
            this._activeFrequencyBCD = activeFrequencyBCD;
            this._standbyFrequencyBCD = standbyFrequencyBCD;

            // When this is false the readouts stay null until SetReadOutsFromBCD is called.
            if (convertToReadOut)
                this.SetReadOutsFromBCD();
        }

        /**
         * Constructor for setting by ReadOut String (EX: XXX.YYY)
         */
        public BasicRadio(String activeFrequencyBCD, String standbyFrequencyBCD)
        {
            // Only the readouts are set here, so the BCD fields stay 0 until SetBCDFromReadOuts is
            // called.
            this._activeReadOut = activeFrequencyBCD;
            this._standbyReadOut = standbyFrequencyBCD;
        }

       

        #region ReadOut methods

        /**
         * Update ReadOut Strings based on BCD
         */
        public void SetReadOutsFromBCD() 
        {
            this._activeReadOut = ConvertBCDToString(this._activeFrequencyBCD);
            this._standbyReadOut = ConvertBCDToString(this._standbyFrequencyBCD);
        }

        /**
         * Update BCD Values based on read out
         */
        public void SetBCDFromReadOuts()
        {
            this._activeFrequencyBCD = ConvertStringToBCD(this._activeReadOut);
            this._standbyFrequencyBCD = ConvertStringToBCD(this._standbyReadOut);
        }

        #endregion

        #region Getter

        /**
         * return freqBCD from the active Stand
         */
        public int GetActiveFrequencyBCD()
        {
            return this._activeFrequencyBCD;
        }

        /**
         * return current freqBCD from the standby Stand
         */
        public int GetStandbyFrequencyBCD()
        {
            return this._standbyFrequencyBCD;
        }

        #endregion

        #region Setters

        /**
         * Update main Frequency num
         */
        public void SetActiveFrequency(int frequencyBCD,Boolean convertToReadout)
        {
            _activeFrequencyBCD = frequencyBCD;

            // When this is false the active readout keeps its old text and no longer matches the
            // BCD value.
            if (convertToReadout)
                _activeReadOut = ConvertBCDToString(_activeFrequencyBCD);

        }

        /**
         * converts bcd values to strings, BCD and Readouts are two sides of the same coin
         */
        public static String ConvertBCDToString(int bcdValue)
        {
            byte[] bcdSection = new byte[4];

            //go through all bcdValues
            for (int i = 0; i < 4; i++)
            {
                // Each pass takes the lowest 4 bits as one digit, so the 4 passes read the last
                // four nibbles, lowest digit first. Example: 0x2345 gives digits 5, 4, 3, 2.
                bcdSection[i] = Convert.ToByte(bcdValue & 0x0F);

                // Shifting after storing moves the next nibble into place. Nibbles above the
                // fourth are ignored.
                bcdValue = bcdValue >> 4;
            }

            //convert to string value
            // we add one in the beginning because all sim radio frequencies start with 1.
            return String.Format("1{0}{1}.{2}{3}", bcdSection[3], bcdSection[2], bcdSection[1], bcdSection[0]);
        }

        /**
         * Takes a string (last numbers of a bcd frequency) and converts it to the bcdvalue
         */
        public static int ConvertStringToBCD(String value)
        {
            int convertedFreqBCD = 0;

            // Every digit, including a leading 1, is packed in, but only the last four nibbles are
            // kept at the end. So "123.45" gives 0x2345, the value it came from. A null string
            // throws here.
            for (int i = 0; i < value.Length; i++)
            {
                // Skipping non-digits lets the dot in "XXX.YYY" pass through without breaking the
                // digit order.
                if (!Char.IsDigit(value[i]))
                    continue;

                byte num = Convert.ToByte(value[i] - '0');

                // Shifting before adding keeps earlier digits in the higher nibbles, so the
                // leftmost digit ends up most significant. More than 8 digits push the first ones
                // out of the int.
                convertedFreqBCD = convertedFreqBCD << 4;
                convertedFreqBCD += num;
            }

            return convertedFreqBCD & 0xFFFF;
        }

        

        /**
         * return the human readable active frequency value
         */
        public string GetActiveReadOut()
        {
            return this._activeReadOut;
        }
        #endregion


    }


}
