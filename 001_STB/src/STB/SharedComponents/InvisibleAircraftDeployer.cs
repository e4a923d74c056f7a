/*
 * Copies an aircraft folder shipped beside the executable into the simulator's
 * SimObjects\Airplanes folder, and deletes it again on removal. The install path is resolved once
 * in the constructor, and a missing path makes the object not deployable. Being deployed simply
 * means the target folder exists. When copying or deleting is refused with
 * UnauthorizedAccessException and the constructor flag allows it, the work is handed to an
 * external deployer process started with elevation, and success is then judged by checking the
 * folder again.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace STB.SharedComponents
{
    public class InvisibleAircraftDeployer : DeployableObjects, IDeployableObjects
    {
        /// <summary>
        /// This path is relative to the executable folder, and is resolved against that folder
        /// when deploying.
        /// </summary>
        private const string INVISIBLE_AIRCRAFT_SOURCE = @"Aircraft\WeltaTor Invisible Aircraft";
        /// <summary>
        /// Null when the install path could not be found. IsDeployable then refuses, and
        /// _invisibleAircraftPath stays null.
        /// </summary>
        private string _fsInstallationPath;
        /// <summary>
        /// Target folder; its existence alone defines deployed.
        /// </summary>
        private string _invisibleAircraftPath;
        /// <summary>
        /// When true, access-denied errors during copy or delete rerun the action through the
        /// elevated external deployer.
        /// </summary>
        private Boolean _elevateWhenUnauthorised;

        /// <summary>
        /// InvisibleAircraftDeployer Class constructor
        /// </summary>
        /// <remarks>
        /// The simulator's installation path is looked up to determine where the
        /// invisible aircraft is deployed.
        /// </remarks>
        /// <param name="elevateWhenUnauthorised">Whether to deploy with elevated rights when access is denied.</param>
        public InvisibleAircraftDeployer(Boolean elevateWhenUnauthorised)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.ctor() elevateWhenUnauthorised:" + elevateWhenUnauthorised);
            }

            _elevateWhenUnauthorised = elevateWhenUnauthorised;
            FileHelper fileHelper = FileHelper.Instance;
            if (TraceLog.isActive)
            {
                TraceLog.Write("InvisibleAircraftDeployer.ctor(): FileHelperFactory vended type: " + fileHelper);
            }
            _fsInstallationPath = fileHelper.GetSimInstallPath();
            if (null == _fsInstallationPath)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< InvisibleAircraftDeployer.ctor(): Unable to locate the simulator Installation Folder.");
                }
                return;
            }
            // The install path is joined without a separator, so it must already end with a
            // backslash.
            _invisibleAircraftPath = String.Format(@"{0}SimObjects\Airplanes\WeltaTor Invisible Aircraft", _fsInstallationPath);
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("< InvisibleAircraftDeployer.ctor(): InvisibleAircraftPath is {0}.", _invisibleAircraftPath));
            }
        }

        /// <summary>
        /// This method returns whether or not the deployed version of the files is the same
        /// version as the files on the local machine.  In the case of the invisible aircraft
        /// it always returns Unknown.
        /// </summary>
        /// <returns></returns>
        public DeployableObjects.Tristate IsCorrectVersion()
        {
            return DeployableObjects.Tristate.Unknown;
        }

        public Boolean IsDeployed()
        {
            // Checks only that the folder exists, not what it contains.
            if (null != _invisibleAircraftPath && Directory.Exists(_invisibleAircraftPath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the install folder is required; the source folder beside the executable is not
        /// checked here.
        /// </summary>
        public Boolean IsDeployable(ref String errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.IsDeployable");
            }
            if(null == _fsInstallationPath)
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

        public Boolean Deploy(ref String errorMsg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.Deploy()");
            }
            // An existing folder counts as success without copying again, since versions are not
            // compared.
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
                    TraceLog.Write("< InvisibleAircraftDeployer.Deploy() Not deployable: "+ errorMsg);
                }
                return false;
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("InvisibleAircraft:Deploy() Copying directory {0} to {1}",
                    INVISIBLE_AIRCRAFT_SOURCE, _invisibleAircraftPath));
            }

            try
            {
                // The source is resolved against the executable's folder rather than the working
                // directory.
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
                    TraceLog.Write(String.Format("InvisibleAircraft:Deploy() Unauthorised exception:\n {0}", ex));
                }

                if (_elevateWhenUnauthorised)
                {
                    DeployExternally(Action.Deploy);
                }
            }

            // Reached only after access was denied. Success is judged by whether the target folder
            // exists now, regardless of what the external process did, or whether it ran at all
            // when elevation is disabled.
            IsDeployed();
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
        /// Runs InvisibleAircraftExternalDeployer.exe from the executable's folder, passing the
        /// action name in quotes, such as "Deploy" or "Remove". UseShellExecute must be true for
        /// the runas verb to raise the elevation prompt; declining that prompt makes Process.Start
        /// throw Win32Exception, which is not caught here. WaitForExit blocks so the caller can
        /// inspect the folder afterwards.
        /// </summary>
        private void DeployExternally(Action action)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.DeployExternally(), action=" + action);
            }
            string removeFlag = String.Format("\"{0}\"", action);
            string workingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            ProcessStartInfo exeConfigUpdater = new ProcessStartInfo("InvisibleAircraftExternalDeployer.exe", removeFlag);
            exeConfigUpdater.WorkingDirectory = workingDirectory;
            exeConfigUpdater.UseShellExecute = true;
            exeConfigUpdater.Verb = "runas";
            exeConfigUpdater.CreateNoWindow = false;
            if (TraceLog.isActive)
            {
                TraceLog.Write(
                    String.Format("DeployExternally:{0}, removeFlag:{1}", exeConfigUpdater.FileName,removeFlag));
            }
            Process process = Process.Start(exeConfigUpdater);
            process.WaitForExit();
            if (TraceLog.isActive)
            {
                TraceLog.Write("< InvisibleAircraftDeployer.DeployExternally()");
            }
        }

        
        public void Remove()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> InvisibleAircraftDeployer.Remove");
            }

            // Nothing happens when the folder is absent. After an elevated removal, the result is
            // not checked.
            if (null != _invisibleAircraftPath && IsDeployed())
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("InvisibleAircraft.Remove() Deleting directory {0}", 
                        _invisibleAircraftPath));
                }
                try
                {
                    Directory.Delete(_invisibleAircraftPath, true);
                }
                catch (UnauthorizedAccessException ex)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("InvisibleAircraft.Remove() Unauthorised exception:\n {0}", ex));
                    }

                    if (_elevateWhenUnauthorised)
                    {
                        DeployExternally(DeployableObjects.Action.Remove);
                    }
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< InvisibleAircraftDeployer.Remove");
            }
        }

        /// <summary>
        /// Always true, because writing under the simulator install folder can be refused and is
        /// then retried with elevation.
        /// </summary>
        public Boolean requiresElevation()
        {
            return true;
        }
    }
}
