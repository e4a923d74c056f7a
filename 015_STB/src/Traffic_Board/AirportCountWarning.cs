/*
 * Warns that an airport's flight count in one direction has gone below zero. IsSupressed and
 * SaveSettings keep the user's suppression choice in application settings, and UpdateMessage
 * rebuilds the message from the direction, airport, code and simulator name.
 */
using STB.SharedComponents;
using Traffic_Board.Properties;

namespace Traffic_Board
{
    public class AirportCountWarning : WarningDialogue
    {
        public AirportCountWarning() : base(null)
        {
        }

        public override bool IsSupressed()
        {
            return Settings.Default.AirportCount_SupressWarrning;
        }

        protected override void SaveSettings(bool warningControlState)
        {
            Settings.Default.AirportCount_SupressWarrning = warningControlState;
            // Saving persists the choice beyond the current session.
            Settings.Default.Save();
        }

        public void UpdateMessage(string direction, string airport, string icao)
        {
            Message.Text = string.Format("The {0} flight count at airport {1} ({2}) has gone below zero.  " +
                                "This typically means something unexpected has occurred in {3}.  Please report this to " +
                                "Northwind Studios; click the 'About' action in the Help menu for contact details.", 
                                direction, airport, icao, FlightSimulator.GetShortSimulatorName());
        }
    }
}
