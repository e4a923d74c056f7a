/*
 * Copies the first argument's file to the second argument's path, overwriting it, then waits two
 * seconds.
 */
using System.IO;
using System.Threading;

namespace MakeRunwaysDeployer
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            // Fewer than two arguments throws here, before anything is copied.
            System.Console.WriteLine($"SuperTrafficBoard: Copying {args[0]} to {args[1]}.");
            File.Copy(args[0], args[1], true);
            Thread.Sleep(2000);
        }
    }
}
