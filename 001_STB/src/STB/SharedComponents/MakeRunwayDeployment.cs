using FSObjects;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using STB.SharedComponents;


namespace STB.SharedComponents
{
    /// <summary>
    /// Copies MakeRwys.exe from the application's Utilities folder into the simulator install
    /// folder, falling back to an elevated helper process when the copy is refused.
    /// </summary>
    public class MakeRunwayDeployment : IDeployableObjects
    {
        private String _makeRunwayDeployedPath;
        private String _makeRunwaySourcePath;

        public String path
        {
            get
            {
                return _makeRunwayDeployedPath;
            }
        }



        public MakeRunwayDeployment()
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployer.ctor()");

            FileHelper fh = FileHelper.Instance;    // vendor of the platform abstraction for finding directories.

            if (TraceLog.isActive) TraceLog.Write("MakeRunwayDeployment.ctor(): FileHelperFactory vended type: " + fh.ToString());

            String simInstallPath = fh.GetSimInstallPath();

            // With no install path both paths stay null; every other member checks the deployed
            // path for null instead of throwing.
            if (simInstallPath == null)
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("< MakeRunwaysDeployer.ctor() Unable to determine {0} installation path.", FlightSimulator.GetSimulatorName()));
                return;
            }

            // Straight concatenation, so GetSimInstallPath is expected to return the folder with a
            // trailing separator.
            _makeRunwayDeployedPath = simInstallPath + "MakeRwys.exe";
            // Resolved against the executable's folder, not the current directory.
            _makeRunwaySourcePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Utilities\\MakeRwys.exe");

            if (TraceLog.isActive) TraceLog.Write(String.Format("< MakeRunwaysDeployment.ctor(): sourcePath {0}, deployedPath {1}.",_makeRunwaySourcePath, _makeRunwayDeployedPath));
        }


        public bool ManagedDeployment(Form parentHandle)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployment.ManagedDeployment()");

            String errorMsg=null;

            // Inform prior to deployment actions.
            if (!IsDeployable(ref errorMsg))
            {
                String asterisk = "Unable to install the Make Runways utility (MakeRwys.exe) due to the following error:\n" + errorMsg;
                MessageBox.Show(parentHandle, asterisk, "SuperTrafficBoard",MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment: " + asterisk);

                return false;
            }


            // Not deployed ? Let em know first..
            if (!IsDeployed())
            {
                String asterisk = "Installing MakeRunways in " + FlightSimulator.GetFullSimulatorName();
                MessageBox.Show(parentHandle, asterisk, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                if (TraceLog.isActive) TraceLog.Write("ManagedDeployment: " + asterisk);

                if (!Deploy(ref errorMsg))
                {
                    asterisk = "Failed to install the Make Runways utility (MakeRwys.exe) due to the following error:\n" + errorMsg;
                    MessageBox.Show(parentHandle, asterisk, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment: " + asterisk);

                    return false;
                }
                else
                {
                    if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment: Complete.");
                    return true;
                }
            }
            else
            {
                // Unknown is treated like Yes, so a deployed file whose age cannot be compared is
                // left in place.
                if (IsCorrectVersion() == DeployableObjects.Tristate.No)
                {
                    // This has been inspired by a user report re the executable not updating
                    // when they had an older installed c:\document and settings version.

                    String asterisk = "Updating MakeRunways in " + FlightSimulator.GetFullSimulatorName();
                    MessageBox.Show(parentHandle, asterisk, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    if (TraceLog.isActive) TraceLog.Write("ManagedDeployment: " + asterisk);

                    if (!Deploy(ref errorMsg))
                    {
                        asterisk = "Failed to update the Make Runways utility (MakeRwys.exe) due to the following error:\n" + errorMsg;
                        MessageBox.Show(parentHandle, asterisk, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment: " + asterisk);
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment() Already deployed and up to date.");
                    return true;
                }
            }
        }


        public bool IsDeployed()
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployment.IsDeployed()");

            if (_makeRunwayDeployedPath == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.IsDeployed() No path to simulation installation.");
                return false;
            }

            Boolean fileExists = File.Exists(_makeRunwayDeployedPath);

            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.IsDeployed() FileExists:" + fileExists);

            return fileExists;
        }


        /// <summary>
        /// We can't reliably use file version information with MakeRunways as it is a beta VB6 exe that defaults to
        /// dates as version.
        /// 
        /// So, simply determine whether our source file is newer or not.
        /// </summary>
        public DeployableObjects.Tristate IsCorrectVersion()
        {
            // rules are simply that if the source file is newer than the deployed file,
            // we need to redeploy.

            if (_makeRunwayDeployedPath == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.IsCorrectVersion(): TriState.Unknown, MakeRwys deployment path cannot be determined.");
                return DeployableObjects.Tristate.Unknown;
            }

            if (!File.Exists(_makeRunwayDeployedPath))
            {
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.IsCorrectVersion(): TriState.Unknown, MakeRwys does not exist.");
                return DeployableObjects.Tristate.Unknown;
            }

            long sourceWrite;
            long destWrite;

            // If the source file is missing, GetLastWriteTime returns a fixed early date instead
            // of throwing, so the deployed file always counts as current.
            DateTime sourceLastWrite = File.GetLastWriteTime(_makeRunwaySourcePath);
            sourceWrite = sourceLastWrite.Ticks;

            DateTime destLastWrite = File.GetLastWriteTime(_makeRunwayDeployedPath);
            destWrite = destLastWrite.Ticks;
  
            if (TraceLog.isActive) TraceLog.Write( String.Format("MakeRunwaysDeployer.IsCorrectVersion(): Source ticks {0}, dest ticks {1}", sourceWrite, destWrite));

            // Only a strictly newer source forces a redeploy; equal times, such as just after a
            // copy that keeps the timestamp, count as current.
            if (sourceWrite > destWrite)
            {
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.IsCorrectVersion(): TriState.No, Deployed Makerwys is old.");
                return DeployableObjects.Tristate.No;                
            }

            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.IsCorrectVersion(): TriState.Yes, Deployed Makerwys is current.");

            return DeployableObjects.Tristate.Yes;
        }

        public bool IsDeployable(ref String errorMsg)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployer.IsDeployable()");

            if (_makeRunwayDeployedPath == null)
            {
                errorMsg = String.Format("The installation folder for {0} could not be determined.", FlightSimulator.GetSimulatorName());

                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.IsDeployable() False, " + errorMsg);

                return false;
            }

            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.IsDeployable() True.");

            return true;
       }

        public bool Deploy(ref String errorMsg)
        {
            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.Deploy() ");

            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.Deploy() Undeployable: " + errorMsg);
                return false;
            }

            if (TraceLog.isActive) TraceLog.Write(String.Format("MakeRunway:Deploy() Copying {0} to {1}", _makeRunwaySourcePath, _makeRunwayDeployedPath));

          
            try
            {
                // Overwrites the existing copy, which is how updates replace an older executable.
                File.Copy(_makeRunwaySourcePath, _makeRunwayDeployedPath, true);

                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.Deploy() Deployed.");
                return true;
            }
            catch (UnauthorizedAccessException uaEx)
            {
                // This failure was reported under Windows 7.
                // Take a look at the deployment class for the recommended response.

                if (TraceLog.isActive) TraceLog.Write(String.Format("Unauthorised exception while deploying MakeRwys.exe.  Attempting elevated external deployment.  Exception is {0}", uaEx));

                // Any error text from the helper is overwritten below unless the file then exists,
                // so only launch failures or a final "unknown reasons" reach the caller.
                DeployExternally(ref errorMsg);
            }

            IsDeployed();   // required to refresh,

            // Success is judged by the file existing and being no older than the source, so a
            // refused or failed elevated update returns false.
            if (IsDeployed() && IsCorrectVersion() != DeployableObjects.Tristate.No)
            {
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.Deploy: External deployment complete.");
                return true;
            }
            else
            {
                errorMsg = "The elevated deployment failed for unknown reasons.";
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.Deploy: Failed in external deployment.");
                return false;
            }
        }


        /// <summary>
        /// Run a seperate external process to install the updated file.
        /// This is because windows7 vista will not allow deployment to
        /// locations such as Programm Files etc without running as an elevated
        /// process.
        /// 
        /// See the UAC docs at http://msdn.microsoft.com/en-us/library/aa905330.aspx 
        /// for a full description of the gory details. But note this comment:
        /// 
        /// "The UAC implementation in Windows Vista includes a mechanism by which 
        /// certain operations, under integrity control, are virtualized to per-user 
        /// locations, such as the full registry access. This functionality 
        /// is sometimes referred to as "white-out". Any examination of 
        /// registry and file system access permissions may be deceived 
        /// by virtualization, and the determination of actual permissions 
        /// may require performing a trial access."
        /// 
        /// </summary>
        private void DeployExternally(ref String errorMsg)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployer.DeployExternally");

            // Both paths are quoted so folders with spaces arrive as single arguments to the
            // helper.
            String args = String.Format("\"{0}\" \"{1}\"", _makeRunwaySourcePath, _makeRunwayDeployedPath);
            // The helper is looked up in the executable's folder, not the current directory.
            String path = Path.GetDirectoryName(Application.ExecutablePath);

            if (TraceLog.isActive) TraceLog.Write(String.Format("MakeRunwaysDeployer.DeployExternally folder:{0}, Args:{1}", path, args));

            try
            {
                ProcessStartInfo procStartInfo = new ProcessStartInfo("STB_MakeRunways_Deployer.exe", args);
                
                procStartInfo.WorkingDirectory = path;
                // Shell execute is required for the runas verb, which requests elevation through a
                // UAC prompt.
                procStartInfo.UseShellExecute = true;
                procStartInfo.Verb = "runas";
                procStartInfo.CreateNoWindow = false;               
                
                if (TraceLog.isActive) TraceLog.Write(String.Format("DeployExternally:{0}, path:{1}, args:{2}", procStartInfo.FileName, path, args));

                Process proc = System.Diagnostics.Process.Start(procStartInfo);
                // Blocks the caller until the helper exits, so the existence check that follows
                // sees its result.
                proc.WaitForExit();
            }
            catch (Exception ex)
            {
                errorMsg = "MakeRwys was unable to run due to the following error:\n" + ex.ToString();
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.DeployExternally: " + errorMsg);
                return;
            }

            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.DeployExternally");
        }


        public void Remove()
        {
            if (IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write(String.Format("MakeRunway:Remove() Deleting {0}", _makeRunwayDeployedPath ));
                File.Delete(_makeRunwayDeployedPath);
            }
        }

        /// <summary>
        /// Check for running ness of MakeRwys, so that TC can avoid
        /// multiple invocations.
        /// 
        /// Because the simconnect session does not actually break for
        /// user prompts, an  813  issue is caused by launching a 
        /// second MakeRWys window.
        /// 
        /// Additionally, un-serialising access causes XML deserialisation errors
        /// as flightMessages.xml is written by two streams.
        /// 
        /// </summary>
        public static bool IsExecuting()
        {            
            // Matches by process name without the extension, so any process named MakeRwys counts,
            // whether or not this application started it.
            Process[] procs = Process.GetProcessesByName("MakeRwys");

            if (procs.Length == 0)
            {
                return false;
            }

            return true;
        }


        #region IDeployableObjects

        public bool requiresElevation()
        {
            return true;
        }
        #endregion
    }

}
