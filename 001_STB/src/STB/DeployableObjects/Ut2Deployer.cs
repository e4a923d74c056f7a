using System;
using System.Collections.Generic;

using System.IO;
using Microsoft.Win32;
using System.Security;
using System.Security.Permissions;

using STB.Messages;
using STB.Simulator;
using STB.ExeConfig;
using STB.UacConfigurator;
using STB.Utilities;

namespace STB.DeployableObjects
{
    /** This class is used for deploying, removing or updating the UT2 Services executable.  The
     * executable amends it's own config file so the formatting, extra whitespace, and comments will
     * all be lost after it runs.  */
    public class Ut2Deployer : DeployableObjects, IDeployableObjects
    {

        /** Used by the UI to determine which controls to display depending upon the returned value. */
        public enum UT2_DEPLOYMENT_STATE
        {
            /// <summary>
            /// NO_VALUE is the default before any state has been worked out.
            /// </summary>
            NO_VALUE,
            UT2_NOT_INSTALLED,
            NOT_DEPLOYED,
            DEPLOYED


        };

        /// <summary>
        /// Created lazily by each public method, so the config is read on first use and then cached
        /// for the object's lifetime.
        /// </summary>
        private STB.ExeConfig.Ut2ExeConfigFile _ut2ConfigFile = null;

        /** identifies the Hotkey (combination) used to start STB data transmissions. */
        string _hotKeyUpdate;

        /** identifies the IP address to use when sending data. */
        string _stbHostUpdate;

        /** identifies the port address to use when sending data. */
        int _transmissionPortUpdate = -1;


        /** Determines if we should re-run our deployment as an elevated process if lack of
         * permissions prevents us from updating the UT2 configuration when this object is
         * first constructed.  */

        private bool _elevateWhenUnauthorised = false;

        /** Parameterised constructor Indicates whether we should allow our our process to attempt
         * to re-run itself when it runs into permissions issues on tasks that require
         * elevated permissions. */
        public Ut2Deployer(bool elevateWhenUnauthorised)
        {

            if (TraceLog.isActive) { TraceLog.Write(">< UT2Deployer.ctor(): elevateWhenUnauthorised:" + elevateWhenUnauthorised); }

            _elevateWhenUnauthorised = elevateWhenUnauthorised;
        }


        /** Returns true if UT2 is installed. */
        public static bool IsInstalled()
        {

            return Directory.Exists(FileHelper.GetUt2AppDataFolder());
        }

        public string GetHotKey()
        {

            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            return _ut2ConfigFile.transmissionHotKey;
        }

        public string GetStbHost()
        {
            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            return _ut2ConfigFile.stbHost;
        }

        public string GetTransmissionPort()
        {
            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            return _ut2ConfigFile.transmissionPort.ToString();
        }


        /** Returns true is the UT2 configuration file is in expected format and has an STB macro. */
        public bool IsDeployed()
        {


            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            string errorMsg = null;

            // Deployment also requires the file to exist and be writable, so a read-only but
            // configured file reports not deployed.
            if (!IsDeployable(ref errorMsg)) return false;

            // Look for the UT2 macro for STB

            if (_ut2ConfigFile.transmissionHotKey == "" || _ut2ConfigFile.transmissionHotKey == "Missing") return false;

            if (_ut2ConfigFile.transmissionMenu == "" || _ut2ConfigFile.transmissionMenu == "Missing") return false;

            return true;

        }


        /** Returns true is the UT2 configuration file is found and in expected format. */
        public bool IsDeployable(ref string errorMsg)
        {

            if (TraceLog.isActive) { TraceLog.Write("> Ut2Deployer.isDeployable"); }

            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            // If the configuration file lacks the expected entries then return a specific
            // message.

            if (_ut2ConfigFile.transmissionHotKey == "Missing" || _ut2ConfigFile.transmissionMenu == "Missing")
            {

                errorMsg = string.Format("Either the UT2 configuration file {0}.config is missing or is from a back level version of UT2.  You must be at V2.08 or later to use with STB.", "UT2Services.exe");
                if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.isDeployable False, " + errorMsg); }

                return false;

            }

            string ut2ConfigFilePath = Ut2ExeConfigFile.GetPath();

            // If the we are unable to find the UT2 configuration file, then return a message to that effect
            if (ut2ConfigFilePath == null)
            {
                errorMsg = string.Format("The installation folder for {0} cannot be found.", FlightSimulator.GetSimulatorName());
                if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.isDeployable False, " + errorMsg); }

                return false;
            }

            // If the we are unable to find the UT2 configuration file, then return a message to that effect
            if (!File.Exists(ut2ConfigFilePath))
            {
                errorMsg = string.Format("The UT2 configuration file {0} cannot be found.", ut2ConfigFilePath);
                if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.isDeployable False, " + errorMsg); }

                return false;
            }


            FileInfo ut2ConfigFileInfo = new FileInfo(ut2ConfigFilePath);

            // If the UT2 configuration file is read only, then return a message to that effect
            if (ut2ConfigFileInfo.IsReadOnly)
            {
                errorMsg = string.Format("The UT2 configuration file {0} is read only.", ut2ConfigFilePath);
                if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.isDeployable False, " + errorMsg); }

                return false;
            }


            if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.isDeployable True."); }

            return true;
        }



        /**  Add-on for UT2 services to generate STB transmissions. */
        #region UT2_OPERATIONS

        /** Returns True if the configuration file updates succeeded.  If the configuration file fails the
         * expected format test an error message is returned. */
        public bool Deploy(ref string errorMsg)
        {


            if (TraceLog.isActive) { TraceLog.Write("> Ut2Deployer.Deploy()"); }

            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();



            if (_hotKeyUpdate != null) _hotKeyUpdate = _hotKeyUpdate.Trim();

            if (_hotKeyUpdate == null || _hotKeyUpdate == "")
            {
                errorMsg = "A value was not specified for the Start Transmission Hotkey.";
                if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.Deploy() False, " + errorMsg); }
                return false;
            }

            // A null host is allowed and passed through to Update; only a value that is blank
            // after trimming is rejected.
            if (_stbHostUpdate != null)
            {

                _stbHostUpdate = _stbHostUpdate.Trim();

                if (_stbHostUpdate == null || _stbHostUpdate == "")
                {
                    errorMsg = "A value was not specified for the STB Client Computer Name.";
                    if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.Deploy() False, " + errorMsg); }
                    return false;
                }

            }

            if (_transmissionPortUpdate == -1)
            {
                errorMsg = @"A value was not specified for the STB Client Port Number.";
                if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.Deploy() False, " + errorMsg); }
                return false;
            }


            if (TraceLog.isActive) { TraceLog.Write(string.Format("Ut2Deployer.Deploy(): Deploying unelevated hotKey:{0}, simHost:{1}, port:{2}", _hotKeyUpdate, _stbHostUpdate, _transmissionPortUpdate)); }

            try
            {
                _ut2ConfigFile.Update(_hotKeyUpdate, _stbHostUpdate, _transmissionPortUpdate);
                // Pending values are cleared only after a successful write, so an elevated retry
                // below can still use them.
                Set(null, null, -1);
            }
            catch (UnauthorizedAccessException uae)
            {

                if (TraceLog.isActive) { TraceLog.Write(string.Format("Ut2Deployer.Deploy() Unauthorised exception:\n {0}", uae.ToString())); }

                // Success is returned when access is denied and elevation is attempted; the
                // elevated run's result is not checked.
                if (_elevateWhenUnauthorised) DeployExternally(Action.Deploy);
                else
                {
                    errorMsg = string.Format("Access to the UT2 configuration file {0} was denied.", Ut2ExeConfigFile.GetPath());
                    if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.Deploy() False, " + errorMsg); }
                    return false;
                }
            }

            if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.Deploy() True "); }

            return true;

        }


        // If we are unauthorised to write the configuration file, then re-run ourselves in elevated mode to
        // complete the task.

        private void DeployExternally(Action action)
        {
            if (TraceLog.isActive) { TraceLog.Write("> Ut2Deployer.DeployExternally(), action=" + action); }

            switch (action)
            {

                case Action.Deploy:
                    string deployString = Helper.BuildUt2DeploymentString(_hotKeyUpdate, _stbHostUpdate, _transmissionPortUpdate);

                    if (TraceLog.isActive) { TraceLog.Write("Ut2Deployer.DeployExternally() Deployment parameters:" + deployString); }

                    UacElevated.ApplyConfiguration(deployString);
                    break;

                case Action.Remove:

                    if (TraceLog.isActive) { TraceLog.Write("Ut2Deployer.DeployExternally() Removing."); }

                    // The elevated process receives a plain key=value argument string.
                    UacElevated.ApplyConfiguration(@"UT2_Remove=True");

                    break;
            }

            if (TraceLog.isActive) { TraceLog.Write("< Ut2Deployer.DeployExternally()"); }

        }


        /** Sets the UT2 service deployment options. */
        public void Set(string sendToStb, string stbHost, int stbPort)
        {
            _hotKeyUpdate = sendToStb;
            _stbHostUpdate = stbHost;
            _transmissionPortUpdate = stbPort;

        }

        /** Sets the specified STB client to it's default host and port. */
        public void Set(string sendToStb, int stbPort)
        {
            SetDefaults();
            _hotKeyUpdate = sendToStb;
            _transmissionPortUpdate = stbPort;

        }

        /** Sets the specified STB client to the currently configured host and suitable port. */
        public void Set(string stbPc)
        {
            if (TraceLog.isActive) { TraceLog.Write("> Ut2Deployer.Set() stbPc:" + stbPc); }

            SetDefaults();

            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            // Keeps the port already configured in UT2 unless the host is "anymachine", in which
            // case the default 31123 is used.
            int ut2UsableStbPort = _ut2ConfigFile.transmissionPort;

            // The host is set to anymachine
            if (_ut2ConfigFile.stbHost == "anymachine")
            {
                if (TraceLog.isActive) { TraceLog.Write("Ut2Deployer.Set() Ut2 is set to anymachine, setting port to STB default."); }
                ut2UsableStbPort = 31123;
            }

            _transmissionPortUpdate = ut2UsableStbPort;
            _stbHostUpdate = stbPc;
        }

        /** Sets the specified STB client to it's default host and port. */
        public void SetDefaults()
        {
            _hotKeyUpdate = "ctrl+shift+S";
            _stbHostUpdate = "localhost";
            _transmissionPortUpdate = 31123;
        }

        /** Removes the UT2 service configuration file .STB and it's attendent macro.  */
        public void Remove()
        {

            if (TraceLog.isActive) { TraceLog.Write("> Ut2Deployer.Remove()"); }

            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            try
            {
                if (TraceLog.isActive) { TraceLog.Write("Ut2Deployer.Remove(): Unelevated."); }

                _ut2ConfigFile.Reset();
                // Pending values are cleared again after the catch, so they are reset whether or
                // not the reset succeeded.
                Set(null, null, -1);

            }
            catch (UnauthorizedAccessException uae)
            {
                if (TraceLog.isActive) { TraceLog.Write(string.Format("Ut2Deployer.Remove() Unauthorised exception:\n {0}", uae.ToString())); }

                if (_elevateWhenUnauthorised) DeployExternally(Action.Remove);
            }

            Set(null, null, -1);
        }

        public bool requiresElevation()
        {
            // Always true so callers plan for an elevated rerun when the UT2 config cannot be
            // written.
            return true;
        }

    }
    #endregion

}
