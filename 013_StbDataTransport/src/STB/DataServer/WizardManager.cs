/*
 * Builds a two-panel wizard (a configuration panel, then a status panel that is handed the same
 * configuration panel instance) and shows the panels one at a time as modal dialogs. Show picks
 * the next panel from the button that closed the current one and keeps going until a cancel,
 * finish or unrecognised click. GetOutcome then reads the status panel's flags to report whether
 * deployment was attempted and whether it succeeded.
 */
using System;
using System.Collections.Generic;
using STB.Wizard;
using System.Windows.Forms;
using STB.Messages;

namespace STB.DataServer
{
    /// <summary>
    /// This class constructs and navigates all of the panels that make up the wizard.
    /// The panels are constructed when this class is constructed.
    /// </summary>
    public class WizardManager
    {
        private const int steps = 2; //number of steps in wizard

        /// <summary>
        /// Shared with the status panel, which receives this instance in the constructor.
        /// </summary>
        private WizardConfigurator _configPanel;
        private WizardStatus       _statusPanel;
        private IWin32Window       _parent;
        /// <summary>
        /// Outcome values returned by GetOutcome, which derives them from the status panel's state.
        /// </summary>
        public enum Outcome { Deployed, Failed, NotTried };
        /// <summary>
        /// Configuration and Status give the panels' positions in Show's list; Null is never
        /// inserted.
        /// </summary>
        private enum Panels { Configuration, Status, Null };

        public WizardManager(IWin32Window parent)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> WizardManager.ctor");
            }
            _configPanel = new WizardConfigurator();
            // The configuration panel must exist first because the status panel is constructed
            // with it.
            _statusPanel = new WizardStatus(_configPanel);
            _parent = parent;
            if (TraceLog.isActive)
            {
                TraceLog.Write("< WizardManager.ctor");
            }
        }

        /// <summary>
        /// Loop indefinately showing dialogs until one of them indicates cancel, then return from this procedure.
        /// </summary>
        public void Show()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> WizardManager.Show");
            }
            List<WizardBase> panels = new List<WizardBase>();
            // Insert at index 1 needs the list to already hold one item, so these two inserts must
            // run in this order: Configuration (0), then Status (1).
            panels.Insert((int)Panels.Configuration, _configPanel);
            panels.Insert((int)Panels.Status, _statusPanel);
            // Navigation always starts on the configuration panel.
            int panelIndex = 0;
            bool finished = false;
            while (!finished == true)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("WizardManager.Show Displaying Panel Index:" + panelIndex.ToString());
                }

                WizardBase currentPanel = panels[panelIndex];
                
                // ShowDialog blocks until the panel closes, so LastClick below reflects the button
                // that closed this showing.
                currentPanel.ShowDialog(_parent);
                WizardBase.ButtonClick click = currentPanel.LastClick;
                switch (click)
                {
                    case WizardBase.ButtonClick.Null:
                        //cancel button
                        finished = true;
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("WizardManager.Show Null click, wizard complete.");
                        }
                        break;
                    case WizardBase.ButtonClick.Previous:
                      // For example, Previous on the status panel moves the index from 1 to 0.
                      panelIndex -= 1;
                      if (TraceLog.isActive)
                      {
                          TraceLog.Write("WizardManager.Show Previous click, navigating back to panelIndex:" + panelIndex.ToString());
                      }
                      break;
                    case WizardBase.ButtonClick.Next:
                       // For example, Next on the configuration panel moves the index from 0 to 1,
                       // so the status panel is shown next.
                       panelIndex += 1;
                       if (TraceLog.isActive)
                       {
                           TraceLog.Write("WizardManager.Show Next click, navigating forward to panelIndex:" + panelIndex.ToString());
                       }
                      break;
                    case WizardBase.ButtonClick.Finished:
                       if (TraceLog.isActive)
                       {
                           TraceLog.Write("WizardManager.Show Finished Click.");
                       }
                       finished = true;
                       break;
                    // Any other click value ends the loop rather than showing a panel again.
                    default:
                       finished = true;
                       if (TraceLog.isActive)
                       {
                           TraceLog.Write("WizardManager.Show Could not determine click type.");
                       }
                       break;
                }
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write("< WizardManager.Show");
            }
        } //end Show

        /// <summary>
        /// Returns NotTried if the status panel was never activated, otherwise Deployed or Failed
        /// according to isDeployedSuccessfully.
        /// </summary>
        public Outcome GetOutcome()
        {
            if (_statusPanel.hasActivatedOnce == false) return Outcome.NotTried;
            else
            {
                if (_statusPanel.isDeployedSuccessfully) return Outcome.Deployed;
                else return Outcome.Failed;
            }
        }
    } //end WizardManager
}
