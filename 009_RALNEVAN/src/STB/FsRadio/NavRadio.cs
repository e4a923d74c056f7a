/*
 * Holds the two NAV radios as BasicRadio objects, each built from packed BCD active and standby
 * frequencies with both readout strings converted at construction.
 */
using System.Linq;

namespace STB.FsRadio
{
    public class NavRadio
    {
        public BasicRadio nav1;
        public BasicRadio nav2;

        /**
         * creates the radios from the current frequency settings
         */
        public NavRadio(int nav1ActiveBCDValue, int nav1StandByBCDValue, int nav2ActiveBCDValue, int nav2StandByBCDValue)
        {

            // Only a nonzero active value creates nav1; otherwise it stays null and its standby
            // value is dropped.
            if (nav1ActiveBCDValue != 0)
                nav1 = new BasicRadio(nav1ActiveBCDValue, nav1StandByBCDValue, true);

            if (nav2ActiveBCDValue != 0)
                nav2 = new BasicRadio(nav2ActiveBCDValue, nav2StandByBCDValue, true);
        }


        public void SetStandByValue(byte navRadio, float frequency) {
        }

        public void SendPulse(byte navRadio, BasicRadio.READ_OUT_GROUP column, BasicRadio.PULSE_DIRECTION direction)
        {

        }

        public void toggleActiveStandBy()
        {
        }
    }
}
