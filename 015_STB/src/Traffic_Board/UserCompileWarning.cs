/*
 * Warning dialogue shown before compiling the airport database, saying the simulator connection
 * will drop and be restored; whether it stays hidden is read from and saved to application
 * settings.
 */
using System.Linq;

using STB.SharedComponents;

namespace Traffic_Board
{
    public class UserCompileWarning : WarningDialogue
    {
        public UserCompileWarning() :
            base(string.Format("In order to compile the airport database, you will be disconnected from {0} and automatically reconnected.  Do you wish to proceed?", FlightSimulator.GetSimulatorName()))
        {
        }

        public override bool IsSupressed()
        {
            return Properties.Settings.Default.Compile_SupressInvalidWarning;
        }

        /// <summary>
        /// The dialogue's control state becomes the suppression flag and is saved at once.
        /// </summary>
        protected override void SaveSettings(bool warningControlState)
        {
            Properties.Settings.Default.Compile_SupressInvalidWarning = warningControlState;
            Properties.Settings.Default.Save();
        }
    }
}
