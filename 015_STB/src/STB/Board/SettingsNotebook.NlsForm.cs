/*
 * Fills every label, button, group box, tab caption and several tooltips on the settings notebook
 * with text fetched by key through Language.GetNLSText. ApplyNLSToForm first empties and rebuilds
 * the shared _settingsTips tooltip component, then hands each of four tabs to its own helper, and
 * finally sets the remaining controls directly. Some strings take insertion arguments: the
 * simulator name from FlightSimulator or the application's product name, each packed into a
 * one-element array. Several keys are deliberately shared between controls, so changing one entry
 * in the language tables changes every control that uses it.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using STB.Simulator;
using STB.Messages;
using STB.Utilities;

namespace STB.Board
{
    /// <summary>
    /// A form for the user to set various miscellaneous 
    /// user-configurable parameters
    /// </summary>
    public sealed partial class SettingsNotebook : Form
    {
        /// <summary>
        /// The order matters: tooltips are cleared before anything is re-added, and the direct
        /// assignments run after the per-tab helpers. So if a helper and this method both set the
        /// same control, this method's value is the one left showing. Calling it again replaces the
        /// text rather than adding to it, because every Text property is overwritten and the
        /// tooltips start from empty.
        /// </summary>
        public void ApplyNLSToForm()
        {
            // Drops every tooltip registered on _settingsTips. Without this, a control that
            // CreateToolTips or this method does not set again would keep its earlier tip text.
            _settingsTips.RemoveAll();
            // In WinForms, setting AutomaticDelay also sets the related delays. With 750 ms,
            // InitialDelay becomes 750 ms, AutoPopDelay becomes 7500 ms (ten times) and
            // ReshowDelay becomes 150 ms (one fifth).
            _settingsTips.AutomaticDelay = 750;

            // Rebuild the tooltips (anew!)
            CreateToolTips();

            // Per-tab NLS hooks
            ApplyNlsToDeploymentTab();
            // Each helper is handed one tab. The lines after these calls set controls that the
            // helpers don't cover, plus the shared footer buttons.
            ApplyNlsToDataInterpretationTab();
            ApplyNlsToBoardControlTab();
            ApplyNlsToPresentationTab();

            // The simulator name is read once per call and packed as the single insertion argument
            // for every key that mentions the simulator: both version labels here,
            // FSAI_COUNT_LABEL and RESTART_FS further down.
            String[] simulatorStringArray = { FlightSimulator.GetSimulatorName() };
            SoftwareLevelsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.SOFTWARE_LEVELS_GROUP);
            SimVersionLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_SERVER_VERSION, simulatorStringArray);
            FSClientVersionLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_CLIENT_VERSION, simulatorStringArray);
            // Application.ProductName comes from the assembly's product attribute. It is the
            // insertion argument for MTB_VERSION and MTB_FLIGHT_COUNT_LABEL.
            String[] nameArray = { Application.ProductName };
            MyTrafficBoardVersionLabel.Text = Language.GetNLSText(Language.STRING_KEYS.MTB_VERSION, nameArray);

            //
            // 'Control' Tab
            //
            HideDepartedDeparturesControl.Text = Language.GetNLSText(Language.STRING_KEYS.HIDE_DEPARTED_DEPARTURES_CONTROL);
            // The arrival and departure removal labels use the mixed-case keys Arrival_Remove and
            // Departure_Remove rather than the upper-case style of their neighbours.
            TerminatedArrivalPeriodLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Arrival_Remove);
            BaggageReclaimPeriodLabel.Text = Language.GetNLSText(Language.STRING_KEYS.BAGGAGE_RECLAIM_PERIOD_CONTROL);
            RemoveDeparturesPeriodLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Departure_Remove);
            ArrivalScheduleOffsetLabel.Text = Language.GetNLSText(Language.STRING_KEYS.ARRIVAL_SCHEDULE_OFFSET_CONTROL);
            DelayClosedFlightLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Delay_CloseFlight);
            UseSTBServerDeleteAIControl.Text = Language.GetNLSText(Language.STRING_KEYS.USE_STB_SERVER_DELETE_AI);

            ChaseInitialDistanceLabel.Text = Language.GetNLSText(Language.STRING_KEYS.CHASE_AI_INITIAL_DISTANCE_CONTROL);
            ChaseInitialBearingLabel.Text = Language.GetNLSText(Language.STRING_KEYS.CHASE_AI_INITIAL_BEARING_CONTROL);
            ChaseAltitudeOffsetLabel.Text = Language.GetNLSText(Language.STRING_KEYS.ALTITUDE_OFFSET_CONTROL);

            // These five buttons sit outside the tab pages, so they are set once here rather than
            // by any per-tab helper.
            SettingsLoadButton.Text = Language.GetNLSText(Language.STRING_KEYS.LOAD_BUTTON);
            SettingsSaveButton.Text = Language.GetNLSText(Language.STRING_KEYS.SAVE_BUTTON);
            SettingsResetButton.Text = Language.GetNLSText(Language.STRING_KEYS.RESET_BUTTON);
            SettingsOKButton.Text = Language.GetNLSText(Language.STRING_KEYS.OK_BUTTON);
            SettingsCancelButton.Text = Language.GetNLSText(Language.STRING_KEYS.CANCEL_BUTTON);

            //
            // Tabs' Text
            //
            ControlTab.Text = Language.GetNLSText(Language.STRING_KEYS.BOARD_CONTROL_TAB);
            DataInterpretationTab.Text = Language.GetNLSText(Language.STRING_KEYS.DATA_INTERPRETATION_TAB);
            ColoursTab.Text = Language.GetNLSText(Language.STRING_KEYS.COLOURS_TAB);
            CommandsTab.Text = Language.GetNLSText(Language.STRING_KEYS.COMMANDS_TAB);

            // Arrivals & Departures groups
            ArrivalsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Arrivals_Group_Text);
            DeparturesGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Departures_Group_Text);
            // All three minute-unit labels share the MINUTES key, so they always show identical
            // wording.
            MinutesLabel3.Text = Language.GetNLSText(Language.STRING_KEYS.MINUTES);
            MinutesLabel6.Text = Language.GetNLSText(Language.STRING_KEYS.MINUTES);
            MinutesLabel10.Text = Language.GetNLSText(Language.STRING_KEYS.MINUTES);

            // The Chase AI, Follow AI Group box
            ChaseAIGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Chase_AI_Group_Text);
            FollowAIGroup.Text = Language.GetNLSText(Language.STRING_KEYS.FOLLOW_AI_GROUP);
            // The follow-AI distance label reuses the chase-AI distance key, so the two groups
            // show the same caption.
            FollowAIInitialDistanceLabel.Text = Language.GetNLSText(Language.STRING_KEYS.CHASE_AI_INITIAL_DISTANCE_CONTROL);

            // Airline Logos group
            AirlineLogoHeightLabel.Text = Language.GetNLSText(Language.STRING_KEYS.AIRLINE_LOGO_HEIGHT);
            AirlineLogoWidthLabel.Text = Language.GetNLSText(Language.STRING_KEYS.AIRLINE_LOGO_WIDTH);
            AirlineLogosGroup.Text = Language.GetNLSText(Language.STRING_KEYS.AIRLINE_LOGO_GROUP);
            // Both pixel-unit labels of the airline group share the PIXELS key.
            PixelsLabel.Text = Language.GetNLSText(Language.STRING_KEYS.PIXELS);
            PixelsLabel2.Text = Language.GetNLSText(Language.STRING_KEYS.PIXELS);

            // Airport Logos group
            AirportLogoHeightLabel.Text = Language.GetNLSText(Language.STRING_KEYS.AIRLINE_LOGO_HEIGHT);
            AirportLogoWidthLabel.Text = Language.GetNLSText(Language.STRING_KEYS.AIRLINE_LOGO_WIDTH);
            AirportLogosGroup.Text = Language.GetNLSText(Language.STRING_KEYS.AIRPORT_LOGO_GROUP);
            PixelsLabel3.Text = Language.GetNLSText(Language.STRING_KEYS.PIXELS);
            PixelsLabel4.Text = Language.GetNLSText(Language.STRING_KEYS.PIXELS);

            // User logos path
            UserLogosPathLabel.Text = Language.GetNLSText(Language.STRING_KEYS.USER_LOGO_PATH_CONTROL);
            UserLogosPathButton.Text = Language.GetNLSText(Language.STRING_KEYS.Find);
            // The same tip goes on the path label, the Find button and the path control, so
            // hovering over any of them shows it. These tips are added after the RemoveAll and
            // CreateToolTips calls above, so they stay in place.
            _settingsTips.SetToolTip(UserLogosPathLabel, Language.GetNLSText(Language.STRING_KEYS.TT_USER_LOGO_PATH));
            _settingsTips.SetToolTip(UserLogosPathButton, Language.GetNLSText(Language.STRING_KEYS.TT_USER_LOGO_PATH));
            _settingsTips.SetToolTip(UserLogosPathControl, Language.GetNLSText(Language.STRING_KEYS.TT_USER_LOGO_PATH));

            // Presentation tab
            hideDuplicatesControl.Text = Language.GetNLSText(Language.STRING_KEYS.HIDE_DUPLICATES);

            // The 'Presentation' tab
            ColumnsTab.Text = Language.GetNLSText(Language.STRING_KEYS.COLUMNS_TAB);
            // Each Show…Ctrl box is given text from its own SHOW_… key. The keys carry no
            // departure prefix, so any arrival counterpart could share the same entries.
            ShowDepFlightNumCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_FLIGHT_NUMBER_CONTROL);
            ShowDepFlightTypeCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_FLIGHT_TYPE_CONTROL);
            ShowDepGateCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_GATE_CONTROL);
            ShowDepRunwayCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_RUNWAY_CONTROL);
            ShowDepSpeedCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_SPEED_CONTROL);
            ShowDepAltCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_ALTITUDE_CONTROL);
            ShowDepHeadingCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_HEADING_CONTROL);
            ShowDepAirlineNameCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_AIRLINE_NAME_CONTROL);
            ShowDepCallSignCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_CALLSIGN_CONTROL);
            ShowDepLogoCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_LOGO_CONTROL);
            ShowDepAircraftTypeCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_AIRCRAFT_TYPE_CONTROL);
            ShowDepAircraftTitleCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_AIRCRAFT_NAME_CONTROL);
            ShowDepAircraftRegCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_REGISTRATION_CONTROL);
            ShowDepFsIdCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_FS_ID_CONTROL);
            ShowDepFsStateCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_FS_STATE_CONTROL);

            //
            // The 'Status' tab
            //
            StatisticsTab.Text = Language.GetNLSText(Language.STRING_KEYS.STATISTICS_TAB);

            // The 'Aircraft' group
            AircraftStatsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.FS_Labels_Group_Text);
            // The two count labels take different insertion arguments: the simulator name for the
            // AI count and the product name for the flight count.
            FSAICountLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FSAI_COUNT_LABEL, simulatorStringArray);
            MTBFlightCountLabel.Text = Language.GetNLSText(Language.STRING_KEYS.MTB_FLIGHT_COUNT_LABEL, nameArray);

            // The 'Airport' group
            AirportStatsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.AIRPORT_GROUP);
            AirportCountLabel.Text = Language.GetNLSText(Language.STRING_KEYS.AIRPORT_COUNT_LABEL);
            CacheHitsLabel.Text = Language.GetNLSText(Language.STRING_KEYS.CACHE_HITS_LABEL);
            CacheMissesLabel.Text = Language.GetNLSText(Language.STRING_KEYS.CACHE_MISSES_LABEL);
            CacheDeletionsLabel.Text = Language.GetNLSText(Language.STRING_KEYS.CACHE_DELETIONS_LABEL);

            //
            // The 'Objects' tab
            //
            ObjectsTab.Text = Language.GetNLSText(Language.STRING_KEYS.TEXT_TAB);
            TextLoadingLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Text_Loader_Text);
            EditAircraftChoice.Text = Language.GetNLSText(Language.STRING_KEYS.EDIT_AIRCRAFT);
            EditAirlinesChoice.Text = Language.GetNLSText(Language.STRING_KEYS.EDIT_AIRLINES);
            EditAirportChoice.Text = Language.GetNLSText(Language.STRING_KEYS.EDIT_AIRPORTS);
            // This choice takes its text from the EDIT_CALLSIGNS key.
            EditCallsignOverridesChoice.Text= Language.GetNLSText(Language.STRING_KEYS.EDIT_CALLSIGNS);
            // Each Edit…Choice option selects which group of text to load, and each gets its
            // caption from a matching EDIT_… key.
            EditArrivalStatesChoice.Text = Language.GetNLSText(Language.STRING_KEYS.EDIT_ARRIVAL_STATES);
            EditDepartureStatesChoice.Text = Language.GetNLSText(Language.STRING_KEYS.EDIT_DEPARTURE_STATES);
            EditHeadingsChoice.Text = Language.GetNLSText(Language.STRING_KEYS.EDIT_COLUMN_HEADINGS);
            LoadTextButton.Text = Language.GetNLSText(Language.STRING_KEYS.LOAD_TEXT);
            LoadDefaultTextButton.Text = Language.GetNLSText(Language.STRING_KEYS.LOAD_DEFAULT_TEXT);

            // The 'Filter' group
            FilterGroup.Text = Language.GetNLSText(Language.STRING_KEYS.FILTER_GROUP);
            // Only the filter group's caption and this one label are set here;
            // hideDuplicatesControl, set earlier, supplies the checkbox wording.
            DuplicateFlightsLabel.Text = Language.GetNLSText(Language.STRING_KEYS.DUPLICATE_FLIGHTS);

            DisplayModeGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Display_Mode_Text);
            // Each of the three display-mode buttons has its own key; PREDICTION_MODE follows a
            // different naming style from the other two.
            SummaryModeButton.Text = Language.GetNLSText(Language.STRING_KEYS.Summary_Choice);
            HistoricalModeButton.Text = Language.GetNLSText(Language.STRING_KEYS.Historical_Choice);
            PredictionModeButton.Text = Language.GetNLSText(Language.STRING_KEYS.PREDICTION_MODE);

            SwitchOnShadowControl.Text = Language.GetNLSText(Language.STRING_KEYS.Shadows_On);
            // The restart notice is formatted with the simulator name, like the other
            // simulator-specific labels.
            RestartFSLabel.Text = Language.GetNLSText(Language.STRING_KEYS.RESTART_FS, simulatorStringArray);

            STBOperatedAircraft.Text = Language.GetNLSText(Language.STRING_KEYS.STB_OPERATED_AIRCRAFT);

            // Set this 'modified' label in the various tabs
            String unsavedString = Language.GetNLSText(Language.STRING_KEYS.UNSAVED_SETTINGS);
            UnsavedValuesLabel1.Text = unsavedString;
            UnsavedValuesLabel2.Text = unsavedString;
            UnsavedValuesLabel4.Text = unsavedString;
            UnsavedValuesLabel5.Text = unsavedString;
            UnsavedValuesLabel6.Text = unsavedString;
            UnsavedValuesLabel7.Text = unsavedString;
            UnsavedValuesLabel8.Text = unsavedString;
            UnsavedValuesLabel9.Text = unsavedString;
        }
    }
}
