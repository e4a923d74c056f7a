/*
 * Installs or removes the invisible aircraft in the simulator through one deployer, choosing by
 * the first command-line argument. Each path then checks the result by asking the deployer whether
 * the aircraft is deployed. Failures wait for a key press so the message stays readable, and
 * successes pause five seconds before exiting.
 */
using DeployableObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace STB.SharedComponents
{
    class Program
    {
        static void Main(string[] args)
        {
            InvisibleAircraftDeployer deployer = new InvisibleAircraftDeployer(false);
            // Only an exact, case-sensitive match with the Install action's name deploys; any
            // other first argument, even a misspelled one, removes.
            if (args[0] == DeployableObjects.Action.Install.ToString())
            {
                Console.WriteLine("SuperTrafficBoard: Deploying WeltaTor Invisible Aircraft to " + FlightSimulator.GetSimulatorName());
                string error = null;

                // Deploy reports failure through its return value and puts the reason in error; a
                // true result is still confirmed by IsDeployed below.
                if (!deployer.Deploy(ref error))
                {
                    Console.WriteLine("The deployment failed due to the following reason:");
                    Console.WriteLine(error);
                    EndOnKeyPress();
                    return;
                }

                if (deployer.IsDeployed())
                {
                    Console.WriteLine("Complete.");
                    EndAfterSleep();
                }
                else
                {
                    Console.WriteLine("The operation was not successful.");
                    EndOnKeyPress();
                    return;
                }
            }
            else
            {
                Console.WriteLine("SuperTrafficBoard: Removing WeltaTor Invisible Aircraft from " + FlightSimulator.GetSimulatorName());
                // Remove returns nothing, so success is judged only by IsDeployed returning false
                // afterwards.
                deployer.Remove();

                if (deployer.IsDeployed())
                {
                    Console.WriteLine("The operation was not successful.");
                    EndOnKeyPress();
                    return;
                }
                else
                {
                    Console.WriteLine("Complete.");
                    EndAfterSleep();
                }
            }
        }

        private static void EndOnKeyPress()
        {
            Console.WriteLine("Press any key to exit.");
            Console.ReadKey();
        }

        private static void EndAfterSleep()
        {
            Console.WriteLine("This window will close in 5 seconds.");
            Thread.Sleep(5000);
        }
    }
}
