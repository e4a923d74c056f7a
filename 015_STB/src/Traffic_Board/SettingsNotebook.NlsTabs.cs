/*
 * Loads a saved settings file into the settings dialog and fills its controls with
 * language-dependent (NLS) text. LoadButton_Click reads a new StbSettings object, reloads every
 * lookup table, and sets each table's changed flag. Only then does it swap the result into
 * _settings and refresh the form. The ApplyNls methods each cover one tab, setting captions
 * through Language.GetNLSText and tooltips through the shared _settingsTips. Some tooltips are
 * fixed English text with the simulator name inserted. The always-on-top handler copies its
 * checkbox into _settings unless _supressEvents is set, and the settings are then flagged as
 * unsaved.
 */
namespace Traffic_Board
{
    using System;
    using System.Windows.Forms;
    using FSObjects;
    using STB.SharedComponents;

    public sealed partial class SettingsNotebook : Form
    {
        /// <summary>
        /// Works on a separate StbSettings instance, so the settings in force stay untouched while
        /// the file is read and every table is reloaded. The steps run in a fixed order: tables
        /// first, then the _settings swap, then the form refresh and the reconnect and
        /// unsaved-state updates. Moving the swap earlier would let the form show new settings next
        /// to tables that still hold old data.
        /// </summary>
        private void LoadButton_Click(object sender, EventArgs e)
        {
            // Read the settings from a predefined name file

            StbSettings NewSettings = new StbSettings();

            // When the settings path does not exist, the else branch only shows a dialogue. No
            // table, changed flag or _settings value is touched, so a failed load leaves the
            // dialog exactly as it was.
            if (NewSettings.SettingsPathExists)
            {
                // Load settings file

                NewSettings.ReadFromTextFile();

                // Load aircraft inventories file, if not previously done so.

                if (_aircraftDataTable == null)
                {
                    // Each table is created only while its field is still null. A table built by
                    // an earlier load is reused and refilled rather than replaced, and the load
                    // call below always gets an existing table.
                    CreateAircraftTable();
                }
                // Aircraft data is loaded through Aircraft, whereas the other tables in this
                // method are filled through StbFileHelper.
                Aircraft.LoadAircraftData(_aircraftDataTable);
                // The changed flag is set after every load, whatever the file holds, so anything
                // that checks this flag treats the aircraft table as changed even when the content
                // is the same.
                _aircraftDataHasChanged = true;

                // Load airline inventory file, if not previously done so.

                if (_airlinesDataTable == null)
                {
                    // Same create-on-first-use pattern as the aircraft table, so repeated loads
                    // keep the same DataTable instance.
                    CreateAirlinesTable();
                }
                // Refills the airline table, and the flag that follows marks it as changed without
                // comparing old and new rows.
                StbFileHelper.LoadAirlineData(_airlinesDataTable);
                _airlinesDataHasChanged = true;

                // Load airline overrides file, if not previously done so.

                if (_callsignOverridesTable == null)
                {
                    // The callsign overrides table follows the same pattern: it is created once,
                    // then refilled and flagged on every load.
                    CreateCallsignOverridesTable();
                }
                // Overrides are reloaded from the file on each load, then flagged as changed for
                // code that watches _callsignOverridesHasChanged.
                StbFileHelper.LoadCallsignOverridesData(_callsignOverridesTable);
                _callsignOverridesHasChanged = true;

                // Load table headers in language of choice.

                if (_headingsDataTable == null)
                {
                    // The headings table is created the first time only, then refilled below with
                    // headings for the newly read language code.
                    CreateHeadersTable();
                }
                // This uses the language code of the file just read, not the settings still in
                // force: _settings takes the new settings only after every table has been reloaded.
                StbFileHelper.LoadColumnHeadings(_headingsDataTable,NewSettings.languageCode);
                // Marks the headings as changed, so a language switch brought in by the loaded
                // file is treated as new heading data.
                _headingDataHasChanged = true;

                // Load arrival state translations in language of choice
                
                if (_arrivalStatesDataTable == null)
                {
                    // The arrival and departure state tables are kept apart, and each is created
                    // only when first needed.
                    CreateArrivalStatesTable();
                }
                // Arrival and departure translations share one loader. The FLIGHT_CONTEXT argument
                // selects which set is read, so swapping the two enum values would fill each table
                // with the other context's states. Like the headings, the language code comes from
                // NewSettings.
                StbFileHelper.LoadStateTranslations(_arrivalStatesDataTable, NewSettings.languageCode, Aircraft.FLIGHT_CONTEXT.Arrival);
                _arrivalDataHasChanged = true;

                // Load departure state translations in language of choice
                
                if (_departureStatesDataTable == null)
                {
                    // Departure states follow the same create-once pattern as arrival states.
                    CreateDepartureStatesTable();
                }
                // Loads with FLIGHT_CONTEXT.Departure into the departure table, the counterpart of
                // the arrival call above.
                StbFileHelper.LoadStateTranslations(_departureStatesDataTable, NewSettings.languageCode, Aircraft.FLIGHT_CONTEXT.Departure);
                _departureDataHasChanged = true;

                // Now apply settings to UX.

                _settings = NewSettings;
                // Neither refresh call takes the settings as an argument, so both run only after
                // _settings has been replaced by the loaded object. Settings values are applied
                // first, then the language text.
                ApplySettingsToForm();
                ApplyNLSToForm();

                // Any successful load marks a simulator reconnect as mandatory, whichever values
                // actually differ from before.
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
                // The values now match the file just read, so the unsaved flag is cleared on the
                // new _settings object. The visibility call keeps the on-screen marker in step
                // with that flag.
                _settings.unSavedValues = false;
                SetUnSavedValuesVisibility(false);
                // The confirmation dialogue is shown only on the success path, after all tables
                // and the form have been refreshed.
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_LOADED);
            }
            else
            {
                // The only effect of a missing settings path is this message.
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_PATH_NOT_FOUND);
            }
        }

        /// <summary>
        /// Public entry point that puts back two pieces of dialog state together: changes are no
        /// longer marked as committed, and the reconnect state returns to NO_ACTION.
        /// </summary>
        public void ResetStateVariables()
        {
            _changesCommitted = false;
            SetFSReconnectState(TB_ACTION_REQUIRED.NO_ACTION);
        }

        /// <summary>
        /// While _supressEvents is true, changes to the checkbox are ignored, so _settings and the
        /// unsaved marker keep their values. Otherwise the new checked state is copied into
        /// _settings and the settings are flagged as unsaved.
        /// </summary>
        private void AlwaysOnTopControl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents != true)
            {
                // Only the in-memory settings change here; the values stay flagged as unsaved
                // until the settings are saved.
                _settings.alwaysOnTopValue = AlwaysOnTopControl.Checked;
                _settings.unSavedValues    = true;
                // Shows the unsaved marker so the on-screen state agrees with
                // _settings.unSavedValues after this change.
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Sets the captions and tooltips of the presentation tab from the current language. It
        /// only assigns text, so calling it again after a language change simply overwrites the
        /// earlier strings.
        /// </summary>
        public void ApplyNlsToPresentationTab()
        {
            // These are labels that apply across the inactive and active version of the same control and label
            RowTextControlLabel.Text         = Language.GetNLSText(Language.STRING_KEYS.ROW_TEXT);
            // Controls ending in "1" are paired with a control of the same base name and get the
            // same string key, so both versions of the label always show identical text.
            RowTextControlLabel1.Text        = Language.GetNLSText(Language.STRING_KEYS.ROW_TEXT);
            ControlsBackColourLabel.Text     = Language.GetNLSText(Language.STRING_KEYS.CONTROLS_BACKCOLOUR);
            // These are labels that are specific to a control
            ColumnHeadingTextControlLabel.Text     = Language.GetNLSText(Language.STRING_KEYS.COLUMN_TEXT);
            // The column heading and board heading labels come in pairs, and each pair reads one
            // key.
            ColumnHeadingTextControlLabel1.Text     = Language.GetNLSText(Language.STRING_KEYS.COLUMN_TEXT);
            BoardHeadingTextControlLabel.Text = Language.GetNLSText(Language.STRING_KEYS.BOARD_HEADING_TEXT);
            BoardHeadingTextControlLabel1.Text = Language.GetNLSText(Language.STRING_KEYS.BOARD_HEADING_TEXT);
            BoardBackColourLabel.Text          = Language.GetNLSText(Language.STRING_KEYS.BOARD_BACKCOLOUR);
            ControlsBackColourLabel.Text       = Language.GetNLSText(Language.STRING_KEYS.CONTROLS_BACKCOLOUR);
            Row1BackColourLabel.Text           = Language.GetNLSText(Language.STRING_KEYS.ROW1_BACKCOLOUR);
            Row2BackColourLabel.Text           = Language.GetNLSText(Language.STRING_KEYS.ROW2_BACKCOLOUR);
            // All font buttons share the CHANGE_FONT key, and all colour buttons below share
            // CHANGE_COLOUR. Changing one of those translations relabels every button in that
            // group.
            BoardHeadingFontButton.Text        = Language.GetNLSText(Language.STRING_KEYS.CHANGE_FONT);
            ColumnHeadingFontButton.Text       = Language.GetNLSText(Language.STRING_KEYS.CHANGE_FONT);
            RowTextFontButton.Text             = Language.GetNLSText(Language.STRING_KEYS.CHANGE_FONT);
            RadioAndIndicatorsFontButton.Text  = Language.GetNLSText(Language.STRING_KEYS.CHANGE_FONT);
            FSDateFontButton.Text              = Language.GetNLSText(Language.STRING_KEYS.CHANGE_FONT);
            AirportFontButton.Text              = Language.GetNLSText(Language.STRING_KEYS.CHANGE_FONT);
            BoardHeadingColourButton.Text      = Language.GetNLSText(Language.STRING_KEYS.CHANGE_COLOUR);
            ColumnHeadingColourButton.Text     = Language.GetNLSText(Language.STRING_KEYS.CHANGE_COLOUR);
            RowTextColourButton.Text           = Language.GetNLSText(Language.STRING_KEYS.CHANGE_COLOUR);
            Row1BackColourButton.Text          = Language.GetNLSText(Language.STRING_KEYS.CHANGE_COLOUR);
            Row2BackColourButton.Text          = Language.GetNLSText(Language.STRING_KEYS.CHANGE_COLOUR);
            BoardBackColorButton.Text          = Language.GetNLSText(Language.STRING_KEYS.CHANGE_COLOUR);
            ControlsBackColourButton.Text      = Language.GetNLSText(Language.STRING_KEYS.CHANGE_COLOUR);

            // Tooltips go through the shared _settingsTips component. ToolTip.SetToolTip replaces
            // any tip already set for a control, so repeated calls leave only the latest
            // language's text.
            _settingsTips.SetToolTip(AlternateColourGroup, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COL_CONTROL_GROUP));
            _settingsTips.SetToolTip(CAC_Off, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COL_CONTROL_DISABLE));
            _settingsTips.SetToolTip(CAC_Remark, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COL_COLUMN_ENABLE));
            _settingsTips.SetToolTip(CAC_Schedule, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COL_SCHEDULE_ENABLE));
            _settingsTips.SetToolTip(CAC_Code, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COL_CODE_ENABLE));
            _settingsTips.SetToolTip(CAC_Airport, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COL_AIRPORT_ENABLE));
            _settingsTips.SetToolTip(CAC_Colour, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COL_COLUMN_COLOUR));
            _settingsTips.SetToolTip(CAC_ColourButton, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COL_COLUMN_COLOUR));
            // Each cancel-colour status (boarding, departed, arrived, delayed and cancelled) has a
            // label, a sample, a text colour button, a fill button and a fill checkbox. The label
            // and the sample of a status share one tooltip key.
            _settingsTips.SetToolTip(CC_Group, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_CONTROL_GROUP));
            _settingsTips.SetToolTip(CC_EnableControl, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_CONTROL_ENABLE));
            _settingsTips.SetToolTip(CC_BoardingLabel, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_BOARDING_LABEL));
            _settingsTips.SetToolTip(CC_BoardingSample, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_BOARDING_LABEL));
            _settingsTips.SetToolTip(CC_BoardingTextButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_BOARDING_FORE));
            _settingsTips.SetToolTip(CC_BoardingFillButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_BOARDING_FILL));
            _settingsTips.SetToolTip(CC_BoardingTFill, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_BOARDING_USEFILL));
            _settingsTips.SetToolTip(CC_DepartedLabel, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DEPARTED_LABEL));
            _settingsTips.SetToolTip(CC_DepartedSample, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DEPARTED_LABEL));
            _settingsTips.SetToolTip(CC_DepartedTextButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DEPARTED_FORE));
            _settingsTips.SetToolTip(CC_DepartedFillButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DEPARTED_FILL));
            _settingsTips.SetToolTip(CC_DepartedTFill, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DEPARTED_USEFILL));
            _settingsTips.SetToolTip(CC_ArrivedLabel, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_ARRIVED_LABEL));
            _settingsTips.SetToolTip(CC_ArrivedSample, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_ARRIVED_LABEL));
            _settingsTips.SetToolTip(CC_ArrivedTextButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_ARRIVED_FORE));
            _settingsTips.SetToolTip(CC_ArrivedFillButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_ARRIVED_FILL));
            _settingsTips.SetToolTip(CC_ArrivedTFill, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_ARRIVED_USEFILL));
            _settingsTips.SetToolTip(CC_DelayedLabel, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DELAYED_LABEL));
            _settingsTips.SetToolTip(CC_DelayedSample, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DELAYED_LABEL));
            _settingsTips.SetToolTip(CC_DelayedTextButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DELAYED_FORE));
            _settingsTips.SetToolTip(CC_DelayedFillButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DELAYED_FILL));
            _settingsTips.SetToolTip(CC_DelayedTFill, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_DELAYED_USEFILL));            
            _settingsTips.SetToolTip(CC_CancelledLabel, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_CANCELLED_LABEL));
            _settingsTips.SetToolTip(CC_CancelledSample, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_CANCELLED_LABEL));
            _settingsTips.SetToolTip(CC_CancelledTextButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_CANCELLED_LABEL));
            _settingsTips.SetToolTip(CC_CancelledFillButton, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_CANCELLED_FILL));
            _settingsTips.SetToolTip(CC_CancelledTFill, Language.GetNLSText(Language.STRING_KEYS.CANCEL_COLOUR_CANCELLED_USEFILL));            
        }

        /// <summary>
        /// Fills the deployment tab with a mix of translated and fixed English text. The
        /// simulator's full name is fetched once into simName and inserted into many of the English
        /// tooltips.
        /// </summary>
        public void ApplyNlsToDeploymentTab()
        {
            DeploymentTab.Text = Language.GetNLSText(Language.STRING_KEYS.DEPLOYMENT_TAB);
            string simName     = FlightSimulator.GetSimulatorName();
            
            // UT2 config items aren't translated as they are specific to the UT2 package.

            _settingsTips.SetToolTip(EnableUT2Support, "Overrides the automatic detection of Ultimate Traffic 2.  Check to set other UT2 options.");
            _settingsTips.SetToolTip(StbDsPortControl, "The TCP/IP Port used by STB for communications with STB-DS.  This must be the same value as the corresponding entry configured in STB-DS.");
            _settingsTips.SetToolTip(StbDsPortLabel, "The TCP/IP Port used by STB for communications with STB-DS.  This must be the same value as corresponding entry configured in STB-DS.");
            // String.Format replaces {0} with simName. For example, a simulator name of "X" yields
            // a tip about the computer where X is installed.
            _settingsTips.SetToolTip(SimHostNameCtrl, String.Format("The name or IP address of the computer where {0} is installed.  STB requires this information when requesting information from STB-DS.", simName));
            _settingsTips.SetToolTip(SimHostnameLabel, String.Format("The name or IP address of the computer where {0} is installed.  STB requires this information when requesting information from STB-DS", simName));
            _settingsTips.SetToolTip(ut2HotKeyControl, String.Format("The key combination that may be typed directly in {0} as a hotkey to start and stop UT2 data transmissions to STB.", simName));
            _settingsTips.SetToolTip(ut2StartKeyLabel, String.Format("The key combination that may be typed directly in {0} as a hotkey to start and stop UT2 data transmissions to STB.", simName));
            _settingsTips.SetToolTip(ut2XmitPortControl, "The TCP/IP port used by UT2 to send flight schedule information to STB.");
            _settingsTips.SetToolTip(ut2StbPortLabel, "The TCP/IP port used by UT2 to send flight schedule information to STB.");
          
            InvisibleAircraftGroup.Text = Language.GetNLSText(Language.STRING_KEYS.INVISIBLE_AIRCRAFT_GROUP);
            _settingsTips.SetToolTip(InvisibleAircraftGroup, Language.GetNLSText(Language.STRING_KEYS.INVISIBLE_AIRCRAFT_TIP));
            IADeployButton.Text = Language.GetNLSText(Language.STRING_KEYS.DEPLOY_BUTTON);
            // Verbatim strings are joined with simName by concatenation rather than String.Format,
            // giving the same result for a single trailing name.
            _settingsTips.SetToolTip(IADeployButton, @"Installs the Flight-W Invisible Aircraft into " + simName);
            IARemoveButton.Text = Language.GetNLSText(Language.STRING_KEYS.REMOVE_BUTTON);
            _settingsTips.SetToolTip(IARemoveButton,  @"Removes the Flight-W Invisible Aircraft from " + simName);
            IANotInstalledLabel.Text = Language.GetNLSText(Language.STRING_KEYS.NOT_INSTALLED);
            _settingsTips.SetToolTip(IANotInstalledLabel, @"The Flying-W Invisible Aircraft is not installed in " + simName);
            IAInstalledLabel.Text = Language.GetNLSText(Language.STRING_KEYS.INSTALLED);
            _settingsTips.SetToolTip(IAInstalledLabel, @"The Flying-W Invisible Aircraft is installed in " + simName);
            // args holds the simulator name as a one-element array. It feeds the substitution in
            // GetNLSText and is also passed to the String.Format calls for the plug-in tooltips
            // below. There it fills the params array, so {0} becomes the name.
            String[] args = {FlightSimulator.GetSimulatorName()};
            IANoFSLabel.Text = Language.GetNLSText(Language.STRING_KEYS.NO_FS_INVISIBLE_AIRCRAFT_TEXT,args);
            _settingsTips.SetToolTip(IANoFSLabel,  String.Format(@"The Flying-W Invisible Aircraft cannot be installed as the {0} installation folder cannot be located.", simName));

            // STBServerGroup and STBServerCommandsGroup both get the STB_SIMULATOR_PLUGINS title
            // and the same fixed tooltip.
            STBServerGroup.Text = Language.GetNLSText(Language.STRING_KEYS.STB_SIMULATOR_PLUGINS);
            _settingsTips.SetToolTip(STBServerGroup, "The STB Simulator Plug-in assists with Flight Predictions, and the Delete AI and Shadow AI commands.");
            SSDeployButton.Text = Language.GetNLSText(Language.STRING_KEYS.DEPLOY_BUTTON);
            // Passing args, a string array, as the format arguments makes its single element stand
            // for {0}.
            _settingsTips.SetToolTip(SSDeployButton, String.Format(@"Installs the STB Simulator Plug-in into {0}, required for Flight Predictions, and the Delete AI and Shadow AI commands.", args));
            SSRemoveButton.Text = Language.GetNLSText(Language.STRING_KEYS.REMOVE_BUTTON);
            _settingsTips.SetToolTip(SSRemoveButton,  @"Removes the STB Simulator Plug-in into " + simName);
            SSNotInstalledLabel.Text = Language.GetNLSText(Language.STRING_KEYS.NOT_INSTALLED);
            _settingsTips.SetToolTip(SSNotInstalledLabel, @"The STB Simulator Plug-in is not installed.");
            SSInstalledLabel.Text = Language.GetNLSText(Language.STRING_KEYS.INSTALLED);
            _settingsTips.SetToolTip(SSInstalledLabel, String.Format(@"The STB Simulator Plug-in is installed in {0}, required for Flight Predictions, and the Delete AI and Shadow AI commands.", args));
            STBServerCommandsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.STB_SIMULATOR_PLUGINS);
            _settingsTips.SetToolTip(STBServerCommandsGroup, "The STB Simulator Plug-in assists with Flight Predictions, and the Delete AI and Shadow AI commands.");
            // The plug-in's no-simulator text goes through GetNLSText with args, so the translated
            // string can contain the simulator name.
            SSNoFSLabel.Text = Language.GetNLSText(Language.STRING_KEYS.NO_FS_SIMULATOR_AIRCRAFT_TEXT,args);
         
           }

        /// <summary>
        /// Sets the board control tab's captions and tips. Translated strings with a placeholder
        /// get the short simulator name through args. The keystroke-forwarding tooltip, though,
        /// uses the full name from GetSimulatorName.
        /// </summary>
        public void ApplyNlsToBoardControlTab()
        {
            String[] args = {FlightSimulator.GetShortSimulatorName()};
            // args holds the short simulator name, which fills the placeholder of this group title
            // and of the auto-connect caption and tip.
            FSKeystrokeForwardingGroup.Text = Language.GetNLSText(Language.STRING_KEYS.FS_KEYSTROKE_FORWARDING,args);
            FSPreviousKeyLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_PREVIOUS_KEY);
            FSNextKeyLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_NEXT_KEY);
            FSArrivalsKeyLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_ARRIVALS_KEY);
            FSDeparturesKeyLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_DEPARTURES_KEY);
            // The format string uses {0} twice, and both are replaced with the same full simulator
            // name.
            _settingsTips.SetToolTip(FSKeystrokeForwardingGroup, String.Format(@"The Key Forwarding group configures keystrokes in {0} for sending commands to STB.  Use this configuration if you wish to have {0} keep windows focus but at the same time perform simple commands on STB without switching focus.", FlightSimulator.GetSimulatorName()));
            _settingsTips.SetToolTip(FSPreviousKeyControl, Language.GetNLSText(Language.STRING_KEYS.FS_PREVIOUS_KEY_TIP));
            _settingsTips.SetToolTip(FSPreviousKeyLabel, Language.GetNLSText(Language.STRING_KEYS.FS_PREVIOUS_KEY_TIP));
            _settingsTips.SetToolTip(FSNextKeyControl, Language.GetNLSText(Language.STRING_KEYS.FS_NEXT_KEY_TIP));
            _settingsTips.SetToolTip(FSNextKeyLabel, Language.GetNLSText(Language.STRING_KEYS.FS_NEXT_KEY_TIP));
            _settingsTips.SetToolTip(FSArrivalsKeyControl, Language.GetNLSText(Language.STRING_KEYS.FS_ARRIVALS_KEY_TIP));
            _settingsTips.SetToolTip(FSArrivalsKeyLabel, Language.GetNLSText(Language.STRING_KEYS.FS_ARRIVALS_KEY_TIP));
            _settingsTips.SetToolTip(FSDeparturesKeyControl, Language.GetNLSText(Language.STRING_KEYS.FS_DEPARTURES_KEY_TIP));
            _settingsTips.SetToolTip(FSDeparturesKeyLabel, Language.GetNLSText(Language.STRING_KEYS.FS_DEPARTURES_KEY_TIP));
            // The windows-behaviour group takes its caption from NLS text, while its group tooltip
            // below is fixed English.
            WindowsBehaviourGroup.Text = Language.GetNLSText(Language.STRING_KEYS.WINDOWS_BEHAVIOUR);
            FoldToUpperControl.Text = Language.GetNLSText(Language.STRING_KEYS.FOLD_TO_UPPER_CASE);
            ScrollBarsControl.Text = Language.GetNLSText(Language.STRING_KEYS.ENABLE_SCROLL_BARS);
            AlwaysOnTopControl.Text = Language.GetNLSText(Language.STRING_KEYS.KEEP_WINDOW_ON_TOP);
            AutoConnectControl.Text = Language.GetNLSText(Language.STRING_KEYS.AUTO_CONNECT_FS,args);
            LanguageControlLabel.Text = Language.GetNLSText(Language.STRING_KEYS.LANGUAGE_CONTROL);
            _settingsTips.SetToolTip(WindowsBehaviourGroup, "This group controls the look and feel of the STB application window.");
            _settingsTips.SetToolTip(FoldToUpperControl, Language.GetNLSText(Language.STRING_KEYS.FOLD_TO_UPPER_TIP));
            // AutoLayoutCtrl receives only a fixed English tooltip here; no caption is set for it
            // in this method.
            _settingsTips.SetToolTip(AutoLayoutCtrl, "Check this box to have STB size and layout the controls in the STB application window based on their font sizes and content.");
            // stb supplies the literal "STB" as the single substitution argument for the
            // always-on-top tooltip text.
            String[] stb = {"STB"};
            _settingsTips.SetToolTip(AlwaysOnTopControl, Language.GetNLSText(Language.STRING_KEYS.KEEP_WINDOW_ON_TIP,stb));
            _settingsTips.SetToolTip(ScrollBarsControl, Language.GetNLSText(Language.STRING_KEYS.SCROLL_BAR_TIP));
            _settingsTips.SetToolTip(LanguageControl,Language.GetNLSText(Language.STRING_KEYS.LANGUAGE_CONTROL_TIP));
            _settingsTips.SetToolTip(LanguageControlLabel, Language.GetNLSText(Language.STRING_KEYS.LANGUAGE_CONTROL_TIP));
            // Uses the same short-name args as the auto-connect caption, so caption and tip name
            // the simulator the same way.
            _settingsTips.SetToolTip(AutoConnectControl, Language.GetNLSText(Language.STRING_KEYS.AUTO_CONNECT_TIP,args));
            // Approach-control captions are translated; the group's own tooltip that follows is
            // fixed English.
            ApproachControlGroup.Text = Language.GetNLSText(Language.STRING_KEYS.APPROACH_GROUP);
            ApproachSeparationControl.Text = Language.GetNLSText(Language.STRING_KEYS.USE_APPROACH_SEPARATION);
            MinimumSeparationLabel.Text = Language.GetNLSText(Language.STRING_KEYS.MINIMUM_SEPARATION);
            WarpDecisionPointLabel.Text = Language.GetNLSText(Language.STRING_KEYS.LOCAL_WARP_CONTROL);
            RecoverTaxiInKillControl.Text = Language.GetNLSText(Language.STRING_KEYS.RECOVER_KILLED_TAXIIN);
            RecoverStuckAircraftControl.Text = Language.GetNLSText(Language.STRING_KEYS.RECOVER_STUCK_AIRCRAFT);
            _settingsTips.SetToolTip(ApproachControlGroup, "Configures how STB manages approach airpspace, taxi-ways and gate traffic at airport.");
            _settingsTips.SetToolTip(ApproachSeparationControl, Language.GetNLSText(Language.STRING_KEYS.APPROACH_SEPARATION_TIP));
            // The minimum separation label and its control share one tooltip key.
            _settingsTips.SetToolTip(MinimumSeparationLabel, Language.GetNLSText(Language.STRING_KEYS.MINIMUM_SEPARAITON_TIP));
            _settingsTips.SetToolTip(MinimumSeparationControl, Language.GetNLSText(Language.STRING_KEYS.MINIMUM_SEPARAITON_TIP));
            _settingsTips.SetToolTip(WarpDecisionPointControl, Language.GetNLSText(Language.STRING_KEYS.LOCAL_WARP_CONTROL_TIP));
            _settingsTips.SetToolTip(WarpDecisionPointLabel, Language.GetNLSText(Language.STRING_KEYS.LOCAL_WARP_CONTROL_TIP));
            _settingsTips.SetToolTip(RecoverTaxiInKillControl,Language.GetNLSText(Language.STRING_KEYS.RECOVER_KILLED_TAXIIN_TIP));
            _settingsTips.SetToolTip(RecoverStuckAircraftControl, Language.GetNLSText(Language.STRING_KEYS.RECOVER_STUCK_AIRCRAFT_TIP));
            // AirportMovementDisplayLabel gets the same threshold tooltip as the threshold control
            // and its label below.
            _settingsTips.SetToolTip(AirportMovementDisplayLabel, Language.GetNLSText(Language.STRING_KEYS.AIRPORT_MOVEMENT_THRESHOLD_TIP));
            // The airports group covers auto-follow, the movement threshold, today's-data-only and
            // the reality bubble, and each gets a caption plus a tooltip from its matching tip
            // key.
            AirportsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.AIRPORTS);
            AutoFollowAirportControl.Text = Language.GetNLSText(Language.STRING_KEYS.AUTO_FOLLOW);
            _settingsTips.SetToolTip(AutoFollowAirportControl, Language.GetNLSText(Language.STRING_KEYS.AUTO_FOLLOW_TIP));
            AirportMovementThresholdLabel.Text = Language.GetNLSText(Language.STRING_KEYS.MINIMUM_THRESHOLD);
            _settingsTips.SetToolTip(AirportMovementThresholdControl,Language.GetNLSText(Language.STRING_KEYS.AIRPORT_MOVEMENT_THRESHOLD_TIP));
            _settingsTips.SetToolTip(AirportMovementThresholdLabel, Language.GetNLSText(Language.STRING_KEYS.AIRPORT_MOVEMENT_THRESHOLD_TIP));
            ShowTodaysDataOnly.Text = Language.GetNLSText(Language.STRING_KEYS.TODAYS_FLIGHT_DATA_ONLY);
            _settingsTips.SetToolTip(ShowTodaysDataOnly,Language.GetNLSText(Language.STRING_KEYS.TODAYS_FLIGHT_DATA_ONLY_TIP));
            AirportRealityBubbleControl.Text = Language.GetNLSText(Language.STRING_KEYS.ENABLE_REALITY_BUBBLE);
            _settingsTips.SetToolTip(AirportRealityBubbleControl, Language.GetNLSText(Language.STRING_KEYS.ENABLE_REALITY_BUBBLE_TIP));
        }

        /// <summary>
        /// Sets the data interpretation tab. Only the two slider checkboxes get captions from NLS
        /// text; the mode buttons and the prediction period controls get tooltips only.
        /// </summary>
        public void ApplyNlsToDataInterpretationTab()
        {
            HonourIfrSliders.Text = Language.GetNLSText(Language.STRING_KEYS.APPLY_IFR_SLIDERS);
            HonourVfrSliders.Text = Language.GetNLSText(Language.STRING_KEYS.APPLY_VFR_SLIDERS);
            _settingsTips.SetToolTip(SummaryModeButton, Language.GetNLSText(Language.STRING_KEYS.SUMMARY_MODE_TIP));
            _settingsTips.SetToolTip(HistoricalModeButton, Language.GetNLSText(Language.STRING_KEYS.HISTORICAL_MODE_TIP));
            _settingsTips.SetToolTip(PredictionModeButton, Language.GetNLSText(Language.STRING_KEYS.PREDICTION_MODE_TIP));
            // The prediction period label and its control share one tooltip key.
            _settingsTips.SetToolTip(PredictionPeriodLabel, Language.GetNLSText(Language.STRING_KEYS.PREDICTION_PERIOD_TIP));
            _settingsTips.SetToolTip(PredictionPeriodControl, Language.GetNLSText(Language.STRING_KEYS.PREDICTION_PERIOD_TIP));
            _settingsTips.SetToolTip(HonourIfrSliders, Language.GetNLSText(Language.STRING_KEYS.APPLY_IFR_SLIDERS_TIP));
            _settingsTips.SetToolTip(HonourVfrSliders, Language.GetNLSText(Language.STRING_KEYS.APPLY_IFR_SLIDERS_TIP));
        }
    }
}
