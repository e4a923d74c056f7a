/*
 * Runs as a console program that applies key=value command-line arguments to the UT2, STB and
 * STB-DS executable configuration files. Main first parses every argument into local values and
 * write flags, then does a reset and up to three updates in a fixed order: UT2 reset, UT2 update,
 * STB update, STB-DS update. The key names are public constants that Helper also uses to build the
 * same argument strings, so building and parsing stay matched. Any exception ends the run with a
 * message and a keypress wait, and the finally block closes the trace file and pauses before exit.
 */
using System;
using STB.Utilities;
using System.IO;
using STB.ExeConfig;
using STB.Messages;
using System.Threading;

namespace STB.UacConfigurator
{
    /// <summary>
    /// The main program executed to update STB configuration files.
    /// 
    /// Calling this program should be done via a mechanism to elevate Admin priviledges such as ShellExecute with 'runas' verb, or
    /// via a manifest file that elevates the process at launch.
    /// 
    /// Example: stbUacConfigurator ConfigFile=Ut2ExeConfig ut2HotKey=Alt ut2Port=27012 stbHost=localhost
    ///          stbUacConfigurator ConfigFile=StbExeConfig stbDsHost=localhost stbDsPort=27010 ut2Port=27011
    ///          stbUacConfigurator ConfigFile=StbExeConfig stbDsHost=localhost stbDsPort=0
    ///          
    /// The arguments are those returned by the Helper.BuildStbDeploymentString or 
    /// Helper.BuildUt2DeploymentString methods.
    /// </summary>
    public class StbUacConfigurator
    {
        /// <summary>
        /// Keys are matched by exact, case-sensitive string comparison in Main, so changing a
        /// constant changes both what Helper emits and what Main accepts.
        /// </summary>
        public const string UT2_HOT_KEY_KEY = "ut2HotKey";
        public const string STB_HOST_KEY = "stbHost";
        public const string UT2_PORT_KEY = "ut2Port";
        public const string STBDS_HOST_KEY = "stbDsHost";
        public const string STBDS_PORT_KEY = "stbDsPort";
        /// <summary>
        /// Unlike the other keys, UT2_Remove is read without a value, so it may appear alone with
        /// no "=".
        /// </summary>
        public const string UT2_REMOVE = "UT2_Remove";
        /// <summary>
        /// The ConfigFile value chooses which file to write; several ConfigFile arguments in one
        /// call set several flags, and each chosen file is written.
        /// </summary>
        public const string CONFIG_FILE_KEY = "ConfigFile";
        public const string UT2_EXE_CONFIG_VALUE = "Ut2ExeConfig";
        public const string STBDS_EXE_CONFIG_VALUE = "StbDsExeConfig";
        public const string STB_EXE_CONFIG_VALUE = "StbExeConfig";

        static void Main(string[] args)
        {
            // With no arguments the message stays on screen for 2 seconds before exit, and the
            // try/finally below is never entered.
            if (args.Length == 0)
            {
                Console.WriteLine("No Arguments.");
                Thread.Sleep(2000);
                return;
            }
            try
            {
                // for UT2
                string ut2HotKey = null;

                // for UT2 and STB
                string stbHost = null;
                // -1 marks a port that no argument supplied and is passed unchanged to the Update
                // calls; for example BuildStbDeploymentString with ut2Port 0 omits the ut2Port
                // argument, so StbExeConfigFile.Update receives -1.
                int ut2Port = -1;

                // for STB-DS and STB
                string stbdsHost = null;
                int stbdsPort = -1;

                // command line switches
                bool writeUt2 = false;
                bool writeStb = false;
                bool writeStbds = false;
                bool resetUt2 = false;

                foreach (string arg in args)
                {
                    // "stbDsHost=localhost" splits into "stbDsHost" and "localhost"; a valued key
                    // given without "=" throws IndexOutOfRangeException at cmdParts[1], ending the
                    // run in the catch block. Text after a second "=" is ignored, and when a key
                    // repeats the last value wins.
                    string[] cmdParts = arg.Split(new char[] { '=' });
                    switch (cmdParts[0])
                    {
                        case UT2_HOT_KEY_KEY:
                            ut2HotKey = cmdParts[1];
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting ut2HotKey " + ut2HotKey);
                            break;
                        case STB_HOST_KEY:
                            stbHost = cmdParts[1];
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting stbHost " + stbHost);
                            break;
                        case UT2_PORT_KEY:
                            // Non-numeric or out-of-range text makes Convert.ToInt32 throw, and
                            // because all writes come after this loop, no file is written in that
                            // case.
                            ut2Port = Convert.ToInt32(cmdParts[1]);
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting ut2Port " + ut2Port);
                            break;
                        case UT2_REMOVE:
                            resetUt2 = true;
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting ut2Hotkey, ut2Port and stbHost to UT2 factory values.");
                            break;

                        case STBDS_HOST_KEY:
                            stbdsHost = cmdParts[1];
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting stbDsHost " + stbdsHost);
                            break;
                        case STBDS_PORT_KEY:
                            stbdsPort = Convert.ToInt32(cmdParts[1]);
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting stbDsPort " + stbdsPort);
                            break;
                        case CONFIG_FILE_KEY:
                            switch (cmdParts[1])
                            {
                                case UT2_EXE_CONFIG_VALUE:
                                    writeUt2 = true;
                                    if (TraceLog.isActive)
                                        TraceLog.Write("Will update UT2");
                                    break;
                                case STBDS_EXE_CONFIG_VALUE:
                                    writeStbds = true;
                                    if (TraceLog.isActive)
                                        TraceLog.Write("Will update STB-DS");
                                    break;
                                case STB_EXE_CONFIG_VALUE:
                                    writeStb = true;
                                    if (TraceLog.isActive)
                                        TraceLog.Write("Will update STB");
                                    break;
                                default:
                                    WriteMessage("Error, unrecognised Config File Type " + cmdParts[1]);
                                    break;
                            }
                            break;
                        // Unknown keys are reported but parsing continues with the next argument.
                        default:
                            WriteMessage("Error, unrecognised keyword " + cmdParts[0]);
                            break;
                    }
                }


                #region write UT2 Standalone by calling Ut2ExeConfig methods

                // Reset runs before Update, so a call with both UT2_Remove and
                // ConfigFile=Ut2ExeConfig resets first and then applies the given values.
                if (resetUt2)
                {
                    Console.WriteLine(String.Format("Resetting UT2 Configuration to factory values."));
                    new Ut2ExeConfigFile().Reset();
                }

                // Update receives null or -1 for any UT2 value that no argument supplied.
                if (writeUt2)
                {
                    Console.WriteLine(String.Format("Updating UT2 Configuration: HotKey:{0}, STB Host:{1}, STB-UT2 Port:{2}",
                        ut2HotKey, stbHost, ut2Port));
                    new Ut2ExeConfigFile().Update(ut2HotKey, stbHost, ut2Port);
                }

                #endregion

                #region write STB configuration file by calling STB  methods


                if (writeStb)
                {
                    Console.WriteLine(String.Format("Updating STB Configuration: STB-UT2 Port:{0}, STB-DS Host:{1}, STB-DS Port:{2}",
                        ut2Port, stbdsHost, stbdsPort));
                    new StbExeConfigFile().Update(ut2Port, stbdsHost, stbdsPort);
                }
                #endregion

                #region write STB-DS configuration file

                // Only the port is written for STB-DS; stbDsHost is not used here.
                if (writeStbds)
                {
                    Console.WriteLine(String.Format("Updating STB-DS Configuration: STB-DS Port:{0}",
                        stbdsPort));
                    new StbDsExeConfigFile().Update(stbdsPort);
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Waits for a key so the exception text can be read before the finally block's
                // message and delay.
                WriteMessage(String.Format("An Exception Occurred.\n\n{0}\n\n{1}\n\nPress any key to close this window.",
                    ex.Message, ex.StackTrace));
                Console.ReadKey();
            }
            finally
            {
                // Runs on every path once arguments exist, including after an exception.
                TraceLog.CloseTraceFile();
                WriteMessage("Complete.  This window will close automatically in 4 seconds.");
                Thread.Sleep(4000);
            }
        }

        /// <summary>
        /// Echoes to the console and, when tracing is active, also to the trace log with a prefix.
        /// </summary>
        static void WriteMessage(string msg)
        {
            Console.WriteLine(msg);
            if (TraceLog.isActive)
                TraceLog.Write("StbUacConfigurator: " + msg);
        }
    }
}
