/*
 * Fills the captions and tooltips of the settings notebook's Presentation, Deployment, Board
 * Control and Data Interpretation tabs. Each of the four public methods stands alone and does two
 * things: it assigns control Text, and it registers hover help on the shared _settingsTips
 * ToolTip. None of them reads or changes settings. Most strings come from Language.GetNLSText by a
 * STRING_KEYS value, sometimes with a string array of placeholder arguments. Several tooltips are
 * English literals that only have the simulator name from FlightSimulator inserted. The controls
 * and _settingsTips must already exist before any method runs. A repeat call overwrites the
 * earlier Text, and SetToolTip replaces the earlier tip, so the methods can be run again.
 */
using System.Windows.Forms;

using STB;
using STB.Board;
using STB.Messages;
using STB.Simulator;

namespace STB.Board
{
    /// <summary>
    /// This class contains the settings notebook material.
    /// </summary>
    public sealed partial class SettingsNotebook : Form
    {

        #region ApplyNLS

        /// <summary>
        /// Sets up the Nls Text for Presentation Tab of this form. 
        /// </summary>
        public void ApplyNlsToPresentationTab()
        {

            // The row text caption appears on two labels, and both read the same key, so changing
            // that key's text renames both labels together.
            RowTextControlLabel.Text = Language.GetNLSText(Language.STRING_KEYS.ROW_TEXT_CONTROL);
            RowTextControlLabel1.Text = Language.GetNLSText(Language.STRING_KEYS.ROW_TEXT_CONTROL);
            ControlsBackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.CONTROLS_BACK_COLOUR_CONTROL);

            // As with the row text labels, each heading caption is set on a pair of labels from
            // one shared key.
            ColumnHeadingTextControlLabel.Text = Language.GetNLSText(Language.STRING_KEYS.COLUMN_HEADING_TEXT_CONTROL);
            ColumnHeadingTextControlLabel1.Text = Language.GetNLSText(Language.STRING_KEYS.COLUMN_HEADING_TEXT_CONTROL);

            BoardHeadingTextControlLabel.Text = Language.GetNLSText(Language.STRING_KEYS.BOARD_HEADING_TEXT_CONTROL);
            BoardHeadingTextControlLabel1.Text = Language.GetNLSText(Language.STRING_KEYS.BOARD_HEADING_TEXT_CONTROL);

            BoardBackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.BOARD_BACK_COLOUR_CONTROL);
            ControlsBackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.CONTROLS_BACK_COLOUR_CONTROL);
            Row1BackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.ROW1_BACK_COLOUR_CONTROL);
            Row2BackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.ROW2_BACK_COLOUR_CONTROL);

            // All six font buttons read the single FONT_BUTTON key, so they carry one caption and
            // are told apart only by where they sit on the tab. A new font button needs its own
            // line here, or it keeps whatever Text it had before.
            BoardHeadingFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.FONT_BUTTON);
            ColumnHeadingFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.FONT_BUTTON);
            RowTextFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.FONT_BUTTON);
            RadioAndIndicatorsFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.FONT_BUTTON);
            FSDateFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.FONT_BUTTON);
            AirportFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.FONT_BUTTON);

            // The seven colour buttons share the COLOUR_BUTTON key in the same way the font
            // buttons share theirs.
            BoardHeadingColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.COLOUR_BUTTON);
            ColumnHeadingColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.COLOUR_BUTTON);
            RowTextColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.COLOUR_BUTTON);
            Row1BackColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.COLOUR_BUTTON);
            Row2BackColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.COLOUR_BUTTON);
            BoardBackColorButton.Text = Language.GetNLSText(Language.STRING_KEYS.COLOUR_BUTTON);
            ControlsBackColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.COLOUR_BUTTON);

            // From here to the end of the method, only tooltips are set, not captions. The
            // alternate-colour group and its CAC_ options keep their existing Text, and each
            // option gets the help text of its own key.
            _settingsTips.SetToolTip(AlternateColourGroup, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COLOUR_CONTROLS));
            _settingsTips.SetToolTip(CAC_Off, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COLOUR_CONTROLS_OFF));
            _settingsTips.SetToolTip(CAC_Remark, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COLOUR_CONTROLS_REMARK));
            _settingsTips.SetToolTip(CAC_Schedule, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COLOUR_CONTROLS_SCHEDULE));
            _settingsTips.SetToolTip(CAC_Code, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COLOUR_CONTROLS_CODE));
            _settingsTips.SetToolTip(CAC_Airport, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COLOUR_CONTROLS_AIRPORT));
            _settingsTips.SetToolTip(CAC_Colour, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COLOUR_CONTROLS_COLOUR));
            // The colour button reuses the CAC_Colour key, so hovering the option or its button
            // shows the same help.
            _settingsTips.SetToolTip(CAC_ColourButton, Language.GetNLSText(Language.STRING_KEYS.ALTERNATE_COLOUR_CONTROLS_COLOUR));

            // The colour-control group and its enable control each get their own tip. The
            // per-status blocks below follow.
            _settingsTips.SetToolTip(CC_Group, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL));
            _settingsTips.SetToolTip(CC_EnableControl, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_ENABLE));

            // Each status block (boarding, departed, arrived, delayed, cancelled) follows one
            // five-line pattern. The label and the sample share the bare status key, then the
            // text, fill and TFill controls take the key with the suffix _TEXT, _FILL and _TFILL.
            // Adding a status therefore needs five lines here and four matching STRING_KEYS
            // entries.
            _settingsTips.SetToolTip(CC_BoardingLabel, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_BOARDING));
            _settingsTips.SetToolTip(CC_BoardingSample, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_BOARDING));
            _settingsTips.SetToolTip(CC_BoardingTextButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_BOARDING_TEXT));
            _settingsTips.SetToolTip(CC_BoardingFillButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_BOARDING_FILL));
            _settingsTips.SetToolTip(CC_BoardingTFill, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_BOARDING_TFILL));

            _settingsTips.SetToolTip(CC_DepartedLabel, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DEPARTED));
            _settingsTips.SetToolTip(CC_DepartedSample, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DEPARTED));
            _settingsTips.SetToolTip(CC_DepartedTextButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DEPARTED_TEXT));
            _settingsTips.SetToolTip(CC_DepartedFillButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DEPARTED_FILL));
            _settingsTips.SetToolTip(CC_DepartedTFill, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DEPARTED_TFILL));

            _settingsTips.SetToolTip(CC_ArrivedLabel, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_ARRIVED));
            _settingsTips.SetToolTip(CC_ArrivedSample, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_ARRIVED));
            _settingsTips.SetToolTip(CC_ArrivedTextButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_ARRIVED_TEXT));
            _settingsTips.SetToolTip(CC_ArrivedFillButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_ARRIVED_FILL));
            _settingsTips.SetToolTip(CC_ArrivedTFill, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_ARRIVED_TFILL));

            _settingsTips.SetToolTip(CC_DelayedLabel, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DELAYED));
            _settingsTips.SetToolTip(CC_DelayedSample, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DELAYED));
            _settingsTips.SetToolTip(CC_DelayedTextButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DELAYED_TEXT));
            _settingsTips.SetToolTip(CC_DelayedFillButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DELAYED_FILL));
            _settingsTips.SetToolTip(CC_DelayedTFill, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_DELAYED_TFILL));

            // This is the last status block and follows the same pattern as boarding above.
            _settingsTips.SetToolTip(CC_CancelledLabel, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_CANCELLED));
            _settingsTips.SetToolTip(CC_CancelledSample, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_CANCELLED));
            _settingsTips.SetToolTip(CC_CancelledTextButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_CANCELLED_TEXT));
            _settingsTips.SetToolTip(CC_CancelledFillButton, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_CANCELLED_FILL));
            _settingsTips.SetToolTip(CC_CancelledTFill, Language.GetNLSText(Language.STRING_KEYS.COLOUR_CONTROL_CANCELLED_TFILL));



        }

        /// <summary>
        /// Captions on this tab come from Language.GetNLSText, but most of the tooltips are English
        /// literals with the simulator name inserted. When the language changes, the group, button
        /// and label captions follow it, while those tooltips stay in English.
        /// </summary>
        public void ApplyNlsToDeploymentTab()
        {

            DeploymentTab.Text = Language.GetNLSText(Language.STRING_KEYS.DEPLOYMENT_TAB);

            // The simulator name is read once into a local and reused by the concatenated and
            // formatted tooltips below. The array at the later step makes a second call of its
            // own.
            string _simulatorName = FlightSimulator.GetSimulatorName();

            // The UT2 and STB-DS tooltips are fixed literals and use no NLS key.
            _settingsTips.SetToolTip(EnableUT2Support, "Overrides the automatic detection of Ultimate Traffic 2.  Check to set other UT2 options.");

            // The port control and its label get parallel help text, so hovering either one
            // explains the port. The two literals are separate copies, so an edit to one must be
            // made to the other by hand.
            _settingsTips.SetToolTip(StbDsPortControl, "The TCP/IP Port used by STB for communications with STB-DS.  This must be the same value as the corresponding entry configured in STB-DS.");
            _settingsTips.SetToolTip(StbDsPortLabel, "The TCP/IP Port used by STB for communications with STB-DS.  This must be the same value as corresponding entry configured in STB-DS.");

            // {0} takes the simulator name. For a name X, the tip reads "the computer where X is
            // installed". The label's copy is the same text without the final full stop.
            _settingsTips.SetToolTip(SimHostNameCtrl, string.Format("The name or IP address of the computer where {0} is installed.  STB requires this information when requesting information from STB-DS.", _simulatorName));
            _settingsTips.SetToolTip(SimHostnameLabel, string.Format("The name or IP address of the computer where {0} is installed.  STB requires this information when requesting information from STB-DS", _simulatorName));

            // The hotkey control and its label show the same formatted text, so the simulator name
            // appears in both.
            _settingsTips.SetToolTip(ut2HotKeyControl, string.Format("The key combination that may be typed directly in {0} as a hotkey to start and stop UT2 data transmissions to STB.", _simulatorName));
            _settingsTips.SetToolTip(ut2StartKeyLabel, string.Format("The key combination that may be typed directly in {0} as a hotkey to start and stop UT2 data transmissions to STB.", _simulatorName));

            _settingsTips.SetToolTip(ut2XmitPortControl, "The TCP/IP port used by UT2 to send flight schedule information to STB.");
            _settingsTips.SetToolTip(ut2StbPortLabel, "The TCP/IP port used by UT2 to send flight schedule information to STB.");

            // The invisible aircraft group is one of the few places on this tab where both the
            // caption and the tooltip come from NLS keys.
            InvisibleAircraftGroup.Text = Language.GetNLSText(Language.STRING_KEYS.INVISIBLE_AIRCRAFT_GROUP);
            _settingsTips.SetToolTip(InvisibleAircraftGroup, Language.GetNLSText(Language.STRING_KEYS.TT_INVISIBLE_AIRCRAFT_GROUP));

            IADeployButton.Text = Language.GetNLSText(Language.STRING_KEYS.DEPLOY_BUTTON);
            // Plain concatenation is used here, so the simulator name is appended after a space at
            // the end of the sentence.
            _settingsTips.SetToolTip(IADeployButton, "Installs the Skyfield Invisible Aircraft into " + _simulatorName);

            IARemoveButton.Text = Language.GetNLSText(Language.STRING_KEYS.REMOVE_BUTTON);
            _settingsTips.SetToolTip(IARemoveButton, "Removes the Skyfield Invisible Aircraft from " + _simulatorName);

            // The method sets the text of both the installed and not-installed labels without
            // checking the install state. Both therefore always hold their text, whichever of them
            // is shown.
            IANotInstalledLabel.Text = Language.GetNLSText(Language.STRING_KEYS.NOT_INSTALLED);
            _settingsTips.SetToolTip(IANotInstalledLabel, "The Skyfield Invisible Aircraft is not installed in " + _simulatorName);

            IAInstalledLabel.Text = Language.GetNLSText(Language.STRING_KEYS.INSTALLED);
            _settingsTips.SetToolTip(IAInstalledLabel, "The Skyfield Invisible Aircraft is installed in " + _simulatorName);

            // This one-element array is the placeholder list. GetNLSText takes it for the key's
            // argument. The string.Format calls below also receive it as their params object[],
            // because string[] converts to object[], so {0} becomes sArr[0], the simulator name.
            string[] sArr = { FlightSimulator.GetSimulatorName() };
            IANoFSLabel.Text = Language.GetNLSText(Language.STRING_KEYS.NO_FLIGHT_SIM_PATH, sArr);
            _settingsTips.SetToolTip(IANoFSLabel, string.Format("The Skyfield Invisible Aircraft cannot be installed as the {0} installation folder cannot be located.", _simulatorName));

            // The group caption comes from NLS, while its tooltip is a literal that does not name
            // the simulator.
            STBServerGroup.Text = Language.GetNLSText(Language.STRING_KEYS.STB_SERVER_GROUP);
            _settingsTips.SetToolTip(STBServerGroup, "The STB Simulator Plug-in assists with Flight Predictions, and the Delete AI and Shadow AI commands.");

            SSDeployButton.Text = Language.GetNLSText(Language.STRING_KEYS.DEPLOY_BUTTON);
            // sArr is passed straight to string.Format, so {0} is the simulator name exactly as it
            // is in IANoFSLabel's text above.
            _settingsTips.SetToolTip(SSDeployButton, string.Format("Installs the STB Simulator Plug-in into {0}, required for Flight Predictions, and the Delete AI and Shadow AI commands.", sArr));

            SSRemoveButton.Text = Language.GetNLSText(Language.STRING_KEYS.REMOVE_BUTTON);
            _settingsTips.SetToolTip(SSRemoveButton, "Removes the STB Simulator Plug-in into " + _simulatorName);

            SSNotInstalledLabel.Text = Language.GetNLSText(Language.STRING_KEYS.NOT_INSTALLED);
            // This tip does not name the simulator, unlike the installed label's tip below, which
            // formats it in through sArr.
            _settingsTips.SetToolTip(SSNotInstalledLabel, "The STB Simulator Plug-in is not installed.");

            SSInstalledLabel.Text = Language.GetNLSText(Language.STRING_KEYS.INSTALLED);
            _settingsTips.SetToolTip(SSInstalledLabel, string.Format("The STB Simulator Plug-in is installed in {0}, required for Flight Predictions, and the Delete AI and Shadow AI commands.", sArr));

            // The commands group gets the same caption key and the same tooltip literal as
            // STBServerGroup above, so the two groups read alike. Change both together.
            STBServerCommandsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.STB_SERVER_GROUP);
            _settingsTips.SetToolTip(STBServerCommandsGroup, "The STB Simulator Plug-in assists with Flight Predictions, and the Delete AI and Shadow AI commands.");

            // The caption uses the INSTALL key. The tooltip is a fixed literal naming the runtime
            // that the plug-in needs.
            InstallCRunTimeControl.Text = Language.GetNLSText(Language.STRING_KEYS.INSTALL);
            _settingsTips.SetToolTip(InstallCRunTimeControl, "Installs the Microsoft C++ 2008 runtime, required by the STB Simulator Plug-in.");

            // This uses the _SERVER variant of the no-path key with the same sArr argument. Unlike
            // IANoFSLabel, this label gets no tooltip here.
            SSNoFSLabel.Text = Language.GetNLSText(Language.STRING_KEYS.NO_FLIGHT_SIM_PATH_SERVER, sArr);

        }

        /// <summary>
        /// Two forms of the simulator name are used. The short name in the name array feeds the NLS
        /// captions and the auto-connect tip, while the full name from GetSimulatorName fills the
        /// English key-forwarding tooltip.
        /// </summary>
        public void ApplyNlsToBoardControlTab()
        {

            string[] name = { FlightSimulator.GetShortSimulatorName() };
            // The group caption's key takes one placeholder, filled from name[0], the short
            // simulator name.
            FSKeystrokeForwardingGroup.Text = Language.GetNLSText(Language.STRING_KEYS.FS_KEYSTROKE_FORWARDING, name);

            // The four key labels take plain keys with no placeholder.
            FSPreviousKeyLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_PREVIOUS_KEY_CONTROL);

            FSNextKeyLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_NEXT_KEY_CONTROL);

            FSArrivalsKeyLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_ARRIVALS_KEY_CONTROL);

            FSDeparturesKeyLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_DEPARTURES_KEY_CONTROL);

            // {0} appears twice in this format string. string.Format fills both places with the
            // same single argument, the full simulator name.
            _settingsTips.SetToolTip(FSKeystrokeForwardingGroup, string.Format("The Key Forwarding group configures keystrokes in {0} for sending commands to STB.  Use this configuration if you wish to have {0} keep windows focus but at the same time perform simple commands on STB without switching focus.", FlightSimulator.GetSimulatorName()));
            // Each key-forwarding control shares its TT_ tooltip key with its label, so hovering
            // either one shows the same help.
            _settingsTips.SetToolTip(FSPreviousKeyControl, Language.GetNLSText(Language.STRING_KEYS.TT_FS_PREVIOUS_KEY));
            _settingsTips.SetToolTip(FSPreviousKeyLabel, Language.GetNLSText(Language.STRING_KEYS.TT_FS_PREVIOUS_KEY));

            _settingsTips.SetToolTip(FSNextKeyControl, Language.GetNLSText(Language.STRING_KEYS.TT_FS_NEXT_KEY));
            _settingsTips.SetToolTip(FSNextKeyLabel, Language.GetNLSText(Language.STRING_KEYS.TT_FS_NEXT_KEY));

            _settingsTips.SetToolTip(FSArrivalsKeyControl, Language.GetNLSText(Language.STRING_KEYS.TT_FS_ARRIVALS_KEY));
            _settingsTips.SetToolTip(FSArrivalsKeyLabel, Language.GetNLSText(Language.STRING_KEYS.TT_FS_ARRIVALS_KEY));

            _settingsTips.SetToolTip(FSDeparturesKeyControl, Language.GetNLSText(Language.STRING_KEYS.TT_FS_DEPARTURES_KEY));
            _settingsTips.SetToolTip(FSDeparturesKeyLabel, Language.GetNLSText(Language.STRING_KEYS.TT_FS_DEPARTURES_KEY));

            // The captions for the window behaviour group come first, and its tooltips follow.
            WindowsBehaviourGroup.Text = Language.GetNLSText(Language.STRING_KEYS.WINDOWS_BEHAVIOUR_GROUP);

            // Both the caption and the tooltip of this control use the FORCE_LOWERCASE keys.
            FoldToUpperControl.Text = Language.GetNLSText(Language.STRING_KEYS.FORCE_LOWERCASE);

            ScrollBarsControl.Text = Language.GetNLSText(Language.STRING_KEYS.SCROLL_BARS_CONTROL);

            AlwaysOnTopControl.Text = Language.GetNLSText(Language.STRING_KEYS.ALWAYS_ON_TOP_CONTROL);

            // This reuses the name array, so the auto-connect caption shows the short simulator
            // name.
            AutoConnectControl.Text = Language.GetNLSText(Language.STRING_KEYS.AUTO_CONNECT_CONTROL, name);

            LanguageControlLabel.Text = Language.GetNLSText(Language.STRING_KEYS.LANGUAGE_CONTROL);

            // The group tooltip is an English literal, while the tooltips of its members come from
            // NLS keys.
            _settingsTips.SetToolTip(WindowsBehaviourGroup, "This group controls the look and feel of the STB application window.");

            _settingsTips.SetToolTip(FoldToUpperControl, Language.GetNLSText(Language.STRING_KEYS.FORCE_LOWERCASE_TIP));

            // AutoLayoutCtrl gets only a fixed English tooltip. This method sets no caption for
            // it.
            _settingsTips.SetToolTip(AutoLayoutCtrl, "Check this box to have STB size and layout the controls in the STB application window based on their font sizes and content.");

            // The application name is passed as a literal placeholder argument, not the simulator
            // name, so the always-on-top tip names the application itself.
            string[] application = { "STB" };
            _settingsTips.SetToolTip(AlwaysOnTopControl, Language.GetNLSText(Language.STRING_KEYS.TT_ALWAYS_ON_TOP, application));

            _settingsTips.SetToolTip(ScrollBarsControl, Language.GetNLSText(Language.STRING_KEYS.TT_SCROLL_BARS));

            _settingsTips.SetToolTip(LanguageControl, Language.GetNLSText(Language.STRING_KEYS.TT_LANGUAGE));
            _settingsTips.SetToolTip(LanguageControlLabel, Language.GetNLSText(Language.STRING_KEYS.TT_LANGUAGE));

            // The auto-connect tooltip fills its placeholder from the same short-name array as its
            // caption.
            _settingsTips.SetToolTip(AutoConnectControl, Language.GetNLSText(Language.STRING_KEYS.TT_AUTO_CONNECT, name));

            // The approach control captions are set first; their tooltips follow.
            ApproachControlGroup.Text = Language.GetNLSText(Language.STRING_KEYS.APPROACH_CONTROL_GROUP);
            ApproachSeparationControl.Text = Language.GetNLSText(Language.STRING_KEYS.APPROACH_SEPARATION_CONTROL);
            MinimumSeparationLabel.Text = Language.GetNLSText(Language.STRING_KEYS.LANDING_SEPARATION);
            // The warp decision point label takes the GO_AROUND key, and its control and label
            // share GO_AROUND_TIP.
            WarpDecisionPointLabel.Text = Language.GetNLSText(Language.STRING_KEYS.GO_AROUND);
            RecoverTaxiInKillControl.Text = Language.GetNLSText(Language.STRING_KEYS.RECOVER_TAXI_IN_KILL);
            RecoverStuckAircraftControl.Text = Language.GetNLSText(Language.STRING_KEYS.RECOVER_STUCK_AIRCRAFT);

            // The approach group tooltip is an English literal, while each of its members uses an
            // NLS tip key.
            _settingsTips.SetToolTip(ApproachControlGroup, "Configures how STB manages approach airpspace, taxi-ways and gate traffic at airport.");
            _settingsTips.SetToolTip(ApproachSeparationControl, Language.GetNLSText(Language.STRING_KEYS.TT_APPROACH_SEPARATION));
            _settingsTips.SetToolTip(MinimumSeparationLabel, Language.GetNLSText(Language.STRING_KEYS.LANDING_SEPARATION_TIP));
            _settingsTips.SetToolTip(MinimumSeparationControl, Language.GetNLSText(Language.STRING_KEYS.LANDING_SEPARATION_TIP));
            _settingsTips.SetToolTip(WarpDecisionPointControl, Language.GetNLSText(Language.STRING_KEYS.GO_AROUND_TIP));
            _settingsTips.SetToolTip(WarpDecisionPointLabel, Language.GetNLSText(Language.STRING_KEYS.GO_AROUND_TIP));
            _settingsTips.SetToolTip(RecoverTaxiInKillControl, Language.GetNLSText(Language.STRING_KEYS.TT_RECOVER_TAXI_IN_KILL));
            _settingsTips.SetToolTip(RecoverStuckAircraftControl, Language.GetNLSText(Language.STRING_KEYS.TT_RECOVER_STUCK_AIRCRAFT));


            // The movement display label gets HISTORY_DATA_TIP, the same tip as the threshold
            // control and label below, so all three show one help text.
            _settingsTips.SetToolTip(AirportMovementDisplayLabel, Language.GetNLSText(Language.STRING_KEYS.HISTORY_DATA_TIP));

            // The airports group caption and its members follow. Each caption is set just before
            // its tooltip.
            AirportsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.AIRPORTS);

            AutoFollowAirportControl.Text = Language.GetNLSText(Language.STRING_KEYS.AIRPORT_FOLLOW);
            _settingsTips.SetToolTip(AutoFollowAirportControl, Language.GetNLSText(Language.STRING_KEYS.AUTO_FOLLOW_TIP));

            AirportMovementThresholdLabel.Text = Language.GetNLSText(Language.STRING_KEYS.HISTORY_DATA);
            _settingsTips.SetToolTip(AirportMovementThresholdControl, Language.GetNLSText(Language.STRING_KEYS.HISTORY_DATA_TIP));
            _settingsTips.SetToolTip(AirportMovementThresholdLabel, Language.GetNLSText(Language.STRING_KEYS.HISTORY_DATA_TIP));

            ShowTodaysDataOnly.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_TODAYS_DATA_CONTROL);
            _settingsTips.SetToolTip(ShowTodaysDataOnly, Language.GetNLSText(Language.STRING_KEYS.TT_SHOW_TODAYS_DATA_ONLY));

            AirportRealityBubbleControl.Text = Language.GetNLSText(Language.STRING_KEYS.AIRPORT_REALITY_BUBBLE_CONTROL);
            _settingsTips.SetToolTip(AirportRealityBubbleControl, Language.GetNLSText(Language.STRING_KEYS.TT_AIRPORT_REALITY_BUBBLE));

        }

        /// <summary>
        /// Only the two honour-slider controls get captions here. The mode buttons and the
        /// prediction period controls receive tooltips only.
        /// </summary>
        public void ApplyNlsToDataInterpretationTab()
        {

            HonourIfrSliders.Text = Language.GetNLSText(Language.STRING_KEYS.HONOUR_IFR_SLIDER);
            HonourVfrSliders.Text = Language.GetNLSText(Language.STRING_KEYS.HONOUR_VFR_SLIDER);

            _settingsTips.SetToolTip(SummaryModeButton, Language.GetNLSText(Language.STRING_KEYS.TT_SUMMARY_MODE_BUTTON));
            _settingsTips.SetToolTip(HistoricalModeButton, Language.GetNLSText(Language.STRING_KEYS.TT_HISTORICAL_MODE_BUTTON));
            _settingsTips.SetToolTip(PredictionModeButton, Language.GetNLSText(Language.STRING_KEYS.TT_PREDICTION_MODE_BUTTON));
            // The prediction period label and its control share one tip key, as the label/control
            // pairs on the other tabs do.
            _settingsTips.SetToolTip(PredictionPeriodLabel, Language.GetNLSText(Language.STRING_KEYS.TT_PREDICTION_PERIOD));
            _settingsTips.SetToolTip(PredictionPeriodControl, Language.GetNLSText(Language.STRING_KEYS.TT_PREDICTION_PERIOD));

            // Each slider control gets its tooltip from the IFR_SLIDERS_TIP key.
            _settingsTips.SetToolTip(HonourIfrSliders, Language.GetNLSText(Language.STRING_KEYS.IFR_SLIDERS_TIP));
            _settingsTips.SetToolTip(HonourVfrSliders, Language.GetNLSText(Language.STRING_KEYS.IFR_SLIDERS_TIP));



        }

        #endregion

    }
}
