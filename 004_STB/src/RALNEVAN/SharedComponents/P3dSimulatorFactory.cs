using System;

namespace RALNEVAN.SharedComponents
{
    public class P3dSimulatorFactory
    {
        #region FUNCTIONS

        /// <summary>
        /// Maps the configured simulator type to a new lookup object, and FSX and FSXSE fall
        /// through to the exception. Because GetSimulator returns P3DV2, each call yields a
        /// P3dV2Simulator.
        /// </summary>
        public static IP3dSimulator Vend()
        {
            switch (FlightSimulator.GetSimulator())
            {
                case FlightSimulator.SIMULTATOR_TYPE.P3D:   return new P3dV1Simulator();
                case FlightSimulator.SIMULTATOR_TYPE.P3DV2: return new P3dV2Simulator();
            }

            throw new InvalidOperationException("P3dSimulatorFactory.Vend(): Cannot vend based on FSX Simulator type.");

        } // Vend

        #endregion FUNCTIONS
    } // class P3dSimulatorFactory
} // namespace RALNEVAN.SharedComponents
