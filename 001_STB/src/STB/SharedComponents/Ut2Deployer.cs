using System;
using System.IO;

namespace STB.SharedComponents
{
    /// <summary>
    /// Manages the deployment of the UT2 add-ins.
    /// </summary>
    public class Ut2Deployer : DeployableObjects, IDeployableObjects
    {
        /// <summary>
        /// NO_VALUE is the first member and so the default of an unassigned field; the other three
        /// run from least to most complete.
        /// </summary>
        public enum UT2_DEPLOYMENT_STATE { NO_VALUE, UT2_NOT_INSTALLED, NOT_DEPLOYED, DEPLOYED };
        private STB.ExeConfig.Ut2ExeConfigFile _ut2ConfigFile;
		private string _hotKeyUpdate;
        private string _stbHostUpdate;
        /// <summary>
        /// -1 marks the port as not yet specified; Deploy refuses to write while it is still -1.
        /// </summary>
        private int _transmissionPortUpdate = -1;
        /// <summary>
        /// Only consulted when the config file throws UnauthorizedAccessException; other exceptions
        /// from Update or Reset are not caught here.
        /// </summary>
        private bool _elevateWhenUnauthorised;

        /// <summary>
        /// Instantiate the Ut2Deployer object.
        /// </summary>
        /// <param name="elevateWhenUnauthorised">Specify that UAC is to be invoked if a deployment error occurs.</param>
        public Ut2Deployer( bool elevateWhenUnauthorised )
        {
            if( TraceLog.isActive ) 
            {
                TraceLog.Write( ">< UT2Deployer.ctor(): elevateWhenUnauthorised:" 
                    + elevateWhenUnauthorised.ToString() ); 
            }
            _elevateWhenUnauthorised = elevateWhenUnauthorised;
        }

        /// <summary>
        /// Returns True if UT2 is installed.
        /// </summary>
        /// <returns></returns>
        public static bool IsInstalled()
        {
            // Only checks that the add-in's application data folder exists; the config file itself
            // is checked by IsDeployable.
            string appDataPath = FileHelper.GetUt2AppDataFolder();
            bool ret = Directory.Exists( appDataPath );
            return ret;
        }

        /// <summary>
        /// Returns the transmission hotkey.
        /// </summary>
        /// <returns></returns>
        public string GetHotKey()
        {
            // The config file is loaded on first use and then cached, so values written by another
            // process after this point are not seen by this instance.
            if( _ut2ConfigFile == null )
            {
                _ut2ConfigFile = new STB.ExeConfig.Ut2ExeConfigFile();
            }
            return _ut2ConfigFile.transmissionHotKey;
        }

        /// <summary>
        /// Returns the stbHost.
        /// </summary>
        /// <returns></returns>
        public string GetStbHost()
        {
            if( _ut2ConfigFile == null )
            {
                _ut2ConfigFile = new STB.ExeConfig.Ut2ExeConfigFile();
            }
            return _ut2ConfigFile.stbHost;
        }

        /// <summary>
        /// Returns the transmission port.
        /// </summary>
        /// <returns></returns>
        public string GetTransmissionPort()
        {
            if( _ut2ConfigFile == null )
            {
                _ut2ConfigFile = new STB.ExeConfig.Ut2ExeConfigFile();
            }
            // Returned as text so the UI can show it directly; the stored value is an int.
            return _ut2ConfigFile.transmissionPort.ToString();
        }

        /// <summary>
        /// Version checking is not supported on this deployer, always returns Unknown.
        /// </summary>
        /// <returns></returns>
        public DeployableObjects.Tristate IsCorrectVersion()
        {
            return DeployableObjects.Tristate.Unknown;
        }

        /// <summary>
        /// If the UT2 is currently deployed returns true else returns false.
        /// </summary>
        /// <returns></returns>
        public bool IsDeployed()
        {
            if( _ut2ConfigFile == null )
            {
                _ut2ConfigFile = new STB.ExeConfig.Ut2ExeConfigFile();
            }
            string error = null;
            // A file that is missing, outdated or read only counts as not deployed even if it
            // holds values.
            if( IsDeployable( ref error ) == false )
            {
                return false;
            }
            // "Missing" is the value the config object reports when the setting is absent, so both
            // it and an empty string mean not yet written.
            if( _ut2ConfigFile.transmissionHotKey == "" 
                || _ut2ConfigFile.transmissionHotKey == "Missing" )
            {
                return false;
            }
            if( _ut2ConfigFile.transmissionMenu == ""
                || _ut2ConfigFile.transmissionMenu == "Missing" )
            {
                return false;
            }  
            return true;		
        }

        /// <summary>
        /// If the UT2 is deployable returns true else returns false and the error string
        /// updated with a descriptive value.
        /// </summary>
        /// <param name="errorMsg">Updated on return if not deployable.</param>
        /// <returns></returns>
        public bool IsDeployable( ref string errorMsg )
        {
            if( TraceLog.isActive )
            {
                TraceLog.Write( "> Ut2Deployer.isDeployable" );
            }
            if( _ut2ConfigFile == null )
            {
                _ut2ConfigFile = new STB.ExeConfig.Ut2ExeConfigFile();
            }
            // Checked before the path so that an outdated add-in gets a version message rather
            // than a file-not-found one.
            if( _ut2ConfigFile.transmissionHotKey == "Missing" 
                || _ut2ConfigFile.transmissionMenu == "Missing" )
            {
                errorMsg = String.Format( "Either the UT2 configuration file {0}.config is missing " 
                    + "or is from a back level version of UT2.  You must be at V2.08 or later "
                    + "to use with STB.", "UT2Services.exe" );
                if( TraceLog.isActive )
                {
                    TraceLog.Write( "< Ut2Deployer.isDeployable False, " + errorMsg );
                }
                return false;
            }
            string path = STB.ExeConfig.Ut2ExeConfigFile.GetPath();
		    // A null path means the simulator folder could not be located, which is reported apart
		    // from a missing file.
		    if (path ==null )
		    {
			    errorMsg = String.Format( "The installation folder for {0} cannot be found.", 
                    FlightSimulator.GetSimulatorName() );
                if( TraceLog.isActive )
                {
                    TraceLog.Write( "< Ut2Deployer.isDeployable False, " + errorMsg );
                }
                return false;
		    }
		    if (! File.Exists(path))
		    {
                errorMsg = String.Format( "The UT2 configuration file {0} cannot be found.",  path );
                if( TraceLog.isActive )
                {
                    TraceLog.Write( "< Ut2Deployer.isDeployable False, " + errorMsg );
                }
                return false;
		    }
            FileInfo fileInfo = new FileInfo( path );
			// A read-only file would fail on Update, so it is rejected up front instead of relying
			// on the exception.
			if( fileInfo.IsReadOnly == true )
			{
				errorMsg = String.Format( "The UT2 configuration file {0} is read only.",  path );
                if( TraceLog.isActive )
                {
                    TraceLog.Write( "< Ut2Deployer.isDeployable False, " + errorMsg );
                }
                return false;
			}
            if( TraceLog.isActive )
            {
                TraceLog.Write( "< Ut2Deployer.isDeployable True." );
            }
            return true;
        }

        /// <summary>
        /// Deploys the UT2 as currently specified.  If the deployment cannot be completed
        /// then returns False and the errorMsg is updated with a descriptive message.
        /// </summary>
        /// <param name="errorMsg">Updated with a description of the error in the event of failure.</param>
        /// <returns>True if the deployment is succesful.</returns>
        public bool Deploy( ref string errorMsg )
        {
            if( TraceLog.isActive ) { TraceLog.Write( "> Ut2Deployer.Deploy()" ); }
            if( _ut2ConfigFile == null )
            {
                _ut2ConfigFile = new STB.ExeConfig.Ut2ExeConfigFile();
            }
            // Trimmed so that a hotkey of only spaces is treated as not specified.
            _hotKeyUpdate = _hotKeyUpdate == null ? null : _hotKeyUpdate.Trim();
            if( _hotKeyUpdate == null || _hotKeyUpdate == "" )
            {
                errorMsg = "A value was not specified for the Start Transmission Hotkey.";
                if( TraceLog.isActive )
                {
                    TraceLog.Write( "< Ut2Deployer.Deploy() False, " + errorMsg );
                }
                return false;
            }
            // A null host is allowed and passed through to Update; only a host that trims to empty
            // is rejected.
            if( _stbHostUpdate != null )
            {
                _stbHostUpdate = _stbHostUpdate.Trim();
                // Trim never returns null, so only the empty test can trigger here.
                if( _stbHostUpdate == null || _stbHostUpdate == "" )
                {
                    errorMsg = "A value was not specified for the STB Client Computer Name.";
                    if( TraceLog.isActive )
                    {
                        TraceLog.Write( "< Ut2Deployer.Deploy() False, " + errorMsg );
                    }
                    return false;
                }
            }
            if( _transmissionPortUpdate == -1 )
            {
                errorMsg = "A value was not specified for the STB Client Port Number.";
                if( TraceLog.isActive )
                {
                    TraceLog.Write( "< Ut2Deployer.Deploy() False, " + errorMsg );
                }
                return false;
            }
            if( TraceLog.isActive ) 
            { 
                TraceLog.Write( String.Format( 
                    "Ut2Deployer.Deploy(): Deploying unelevated hotKey:{0}, simHost:{1}, port:{2}", 
                    _hotKeyUpdate, _stbHostUpdate, _transmissionPortUpdate ) );
            }
		    try
		    {
		        _ut2ConfigFile.Update( _hotKeyUpdate, _stbHostUpdate, _transmissionPortUpdate );	
                // The pending values are cleared only after a successful write, so a failed write
                // leaves them for the elevated retry.
                Set( null, null, -1 );
            }
            catch( UnauthorizedAccessException e )
            {
                if( TraceLog.isActive ) 
                { 
                    TraceLog.Write( String.Format( 
                        "Ut2Deployer.Deploy() Unauthorised exception:\n {0}", e.ToString() ) );
                }
                // Without elevation the access failure is logged and Deploy returns false.
                if( _elevateWhenUnauthorised )
                {
                    // Runs before the pending values are cleared, because DeployExternally reads
                    // them to build its parameter string.
                    DeployExternally( STB.SharedComponents.DeployableObjects.Action.Deploy );
                }
                else
                {
                    errorMsg = "Access to the UT2 configuration file was denied.";
                    if( TraceLog.isActive )
                    {
                        TraceLog.Write( "< Ut2Deployer.Deploy() False, " + errorMsg );
                    }
                    return false;
                }
            }
            if( TraceLog.isActive ) { TraceLog.Write( "< Ut2Deployer.Deploy() True " ); }
            return true;
        }

        /// <summary>
        /// Hands the change to an elevated process; the unelevated process never writes the file
        /// itself in this path.
        /// </summary>
        private void DeployExternally( DeployableObjects.Action action )
        {
            if( TraceLog.isActive ) 
            {
                TraceLog.Write( "> Ut2Deployer.DeployExternally(), action=" + action.ToString() );
            }
            string rtn;
            switch( action )
            {
                case Action.Deploy:
                    rtn = STB.UAC.Helper.BuildUt2DeploymentString( _hotKeyUpdate, _stbHostUpdate, 
                        _transmissionPortUpdate );
                    if( TraceLog.isActive ) 
                    { 
                        TraceLog.Write( "Ut2Deployer.DeployExternally() Deployment parameters:" + rtn ); 
                    }
                    STB.UAC.UacElevated.ApplyConfiguration( rtn );
                    break;
                case Action.Remove:
                    if( TraceLog.isActive ) 
                    { 
                        TraceLog.Write( "Ut2Deployer.DeployExternally() Removing." ); 
                    }
                    // Removal needs no parameters, so a fixed flag string is sent instead of a
                    // built one.
                    STB.UAC.UacElevated.ApplyConfiguration( "UT2_Remove=True" );
                    break;
            }
            if( TraceLog.isActive ) { TraceLog.Write( "< Ut2Deployer.DeployExternally()" ); }
        }

        /// <summary>
        /// Updates the private variables used by Deploy and Remove
        /// </summary>
        /// <param name="sendToStb"></param>
        /// <param name="stbHost"></param>
        /// <param name="stbPort"></param>
        public void Set( string sendToStb, string stbHost, int stbPort )
        {
            _hotKeyUpdate = sendToStb;
            _stbHostUpdate = stbHost;
            _transmissionPortUpdate = stbPort;
        }

        /// <summary>
        /// Updates the private variables used by Deploy and Remove and sets the hostname to its default.
        /// </summary>
        /// <param name="sendToStb"></param>
        /// <param name="stbPort"></param>
        public void Set( string sendToStb, int stbPort )
        {
            // Fills in the default host first; the hotkey and port set by SetDefaults are then
            // overwritten by the arguments.
            SetDefaults();
            _hotKeyUpdate = sendToStb;
            _transmissionPortUpdate = stbPort;
        }


        /// <summary>
        /// Sets the stb host for the UT2 add-in to interface to and sets the current defaults
        /// for the other UT2 values.
        /// </summary>
        /// <param name="stbPc"></param> 
        public void Set( string stbPc )
        {
            if( TraceLog.isActive ) 
            { 
                TraceLog.Write( "> Ut2Deployer.Set() stbPc:" + stbPc );
            }
            SetDefaults();
            if( _ut2ConfigFile == null )
            {
                _ut2ConfigFile = new STB.ExeConfig.Ut2ExeConfigFile();
            }
            // This takes the UT2 saved port and makes the default to be standard simtoolbar port if it's 'anymachine'
            int port = _ut2ConfigFile.transmissionPort;
            // An "anymachine" host would leave a port that belongs to that mode, so the standard
            // port 31123 is used instead.
            if( _ut2ConfigFile.stbHost == "anymachine" )
            {
                if( TraceLog.isActive )
                {
                    TraceLog.Write( "Ut2Deployer.Set() Ut2 is set to anymachine, setting port to STB default." );
                }
                port = 31123;
            }
            // Otherwise the port already saved in the add-in config is kept, e.g. 40000 stays
            // 40000.
            _transmissionPortUpdate = port;
            _stbHostUpdate = stbPc;
        }

        /// <summary>
        /// Sets the defaults to be used to deploy the UT2.
        /// </summary>
        public void SetDefaults()
        {
            // These are also the values the UI falls back to; port 31123 must match the listener
            // on the toolbar side.
            _hotKeyUpdate = "ctrl+shift+S";
            _stbHostUpdate = "localhost";
            _transmissionPortUpdate = 31123;
        }

        /// <summary>
        /// Removes the SimToolabr entries for the UT2 Services.Exe.config file.
        /// </summary>
        public void Remove()
        {
            if( TraceLog.isActive ) { TraceLog.Write( "> Ut2Deployer.Remove()" ); }
            if( _ut2ConfigFile == null )
            {
                _ut2ConfigFile = new STB.ExeConfig.Ut2ExeConfigFile();
            }
		    try
		    {
                if( TraceLog.isActive )
                {
                    TraceLog.Write( "Ut2Deployer.Remove(): Unelevated." );
                }
			    _ut2ConfigFile.Reset();
                // Clears pending values so a later Deploy must be given new ones.
                Set( null, null, -1 );
		    }
		    catch( UnauthorizedAccessException e )
		    {
                if( TraceLog.isActive ) 
                { 
                    TraceLog.Write( String.Format( "Ut2Deployer.Remove() Unauthorised exception:\n {0}", 
                        e.ToString() ) );
                }
                if( _elevateWhenUnauthorised )
                {
                    // The elevated removal runs before the clear below, but that ordering does not
                    // matter since removal sends no values.
                    DeployExternally( STB.SharedComponents.DeployableObjects.Action.Remove );
                }
            }
            // Runs on every path, including after a failed or elevated attempt, so no stale values
            // survive a Remove.
            Set( null, null, -1 ); 
        }

        /// <summary>
        /// Returns True.
        /// </summary>
        /// <returns></returns>
        public bool requiresElevation()
        {
            // Always true because the add-in's config file may sit in a protected folder.
            return true;
        }
    }
}
