/*
 * A warning dialogue that asks before the airport database is compiled, naming the current
 * simulator in its message; whether it is suppressed is read from and written to the
 * Compile_SupressInvalidWarning application setting.
 */
using STB.Board;
using STB.Utilities;
using STB.Simulator;
using STB.Board.Properties;

namespace STB.Board
{
    public class UserCompileWarning : WarningDialogue
    {
        public UserCompileWarning() : 
            base("In order to compile the airport database, you will be" +
                 " disconnected from " + 
                 FlightSimulator.GetSimulatorName() +
                 " and automatically reconnected.  Do you wish to proceed?") {
        }

        public override bool IsSupressed()
        {
            return Settings.Default.Compile_SupressInvalidWarning;
        }

        protected override void SaveSettings(bool warningControlState)
        {
            Settings.Default.Compile_SupressInvalidWarning = warningControlState;
            // Save persists the choice so the suppression still holds after the application
            // restarts.
            Settings.Default.Save();
        }
    }
}
