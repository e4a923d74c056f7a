/*
 * Deploys and removes the simulator plugin for the P3Dv3 simulator type by running the simulator's
 * configuration command rather than editing XML. The constructor resolves the command path once,
 * and IsDeployable delegates its check to Deployment.CheckP3DCommand. The inherited IsDeployed
 * still reads the dll.xml found by the base class to decide whether any work is needed. Deploy
 * installs the C++ runtime before registering the plugin. Deploy and Remove both build a
 * -Configure argument string from the plugin name and the Roaming target; adds also include
 * MakePluginPath.
 */
#region usings

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

using Win32;

#endregion

namespace RALNEVAN.SharedComponents
{
    /// <summary>
    /// Deploys the simulator plugin to Prepar3D v3 through its configuration command.
    /// </summary>
    class RALNEVANPluginP3DV3Deployment : RALNEVANPluginDeployment, IDeployableObjects
    {
        /// <summary>
        /// Passed as FileLocation in both the add and remove commands, so both address the same
        /// configuration location.
        /// </summary>
        private const string SIM_PLUGIN_DEPLOYMENT_TARGET = "Roaming";

        private string _p3dCommandPath;

        public RALNEVANPluginP3DV3Deployment()
            : base()
        {
            _p3dCommandPath = P3DSimUtilsSingleton.Instance.MakeP3dCommand();
        }
       
        public bool IsDeployable( // IDeployableObjects member
            ref string errorMsg)
        {
            // A null result means the command is usable; any other value is the error text, and
            // errorMsg is overwritten on both paths.
            errorMsg = Deployment.CheckP3DCommand(_p3dCommandPath);
            if (errorMsg == null)
                return true;
            return false;
        }

        public bool Deploy( // IDeployableObjects member
            ref string errorMsg) // Error message if returning false
        {
            if (TraceLog.isActive) TraceLog.Write("> RALNEVANPluginP3DV3Deployment.Deploy");

            // Unlike the dll.xml deployment, the command is checked before IsDeployed, so an
            // unusable command fails even when the plugin is already registered.
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginP3DV3Deployment.Deploy() Not Deployable.");
                return false; 
            }

            if (IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginP3DV3Deployment.Deploy() Already deployed.");
                return true; 
            }


            int result;
            try
            {
                // A nonzero code from the runtime install stops deployment before the plugin
                // command runs; the return inside the try is not an exception, so only thrown
                // errors reach the catch.
                result = DeployCRunTime();
                if (0 != result)
                {
                    errorMsg = "Prepar3D deployment command returned code " +
                        result;
                    return false;
                }
            }
            catch (Exception ee)
            {
                // Any exception from the runtime check or install is rethrown as
                // RalnevanUserException carrying the original message and stack trace.
                throw new RalnevanUserException(String.Format(
                    "An exception occurred while attempting to deploy the C++ Runtime. \\n\\n,The exception is: {0}\n\n{1}",
                    ee.Message, ee.StackTrace));
            }


            // use this format for deploying to ROAMING folder
            string parameters = String.Format("-Configure: File=DLL, Operation=Add, FileLocation={0}, Title={1}, Path={2}",
                SIM_PLUGIN_DEPLOYMENT_TARGET,PLUGIN_NAME,
                MakePluginPath());
            // With current directory D, the arguments read: -Configure: File=DLL, Operation=Add,
            // FileLocation=Roaming, Title=RALNEVAN Sim Plugin,
            // Path=D\STBServer\RALNEVANServer.dll.
            try
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format(
                    "P3DV3Deployment.Deploy: Executing command {0} {1}", _p3dCommandPath, parameters));

                // A nonzero exit code is reported through errorMsg and a false return rather than
                // an exception.
                result = CommandLine.RunProgram(_p3dCommandPath, parameters, false);
                if (0 != result)
                {
                    errorMsg = "Prepar3D deployment command returned code " +
                        result;
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new RalnevanUserException(String.Format(
                    "An exception occurred while attempting to deploy the RALNEVAN simulator plugin using command '{0} {1}'\\n\\n,The exception is: {2}\n\n{3}",
                        _p3dCommandPath, parameters, e.Message, e.StackTrace));
            }

            if (TraceLog.isActive) TraceLog.Write(
                "< RALNEVANPluginP3DV3Deployment.Deploy(): True");
            return true;
        }       

        /// <summary>
        /// Remove RALNEVAN plugin from Prepar3D.
        /// </summary>
        public void Remove()
        {
            if (TraceLog.isActive) TraceLog.Write(
                "> RALNEVANPluginP3DV3Deployment.Remove");

            // Remove checks IsDeployed before the command, the opposite order to Deploy, so
            // nothing runs when no entry is found; an unusable command is only logged, and Remove
            // returns without error.
            if (!IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write(
                    "< RALNEVANPluginP3DV3Deployment.Remove Not deployed.");
                return;
            }

            string errorMsg = null;
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) TraceLog.Write(
                   "< RALNEVANPluginP3DV3Deployment.Remove: Not Deployable: " + errorMsg);
                return;
            }
 
            // The remove arguments carry no Path; the entry is identified by FileLocation and
            // Title, which must match those used by Deploy.
            string parameters = String.Format("-Configure: File=DLL, Operation=Remove, FileLocation={0}, Title={1}",
                SIM_PLUGIN_DEPLOYMENT_TARGET, PLUGIN_NAME);
            try
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format(
                    "RALNEVANPluginP3DV3Deployment.Remove: Executing command {0} {1}", _p3dCommandPath, 
                    parameters));
               int result = CommandLine.RunProgram(_p3dCommandPath, parameters, false);
                if (0 != result)
                {
                    // This exception is raised inside the try, so the catch below also catches it
                    // and wraps it again, with this message as the inner text.
                    throw new RalnevanUserException(String.Format(
                        "RALNEVANPluginP3DV3Deployment.Remove: Return code {0} from command '{1}', parameters '{2}'",
                        result, _p3dCommandPath, parameters));
                }
            }
            catch (Exception e)
            {
                throw new RalnevanUserException(String.Format(
                    "An exception occurred while attempting to remove the RALNEVAN simulator plugin using command '{0} {1}'\\n\\n,The exception is: {2}\n\n{3}",
                        _p3dCommandPath, parameters, e.Message, e.StackTrace));
            }

            if (TraceLog.isActive) TraceLog.Write("< RALNEVANPluginP3DV3Deployment.Remove");
        }
    
        public override String ToString()
        {
            return "RALNEVANPluginP3DV3Deployment";
        }

    }
}
