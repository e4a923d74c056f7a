/*
 * Chooses the stbRegistry subclass that matches an application name and the current simulator
 * type, so callers read and write their flags under the right key without knowing either.
 */
using System;
using System.Windows.Forms;

namespace STB.SharedComponents
{
    public class RegistryFactory
    {
        /// <summary>
        /// The only application names the factory accepts, compared exactly, including case.
        /// </summary>
        public const string STB = "SuperTrafficBoard3";
        public const string STBDS = "STB Data Server";

        /// <summary>
        /// Dispatches on the app name first, then the simulator type: STBDS with FSXSE returns
        /// FsxSeStbDsRegistry. Each inner switch returns or throws, so no case falls through into
        /// the next app.
        /// </summary>
        public static stbRegistry Vend(string app)
        {
            FlightSimulator.SIMULTATOR_TYPE simType = FlightSimulator.GetSimulator();
            if (app == null)
            {
                // A null argument takes the running product's name, which then has to equal one of
                // the constants above, or the call throws.
                app = Application.ProductName;
            }

            switch (app)
            {
                case STB:
                    switch (simType)
                    {
                        case FlightSimulator.SIMULTATOR_TYPE.FSX:
                            return new FsxStbRegistry();

                        case FlightSimulator.SIMULTATOR_TYPE.FSXSE:
                            return new FsxSeStbRegistry();

                        case FlightSimulator.SIMULTATOR_TYPE.P3D1_X86:
                            return new P3dStbRegistry();

                        case FlightSimulator.SIMULTATOR_TYPE.P3D2_X64:
                            return new P3dV2StbRegistry();

                        case FlightSimulator.SIMULTATOR_TYPE.P3D3_X64:
                            return new P3dV3StbRegistry();

                        default:
                            throw new InvalidOperationException(string.Format(
                                "Utilities.RegistryFactory: Unable to determine the simulator type ({0})", simType.ToString()));
                    }

                case STBDS:
                    switch (simType)
                    {
                        case FlightSimulator.SIMULTATOR_TYPE.FSX:
                            return new FsxStbDsRegistry();

                        case FlightSimulator.SIMULTATOR_TYPE.FSXSE:
                            return new FsxSeStbDsRegistry();

                        case FlightSimulator.SIMULTATOR_TYPE.P3D1_X86:
                            return new P3dStbDsRegistry();

                        case FlightSimulator.SIMULTATOR_TYPE.P3D2_X64:
                            return new P3dV2StbDsRegistry();

                        case FlightSimulator.SIMULTATOR_TYPE.P3D3_X64:
                            return new P3dV3StbDsRegistry();

                        default:
                            throw new InvalidOperationException(string.Format(
                                "Utilities.RegistryFactory: Unable to determine the simulator type ({0})", simType.ToString()));
                    }

                default:
                    throw new InvalidOperationException(string.Format(
                        "Utilities.RegistryFactory: Application name ({0}) not recognised.", app));
            }
        }
    }
}
