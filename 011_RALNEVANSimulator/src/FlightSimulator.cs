/*
 * Holds fixed display, short, full, connection and executable names for five simulator variants,
 * plus an enum that numbers them. Each static getter returns the Flight Simulator X value
 * directly, with no lookup or stored state, so every call gives the same answer.
 */
using Microsoft.Win32;

namespace STB.Simulator
{
    public class FlightSimulator
    {
        private const string FSX_SIM_NAME = "Flight Simulator X";
        private const string FSXSE_SXS_SIM_NAME = "FSX Steam Edition (Dual Install)";
        private const string P3D_SIM_NAME = "Prepar3D";
        private const string P3DV2_SIM_NAME = "Prepar3D V2";
        private const string P3DV3_SIM_NAME = "Prepar3D V3";

        private const string FSX_SIM_SHORT_NAME = "FSX";
        private const string FSXSE_SXS_SIM_SHORT_NAME = "FSX-SE (Dual)";
        private const string P3D_SIM_SHORT_NAME = "P3D";
        private const string P3DV2_SIM_SHORT_NAME = "P3DV2";
        private const string P3DV3_SIM_SHORT_NAME = "P3DV3";

        private const string FSX_SIM_FULL_NAME = "Microsoft Flight Simulator X";
        private const string FSXSE_SXS_SIM_FULL_NAME = "Microsoft Flight Simulator X Steam Edition Dual Install";
        private const string P3D_SIM_FULL_NAME = "Lockheed Martin® Prepar3D®";
        private const string P3DV2_SIM_FULL_NAME = "Lockheed Martin® Prepar3D® v2";
        private const string P3DV3_SIM_FULL_NAME = "Lockheed Martin® Prepar3D® v3";

        private const string FSX_SIM_CONNECTION_NAME = "Microsoft Flight Simulator X";
        /// <summary>
        /// The Steam dual-install variant reuses the Flight Simulator X connection name, so both
        /// variants report the same connection string.
        /// </summary>
        private const string FSXSE_SXS_SIM_CONNECTION_NAME = FSX_SIM_CONNECTION_NAME;
        /// <summary>
        /// These connection names are character-for-character the same as the matching full names,
        /// including the ® signs.
        /// </summary>
        private const string P3D_SIM_CONNECTION_NAME = "Lockheed Martin® Prepar3D®";
        private const string P3DV2_SIM_CONNECTION_NAME = "Lockheed Martin® Prepar3D® v2";
        private const string P3DV3_SIM_CONNECTION_NAME = "Lockheed Martin® Prepar3D® v3";
        
        private const string FSX_EXE = "fsx.exe";
        private const string P3D_EXE = "Prepar3d.exe";

        /// <summary>
        /// Values are set explicitly from 0 to 4, so each member keeps its integer even if members
        /// are reordered.
        /// </summary>
        public enum SIMULTATOR_TYPE
        {
            FSX = 0,
            FSXSE_SXS = 1,
            P3D = 2,
            P3DV2 = 3,
            P3DV3 = 4,
        }

        /// <summary>
        /// Returns FSX (0) unconditionally and does not inspect the machine.
        /// </summary>
        public static SIMULTATOR_TYPE GetSimulator()
        {
            return SIMULTATOR_TYPE.FSX;
        }

        public static string GetSimulatorName()
        {
            return FSX_SIM_NAME;
        }

        public static string GetFullSimulatorName()
        {
            return FSX_SIM_FULL_NAME;
        }
        
        public static string GetSimulatorConnectionName()
        {
            return FSX_SIM_CONNECTION_NAME;
        }

        /// <summary>
        /// Returns the same constant as GetSimulatorConnectionName.
        /// </summary>
        public static string GetSimConnectSimulatorName()
        {
            return FSX_SIM_CONNECTION_NAME;
        }

        public static string GetShortSimulatorName()
        {
            return FSX_SIM_SHORT_NAME;
        }

        /// <summary>
        /// Gives only the bare file name, without a directory.
        /// </summary>
        public static string GetSimulatorExe()
        {
            return FSX_EXE;
        }
    }
}
