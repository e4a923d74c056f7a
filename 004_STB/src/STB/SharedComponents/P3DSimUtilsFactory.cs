/*
 * Chooses the per-version helper for the current P3D simulator type and keeps one shared instance
 * of it for the rest of the program.
 */
using System;

namespace STB.SharedComponents
{
    public class P3DSimUtilsSingleton
    {
        /// <summary>
        /// Created once during the class's static initialization. If Vend throws, that
        /// initialization fails, and every later access to Instance throws as well.
        /// </summary>
        private static readonly IP3DSimUtils instance = P3DSimUtilsFactory.Vend();

        public static IP3DSimUtils Instance
        {
            get
            {
                return instance;
            }
        }
    }


    public class P3DSimUtilsFactory
    {
        public static IP3DSimUtils Vend()
        {
            // Only the three P3D types map to a helper; FSX, FSX-SE and any other type reach the
            // default and throw.
            switch (FlightSimulator.GetSimulator())
            {
                case FlightSimulator.SIMULTATOR_TYPE.P3D1_X86:
                    return new P3DV1SimUtils();

                case FlightSimulator.SIMULTATOR_TYPE.P3D2_X64:
                    return new P3DV2SimUtils();

                case FlightSimulator.SIMULTATOR_TYPE.P3D3_X64:
                    return new P3DV3SimUtils();

                default:
                    throw new InvalidOperationException("P3DSimUtilsFactory.Vend(): Cannot vend based on FSX Simulator type.");
            }
        }
    }
}
