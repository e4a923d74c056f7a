using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FSObjects;
using STB.DeployableObjects;
using STB.Messages;
using STB.Wizard;
using STB.Simulator;
using STB.Utilities;
using Trace = STB.Messages.TraceLog;

namespace STB.Wizard
{
    /// <summary>
    /// Base class for wizard status panel.  Contains most of the functionality for
    /// showing the status of deployments.
    /// </summary>
    public abstract class WizardStatusBase : WizardBase
    {
        // Status variables
        protected bool _isDeployedSuccessfully = false;

        // Deployment variables
        protected Ut2Deployer _ut2Deployer = null;
        /// <summary>
        /// Both deployment helpers are built in the constructor, so every Deploy method and
        /// PresentClosingMsg can use them without a null check.
        /// </summary>
        protected Deployment _deployment = null;


        // UI prameters set by subclass.
        protected PictureBox _airportDatabaseStateIcon;
        /// <summary>
        /// These icon and label pairs must be assigned by the subclass before any Deploy or
        /// MakeRunways call, since each one passes them to SetState.
        /// </summary>
        protected Label _airportDatabaseStateLabel;        
        protected PictureBox _ut2StateIcon;
        protected Label _ut2StateLabel;
        protected PictureBox _stbPluginStateIcon;
        protected Label _stbPluginStateLabel;
        protected PictureBox _viewAiStateIcon;
        protected Label _viewAiStateLabel;

        // Setting of these as readonly will require the constructor chaining, so I stay
        // away from that.  I am allowing status properties to be set, but will control
        // the state changes jointly within the respective deployers and deployment.
        public bool isDeployedSuccessfully { get { return _isDeployedSuccessfully; } }


        /// <summary>
        /// Disables the Next or Save buttons.
        /// </summary>
        /// <param name="enabled"></param>
        protected virtual void SetButtonState(bool enabled)
        {
            // Subclasses must override this; the base throws so that a missing override fails
            // loudly rather than leaving the buttons in the wrong state.
            throw new InvalidOperationException ("WizardStatusBase.SetButtonState() Virtual method is not overridden in subclass.");
        }


        /// <summary>
        /// Reads state of SimPlugin checkbox in derived class, since state is
        /// required by this base class, which otherwise has no direct access to the
        /// checkbox.
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsSimPluginChecked()
        {
            // PresentClosingMsg calls this, so a subclass that does not override it makes the
            // closing message throw.
            throw new InvalidOperationException ("WizardStatusBase.IsSimPluginChecked() Virtual method is not overridden in subclass.");
        }

        /// <summary>
        /// See derived class for comments.
        /// </summary>
        /// <returns></returns>
        protected abstract string GetUt2StbNameConflictMsg(string incumbantStbPc,
                                                           string updatedStbPc);

        /// <summary>
        /// Implemented in derived class.
        /// </summary>
        protected virtual void ConfigureProxies()
        {
            throw new InvalidOperationException ("WizardStatusBase.ConfigureProxies() Virtual method is not overridden in subclass.");
        }

       /// <summary>
       /// Implemented in derived class to deliver message to user that simulator 
       /// restart is required due to the plugin deployment requirement that the sim is 
       /// restarted.  If the message assumes the SimPlugin is deployed, then the angle that
       /// the simulator should be closed depends on whether the plugin is actually being
       /// deployed.
       /// </summary>
       protected virtual void NotifyUserToRestartSim()
        {
            throw new InvalidOperationException ("WizardStatusBase.NotifyUserToRestartSim() Virtual method is not overridden in subclass."); 
        }


        /// <summary>
        /// Default constructor.
        /// </summary>
        public WizardStatusBase()
        {
            if (Trace.isActive)
                Trace.Write("> WizardStatusBase.ctor()");

            // Only deploy if they choose.  UT2 operations are performed
            // through the Ut2Deployer methods for clarity.
            _ut2Deployer = new Ut2Deployer (true);

            // Deployment only updates the state icon and label; the deploy work itself stays in
            // the Deploy methods.
            _deployment = new Deployment();

            if (Trace.isActive)
                Trace.Write("< WizardStatusBase.ctor()");

        }
        /// <summary>
        /// <para>Starts MakeRunway's thread, passing a callback to be notified upon 
        /// completion.  Returns after thread launch is successful.  Asynch callers
        /// of this method must be prepared to handle the result of the operation,
        /// which is passed to the co-routine in the callback string.
        /// </para>
        /// <para>  Note that the MakeRunway then optionally calls the CompileManager to compile
        /// its newly retrieved airport data.  All this complexity is encapsulated in 
        /// MakeRunway.exe for the wizard.</para>
        /// </summary>
        protected bool MakeRunways()
        {
            if (Trace.isActive)
                Trace.Write("> WizardStatusBase.MakeRunways");

            //state of compilation.
            _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.InProgress);
        
            // Buttons stay disabled while MakeRwys and the compiler run; every end path (launch
            // failure, MakeRwys failure, compile failure, completion) enables them again.
            SetButtonState(false);
            MakeRunwaysManager mgr = new MakeRunwaysManager();
            if (!mgr.Run(this, null, new MakeRunwaysManager.StringEventHandler(HandleMakeRunwaysEnded)))
            {
                if (Trace.isActive)
                    Trace.Write("WizardStatusBase.MakeRunways: Failed to launch MakeRwys.");

                // A launch failure goes through the same handler as a run failure, so the user
                // gets the same failure state and message and the buttons are enabled again.
                HandleMakeRunwaysEnded("Failed to launch MakeRwys.exe");
                return false;
            }

            if (Trace.isActive)
                Trace.Write("< WizardStatusBase.MakeRunways");

            return true;
        }
        /// <summary>
        /// Called when MakeRunways completes its asynchronous operations.
        /// </summary>
        /// <param name="msg"></param>
        protected void HandleMakeRunwaysEnded(string msg)
        {
            if (Trace.isActive)
                Trace.Write("> WizardStatusBase.HandleMakeRunwaysEnded() msg:" + msg);

            // Only the exact string "OK" counts as success; any other text is treated as an error
            // message and shown to the user.
            if (msg == "OK")
            {
                // Don't update status icon until we know Compiler is running.
                if (CompileAirportDatabase())
                {
                    // Done, do nothing to status and allow CompileAirportsDatabase to 
                    // set the status.
                }
                else
                {
                    // CompileAirportDatabase has already set the FAILURE state and enabled the
                    // buttons, so only the flag is left to update here.
                    _isDeployedSuccessfully = false;
                }
            }
            else
            {
                // MakeRunways failure mandates complete restart of the
                // configuration, not allowing UT2 or plugins to get set or
                // bogus information may be present.

                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Failed);

                // The third argument fills the details slot of the S045 message, because MakeRwys
                // returns no further detail.
                string[] args = new string[] { Language.GetNLSText(Language.STRING_KEYS.S016), msg, "no further information available." };
                string userMsg = Language.GetNLSText(Language.STRING_KEYS.AIRPORT_COMPILE_FAILED, args);

                // Notify user that they must start over by cancelling this
                // configuration.
                MessageBox.Show(this, userMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The buttons are enabled again so the user can leave the panel and start over.
                SetButtonState(true);

                _isDeployedSuccessfully = false;

                if (Trace.isActive)
                    Trace.Write("WizardStatusBase.HandleMakeRunwaysEnded() Failed.");

            }

            if (Trace.isActive)
                Trace.Write("< WizardStatusBase.HandleMakeRunwaysEnded()");

        }

        /// <summary>
        /// Compiles the Airport database.
        /// </summary>
        protected virtual bool CompileAirportDatabase()
        {
            if (Trace.isActive)
                Trace.Write("> WizardStatusBase.CompileAirportDatabase()");

            // The completion handler is attached before Compile is called, so a compile that ends
            // quickly still reaches HandleAirportCompilationEnded.
            CompilationManager compilerMgr = new CompilationManager(true, false);
            compilerMgr.CompilationEnded += new CompilationManager.StringEventHandler(HandleAirportCompilationEnded);

            if (!compilerMgr.Compile(this, null))
            {
                // Failure is due to prior instance in progress,
                // and is, hence, not fatal.
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Failed);
                // No compile is running, so the completion handler will never enable the buttons;
                // it has to happen here.
                SetButtonState(true);

                if (Trace.isActive)
                    Trace.Write("< WizardStatusBase.CompileAirportDatabase: Failed to launch Compile Airports Database.");

                return false;
            }

            if (Trace.isActive)
                Trace.Write("< WizardStatusBase.CompileAirportDatabase()");

            return true;
        }

        /// <summary>
        /// Common completion code for database compilation.
        /// </summary>
        /// <param name="msg"></param>
        protected void HandleAirportCompilationEnded(string msg)
        {
            if (Trace.isActive)
                Trace.Write("> WizardStatusBase.HandleAirportCompilationEnded: " + msg);

            if (msg == "OK")
            {
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Complete);
            }
            else
            {
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Failed);
                _isDeployedSuccessfully = false;
                // Unlike the MakeRwys failure, the details slot here is null.
                string[] args = new string[] { Language.GetNLSText(Language.STRING_KEYS.S016), msg, null };
                string userMsg = Language.GetNLSText(Language.STRING_KEYS.AIRPORT_COMPILE_FAILED, args); 

                // Notify user of failure and status of compiler.
                MessageBox.Show(this, userMsg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

            // The buttons are enabled again on both outcomes; this ends the disable that started
            // in MakeRunways.
            SetButtonState(true);

            if (Trace.isActive)
                Trace.Write("< WizardStatusBase.HandleAirportCompilationEnded");
        }

        /// <summary>
        /// <para>Presents additional information to self-installing user.  Some components of 
        /// STB should only be installed once the user has a better understanding
        /// of what it takes to make these advanced options work.</para>
        /// <para>User should only see pieces of the message that specifically apply, so
        /// it is constructed out of pieces that users should be presented with.</para>
        /// </summary>
        protected void PresentClosingMsg(string appShortName)
        {
            if (Trace.isActive)
                Trace.Write("> WizardStatusBase.PresentClosingMsg");

            // UT2 request
            string ut2Msg = string.Format("UT2 Users: Press Ctrl+Shift+s in {0} after loading a flight to have UT2 send flight data to STB.  See User Guide for further information.",
                                     FlightSimulator.GetSimulatorName());

            // Firewall request
            string firewallMsg = string.Format("You may see a firewall message concerning {0}, this is {1} asking for permission to access your network so it can talk to {2}.  Please permit access to your private network.  Access to a public network is not recommended.",
                                       Path.GetFileName(Application.ExecutablePath), appShortName, FlightSimulator.GetSimulatorName());

            // Simulator security request (DLL signature dialog)
            string securityMessageMsg = null;
            // The simulator security note is written only for FSX; for any other simulator it
            // stays null and is left out.
            if (FlightSimulator.GetSimulator() == FlightSimulator.SIMULTATOR_TYPE.FSX)
            {
                // Any app name other than "STB" gets the Data Server text, which names both
                // STBServer.dll and StbDataServer.exe.
                if (appShortName == "STB")
                {
                    securityMessageMsg = string.Format("The first time {0} is started after installing STB, you may see two simulator security messages regarding STBServer.dll.  Please enable STBServer to run with {0} by responding positively to both messages.  Note: Sometimes the messages are minimized to the Windows Taskbar; please look there if {0} appears to hang during startup.",
                                               FlightSimulator.GetSimulatorName());
                }
                else
                {
                    securityMessageMsg = string.Format("The first time {0} is started after installing STB Data Server, you may see several simulator security messages regarding STBServer.dll and StbDataServer.exe  Please enable both to run with {0} by responding positively to both messages.  Note: Sometimes the messages are minimized to the Windows Taskbar; please look there if {0} appears to hang during startup.",
                                               FlightSimulator.GetSimulatorName());
                }
            }

            // Points are numbered in the order they are added, so skipped notes leave no gaps.
            // With UT2 not deployed and the plugin checked on FSX, the security note is 1) and the
            // firewall note is 2).
            uint pointNumber = 1;
            StringBuilder sb = new StringBuilder();
            sb.Append("Points to Note:\n\n");

            if (_ut2Deployer.IsDeployed())
            {
                sb.Append(pointNumber++);
                sb.Append(") ");
                sb.Append(ut2Msg);
                sb.Append("\n\n");
            }

            if (IsSimPluginChecked() && (securityMessageMsg != null))
            {
                sb.Append(pointNumber++);
                sb.Append(") ");
                sb.Append(securityMessageMsg);
                sb.Append("\n\n");
            }

            // The firewall note is always added, and it comes last, so it gets no trailing blank
            // lines.
            sb.Append(pointNumber++);
            sb.Append(") ");
            sb.Append(firewallMsg);

            Language.Dialogue (sb.ToString());

            if (Trace.isActive)
                Trace.Write("< WizardStatusBase.PresentClosingMsg: " + sb.ToString());

        }

        protected bool DeployUt2(string updatedStbPc)
        {
            if (Trace.isActive)
                Trace.Write("> WizardStatus.DeployUt2 stbPc:" + updatedStbPc);

            // If the STB Pc of UT2 has been deployed, and it differs from the
            // one in the Wizard panel, offer the user the opportunity to deploy the
            // new value simpy by deploying the QuickSetup configuration from within
            // QuickSetup.  Changing the value in the wizard should not change the
            // existing one already deployed.
            if (_ut2Deployer.IsDeployed ())
            {
                // Offer to redeploy if the previously deployed STB PC does
                // not match the value in the wizard panel.
                string incumbantStbPc = _ut2Deployer.GetStbHost() ;

                // The ordinal comparison is case-sensitive, so a host name that differs only in
                // letter case counts as a conflict and the user is asked.
                if (incumbantStbPc != updatedStbPc)
                {
                    string conflictMsg = GetUt2StbNameConflictMsg (incumbantStbPc, updatedStbPc);

                    if (Trace.isActive)
                        Trace.Write("WizardStatus.DeployUt2: " + conflictMsg);

                    if (MessageBox.Show(this, conflictMsg, "SuperTrafficBoard", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // If the user declines, the panel shows SUCCESS because the existing UT2
                        // setup stays in place, but the method still returns false since nothing
                        // was deployed.
                        _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Complete);

                        if (Trace.isActive)
                            Trace.Write("< WizardStatus.DeployUt2: UT2 already deployed, user declined overwrite.");

                        return false;
                    }
                    else
                    {
                        if (Trace.isActive)
                            Trace.Write("WizardStatus.DeployUt2: Elected to overwrite deployed values.");
                    }
                }
                else
                {
                    if (Trace.isActive)
                        Trace.Write("WizardStatus.DeployUt2: Already deployed, but deployed values match wizard values.");
                }
            }

            // Deploy UT2 as directed by the user.
            string reason = null;
           
            if (!_ut2Deployer.IsDeployable(ref reason))
            {
                _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Failed);

                Language.Dialogue (String.Format("Ultimate Traffic 2 support cannot be deployed for the following reason:\n" +
                    reason));

                if (Trace.isActive)
                    Trace.Write("< WizardStatus.DeployUt2: UT2 not deployable, " + reason);

                return false;
            }

            if (Trace.isActive)
                Trace.Write("WizardStatus.DeployUt2: Deploying UT2");

            // UT2 is currently deployable, show it and attempt deployment.
            _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.InProgress);
            // An empty host defaults to localhost, meaning STB runs on the same PC.
            if (String.IsNullOrEmpty(updatedStbPc))
            {
                updatedStbPc ="localhost";
            }

            _ut2Deployer.Set(updatedStbPc);
            if (!_ut2Deployer.Deploy(ref reason))
            {
                _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Failed);

                Language.Dialogue( String.Format ("Ultimate Traffic 2 support failed to deploy for the following reason:\n" +
                    reason));

                if (Trace.isActive)
                    Trace.Write("< WizardStatus.DeployUt2: UT2 failed to deploy, " + reason);

                return false;
            }

            // Success is judged by reading the deployed state back, not only by Deploy returning
            // true.
            bool deploymentOutcome = _ut2Deployer.IsDeployed();

            _deployment.SetState(_ut2StateIcon, _ut2StateLabel, deploymentOutcome);

            if (Trace.isActive)
                Trace.Write("< WizardStatus.DeployUt2: Deployment Outcome:" + deploymentOutcome.ToString());

            return deploymentOutcome;
        }


        /// <summary>
        /// Deploys the STB Simulator Plugin.
        /// </summary>
        /// <returns></returns>
        protected bool DeploySimPlugin()
        {
            if (Trace.isActive)
                Trace.Write("> WizardStatus.DeploySimPlugin");

            // See if the Simulator Plugin should be pre-installed
            // to FSX by the installation process.
            STBServerDeployer pluginDeployer = new STBServerDeployer();

            // Check plugins and dll.xml for correctness before proceeding.  StbServer.dll
            // is only interrogated to see if properly deployed, did not chose to pick
            // incorrect version and remove incorrectly installed one.
            try
            {
                // Any incorrect plugin version is removed before the IsDeployed check below;
                // otherwise that check would see the old DLL and report the plugin as already
                // deployed.
                if (pluginDeployer.IsIncorrectVersion())
                {
                    if (Trace.isActive)
                        Trace.Write("WizardStatus.DeploySimPlugin: Removing incorrect version.");

                    // Must remove any incorrect versions, since
                    // it is unlikely that similarly named DLL's are interface
                    // compatible, which is the intent behind the plugin / server
                    // interface.
                    pluginDeployer.Remove();

                    // Cound nut remove STBServer.dll, present message and
                    // cancel the Wizard.
                    if (pluginDeployer.IsDeployed())
                    {
                        Language.Dialogue(string.Format("Unable to replace the older version of the STB Simulator Plugin."));

                        if (Trace.isActive)
                            Trace.Write("< WizardStatus.DeploySimPlugin: Unable to replace old version.");

                        // The state is shown as SUCCESS because a plugin is still present, but
                        // false is returned because the new version could not be installed.
                        _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Complete);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Caugh the case where dll.xml has been corrupted in which case missing
                // plugin version and deployment status information.
                string msg = string.Format("An error occurred while checking the {0} dll.xml file, located in {1}.  The file may have an incorrect structure.  As a result of this error, the STB Simulator Plugin cannot be deployed which may lead to incorrect scheduled flight predictions and problems deleting AI aircraft.  The details of the error are:\n\n{2}",
                    FlightSimulator.GetSimulatorName(), FileHelper.Instance.GetSimAppDataFolder(), e.ToString());

                // Any exception while checking, such as a malformed dll.xml, stops the plugin
                // deployment and is shown with its full text.
                MessageBox.Show(this, msg, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (Trace.isActive)
                    Trace.Write("> WizardStatus.DeploySimPlugin: " + msg);

                _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Failed);
                return false;
            }

            // An existing plugin of the right version is left alone, so the user is not asked to
            // restart the simulator.
            if (pluginDeployer.IsDeployed())
            {
                if (Trace.isActive)
                    Trace.Write("< WizardStatus.DeploySimPlugin: Already deployed.");

                _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Complete);
                return true;
            }

            string reason = null;
            if (!pluginDeployer.IsDeployable(ref reason))
            {
                Language.Dialogue(String.Format("The STB Simulator Plug-in cannot be deployed for the following reason:\n" + reason));

                _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Failed);

                if (Trace.isActive)
                    Trace.Write("< WizardStatus.DeploySimPlugin: Cannot be deployed.");

                return false;
            }

            // Indicate deployment initiated and attempt to deploy it.
            _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.InProgress);

            // C++ runtime only required for FSX simulator plugin.
            if (FlightSimulator.GetSimulator() == FlightSimulator.SIMULTATOR_TYPE.FSX)
            {
                if (Trace.isActive)
                    Trace.Write("DeploySimPlugin: Checking C++ Runtime 2008.");

                // MS C++ 2008 runtime is required.  1947 - This is the simulator DLL, not the STB Plugin.  It includes MFC, which is usually not resident by default.
                if (!Platform.IsC2008Installed())
                {
                    // Inhibit further button presses until C++ Redistributable
                    // returns normally.
                    SetButtonState(false);

                    if (Trace.isActive)
                        Trace.Write("DeploySimPlugin: Installing C++ Runtime 2008.");

                    Language.Dialogue(string.Format("STB {0} Server plugin requires Microsoft C++ Runtime 2008.  As we did not find it on your computer, it will be installed now.",
                                             FlightSimulator.GetSimulatorName()));
                    // InstallC2008 runs while the buttons are disabled, so the user cannot move
                    // through the wizard until the runtime installer returns.
                    Platform.InstallC2008();
                    SetButtonState(true);
                }
            }

            // Deploy the Plugin.
            if (Trace.isActive)
                Trace.Write("WizardStatus.DeploySimPlugin: Deploying.");

            if (!pluginDeployer.Deploy(ref reason))
            {
                Language.Dialogue(String.Format("The STB Simulator Plug-in failed to deploy for the following reason:\n" + reason));
                _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, Deployment.State.Failed);
                return false;
            }

            // Since FSX required MS C++ runtime for the plugin, required for
            // success.
            bool c2008Deployed = pluginDeployer.IsDeployed();
            // On FSX both the plugin and the C++ runtime must be present to count as success; on
            // other simulators the plugin alone is enough.
            if (FlightSimulator.GetSimulator() == FlightSimulator.SIMULTATOR_TYPE.FSX)
            {
                c2008Deployed = c2008Deployed && Platform.IsC2008Installed();
            }

            _deployment.SetState(_stbPluginStateIcon, _stbPluginStateLabel, c2008Deployed);

            // The restart notice is shown only after a new deployment; the early exits for an
            // already-deployed plugin skip it.
            NotifyUserToRestartSim();

            if (Trace.isActive)
                Trace.Write("< WizardStatus.DeploySimPlugin Deployment Outcome: " + c2008Deployed.ToString());

            return c2008Deployed;
        }

        protected bool DeployViewAiCamera()
        {
            if (Trace.isActive)
                Trace.Write("> WizardStatusBase.DeployViewAiCamera()");

            // Don't overlay the camera.xml file is already deployed to
            // avoid negating any deployment of other cameras.
            FsCameraDeployer fsCameraDeployer = new FsCameraDeployer();
            // An existing camera deployment is kept as it is, so any other camera entries in the
            // same file are not overwritten.
            if (fsCameraDeployer.IsDeployed())
            {
                _deployment.SetState(_viewAiStateIcon, _viewAiStateLabel, Deployment.State.Complete);

                if (Trace.isActive)
                    Trace.Write("< WizardStatusBase.DeployViewAiCamera() Already deployed.");

                return true;
            }

            // Make sure we can deploy before we proceed.
            string reason = null;
            if (!fsCameraDeployer.IsDeployable(ref reason))
            {
                _deployment.SetState(_viewAiStateIcon, _viewAiStateLabel, Deployment.State.Failed);

                // Both the cannot-deploy and the failed-to-deploy cases use the S110 message with
                // the reason as its only argument.
                Language.Dialogue(Language.STRING_KEYS.CANNOT_DEPLOY_AI_CAMERA,
                                  new string[] { reason });

                if (Trace.isActive)
                    Trace.Write("< WizardStatusBase.DeployViewAiCamera() Cannot deploy: " + reason);

                return false;
            }

            // Proceed to deploy the ViewAI camera.
            if (Trace.isActive)
                Trace.Write("WizardStatusBase.DeployViewAiCamera() Deploying ViewAI camera.");

            if (!fsCameraDeployer.Deploy(ref reason))
            {
                _deployment.SetState(_viewAiStateIcon, _viewAiStateLabel, Deployment.State.Failed);

                Language.Dialogue(Language.STRING_KEYS.CANNOT_DEPLOY_AI_CAMERA,
                                  new string[] { reason });

                if (Trace.isActive)
                    Trace.Write("< WizardStatusBase.DeployViewAiCamera() Failed to deploy: " + reason);

                return false;
            }

            _deployment.SetState(_viewAiStateIcon, _viewAiStateLabel, Deployment.State.Complete);

            // The restart notice is shown only when the camera was newly deployed.
            NotifyUserToRestartSim();

            if (Trace.isActive)
                Trace.Write("< WizardStatusBase.DeployViewAiCamera() Camera deployed.");

            return true;
        }

 


        /// <summary>
        /// This is designer layout for the base form only; it has to stay private and is not called
        /// in this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WizardStatusBase
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.MaximumSize = new System.Drawing.Size(300, 300);
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "WizardStatusBase";
            this.ResumeLayout(false);

        }
    }
}
