/*
 * Holds the state and controls of a tabbed Windows Forms settings window for the board. Its
 * private state records the StbSettings object being edited, the pending TB_ACTION_REQUIRED value,
 * the chosen text table, the chosen grid row and a three-dimensional array of translation strings.
 * The control fields make up tab pages for control, data interpretation, colours, fonts, columns,
 * logos, objects, commands, deployment and statistics. Some controls are public, so outside code
 * can write version numbers and counts straight into them. Read-only properties return the form's
 * change flags to the code that opened it, without letting that code set them.
 */
#region

using System.Windows;
using System.Windows.Forms;
using ExternalSharing;

#endregion

namespace STB.Board {
    public sealed partial class SettingsNotebook : Form {
        #region State variables

        /// <summary>
        /// The StbSettings instance the form works on. The declaration gives no initial value, so
        /// like any reference field it is null until assigned, and code that reads it earlier must
        /// allow for null.
        /// </summary>
        private StbSettings _settings;
        /// <summary>
        /// Starts at NO_ACTION, so a newly created form records no reconnect requirement until
        /// another TB_ACTION_REQUIRED value is assigned.
        /// </summary>
        private TB_ACTION_REQUIRED _reconnectState = TB_ACTION_REQUIRED.NO_ACTION;

        /// <summary>
        /// Starts at NO_VALUE, so until a table is chosen nothing is treated as selected.
        /// </summary>
        private TEXT_TABLES _selectedTextTable = TEXT_TABLES.NO_VALUE;
        /// <summary>
        /// Three-dimensional string array with no bounds fixed here. It starts null, and its three
        /// sizes come only from the array later assigned to it, so reads should check for null and
        /// use GetLength(0), GetLength(1) and GetLength(2) rather than assume sizes.
        /// </summary>
        private string[,,] _liveStateTranslationsDatabase;
        /// <summary>
        /// -1 is below the first zero-based DataGridView row index, so it cannot be mistaken for a
        /// real row and stands for no row yet. If it is used directly as a row index it is out of
        /// range, so it must be tested before indexing.
        /// </summary>
        private int _selectedRow = -1;

        #endregion

        #region Fields

        private Button SettingsOKButton;
        /// <summary>
        /// A single FontDialog field rather than one per font setting. Any button that opens it
        /// reuses this instance, so the last chosen font stays in it until it is overwritten.
        /// </summary>
        private FontDialog aFontDialogue;
        private Button SettingsCancelButton;
        private Button SettingsLoadButton;
        private Button SettingsSaveButton;
        private Button SettingsResetButton;
        /// <summary>
        /// One shared ColorDialog field. As with the font dialog, a colour picked for one setting
        /// stays in the dialog until it is replaced.
        /// </summary>
        private ColorDialog aColourDialogue;
        /// <summary>
        /// The only OpenFileDialog field, so every file choice the form makes goes through this one
        /// instance.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        private TabPage StatisticsTab;
        private GroupBox SoftwareLevelsGroup;
        private Label MyTrafficBoardVersionLabel;
        private Label SimVersionLabel;
        /// <summary>
        /// These version text boxes are public, unlike most controls here, so code outside the form
        /// can fill them in directly.
        /// </summary>
        public TextBox MTBVersion;
        public TextBox FSServerVersion;
        public TextBox FSClientVersion;
        private Label FSClientVersionLabel;
        private GroupBox AirportStatsGroup;
        private Label CacheDeletionsLabel;
        /// <summary>
        /// Statistics appear in public RichTextBox controls so outside code can write cache and
        /// airport counts into them. They hold text, so numbers must be turned into strings before
        /// they are shown.
        /// </summary>
        public RichTextBox CacheDeletionsCount;
        private Label CacheMissesLabel;
        public RichTextBox CacheMissCount;
        private Label AirportCountLabel;
        private Label CacheHitsLabel;
        public RichTextBox AirportCount;
        public RichTextBox CacheHitCount;
        private GroupBox AircraftStatsGroup;
        private Label FSAICountLabel;
        private Label MTBFlightCountLabel;
        public RichTextBox FSAICount;
        public RichTextBox STBFlightCount;
        private TabPage CommandsTab;
        /// <summary>
        /// Each settings tab repeats an unsaved-values label and picture and a reconnect-state
        /// label and picture. The numeric suffix, such as 1, 5 or 20, only keeps the names apart
        /// from tab to tab.
        /// </summary>
        private Label UnsavedValuesLabel5;
        private PictureBox UnsavedValuesLogo5;
        private Label ReconnectStateLabel5;
        private PictureBox ReconnectStateLogo5;
        private GroupBox ChaseAIGroup;
        private Label ChaseInitialDistanceLabel;
        private Label ChaseAltitudeOffsetLabel;
        private RichTextBox ChaseInitialDistance;
        private RichTextBox ChaseAltitudeOffsetControl;
        private RichTextBox ChaseInitialBearing;
        private Label ChaseInitialBearingLabel;
        private TabPage DataInterpretationTab;
        private Label UnsavedValuesLabel2;
        private PictureBox UnsavedValuesLogo2;
        private Label ReconnectStateLabel2;
        private PictureBox ReconnectStateLogo2;
        private GroupBox DeparturesGroup;
        private Label MinutesLabel6;
        private CheckBox HideDepartedDeparturesControl;
        private RichTextBox RemainsInViewPeriodControl;
        private GroupBox ArrivalsGroup;
        private Label MinutesLabel3;
        private RichTextBox ArrivalScheduleOffsetControl;
        private Label BaggageReclaimPeriodLabel;
        private RichTextBox BaggageReclaimPeriodControl;
        private Label ArrivalScheduleOffsetLabel;
        private RichTextBox TerminatedArrivalPeriodControl;
        private Label TerminatedArrivalPeriodLabel;
        private TabPage LogosTab;
        private Label UnsavedValuesLabel6;
        private PictureBox UnsavedValuesLogo6;
        private Label ReconnectStateLabel6;
        private PictureBox ReconnectStateLogo6;
        private GroupBox AirlineLogosGroup;
        private Label AirlineLogoWidthLabel;
        private RichTextBox AirlineLogoWidthControl;
        private RichTextBox AirlineLogoHeightControl;
        private Label AirlineLogoHeightLabel;
        private Label PixelsLabel2;
        private Label PixelsLabel;
        private Label UserLogosPathLabel;
        private RichTextBox UserLogosPathControl;
        private Button UserLogosPathButton;
        private TabPage ObjectsTab;
        /// <summary>
        /// Radio buttons for editing departure-state, arrival-state, heading, airport, aircraft and
        /// airline text. A callsign-override choice of the same kind is declared further down.
        /// </summary>
        private RadioButton EditDepartureStatesChoice;
        private RadioButton EditArrivalStatesChoice;
        private RadioButton EditHeadingsChoice;
        private RadioButton EditAirportChoice;
        private RadioButton EditAircraftChoice;
        private RadioButton EditAirlinesChoice;
        /// <summary>
        /// The only DataGridView the form declares, so _selectedRow can only be an index into this
        /// grid.
        /// </summary>
        private DataGridView TextGrid;
        private Label UnsavedValuesLabel8;
        private PictureBox UnsavedValuesLogo8;
        private Label ReconnectStateLabel8;
        private PictureBox ReconnectStateLogo8;
        private TabPage ColoursTab;
        private Label UnsavedValuesLabel4;
        private PictureBox UnsavedValuesLogo4;
        private Label ReconnectStateLabel4;
        private PictureBox ReconnectStateLogo4;
        private Label ControlsBackColourLabel;
        /// <summary>
        /// Each colour setting pairs a PictureBox sample with a Button. The Row1, Row2, board and
        /// controls back colours all follow this pattern.
        /// </summary>
        private PictureBox ControlsBackColourSample;
        private Button ControlsBackColourButton;
        private Label BoardBackColourLabel;
        private Button BoardBackColorButton;
        private PictureBox BoardBackColourSample;
        private Label Row2BackColourLabel;
        private Label Row1BackColourLabel;
        private Button Row2BackColourButton;
        private PictureBox Row2BackColourSample;
        private Button Row1BackColourButton;
        private PictureBox Row1BackColourSample;
        private TabPage ColumnsTab;
        private Label UnsavedValuesLabel7;
        private PictureBox UnsavedValuesLogo7;
        private Label ReconnectStateLabel7;
        private PictureBox ReconnectStateLogo7;
        /// <summary>
        /// Column check boxes come in three prefixed sets: ShowDep, ShowArr and ShowAll. The
        /// ShowAll set splits some columns into Dep and Arr variants, such as gate, runway,
        /// distance, airport codes, airport name and state description.
        /// </summary>
        private CheckBox ShowDepAircraftRegCtrl;
        private CheckBox ShowDepAircraftTypeCtrl;
        private CheckBox ShowDepAircraftTitleCtrl;
        private CheckBox ShowDepAirportNameCtrl;
        private CheckBox ShowDepAirportCodesCtrl;
        private CheckBox ShowDepFsIdCtrl;
        private CheckBox ShowDepFsStateCtrl;
        private GroupBox ArrivalsColumns;
        private CheckBox ShowDepFlightNumCtrl;
        private CheckBox ShowDepStateDescCtrl;
        private CheckBox ShowDepHeadingCtrl;
        private CheckBox ShowDepGateCtrl;
        private CheckBox ShowDepAltCtrl;
        private CheckBox ShowDepRunwayCtrl;
        private CheckBox ShowDepSpeedCtrl;
        private CheckBox ShowDepFlightTypeCtrl;
        private CheckBox ShowDepDistCtrl;
        private CheckBox ShowDepAirlineNameCtrl;
        private CheckBox ShowDepCallSignCtrl;
        private CheckBox ShowDepLogoCtrl;
        private TabPage ControlTab;
        private Label LanguageControlLabel;
        private ComboBox LanguageControl;
        private Label UnsavedValuesLabel1;
        private PictureBox UnsavedValuesLogo1;
        private Label ReconnectStateLabel1;
        private PictureBox ReconnectStateLogo1;
        private GroupBox WindowsBehaviourGroup;
        private CheckBox AutoConnectControl;
        private CheckBox AutoFollowAirportControl;
        private CheckBox AlwaysOnTopControl;
        private CheckBox ScrollBarsControl;
        private GroupBox FSKeystrokeForwardingGroup;
        private RichTextBox FSPreviousKeyControl;
        private Label FSPreviousKeyLabel;
        private RichTextBox FSNextKeyControl;
        private Label FSDeparturesKeyLabel;
        private Label FSNextKeyLabel;
        private RichTextBox FSDeparturesKeyControl;
        private RichTextBox FSArrivalsKeyControl;
        private Label FSArrivalsKeyLabel;
        private TabControl SettingsControl;
        private Button LoadDefaultTextButton;
        private Button LoadTextButton;
        private TextBox FilterControl;
        private RadioButton FilterColumn1;
        private RadioButton FilterColumn2;
        private GroupBox FilterGroup;
        private Label TextLoadingLabel;
        private CheckBox hideDuplicatesControl;
        /// <summary>
        /// Public, like the other count boxes, so a duplicate-flight figure can be written into it
        /// from outside the form. The hideDuplicatesControl check box sits just above it.
        /// </summary>
        public RichTextBox DuplicateFlightsControl;
        private Label DuplicateFlightsLabel;
        private GroupBox DisplayModeGroup;
        /// <summary>
        /// Summary and Historical radio buttons, together with PredictionModeButton declared
        /// further down, are the display-mode controls. The predictionChanged property reports a
        /// display-mode flag.
        /// </summary>
        private RadioButton SummaryModeButton;
        private RadioButton HistoricalModeButton;
        private RadioButton EditCallsignOverridesChoice;
        private RichTextBox RemoveDeparturesPeriodControl;
        private Label RemoveDeparturesPeriodLabel;
        private CheckBox FoldToUpperControl;
        private GroupBox ApproachControlGroup;
        private CheckBox RecoverStuckAircraftControl;
        private CheckBox RecoverTaxiInKillControl;
        private CheckBox ApproachSeparationControl;
        private Label WarpDecisionPointLabel;
        private RichTextBox WarpDecisionPointControl;
        private Label MinimumSeparationLabel;
        private RichTextBox MinimumSeparationControl;
        private TabPage DeploymentTab;
        private Label IANotInstalledLabel;
        private Button IARemoveButton;
        private Button IADeployButton;
        private GroupBox InvisibleAircraftGroup;
        private Label IAInstalledLabel;
        private GroupBox STBServerGroup;
        private Button SSDeployButton;
        private Label SSInstalledLabel;
        private Button SSRemoveButton;
        private Label SSNotInstalledLabel;
        private CheckBox SwitchOnShadowControl;
        private Label UnsavedValuesLabel9;
        private PictureBox UnsavedValuesLogo9;
        private Label ReconnectStateLabel9;
        private PictureBox ReconnectStateLogo9;
        private PictureBox IANoFSIcon;
        private RichTextBox IANoFSLabel;
        private Label RestartFSLabel;
        private PictureBox RestartFSIcon;
        private Button InstallCRunTimeControl;
        /// <summary>
        /// Another public RichTextBox, so the count of aircraft operated by the board's own code
        /// can be written from outside, the same way as the flight and AI counts.
        /// </summary>
        public RichTextBox STBOperatedAircraftControl;
        private Label STBOperatedAircraft;
        private RadioButton PredictionModeButton;
        private CheckBox UseSTBServerDeleteAIControl;
        private GroupBox STBServerCommandsGroup;
        private GroupBox FollowAIGroup;
        private Label FollowAIInitialDistanceLabel;
        private RichTextBox FollowAIInitialDistanceControl;
        private RichTextBox SSNoFSLabel;
        private PictureBox SSNoFSIcon;
        private RichTextBox noUT2Label;
        private PictureBox noUT2Warning;
        private GroupBox ut2Statistics;
        private Label ut2CallbacksLabel;
        /// <summary>
        /// UT2 statistics use public TextBox controls rather than RichTextBox. Callers write plain
        /// strings here for the callback count, the last callback, dropped packets and, further
        /// down, server state.
        /// </summary>
        public TextBox ut2Callbacks;
        private Label u2LastCallbackLabel;
        public TextBox ut2LastCallback;
        private Label Ut2DroppedPacketsLabel;
        public TextBox ut2DroppedPackets;
        private GroupBox ut2InterpretationGroup;
        private Label StbUt2ServerStateLabel;
        public TextBox ut2StateControl;
        private CheckBox ShowDepUt2IdCtrl;
        private CheckBox HideIncompleteFlightsControl;
        private CheckBox hideNISAircraftControl;
        private RichTextBox NotInServicePeriodControl;
        private Label NotInServicePeriodLabel;
        private Label MinutesLabel10;
        private Label AirportMovementThresholdLabel;
        private RichTextBox RemoveDelayedFlightControl;
        private Label RemoveDelayedFlightLabel;
        private RichTextBox DelayClosedFlightControl;
        private Label DelayClosedFlightLabel;
        private Label PredictionPeriodLabel;
        private ComboBox PredictionPeriodControl;
        private GroupBox AirportsGroup;
        private CheckBox AirportRealityBubbleControl;
        private CheckBox ShowTodaysDataOnly;
        private Label AirportMovementDisplayLabel;
        private RichTextBox AirportMovementThresholdControl;
        private GroupBox ut2Group;
        private CheckBox EnableUT2Support;
        private Label StbDsPortLabel;
        private RichTextBox StbDsPortControl;
        private Label SimHostnameLabel;
        private RichTextBox SimHostNameCtrl;
        private Label ut2StbPortLabel;
        private RichTextBox ut2XmitPortControl;
        private Label ut2StartKeyLabel;
        private RichTextBox ut2HotKeyControl;
        private CheckBox HonourIfrSliders;
        private CheckBox HonourVfrSliders;
        private GroupBox CommonGroup;
        private Label label1;
        private GroupBox stbdsGroup;
        private CheckBox CC_EnableControl;
        private GroupBox CC_Group;
        /// <summary>
        /// Each status colour row has a TextBox sample, a fill button and a text button: boarding,
        /// delayed, arrived, departed and cancelled.
        /// </summary>
        private Button CC_BoardingFillButton;
        private Button CC_BoardingTextButton;
        private TextBox CC_BoardingSample;
        private Label CC_BoardingLabel;
        private Label CC_DelayedLabel;
        private TextBox CC_DelayedSample;
        private Button CC_DelayedFillButton;
        private Button CC_DelayedTextButton;
        private Label CC_ArrivedLabel;
        private TextBox CC_ArrivedSample;
        private Button CC_ArrivedFillButton;
        private Button CC_ArrivedTextButton;
        private Label CC_DepartedLabel;
        private TextBox CC_DepartedSample;
        private Button CC_DepartedFillButton;
        private Button CC_DepartedTextButton;
        private Label CC_CancelledLabel;
        private TextBox CC_CancelledSample;
        private Button CC_CancelledFillButton;
        private Button CC_CancelledTextButton;
        private GroupBox groupBox3;
        private GroupBox AlternateColourGroup;
        private RadioButton CAC_Airport;
        private RadioButton CAC_Off;
        private RadioButton CAC_Remark;
        private RadioButton CAC_Code;
        private RadioButton CAC_Schedule;
        private Button CAC_ColourButton;
        /// <summary>
        /// CAC_Colour and CAC_ColourButton follow the same sample-and-button pattern as the other
        /// colours. The CAC radio buttons above it choose between off, airport, remark, code and
        /// schedule.
        /// </summary>
        private PictureBox CAC_Colour;
        /// <summary>
        /// One TFill check box for each status row: cancelled, delayed, arrived, departed and
        /// boarding. The names match the CC_ sample and button groups above.
        /// </summary>
        private CheckBox CC_CancelledTFill;
        private CheckBox CC_DelayedTFill;
        private CheckBox CC_ArrivedTFill;
        private CheckBox CC_DepartedTFill;
        private CheckBox CC_BoardingTFill;
        private RichTextBox DistancePrecisionControl;
        private Label DistancePrecisionLabel;
        private GroupBox UserAircraftGroup;
        private CheckBox AutoDock;
        private RadioButton SeatBeltFinalCall;
        private RadioButton AvionicsFinalCall;
        private GroupBox FinalCallEventGroup;
        private CheckBox ShowArrFlightNumCtrl;
        private CheckBox ShowArrHeadingCtrl;
        private CheckBox ShowArrAltCtrl;
        private CheckBox ShowArrSpeedCtrl;
        private CheckBox ShowArrDistCtrl;
        private CheckBox ShowArrRunwayCtrl;
        private CheckBox ShowArrGateCtrl;
        private CheckBox ShowArrStateDescCtrl;
        private CheckBox ShowArrFlightTypeCtrl;
        private CheckBox ShowArrAirportCodesCtrl;
        private CheckBox ShowArrAirportNameCtrl;
        private CheckBox ShowArrAircraftTypeCtrl;
        private CheckBox ShowArrUt2IdCtrl;
        private CheckBox ShowArrFsStateCtrl;
        private CheckBox ShowArrFsIdCtrl;
        private CheckBox ShowArrAircraftRegCtrl;
        private CheckBox ShowArrAircraftTitleCtrl;
        private CheckBox ShowArrAirlineNameCtrl;
        private CheckBox ShowArrLogoCtrl;
        private CheckBox ShowArrCallSignCtrl;
        private CheckBox ShowAllFlightNumCtrl;
        private CheckBox ShowAllFlightTypeCtrl;
        private CheckBox ShowAllDepGateCtrl;
        private CheckBox ShowAllDepStateDescCtrl;
        private GroupBox DepartureColumns;
        private GroupBox AllAirportsColumns;
        private CheckBox ShowAllLogoCtrl;
        private CheckBox ShowAllUt2IdCtrl;
        private CheckBox ShowAllCallSignCtrl;
        private CheckBox ShowAllDepAirportCodesCtrl;
        private CheckBox ShowAllAirlineNameCtrl;
        private CheckBox ShowAllAircraftRegCtrl;
        private CheckBox ShowAllFsStateCtrl;
        private CheckBox ShowAllAircraftTitleCtrl;
        private CheckBox ShowAllDepAirportNameCtrl;
        private CheckBox ShowAllDepRunwayCtrl;
        private CheckBox ShowAllFsIdCtrl;
        private CheckBox ShowAllHeadingCtrl;
        private CheckBox ShowAllAircraftTypeCtrl;
        private CheckBox ShowAllAltCtrl;
        private CheckBox ShowAllSpeedCtrl;
        private CheckBox ShowAllDepDistCtrl;
        private CheckBox ShowAllArrRunwayCtrl;
        private CheckBox ShowAllArrGateCtrl;
        private CheckBox ShowAllArrAirportCodesCtrl;
        private CheckBox ShowAllArrAirportNameCtrl;
        private CheckBox ShowAllArrStateDescCtrl;
        private CheckBox ShowAllArrDistCtrl;
        private Label ExtendFinalCallLabel;
        private RichTextBox ExtendFinalCallCtrl;
        private PictureBox FlightsHeadingBackColorSample;
        private Button FlightsHeadingBackColorButton;
        private Label FlightsHeadingBackColorLabel;
        private TabPage FontsTab;
        private Label UnsavedValuesLabel20;
        private PictureBox UnsavedValuesLogo20;
        private Label ReconnectStateLabel20;
        private PictureBox ReconnectStateLogo20;
        private Label BoardHeadingTextControlLabel;
        private Label RowTextControlLabel;
        private Button RowTextFontButton;
        private Button RadioAndIndicatorsFontButton;
        private Label RadioAndIndicatorsLabel;
        /// <summary>
        /// Most font settings pair a RichTextBox with a Button. The board heading, column heading
        /// and row text also get a colour sample and button pair.
        /// </summary>
        private RichTextBox RadioAndIndicatorsFontControl;
        private Label ColumnHeadingTextControlLabel;
        private RichTextBox FSDateFontCtrl;
        private Button ColumnHeadingFontButton;
        private RichTextBox AirportFontControl;
        private Button FSDateFontButton;
        private Label FSDateFontLabel;
        private RichTextBox RowTextFontControl;
        private Button AirportFontButton;
        private RichTextBox ColumnHeadingFontControl;
        private Label AirportFontLabel;
        private RichTextBox BoardHeadingFontControl;
        private Button BoardHeadingFontButton;
        private Label AirportSampleLabel;
        private RichTextBox AirportSampleCtrl;
        private Label label5;
        private Button MsgBoxFontButton;
        private RichTextBox MsgBoxFontCtrl;
        private Label label4;
        private Button FSTimeFontButton;
        private RichTextBox FSTimeFontCtrl;
        private Label ColumnHeadingTextControlLabel1;
        private Label BoardHeadingTextControlLabel1;
        private PictureBox ColumnHeadingColourSample;
        private Button ColumnHeadingColourButton;
        private Button RowTextColourButton;
        private PictureBox RowTextColourSample;
        private PictureBox BoardHeadingColourSample;
        private Button BoardHeadingColourButton;
        private Label RowTextControlLabel1;
        private CheckBox AutoLayoutCtrl;
        private GroupBox AirportLogosGroup;
        private Label AirportLogoWidthLabel;
        private RichTextBox AirportLogoWidthControl;
        private RichTextBox AirportLogoHeightControl;
        private Label AirportLogoHeightLabel;
        private Label PixelsLabel4;
        private Label PixelsLabel3;
        private Button LoadSimConnectCfgButton;
        /// <summary>
        /// Radio buttons for choosing an AI logo source, with noAiLogosCtrl as the option for none.
        /// aiPackageGroup is the group box declared beside them.
        /// </summary>
        private RadioButton myTrafficXLogoCtrl;
        private GroupBox aiPackageGroup;
        private RadioButton ut2AiLogosCtrl;
        private RadioButton trafficXLogosCtrl;
        private RadioButton woaiLogosCtrl;
        private RadioButton orbxLogosCtrl;
        private RadioButton noAiLogosCtrl;
        private RadioButton mtxUt2LogosCtrl;
        private CheckBox disposeSimConnect;
        private GroupBox departureFlapsGroup;
        private Label DepartureFlapsLabel;
        private RichTextBox DepartureFlapsCtrl;
        private GroupBox groupBox1;
        private Label ClientComputerName;
        private CheckBox DefaultNonBglDepTimesCtrl;
        private CheckBox DefaultNonBglArrTimesCtrl;
        private RadioButton trafficGlobalLogosCtrl;
        #endregion

        #region Properties

        /// <summary>
        /// Returns the display-mode-changed flag, so callers read that flag under this property
        /// name.
        /// </summary>
        public bool predictionChanged {
            get { return _displayModeChanged; }
        }

        /// <summary>
        /// A read-only view of the restart flag. The form can raise it, but the caller cannot clear
        /// it through this property.
        /// </summary>
        public bool restartStb {
            get { return _restartStb; }
        }

        /// <summary>
        /// Exposes the committed flag with no setter, so only the form itself can change it.
        /// </summary>
        public bool ChangesCommitted {
            get { return _changesCommitted; }
        }

        /// <summary>
        /// Each text-table flag is its own property, and nothing here combines them. A caller that
        /// needs to know whether any table changed must test each one.
        /// </summary>
        public bool AircraftDataHasChanged {
            get { return _aircraftDataHasChanged; }
        }

        public bool AirlinesDataHasChanged {
            get { return _airlinesDataHasChanged; }
        }

        /// <summary>
        /// Returns the heading-data flag. Callers must use the property name exactly as declared.
        /// </summary>
        public bool HeadersDataHasChagned {
            get { return _headingDataHasChanged; }
        }

        public bool ArrivalDataHasChanged {
            get { return _arrivalDataHasChanged; }
        }

        public bool DepartureDataHasChanged {
            get { return _departureDataHasChanged; }
        }

        /// <summary>
        /// The last of the change flags. Like the others, it is a plain getter with no side
        /// effects, so reading it any number of times leaves the form unchanged.
        /// </summary>
        public bool CallsignOverridesHasChanged {
            get { return _callsignOverridesHasChanged; }
        }

        #endregion
    }
}
