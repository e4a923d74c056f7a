using System;



namespace STB.SharedComponents
{
    /// <summary>
    /// STBDS Deployment for P3DV3
    /// 
    /// For P3DV3, deployment is achieved by a command line call to the simmanager.exe
    /// program, using parameters that place a node in the P3DV3 EXE.XML file,
    /// under the Roaming target.
    /// </summary>
    sealed class STBDS_P3DV3_Deployment : STBDS_Deployment, IDeployableObjects
    {
        private const String STBDS_DEPLOYMENT_TARGET = "Roaming";        
        private String _p3dCommandPath;

        public STBDS_P3DV3_Deployment()
        {
            _p3dCommandPath = P3DSimUtilsSingleton.Instance.MakeP3dCommand();

            if (TraceLog.isActive) TraceLog.Write(">< P3DV3SimulatorXml.ctor: P3D Command Path is " + _p3dCommandPath);
        }



        /// <summary>
        /// Deployable only when the P3D command check returns no message; any non-null text is
        /// passed back to the caller as the reason.
        /// </summary>
        public bool IsDeployable(ref String errorMsg)
        {
            errorMsg = Deployment.CheckP3DCommand(_p3dCommandPath);

            if (errorMsg == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deployment calls simmanager.exe with parameters that 
        /// install the STBDS.
        /// 
        /// For P3D, we don't actually need to manipulate XML in order to deploy,
        /// so we skip straight to the command line pretty quickly.
        /// </summary>
        public bool Deploy(ref String errorMsg)
        {
            if (TraceLog.isActive) TraceLog.Write("> STBDS_P3DV3_Deployment.Deploy");

            // If we can't find the command line where its supposed to be,
            // we can't continue.
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) TraceLog.Write("< STBDS_P3DV3_Deployment.Deploy() Not Deployable.");
                return false;
            }

            // Only the presence of the entry is checked here; an entry pointing at an old path is
            // left as it is and still returns true.
            if (IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write("< STBDS_P3DV3_Deployment.Deploy() Already deployed.");
                return true;
            }


            // The simulator short name is passed as the server's command line so the server knows
            // which simulator launched it.
            String simArg = String.Format("{0}={1}", "Sim", FlightSimulator.GetShortSimulatorName());
            String exeCmdLine = "-Configure: File=EXE, Operation=Add, FileLocation={0}, Title={1}, Path={2}, CommandLine={3}";

            String cmd = String.Format(exeCmdLine,
                        STBDS_DEPLOYMENT_TARGET,
                        STBDS_NAME,
                        MakeDeploymentPath(),
                        simArg);

            Int32 rc;

            try
            {

                if (TraceLog.isActive) TraceLog.Write(String.Format("P3DV3_Deployment.Deploy: Executing command {0} {1}", _p3dCommandPath, cmd));
                // The last argument is false; the return code is used below as the command's exit
                // status.
                rc = CommandLine.RunProgram(_p3dCommandPath, cmd, false);
            }
            catch (Exception ex)
            {
                String issue = "An exception occurred while attempting to deploy the STB simulator plugin using command '{0} {1}'\\n\\n,The exception is: {2}\n\n{3}";
                throw new StbUserException(String.Format(issue, _p3dCommandPath, cmd, ex.Message, ex.StackTrace));
            }

            // errorcodes are 0 ok, 1 , bad parameters, 2 file not found,3 internal error,4 access denied,8=already in configuration,9=not in configuration.


            if (TraceLog.isActive) TraceLog.Write("< STBDS_P3DV3_Deployment.Deploy rc=" + rc);

            // Any non-zero code is a failure, including 8, which per the list above means the
            // entry is already in the configuration.
            if (rc == 0)
            {
                return true;                
            }
            else
            {
                errorMsg = "Prepar3D deployment command returned code " + rc;
                return false;
            }
        }


        public void Remove()
        {
            if (TraceLog.isActive) TraceLog.Write("> STBDS_P3DV3_Deployment.Remove");

            if (!IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write("< STBDS_P3DV3_Deployment.Remove Not deployed.");
                return;
            }

            String errorMsg = null;
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) TraceLog.Write("< STBDS_P3DV3_Deployment.Remove Not Deployable: " + errorMsg);
                return;                
            }

            String cmd = String.Format("-Configure: File=EXE, Operation=Remove, FileLocation={0}, Title={1}",STBDS_DEPLOYMENT_TARGET, STBDS_NAME);

            try
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("STBDS_P3DV3_Deployment.Remove: Executing command {0} {1}",_p3dCommandPath, cmd));
                Int32 rc = CommandLine.RunProgram(_p3dCommandPath, cmd, false);

                // This throw is caught by the handler below and wrapped a second time, so the user
                // sees the return-code text inside the general exception message.
                if (rc != 0)
                {
                    throw new StbUserException(String.Format("STBDS_P3DV3_Deployment.Remove: Return code {0} from command '{1}', parameters '{2}'", rc, _p3dCommandPath, cmd));
                }
            }
            catch (Exception ex)
            {
                String issue = "An exception occurred while attempting to remove the STB simulator plugin using command '{0} {1}'\\n\\n,The exception is: {2}\n\n{3}";
                throw new StbUserException(String.Format(issue, _p3dCommandPath, cmd, ex.Message, ex.StackTrace));
            }

            if (TraceLog.isActive) TraceLog.Write("< STBDS_P3DV3_Deployment.Remove");
        }



        #region System.Object overrides
        public override String ToString()
        {
            return "STBDS_P3DV3_Deployment";
        }
        #endregion

    }
}
