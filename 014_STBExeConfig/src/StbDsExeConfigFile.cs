/*
 * Reads the service configuration of the StbDataServer.exe executable beside this program, finds
 * the two endpoints of its data service, and lets their shared port be rewritten and saved. Load
 * runs from the constructor. It keeps the opened configuration and both endpoint elements in
 * fields, and Update edits those elements in place before saving the same configuration object.
 * Reset is Update with the default port. The port property reads the live endpoint, so it shows an
 * Update even before the file is read again.
 */
using System;
using System.Configuration;
using System.ServiceModel.Configuration;
using System.Windows.Forms;

using STB.Messages;

namespace STB.ExeConfig
{
    public class StbDsExeConfigFile
    {
        /// <summary>
        /// These are endpoint positions within the service element: index 0 is expected to carry
        /// the airport contract and index 1 the IStbUt2Data contract, and Load swaps its two
        /// references when index 1 does not.
        /// </summary>
        public const string STB_DS_SERVICE = "StbDataTransport.StbDataService";
        public const int STB_DS_SQLITE_SERVICE_ENDPOINT = 1;
        public const int STB_DS_AIRPORT_SERVICE_ENDPOINT = 0;
        public const int DEFAULT_STB_DS_PORT = 32123;

        private System.Configuration.Configuration _config;
        private ServiceEndpointElement _sqliteEndpoint;
        private ServiceEndpointElement _airportEndpoint;

        /// <summary>
        /// Load clears this when a contract check fails, and nothing sets it back to true, so a
        /// later Load on the same object that passes still leaves it false.
        /// </summary>
        public bool isValid { get { return _valid; } }
        public int StbDataServerPort { get { return _sqliteEndpoint.Address.Port; } }
        /// <summary>
        /// Reads and writes the AutoStartWithSim application setting, and each assignment saves the
        /// settings at once.
        /// </summary>
        public bool AutoMinimize
        {
            get { return StbExeConfiguration.Properties.Settings.Default.AutoStartWithSim; }
            set
            {
                StbExeConfiguration.Properties.Settings.Default.AutoStartWithSim = value;
                StbExeConfiguration.Properties.Settings.Default.Save();
            }
        }
        private bool _valid = true;
        public StbDsExeConfigFile()
        {
            Load();
        }

        private string GetPath()
        {
            // This is the path of the executable itself; OpenExeConfiguration takes that path and
            // opens the .config file next to it.
            return string.Format("{0}\\StbDataServer.exe", System.Windows.Forms.Application.StartupPath);
        }
        public void Load()
        {
            string stbDSExeConfig = GetPath();

            if (!System.IO.File.Exists(stbDSExeConfig))
                throw new InvalidOperationException(string.Format("StbDsExeConfigFile.Load: Could not find {0}.config", stbDSExeConfig));
            if (TraceLog.isActive) TraceLog.Write(string.Format("StbDsExeConfigFile.Load: Loading {0}", stbDSExeConfig));

            _config = System.Configuration.ConfigurationManager.OpenExeConfiguration(stbDSExeConfig);
            ServiceElementCollection serviceElements = ServiceModelSectionGroup.GetSectionGroup(_config).Services.Services;

            // The service is found by its name, but the two endpoint elements are taken by
            // position, not by contract.
            ServiceElement serveElem = serviceElements[STB_DS_SERVICE];
            _sqliteEndpoint = serveElem.Endpoints[STB_DS_SQLITE_SERVICE_ENDPOINT]; 
            _airportEndpoint = serveElem.Endpoints[STB_DS_AIRPORT_SERVICE_ENDPOINT]; 

            // When index 1 does not carry IStbUt2Data, the two references are swapped and Load
            // returns at once, so on this path the airport contract is not checked and the port is
            // not traced.
            if (!_sqliteEndpoint.Contract.EndsWith("IStbUt2Data"))
            {
                _airportEndpoint = serveElem.Endpoints[STB_DS_SQLITE_SERVICE_ENDPOINT];
                _sqliteEndpoint = serveElem.Endpoints[STB_DS_AIRPORT_SERVICE_ENDPOINT]; 

                TraceLog.Write("StbDsExeConfigFile.Load: Contracts incorrect, swapping.");
                return;
            }
            else if (!_sqliteEndpoint.Contract.EndsWith("IStbUt2Data"))
            {
                MessageBox.Show("Error in IStbUt2Data Contract");
                _valid = false;
                if (TraceLog.isActive) TraceLog.Write("StbDsExeConfigFile.Load: Error in IStbUt2Data contract");
                return;
            }
            else if (!_airportEndpoint.Contract.EndsWith("IStbAirportData"))
            {
                // This runs only when index 1 does carry IStbUt2Data. A wrong airport contract
                // marks the object invalid and shows a message box, but the endpoint references
                // are kept, so Update can still write and save them.
                MessageBox.Show("Error in IStbAirportData Contract");
                _valid = false;
                if (TraceLog.isActive) TraceLog.Write("StbDsExeConfigFile.Load: Error in IStbAirportData contract");
                return;
            }
            else
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("StbDsExeConfigFile.Load: stbDSPort:{0}", _sqliteEndpoint.Address.Port));
            }
 
        }
        public void Update(int dataServerPortUpdate)
        {
            if (TraceLog.isActive) TraceLog.Write(string.Format("StbDsExeConfigFile.Update: updated port: {0}",dataServerPortUpdate));

            if (dataServerPortUpdate > -1)
            {
                string sqliteLocation = string.Format("net.tcp://localhost:{0}/stbdata/Ut2Service", dataServerPortUpdate);
                _sqliteEndpoint.Address = new Uri(sqliteLocation);

                string airportLocation = string.Format("net.tcp://localhost:{0}/stbdata/AirportService", dataServerPortUpdate);
                _airportEndpoint.Address = new Uri(airportLocation);

                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("StbExeConfigFile.Save STB Data Server sqlite and airport URIs:{0}\n{1}",
                        sqliteLocation, airportLocation));
            }
            // A denied save is traced and then rethrown, so the caller can tell that the file
            // was not written; other configuration errors are rethrown.
            try
            {
                _config.Save();
            }
            catch (UnauthorizedAccessException e)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(string.Format("StbDsExeConfig.Update: {0}", e));
                throw;
            }
            catch (ConfigurationErrorsException cee)
            {
                // The inner type is compared exactly, so a subclass of UnauthorizedAccessException
                // wrapped here goes to the untraced rethrow.
                if (cee.InnerException != null && cee.InnerException.GetType() == typeof(UnauthorizedAccessException))
                {
                    if (TraceLog.isActive)
                        TraceLog.Write(string.Format("StbDsExeConfig.Update: {0}", cee));
                    throw;
                }
                else throw cee;
            }

         }
        /// <summary>
        /// Writes DEFAULT_STB_DS_PORT into both endpoint addresses and saves, and the same
        /// exceptions as Update reach the caller.
        /// </summary>
        public void Reset()
        {
            Update(DEFAULT_STB_DS_PORT);
        }
    }
}
