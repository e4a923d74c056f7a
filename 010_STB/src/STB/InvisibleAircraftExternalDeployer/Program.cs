/*
 * Deploys or removes the invisible aircraft in the current simulator, depending on the first
 * command-line argument, so at least one argument is required. Both outcomes are confirmed with
 * IsDeployed: failures wait for a key press so the message stays readable, and successes exit
 * after five seconds.
 */
using System;
using System.Threading;
using STB.DeployableObjects;
using STB.Simulator;

namespace STB.InvisibleAircraftExternalDeployer
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var handler = new InvisibleAircraftDeployer(false);

            // The argument must match the enum member name "Deploy" exactly, case included; any
            // other value runs removal.
            if (args[0] == DeployableObjects.DeployableObjects.Action.Deploy.ToString())
            {
                Console.WriteLine("SuperTrafficBoard: Deploying WeltaTor Invisible Aircraft to " +
                                  FlightSimulator.GetSimulatorName());

                string failedReason = null;
                // A false return means failedReason was filled in. A true return is still
                // confirmed by IsDeployed below.
                if (handler.Deploy(ref failedReason) == false)
                {
                    Console.WriteLine("The deployment failed due to the following reason:");
                    Console.WriteLine(failedReason);
                    EndOnKeyPress();
                    return;
                }

                if (handler.IsDeployed())
                {
                    Console.WriteLine("Complete.");
                    EndAfterSleep();
                }
                else
                {
                    Console.WriteLine("The operation was not successful.");
                    EndOnKeyPress();
                }
            }
            else
            {
                Console.WriteLine("SuperTrafficBoard: Removing WeltaTor Invisible Aircraft from " +
                                  FlightSimulator.GetSimulatorName());
                // Remove returns nothing, so success is judged only by checking IsDeployed
                // afterwards.
                handler.Remove();
                if (handler.IsDeployed())
                {
                    Console.WriteLine("The operation was not successful.");
                    EndOnKeyPress();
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
