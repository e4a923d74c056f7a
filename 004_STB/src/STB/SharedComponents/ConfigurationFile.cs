/*
 * Reads the ini settings once, when a subclass is constructed, and hands each line it does not
 * handle itself to the subclass. The constructor first sets UT2 support from the detected
 * simulator type. ReadConfigFile then finds the file and tracks the current [section] header. It
 * applies the trace, trace-flush and UT2 sections directly and sends every other line to
 * ProcessStanza. Because all this runs inside the base constructor, ProcessStanza executes before
 * the subclass constructor body.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace STB.SharedComponents
{
    /// CLASS:      ConfigurationFile
    /// PURPOSE:    This class extracts simulator variables from the ini file.
    public abstract class ConfigurationFile
    {
        /// <summary>
        /// Fallback file name, used when no ini named after the running executable exists.
        /// </summary>
        protected const string DEFAULT_CONFIGURATION_FILE = "TrafficBoard.ini";

        /// <summary>
        /// Null unless a subclass field initializer sets it, since those run before this base
        /// constructor. After reading, it holds the last path that was tried.
        /// </summary>
        protected string _configPath;
        private bool _ut2Supported;

        #region Protected Methods
        /// <summary>
        /// Receives the current section header with its brackets (null for lines before any header)
        /// and the trimmed line. It is called in file order for each line the built-in sections do
        /// not consume.
        /// </summary>
        protected abstract void ProcessStanza(string stanza, string line);
        #endregion

        #region Public Properties
        public bool isUt2Supported
        {
            get { return _ut2Supported; }
        }
        #endregion

        #region Constructors
        public ConfigurationFile()
        {
            // FSX and FSX_SE start with UT2 support on. The ini file can turn it on for other
            // simulators but never turns it off.
            if(FlightSimulator.GetSimulator() == FlightSimulator.SIMULTATOR_TYPE.FSX || 
                FlightSimulator.GetSimulator() == FlightSimulator.SIMULTATOR_TYPE.FSX_SE)
            {
                _ut2Supported = true;
            }
            else
            {
                _ut2Supported = false;
            }

            ReadConfigFile();
        }
        #endregion

        #region Private Methods
        private void ReadConfigFile()
        {
            string line;
            string stanza = null;

            FileHelper fileHelper = FileHelper.Instance;

            // The executable name picks the file, so an app named X.exe looks for the file
            // GetStbAppDataFile resolves for X.ini.
            if(_configPath == null)
            {
                // This is a plug in search for the matching ini file.
                string currentAppName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                string ut2Ini = String.Format("{0}.ini", currentAppName);
                _configPath = fileHelper.GetStbAppDataFile(ut2Ini);
            }

            // If that file is missing, fall back to TrafficBoard.ini. If that is missing too,
            // nothing is read and ProcessStanza is never called.
            if (!File.Exists(_configPath))
            {
                _configPath = fileHelper.GetStbAppDataFile(DEFAULT_CONFIGURATION_FILE);
                if (!File.Exists(_configPath))
                    return;
            }

            StreamReader sr = null;
            try
            {
                sr = File.OpenText(_configPath);
                line = sr.ReadLine();
                while (line != null)
                {
                    line = line.Trim();
                    // Trimming comes first, so blank lines and indented lines starting with # are
                    // skipped as well.
                    if (line.Length > 0 && !line.StartsWith("#"))
                    {
                        // Any line starting with [ becomes the current section, compared later by
                        // exact, case-sensitive text including the brackets.
                        if (line.Substring(0, 1) == "[")
                        {
                            stanza = line;
                        }
                        else if(stanza == "[Trace]")
                        {
                            ConfigureTrace(line);
                        }
						else if(stanza == "[Trace Flush]" && line.Trim().ToUpper() == "TRUE")
						{
                            TraceLog.flush = true;
						}
						else if(stanza == "[UT2 AI Supported]" && line.Trim().ToUpper() == "TRUE")
						{
							_ut2Supported = true;
						}
                        else
                        {
                            // The value test is part of the branch conditions above, so a line
                            // such as FALSE under [Trace Flush] or [UT2 AI Supported] ends up here
                            // instead of being dropped.
                            ProcessStanza(stanza, line);
                        }
                    }
                    line = sr.ReadLine();
                }
            }
            finally
            {
                sr.Close();
            }
        }

        private void ConfigureTrace(string value)
        {
            // Only TRUE (any case) opens tracing; the log is a .txt file named after the running
            // executable, resolved the same way as the ini file.
            if (value.ToUpper() != "TRUE")
                return;

            FileHelper fileHelper = FileHelper.Instance;

            string filename = Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".txt";
            string traceFile = fileHelper.GetStbAppDataFile(filename); 
            TraceLog.OpenTraceFile(traceFile);
        }

        #endregion
    }
}
