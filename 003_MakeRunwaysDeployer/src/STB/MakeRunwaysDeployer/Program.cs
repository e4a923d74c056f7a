/*
 * Copies the file named by the first argument over the path in the second, then waits two seconds.
 */
using System;
using System.IO;
using System.Threading;

namespace STB.MakeRunwaysDeployer
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            // With fewer than two arguments this throws IndexOutOfRangeException before anything
            // is copied.
            Console.WriteLine(string.Format("SuperTrafficBoard: Copying {0} to {1}.", args[0], args[1]));
            File.Copy(args[0], args[1], true);
            Thread.Sleep(2000);
        }
    }
}
