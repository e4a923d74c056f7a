/*
 * Runs the data server window only when no other process with this executable's name exists, so a
 * second launch exits silently; arguments go to CommandLine handling and to StbDataServer.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using STB.Utilities;

namespace StbDataTransport
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length < 2)
            {
                CommandLine.HandleArguments(args);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new StbDataServer(args));
            }
        }
    }
}
