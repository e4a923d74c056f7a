/*
 * Copies the MakeRwys.exe utility from the program's Utilities folder into the simulator's install
 * folder and keeps it current. The constructor works out both paths once. When the simulator
 * folder is unknown, the deployed path stays null, and every check then treats the utility as not
 * deployed, not out of date and not deployable. ManagedDeployment is the path the user sees: it
 * checks IsDeployable, then either installs, or updates when IsOutOfDate's write-time comparison
 * says so, and shows a message box at each step. Deploy first tries a direct copy; when access is
 * refused it runs an elevated helper process and decides success by checking the file again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using STB.Messages;
using STB.Simulator;
using STB.Utilities;

namespace STB.DeployableObjects
{
    /// <summary>
    /// Object to provide the logic designed to deploy MakeRwys.exe to the active simulator.
    /// </summary>
    public class MakeRunwayDeployment : IDeployableObjects
    {
        /// <summary>
        /// Full path of MakeRwys.exe inside the simulator folder. It is null when the install path
        /// could not be found, and the other methods check for that first.
        /// </summary>
        private string _makeRunwayDeployedPath;
        /// <summary>
        /// A relative path, so File calls resolve it against the process's current directory.
        /// </summary>
        private string _makeRunwaySourcePath;

        public MakeRunwayDeployment()
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployer.ctor()");

            FileHelper fileHelper = FileHelper.Instance;
            if (TraceLog.isActive) TraceLog.Write("MakeRunwayDeployment.ctor(): FileHelperFactory vended type: " + fileHelper.ToString());

            // A null result leaves both fields null. The object can still be used but reports
            // nothing as deployable.
            string simInstallPath = fileHelper.GetSimInstallPath();
            if (simInstallPath == null)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("< MakeRunwaysDeployer.ctor() Unable to determine {0} installation path.", FlightSimulator.GetSimulatorName()));
                return;
            }

            // Plain concatenation, so the install path must end with a separator: "C:\Sim\" gives
            // "C:\Sim\MakeRwys.exe".
            _makeRunwayDeployedPath = simInstallPath + "MakeRwys.exe";
            _makeRunwaySourcePath = "Utilities\\MakeRwys.exe";

            if (TraceLog.isActive) TraceLog.Write(string.Format("< MakeRunwaysDeployment.ctor(): sourcePath {0}, deployedPath {1}.", _makeRunwaySourcePath, _makeRunwayDeployedPath));
        }

        /// <summary>
        /// The deployed location that MakeRunwaysManager's worker launches; null when the simulator
        /// folder is unknown.
        /// </summary>
        public string path
        {
            get { return _makeRunwayDeployedPath; }
        }
        
        /// <summary>
        /// Deploy MakeRunways to the simulator directory from a view of managing the deployment.  Will issue a dialogue to
        /// the user to indicate an install or update is occurring.  Will also deploy it if out of date.
        /// </summary>
        /// <param name="parentHandle"></param>
        /// <returns></returns>
        public bool ManagedDeployment(Form parentHandle)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployment.ManagedDeployment()");

            string errorMsg = null;
            // This fails only when the simulator folder is unknown, and the text IsDeployable puts
            // in errorMsg is shown to the user.
            if (!IsDeployable(ref errorMsg))
            {
                string failedMsg = "Unable to install the Make Runways utility (MakeRwys.exe) due to the following error:\n" + errorMsg;
                MessageBox.Show(parentHandle, failedMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment: " + failedMsg);
                return false;
            }

            // A missing file means a fresh install. IsOutOfDate is asked only after this, so its
            // own missing-file case is not reached from here.
            if (!IsDeployed())
            {
                string installMsg = "Installing MakeRunways in " + FlightSimulator.GetFullSimulatorName();
                MessageBox.Show(parentHandle, installMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (TraceLog.isActive) TraceLog.Write("ManagedDeployment: " + installMsg);

                // Deploy may start the elevated helper and block until that process exits.
                if (!Deploy(ref errorMsg))
                {
                    string deployFailMsg = "Failed to install the Make Runways utility (MakeRwys.exe) due to the following error:\n" + errorMsg;
                    MessageBox.Show(parentHandle, deployFailMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment: " + deployFailMsg);
                    return false;
                }
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment: Complete.");
                return true;
            }
            else if (IsOutOfDate())
            {
                // Reached when the file exists but the bundled copy has a later write time than
                // the deployed one.
                string updateMsg = "Updating MakeRunways in " + FlightSimulator.GetFullSimulatorName();
                MessageBox.Show(parentHandle, updateMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (TraceLog.isActive) TraceLog.Write("ManagedDeployment: " + updateMsg);

                if (!Deploy(ref errorMsg))
                {
                    string updateFail = "Failed to update the Make Runways utility (MakeRwys.exe) due to the following error:\n" + errorMsg;
                    MessageBox.Show(parentHandle, updateFail, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment: " + updateFail);
                    return false;
                }
                return true;
            }

            // The file exists and is not older than the bundled copy, so nothing is copied and no
            // dialogue is shown.
            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.ManagedDeployment() Already deployed and up to date.");
            return true;
        }

        public bool IsDeployed()
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployment.IsDeployed()");

            if (_makeRunwayDeployedPath == null)
            {
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.IsDeployed() No path to simulation installation.");
                return false;
            }

            bool fileExists = File.Exists(_makeRunwayDeployedPath);
            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployment.IsDeployed() FileExists:" + fileExists);

            return fileExists;
        }

        /// <summary>
        /// Determines if a newer version of a deployable object is found within STB.  If so, the related 
        /// object can be re-deployed across the current deployment.
        /// </summary>
        public bool IsOutOfDate()
        {
            // An unknown simulator folder counts as up to date, so ManagedDeployment never tries
            // an update in that case.
            if (_makeRunwayDeployedPath == null)
            {
                return false;
            }

            // A missing deployed file reports true, meaning a caller should copy it again.
            if (!File.Exists(_makeRunwayDeployedPath))
            {
                if (TraceLog.isActive) TraceLog.Write("IsOutOfDate(): MakeRwys is not deployed so is considered out of date.");
                return true;
            }

            // Compares last-write times in ticks. A bundled copy at tick 200 against a deployed
            // copy at tick 150 returns true; equal ticks return false.
            long sourceTicks = File.GetLastWriteTime(_makeRunwaySourcePath).Ticks;
            long destTicks = File.GetLastWriteTime(_makeRunwayDeployedPath).Ticks;


            if (TraceLog.isActive) TraceLog.Write(string.Format("IsOutOfDate(): Source ticks {0}, dest ticks {1}", sourceTicks, destTicks));

            if (sourceTicks > destTicks)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Provides a status on whether an object is deployable.  This could mean that it's already deployed or in a state that doesn't require
        /// or can't support a redeployment at the current time.
        /// </summary>

        public bool IsDeployable(ref string errorMsg)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployer.IsDeployable()");

            // The only condition checked is that the simulator folder is known.
            if (_makeRunwayDeployedPath == null)
            {
                errorMsg = string.Format("The installation folder for {0} could not be determined.", FlightSimulator.GetSimulatorName()); 
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.IsDeployable() False, " + errorMsg);
                return false;
            }

            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.IsDeployable() True.");
            return true;
        }


        public bool Deploy(ref string errorMsg)
        {
            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.Deploy() ");

            // Deploy can be called directly as well as through ManagedDeployment, so it repeats
            // the check.
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.Deploy() Undeployable: " + errorMsg);
                return false;
            }

            if (TraceLog.isActive) TraceLog.Write(string.Format("MakeRunway:Deploy() Copying {0} to {1}", _makeRunwaySourcePath, _makeRunwayDeployedPath));

            try
            {
                // Overwriting is allowed, so the same call serves both a fresh install and an
                // update.
                File.Copy(_makeRunwaySourcePath, _makeRunwayDeployedPath, true);

                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.Deploy() Deployed.");
                return true;
            }
            catch (UnauthorizedAccessException ex)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("Unauthorised exception while deploying MakeRwys.exe.  Attempting elevated external deployment.  Exception is {0}", ex));
                // Writing into the simulator folder can need administrator rights. Whether the
                // helper succeeded is judged below from the file itself, not from the helper's
                // exit code.
                DeployExternally(ref errorMsg);
            }

            IsDeployed();
            // Success needs the file present and no older than the source, so a refused or failed
            // elevated update returns false.
            if (IsDeployed() && !IsOutOfDate())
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
        /// Deploy MakeRwys.exe using a standalone utility to ensure the elevated privileges.
        /// this ensures that even if STB is running elevated privileges it will still only
        /// require one notice to the user.
        /// </summary>
        private void DeployExternally(ref string errorMsg)
        {
            if (TraceLog.isActive) TraceLog.Write("> MakeRunwaysDeployer.DeployExternally");

            // Both paths are quoted so that folders with spaces stay single arguments. The
            // relative source path is resolved by the helper against the working directory set
            // below.
            string args = string.Format("\"{0}\" \"{1}\"", _makeRunwaySourcePath, _makeRunwayDeployedPath);
            string path = Path.GetDirectoryName(Application.ExecutablePath);

            if (TraceLog.isActive) TraceLog.Write(string.Format("MakeRunwaysDeployer.DeployExternally folder:{0}, Args:{1}", path, args));

            try
            {
                // run the deployer and wait for exit
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("STB_MakeRunways_Deployer.exe", args);
                info.WorkingDirectory = path;
                // Shell execution is required for the runas verb, which asks the user for
                // elevation.
                info.UseShellExecute = true;
                info.Verb = "runas";
                info.CreateNoWindow = false;

                if (TraceLog.isActive) TraceLog.Write(string.Format("DeployExternally:{0}, path:{1}, args:{2}", info.FileName, path, args));
                System.Diagnostics.Process p = System.Diagnostics.Process.Start(info);
                // Blocks the caller until the helper exits, so Deploy can check the file straight
                // afterwards.
                p.WaitForExit();
            }
            catch (Exception ex)
            {
                // A refused elevation prompt or a missing helper executable shows up here as an
                // exception.
                errorMsg = "MakeRwys was unable to run due to the following error:\n" + ex.ToString();
                if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.DeployExternally: " + errorMsg);
                return;
            }

            if (TraceLog.isActive) TraceLog.Write("< MakeRunwaysDeployer.DeployExternally");
        }


        public void Remove()
        {
            // Does nothing when the folder is unknown or the file is absent, because IsDeployed is
            // false in both cases.
            if (IsDeployed())                
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("MakeRunway:Remove() Deleting {0}", _makeRunwayDeployedPath));
                File.Delete(_makeRunwayDeployedPath);
            }
        }

        /// <summary>
        /// Determines if we are already running MakeRunways.  Note that while we know it's running, we don't
        /// know whose instance it is.
        /// </summary>
        public static bool IsExecuting()
        {
            // Matches any process of that name on the machine; one or more such processes gives
            // true.
            int length = System.Diagnostics.Process.GetProcessesByName("MakeRwys").Length;

            if (length == 0)
                return false;

            return true;
        }

        public bool requiresElevation()
        {
            return true;
        }
    }
}
