/*
 * Chooses the deployment for the current simulator. FSX, FSX_SE, P3Dv1 and P3Dv2 get the
 * dll.xml-editing deployment, P3Dv3 gets the command-based one, and any other type throws
 * InvalidOperationException.
 */
using System;

namespace RALNEVAN.SharedComponents
{
    public sealed class RALNEVANPluginDeploymentFactory
    {
        public static IDeployableObjects Vend()
        {
            switch (FlightSimulator.GetSimulator())
            {
                case FlightSimulator.SIMULTATOR_TYPE.FSX:
                case FlightSimulator.SIMULTATOR_TYPE.FSX_SE:
                case FlightSimulator.SIMULTATOR_TYPE.P3Dv1:
                case FlightSimulator.SIMULTATOR_TYPE.P3Dv2:

                return new RALNEVANPluginFsxDeployment();

                case FlightSimulator.SIMULTATOR_TYPE.P3Dv3:
                    return new RALNEVANPluginP3DV3Deployment();

                default:
                // GetSimulator is called a second time only to name the unmatched type in the
                // message.
                throw new InvalidOperationException(
                    "RALNEVANPluginDeploymentFactory.Vend(): Unrecognised simulator type: "
                    + FlightSimulator.GetSimulator());
            }
        }
    }
}
