/*
 * Picks the config-file reader that matches the running simulator and hands it back through the
 * ISimObjectPaths interface, throwing when the simulator type has no matching reader.
 */
using System;

using STB.Messages;
using STB.Simulator;

namespace FSObjects
{
    public class SimConfigFilesFactory
    {
        #region Public Interface

        public static ISimObjectPaths Vend()
        {
            ISimObjectPaths result = null;

            switch (FlightSimulator.GetSimulator())
            {
                case FlightSimulator.SIMULTATOR_TYPE.FSX:
                    result = new FsxSimConfigFiles();
                    break;
                case FlightSimulator.SIMULTATOR_TYPE.FSXSE_SXS:
                    result = new FsxSeSimConfigFiles();
                    break;
                case FlightSimulator.SIMULTATOR_TYPE.P3DV2:
                // Both P3D versions share the same reader.
                case FlightSimulator.SIMULTATOR_TYPE.P3DV3:
                    result = new P3dSimConfigFiles();
                    break;
            }
            // Any simulator type not listed above leaves result null and lands here; GetSimulator
            // is called again to build the message.
            if (result == null)
            {
                throw new InvalidOperationException("FSObjects.SimConfigFilesFactory.Vend: Unrecognised Simulator Type " +
                                                    FlightSimulator.GetSimulator());
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write("FSObjects.SimConfigFilesFactory.Vend: Returning " + result);
            }
            return result;
        }
        #endregion Public Interface
    }
}
