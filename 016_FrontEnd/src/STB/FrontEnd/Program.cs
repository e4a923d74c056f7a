/*
 * Entry point that allows one running instance, handles command-line arguments, then runs the
 * traffic board form for the first SimConnect client that loads: the SP2 wrapper, then SP1, then
 * RTM. Each loader returns true once Application.Run returns normally and false when its
 * SimConnect assembly is missing or fails to load, which moves Main on to the next one. A marker
 * file on disk skips the SP2 or SP1 attempt outright; RTM has no such file and is the last resort.
 * One ClientExceptionHandler is shared by all attempts.
 */
using System;
using System.Windows.Forms;
using System.IO;
using STB.Board;
using STB.Messages;
using STB.Simulator;
using System.Diagnostics;
using Microsoft.Win32;
using STB.SimConnectWrapper;
using STB.Utilities;

namespace STB.FrontEnd
{
    static class Program
    {
        /// <summary>
        /// Prefix checked against FileNotFoundException.FileName to tell a missing SimConnect
        /// assembly from any other missing file.
        /// </summary>
        const string SIMCONNECT_SIGNATURE = "Microsoft.FlightSimulator.SimConnect";
        /// <summary>
        /// Only the file's existence is checked; its contents are never read.
        /// </summary>
        const string IGNORE_SP1_PATH = @"C:\STB\IGNORE_SP1.cfg";
        const string IGNORE_SP2_PATH = @"C:\STB\IGNORE_SP2.cfg";

        static bool loadSP2(ClientExceptionHandler eh)
        {
            bool returnCode = false;
            if (File.Exists(IGNORE_SP2_PATH) == false)
            {
                try
                {
                    TrafficBoard tb = new SimConnectWrapperFsxXPack();
                    eh.trafficBoard = tb;

                    Application.Run(tb);
                    returnCode = true;
                }
                catch (FileNotFoundException exc)
                {
                    // A missing file that is not SimConnect is rethrown, wrapped as the inner
                    // exception, so it does not pass for a missing SP2 client and cause a silent
                    // fallback.
                    if (exc.FileName == null || exc.FileName.StartsWith(SIMCONNECT_SIGNATURE) == false)
                        throw new FileNotFoundException(null, exc);

                    returnCode = false;
                }
                catch (FileLoadException)
                {
                    // SimConnect was found but could not be loaded; the user is told via
                    // UnsupportedFS naming this version, and Main then tries SP1.
                    String[] p = { "FSX SP2" };
                    Language.Dialogue(Language.STRING_KEYS.UnsupportedFS, p);
                    returnCode = false;
                }
            }
            return returnCode;
        }

        /// <summary>
        /// Same flow as loadSP2 but with the SP1 wrapper and marker file; false here moves Main on
        /// to loadRTM.
        /// </summary>
        static bool loadSP1(ClientExceptionHandler eh)
        {
            bool returnCode = false;
            if (File.Exists(IGNORE_SP1_PATH) == false)
            {
                try
                {
                    TrafficBoard tb = new SimConnectWrapperFsxSp1();
                    eh.trafficBoard = tb;

                    Application.Run(tb);
                    returnCode = true;
                }
                catch (FileNotFoundException exc)
                {
                    if (exc.FileName == null || exc.FileName.StartsWith(SIMCONNECT_SIGNATURE) == false)
                        throw new FileNotFoundException(null, exc);

                    returnCode = false;
                }
                catch (FileLoadException)
                {
                    string[] p = { "FSX SP1" };
                    Language.Dialogue(Language.STRING_KEYS.UnsupportedFS, p);
                    returnCode = false;
                }
            }
            return returnCode;
        }
        /// <summary>
        /// Unlike the other loaders it has no marker file, and a missing SimConnect shows a dialog,
        /// since no further fallback follows.
        /// </summary>
        static bool loadRTM(ClientExceptionHandler eh)
        {
            bool returnCode = false;
            try
            {
                TrafficBoard tb = new SimConnectWrapperFsxRtm();
                eh.trafficBoard = tb;

                Application.Run(tb);
                returnCode = true;
            }
            catch (FileNotFoundException exc)
            {
                if (exc.FileName == null || exc.FileName.StartsWith(SIMCONNECT_SIGNATURE) == false)
                    throw new FileNotFoundException(null, exc);

                returnCode = false;
                // The exception message and stack trace are passed as the dialog's parameters.
                String[] p = { exc.Message, exc.StackTrace };
                Language.Dialogue(Language.STRING_KEYS.MISSING_SIMCONNECT_CLIENT, p);
            }
            catch (FileLoadException)
            {
                String[] p = { "FSX RTM" };
                Language.Dialogue(Language.STRING_KEYS.MISSING_SIMCONNECT_CLIENT_RTM, p);
                returnCode = false;
            }
            return returnCode;
        }


        /// <summary>
        /// STB Client's main method
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string ThisProcessName = Process.GetCurrentProcess().ProcessName;

            //only 1 instance permitted
            Process[] p = System.Diagnostics.Process.GetProcessesByName(ThisProcessName);
            // GetProcessesByName includes this process, so a count above one means another
            // instance is already running.
            if (p.Length > 1)//if there are already running instances
            {
                AlreadyRunning alreadyRunningDialog = new AlreadyRunning();
                alreadyRunningDialog.ShowDialog();
            }
            else
            {
                ClientExceptionHandler eh = new ClientExceptionHandler();

                // Arguments are handled before any board is created.
                CommandLine.HandleArguments(args);
                
                // Both settings are applied before the first Application.Run.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Bail out of FSX_SP2 fails
                if (!loadSP2(eh))
                {
                    // bail out if FSX_SP1 fails
                    if (!loadSP1(eh))
                    {
                        // bail out if FSX_RTM fails
                        loadRTM(eh);
                    }
                }
            }
        }
    }
}
