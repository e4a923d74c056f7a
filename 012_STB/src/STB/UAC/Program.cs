/*
 * Runs as a command-line configurator: Main reads each argument as a key=value token and collects
 * host, port and hot key values, plus flags naming which executable configuration files to change.
 * It then applies them in a fixed order: UT2 reset, UT2 update, STB update, STB-DS update. Values
 * are shared across updates, so one ut2Port token feeds both the UT2 and STB files. Any exception
 * stops the run and is shown with its stack trace. The finally block then closes the trace log and
 * keeps the window open briefly.
 */
using System;

using STB.SharedComponents;
using STB.ExeConfig;
using System.Threading;

namespace STB.UAC
{
	public class StbUacConfigurator
	{
        /// <summary>
        /// These key and value constants are also the token vocabulary Helper uses to build
        /// argument strings, so changing one changes both sides.
        /// </summary>
        public const string UT2_HOT_KEY_KEY = "ut2HotKey";
        public const string STB_HOST_KEY = "stbHost";
        public const string UT2_PORT_KEY = "ut2Port";
        public const string STBDS_HOST_KEY = "stbDsHost";
        public const string STBDS_PORT_KEY = "stbDsPort";
        public const string UT2_REMOVE = "UT2_Remove";

        public const string CONFIG_FILE_KEY = "ConfigFile";
        public const string UT2_EXE_CONFIG_VALUE = "Ut2ExeConfig";
        public const string STBDS_EXE_CONFIG_VALUE = "StbDsExeConfig";
        public const string STB_EXE_CONFIG_VALUE = "StbExeConfig";

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
        static void Main(string[] args)
		{
            // With no arguments the program returns before the try block, so the trace file is not
            // closed and the closing message is not shown; the pause only lets the user read the
            // message.
            if(args.Length == 0)
            {
                Console.WriteLine("No Arguments.");
                Thread.Sleep(2000);
                return;
            }

            try
            {
                String ut2HotKey = null;
                String stbHost = null;
                // -1 and null mark values that no token supplied; if a ConfigFile token asks for
                // that file, they are passed unchanged to the Update calls below.
                int ut2Port = -1;

                String stbDsHost = null;
                int stbDsPort = -1;


                bool updateUT2 = false; 
                bool updateSTBDS = false;
                bool updateSTB = false;
                bool removeUt2 = false;

                foreach (string param in args)
                {
                    //split first value after =
                    string[] separatedParams = param.Split('=');

                    //check first part (before =)
                    switch (separatedParams[0])
                    {
                        case UT2_HOT_KEY_KEY:
                            ut2HotKey = separatedParams[1];
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting ut2HotKey " + ut2HotKey);
                            break;
                        case STB_HOST_KEY:
                            stbHost = separatedParams[1];
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting stbHost " + stbHost);
                            break;
                        case UT2_PORT_KEY:
                            // Convert.ToInt32 throws FormatException on non-numeric text, which
                            // also ends the run through the catch.
                            ut2Port = Convert.ToInt32(separatedParams[1]);
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting ut2Port " + ut2Port);
                            break;
                        // UT2_Remove takes no value; only its key is checked.
                        case UT2_REMOVE:
                            removeUt2 = true;
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting ut2Hotkey, ut2Port and stbHost to UT2 factory values.");
                            break;
                        case STBDS_HOST_KEY:
                            stbDsHost = separatedParams[1];
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting stbDsHost " + stbDsHost);
                            break;
                        case STBDS_PORT_KEY:
                            stbDsPort = Convert.ToInt32(separatedParams[1]);
                            if (TraceLog.isActive)
                                TraceLog.Write("Setting stbDsPort " + stbDsPort);
                            break;

                        // Several ConfigFile tokens may appear, each setting one flag, so a single
                        // run can update several files.
                        case CONFIG_FILE_KEY :
                            switch (separatedParams[1])
                            {
                                case UT2_EXE_CONFIG_VALUE :
                                    updateUT2 = true;
                                    if (TraceLog.isActive)
                                        TraceLog.Write("Will update UT2");
                                    break;
                                case STBDS_EXE_CONFIG_VALUE :
                                    updateSTBDS = true;
                                    if (TraceLog.isActive)
                                        TraceLog.Write("Will update STB-DS");
                                    break;
                                case STB_EXE_CONFIG_VALUE :
                                    updateSTB = true;
                                    if (TraceLog.isActive)
                                        TraceLog.Write("Will update STB");
                                    break;
                                
                                default :
                                    WriteMessage("Error, unrecognised Config File Type " + separatedParams[1]);
                                    break;
                            }

                            break;

                        // Unknown keys and config types are reported, but parsing continues with
                        // the next token.
                        default:
                            WriteMessage("Error, unrecognised keyword " + separatedParams[0]);
                            break;
                    }
                }

                // The reset runs before the UT2 update, so a run with both restores factory values
                // and then writes the given ones.
                if (removeUt2)
                {
                    Console.WriteLine(String.Format("Resetting UT2 Configuration to factory values."));
                    Ut2ExeConfigFile ut2ExeConfigFile = new Ut2ExeConfigFile();
                    ut2ExeConfigFile.Reset();
                }

                if (updateUT2)
                {
                    Console.WriteLine(String.Format("Updating UT2 Configuration: HotKey:{0}, STB Host:{1}, STB-UT2 Port:{2}",
                        ut2HotKey, stbHost, ut2Port));

                    Ut2ExeConfigFile ut2ExeConfigFile = new Ut2ExeConfigFile();
                    ut2ExeConfigFile.Update(ut2HotKey, stbHost, ut2Port);
                }

                if (updateSTB)
                {
                    Console.WriteLine(String.Format("Updating STB Configuration: STB-UT2 Port:{0}, STB-DS Host:{1}, STB-DS Port:{2}",
                        ut2Port, stbDsHost, stbDsPort));

                    StbExeConfigFile stbExeConfigFile = new StbExeConfigFile();
                    stbExeConfigFile.Update(ut2Port, stbDsHost, stbDsPort);
                }

                if (updateSTBDS)
                {
                    Console.WriteLine(String.Format("Updating STB-DS Configuration: STB-DS Port:{0}",
                        stbDsPort));

                    StbDsExeConfigFile stbDsExeConfigFile = new StbDsExeConfigFile();
                    stbDsExeConfigFile.Update(stbDsPort);
                }
            }
            catch (Exception ex)
            {
                WriteMessage(String.Format("An Exception Occurred.\n\n{0}\n\n{1}\n\nPress any key to close this window."
                    ,ex.Message, ex.StackTrace));
                // Waits for a key so the error stays on screen before the finally block prints its
                // message and sleeps.
                Console.ReadKey();
            }
            finally
            {
                // Runs after both success and exception, so the trace file is closed on every run
                // that reaches the try block.
                TraceLog.CloseTraceFile();
                WriteMessage("Complete.  This window will close automatically in 4 seconds.");
                Thread.Sleep(4000);
            }
		}

        /// <summary>
        /// Writes to the console and, when tracing is active, also to the trace log with a
        /// class-name prefix.
        /// </summary>
        private static void WriteMessage( String msg )
        {
            Console.WriteLine(msg);
            if (TraceLog.isActive)
                TraceLog.Write("StbUacConfigurator: " + msg);
        }

	}
}
