/*
 * Runs a setup wizard as a chain of modal panels and exposes what the user chose and what
 * happened. The constructor builds four panels that hold references to each other: the
 * configurator reads the mode selector, and the status panel reads the configurator, mode selector
 * and remote connection panels. Show loops over the panels until one closes with Finished, Null or
 * an unrecognised click, skipping the connection panel whenever the mode selector reports a local
 * sim. GetOutcome, IsStbRestartRequired and CopyAiToStbSettings read the panels' current state, so
 * after Show they reflect what the user left there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using STB.SharedComponents;
using Traffic_Board;

namespace Wizard
{
    public class WizardManager
    {
        /// <summary>
        /// Result reported by GetOutcome, derived from flags on the status panel.
        /// </summary>
        public enum Outcome
        {
            Deployed,     // Completed successfully
            Failed,       // completed unsuccessfully
            NotTried
        };

        /// <summary>
        /// Ordinal values double as indexes into the panel list built in Show.
        /// </summary>
        private enum Panels
        {
            ModeSelector,
            Connection,
            Configuration,
            Status,
            Null
        };

        /// <summary>
        /// Total step counts shown in panel titles; a local sim has one step fewer because the
        /// connection panel is skipped.
        /// </summary>
        private const int localSimSteps = 3;
        private const int remoteSimSteps = 4;

        private WizardModeSelector _modePanel = null;
        private WizardConfigurator _configPanel = null;
        private WizardStatus _statusPanel = null;
        private WizardRemoteConnection _remoteConPanel = null;
        private IWin32Window _parent;

        /// <summary>
        /// The mode selector is created first because the configurator and status panels take it in
        /// their constructors, and the status panel needs all three other panels.
        /// </summary>
        public WizardManager(IWin32Window parent)
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardManager.ctor");

            _modePanel = new WizardModeSelector();
            _configPanel = new WizardConfigurator(_modePanel);
            _remoteConPanel = new WizardRemoteConnection();
            _statusPanel = new WizardStatus(_configPanel,_modePanel,_remoteConPanel);
            _parent = parent;

            if (TraceLog.isActive) TraceLog.Write("< WizardManager.ctor");
        }

        public void Show()
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardManager.Show");

            // List.Insert at an index equal to the current count appends, so these inserts must
            // stay in enum order for each list index to match its Panels value.
            List<WizardBase> panelList = new List<WizardBase>();
            panelList.Insert((int)Panels.ModeSelector, _modePanel);
            panelList.Insert((int)Panels.Connection, _remoteConPanel);
            panelList.Insert((int)Panels.Configuration, _configPanel);
            panelList.Insert((int)Panels.Status, _statusPanel);

            int panelIndex = (int)Panels.ModeSelector;
            WizardBase panel;
            bool completeWizard = false;
            while (completeWizard == false)
            {
                if (TraceLog.isActive) TraceLog.Write("WizardManager.Show Displaying Panel Index:"+panelIndex.ToString());

                // Step number is 1-based; with a local sim, panels past Connection move down one,
                // e.g. Configuration (index 2) shows step 2 of 3 instead of 3 of 4.
                int localStepNumber = panelIndex + 1;
                // IsSimLocal is re-read on every pass, so a mode change on the first panel affects
                // numbering and skipping from the next step on.
                if ((_modePanel.IsSimLocal() == true) && (panelIndex > (int)Panels.Connection))
                {
                    localStepNumber--;
                }
                int maxSteps;
                if (_modePanel.IsSimLocal() == true)
                {
                    maxSteps = localSimSteps;
                }
                else
                {
                    maxSteps = remoteSimSteps;
                }
                panel = panelList[panelIndex];
                panel.SetTitle(localStepNumber, maxSteps);
                // Blocks until the panel closes; its LastClick then picks the next panel or ends
                // the loop.
                panel.ShowDialog(_parent);

                switch (panel.LastClick)
                {

                    case WizardBase.ButtonClick.Null:
                        completeWizard = true;
                        if (TraceLog.isActive) TraceLog.Write("WizardManager.Show Null click, wizard complete.");
                        break;

                    case WizardBase.ButtonClick.Previous:
                        panelIndex--;
                        if (TraceLog.isActive) TraceLog.Write("WizardManager.Show Previous click, navigating back to panelIndex:" + panelIndex.ToString());
                        // Stepping back from Configuration in local mode lands on Connection, so
                        // move one further to ModeSelector.
                        if ((panelIndex == (int)Panels.Connection) && (_modePanel.IsSimLocal() == true))
                        {
                            panelIndex--;
                            if (TraceLog.isActive) TraceLog.Write("WizardManager.Show Skipping connect panel due to local config, navigating back to panelIndex:" + panelIndex.ToString());
                        }
                        break;

                    case WizardBase.ButtonClick.Next:
                        panelIndex++;
                        if (TraceLog.isActive) TraceLog.Write("WizardManager.Show Next click, navigating forward to panelIndex:" + panelIndex.ToString());
                        // Stepping forward from ModeSelector in local mode would land on
                        // Connection, so jump straight to Configuration.
                        if ((panelIndex == (int)Panels.Connection) && (_modePanel.IsSimLocal() == true))
                        {
                            panelIndex++;
                            if (TraceLog.isActive) TraceLog.Write("WizardManager.Show Skipping connect panel due to local config, navigating forward to panelIndex:" + panelIndex.ToString());
                        }
                        break;

                    case WizardBase.ButtonClick.Finished:
                        if (TraceLog.isActive) TraceLog.Write("WizardManager.Show Finished Click.");
                        completeWizard = true;
                        break;

                    // Any other click value also ends the loop.
                    default:
                        completeWizard = true;
                        if (TraceLog.isActive) TraceLog.Write("WizardManager.Show Could not determine click type.");
                        break;
                }

            }

            if (TraceLog.isActive) TraceLog.Write("< WizardManager.Show");
        }

        /// <summary>
        /// Reports the status panel's restartRequired flag as it stands when called.
        /// </summary>
        public bool IsStbRestartRequired()
        {
            return _statusPanel.restartRequired;
        }

        /// <summary>
        /// NotTried takes precedence: if the status panel never activated, isDeployedSuccessfully
        /// is not consulted.
        /// </summary>
        public Outcome GetOutcome()
        {
            if (_statusPanel.hasActivatedOnce == false)
            {
                return Outcome.NotTried;
            }
            else if (_statusPanel.isDeployedSuccessfully == true)
            {
                return Outcome.Deployed;
            }
            else
            {
                return Outcome.Failed;
            }   
        }

        /// <summary>
        /// Copies the AI package picked on the configuration panel into settings; settings is left
        /// untouched when AI deployment is not selected.
        /// </summary>
        public void CopyAiToStbSettings ( StbSettings settings )
        {
            if (TraceLog.isActive) TraceLog.Write("> WizardManager.CopyAiToStbSettings: Settings AI Package: " + settings.aiPackage.ToString()  );

            if (_configPanel.IsAiConfigChecked() == false)
            {
                if (TraceLog.isActive) TraceLog.Write("< WizardManager.CopyAiToStbSettings: AI Deployment not selected." );
                return;
            }

            // Options are tested in this order and the first checked one wins.
            if (_configPanel.IsMtxAiChecked() == true)
            {
                settings.aiPackage = StbSettings.AI_PACKAGE.MY_TRAFFIC_X;
                settings.unSavedValues = true;
            }
            else if (_configPanel.IsOrbxChecked() == true)
            {
                settings.aiPackage = StbSettings.AI_PACKAGE.ORBX_FTX;
                settings.unSavedValues = true;
            }
            else if (_configPanel.IsTrafficXChecked() == true)
            {
                settings.aiPackage = StbSettings.AI_PACKAGE.TRAFFIC_X;
                settings.unSavedValues = true;
            }
            else if (_configPanel.IsUt2AiChecked() == true)
            {
                settings.aiPackage = StbSettings.AI_PACKAGE.UT2;
                settings.unSavedValues = true;
            }
            else if (_configPanel.IsMtxUt2AiChecked() == true)
            {
                settings.aiPackage = StbSettings.AI_PACKAGE.MTX_UT2;
                settings.unSavedValues = true;
            }
            else if (_configPanel.IsWoaiChecked() == true)
            {
                settings.aiPackage = StbSettings.AI_PACKAGE.WOAI;
                settings.unSavedValues = true;
            }
            else
            {
                // No package checked: NONE is stored but this branch does not set unSavedValues.
                settings.aiPackage = StbSettings.AI_PACKAGE.NONE;
            }

            if (TraceLog.isActive) TraceLog.Write("< WizardManager.CopyAiToStbSettings: Settings AI Package: " + settings.aiPackage.ToString() );
        }

    } // End class

} // End namespace
