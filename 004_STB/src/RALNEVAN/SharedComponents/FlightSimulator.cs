/*
 * Fixes the program to a single simulator, Prepar3D V2: it holds the display, short and full names
 * and the executable names for four simulator variants, and each static getter returns the P3DV2
 * choice. Callers such as the factory branch on GetSimulator, so changing that one return value
 * changes only the type. The name and executable getters must then be edited to match it.
 */
namespace RALNEVAN.SharedComponents
{
    public class FlightSimulator
    {
        #region CONSTS

        public const string FSX_SIM_NAME         = "Flight Simulator X";
        public const string FSXSE_SIM_NAME       = "Flight Simulator X - Steam Edition";
        public const string P3D_SIM_NAME         = "Prepar3D";
        public const string P3DV2_SIM_NAME       = "Prepar3D V2";

        public const string FSX_SIM_SHORT_NAME   = "FSX";
        public const string FSXSE_SIM_SHORT_NAME = "FSX-SE";
        public const string P3D_SIM_SHORT_NAME   = "P3D";
        public const string P3DV2_SIM_SHORT_NAME = "P3DV2";

        public const string FSX_SIM_FULL_NAME    = "Microsoft Flight Simulator X";
        public const string FSXSE_SIM_FULL_NAME  = "Microsoft Flight Simulator X - Steam Edition";
        public const string P3D_SIM_FULL_NAME    = "Lockheed Martin® Prepar3D®";
        public const string P3DV2_SIM_FULL_NAME  = "Lockheed Martin® Prepar3D® v2";

        /// <summary>
        /// FSX and FSX-SE share one executable name, and so do both Prepar3D versions.
        /// </summary>
        public const string FSX_EXE              = "fsx.exe";
        public const string P3D_EXE              = "Prepar3d.exe";

        public const string CmdLineSimKeyword    = "Sim";

        #endregion CONSTS

        #region STATIC

        public enum SIMULTATOR_TYPE
        {
            FSX    = 0,
            FSXSE  = 1,
            P3D    = 2,
            P3DV2  = 3
         };

        public static SIMULTATOR_TYPE GetSimulator()
        {
            return SIMULTATOR_TYPE.P3DV2;
        } // GetSimulator

        public static string GetSimulatorName()
        {
            return P3DV2_SIM_NAME;
        } // GetSimulatorName

        public static string GetFullSimulatorName()
        {
            return P3DV2_SIM_FULL_NAME;
        } // GetFullSimulatorName

        /// <summary>
        /// Returns the same full name as GetFullSimulatorName, the Prepar3D V2 one.
        /// </summary>
        public static string GetSimConnectSimulatorName()
        {
            return P3DV2_SIM_FULL_NAME;
        } // GetSimConnectSimulatorName

        public static string GetShortSimulatorName()
        {
            return P3DV2_SIM_SHORT_NAME;
        } // GetShortSimulatorName

        /// <summary>
        /// There is no separate executable constant for V2, so the shared Prepar3D one is returned.
        /// </summary>
        public static string GetSimulatorExe()
        {
            return P3D_EXE;
        } // GetSimulatorExe

        #endregion STATIC
    } // class FlightSimulator
} // namespace RALNEVAN.SharedComponents
