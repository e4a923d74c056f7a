/*
 * Reads the service configuration of TrafficBoardFrontEnd.exe, which sits beside this program: the
 * base address of its transmission service and the client endpoints through which it reaches the
 * data server. Load caches the transmission port and the data server host and port in fields, and
 * keeps the configuration elements. Update edits those elements and saves, but only when a value
 * differs from the cached fields. A save refused for lack of rights goes to UpdateWithElevation
 * instead of being thrown, while other save errors are shown in a message box and rethrown. Reset
 * applies the default values, and AreChangesApplied compares the fields with a freshly loaded
 * copy.
 */
using System;
using System.Net;
using System.Configuration;
using System.Text;
using System.ServiceModel.Configuration;
using System.Windows.Forms;

using STB.Utilities;
using STB.Messages;
using STB.UacConfigurator;


namespace STB.ExeConfig
{
	/// <summary>
	/// Summary description for StbExeConfigFile.
	/// </summary>
	public class StbExeConfigFile
	{
        public const string UT2_TRANSMISSION_SERVICE = "STB.Ut2Interface.Ut2Server";
        public const int UT2_TRANSMISSION_ENDPOINT = 0;

        public const string DEFAULT_STB_DS_HOST = "null";
        public const int DEFAULT_STB_DS_PORT = 32123;

        public const int NULL_PORT = -1;

		/// <summary>
		/// Only Load sets these three. Update edits the two element references in place, which is
		/// how _config.Save comes to write the changes.
		/// </summary>
		private Configuration _config;
        private BaseAddressElement _serviceAddress;
        private ChannelEndpointElementCollection _clientEndpoints;

		/// <summary>
		/// These are cached values from the file. Update uses them to fill in arguments that were
		/// not given and to decide whether anything changed.
		/// </summary>
		private int _ut2TransmissionPort;
		private string _stbDataServerHost;
		private int _stbDataServerPort;

        public int ut2TransmissionPort { get { return _ut2TransmissionPort; } }
        public string StbDataServerHost { get { return _stbDataServerHost; } }
        public int StbDataServerPort { get { return _stbDataServerPort; } }

		/// <summary>
		/// Constructor
		/// </summary>
		public StbExeConfigFile()
		{
            if (TraceLog.isActive) TraceLog.Write("> StbExeConfigFile.StbExeConfigFile()");
			Load();
            if (TraceLog.isActive) TraceLog.Write("< StbExeConfigFile.StbExeConfigFile()");
		}

        /// <summary>
        /// This is the path of the executable; OpenExeConfiguration opens the .config file beside
        /// it.
        /// </summary>
        protected string GetPath()
        {
            return string.Format("{0}\\TrafficBoardFrontEnd.exe",System.Windows.Forms.Application.StartupPath);
        }

		/// <summary>
		/// Load configuration file into class fields
		/// </summary>
		protected void Load()
		{
            if (TraceLog.isActive) TraceLog.Write("> StbExeConfigFile.Load()");
            
            string exeConfigPath = GetPath();

			if(!System.IO.File.Exists(exeConfigPath))
				throw new InvalidOperationException(string.Format("StbExeConfigFile.Load: Could not find {0}.config", exeConfigPath));
            if (TraceLog.isActive) TraceLog.Write(string.Format("StbExeConfigFile.Load: Loading {0}", exeConfigPath));

            // open the .config file
			_config = System.Configuration.ConfigurationManager.OpenExeConfiguration(exeConfigPath);

            // capture the service element
            ServiceModelSectionGroup group = ServiceModelSectionGroup.GetSectionGroup(_config);
            // The service is looked up by name, and only the first base address of its host is
            // parsed and rewritten.
            ServiceElement service = group.Services.Services[UT2_TRANSMISSION_SERVICE];
            HostElement host = service.Host;
            _serviceAddress = host.BaseAddresses[0];

			// UT2 Transmission Port
			string[] ut2ConnectionParts = _serviceAddress.BaseAddress.Split(':')[2].Split('/');
			_ut2TransmissionPort = Convert.ToInt32(ut2ConnectionParts[0]);

			// STB Data Server connection properties
            ClientSection client = group.Client;
			_clientEndpoints = client.Endpoints;
			// Host and port come from client endpoint 0 only. Update writes the Ut2Service URI
			// into endpoint 0 and the AirportService URI into endpoint 1, always on the same host
			// and port.
			_stbDataServerHost = _clientEndpoints[0].Address.Host;
			_stbDataServerPort = _clientEndpoints[0].Address.Port;

            if (TraceLog.isActive) TraceLog.Write(string.Format("< StbExeConfigFile.Load(): ut2TransmissionPort:{0}, stbDSHost:{1}, stbDSPort:{2}",
                this._ut2TransmissionPort, this._stbDataServerHost, this._stbDataServerPort));
		}

        // update with a possibly new local STB Data Server host
        public void Update(string simComputerName)
        {
            // Passes -1 for both ports so the three-argument Update falls back to the loaded
            // values; a null name also keeps the loaded host.
            if (TraceLog.isActive) TraceLog.Write(string.Format("> StbExeConfigFile.Update() simComputerName:"+simComputerName));
            Update(-1, simComputerName, -1);
            if (TraceLog.isActive) TraceLog.Write("< StbExeConfigFile.Update()");
        }

		/// <summary>
		/// Update and save configuration file from class fields
		/// </summary>
		public void Update(int ut2PortUpdate, string stbdsHostUpdate, int stbdsPortUpdate)
		{
            if (TraceLog.isActive) TraceLog.Write(string.Format("> StbExeConfigFile.Update: ut2Port:{0}, dsHost:{1}, dsPort:{2}", ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate));

            // set messy defaults
            if (ut2PortUpdate == -1) ut2PortUpdate = _ut2TransmissionPort;
            if (stbdsHostUpdate == null) stbdsHostUpdate = _stbDataServerHost;
            if (stbdsPortUpdate == -1) stbdsPortUpdate = _stbDataServerPort;
            // Lowercasing happens before the comparison below, so a name that differs from a
            // lowercase loaded host only in case causes no rewrite.
            stbdsHostUpdate = stbdsHostUpdate.ToLower();
            if (TraceLog.isActive) TraceLog.Write(string.Format("StbExeConfigFile.Update: After defaulting: ut2Port:{0}, dsHost:{1}, dsPort:{2}", ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate));
            
            // determine if an update is required
            bool saveRequired = false;
            if (ut2PortUpdate != _ut2TransmissionPort)
            {
                // The base address is rebuilt from localhost and the port only, which drops any
                // path the loaded address had. Load can still parse it, because 31124 split on '/'
                // is just 31124.
                _serviceAddress.BaseAddress = string.Format("net.tcp://localhost:{0}", ut2PortUpdate);
                _ut2TransmissionPort = ut2PortUpdate;
                saveRequired = true;
                if (TraceLog.isActive) TraceLog.Write(string.Format("StbExeConfigFile.Update: Changed UT2 Transmission URI: {0}", _serviceAddress.BaseAddress));
            }
            // The stored port of the transmission service is kept in step with the base address
            // above, so a later comparison of it against the file matches after a save.
            if (stbdsHostUpdate != _stbDataServerHost || stbdsPortUpdate != this._stbDataServerPort)
            {
                // Both client URIs share one host and port; only the path differs between them.
                string ut2URI = string.Format("net.tcp://{0}:{1}/stbdata/Ut2Service", stbdsHostUpdate, stbdsPortUpdate);
                string airportURI = string.Format("net.tcp://{0}:{1}/stbdata/AirportService", stbdsHostUpdate, stbdsPortUpdate);
                _clientEndpoints[0].Address = new Uri(ut2URI);
                _clientEndpoints[1].Address = new Uri(airportURI);

                _stbDataServerHost = stbdsHostUpdate;
                _stbDataServerPort = stbdsPortUpdate;
                saveRequired = true;
                if (TraceLog.isActive) TraceLog.Write(string.Format("StbExeConfigFile.Update STB Data Server URI 0:{0}", _clientEndpoints[0].Address));
                if (TraceLog.isActive) TraceLog.Write(string.Format("StbExeConfigFile.Update STB Data Server URI 1:{0}", _clientEndpoints[1].Address));
            }

            if (saveRequired)
            {
                // Mono's Configuration.Save drops a section that was read but left unchanged (the
                // services, the client endpoints), so the addresses are written back as they stand (no
                // change on Windows).
                _serviceAddress.BaseAddress = _serviceAddress.BaseAddress;
                _clientEndpoints[0].Address = _clientEndpoints[0].Address;
                _clientEndpoints[1].Address = _clientEndpoints[1].Address;
                try
                {
                    if (TraceLog.isActive) TraceLog.Write("StbExeConfigFile.Update: Saving.");
                    _config.Save();
                }
                // when there's no elevation
                catch (UnauthorizedAccessException uae)
                {
                    if (TraceLog.isActive) TraceLog.Write(string.Format("StbExeConfig.Update: {0}", uae));
                    // The same values after defaulting go to the elevated write, and the save
                    // failure itself is not rethrown to the caller.
                    UpdateWithElevation(ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate);
                }
                catch (System.Configuration.ConfigurationErrorsException cee)
                {
                    // The inner type is compared exactly, so only a wrapped
                    // UnauthorizedAccessException, and not a subclass of it, is sent to the
                    // elevated write.
                    if (cee.InnerException != null && cee.InnerException.GetType() == typeof(UnauthorizedAccessException))
                    {
                        if (TraceLog.isActive) TraceLog.Write(string.Format("StbDsExeConfig.Update: {0}", cee));
                        UpdateWithElevation(ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate);
                    }
                    else
                    {
                        // Every other configuration error is described in a modal message box with
                        // the current addresses, the file, the line, both messages and the error
                        // collection, and is rethrown once the box is dismissed.
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("A configuration error has occurred.  Additional Error Information:");
                        sb.Append("Base Address: ");
                        sb.AppendLine(this._serviceAddress.BaseAddress);
                        sb.Append("EndPoint 0: ");
                        sb.Append(_clientEndpoints[0].Address);
                        sb.AppendLine();
                        sb.Append("EndPoint 1: ");
                        sb.Append(_clientEndpoints[1].Address);
                        sb.AppendLine();
                        sb.Append("File: ");
                        sb.AppendLine(cee.Filename);
                        sb.Append("Line: ");
                        sb.Append(cee.Line);
                        sb.AppendLine();
                        sb.Append("Message: ");
                        sb.AppendLine(cee.Message);
                        sb.Append("BareMessage: ");
                        sb.AppendLine(cee.BareMessage);

                        if (cee.InnerException != null)
                        {
                            sb.AppendLine("Inner Exception...");
                            sb.AppendLine(cee.InnerException.Message);
                        }
                        if (cee.Errors.Count > 0)
                        {
                            sb.AppendLine("Error Collection...");
                            foreach (object o in cee.Errors)
                            {
                                sb.AppendLine(o.ToString());
                            }
                        }
                        MessageBox.Show(sb.ToString(), "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw cee;
                    }
                }
            }
            if (TraceLog.isActive) TraceLog.Write("< StbExeConfigFile.Update");
		}

        /// <summary>
        /// The deployment string takes the host, the data server port and the transmission port in
        /// that order, which differs from the order of this method's parameters.
        /// </summary>
        private void UpdateWithElevation(int ut2PortUpdate, string stbdsHostUpdate, int stbdsPortUpdate)
        {
            if (TraceLog.isActive) TraceLog.Write(string.Format("> StbExeConfigFile.UpdateWithElevation: ut2Port:{0}, dsHost:{1}, dsPort:{2}", ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate));
            UacElevated.ApplyConfiguration(STB.UacConfigurator.Helper.BuildStbDeploymentString(stbdsHostUpdate,stbdsPortUpdate,ut2PortUpdate));
            if (TraceLog.isActive) TraceLog.Write(string.Format("< StbExeConfigFile.UpdateWithElevation"));
        }

        //
        // Set back to defaults
        //
        public void Reset()
        {
            // Writes the default transmission port, host and data server port and then reloads; a
            // failed save that is not a rights error throws before the reload runs.
            if (TraceLog.isActive) TraceLog.Write("> StbExeConfigFile.Reset()");
            Update(Ut2ExeConfigFile.DEFAULT_TRANSMISSION_PORT, DEFAULT_STB_DS_HOST, DEFAULT_STB_DS_PORT);
            // Reloading after the update refreshes the fields from the saved file.
            Load();
            if (TraceLog.isActive) TraceLog.Write("< StbExeConfigFile.Reset()");
        }

		/// <summary>
		/// Check to see if there are changed that have not been loaded yet.
		/// </summary>
		/// <returns></returns>
		public bool AreChangesApplied()
		{
			// The new instance reads the file again from disk, and the method returns false at the
			// first of host, data server port or transmission port that differs from this object's
			// fields. After an elevated save the fields already hold the new values, so the result
			// turns true only once the file on disk carries them. Errors from the new instance's
			// Load propagate to the caller.
			StbExeConfigFile currentConfig = new StbExeConfigFile();
			if(this._stbDataServerHost != currentConfig.StbDataServerHost)
				return false;
			if(this._stbDataServerPort != currentConfig.StbDataServerPort)
				return false;
			if(this._ut2TransmissionPort != currentConfig.ut2TransmissionPort)
				return false;
			return true;
		}
	}
}
