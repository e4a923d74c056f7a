/*
 * Picks the Prepar3D version object that matches the configured simulator type and keeps one
 * shared instance of it. Vend throws InvalidOperationException for any type other than P3D or
 * P3DV2.
 */
using System;
using STB.Simulator;
using STB.Messages;

namespace STB.Utilities
{
    /// <summary>
    /// Returns a P3dSimulator singleton based on simulator type.
    /// </summary>
    public class P3dSimulatorSingleton
    {
        /// <summary>
        /// The static readonly initializer runs once, so the simulator type is read only on first
        /// use and never re-checked.
        /// </summary>
        private static readonly IP3dSimulator instance = P3dSimulatorFactory.Vend();

        public static IP3dSimulator Instance
        {
            get { return instance; }
        }
    }

	public class P3dSimulatorFactory
	{
		public static IP3dSimulator Vend()
		{
			switch (FlightSimulator.GetSimulator())
            {
                case FlightSimulator.SIMULTATOR_TYPE.P3D:
                    {
                        return new P3dV1Simulator();
                    }
                case FlightSimulator.SIMULTATOR_TYPE.P3DV2:
                    {
                        return new P3dV2Simulator();
                    }
            }

            throw new System.InvalidOperationException("P3dSimulatorFactory.Vend(): Cannot vend based on FSX Simulator type.");
        }
    }
}
