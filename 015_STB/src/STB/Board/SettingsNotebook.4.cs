using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using STB.Simulator;
using STB.Messages;
using STB.Messages.Extensions;
using STB.Utilities;
using STB.Messages.Departures;

namespace STB.Board
{
    /// <summary>
    /// A form for the user to set various miscellaneous 
    /// user-configurable parameters
    /// </summary>
    public sealed partial class SettingsNotebook : Form
    {
        /// <summary>
        /// Re-reads every caption, label and tooltip from the current language tables, so it can
        /// run again whenever the user switches language. The steps keep one rule: tooltips are
        /// cleared first, and every text set later replaces whatever an earlier step put on the
        /// same control.
        /// </summary>
        public void ApplyNLSToForm()
        {
            // Clears every tooltip on this ToolTip before any are rebuilt. Without it, controls
            // that CreateToolTips does not touch would keep their text in the previous language.
            _settingsTips.RemoveAll();
            // Setting AutomaticDelay also resets the other ToolTip delays from it. With 750 ms,
            // the tip shows after 750 ms, stays for 7500 ms, and reshows after 150 ms.
            _settingsTips.AutomaticDelay = 750;

            // Rebuild the tooltips (anew!)
            CreateToolTips();

            // Per-tab NLS hooks
            ApplyNlsToDeploymentTab();
            // The per-tab hooks run before the assignments below. Any control they set that is
            // also set further down ends up with the later text.
            ApplyNlsToDataInterpretationTab();
            ApplyNlsToBoardControlTab();
            ApplyNlsToPresentationTab();

            // The name is wrapped in a one-element array so it fills the {0} placeholder of each
            // language string that takes arguments.
            String[] simulatorStringArray = { FlightSimulator.GetSimulatorName() };
            SoftwareLevelsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Software_Levels_Group_Text);
            // The string[] binds to String.Format's params object[] through array covariance, so
            // {0} receives the simulator name. A simulator named "X" gives "X Server Version".
            SimVersionLabel.Text = String.Format("{0} Server Version", simulatorStringArray);
            FSClientVersionLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Local_FSClient_Version, simulatorStringArray);
            // Application.ProductName comes from the assembly's product attribute, so the version
            // label follows the built product name.
            String[] nameArray = { Application.ProductName };
            MyTrafficBoardVersionLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Local_SW_Version, nameArray);

            //
            // 'Control' Tab
            //
            HideDepartedDeparturesControl.Text = Language.GetNLSText(Language.STRING_KEYS.Hide_Departed_Departures);
            // The three remove and reclaim period labels pair with the Minutes_Suffix labels set
            // under the Arrivals and Departures groups.
            TerminatedArrivalPeriodLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Arrival_Remove);
            BaggageReclaimPeriodLabel.Text = Language.GetNLSText(Language.STRING_KEYS.BaggageReclaimPeriod);
            RemoveDeparturesPeriodLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Departure_Remove);
            ArrivalScheduleOffsetLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Arrival_Offset);
            DelayClosedFlightLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Delay_CloseFlight);
            UseSTBServerDeleteAIControl.Text = Language.GetNLSText(Language.STRING_KEYS.Use_STBSERVER_DeleteAI);

            // The chase labels sit in ChaseAIGroup. That group's caption is set further down, with
            // the follow group's.
            ChaseInitialDistanceLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Chase_Initial_Distance);
            ChaseInitialBearingLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Chase_Initial_Bearing);
            ChaseAltitudeOffsetLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Chase_Altitude_Offset);

            SettingsLoadButton.Text = Language.GetNLSText(Language.STRING_KEYS.Load);
            SettingsSaveButton.Text = Language.GetNLSText(Language.STRING_KEYS.Save);
            SettingsResetButton.Text = Language.GetNLSText(Language.STRING_KEYS.Reset_Settings);
            SettingsOKButton.Text = Language.GetNLSText(Language.STRING_KEYS.OK);
            SettingsCancelButton.Text = Language.GetNLSText(Language.STRING_KEYS.Cancel);

            //
            // Tabs' Text
            //
            ControlTab.Text = Language.GetNLSText(Language.STRING_KEYS.Deployment_Tab_Text);
            DataInterpretationTab.Text = Language.GetNLSText(Language.STRING_KEYS.Data_Tab_Text);
            ColoursTab.Text = Language.GetNLSText(Language.STRING_KEYS.Colours_Tab_Text);
            CommandsTab.Text = Language.GetNLSText(Language.STRING_KEYS.Commands_Tab_Text);

            // Arrivals & Departures groups
            ArrivalsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Arrivals_Group_Text);
            DeparturesGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Departures_Group_Text);
            // The three minute suffixes share one key, so a single translation covers every period
            // field.
            MinutesLabel3.Text = Language.GetNLSText(Language.STRING_KEYS.Minutes_Suffix);
            MinutesLabel6.Text = Language.GetNLSText(Language.STRING_KEYS.Minutes_Suffix);
            MinutesLabel10.Text = Language.GetNLSText(Language.STRING_KEYS.Minutes_Suffix);

            // The Chase AI, Follow AI Group box
            ChaseAIGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Chase_AI_Group_Text);
            FollowAIGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Follow_AI_Group_Text);
            FollowAIInitialDistanceLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Chase_AI_Initial_Distance);

            // Airline Logos group
            AirlineLogoHeightLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Airline_Logo_Height);
            AirlineLogoWidthLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Airline_Logo_Width);
            AirlineLogosGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Airline_Logos_Group_Control_Text);
            // Both logo groups use the same Pixels key for their unit labels.
            PixelsLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Pixels);
            PixelsLabel2.Text = Language.GetNLSText(Language.STRING_KEYS.Pixels);

            // Airport Logos group
            AirportLogoHeightLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Airline_Logo_Height);
            AirportLogoWidthLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Airline_Logo_Width);
            AirportLogosGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Airport_Logos_Group_Control_Text);
            PixelsLabel3.Text = Language.GetNLSText(Language.STRING_KEYS.Pixels);
            PixelsLabel4.Text = Language.GetNLSText(Language.STRING_KEYS.Pixels);

            // User logos path
            UserLogosPathLabel.Text = Language.GetNLSText(Language.STRING_KEYS.User_Logos_Path_Label);
            UserLogosPathButton.Text = Language.GetNLSText(Language.STRING_KEYS.Find);
            // These tooltips are set after RemoveAll and CreateToolTips, so neither step can wipe
            // them. The label, the button and the path box all show the same hint, so hovering any
            // part of the row explains it.
            _settingsTips.SetToolTip(UserLogosPathLabel, Language.GetNLSText(Language.STRING_KEYS.User_Logos_Path_Tips));
            _settingsTips.SetToolTip(UserLogosPathButton, Language.GetNLSText(Language.STRING_KEYS.User_Logos_Path_Tips));
            _settingsTips.SetToolTip(UserLogosPathControl, Language.GetNLSText(Language.STRING_KEYS.User_Logos_Path_Tips));

            // Presentation tab
            hideDuplicatesControl.Text = Language.GetNLSText(Language.STRING_KEYS.Hide_Duplicate_Flights);

            // The 'Presentation' tab
            ColumnsTab.Text = Language.GetNLSText(Language.STRING_KEYS.Presentation_Columns_Group_Text);
            // Each column check box takes its text from a Show_Column_ key, one per departure
            // board column.
            ShowDepFlightNumCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Flight_Number);
            ShowDepFlightTypeCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Flight_Type);
            ShowDepGateCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Gate);
            ShowDepRunwayCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Runway);
            ShowDepSpeedCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Speed);
            ShowDepAltCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Altitude);
            ShowDepHeadingCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Heading);
            ShowDepAirlineNameCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Airline_Name);
            ShowDepCallSignCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_CallSign);
            ShowDepLogoCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Logo);
            ShowDepAircraftTypeCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Aircraft_Type);
            ShowDepAircraftTitleCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Aircraft_Title);
            ShowDepAircraftRegCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_Aircraft_Registration);
            ShowDepFsIdCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_FSObjectID);
            ShowDepFsStateCtrl.Text = Language.GetNLSText(Language.STRING_KEYS.Show_Column_FSState);

            //
            // The 'Status' tab
            //
            StatisticsTab.Text = Language.GetNLSText(Language.STRING_KEYS.Status_Tab_Text);

            // The 'Aircraft' group
            AircraftStatsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.FS_Labels_Group_Text);
            // Count labels take a name argument through the same one-element arrays built above,
            // the simulator name here and the product name on the next line.
            FSAICountLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FS_AI_Count_Label, simulatorStringArray);
            MTBFlightCountLabel.Text = Language.GetNLSText(Language.STRING_KEYS.MTB_Flight_Count_Label, nameArray);

            // The 'Airport' group
            AirportStatsGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Airport_Group_Text);
            AirportCountLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Airport_Count_Label);
            CacheHitsLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Cache_Hits_Label);
            CacheMissesLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Cache_Misses_Label);
            CacheDeletionsLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Cache_Deletions_Label);

            //
            // The 'Objects' tab
            //
            ObjectsTab.Text = Language.GetNLSText(Language.STRING_KEYS.Objects_Tab_Text);
            TextLoadingLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Text_Loader_Text);
            EditAircraftChoice.Text = Language.GetNLSText(Language.STRING_KEYS.Edit_Type_Choice_Aircraft);
            EditAirlinesChoice.Text = Language.GetNLSText(Language.STRING_KEYS.Edit_Type_Choice_Airlines);
            EditAirportChoice.Text = Language.GetNLSText(Language.STRING_KEYS.Edit_Type_Choice_Airport);
            // This choice takes its text from the Edit_Type_Choice_Remote key.
            EditCallsignOverridesChoice.Text= Language.GetNLSText(Language.STRING_KEYS.Edit_Type_Choice_Remote);
            EditArrivalStatesChoice.Text = Language.GetNLSText(Language.STRING_KEYS.Edit_Type_Choice_Arr_States);
            EditDepartureStatesChoice.Text = Language.GetNLSText(Language.STRING_KEYS.Edit_Type_Choice_Dep_States);
            EditHeadingsChoice.Text = Language.GetNLSText(Language.STRING_KEYS.Edit_Type_Choice_Headings);
            LoadTextButton.Text = Language.GetNLSText(Language.STRING_KEYS.Load_Text);
            LoadDefaultTextButton.Text = Language.GetNLSText(Language.STRING_KEYS.Load_Default_Text);

            // The 'Filter' group
            FilterGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Filter_Group_Text);
            DuplicateFlightsLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Duplicate_Flights_Label);

            // The three mode buttons share one group, so only their captions change here. Which
            // one is checked is left as it is.
            DisplayModeGroup.Text = Language.GetNLSText(Language.STRING_KEYS.Display_Mode_Text);
            SummaryModeButton.Text = Language.GetNLSText(Language.STRING_KEYS.Summary_Choice);
            HistoricalModeButton.Text = Language.GetNLSText(Language.STRING_KEYS.Historical_Choice);
            PredictionModeButton.Text = Language.GetNLSText(Language.STRING_KEYS.Prediction_Choice);

            SwitchOnShadowControl.Text = Language.GetNLSText(Language.STRING_KEYS.Shadows_On);
            // The restart prompt names the simulator through simulatorStringArray, so it matches
            // the version labels above.
            RestartFSLabel.Text = Language.GetNLSText(Language.STRING_KEYS.Restart_Sim, simulatorStringArray);

            STBOperatedAircraft.Text = Language.GetNLSText(Language.STRING_KEYS.STB_Operated_Aircraft);

            // Set this 'modified' label in the various tabs
            String unsavedString = Language.GetNLSText(Language.STRING_KEYS.Settings_Unsaved);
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
