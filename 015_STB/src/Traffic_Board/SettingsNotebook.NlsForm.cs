/*
 * Fills the settings notebook's captions, labels, tab headers, radio and check box texts and
 * tooltips with text looked up by key from the shared language component. ApplyNLSToForm first
 * clears the form's tooltip component and resets its timing. It then rebuilds tooltips and hands
 * the deployment, data interpretation, board control and presentation tabs to their own methods.
 * Finally it sets the remaining controls itself. Two one-element arrays, holding the simulator
 * name and the application product name, are built once and passed as arguments to keys whose text
 * names one of them.
 */
#region Using Directives
using System;
using System.Windows.Forms;

using FSSimConnectUserClient;

using STB.Interfaces;

using Threading = System.Threading;

using Simulator = STB.SharedComponents.FlightSimulator;
using Language = STB.SharedComponents.Language;
using LanguageStrings = STB.SharedComponents.Language.STRING_KEYS;
using Config = STB.SharedComponents.Configuration;
using DataConfig = STB.SharedComponents.DataPersistence.Configuration;
using StbExe = STB.SharedComponents.ExternalResources.StbExeConfiguration;

using TrafficBoard;

#endregion

namespace Traffic_Board
{
	/// <summary>
	/// This class manages the Settings Notebook.
	/// </summary>
	public sealed partial class SettingsNotebook : Form
	{
		/// <summary>
		/// Call this method to set appropriate language for all form visible components.
		/// </summary>
		public void ApplyNLSToForm()
		{
			// Clears every tooltip attached through _settingsTips, so a repeated call leaves none
			// in the previous language. It must run before CreateToolTips and the SetToolTip calls
			// further down, or the tooltips they add would be wiped.
			_settingsTips.RemoveAll();
			// In WinForms, setting AutomaticDelay also derives the other delays from it. With 750
			// ms, InitialDelay becomes 750 ms, AutoPopDelay 7500 ms (ten times) and ReshowDelay
			// 150 ms (one fifth).
			_settingsTips.AutomaticDelay = 750;

			// The tooltip rebuild and the per-tab helpers run after the reset above. Any tooltip
			// they attach therefore survives this call.
			CreateToolTips();
			ApplyNlsToDeploymentTab();
			ApplyNlsToDataInterpretationTab();
			ApplyNlsToBoardControlTab();
			ApplyNlsToPresentationTab();

			// A single-element array, reused below as the argument list for every text that names
			// the simulator.
			string[] simName = new string[] { Simulator.GetSimulatorName() };

			// The software levels group carries three labels: the simulator server, the simulator
			// client and this application.
			SoftwareLevelsGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_SOFTWARE_LEVELS_GROUP_CAPTION);
			// This caption does not come from the language tables; it uses a fixed English
			// pattern. The cast passes the array itself as the format argument list, so {0}
			// receives the simulator name: "Sim" gives "Sim Server Version".
			SimVersionLabel.Text = string.Format("{0} Server Version", (object[])simName);
			// Unlike the plain lookups, this overload also receives simName so the localized text
			// can include the simulator name.
			FSClientVersionLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_FS_CLIENT_VERSION_LABEL_CAPTION, simName);
			// Application.ProductName reads the entry assembly's product attribute. The array is
			// reused for the flight-count label on the statistics tab.
			string[] values = new string[] { Application.ProductName };
			MyTrafficBoardVersionLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_TRAFFIC_BOARD_VERSION_LABEL_CAPTION, values);

			// Captions for the arrival and departure retention settings. Each period field is
			// paired with one of the minute labels set further down.
			HideDepartedDeparturesControl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_HIDE_DEPARTED_DEPS_LABEL_CAPTION);
			TerminatedArrivalPeriodLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_REMOVE_ARR_PERIOD_LABEL_CAPTION);
			BaggageReclaimPeriodLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_BAGGAGE_RECLAIM_PERIOD_LABEL_CAPTION);
			RemoveDeparturesPeriodLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_REMOVE_DEPS_PERIOD_LABEL_CAPTION);

			// Captions for the arrival schedule offset and the delay applied to closed flights.
			ArrivalScheduleOffsetLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_EXTRA_TIME_ON_ARR_LABEL_CAPTION);
			DelayClosedFlightLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_DELAY_CLOSED_FLIGHT_LABEL_CAPTION);

			UseSTBServerDeleteAIControl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_USE_STBSERVER_DELETEAI_CAPTION);

			// Captions for the chase-plane start values: initial distance, bearing and altitude
			// offset.
			ChaseInitialDistanceLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_CHASE_INITIAL_DISTANCE_LABEL_CAPTION);
			ChaseInitialBearingLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_CHASE_INITIAL_BEARING_LABEL_CAPTION);
			ChaseAltitudeOffsetLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_CHASE_ALT_OFFSET_LABEL_CAPTION);

			// The dialog's load, save-as, reset, OK and cancel buttons, each given its own key.
			SettingsLoadButton.Text = Language.GetNLSText(LanguageStrings.SETTINGS_LOAD_X_BUTTON_CAPTION);
			SettingsSaveButton.Text = Language.GetNLSText(LanguageStrings.SETTINGS_SAVE_AS_X_BUTTON_CAPTION);
			SettingsResetButton.Text = Language.GetNLSText(LanguageStrings.SETTINGS_RESET_X_OPTIONS_BUTTON_CAPTION);
			SettingsOKButton.Text = Language.GetNLSText(LanguageStrings.SETTINGS_OK_BUTTON_CAPTION);
			SettingsCancelButton.Text = Language.GetNLSText(LanguageStrings.SETTINGS_CANCEL_X_BUTTON_CAPTION);

			// The tab-to-key pairing follows the keys, not the control names. ControlTab shows the
			// deployment caption and CommandsTab the integration controls caption.
			ControlTab.Text = Language.GetNLSText(LanguageStrings.SETTINGS_DEPLOYMENT_TAB_CAPTION);
			DataInterpretationTab.Text = Language.GetNLSText(LanguageStrings.SETTINGS_DATA_INTERPRETATION_TAB_CAPTION);
			ColoursTab.Text = Language.GetNLSText(LanguageStrings.SETTINGS_DATA_COLOURS_TAB_CAPTION);
			CommandsTab.Text = Language.GetNLSText(LanguageStrings.SETTINGS_INTEGRATION_CTRLS_TAB_CAPTION);

			ArrivalsGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_ARRIVAL_DATA_GROUP_CAPTION);
			DeparturesGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_DEPARTURE_DATA_GROUP_CAPTION);
			// The same minutes caption is shared by three unit labels. Another unit label needs
			// its own line here.
			MinutesLabel3.Text = Language.GetNLSText(LanguageStrings.SETTINGS_MINUTES_LABEL_CAPTION);
			MinutesLabel6.Text = Language.GetNLSText(LanguageStrings.SETTINGS_MINUTES_LABEL_CAPTION);
			MinutesLabel10.Text = Language.GetNLSText(LanguageStrings.SETTINGS_MINUTES_LABEL_CAPTION);

			ChaseAIGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_CHASE_PLANE_GROUP_CAPTION);

			// The airline and airport logo groups reuse the same height, width and pixels keys.
			// Only their group captions differ.
			AirlineLogoHeightLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_HEIGHT_CAPTION);
			AirlineLogoWidthLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_WIDTH_CAPTION);
			AirlineLogosGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_SPECS_GROUP_CAPTION);
			PixelsLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_PIXELS_GROUP_CAPTION);
			PixelsLabel2.Text = Language.GetNLSText(LanguageStrings.SETTINGS_PIXELS_GROUP_CAPTION);

			AirportLogoHeightLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_HEIGHT_CAPTION);
			AirportLogoWidthLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_WIDTH_CAPTION);
			AirportLogosGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_AIRPORT_LOGO_SPECS_GROUP_CAPTION);
			PixelsLabel3.Text = Language.GetNLSText(LanguageStrings.SETTINGS_PIXELS_GROUP_CAPTION);
			PixelsLabel4.Text = Language.GetNLSText(LanguageStrings.SETTINGS_PIXELS_GROUP_CAPTION);

			UserLogosPathLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_PATH_CAPTION);
			UserLogosPathButton.Text = Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_PATH_BUTTON_CAPTION);
			// One tooltip text is attached to the path label, the browse button and the path box,
			// so hovering any of the three shows it. These calls come after RemoveAll, so they are
			// not cleared on a repeated call.
			_settingsTips.SetToolTip(UserLogosPathLabel, Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_PATH_CONTROL_TOOLTIP));
			_settingsTips.SetToolTip(UserLogosPathButton, Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_PATH_CONTROL_TOOLTIP));
			_settingsTips.SetToolTip(UserLogosPathControl, Language.GetNLSText(LanguageStrings.SETTINGS_LOGO_PATH_CONTROL_TOOLTIP));
			hideDuplicatesControl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_HIDE_DUPLICATES_CTRL_CAPTION);

			ColumnsTab.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_TAB_HEADER);

			// Check boxes on the columns tab, each labelled by its own column key. These cover
			// only the departure-side controls.
			ShowDepFlightNumCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_FLIGHT_CHKBOX);
			ShowDepFlightTypeCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_FLIGHTTYPE_CHKBOX);
			ShowDepGateCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_GATE_CHKBOX);
			ShowDepRunwayCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_RUNWAY_CHKBOX);
			ShowDepSpeedCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_GSPEED_CHKBOX);
			ShowDepAltCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_ALT_CHKBOX);
			ShowDepHeadingCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_HEADING_CHKBOX);
			ShowDepAirlineNameCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_AIRLINE_CHKBOX);
			ShowDepCallSignCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_CALLSIGN_CHKBOX);
			ShowDepLogoCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_LOGO_CHKBOX);
			ShowDepAircraftTypeCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_ACTYPE_CHKBOX);
			ShowDepAircraftTitleCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_ACTITLE_CHKBOX);
			ShowDepAircraftRegCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_ACREG_CHKBOX);
			ShowDepFsIdCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_FSID_CHKBOX);
			ShowDepFsStateCtrl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_COLUMNS_FSSTATE_CHKBOX);

			StatisticsTab.Text = Language.GetNLSText(LanguageStrings.SETTINGS_STATISTICS_TAB_HEADER);
			AircraftStatsGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_AIRCRAFT_STATS_HEADER);
			// The simulator count label takes the simulator name and the handled-flights label
			// takes the product name. The airport and cache labels below take no arguments.
			FSAICountLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_X_PLANES_IN_SIM_LABEL, simName);
			MTBFlightCountLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_X_FLIGHTS_HANDLED_LABEL, values);
			AirportStatsGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_AIRPORT_STATS_HEADER);
			AirportCountLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_X_AIRPORTS_DB_LABEL);
			CacheHitsLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_CACHE_HITS_LABEL);
			CacheMissesLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_CACHE_MISSES_LABEL);
			CacheDeletionsLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_CACHE_DELETIONS_LABEL);

			// The objects tab is captioned with a tools key. Its radio choices select which data
			// set the load buttons act on.
			ObjectsTab.Text = Language.GetNLSText(LanguageStrings.TOOLS_TAB_HEADER);
			TextLoadingLabel.Text = Language.GetNLSText(LanguageStrings.TOOLS_MANUAL_LOAD_GROUPBOX);
			EditAircraftChoice.Text = Language.GetNLSText(LanguageStrings.SETTINGS_EDIT_ACTYPES_CHOICE_CAPTION);
			EditAirlinesChoice.Text = Language.GetNLSText(LanguageStrings.SETTINGS_EDIT_AIRLINES_CHOICE_CAPTION);
			EditAirportChoice.Text = Language.GetNLSText(LanguageStrings.SETTINGS_EDIT_AIRPORTS_CHOICE_CAPTION);
			EditCallsignOverridesChoice.Text = Language.GetNLSText(LanguageStrings.SETTINGS_EDIT_CALLSIGN_CHOICE_CAPTION);
			EditArrivalStatesChoice.Text = Language.GetNLSText(LanguageStrings.SETTINGS_EDIT_ARR_STATES_CHOICE_CAPTION);
			EditDepartureStatesChoice.Text = Language.GetNLSText(LanguageStrings.SETTINGS_EDIT_DEP_STATES_CHOICE_CAPTION);
			EditHeadingsChoice.Text = Language.GetNLSText(LanguageStrings.SETTINGS_EDIT_HEADINGS_CHOICE_CAPTION);
			LoadTextButton.Text = Language.GetNLSText(LanguageStrings.TOOLS_LOAD_X_BUTTON);
			LoadDefaultTextButton.Text = Language.GetNLSText(LanguageStrings.TOOLS_LOAD_DEFAULT_X_BUTTON);

			FilterGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_FILTERING_GROUP_CAPTION);
			DuplicateFlightsLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_DUPLICATE_FLIGHTS_LABEL_CAPTION);

			// Captions for the three display-mode radio buttons: summary, historical and
			// prediction.
			DisplayModeGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_DISPLAY_GROUP_CAPTION);
			SummaryModeButton.Text = Language.GetNLSText(LanguageStrings.SETTINGS_SUMMARY_MODE_CTRL_CAPTION);
			HistoricalModeButton.Text = Language.GetNLSText(LanguageStrings.SETTINGS_HISTORICAL_MODE_CTRL_CAPTION);
			PredictionModeButton.Text = Language.GetNLSText(LanguageStrings.SETTINGS_PREDICTION_MODE_CTRL_CAPTION);

			SwitchOnShadowControl.Text = Language.GetNLSText(LanguageStrings.SETTINGS_SWITCH_ON_SHADOW_CTRL_CAPTION);

			// The restart notice names the simulator through simName, like the other
			// simulator-specific texts.
			RestartFSLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_RESTART_FS_LABEL, simName);

			FollowAIGroup.Text = Language.GetNLSText(LanguageStrings.SETTINGS_FOLLOW_PLANE_GROUP_CAPTION);
			FollowAIInitialDistanceLabel.Text = Language.GetNLSText(LanguageStrings.SETTINGS_FOLLOW_DISTANCE_LABEL_CAPTION);
			STBOperatedAircraft.Text = Language.GetNLSText(LanguageStrings.SETTINGS_STB_OPERATED_AIRCRAFT);

			// Always at the end
			String unsavedLabel = Language.GetNLSText(LanguageStrings.SETTINGS_UNSAVED_CHANGES_TEXT);
			// One lookup is shared by the eight unsaved-changes labels. A new label of this kind
			// gets no text unless it is added to this list.
			UnsavedValuesLabel1.Text = unsavedLabel;
			UnsavedValuesLabel2.Text = unsavedLabel;
			UnsavedValuesLabel4.Text = unsavedLabel;
			UnsavedValuesLabel5.Text = unsavedLabel;
			UnsavedValuesLabel6.Text = unsavedLabel;
			UnsavedValuesLabel7.Text = unsavedLabel;
			UnsavedValuesLabel8.Text = unsavedLabel;
			UnsavedValuesLabel9.Text = unsavedLabel;
		}
	}
}
