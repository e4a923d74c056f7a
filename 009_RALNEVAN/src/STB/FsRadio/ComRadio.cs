/*
 * Holds the two COM radios as BasicRadio objects, built from packed BCD active and standby
 * frequencies with readouts filled in at once, so an active value of 0x2345 reads "123.45".
 */
using System.Linq;

namespace STB.FsRadio
{
    public class ComRadio
    {
        public BasicRadio com1;
        public BasicRadio com2;

        /**
         * creates the radios from the current frequency settings
         */
        public ComRadio(int com1ActiveBCDValue, int com1StandByBCDValue, int com2ActiveBCDValue, int com2StandByBCDValue)
        {

            // A zero active value leaves com1 null even when a standby value is given, so callers
            // must check for null before use.
            if (com1ActiveBCDValue != 0)
                com1 = new BasicRadio(com1ActiveBCDValue, com1StandByBCDValue, true);

            if (com2ActiveBCDValue != 0)
                com2 = new BasicRadio(com2ActiveBCDValue, com2StandByBCDValue, true);
        }


        public void SetStandByValue(byte comRadio, float frequency) {
        }

        public void SendPulse(byte comRadio, BasicRadio.READ_OUT_GROUP column, BasicRadio.PULSE_DIRECTION direction)
        {

        }

        public void toggleActiveStandBy()
        {
        }
    
    }
	
	
}
