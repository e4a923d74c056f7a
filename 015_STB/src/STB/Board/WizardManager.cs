/*
 * Runs a multi-step setup wizard as a series of modal dialogs, then reports what the user chose
 * and what happened. The constructor builds the four panels once, handing earlier panels to later
 * ones so they can read earlier choices. Show loops over the panels in order, numbers each step in
 * the title and moves by the button last clicked, skipping the connection panel in local mode.
 * After Show returns, the remaining methods read state left on the status and configuration
 * panels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using STB.Wizard;
using STB.Messages;

namespace STB.Board
{
    public class WizardManager
    {
        /// <summary>
        /// Local mode skips the connection panel, so it has one step fewer than remote mode.
        /// </summary>
        private const int localSimSteps = 3;
        private const int remoteSimSteps = 4;

        /// <summary>
        /// The values double as list indices in Show, so their order must match the insertion order
        /// there; Null has no panel.
        /// </summary>
        private enum Panels
        {
            ModeSelector,
            Connection,
            Configuration,
            Status,
            Null
        }

        private WizardModeSelector _modePanel;
        private WizardConfigurator _configPanel;
        private WizardStatus _statusPanel;
        private WizardRemoteConnection _remoteConPanel;
        /// <summary>
        /// Owner window for every ShowDialog call in Show.
        /// </summary>
        private IWin32Window _parent;

        public WizardManager( IWin32Window parent )
        {
            if( TraceLog.isActive ){ TraceLog.Write( "> WizardManager.ctor" ); }
            _modePanel = new WizardModeSelector();
	        // The mode panel must exist first because the configurator and status panels take it
	        // as an argument.
	        _configPanel = new WizardConfigurator( _modePanel );
	        _remoteConPanel = new WizardRemoteConnection();
	        _statusPanel = new WizardStatus( _configPanel, _modePanel, _remoteConPanel );
            _parent = parent;
            if( TraceLog.isActive ){ TraceLog.Write( "< WizardManager.ctor" ); }
        }

        public void Show()
        {
            if( TraceLog.isActive ){ TraceLog.Write( "> WizardManager.Show" ); }

	        // Inserting at each enum value into an empty list only works because the calls run in
	        // ascending index order, so each insert appends.
	        List <STB.Wizard.WizardBase> panel = new List <STB.Wizard.WizardBase>();
	        panel.Insert( (int)Panels.ModeSelector, _modePanel );
	        panel.Insert( (int)Panels.Connection, _remoteConPanel );
	        panel.Insert( (int)Panels.Configuration, _configPanel );
	        panel.Insert( (int)Panels.Status, _statusPanel );

	        // iterate the panels based on user navigation
	        int panelIndex = (int)Panels.ModeSelector;
	        STB.Wizard.WizardBase thePanel;
	        bool done = false;
	        while( false == done )
	        {
		        // set the dialog title
		        if( TraceLog.isActive ){ TraceLog.Write( "WizardManager.Show Displaying Panel Index:" + panelIndex.ToString() ); }
		        // Example: local mode on Configuration (index 2) gives step 3, reduced to 2, with
		        // 3 total, so "2 of 3"; remote mode gives "3 of 4".
		        int currentStep = panelIndex + 1;
		        // IsSimLocal is re-read on every pass, so changing the mode on the first panel
		        // changes step numbering and skipping afterwards.
		        if( _modePanel.IsSimLocal() && panelIndex > (int)Panels.Connection )
		        {
		    	    --currentStep; // all panels following the connection panel shift by 1 in the local case
		        }
		        int totalSteps;
		        if( _modePanel.IsSimLocal() )
		        {
			        totalSteps = localSimSteps;
		        }
		        else
		        {
			        totalSteps = remoteSimSteps;
		        }
		        thePanel = panel[panelIndex];
		        thePanel.SetTitle( currentStep, totalSteps );
        		
		        // Show this panel
		        thePanel.ShowDialog( _parent );
        		
		        // Null, Finished and any unrecognised click all end the loop; only Previous and
		        // Next change the index.
		        switch (thePanel.LastClick )
		        {
		        case WizardBase.ButtonClick.Null:
			        done = true;
			        if( TraceLog.isActive ){ TraceLog.Write( "WizardManager.Show Null click, wizard complete." ); }
			        break;
		        case WizardBase.ButtonClick.Previous:
			        --panelIndex;
			        if( TraceLog.isActive ){ TraceLog.Write( "WizardManager.Show Previous click, navigating back to panelIndex:" + panelIndex.ToString() ); }
			        // In local mode, Previous from Configuration (2) lands on Connection (1), so a
			        // second decrement returns to ModeSelector (0).
			        if( panelIndex == (int)Panels.Connection && _modePanel.IsSimLocal()  )
			        {
				        --panelIndex;
				        if( TraceLog.isActive ){ TraceLog.Write( "WizardManager.Show Skipping connect panel due to local config, navigating back to panelIndex:" + panelIndex.ToString() ); }
			        }
			        break;
		        case WizardBase.ButtonClick.Next:
			        ++panelIndex;
			        if( TraceLog.isActive ){ TraceLog.Write( "WizardManager.Show Next click, navigating forward to panelIndex:" + panelIndex.ToString() ); }
			        // In local mode, Next from ModeSelector goes 0 to 1 and then straight on to 2,
			        // Configuration.
			        if( panelIndex == (int)Panels.Connection && _modePanel.IsSimLocal()  )
			        {
				        ++panelIndex;
				        if( TraceLog.isActive ){ TraceLog.Write( "WizardManager.Show Skipping connect panel due to local config, navigating forward to panelIndex:" + panelIndex.ToString() ); }
			        }
			        break;
		        case WizardBase.ButtonClick.Finished:
			        if( TraceLog.isActive ){ TraceLog.Write( "WizardManager.Show Finished Click." ); }
			        done = true;
			        break;
		        default:
			        done = true;
			        if( TraceLog.isActive ){ TraceLog.Write( "WizardManager.Show Could not determine click type." ); }
			        break;
		        }
	        }
            if( TraceLog.isActive ){ TraceLog.Write( "< WizardManager.Show" ); }
        }

        public bool IsStbRestartRequired()
        {
            // Returns the status panel's flag as is; nothing is computed here.
            return _statusPanel.restartRequired;
        }

        public enum Outcome
        {
            Deployed,
            Failed,
            NotTried
        }

        public Outcome GetOutcome()
        {
            // The activation check comes first, so a status panel that never activated reports
            // NotTried whatever its success flag holds.
            if( !_statusPanel.hasActivatedOnce ) 
                return Outcome.NotTried;
            else if( _statusPanel.isDeployedSuccessfully )
                return Outcome.Deployed;
            else 
                return Outcome.Failed;
        }

        public void CopyAiToStbSettings( StbSettings settings )
        {
            if( TraceLog.isActive ){ TraceLog.Write( "> WizardManager.CopyAiToStbSettings: Settings AI Package: " + settings.aiPackage.ToString() ); }

            // When AI deployment is unchecked, settings is left untouched, including aiPackage and
            // unSavedValues.
            if( !_configPanel.IsAiConfigChecked() )
            {
                if( TraceLog.isActive ){ TraceLog.Write( "< WizardManager.CopyAiToStbSettings: AI Deployment not selected." ); }
            }
            else 
            {
                // The checks run in a fixed order and the first checked option wins, so an earlier
                // package takes precedence if more than one reports checked.
                if( _configPanel.IsMtxAiChecked() )
                {
                    settings.aiPackage = StbSettings.AI_PACKAGE.MY_TRAFFIC_X;
                    settings.unSavedValues = true;
                }
                else if( _configPanel.IsOrbxChecked() )
                {
                    settings.aiPackage = StbSettings.AI_PACKAGE.ORBX_FTX;
                    settings.unSavedValues = true;
                }
                else if( _configPanel.IsTrafficXChecked() )
                {
                    settings.aiPackage = StbSettings.AI_PACKAGE.TRAFFIC_X;
                    settings.unSavedValues = true;
                }
                else if( _configPanel.IsTrafficGlobalChecked() )
                {
                    settings.aiPackage = StbSettings.AI_PACKAGE.JF_TRAFFIC_GLOBAL;
                    settings.unSavedValues = true;
                }
                else if( _configPanel.IsUt2AiChecked() )
                {
                    settings.aiPackage = StbSettings.AI_PACKAGE.UT2;
                    settings.unSavedValues = true;
                }
                else if( _configPanel.IsMtxUt2AiChecked() )
                {
                    settings.aiPackage = StbSettings.AI_PACKAGE.MTX_UT2;
                    settings.unSavedValues = true;
                }
                else if( _configPanel.IsWoaiChecked() )
                {
                    settings.aiPackage = StbSettings.AI_PACKAGE.WOAI;
                    settings.unSavedValues = true;
                }
                else
                    settings.aiPackage = StbSettings.AI_PACKAGE.NONE;

                // If AI deployment was checked but no package was, aiPackage ends as NONE and
                // unSavedValues is not set by this method.
                if( TraceLog.isActive ){ TraceLog.Write( "< WizardManager.CopyAiToStbSettings: Settings AI Package: " + settings.aiPackage.ToString() ); }
            }
        }
    }
}
