/*
 * Builds a warning dialogue for an airport's flight count in one direction dropping below zero.
 * Whether it is suppressed is read from and saved to the application's user settings.
 * UpdateMessage fills the message text with the direction, airport, ICAO code and the simulator's
 * short name.
 */
using System;
using STB.Utilities;

namespace STB.Board
{
    public class AirportCountWarning : WarningDialogue
    {
        public AirportCountWarning() : base(null)
        {
        }

        public override bool IsSupressed()
        {
            return Properties.Settings.Default.AirportCount_SupressWarrning;
        }

        protected override void SaveSettings(bool warningControlState)
        {
            Properties.Settings.Default.AirportCount_SupressWarrning = warningControlState;
            // Without Save the suppression choice lasts only for the current run.
            Properties.Settings.Default.Save();
        }

        public void UpdateMessage(string direction, string airport, string icao)
        {
            Message.Text =  String.Format("The {0} flight count at airport {1} ({2}) has gone below zero." + 
                "  This typically means something unexpected has occurred in {3}" 
                + ".  Please report this to WeltaTor Simulation; click the 'About' action in the Help menu for contact details.", direction, airport, icao, STB.Simulator.FlightSimulator.GetShortSimulatorName());

        }



    }
}
