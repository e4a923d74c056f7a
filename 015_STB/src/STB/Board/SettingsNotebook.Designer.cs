namespace STB.Board
{
    public sealed partial class SettingsNotebook : System.Windows.Forms.Form
    {
        #region UserInterfaceMember

        private void InitializeComponent()
        {
            this.SettingsOKButton = new System.Windows.Forms.Button();
            this.aFontDialogue = new System.Windows.Forms.FontDialog();
            this.SettingsCancelButton = new System.Windows.Forms.Button();
            this.SettingsLoadButton = new System.Windows.Forms.Button();
            this.SettingsSaveButton = new System.Windows.Forms.Button();
            this.SettingsResetButton = new System.Windows.Forms.Button();
            this.aColourDialogue = new System.Windows.Forms.ColorDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.StatisticsTab = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ClientComputerName = new System.Windows.Forms.Label();
            this.ut2Statistics = new System.Windows.Forms.GroupBox();
            this.StbUt2ServerStateLabel = new System.Windows.Forms.Label();
            this.ut2StateControl = new System.Windows.Forms.TextBox();
            this.Ut2DroppedPacketsLabel = new System.Windows.Forms.Label();
            this.ut2DroppedPackets = new System.Windows.Forms.TextBox();
            this.u2LastCallbackLabel = new System.Windows.Forms.Label();
            this.ut2LastCallback = new System.Windows.Forms.TextBox();
            this.ut2CallbacksLabel = new System.Windows.Forms.Label();
            this.ut2Callbacks = new System.Windows.Forms.TextBox();
            this.SoftwareLevelsGroup = new System.Windows.Forms.GroupBox();
            this.MyTrafficBoardVersionLabel = new System.Windows.Forms.Label();
            this.SimVersionLabel = new System.Windows.Forms.Label();
            this.MTBVersion = new System.Windows.Forms.TextBox();
            this.FSServerVersion = new System.Windows.Forms.TextBox();
            this.FSClientVersion = new System.Windows.Forms.TextBox();
            this.FSClientVersionLabel = new System.Windows.Forms.Label();
            this.AirportStatsGroup = new System.Windows.Forms.GroupBox();
            this.CacheDeletionsLabel = new System.Windows.Forms.Label();
            this.CacheDeletionsCount = new System.Windows.Forms.RichTextBox();
            this.CacheMissesLabel = new System.Windows.Forms.Label();
            this.CacheMissCount = new System.Windows.Forms.RichTextBox();
            this.AirportCountLabel = new System.Windows.Forms.Label();
            this.CacheHitsLabel = new System.Windows.Forms.Label();
            this.AirportCount = new System.Windows.Forms.RichTextBox();
            this.CacheHitCount = new System.Windows.Forms.RichTextBox();
            this.AircraftStatsGroup = new System.Windows.Forms.GroupBox();
            this.STBOperatedAircraftControl = new System.Windows.Forms.RichTextBox();
            this.DuplicateFlightsControl = new System.Windows.Forms.RichTextBox();
            this.DuplicateFlightsLabel = new System.Windows.Forms.Label();
            this.STBOperatedAircraft = new System.Windows.Forms.Label();
            this.FSAICountLabel = new System.Windows.Forms.Label();
            this.MTBFlightCountLabel = new System.Windows.Forms.Label();
            this.FSAICount = new System.Windows.Forms.RichTextBox();
            this.STBFlightCount = new System.Windows.Forms.RichTextBox();
            this.CommandsTab = new System.Windows.Forms.TabPage();
            this.departureFlapsGroup = new System.Windows.Forms.GroupBox();
            this.DepartureFlapsLabel = new System.Windows.Forms.Label();
            this.DepartureFlapsCtrl = new System.Windows.Forms.RichTextBox();
            this.disposeSimConnect = new System.Windows.Forms.CheckBox();
            this.UserAircraftGroup = new System.Windows.Forms.GroupBox();
            this.FinalCallEventGroup = new System.Windows.Forms.GroupBox();
            this.SeatBeltFinalCall = new System.Windows.Forms.RadioButton();
            this.AvionicsFinalCall = new System.Windows.Forms.RadioButton();
            this.AutoDock = new System.Windows.Forms.CheckBox();
            this.FollowAIGroup = new System.Windows.Forms.GroupBox();
            this.FollowAIInitialDistanceLabel = new System.Windows.Forms.Label();
            this.FollowAIInitialDistanceControl = new System.Windows.Forms.RichTextBox();
            this.STBServerCommandsGroup = new System.Windows.Forms.GroupBox();
            this.SwitchOnShadowControl = new System.Windows.Forms.CheckBox();
            this.UseSTBServerDeleteAIControl = new System.Windows.Forms.CheckBox();
            this.UnsavedValuesLabel5 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo5 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel5 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo5 = new System.Windows.Forms.PictureBox();
            this.ChaseAIGroup = new System.Windows.Forms.GroupBox();
            this.ChaseInitialDistanceLabel = new System.Windows.Forms.Label();
            this.ChaseAltitudeOffsetLabel = new System.Windows.Forms.Label();
            this.ChaseInitialDistance = new System.Windows.Forms.RichTextBox();
            this.ChaseAltitudeOffsetControl = new System.Windows.Forms.RichTextBox();
            this.ChaseInitialBearing = new System.Windows.Forms.RichTextBox();
            this.ChaseInitialBearingLabel = new System.Windows.Forms.Label();
            this.DataInterpretationTab = new System.Windows.Forms.TabPage();
            this.CommonGroup = new System.Windows.Forms.GroupBox();
            this.DistancePrecisionControl = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.DistancePrecisionLabel = new System.Windows.Forms.Label();
            this.HideIncompleteFlightsControl = new System.Windows.Forms.CheckBox();
            this.RemoveDelayedFlightLabel = new System.Windows.Forms.Label();
            this.RemoveDelayedFlightControl = new System.Windows.Forms.RichTextBox();
            this.hideDuplicatesControl = new System.Windows.Forms.CheckBox();
            this.ut2InterpretationGroup = new System.Windows.Forms.GroupBox();
            this.NotInServicePeriodLabel = new System.Windows.Forms.Label();
            this.MinutesLabel10 = new System.Windows.Forms.Label();
            this.NotInServicePeriodControl = new System.Windows.Forms.RichTextBox();
            this.hideNISAircraftControl = new System.Windows.Forms.CheckBox();
            this.DisplayModeGroup = new System.Windows.Forms.GroupBox();
            this.HonourVfrSliders = new System.Windows.Forms.CheckBox();
            this.HonourIfrSliders = new System.Windows.Forms.CheckBox();
            this.PredictionPeriodLabel = new System.Windows.Forms.Label();
            this.PredictionPeriodControl = new System.Windows.Forms.ComboBox();
            this.PredictionModeButton = new System.Windows.Forms.RadioButton();
            this.SummaryModeButton = new System.Windows.Forms.RadioButton();
            this.HistoricalModeButton = new System.Windows.Forms.RadioButton();
            this.UnsavedValuesLabel2 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo2 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel2 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo2 = new System.Windows.Forms.PictureBox();
            this.DeparturesGroup = new System.Windows.Forms.GroupBox();
            this.DefaultNonBglDepTimesCtrl = new System.Windows.Forms.CheckBox();
            this.ExtendFinalCallLabel = new System.Windows.Forms.Label();
            this.ExtendFinalCallCtrl = new System.Windows.Forms.RichTextBox();
            this.DelayClosedFlightControl = new System.Windows.Forms.RichTextBox();
            this.DelayClosedFlightLabel = new System.Windows.Forms.Label();
            this.MinutesLabel6 = new System.Windows.Forms.Label();
            this.RemoveDeparturesPeriodControl = new System.Windows.Forms.RichTextBox();
            this.RemoveDeparturesPeriodLabel = new System.Windows.Forms.Label();
            this.HideDepartedDeparturesControl = new System.Windows.Forms.CheckBox();
            this.RemainsInViewPeriodControl = new System.Windows.Forms.RichTextBox();
            this.ArrivalsGroup = new System.Windows.Forms.GroupBox();
            this.DefaultNonBglArrTimesCtrl = new System.Windows.Forms.CheckBox();
            this.MinutesLabel3 = new System.Windows.Forms.Label();
            this.TerminatedArrivalPeriodControl = new System.Windows.Forms.RichTextBox();
            this.ArrivalScheduleOffsetControl = new System.Windows.Forms.RichTextBox();
            this.TerminatedArrivalPeriodLabel = new System.Windows.Forms.Label();
            this.BaggageReclaimPeriodLabel = new System.Windows.Forms.Label();
            this.BaggageReclaimPeriodControl = new System.Windows.Forms.RichTextBox();
            this.ArrivalScheduleOffsetLabel = new System.Windows.Forms.Label();
            this.LogosTab = new System.Windows.Forms.TabPage();
            this.aiPackageGroup = new System.Windows.Forms.GroupBox();
            this.mtxUt2LogosCtrl = new System.Windows.Forms.RadioButton();
            this.noAiLogosCtrl = new System.Windows.Forms.RadioButton();
            this.myTrafficXLogoCtrl = new System.Windows.Forms.RadioButton();
            this.ut2AiLogosCtrl = new System.Windows.Forms.RadioButton();
            this.trafficXLogosCtrl = new System.Windows.Forms.RadioButton();
            this.woaiLogosCtrl = new System.Windows.Forms.RadioButton();
            this.orbxLogosCtrl = new System.Windows.Forms.RadioButton();
            this.AirportLogosGroup = new System.Windows.Forms.GroupBox();
            this.AirportLogoWidthLabel = new System.Windows.Forms.Label();
            this.AirportLogoWidthControl = new System.Windows.Forms.RichTextBox();
            this.AirportLogoHeightControl = new System.Windows.Forms.RichTextBox();
            this.AirportLogoHeightLabel = new System.Windows.Forms.Label();
            this.PixelsLabel4 = new System.Windows.Forms.Label();
            this.PixelsLabel3 = new System.Windows.Forms.Label();
            this.UnsavedValuesLabel6 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo6 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel6 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo6 = new System.Windows.Forms.PictureBox();
            this.AirlineLogosGroup = new System.Windows.Forms.GroupBox();
            this.AirlineLogoWidthLabel = new System.Windows.Forms.Label();
            this.AirlineLogoWidthControl = new System.Windows.Forms.RichTextBox();
            this.AirlineLogoHeightControl = new System.Windows.Forms.RichTextBox();
            this.AirlineLogoHeightLabel = new System.Windows.Forms.Label();
            this.PixelsLabel2 = new System.Windows.Forms.Label();
            this.PixelsLabel = new System.Windows.Forms.Label();
            this.UserLogosPathLabel = new System.Windows.Forms.Label();
            this.UserLogosPathControl = new System.Windows.Forms.RichTextBox();
            this.UserLogosPathButton = new System.Windows.Forms.Button();
            this.ObjectsTab = new System.Windows.Forms.TabPage();
            this.EditCallsignOverridesChoice = new System.Windows.Forms.RadioButton();
            this.TextLoadingLabel = new System.Windows.Forms.Label();
            this.FilterGroup = new System.Windows.Forms.GroupBox();
            this.FilterColumn1 = new System.Windows.Forms.RadioButton();
            this.FilterControl = new System.Windows.Forms.TextBox();
            this.FilterColumn2 = new System.Windows.Forms.RadioButton();
            this.LoadDefaultTextButton = new System.Windows.Forms.Button();
            this.LoadTextButton = new System.Windows.Forms.Button();
            this.EditDepartureStatesChoice = new System.Windows.Forms.RadioButton();
            this.EditArrivalStatesChoice = new System.Windows.Forms.RadioButton();
            this.EditHeadingsChoice = new System.Windows.Forms.RadioButton();
            this.EditAirportChoice = new System.Windows.Forms.RadioButton();
            this.EditAircraftChoice = new System.Windows.Forms.RadioButton();
            this.EditAirlinesChoice = new System.Windows.Forms.RadioButton();
            this.TextGrid = new System.Windows.Forms.DataGridView();
            this.UnsavedValuesLabel8 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo8 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel8 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo8 = new System.Windows.Forms.PictureBox();
            this.ColoursTab = new System.Windows.Forms.TabPage();
            this.AlternateColourGroup = new System.Windows.Forms.GroupBox();
            this.CAC_ColourButton = new System.Windows.Forms.Button();
            this.CAC_Colour = new System.Windows.Forms.PictureBox();
            this.CAC_Remark = new System.Windows.Forms.RadioButton();
            this.CAC_Code = new System.Windows.Forms.RadioButton();
            this.CAC_Schedule = new System.Windows.Forms.RadioButton();
            this.CAC_Airport = new System.Windows.Forms.RadioButton();
            this.CAC_Off = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.RowTextControlLabel1 = new System.Windows.Forms.Label();
            this.ColumnHeadingColourSample = new System.Windows.Forms.PictureBox();
            this.ColumnHeadingTextControlLabel1 = new System.Windows.Forms.Label();
            this.FlightsHeadingBackColorSample = new System.Windows.Forms.PictureBox();
            this.BoardHeadingTextControlLabel1 = new System.Windows.Forms.Label();
            this.ColumnHeadingColourButton = new System.Windows.Forms.Button();
            this.Row1BackColourLabel = new System.Windows.Forms.Label();
            this.ControlsBackColourButton = new System.Windows.Forms.Button();
            this.ControlsBackColourLabel = new System.Windows.Forms.Label();
            this.RowTextColourButton = new System.Windows.Forms.Button();
            this.ControlsBackColourSample = new System.Windows.Forms.PictureBox();
            this.FlightsHeadingBackColorButton = new System.Windows.Forms.Button();
            this.RowTextColourSample = new System.Windows.Forms.PictureBox();
            this.Row2BackColourSample = new System.Windows.Forms.PictureBox();
            this.BoardHeadingColourSample = new System.Windows.Forms.PictureBox();
            this.Row2BackColourButton = new System.Windows.Forms.Button();
            this.Row2BackColourLabel = new System.Windows.Forms.Label();
            this.BoardHeadingColourButton = new System.Windows.Forms.Button();
            this.Row1BackColourSample = new System.Windows.Forms.PictureBox();
            this.FlightsHeadingBackColorLabel = new System.Windows.Forms.Label();
            this.BoardBackColourSample = new System.Windows.Forms.PictureBox();
            this.Row1BackColourButton = new System.Windows.Forms.Button();
            this.BoardBackColorButton = new System.Windows.Forms.Button();
            this.BoardBackColourLabel = new System.Windows.Forms.Label();
            this.CC_Group = new System.Windows.Forms.GroupBox();
            this.CC_CancelledTFill = new System.Windows.Forms.CheckBox();
            this.CC_DelayedTFill = new System.Windows.Forms.CheckBox();
            this.CC_ArrivedTFill = new System.Windows.Forms.CheckBox();
            this.CC_DepartedTFill = new System.Windows.Forms.CheckBox();
            this.CC_BoardingTFill = new System.Windows.Forms.CheckBox();
            this.CC_CancelledLabel = new System.Windows.Forms.Label();
            this.CC_CancelledSample = new System.Windows.Forms.TextBox();
            this.CC_CancelledFillButton = new System.Windows.Forms.Button();
            this.CC_CancelledTextButton = new System.Windows.Forms.Button();
            this.CC_DelayedLabel = new System.Windows.Forms.Label();
            this.CC_DelayedSample = new System.Windows.Forms.TextBox();
            this.CC_DelayedFillButton = new System.Windows.Forms.Button();
            this.CC_DelayedTextButton = new System.Windows.Forms.Button();
            this.CC_ArrivedLabel = new System.Windows.Forms.Label();
            this.CC_ArrivedSample = new System.Windows.Forms.TextBox();
            this.CC_ArrivedFillButton = new System.Windows.Forms.Button();
            this.CC_ArrivedTextButton = new System.Windows.Forms.Button();
            this.CC_DepartedLabel = new System.Windows.Forms.Label();
            this.CC_DepartedSample = new System.Windows.Forms.TextBox();
            this.CC_DepartedFillButton = new System.Windows.Forms.Button();
            this.CC_DepartedTextButton = new System.Windows.Forms.Button();
            this.CC_BoardingLabel = new System.Windows.Forms.Label();
            this.CC_BoardingSample = new System.Windows.Forms.TextBox();
            this.CC_BoardingFillButton = new System.Windows.Forms.Button();
            this.CC_BoardingTextButton = new System.Windows.Forms.Button();
            this.CC_EnableControl = new System.Windows.Forms.CheckBox();
            this.UnsavedValuesLabel4 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo4 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel4 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo4 = new System.Windows.Forms.PictureBox();
            this.ColumnsTab = new System.Windows.Forms.TabPage();
            this.AllAirportsColumns = new System.Windows.Forms.GroupBox();
            this.ShowAllArrDistCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrRunwayCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrGateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrAirportCodesCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrAirportNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrStateDescCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllLogoCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepGateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllUt2IdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllCallSignCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepStateDescCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepAirportCodesCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAirlineNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllFlightTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAircraftRegCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllFsStateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllFlightNumCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAircraftTitleCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepAirportNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepRunwayCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllFsIdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllHeadingCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAircraftTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAltCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllSpeedCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepDistCtrl = new System.Windows.Forms.CheckBox();
            this.DepartureColumns = new System.Windows.Forms.GroupBox();
            this.ShowDepDistCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepSpeedCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAltCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepHeadingCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAirlineNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAircraftRegCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepUt2IdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepCallSignCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepFsIdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepFsStateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAirportCodesCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAircraftTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepLogoCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAircraftTitleCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAirportNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepRunwayCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepGateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepFlightNumCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepFlightTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepStateDescCtrl = new System.Windows.Forms.CheckBox();
            this.UnsavedValuesLabel7 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo7 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel7 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo7 = new System.Windows.Forms.PictureBox();
            this.ArrivalsColumns = new System.Windows.Forms.GroupBox();
            this.ShowArrLogoCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrUt2IdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrCallSignCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAirportCodesCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAirlineNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAircraftRegCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrFsStateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAircraftTitleCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAirportNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrRunwayCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrFsIdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrHeadingCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrFlightTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrGateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAircraftTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrFlightNumCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAltCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrStateDescCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrSpeedCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrDistCtrl = new System.Windows.Forms.CheckBox();
            this.ControlTab = new System.Windows.Forms.TabPage();
            this.AirportsGroup = new System.Windows.Forms.GroupBox();
            this.AirportRealityBubbleControl = new System.Windows.Forms.CheckBox();
            this.ShowTodaysDataOnly = new System.Windows.Forms.CheckBox();
            this.AirportMovementDisplayLabel = new System.Windows.Forms.Label();
            this.AirportMovementThresholdControl = new System.Windows.Forms.RichTextBox();
            this.AutoFollowAirportControl = new System.Windows.Forms.CheckBox();
            this.ApproachControlGroup = new System.Windows.Forms.GroupBox();
            this.RecoverStuckAircraftControl = new System.Windows.Forms.CheckBox();
            this.RecoverTaxiInKillControl = new System.Windows.Forms.CheckBox();
            this.ApproachSeparationControl = new System.Windows.Forms.CheckBox();
            this.WarpDecisionPointLabel = new System.Windows.Forms.Label();
            this.WarpDecisionPointControl = new System.Windows.Forms.RichTextBox();
            this.MinimumSeparationLabel = new System.Windows.Forms.Label();
            this.MinimumSeparationControl = new System.Windows.Forms.RichTextBox();
            this.UnsavedValuesLabel1 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo1 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel1 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo1 = new System.Windows.Forms.PictureBox();
            this.WindowsBehaviourGroup = new System.Windows.Forms.GroupBox();
            this.AutoLayoutCtrl = new System.Windows.Forms.CheckBox();
            this.LanguageControlLabel = new System.Windows.Forms.Label();
            this.LanguageControl = new System.Windows.Forms.ComboBox();
            this.FoldToUpperControl = new System.Windows.Forms.CheckBox();
            this.AutoConnectControl = new System.Windows.Forms.CheckBox();
            this.AlwaysOnTopControl = new System.Windows.Forms.CheckBox();
            this.ScrollBarsControl = new System.Windows.Forms.CheckBox();
            this.FSKeystrokeForwardingGroup = new System.Windows.Forms.GroupBox();
            this.FSPreviousKeyControl = new System.Windows.Forms.RichTextBox();
            this.FSPreviousKeyLabel = new System.Windows.Forms.Label();
            this.FSNextKeyControl = new System.Windows.Forms.RichTextBox();
            this.FSDeparturesKeyLabel = new System.Windows.Forms.Label();
            this.FSNextKeyLabel = new System.Windows.Forms.Label();
            this.FSDeparturesKeyControl = new System.Windows.Forms.RichTextBox();
            this.FSArrivalsKeyControl = new System.Windows.Forms.RichTextBox();
            this.FSArrivalsKeyLabel = new System.Windows.Forms.Label();
            this.SettingsControl = new System.Windows.Forms.TabControl();
            this.DeploymentTab = new System.Windows.Forms.TabPage();
            this.stbdsGroup = new System.Windows.Forms.GroupBox();
            this.LoadSimConnectCfgButton = new System.Windows.Forms.Button();
            this.SimHostnameLabel = new System.Windows.Forms.Label();
            this.SimHostNameCtrl = new System.Windows.Forms.RichTextBox();
            this.StbDsPortLabel = new System.Windows.Forms.Label();
            this.StbDsPortControl = new System.Windows.Forms.RichTextBox();
            this.noUT2Label = new System.Windows.Forms.RichTextBox();
            this.noUT2Warning = new System.Windows.Forms.PictureBox();
            this.ut2Group = new System.Windows.Forms.GroupBox();
            this.EnableUT2Support = new System.Windows.Forms.CheckBox();
            this.ut2StbPortLabel = new System.Windows.Forms.Label();
            this.ut2XmitPortControl = new System.Windows.Forms.RichTextBox();
            this.ut2StartKeyLabel = new System.Windows.Forms.Label();
            this.ut2HotKeyControl = new System.Windows.Forms.RichTextBox();
            this.RestartFSLabel = new System.Windows.Forms.Label();
            this.RestartFSIcon = new System.Windows.Forms.PictureBox();
            this.IANoFSLabel = new System.Windows.Forms.RichTextBox();
            this.SSNoFSLabel = new System.Windows.Forms.RichTextBox();
            this.UnsavedValuesLabel9 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo9 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel9 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo9 = new System.Windows.Forms.PictureBox();
            this.IANoFSIcon = new System.Windows.Forms.PictureBox();
            this.SSNoFSIcon = new System.Windows.Forms.PictureBox();
            this.STBServerGroup = new System.Windows.Forms.GroupBox();
            this.InstallCRunTimeControl = new System.Windows.Forms.Button();
            this.SSDeployButton = new System.Windows.Forms.Button();
            this.SSInstalledLabel = new System.Windows.Forms.Label();
            this.SSRemoveButton = new System.Windows.Forms.Button();
            this.SSNotInstalledLabel = new System.Windows.Forms.Label();
            this.InvisibleAircraftGroup = new System.Windows.Forms.GroupBox();
            this.IADeployButton = new System.Windows.Forms.Button();
            this.IAInstalledLabel = new System.Windows.Forms.Label();
            this.IARemoveButton = new System.Windows.Forms.Button();
            this.IANotInstalledLabel = new System.Windows.Forms.Label();
            this.FontsTab = new System.Windows.Forms.TabPage();
            this.AirportSampleLabel = new System.Windows.Forms.Label();
            this.AirportSampleCtrl = new System.Windows.Forms.RichTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MsgBoxFontButton = new System.Windows.Forms.Button();
            this.MsgBoxFontCtrl = new System.Windows.Forms.RichTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.FSTimeFontButton = new System.Windows.Forms.Button();
            this.FSTimeFontCtrl = new System.Windows.Forms.RichTextBox();
            this.BoardHeadingTextControlLabel = new System.Windows.Forms.Label();
            this.ColumnHeadingTextControlLabel = new System.Windows.Forms.Label();
            this.UnsavedValuesLabel20 = new System.Windows.Forms.Label();
            this.ColumnHeadingFontButton = new System.Windows.Forms.Button();
            this.RowTextControlLabel = new System.Windows.Forms.Label();
            this.RowTextFontButton = new System.Windows.Forms.Button();
            this.UnsavedValuesLogo20 = new System.Windows.Forms.PictureBox();
            this.ColumnHeadingFontControl = new System.Windows.Forms.RichTextBox();
            this.BoardHeadingFontControl = new System.Windows.Forms.RichTextBox();
            this.ReconnectStateLabel20 = new System.Windows.Forms.Label();
            this.BoardHeadingFontButton = new System.Windows.Forms.Button();
            this.RadioAndIndicatorsFontButton = new System.Windows.Forms.Button();
            this.ReconnectStateLogo20 = new System.Windows.Forms.PictureBox();
            this.RadioAndIndicatorsLabel = new System.Windows.Forms.Label();
            this.FSDateFontLabel = new System.Windows.Forms.Label();
            this.RowTextFontControl = new System.Windows.Forms.RichTextBox();
            this.RadioAndIndicatorsFontControl = new System.Windows.Forms.RichTextBox();
            this.FSDateFontButton = new System.Windows.Forms.Button();
            this.FSDateFontCtrl = new System.Windows.Forms.RichTextBox();
            this.AirportFontLabel = new System.Windows.Forms.Label();
            this.AirportFontButton = new System.Windows.Forms.Button();
            this.AirportFontControl = new System.Windows.Forms.RichTextBox();
            this.AirportMovementThresholdLabel = new System.Windows.Forms.Label();
            this.trafficGlobalLogosCtrl = new System.Windows.Forms.RadioButton();
            this.StatisticsTab.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.ut2Statistics.SuspendLayout();
            this.SoftwareLevelsGroup.SuspendLayout();
            this.AirportStatsGroup.SuspendLayout();
            this.AircraftStatsGroup.SuspendLayout();
            this.CommandsTab.SuspendLayout();
            this.departureFlapsGroup.SuspendLayout();
            this.UserAircraftGroup.SuspendLayout();
            this.FinalCallEventGroup.SuspendLayout();
            this.FollowAIGroup.SuspendLayout();
            this.STBServerCommandsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo5)).BeginInit();
            this.ChaseAIGroup.SuspendLayout();
            this.DataInterpretationTab.SuspendLayout();
            this.CommonGroup.SuspendLayout();
            this.ut2InterpretationGroup.SuspendLayout();
            this.DisplayModeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo2)).BeginInit();
            this.DeparturesGroup.SuspendLayout();
            this.ArrivalsGroup.SuspendLayout();
            this.LogosTab.SuspendLayout();
            this.aiPackageGroup.SuspendLayout();
            this.AirportLogosGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo6)).BeginInit();
            this.AirlineLogosGroup.SuspendLayout();
            this.ObjectsTab.SuspendLayout();
            this.FilterGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo8)).BeginInit();
            this.ColoursTab.SuspendLayout();
            this.AlternateColourGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CAC_Colour)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ColumnHeadingColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FlightsHeadingBackColorSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ControlsBackColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RowTextColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Row2BackColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoardHeadingColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Row1BackColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoardBackColourSample)).BeginInit();
            this.CC_Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo4)).BeginInit();
            this.ColumnsTab.SuspendLayout();
            this.AllAirportsColumns.SuspendLayout();
            this.DepartureColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo7)).BeginInit();
            this.ArrivalsColumns.SuspendLayout();
            this.ControlTab.SuspendLayout();
            this.AirportsGroup.SuspendLayout();
            this.ApproachControlGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo1)).BeginInit();
            this.WindowsBehaviourGroup.SuspendLayout();
            this.FSKeystrokeForwardingGroup.SuspendLayout();
            this.SettingsControl.SuspendLayout();
            this.DeploymentTab.SuspendLayout();
            this.stbdsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.noUT2Warning)).BeginInit();
            this.ut2Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RestartFSIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IANoFSIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SSNoFSIcon)).BeginInit();
            this.STBServerGroup.SuspendLayout();
            this.InvisibleAircraftGroup.SuspendLayout();
            this.FontsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo20)).BeginInit();
            this.SuspendLayout();
            // 
            // SettingsOKButton
            // 
            this.SettingsOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsOKButton.Location = new System.Drawing.Point(796, 486);
            this.SettingsOKButton.Name = "SettingsOKButton";
            this.SettingsOKButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsOKButton.TabIndex = 0;
            this.SettingsOKButton.Text = "OK";
            this.SettingsOKButton.UseVisualStyleBackColor = true;
            this.SettingsOKButton.Click += new System.EventHandler(this.OK_Click);
            // 
            // SettingsCancelButton
            // 
            this.SettingsCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.SettingsCancelButton.Location = new System.Drawing.Point(877, 486);
            this.SettingsCancelButton.Name = "SettingsCancelButton";
            this.SettingsCancelButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsCancelButton.TabIndex = 25;
            this.SettingsCancelButton.Text = "Cancel";
            this.SettingsCancelButton.UseVisualStyleBackColor = true;
            this.SettingsCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // SettingsLoadButton
            // 
            this.SettingsLoadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SettingsLoadButton.Location = new System.Drawing.Point(10, 486);
            this.SettingsLoadButton.Name = "SettingsLoadButton";
            this.SettingsLoadButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsLoadButton.TabIndex = 26;
            this.SettingsLoadButton.Text = "Load";
            this.SettingsLoadButton.UseVisualStyleBackColor = true;
            this.SettingsLoadButton.Click += new System.EventHandler(this.LoadButton_Click);
            // 
            // SettingsSaveButton
            // 
            this.SettingsSaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SettingsSaveButton.Location = new System.Drawing.Point(92, 486);
            this.SettingsSaveButton.Name = "SettingsSaveButton";
            this.SettingsSaveButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsSaveButton.TabIndex = 27;
            this.SettingsSaveButton.Text = "Save";
            this.SettingsSaveButton.UseVisualStyleBackColor = true;
            this.SettingsSaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // SettingsResetButton
            // 
            this.SettingsResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SettingsResetButton.Location = new System.Drawing.Point(173, 486);
            this.SettingsResetButton.Name = "SettingsResetButton";
            this.SettingsResetButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsResetButton.TabIndex = 40;
            this.SettingsResetButton.Text = "Reset";
            this.SettingsResetButton.UseVisualStyleBackColor = true;
            this.SettingsResetButton.Click += new System.EventHandler(this.SettingsResetButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";            
            // 
            // StatisticsTab
            // 
            this.StatisticsTab.AutoScroll = true;
            this.StatisticsTab.Controls.Add(this.groupBox1);
            this.StatisticsTab.Controls.Add(this.ut2Statistics);
            this.StatisticsTab.Controls.Add(this.SoftwareLevelsGroup);
            this.StatisticsTab.Controls.Add(this.AirportStatsGroup);
            this.StatisticsTab.Controls.Add(this.AircraftStatsGroup);
            this.StatisticsTab.Location = new System.Drawing.Point(4, 22);
            this.StatisticsTab.Name = "StatisticsTab";
            this.StatisticsTab.Size = new System.Drawing.Size(938, 448);
            this.StatisticsTab.TabIndex = 6;
            this.StatisticsTab.Text = "Statistics";
            this.StatisticsTab.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ClientComputerName);
            this.groupBox1.Location = new System.Drawing.Point(21, 330);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(206, 67);
            this.groupBox1.TabIndex = 81;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "STB Client Computer Name";
            // 
            // ClientComputerName
            // 
            this.ClientComputerName.AutoSize = true;
            this.ClientComputerName.Location = new System.Drawing.Point(6, 29);
            this.ClientComputerName.Name = "ClientComputerName";
            this.ClientComputerName.Size = new System.Drawing.Size(106, 13);
            this.ClientComputerName.TabIndex = 82;
            this.ClientComputerName.Text = "ClientComputerName";
            // 
            // ut2Statistics
            // 
            this.ut2Statistics.Controls.Add(this.StbUt2ServerStateLabel);
            this.ut2Statistics.Controls.Add(this.ut2StateControl);
            this.ut2Statistics.Controls.Add(this.Ut2DroppedPacketsLabel);
            this.ut2Statistics.Controls.Add(this.ut2DroppedPackets);
            this.ut2Statistics.Controls.Add(this.u2LastCallbackLabel);
            this.ut2Statistics.Controls.Add(this.ut2LastCallback);
            this.ut2Statistics.Controls.Add(this.ut2CallbacksLabel);
            this.ut2Statistics.Controls.Add(this.ut2Callbacks);
            this.ut2Statistics.Location = new System.Drawing.Point(638, 223);
            this.ut2Statistics.Name = "ut2Statistics";
            this.ut2Statistics.Size = new System.Drawing.Size(284, 214);
            this.ut2Statistics.TabIndex = 80;
            this.ut2Statistics.TabStop = false;
            this.ut2Statistics.Text = "Ultimate Traffic 2";
            // 
            // StbUt2ServerStateLabel
            // 
            this.StbUt2ServerStateLabel.AutoSize = true;
            this.StbUt2ServerStateLabel.Location = new System.Drawing.Point(9, 24);
            this.StbUt2ServerStateLabel.Name = "StbUt2ServerStateLabel";
            this.StbUt2ServerStateLabel.Size = new System.Drawing.Size(114, 13);
            this.StbUt2ServerStateLabel.TabIndex = 85;
            this.StbUt2ServerStateLabel.Text = "STB UT2 Server State";
            // 
            // ut2StateControl
            // 
            this.ut2StateControl.Location = new System.Drawing.Point(11, 40);
            this.ut2StateControl.Name = "ut2StateControl";
            this.ut2StateControl.ReadOnly = true;
            this.ut2StateControl.Size = new System.Drawing.Size(152, 20);
            this.ut2StateControl.TabIndex = 84;
            // 
            // Ut2DroppedPacketsLabel
            // 
            this.Ut2DroppedPacketsLabel.AutoSize = true;
            this.Ut2DroppedPacketsLabel.Location = new System.Drawing.Point(9, 171);
            this.Ut2DroppedPacketsLabel.Name = "Ut2DroppedPacketsLabel";
            this.Ut2DroppedPacketsLabel.Size = new System.Drawing.Size(114, 13);
            this.Ut2DroppedPacketsLabel.TabIndex = 83;
            this.Ut2DroppedPacketsLabel.Text = "UT2 Dropped Packets";
            // 
            // ut2DroppedPackets
            // 
            this.ut2DroppedPackets.Location = new System.Drawing.Point(10, 187);
            this.ut2DroppedPackets.Name = "ut2DroppedPackets";
            this.ut2DroppedPackets.ReadOnly = true;
            this.ut2DroppedPackets.Size = new System.Drawing.Size(150, 20);
            this.ut2DroppedPackets.TabIndex = 82;
            // 
            // u2LastCallbackLabel
            // 
            this.u2LastCallbackLabel.AutoSize = true;
            this.u2LastCallbackLabel.Location = new System.Drawing.Point(9, 120);
            this.u2LastCallbackLabel.Name = "u2LastCallbackLabel";
            this.u2LastCallbackLabel.Size = new System.Drawing.Size(120, 13);
            this.u2LastCallbackLabel.TabIndex = 81;
            this.u2LastCallbackLabel.Text = "Last Callback Received";
            // 
            // ut2LastCallback
            // 
            this.ut2LastCallback.Location = new System.Drawing.Point(10, 136);
            this.ut2LastCallback.Name = "ut2LastCallback";
            this.ut2LastCallback.ReadOnly = true;
            this.ut2LastCallback.Size = new System.Drawing.Size(150, 20);
            this.ut2LastCallback.TabIndex = 80;
            // 
            // ut2CallbacksLabel
            // 
            this.ut2CallbacksLabel.AutoSize = true;
            this.ut2CallbacksLabel.Location = new System.Drawing.Point(9, 72);
            this.ut2CallbacksLabel.Name = "ut2CallbacksLabel";
            this.ut2CallbacksLabel.Size = new System.Drawing.Size(77, 13);
            this.ut2CallbacksLabel.TabIndex = 79;
            this.ut2CallbacksLabel.Text = "UT2 Callbacks";
            // 
            // ut2Callbacks
            // 
            this.ut2Callbacks.Location = new System.Drawing.Point(11, 88);
            this.ut2Callbacks.Name = "ut2Callbacks";
            this.ut2Callbacks.ReadOnly = true;
            this.ut2Callbacks.Size = new System.Drawing.Size(151, 20);
            this.ut2Callbacks.TabIndex = 78;
            // 
            // SoftwareLevelsGroup
            // 
            this.SoftwareLevelsGroup.Controls.Add(this.MyTrafficBoardVersionLabel);
            this.SoftwareLevelsGroup.Controls.Add(this.SimVersionLabel);
            this.SoftwareLevelsGroup.Controls.Add(this.MTBVersion);
            this.SoftwareLevelsGroup.Controls.Add(this.FSServerVersion);
            this.SoftwareLevelsGroup.Controls.Add(this.FSClientVersion);
            this.SoftwareLevelsGroup.Controls.Add(this.FSClientVersionLabel);
            this.SoftwareLevelsGroup.Location = new System.Drawing.Point(638, 22);
            this.SoftwareLevelsGroup.Name = "SoftwareLevelsGroup";
            this.SoftwareLevelsGroup.Size = new System.Drawing.Size(284, 173);
            this.SoftwareLevelsGroup.TabIndex = 62;
            this.SoftwareLevelsGroup.TabStop = false;
            this.SoftwareLevelsGroup.Text = "Software Version";
            // 
            // MyTrafficBoardVersionLabel
            // 
            this.MyTrafficBoardVersionLabel.AutoSize = true;
            this.MyTrafficBoardVersionLabel.Location = new System.Drawing.Point(9, 23);
            this.MyTrafficBoardVersionLabel.Name = "MyTrafficBoardVersionLabel";
            this.MyTrafficBoardVersionLabel.Size = new System.Drawing.Size(117, 13);
            this.MyTrafficBoardVersionLabel.TabIndex = 79;
            this.MyTrafficBoardVersionLabel.Text = "MyTrafficBoard Version";
            // 
            // SimVersionLabel
            // 
            this.SimVersionLabel.AutoSize = true;
            this.SimVersionLabel.Location = new System.Drawing.Point(8, 114);
            this.SimVersionLabel.Name = "SimVersionLabel";
            this.SimVersionLabel.Size = new System.Drawing.Size(122, 13);
            this.SimVersionLabel.TabIndex = 74;
            this.SimVersionLabel.Text = "Simulator Server Version";
            // 
            // MTBVersion
            // 
            this.MTBVersion.Location = new System.Drawing.Point(11, 39);
            this.MTBVersion.Name = "MTBVersion";
            this.MTBVersion.ReadOnly = true;
            this.MTBVersion.Size = new System.Drawing.Size(267, 20);
            this.MTBVersion.TabIndex = 78;
            // 
            // FSServerVersion
            // 
            this.FSServerVersion.Location = new System.Drawing.Point(11, 130);
            this.FSServerVersion.Name = "FSServerVersion";
            this.FSServerVersion.ReadOnly = true;
            this.FSServerVersion.Size = new System.Drawing.Size(267, 20);
            this.FSServerVersion.TabIndex = 75;
            // 
            // FSClientVersion
            // 
            this.FSClientVersion.Location = new System.Drawing.Point(11, 85);
            this.FSClientVersion.Name = "FSClientVersion";
            this.FSClientVersion.ReadOnly = true;
            this.FSClientVersion.Size = new System.Drawing.Size(267, 20);
            this.FSClientVersion.TabIndex = 76;
            // 
            // FSClientVersionLabel
            // 
            this.FSClientVersionLabel.AutoSize = true;
            this.FSClientVersionLabel.Location = new System.Drawing.Point(8, 69);
            this.FSClientVersionLabel.Name = "FSClientVersionLabel";
            this.FSClientVersionLabel.Size = new System.Drawing.Size(117, 13);
            this.FSClientVersionLabel.TabIndex = 77;
            this.FSClientVersionLabel.Text = "Simulator Client Version";
            // 
            // AirportStatsGroup
            // 
            this.AirportStatsGroup.Controls.Add(this.CacheDeletionsLabel);
            this.AirportStatsGroup.Controls.Add(this.CacheDeletionsCount);
            this.AirportStatsGroup.Controls.Add(this.CacheMissesLabel);
            this.AirportStatsGroup.Controls.Add(this.CacheMissCount);
            this.AirportStatsGroup.Controls.Add(this.AirportCountLabel);
            this.AirportStatsGroup.Controls.Add(this.CacheHitsLabel);
            this.AirportStatsGroup.Controls.Add(this.AirportCount);
            this.AirportStatsGroup.Controls.Add(this.CacheHitCount);
            this.AirportStatsGroup.Location = new System.Drawing.Point(369, 22);
            this.AirportStatsGroup.Name = "AirportStatsGroup";
            this.AirportStatsGroup.Size = new System.Drawing.Size(151, 258);
            this.AirportStatsGroup.TabIndex = 61;
            this.AirportStatsGroup.TabStop = false;
            this.AirportStatsGroup.Text = "Airports";
            // 
            // CacheDeletionsLabel
            // 
            this.CacheDeletionsLabel.AutoSize = true;
            this.CacheDeletionsLabel.Location = new System.Drawing.Point(8, 189);
            this.CacheDeletionsLabel.Name = "CacheDeletionsLabel";
            this.CacheDeletionsLabel.Size = new System.Drawing.Size(85, 13);
            this.CacheDeletionsLabel.TabIndex = 63;
            this.CacheDeletionsLabel.Text = "Cache Deletions";
            // 
            // CacheDeletionsCount
            // 
            this.CacheDeletionsCount.Location = new System.Drawing.Point(11, 205);
            this.CacheDeletionsCount.MaxLength = 3;
            this.CacheDeletionsCount.Multiline = false;
            this.CacheDeletionsCount.Name = "CacheDeletionsCount";
            this.CacheDeletionsCount.ReadOnly = true;
            this.CacheDeletionsCount.Size = new System.Drawing.Size(124, 23);
            this.CacheDeletionsCount.TabIndex = 62;
            this.CacheDeletionsCount.Text = "";
            // 
            // CacheMissesLabel
            // 
            this.CacheMissesLabel.AutoSize = true;
            this.CacheMissesLabel.Location = new System.Drawing.Point(8, 138);
            this.CacheMissesLabel.Name = "CacheMissesLabel";
            this.CacheMissesLabel.Size = new System.Drawing.Size(73, 13);
            this.CacheMissesLabel.TabIndex = 61;
            this.CacheMissesLabel.Text = "Cache Misses";
            // 
            // CacheMissCount
            // 
            this.CacheMissCount.Location = new System.Drawing.Point(11, 154);
            this.CacheMissCount.MaxLength = 3;
            this.CacheMissCount.Multiline = false;
            this.CacheMissCount.Name = "CacheMissCount";
            this.CacheMissCount.ReadOnly = true;
            this.CacheMissCount.Size = new System.Drawing.Size(124, 23);
            this.CacheMissCount.TabIndex = 60;
            this.CacheMissCount.Text = "";
            // 
            // AirportCountLabel
            // 
            this.AirportCountLabel.AutoSize = true;
            this.AirportCountLabel.Location = new System.Drawing.Point(13, 24);
            this.AirportCountLabel.Name = "AirportCountLabel";
            this.AirportCountLabel.Size = new System.Drawing.Size(68, 13);
            this.AirportCountLabel.TabIndex = 57;
            this.AirportCountLabel.Text = "Airport Count";
            // 
            // CacheHitsLabel
            // 
            this.CacheHitsLabel.AutoSize = true;
            this.CacheHitsLabel.Location = new System.Drawing.Point(8, 89);
            this.CacheHitsLabel.Name = "CacheHitsLabel";
            this.CacheHitsLabel.Size = new System.Drawing.Size(59, 13);
            this.CacheHitsLabel.TabIndex = 59;
            this.CacheHitsLabel.Text = "Cache Hits";
            // 
            // AirportCount
            // 
            this.AirportCount.Location = new System.Drawing.Point(11, 42);
            this.AirportCount.MaxLength = 3;
            this.AirportCount.Multiline = false;
            this.AirportCount.Name = "AirportCount";
            this.AirportCount.ReadOnly = true;
            this.AirportCount.Size = new System.Drawing.Size(124, 23);
            this.AirportCount.TabIndex = 56;
            this.AirportCount.Text = "";
            // 
            // CacheHitCount
            // 
            this.CacheHitCount.Location = new System.Drawing.Point(11, 105);
            this.CacheHitCount.MaxLength = 3;
            this.CacheHitCount.Multiline = false;
            this.CacheHitCount.Name = "CacheHitCount";
            this.CacheHitCount.ReadOnly = true;
            this.CacheHitCount.Size = new System.Drawing.Size(124, 23);
            this.CacheHitCount.TabIndex = 58;
            this.CacheHitCount.Text = "";
            // 
            // AircraftStatsGroup
            // 
            this.AircraftStatsGroup.Controls.Add(this.STBOperatedAircraftControl);
            this.AircraftStatsGroup.Controls.Add(this.DuplicateFlightsControl);
            this.AircraftStatsGroup.Controls.Add(this.DuplicateFlightsLabel);
            this.AircraftStatsGroup.Controls.Add(this.STBOperatedAircraft);
            this.AircraftStatsGroup.Controls.Add(this.FSAICountLabel);
            this.AircraftStatsGroup.Controls.Add(this.MTBFlightCountLabel);
            this.AircraftStatsGroup.Controls.Add(this.FSAICount);
            this.AircraftStatsGroup.Controls.Add(this.STBFlightCount);
            this.AircraftStatsGroup.Location = new System.Drawing.Point(15, 22);
            this.AircraftStatsGroup.Name = "AircraftStatsGroup";
            this.AircraftStatsGroup.Size = new System.Drawing.Size(212, 258);
            this.AircraftStatsGroup.TabIndex = 60;
            this.AircraftStatsGroup.TabStop = false;
            this.AircraftStatsGroup.Text = "Aircraft";
            // 
            // STBOperatedAircraftControl
            // 
            this.STBOperatedAircraftControl.Location = new System.Drawing.Point(9, 102);
            this.STBOperatedAircraftControl.MaxLength = 3;
            this.STBOperatedAircraftControl.Multiline = false;
            this.STBOperatedAircraftControl.Name = "STBOperatedAircraftControl";
            this.STBOperatedAircraftControl.ReadOnly = true;
            this.STBOperatedAircraftControl.Size = new System.Drawing.Size(194, 23);
            this.STBOperatedAircraftControl.TabIndex = 63;
            this.STBOperatedAircraftControl.Text = "";
            // 
            // DuplicateFlightsControl
            // 
            this.DuplicateFlightsControl.Location = new System.Drawing.Point(9, 225);
            this.DuplicateFlightsControl.MaxLength = 3;
            this.DuplicateFlightsControl.Multiline = false;
            this.DuplicateFlightsControl.Name = "DuplicateFlightsControl";
            this.DuplicateFlightsControl.ReadOnly = true;
            this.DuplicateFlightsControl.Size = new System.Drawing.Size(194, 23);
            this.DuplicateFlightsControl.TabIndex = 61;
            this.DuplicateFlightsControl.Text = "";
            // 
            // DuplicateFlightsLabel
            // 
            this.DuplicateFlightsLabel.AutoSize = true;
            this.DuplicateFlightsLabel.Location = new System.Drawing.Point(6, 208);
            this.DuplicateFlightsLabel.Name = "DuplicateFlightsLabel";
            this.DuplicateFlightsLabel.Size = new System.Drawing.Size(85, 13);
            this.DuplicateFlightsLabel.TabIndex = 60;
            this.DuplicateFlightsLabel.Text = "Duplicate Flights";
            // 
            // STBOperatedAircraft
            // 
            this.STBOperatedAircraft.AutoSize = true;
            this.STBOperatedAircraft.Location = new System.Drawing.Point(9, 85);
            this.STBOperatedAircraft.Name = "STBOperatedAircraft";
            this.STBOperatedAircraft.Size = new System.Drawing.Size(111, 13);
            this.STBOperatedAircraft.TabIndex = 62;
            this.STBOperatedAircraft.Text = "STB Operated Aircraft";
            // 
            // FSAICountLabel
            // 
            this.FSAICountLabel.AutoSize = true;
            this.FSAICountLabel.Location = new System.Drawing.Point(6, 24);
            this.FSAICountLabel.Name = "FSAICountLabel";
            this.FSAICountLabel.Size = new System.Drawing.Size(48, 13);
            this.FSAICountLabel.TabIndex = 57;
            this.FSAICountLabel.Text = "AI Count";
            // 
            // MTBFlightCountLabel
            // 
            this.MTBFlightCountLabel.AutoSize = true;
            this.MTBFlightCountLabel.Location = new System.Drawing.Point(6, 145);
            this.MTBFlightCountLabel.Name = "MTBFlightCountLabel";
            this.MTBFlightCountLabel.Size = new System.Drawing.Size(87, 13);
            this.MTBFlightCountLabel.TabIndex = 59;
            this.MTBFlightCountLabel.Text = "STB Flight Count";
            // 
            // FSAICount
            // 
            this.FSAICount.Location = new System.Drawing.Point(9, 40);
            this.FSAICount.MaxLength = 3;
            this.FSAICount.Multiline = false;
            this.FSAICount.Name = "FSAICount";
            this.FSAICount.ReadOnly = true;
            this.FSAICount.Size = new System.Drawing.Size(197, 23);
            this.FSAICount.TabIndex = 56;
            this.FSAICount.Text = "";
            // 
            // STBFlightCount
            // 
            this.STBFlightCount.Location = new System.Drawing.Point(9, 161);
            this.STBFlightCount.MaxLength = 3;
            this.STBFlightCount.Multiline = false;
            this.STBFlightCount.Name = "STBFlightCount";
            this.STBFlightCount.ReadOnly = true;
            this.STBFlightCount.Size = new System.Drawing.Size(197, 23);
            this.STBFlightCount.TabIndex = 58;
            this.STBFlightCount.Text = "";
            // 
            // CommandsTab
            // 
            this.CommandsTab.AutoScroll = true;
            this.CommandsTab.Controls.Add(this.departureFlapsGroup);
            this.CommandsTab.Controls.Add(this.disposeSimConnect);
            this.CommandsTab.Controls.Add(this.UserAircraftGroup);
            this.CommandsTab.Controls.Add(this.FollowAIGroup);
            this.CommandsTab.Controls.Add(this.STBServerCommandsGroup);
            this.CommandsTab.Controls.Add(this.UnsavedValuesLabel5);
            this.CommandsTab.Controls.Add(this.UnsavedValuesLogo5);
            this.CommandsTab.Controls.Add(this.ReconnectStateLabel5);
            this.CommandsTab.Controls.Add(this.ReconnectStateLogo5);
            this.CommandsTab.Controls.Add(this.ChaseAIGroup);
            this.CommandsTab.Location = new System.Drawing.Point(4, 22);
            this.CommandsTab.Name = "CommandsTab";
            this.CommandsTab.Padding = new System.Windows.Forms.Padding(3);
            this.CommandsTab.Size = new System.Drawing.Size(938, 448);
            this.CommandsTab.TabIndex = 3;
            this.CommandsTab.Text = "Commands";
            this.CommandsTab.UseVisualStyleBackColor = true;
            // 
            // departureFlapsGroup
            // 
            this.departureFlapsGroup.Controls.Add(this.DepartureFlapsLabel);
            this.departureFlapsGroup.Controls.Add(this.DepartureFlapsCtrl);
            this.departureFlapsGroup.Location = new System.Drawing.Point(708, 142);
            this.departureFlapsGroup.Name = "departureFlapsGroup";
            this.departureFlapsGroup.Size = new System.Drawing.Size(211, 80);
            this.departureFlapsGroup.TabIndex = 85;
            this.departureFlapsGroup.TabStop = false;
            this.departureFlapsGroup.Text = "Departure Flaps";
            // 
            // DepartureFlapsLabel
            // 
            this.DepartureFlapsLabel.AutoSize = true;
            this.DepartureFlapsLabel.Location = new System.Drawing.Point(6, 26);
            this.DepartureFlapsLabel.Name = "DepartureFlapsLabel";
            this.DepartureFlapsLabel.Size = new System.Drawing.Size(192, 13);
            this.DepartureFlapsLabel.TabIndex = 50;
            this.DepartureFlapsLabel.Text = "Default Departure Flaps Handle Setting";
            // 
            // DepartureFlapsCtrl
            // 
            this.DepartureFlapsCtrl.Location = new System.Drawing.Point(9, 42);
            this.DepartureFlapsCtrl.MaxLength = 10;
            this.DepartureFlapsCtrl.Multiline = false;
            this.DepartureFlapsCtrl.Name = "DepartureFlapsCtrl";
            this.DepartureFlapsCtrl.Size = new System.Drawing.Size(116, 23);
            this.DepartureFlapsCtrl.TabIndex = 50;
            this.DepartureFlapsCtrl.Text = "";
            this.DepartureFlapsCtrl.TextChanged += new System.EventHandler(this.DefaultDepartureFlapsCtrl_TextChanged);
            // 
            // disposeSimConnect
            // 
            this.disposeSimConnect.AutoSize = true;
            this.disposeSimConnect.Checked = true;
            this.disposeSimConnect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.disposeSimConnect.Location = new System.Drawing.Point(15, 257);
            this.disposeSimConnect.Name = "disposeSimConnect";
            this.disposeSimConnect.Size = new System.Drawing.Size(380, 17);
            this.disposeSimConnect.TabIndex = 86;
            this.disposeSimConnect.Text = "Dispose of the SimConnect Interface after disconnecting from the simulator.";
            this.disposeSimConnect.UseVisualStyleBackColor = true;
            this.disposeSimConnect.CheckedChanged += new System.EventHandler(this.disposeSimConnect_CheckedChanged);
            // 
            // UserAircraftGroup
            // 
            this.UserAircraftGroup.Controls.Add(this.FinalCallEventGroup);
            this.UserAircraftGroup.Controls.Add(this.AutoDock);
            this.UserAircraftGroup.Location = new System.Drawing.Point(307, 103);
            this.UserAircraftGroup.Name = "UserAircraftGroup";
            this.UserAircraftGroup.Size = new System.Drawing.Size(291, 119);
            this.UserAircraftGroup.TabIndex = 84;
            this.UserAircraftGroup.TabStop = false;
            this.UserAircraftGroup.Text = "User Aircraft";
            // 
            // FinalCallEventGroup
            // 
            this.FinalCallEventGroup.Controls.Add(this.SeatBeltFinalCall);
            this.FinalCallEventGroup.Controls.Add(this.AvionicsFinalCall);
            this.FinalCallEventGroup.Location = new System.Drawing.Point(6, 42);
            this.FinalCallEventGroup.Name = "FinalCallEventGroup";
            this.FinalCallEventGroup.Size = new System.Drawing.Size(135, 68);
            this.FinalCallEventGroup.TabIndex = 85;
            this.FinalCallEventGroup.TabStop = false;
            this.FinalCallEventGroup.Text = "Final Call Event";
            // 
            // SeatBeltFinalCall
            // 
            this.SeatBeltFinalCall.AutoSize = true;
            this.SeatBeltFinalCall.Location = new System.Drawing.Point(6, 42);
            this.SeatBeltFinalCall.Name = "SeatBeltFinalCall";
            this.SeatBeltFinalCall.Size = new System.Drawing.Size(116, 17);
            this.SeatBeltFinalCall.TabIndex = 77;
            this.SeatBeltFinalCall.TabStop = true;
            this.SeatBeltFinalCall.Text = "Seatbelt Switch On";
            this.SeatBeltFinalCall.UseVisualStyleBackColor = true;
            // 
            // AvionicsFinalCall
            // 
            this.AvionicsFinalCall.AutoSize = true;
            this.AvionicsFinalCall.Location = new System.Drawing.Point(6, 19);
            this.AvionicsFinalCall.Name = "AvionicsFinalCall";
            this.AvionicsFinalCall.Size = new System.Drawing.Size(117, 17);
            this.AvionicsFinalCall.TabIndex = 76;
            this.AvionicsFinalCall.TabStop = true;
            this.AvionicsFinalCall.Text = "Avionics Switch On";
            this.AvionicsFinalCall.UseVisualStyleBackColor = true;
            this.AvionicsFinalCall.CheckedChanged += new System.EventHandler(this.AvionicsFinalCall_CheckedChanged);
            // 
            // AutoDock
            // 
            this.AutoDock.AutoSize = true;
            this.AutoDock.Checked = true;
            this.AutoDock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoDock.Location = new System.Drawing.Point(6, 19);
            this.AutoDock.Name = "AutoDock";
            this.AutoDock.Size = new System.Drawing.Size(227, 17);
            this.AutoDock.TabIndex = 75;
            this.AutoDock.Text = "Automate Jetway Docking where available";
            this.AutoDock.UseVisualStyleBackColor = true;
            this.AutoDock.CheckedChanged += new System.EventHandler(this.AutoDock_CheckedChanged);
            // 
            // FollowAIGroup
            // 
            this.FollowAIGroup.Controls.Add(this.FollowAIInitialDistanceLabel);
            this.FollowAIGroup.Controls.Add(this.FollowAIInitialDistanceControl);
            this.FollowAIGroup.Location = new System.Drawing.Point(708, 20);
            this.FollowAIGroup.Name = "FollowAIGroup";
            this.FollowAIGroup.Size = new System.Drawing.Size(211, 83);
            this.FollowAIGroup.TabIndex = 84;
            this.FollowAIGroup.TabStop = false;
            this.FollowAIGroup.Text = "Follow AI";
            // 
            // FollowAIInitialDistanceLabel
            // 
            this.FollowAIInitialDistanceLabel.AutoSize = true;
            this.FollowAIInitialDistanceLabel.Location = new System.Drawing.Point(6, 26);
            this.FollowAIInitialDistanceLabel.Name = "FollowAIInitialDistanceLabel";
            this.FollowAIInitialDistanceLabel.Size = new System.Drawing.Size(99, 13);
            this.FollowAIInitialDistanceLabel.TabIndex = 50;
            this.FollowAIInitialDistanceLabel.Text = "Initial Distance (nm)";
            // 
            // FollowAIInitialDistanceControl
            // 
            this.FollowAIInitialDistanceControl.Location = new System.Drawing.Point(9, 42);
            this.FollowAIInitialDistanceControl.MaxLength = 10;
            this.FollowAIInitialDistanceControl.Multiline = false;
            this.FollowAIInitialDistanceControl.Name = "FollowAIInitialDistanceControl";
            this.FollowAIInitialDistanceControl.Size = new System.Drawing.Size(116, 23);
            this.FollowAIInitialDistanceControl.TabIndex = 50;
            this.FollowAIInitialDistanceControl.Text = "";
            this.FollowAIInitialDistanceControl.TextChanged += new System.EventHandler(this.FollowAIInitialDistanceControl_TextChanged);
            // 
            // STBServerCommandsGroup
            // 
            this.STBServerCommandsGroup.Controls.Add(this.SwitchOnShadowControl);
            this.STBServerCommandsGroup.Controls.Add(this.UseSTBServerDeleteAIControl);
            this.STBServerCommandsGroup.Location = new System.Drawing.Point(307, 20);
            this.STBServerCommandsGroup.Name = "STBServerCommandsGroup";
            this.STBServerCommandsGroup.Size = new System.Drawing.Size(291, 67);
            this.STBServerCommandsGroup.TabIndex = 83;
            this.STBServerCommandsGroup.TabStop = false;
            this.STBServerCommandsGroup.Text = "STB Server";
            // 
            // SwitchOnShadowControl
            // 
            this.SwitchOnShadowControl.AutoSize = true;
            this.SwitchOnShadowControl.Checked = true;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }

        #endregion
    }
}
