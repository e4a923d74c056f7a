/*
 * Installs an invisible aircraft by copying a folder shipped beside the executable into the
 * simulator's SimObjects\Airplanes tree, and removes it by deleting that folder. The target path
 * is worked out once in the constructor from the simulator install path. If that path is unknown,
 * the deployer can neither deploy nor report itself as deployed. When the copy or delete is
 * refused for lack of rights and the constructor flag allows it, an external helper executable is
 * launched elevated with the action name, and the deployer waits for it to finish. Deploy judges
 * success afterwards only by whether the target folder exists.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

using STB.Utilities;
using STB.Messages;
using STB.Simulator;

namespace STB.DeployableObjects
{
    /// <summary>
    /// Derives from DeployableObjects so that Action can be used unqualified.
    /// </summary>
    public class InvisibleAircraftDeployer : DeployableObjects, IDeployableObjects
    {
        /// <summary>
        /// elevateWhenUnauthorised decides whether an access failure falls back to the elevated
        /// helper or is left as a failure.
        /// </summary>
        public InvisibleAircraftDeployer(bool elevateWhenUnauthorised)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.ctor() elevateWhenUnauthorised:" + elevateWhenUnauthorised);
            }
            _elevateWhenUnauthorised = elevateWhenUnauthorised;

            FileHelper fileHelper = FileHelper.Instance;

            if (TraceLog.isActive)
            {
                TraceLog.Write("InvisibleAircraftDeployer.ctor(): FileHelperFactory vended type: " + fileHelper.ToString());
            }

            _fsInstallationPath = fileHelper.GetSimInstallPath();

            if (_fsInstallationPath == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< InvisibleAircraftDeployer.ctor(): Unable to locate the simulator Installation Folder.");
                }

                return;
            }

            // The install path is joined without a separator, so it must already end with a
            // backslash.
            _invisibleAircraftPath = String.Format("{0}SimObjects\\Airplanes\\Flying-W Invisible Aircraft", _fsInstallationPath);

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("< InvisibleAircraftDeployer.ctor(): InvisibleAircraftPath is {0}.", _invisibleAircraftPath));
            }

        }

        /// <summary>
        /// Deployed means only that the target folder exists; its contents are not checked.
        /// </summary>
        public Boolean IsDeployed()
        {
            if ((_invisibleAircraftPath != null) && Directory.Exists(_invisibleAircraftPath))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only checks that the install path was found, so an aircraft that is already deployed
        /// still counts as deployable.
        /// </summary>
        public Boolean IsDeployable(ref string errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.IsDeployable");
            }

            if (_fsInstallationPath == null)
            {
                errorMsg = String.Format("Unable to locate {0} installation folder.", FlightSimulator.GetSimulatorName());

                if (TraceLog.isActive)
                {
                    TraceLog.Write("< InvisibleAircraftDeployer.IsDeployable: False, " + errorMsg);
                }

                return false;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< InvisibleAircraftDeployer.IsDeployable: true.");
            }
            
            return true;
        }

        public Boolean Deploy(ref string errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.Deploy()");
            }

            // An existing folder skips the copy and counts as success.
            if (IsDeployed())
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< InvisibleAircraftDeployer.Deploy() Already deployed.");
                }

                return true;
            }

            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< InvisibleAircraftDeployer.Deploy() Not deployable: " + errorMsg);
                }

                return false;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("InvisibleAircraft:Deploy() Copying directory {0} to {1}", INVISIBLE_AIRCRAFT_SOURCE, _invisibleAircraftPath));
            }
            
            // Only UnauthorizedAccessException is caught, so any other copy error reaches the
            // caller.
            try
            {
                // The source path is relative to the executable's folder.
                FileHelper.CopyDirectory(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), INVISIBLE_AIRCRAFT_SOURCE), _invisibleAircraftPath);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< InvisibleAircraftDeployer.Deploy(): Completed without external deployment.");
                }

                return true;
            }
            catch (UnauthorizedAccessException ex)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("InvisibleAircraft:Deploy() Unauthorised exception:\n {0}", ex.ToString()));
                }

                // Whether or not the helper runs, the result is decided by the folder check below.
                if (_elevateWhenUnauthorised)
                {
                    DeployExternally(Action.Deploy);
                }
            }


            IsDeployed();
            // The helper runs in its own process and returns nothing here, so success is read back
            // from the file system.
            if (IsDeployed())
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< InvisibleAircraftDeployer.Deploy: External deployment complete.");
                }

                return true;
            }
            else
            {
                errorMsg = "The elevated deployment failed for unknown reasons.";

                if (TraceLog.isActive)
                {
                    TraceLog.Write("< InvisibleAircraftDeployer.Deploy: Failed in external deployment.");
                }

                return false;
            }
        }

        /// <summary>
        /// Launches InvisibleAircraftExternalDeployer.exe from the executable's folder with the
        /// quoted action name, for example "Deploy" or "Remove", and blocks until it exits.
        /// </summary>
        private void DeployExternally(Action action)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.DeployExternally(), action=" + action);
            }

            string argumentString = String.Format("\"{0}\"", action);
            string currentDir = Path.GetDirectoryName(Application.ExecutablePath);

            ProcessStartInfo startInfo = new ProcessStartInfo("InvisibleAircraftExternalDeployer.exe", argumentString);
            startInfo.WorkingDirectory = currentDir;
            // The runas verb only takes effect with shell execute, which asks the user to approve
            // elevation.
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas";
            startInfo.CreateNoWindow = false;

            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("DeployExternally:{0}, removeFlag:{1}", startInfo.FileName, argumentString));
            }

            try
            {
                // A declined elevation prompt surfaces as a Win32Exception. It is logged and
                // swallowed, leaving the caller to check the outcome.
                Process.Start(startInfo).WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("DeployExternally: helper did not run:\n {0}", ex.ToString()));
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< InvisibleAircraftDeployer.DeployExternally()");
            }
        }

        /// <summary>
        /// Deletes the folder and everything in it. Nothing is returned, so callers must check
        /// IsDeployed to learn the outcome.
        /// </summary>
        public void Remove()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.Remove");
            }

            if (_invisibleAircraftPath != null && IsDeployed())
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("InvisibleAircraft.Remove() Deleting directory {0}", _invisibleAircraftPath));
                }

                try
                {
                    System.IO.Directory.Delete(_invisibleAircraftPath, true);
                }
                catch (System.UnauthorizedAccessException ex)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("InvisibleAircraft.Remove() Unauthorised exception:\n {0}", ex.ToString()));
                    }

                    if (_elevateWhenUnauthorised)
                    {
                        DeployExternally(Action.Remove);
                    }
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< InvisibleAircraftDeployer.Remove");
            }
        }

        /// <summary>
        /// Returns true, marking this deployer as one that may need the elevated helper.
        /// </summary>
        public Boolean requiresElevation()
        {
            return true;
        }

        //private Data Members
        const string INVISIBLE_AIRCRAFT_SOURCE = "Aircraft\\Flying-W Invisible Aircraft";

        /// <summary>
        /// Null when the simulator install path is unknown, which makes IsDeployable fail.
        /// </summary>
        private string _fsInstallationPath;
        /// <summary>
        /// Stays null along with _fsInstallationPath, which keeps IsDeployed false and makes Remove
        /// do nothing.
        /// </summary>
        private string _invisibleAircraftPath;
        private Boolean _elevateWhenUnauthorised;
    }
}
