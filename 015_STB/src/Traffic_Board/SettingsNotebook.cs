/*
 * Declares the state and controls of a settings dialog derived from Form. It holds a StbSettings
 * reference, in-memory collections for aircraft, airlines, headings, arrival and departure state
 * texts and callsign overrides, each kept alongside a DataTable, plus one change flag for each of
 * those six lists. It also declares a large set of WinForms controls spread over several tab
 * pages. Callers learn what happened in the dialog only through the read-only bool properties at
 * the end, and each of these returns one private field unchanged. The aliases for Airline and
 * Aircraft make those names resolve to the FSObjects types, because a using alias is chosen ahead
 * of types imported by the using-namespace directives.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DRALETO_AlternateColour;
using FSInterface;
using FSUIPC;
using FS_DLL;
using DRALETO_TraceLogFile;
using were_remove_conditionals_as_they_are_glitchy;
using FsTrafficBoard.Properties;
using FSObjects;
using Wizard;
using STB.SharedComponents;
using Airline = FSObjects.Airline;
using Aircraft = FSObjects.Aircraft;

namespace Traffic_Board
{
    /// <summary>
    /// This form gathers all the STB program settings and displays them to the user for creation and/or customisation.
    /// The three main types of settings are basic program settings (e.g of display elements like colours, fonts, visibilities etc.),
    /// object database definitions (Aircraft, Airlines, and Callsign Overrides) and text translations (Arrival/Departure States and
    /// Headings/Compass direction names).
    /// </summary>
    public sealed partial class SettingsNotebook : Form
    {
        /// <summary>
        /// _settings holds a StbSettings reference and is null until assigned, so any member access
        /// through it needs it set first.
        /// </summary>
        private StbSettings _settings;
        /// <summary>
        /// _changesCommitted is what ChangesCommitted returns; like every bool field here it starts
        /// false, so a caller that reads it before anything writes it sees false.
        /// </summary>
        private bool _changesCommitted;
        /// <summary>
        /// _displayModeChanged backs predictionChanged rather than a property of its own name, so
        /// whatever is written to this field is what the caller sees through predictionChanged.
        /// </summary>
        private bool _displayModeChanged;
        /// <summary>
        /// An enum-typed field starts at the member whose value is zero until it is assigned, and
        /// the same holds for _selectedTextTable below.
        /// </summary>
        private TB_ACTION_REQUIRED _reconnectState;
        /// <summary>
        /// _supressEvents has no property, so nothing outside the class can read or set it.
        /// </summary>
        private bool _supressEvents;
        /// <summary>
        /// _unsavedValuesOnEntry is another private bool with no accessor; it starts false.
        /// </summary>
        private bool _unsavedValuesOnEntry;
        private TEXT_TABLES _selectedTextTable;
        /// <summary>
        /// Aircraft here is FSObjects.Aircraft through the alias at the top, so
        /// ConfigurationDatabase is that type's nested type and not one from the other imported
        /// namespaces.
        /// </summary>
        private Aircraft.ConfigurationDatabase _liveAircraftDatabase;
        private DataTable _aircraftDataTable;
        /// <summary>
        /// Airline.CONFIGURATION_DATA resolves through the FSObjects alias; the Dictionary indexer
        /// throws KeyNotFoundException for a missing key, so lookups by airline key need
        /// ContainsKey or TryGetValue first.
        /// </summary>
        private Dictionary<string, Airline.CONFIGURATION_DATA> _liveAirlinesDatabase;
        private DataTable _airlinesDataTable;
        /// <summary>
        /// Hashtable is untyped: keys and values come back as object and need casts, and its
        /// indexer returns null rather than throwing when a key is missing.
        /// </summary>
        private Hashtable _liveHeadingsDatabase;
        private DataTable _headingsDataTable;
        /// <summary>
        /// A three-dimensional string array, so every element access takes three indices, each
        /// bounded by GetLength of its dimension; an index outside any bound throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string[,,] _liveStateTranslationsDatabase;
        private DataTable _arrivalStatesDataTable;
        private DataTable _departureStatesDataTable;
        /// <summary>
        /// A string-to-string Dictionary; Add with a key already present throws ArgumentException,
        /// while assigning through the indexer replaces the old value.
        /// </summary>
        private Dictionary<string, string> _liveCallsignOverridesDatabase;
        private DataTable _callsignOverridesTable;
        /// <summary>
        /// _selectedDataTable is a reference, so when it is assigned one of the other DataTable
        /// fields, edits made through it change that same table rather than a copy.
        /// </summary>
        private DataTable _selectedDataTable;
        /// <summary>
        /// These six flags each back one public property below: AircraftDataHasChanged,
        /// AirlinesDataHasChanged, HeadersDataHasChagned, ArrivalDataHasChanged,
        /// DepartureDataHasChanged and CallsignOverridesHasChanged; all start false.
        /// </summary>
        private bool _aircraftDataHasChanged;
        private bool _airlinesDataHasChanged;
        private bool _headingDataHasChanged;
        private bool _arrivalDataHasChanged;
        private bool _departureDataHasChanged;
        private bool _callsignOverridesHasChanged;
        /// <summary>
        /// _ut2Updated has no public accessor, unlike the six change flags above it.
        /// </summary>
        private bool _ut2Updated;
        /// <summary>
        /// _selectedRow defaults to 0, which is also the index of the first row in a DataGridView,
        /// so the value alone does not tell an untouched field from a chosen first row.
        /// </summary>
        private int _selectedRow;
        /// <summary>
        /// Typed by interface, so any implementation of IDeployableObjects can be held here; it is
        /// null until assigned.
        /// </summary>
        private IDeployableObjects _stbSimPluginDeployer;
        /// <summary>
        /// _restartStb is returned unchanged by restartStb.
        /// </summary>
        private bool _restartStb;

        /// <summary>
        /// An IContainer collects components added to it so that one Dispose call on the container
        /// disposes all of them together.
        /// </summary>
        private IContainer components;
        private Button SettingsOKButton;
        /// <summary>
        /// This is the only FontDialog field; its Font property keeps the last selection between
        /// ShowDialog calls on the same instance, so a use that should start from a particular font
        /// must set Font before showing it.
        /// </summary>
        private FontDialog aFontDialogue;
        private Button SettingsCancelButton;
        private Button SettingsLoadButton;
        private Button SettingsSaveButton;
        private Button SettingsResetButton;
        /// <summary>
        /// This is the only ColorDialog field; its Color property keeps the last choice between
        /// ShowDialog calls on the same instance, so a use that should start from a given colour
        /// has to set Color first.
        /// </summary>
        private ColorDialog aColourDialogue;
        /// <summary>
        /// ShowDialog on an OpenFileDialog returns DialogResult.OK only when the user confirms a
        /// choice, and FileName is meaningful only in that case.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        private TabPage StatisticsTab;
        private GroupBox SoftwareLevelsGroup;
        private Label MyTrafficBoardVersionLabel;
        private Label SimVersionLabel;
        /// <summary>
        /// These version boxes are public, so code outside the form can read or set their text
        /// directly.
        /// </summary>
        public TextBox MTBVersion;
        public TextBox FSServerVersion;
        public TextBox FSClientVersion;
        private Label FSClientVersionLabel;
        private GroupBox AirportStatsGroup;
        private Label CacheDeletionsLabel;
        /// <summary>
        /// The statistics boxes are public RichTextBox controls whose Text is a string, so any
        /// number shown in them has to be formatted to text by whoever writes it.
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
        /// This Label and PictureBox pair recurs with suffixes 1, 2, 4, 5, 6, 7, 8, 9 and 20, and
        /// so does the ReconnectState pair; keeping those indicators consistent means updating each
        /// copy.
        /// </summary>
        private Label UnsavedValuesLabel5;
        private PictureBox UnsavedValuesLogo5;
        private Label ReconnectStateLabel5;
        private PictureBox ReconnectStateLogo5;
        private GroupBox ChaseAIGroup;
        private Label ChaseInitialDistanceLabel;
        private Label ChaseAltitudeOffsetLabel;
        /// <summary>
        /// Numeric settings such as these chase values are typed into RichTextBox controls, whose
        /// Text is free text, so each value has to be parsed and range-checked before use; an empty
        /// box yields an empty string, not zero.
        /// </summary>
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
        /// Radio buttons that share a parent container are mutually exclusive in WinForms, so
        /// checking one of these edit choices unchecks the others in that same container.
        /// </summary>
        private RadioButton EditDepartureStatesChoice;
        private RadioButton EditArrivalStatesChoice;
        private RadioButton EditHeadingsChoice;
        private RadioButton EditAirportChoice;
        private RadioButton EditAircraftChoice;
        private RadioButton EditAirlinesChoice;
        /// <summary>
        /// A DataGridView can show a DataTable through its DataSource property; binding it to a
        /// different table replaces the rows and columns it shows.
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
        /// Column visibility checkboxes come in three families by prefix, ShowDep, ShowArr and
        /// ShowAll; the ShowAll family splits several columns into Dep and Arr variants, for
        /// example ShowAllDepGateCtrl and ShowAllArrGateCtrl.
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
        public RichTextBox DuplicateFlightsControl;
        private Label DuplicateFlightsLabel;
        private GroupBox DisplayModeGroup;
        private RadioButton SummaryModeButton;
        private RadioButton HistoricalModeButton;
        /// <summary>
        /// EditCallsignOverridesChoice is declared apart from the other edit radio buttons, but
        /// WinForms groups radio buttons by parent container, not by declaration order.
        /// </summary>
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
        /// <summary>
        /// A ComboBox reports SelectedIndex as -1 when nothing is selected, so reading the chosen
        /// prediction period needs that case handled.
        /// </summary>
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
        /// <summary>
        /// When the CAC_ radio buttons share a parent, only one can be checked at a time, CAC_Off
        /// included.
        /// </summary>
        private RadioButton CAC_Airport;
        private RadioButton CAC_Off;
        private RadioButton CAC_Remark;
        private RadioButton CAC_Code;
        private RadioButton CAC_Schedule;
        private Button CAC_ColourButton;
        private PictureBox CAC_Colour;
        /// <summary>
        /// There is one TFill checkbox for each of the five CC_ states (Boarding, Delayed, Arrived,
        /// Departed, Cancelled), matching the five sample, fill button and text button sets above.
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
        private CheckBox enableShadowAI;
        private Label TransparencyLabel;
        /// <summary>
        /// A TrackBar's Value is an integer kept between Minimum and Maximum; setting Value outside
        /// that range throws ArgumentOutOfRangeException.
        /// </summary>
        private TrackBar TransparencySlider;

        #region public bool predictionChanged
        /// <summary>
        /// Informs the calling form if the Prediction form display mode has changed while this form is displayed.
        /// </summary>
        public bool predictionChanged {
            // Returns the field as it stands; reading does not reset it, so repeated reads give
            // the same answer until the field is written again.
            get { return _displayModeChanged; }
        }
        #endregion

        #region public bool restartStb
        /// <summary>
        /// informs calling object that the TrafficBoard should be restarted to pick up stbds related changes
        /// </summary>
        public bool restartStb {
            // Backed by _restartStb, so it reads false unless that field has been set.
            get { return _restartStb; }
        }
        #endregion

        #region public bool ChangesCommitted
        /// <summary>
        /// Informs the calling form if changes have been commited while this form is displayed.
        /// </summary>
        public bool ChangesCommitted
        {
            // There is no setter, so callers can read the commit state but never change it from
            // outside the form.
            get { return _changesCommitted; }
        }
        #endregion

        #region public bool AircraftDataHasChanged
        /// <summary>
        /// Informs the calling form if the Aircraft data list edited while this form is displayed.
        /// </summary>
        public bool AircraftDataHasChanged
        {
            // Each change property is independent: one list having been edited says nothing about
            // the others, so a caller must check each flag it cares about.
            get { return _aircraftDataHasChanged; }
        }
        #endregion

        #region public bool AirlinesDataHasChanged
        /// <summary>
        /// Informs the calling form if the Airlines data list edited while this form is displayed.
        /// </summary>
        public bool AirlinesDataHasChanged
        {
            // Returns _airlinesDataHasChanged directly, with no other logic.
            get { return _airlinesDataHasChanged; }
        }
        #endregion

        #region public bool HeadersDataHasChagned
        /// <summary>
        /// Informs the calling form if the Headings data list edited while this form is displayed.
        /// </summary>
        public bool HeadersDataHasChagned
        {
            // HeadersDataHasChagned reads _headingDataHasChanged, so callers must use the property
            // name exactly as declared.
            get { return _headingDataHasChanged; }
        }
        #endregion

        #region public bool ArrivalDataHasChanged
        /// <summary>
        /// Informs the calling form if the Arrivals State Transaltion data list edited while this form is displayed.
        /// </summary>
        public bool ArrivalDataHasChanged
        {
            // Kept separate from DepartureDataHasChanged because arrival and departure state texts
            // are held in two different DataTable fields, each with its own flag.
            get { return _arrivalDataHasChanged; }
        }
        #endregion

        #region public bool DepartureDataHasChanged
        /// <summary>
        /// Informs the calling form if the Departures State Transaltion data list edited while this form is displayed.
        /// </summary>
        public bool DepartureDataHasChanged
        {
            // Returns _departureDataHasChanged, which stays false until that field is set.
            get { return _departureDataHasChanged; }
        }
        #endregion

        #region public bool CallsignOverridesHasChanged
        /// <summary>
        /// Informs the calling form if thew list of Callsign Overrides edited while the form is displayed.
        /// </summary>
        public bool CallsignOverridesHasChanged
        {
            // Returns _callsignOverridesHasChanged, the last of the six change flags exposed here.
            get { return _callsignOverridesHasChanged; }
        }
        #endregion
    }
}
