using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace STB.Board
{
    public sealed partial class SettingsNotebook : Form
    {
        private void InitializeComponentPart2()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsNotebook));
            SwitchOnShadowControl.CheckState = CheckState.Checked;
            SwitchOnShadowControl.Location = new System.Drawing.Point(6, 19);
            SwitchOnShadowControl.Name = "SwitchOnShadowControl";
            SwitchOnShadowControl.Size = new System.Drawing.Size(246, 17);
            SwitchOnShadowControl.TabIndex = 75;
            SwitchOnShadowControl.Text = "Switch to AI View when Shadow AI is selected";
            SwitchOnShadowControl.UseVisualStyleBackColor = true;
            SwitchOnShadowControl.CheckedChanged += new EventHandler(SwitchOnShadowControl_CheckedChanged);
            // 
            // UseSTBServerDeleteAIControl
            // 
            UseSTBServerDeleteAIControl.AutoSize = true;
            UseSTBServerDeleteAIControl.Location = new System.Drawing.Point(6, 42);
            UseSTBServerDeleteAIControl.Name = "UseSTBServerDeleteAIControl";
            UseSTBServerDeleteAIControl.Size = new System.Drawing.Size(198, 17);
            UseSTBServerDeleteAIControl.TabIndex = 79;
            UseSTBServerDeleteAIControl.Text = "Use STB Server to Delete AI Aircraft";
            UseSTBServerDeleteAIControl.UseVisualStyleBackColor = true;
            UseSTBServerDeleteAIControl.CheckedChanged += new EventHandler(UseSTBServerDeleteAIControl_CheckedChanged);
            // 
            // UnsavedValuesLabel5
            // 
            UnsavedValuesLabel5.AutoSize = true;
            UnsavedValuesLabel5.Location = new System.Drawing.Point(56, 372);
            UnsavedValuesLabel5.Name = "UnsavedValuesLabel5";
            UnsavedValuesLabel5.Size = new System.Drawing.Size(153, 13);
            UnsavedValuesLabel5.TabIndex = 73;
            UnsavedValuesLabel5.Text = "Changes have not been saved";
            // 
            // UnsavedValuesLogo5
            // 
            UnsavedValuesLogo5.Image = ((Image)(resources.GetObject("UnsavedValuesLogo5.Image")));
            UnsavedValuesLogo5.InitialImage = ((Image)(resources.GetObject("UnsavedValuesLogo5.InitialImage")));
            UnsavedValuesLogo5.Location = new System.Drawing.Point(6, 357);
            UnsavedValuesLogo5.Name = "UnsavedValuesLogo5";
            UnsavedValuesLogo5.Size = new System.Drawing.Size(44, 40);
            UnsavedValuesLogo5.TabIndex = 72;
            UnsavedValuesLogo5.TabStop = false;
            // 
            // ReconnectStateLabel5
            // 
            ReconnectStateLabel5.AutoSize = true;
            ReconnectStateLabel5.Location = new System.Drawing.Point(56, 416);
            ReconnectStateLabel5.Name = "ReconnectStateLabel5";
            ReconnectStateLabel5.Size = new System.Drawing.Size(350, 13);
            ReconnectStateLabel5.TabIndex = 71;
            ReconnectStateLabel5.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            // 
            // ReconnectStateLogo5
            // 
            ReconnectStateLogo5.Image = ((Image)(resources.GetObject("ReconnectStateLogo5.Image")));
            ReconnectStateLogo5.InitialImage = ((Image)(resources.GetObject("ReconnectStateLogo5.InitialImage")));
            ReconnectStateLogo5.Location = new System.Drawing.Point(6, 403);
            ReconnectStateLogo5.Name = "ReconnectStateLogo5";
            ReconnectStateLogo5.Size = new System.Drawing.Size(44, 40);
            ReconnectStateLogo5.TabIndex = 70;
            ReconnectStateLogo5.TabStop = false;
            // 
            // ChaseAIGroup
            // 
            ChaseAIGroup.Controls.Add(ChaseInitialDistanceLabel);
            ChaseAIGroup.Controls.Add(ChaseAltitudeOffsetLabel);
            ChaseAIGroup.Controls.Add(ChaseInitialDistance);
            ChaseAIGroup.Controls.Add(ChaseAltitudeOffsetControl);
            ChaseAIGroup.Controls.Add(ChaseInitialBearing);
            ChaseAIGroup.Controls.Add(ChaseInitialBearingLabel);
            ChaseAIGroup.Location = new System.Drawing.Point(15, 20);
            ChaseAIGroup.Name = "ChaseAIGroup";
            ChaseAIGroup.Size = new System.Drawing.Size(163, 202);
            ChaseAIGroup.TabIndex = 50;
            ChaseAIGroup.TabStop = false;
            ChaseAIGroup.Text = "Chase AI ";
            // 
            // ChaseInitialDistanceLabel
            // 
            ChaseInitialDistanceLabel.AutoSize = true;
            ChaseInitialDistanceLabel.Location = new System.Drawing.Point(6, 28);
            ChaseInitialDistanceLabel.Name = "ChaseInitialDistanceLabel";
            ChaseInitialDistanceLabel.Size = new System.Drawing.Size(99, 13);
            ChaseInitialDistanceLabel.TabIndex = 45;
            ChaseInitialDistanceLabel.Text = "Initial Distance (nm)";
            // 
            // ChaseAltitudeOffsetLabel
            // 
            ChaseAltitudeOffsetLabel.AutoSize = true;
            ChaseAltitudeOffsetLabel.Location = new System.Drawing.Point(6, 144);
            ChaseAltitudeOffsetLabel.Name = "ChaseAltitudeOffsetLabel";
            ChaseAltitudeOffsetLabel.Size = new System.Drawing.Size(99, 13);
            ChaseAltitudeOffsetLabel.TabIndex = 49;
            ChaseAltitudeOffsetLabel.Text = "Height Offset (Feet)";
            // 
            // ChaseInitialDistance
            // 
            ChaseInitialDistance.Location = new System.Drawing.Point(7, 44);
            ChaseInitialDistance.MaxLength = 10;
            ChaseInitialDistance.Multiline = false;
            ChaseInitialDistance.Name = "ChaseInitialDistance";
            ChaseInitialDistance.Size = new System.Drawing.Size(116, 23);
            ChaseInitialDistance.TabIndex = 44;
            ChaseInitialDistance.Text = "";
            ChaseInitialDistance.TextChanged += new EventHandler(LatitudeOffsetControl_TextChanged);
            // 
            // ChaseAltitudeOffsetControl
            // 
            ChaseAltitudeOffsetControl.Location = new System.Drawing.Point(9, 160);
            ChaseAltitudeOffsetControl.MaxLength = 5;
            ChaseAltitudeOffsetControl.Multiline = false;
            ChaseAltitudeOffsetControl.Name = "ChaseAltitudeOffsetControl";
            ChaseAltitudeOffsetControl.Size = new System.Drawing.Size(116, 23);
            ChaseAltitudeOffsetControl.TabIndex = 48;
            ChaseAltitudeOffsetControl.Text = "";
            ChaseAltitudeOffsetControl.TextChanged += new EventHandler(AltitudeOffsetControl_TextChanged);
            // 
            // ChaseInitialBearing
            // 
            ChaseInitialBearing.Location = new System.Drawing.Point(7, 99);
            ChaseInitialBearing.MaxLength = 10;
            ChaseInitialBearing.Multiline = false;
            ChaseInitialBearing.Name = "ChaseInitialBearing";
            ChaseInitialBearing.Size = new System.Drawing.Size(116, 23);
            ChaseInitialBearing.TabIndex = 46;
            ChaseInitialBearing.Text = "";
            ChaseInitialBearing.TextChanged += new EventHandler(LongitudeOffsetControl_TextChanged);
            // 
            // ChaseInitialBearingLabel
            // 
            ChaseInitialBearingLabel.AutoSize = true;
            ChaseInitialBearingLabel.Location = new System.Drawing.Point(6, 83);
            ChaseInitialBearingLabel.Name = "ChaseInitialBearingLabel";
            ChaseInitialBearingLabel.Size = new System.Drawing.Size(119, 13);
            ChaseInitialBearingLabel.TabIndex = 47;
            ChaseInitialBearingLabel.Text = "Initial Bearing (Degrees)";
            // 
            // DataInterpretationTab
            // 
            DataInterpretationTab.AutoScroll = true;
            DataInterpretationTab.Controls.Add(CommonGroup);
            DataInterpretationTab.Controls.Add(ut2InterpretationGroup);
            DataInterpretationTab.Controls.Add(DisplayModeGroup);
            DataInterpretationTab.Controls.Add(UnsavedValuesLabel2);
            DataInterpretationTab.Controls.Add(UnsavedValuesLogo2);
            DataInterpretationTab.Controls.Add(ReconnectStateLabel2);
            DataInterpretationTab.Controls.Add(ReconnectStateLogo2);
            DataInterpretationTab.Controls.Add(DeparturesGroup);
            DataInterpretationTab.Controls.Add(ArrivalsGroup);
            DataInterpretationTab.Location = new System.Drawing.Point(4, 22);
            DataInterpretationTab.Name = "DataInterpretationTab";
            DataInterpretationTab.Padding = new Padding(3);
            DataInterpretationTab.Size = new System.Drawing.Size(938, 448);
            DataInterpretationTab.TabIndex = 2;
            DataInterpretationTab.Text = "Data Interpretation";
            DataInterpretationTab.UseVisualStyleBackColor = true;
            // 
            // CommonGroup
            // 
            CommonGroup.Controls.Add(DistancePrecisionControl);
            CommonGroup.Controls.Add(label1);
            CommonGroup.Controls.Add(DistancePrecisionLabel);
            CommonGroup.Controls.Add(HideIncompleteFlightsControl);
            CommonGroup.Controls.Add(RemoveDelayedFlightLabel);
            CommonGroup.Controls.Add(RemoveDelayedFlightControl);
            CommonGroup.Controls.Add(hideDuplicatesControl);            
            CommonGroup.Location = new System.Drawing.Point(676, 19);
            CommonGroup.Name = "CommonGroup";
            CommonGroup.Size = new System.Drawing.Size(254, 166);
            CommonGroup.TabIndex = 96;
            CommonGroup.TabStop = false;
            CommonGroup.Text = "Common";
            // 
            // DistancePrecisionControl
            // 
            DistancePrecisionControl.Location = new System.Drawing.Point(206, 131);
            DistancePrecisionControl.MaxLength = 1;
            DistancePrecisionControl.Multiline = false;
            DistancePrecisionControl.Name = "DistancePrecisionControl";
            DistancePrecisionControl.Size = new System.Drawing.Size(42, 23);
            DistancePrecisionControl.TabIndex = 50;
            DistancePrecisionControl.Text = "";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(58, 40);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(44, 13);
            label1.TabIndex = 71;
            label1.Text = "Minutes";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // DistancePrecisionLabel
            // 
            DistancePrecisionLabel.AutoSize = true;
            DistancePrecisionLabel.Location = new System.Drawing.Point(6, 134);
            DistancePrecisionLabel.Name = "DistancePrecisionLabel";
            DistancePrecisionLabel.Size = new System.Drawing.Size(153, 13);
            DistancePrecisionLabel.TabIndex = 51;
            DistancePrecisionLabel.Text = "Distance Calculation Precision:";
            // 
            // HideIncompleteFlightsControl
            // 
            HideIncompleteFlightsControl.AutoSize = true;
            HideIncompleteFlightsControl.Location = new System.Drawing.Point(9, 104);
            HideIncompleteFlightsControl.Name = "HideIncompleteFlightsControl";
            HideIncompleteFlightsControl.Size = new System.Drawing.Size(136, 17);
            HideIncompleteFlightsControl.TabIndex = 68;
            HideIncompleteFlightsControl.Text = "Hide Incomplete Flights";
            HideIncompleteFlightsControl.UseVisualStyleBackColor = true;
            HideIncompleteFlightsControl.CheckedChanged += new EventHandler(HideIncompleteFlightsControl_CheckedChanged);
            // 
            // RemoveDelayedFlightLabel
            // 
            RemoveDelayedFlightLabel.AutoSize = true;
            RemoveDelayedFlightLabel.Location = new System.Drawing.Point(6, 20);
            RemoveDelayedFlightLabel.Name = "RemoveDelayedFlightLabel";
            RemoveDelayedFlightLabel.Size = new System.Drawing.Size(218, 13);
            RemoveDelayedFlightLabel.TabIndex = 68;
            RemoveDelayedFlightLabel.Text = "Remove Delayed and Canceled Flights after:";
            // 
            // RemoveDelayedFlightControl
            // 
            RemoveDelayedFlightControl.Location = new System.Drawing.Point(9, 37);
            RemoveDelayedFlightControl.MaxLength = 3;
            RemoveDelayedFlightControl.Multiline = false;
            RemoveDelayedFlightControl.Name = "RemoveDelayedFlightControl";
            RemoveDelayedFlightControl.Size = new System.Drawing.Size(43, 23);
            RemoveDelayedFlightControl.TabIndex = 67;
            RemoveDelayedFlightControl.Text = "";
            // 
            // hideDuplicatesControl
            // 
            hideDuplicatesControl.AutoSize = true;
            hideDuplicatesControl.Location = new System.Drawing.Point(9, 81);
            hideDuplicatesControl.Name = "hideDuplicatesControl";
            hideDuplicatesControl.Size = new System.Drawing.Size(129, 17);
            hideDuplicatesControl.TabIndex = 66;
            hideDuplicatesControl.Text = "Hide Duplicate Flights";
            hideDuplicatesControl.UseVisualStyleBackColor = true;
            hideDuplicatesControl.CheckedChanged += new EventHandler(hideDuplicatesControl_CheckedChanged);
            // 
            // ut2InterpretationGroup
            // 
            ut2InterpretationGroup.Controls.Add(NotInServicePeriodLabel);
            ut2InterpretationGroup.Controls.Add(MinutesLabel10);
            ut2InterpretationGroup.Controls.Add(NotInServicePeriodControl);
            ut2InterpretationGroup.Controls.Add(hideNISAircraftControl);
            ut2InterpretationGroup.Location = new System.Drawing.Point(676, 213);
            ut2InterpretationGroup.Name = "ut2InterpretationGroup";
            ut2InterpretationGroup.Size = new System.Drawing.Size(254, 123);
            ut2InterpretationGroup.TabIndex = 95;
            ut2InterpretationGroup.TabStop = false;
            ut2InterpretationGroup.Text = "Utimate Traffic 2";
            // 
            // NotInServicePeriodLabel
            // 
            NotInServicePeriodLabel.AutoSize = true;
            NotInServicePeriodLabel.Location = new System.Drawing.Point(6, 62);
            NotInServicePeriodLabel.Name = "NotInServicePeriodLabel";
            NotInServicePeriodLabel.Size = new System.Drawing.Size(189, 13);
            NotInServicePeriodLabel.TabIndex = 67;
            NotInServicePeriodLabel.Text = "Remove \"Not In Service\" Aircraft After";
            // 
            // MinutesLabel10
            // 
            MinutesLabel10.AutoSize = true;
            MinutesLabel10.Location = new System.Drawing.Point(57, 81);
            MinutesLabel10.Name = "MinutesLabel10";
            MinutesLabel10.Size = new System.Drawing.Size(44, 13);
            MinutesLabel10.TabIndex = 67;
            MinutesLabel10.Text = "Minutes";
            // 
            // NotInServicePeriodControl
            // 
            NotInServicePeriodControl.Location = new System.Drawing.Point(9, 78);
            NotInServicePeriodControl.MaxLength = 3;
            NotInServicePeriodControl.Multiline = false;
            NotInServicePeriodControl.Name = "NotInServicePeriodControl";
            NotInServicePeriodControl.Size = new System.Drawing.Size(42, 23);
            NotInServicePeriodControl.TabIndex = 67;
            NotInServicePeriodControl.Text = "";
            // 
            // hideNISAircraftControl
            // 
            hideNISAircraftControl.AutoSize = true;
            hideNISAircraftControl.Location = new System.Drawing.Point(9, 29);
            hideNISAircraftControl.Name = "hideNISAircraftControl";
            hideNISAircraftControl.Size = new System.Drawing.Size(165, 17);
            hideNISAircraftControl.TabIndex = 67;
            hideNISAircraftControl.Text = "Hide \"Not In Service\" Aircraft";
            hideNISAircraftControl.UseVisualStyleBackColor = true;
            hideNISAircraftControl.CheckedChanged += new EventHandler(hideNISAircraftControl_CheckedChanged);
            // 
            // DisplayModeGroup
            // 
            DisplayModeGroup.Controls.Add(HonourVfrSliders);
            DisplayModeGroup.Controls.Add(HonourIfrSliders);
            DisplayModeGroup.Controls.Add(PredictionPeriodLabel);
            DisplayModeGroup.Controls.Add(PredictionPeriodControl);
            DisplayModeGroup.Controls.Add(PredictionModeButton);
            DisplayModeGroup.Controls.Add(SummaryModeButton);
            DisplayModeGroup.Controls.Add(HistoricalModeButton);
            DisplayModeGroup.Location = new System.Drawing.Point(18, 19);
            DisplayModeGroup.Name = "DisplayModeGroup";
            DisplayModeGroup.Size = new System.Drawing.Size(205, 215);
            DisplayModeGroup.TabIndex = 94;
            DisplayModeGroup.TabStop = false;
            DisplayModeGroup.Text = "Level of Detail";
            // 
            // HonourVfrSliders
            // 
            HonourVfrSliders.AutoSize = true;
            HonourVfrSliders.Location = new System.Drawing.Point(9, 186);
            HonourVfrSliders.Name = "HonourVfrSliders";
            HonourVfrSliders.Size = new System.Drawing.Size(182, 17);
            HonourVfrSliders.TabIndex = 94;
            HonourVfrSliders.Text = "Honour VFR Traffic Slider Values";
            HonourVfrSliders.UseVisualStyleBackColor = true;
            HonourVfrSliders.CheckedChanged += new EventHandler(HonourVfrSliders_CheckedChanged);
            // 
            // HonourIfrSliders
            // 
            HonourIfrSliders.AutoSize = true;
            HonourIfrSliders.Location = new System.Drawing.Point(9, 162);
            HonourIfrSliders.Name = "HonourIfrSliders";
            HonourIfrSliders.Size = new System.Drawing.Size(178, 17);
            HonourIfrSliders.TabIndex = 69;
            HonourIfrSliders.Text = "Honour IFR Traffic Slider Values";
            HonourIfrSliders.UseVisualStyleBackColor = true;
            HonourIfrSliders.CheckedChanged += new EventHandler(HonourIfrSliders_CheckedChanged);
            // 
            // PredictionPeriodLabel
            // 
            PredictionPeriodLabel.AutoSize = true;
            PredictionPeriodLabel.Enabled = false;
            PredictionPeriodLabel.Location = new System.Drawing.Point(6, 101);
            PredictionPeriodLabel.Name = "PredictionPeriodLabel";
            PredictionPeriodLabel.Size = new System.Drawing.Size(157, 13);
            PredictionPeriodLabel.TabIndex = 74;
            PredictionPeriodLabel.Text = "Future Prediction Period (Hours)";
            // 
            // PredictionPeriodControl
            // 
            PredictionPeriodControl.Enabled = false;
            PredictionPeriodControl.FormattingEnabled = true;
            PredictionPeriodControl.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8",
            "12",
            "18"});
            PredictionPeriodControl.Location = new System.Drawing.Point(9, 120);
            PredictionPeriodControl.Name = "PredictionPeriodControl";
            PredictionPeriodControl.Size = new System.Drawing.Size(154, 21);
            PredictionPeriodControl.TabIndex = 75;
            PredictionPeriodControl.Text = "Select a value";
            PredictionPeriodControl.SelectedIndexChanged += new EventHandler(PredictionPeriodControl_SelectedIndexChanged);
            PredictionPeriodControl.TextChanged += new EventHandler(PredictionPeriodControl_TextChanged);
            // 
            // PredictionModeButton
            // 
            PredictionModeButton.AllowDrop = true;
            PredictionModeButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            PredictionModeButton.ImageAlign = ContentAlignment.MiddleLeft;
            PredictionModeButton.Location = new System.Drawing.Point(9, 65);
            PredictionModeButton.Name = "PredictionModeButton";
            PredictionModeButton.Size = new System.Drawing.Size(84, 17);
            PredictionModeButton.TabIndex = 93;
            PredictionModeButton.Text = "Prediction";
            PredictionModeButton.UseVisualStyleBackColor = true;
            PredictionModeButton.CheckedChanged += new EventHandler(PredictionButton_CheckedChanged);
            // 
            // SummaryModeButton
            // 
            SummaryModeButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            SummaryModeButton.Location = new System.Drawing.Point(9, 19);
            SummaryModeButton.Name = "SummaryModeButton";
            SummaryModeButton.Size = new System.Drawing.Size(84, 17);
            SummaryModeButton.TabIndex = 91;
            SummaryModeButton.Text = "Summary ";
            SummaryModeButton.UseVisualStyleBackColor = true;
            SummaryModeButton.CheckedChanged += new EventHandler(SummaryModeButton_CheckedChanged);
            // 
            // HistoricalModeButton
            // 
            HistoricalModeButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            HistoricalModeButton.ImageAlign = ContentAlignment.MiddleLeft;
            HistoricalModeButton.Location = new System.Drawing.Point(9, 42);
            HistoricalModeButton.Name = "HistoricalModeButton";
            HistoricalModeButton.Size = new System.Drawing.Size(84, 17);
            HistoricalModeButton.TabIndex = 92;
            HistoricalModeButton.Text = "Historical";
            HistoricalModeButton.UseVisualStyleBackColor = true;
            HistoricalModeButton.CheckedChanged += new EventHandler(DetailedModeButton_CheckedChanged);
            // 
            // UnsavedValuesLabel2
            // 
            UnsavedValuesLabel2.AutoSize = true;
            UnsavedValuesLabel2.Location = new System.Drawing.Point(56, 372);
            UnsavedValuesLabel2.Name = "UnsavedValuesLabel2";
            UnsavedValuesLabel2.Size = new System.Drawing.Size(153, 13);
            UnsavedValuesLabel2.TabIndex = 73;
            UnsavedValuesLabel2.Text = "Changes have not been saved";
            // 
            // UnsavedValuesLogo2
            // 
            UnsavedValuesLogo2.Image = ((Image)(resources.GetObject("UnsavedValuesLogo2.Image")));
            UnsavedValuesLogo2.InitialImage = ((Image)(resources.GetObject("UnsavedValuesLogo2.InitialImage")));
            UnsavedValuesLogo2.Location = new System.Drawing.Point(6, 357);
            UnsavedValuesLogo2.Name = "UnsavedValuesLogo2";
            UnsavedValuesLogo2.Size = new System.Drawing.Size(44, 40);
            UnsavedValuesLogo2.TabIndex = 72;
            UnsavedValuesLogo2.TabStop = false;
            // 
            // ReconnectStateLabel2
            // 
            ReconnectStateLabel2.AutoSize = true;
            ReconnectStateLabel2.Location = new System.Drawing.Point(56, 416);
            ReconnectStateLabel2.Name = "ReconnectStateLabel2";
            ReconnectStateLabel2.Size = new System.Drawing.Size(350, 13);
            ReconnectStateLabel2.TabIndex = 67;
            ReconnectStateLabel2.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            // 
            // ReconnectStateLogo2
            // 
            ReconnectStateLogo2.Image = ((Image)(resources.GetObject("ReconnectStateLogo2.Image")));
            ReconnectStateLogo2.InitialImage = ((Image)(resources.GetObject("ReconnectStateLogo2.InitialImage")));
            ReconnectStateLogo2.Location = new System.Drawing.Point(6, 403);
            ReconnectStateLogo2.Name = "ReconnectStateLogo2";
            ReconnectStateLogo2.Size = new System.Drawing.Size(44, 40);
            ReconnectStateLogo2.TabIndex = 66;
            ReconnectStateLogo2.TabStop = false;
            // 
            // DeparturesGroup
            // 
            DeparturesGroup.Controls.Add(DefaultNonBglDepTimesCtrl);
            DeparturesGroup.Controls.Add(ExtendFinalCallLabel);
            DeparturesGroup.Controls.Add(ExtendFinalCallCtrl);
            DeparturesGroup.Controls.Add(DelayClosedFlightControl);
            DeparturesGroup.Controls.Add(DelayClosedFlightLabel);
            DeparturesGroup.Controls.Add(MinutesLabel6);
            DeparturesGroup.Controls.Add(RemoveDeparturesPeriodControl);
            DeparturesGroup.Controls.Add(RemoveDeparturesPeriodLabel);
            DeparturesGroup.Controls.Add(HideDepartedDeparturesControl);
            DeparturesGroup.Controls.Add(RemainsInViewPeriodControl);
            DeparturesGroup.Location = new System.Drawing.Point(329, 19);
            DeparturesGroup.Name = "DeparturesGroup";
            DeparturesGroup.Size = new System.Drawing.Size(264, 179);
            DeparturesGroup.TabIndex = 45;
            DeparturesGroup.TabStop = false;
            DeparturesGroup.Text = "Departures";
            // 
            // DefaultNonBglDepTimesCtrl
            // 
            DefaultNonBglDepTimesCtrl.AutoSize = true;
            DefaultNonBglDepTimesCtrl.Location = new System.Drawing.Point(9, 145);
            DefaultNonBglDepTimesCtrl.Name = "DefaultNonBglDepTimesCtrl";
            DefaultNonBglDepTimesCtrl.Size = new System.Drawing.Size(245, 17);
            DefaultNonBglDepTimesCtrl.TabIndex = 74;
            DefaultNonBglDepTimesCtrl.Text = "Update Departure Times for Incomplete Flights";
            DefaultNonBglDepTimesCtrl.UseVisualStyleBackColor = true;
            DefaultNonBglDepTimesCtrl.CheckedChanged += new EventHandler(DefaultNonBglDepTimesCtrl_CheckedChanged);
            // 
            // ExtendFinalCallLabel
            // 
            ExtendFinalCallLabel.AutoSize = true;
            ExtendFinalCallLabel.Location = new System.Drawing.Point(6, 33);
            ExtendFinalCallLabel.Name = "ExtendFinalCallLabel";
            ExtendFinalCallLabel.Size = new System.Drawing.Size(103, 13);
            ExtendFinalCallLabel.TabIndex = 72;
            ExtendFinalCallLabel.Text = "Extend Final Call for:";
            // 
            // ExtendFinalCallCtrl
            // 
            ExtendFinalCallCtrl.Location = new System.Drawing.Point(194, 30);
            ExtendFinalCallCtrl.MaxLength = 3;
            ExtendFinalCallCtrl.Multiline = false;
            ExtendFinalCallCtrl.Name = "ExtendFinalCallCtrl";
            ExtendFinalCallCtrl.Size = new System.Drawing.Size(42, 23);
            ExtendFinalCallCtrl.TabIndex = 71;
            ExtendFinalCallCtrl.Text = "";
            ExtendFinalCallCtrl.TextChanged += new EventHandler(FinalCallExtendedCtrl_TextChanged);
            // 
            // DelayClosedFlightControl
            // 
            DelayClosedFlightControl.Location = new System.Drawing.Point(194, 58);
            DelayClosedFlightControl.MaxLength = 3;
            DelayClosedFlightControl.Multiline = false;
            DelayClosedFlightControl.Name = "DelayClosedFlightControl";
            DelayClosedFlightControl.Size = new System.Drawing.Size(42, 23);
            DelayClosedFlightControl.TabIndex = 69;
            DelayClosedFlightControl.Text = "";
            DelayClosedFlightControl.TextChanged += new EventHandler(DelayClosedFlightControl_TextChanged);
            // 
            // DelayClosedFlightLabel
            // 
            DelayClosedFlightLabel.AutoSize = true;
            DelayClosedFlightLabel.Location = new System.Drawing.Point(6, 61);
            DelayClosedFlightLabel.Name = "DelayClosedFlightLabel";
            DelayClosedFlightLabel.Size = new System.Drawing.Size(135, 13);
            DelayClosedFlightLabel.TabIndex = 70;
            DelayClosedFlightLabel.Text = "Delay Prepared Flight after:";
            // 
            // MinutesLabel6
            // 
            MinutesLabel6.AutoSize = true;
            MinutesLabel6.Location = new System.Drawing.Point(194, 14);
            MinutesLabel6.Name = "MinutesLabel6";
            MinutesLabel6.Size = new System.Drawing.Size(44, 13);
            MinutesLabel6.TabIndex = 50;
            MinutesLabel6.Text = "Minutes";
            MinutesLabel6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // RemoveDeparturesPeriodControl
            // 
            RemoveDeparturesPeriodControl.Location = new System.Drawing.Point(194, 87);
            RemoveDeparturesPeriodControl.MaxLength = 3;
            RemoveDeparturesPeriodControl.Multiline = false;
            RemoveDeparturesPeriodControl.Name = "RemoveDeparturesPeriodControl";
            RemoveDeparturesPeriodControl.Size = new System.Drawing.Size(42, 23);
            RemoveDeparturesPeriodControl.TabIndex = 53;
            RemoveDeparturesPeriodControl.Text = "";
            RemoveDeparturesPeriodControl.TextChanged += new EventHandler(RemoveDeparturesPeriodControl_TextChanged);
            // 
            // RemoveDeparturesPeriodLabel
            // 
            RemoveDeparturesPeriodLabel.AutoSize = true;
            RemoveDeparturesPeriodLabel.Location = new System.Drawing.Point(6, 90);
            RemoveDeparturesPeriodLabel.Name = "RemoveDeparturesPeriodLabel";
            RemoveDeparturesPeriodLabel.Size = new System.Drawing.Size(154, 13);
            RemoveDeparturesPeriodLabel.TabIndex = 54;
            RemoveDeparturesPeriodLabel.Text = "Remove Departed Flights after:";
            // 
            // HideDepartedDeparturesControl
            // 
            HideDepartedDeparturesControl.AutoSize = true;
            HideDepartedDeparturesControl.Location = new System.Drawing.Point(9, 118);
            HideDepartedDeparturesControl.Name = "HideDepartedDeparturesControl";
            HideDepartedDeparturesControl.Size = new System.Drawing.Size(156, 17);
            HideDepartedDeparturesControl.TabIndex = 31;
            HideDepartedDeparturesControl.Text = "Hide Airbourne Flights after:";
            HideDepartedDeparturesControl.UseVisualStyleBackColor = true;
            HideDepartedDeparturesControl.CheckedChanged += new EventHandler(HideDepartedDeparturesControl_CheckedChanged);
            // 
            // RemainsInViewPeriodControl
            // 
            RemainsInViewPeriodControl.Location = new System.Drawing.Point(194, 116);
            RemainsInViewPeriodControl.MaxLength = 3;
            RemainsInViewPeriodControl.Multiline = false;
            RemainsInViewPeriodControl.Name = "RemainsInViewPeriodControl";
            RemainsInViewPeriodControl.Size = new System.Drawing.Size(43, 23);
            RemainsInViewPeriodControl.TabIndex = 28;
            RemainsInViewPeriodControl.Text = "";
            RemainsInViewPeriodControl.TextChanged += new EventHandler(RemainsInViewPeriodControl_TextChanged);
            // 
            // ArrivalsGroup
            // 
            ArrivalsGroup.Controls.Add(DefaultNonBglArrTimesCtrl);
            ArrivalsGroup.Controls.Add(MinutesLabel3);
            ArrivalsGroup.Controls.Add(TerminatedArrivalPeriodControl);
            ArrivalsGroup.Controls.Add(ArrivalScheduleOffsetControl);
            ArrivalsGroup.Controls.Add(TerminatedArrivalPeriodLabel);
            ArrivalsGroup.Controls.Add(BaggageReclaimPeriodLabel);
            ArrivalsGroup.Controls.Add(BaggageReclaimPeriodControl);
            ArrivalsGroup.Controls.Add(ArrivalScheduleOffsetLabel);
            ArrivalsGroup.Location = new System.Drawing.Point(329, 213);
            ArrivalsGroup.Name = "ArrivalsGroup";
            ArrivalsGroup.Size = new System.Drawing.Size(264, 153);
            ArrivalsGroup.TabIndex = 44;
            ArrivalsGroup.TabStop = false;
            ArrivalsGroup.Text = "Arrivals";
            // 
            // DefaultNonBglArrTimesCtrl
            // 
            DefaultNonBglArrTimesCtrl.AllowDrop = true;
            DefaultNonBglArrTimesCtrl.AutoSize = true;
            DefaultNonBglArrTimesCtrl.Location = new System.Drawing.Point(9, 124);
            DefaultNonBglArrTimesCtrl.Name = "DefaultNonBglArrTimesCtrl";
            DefaultNonBglArrTimesCtrl.Size = new System.Drawing.Size(232, 17);
            DefaultNonBglArrTimesCtrl.TabIndex = 75;
            DefaultNonBglArrTimesCtrl.Text = "Estimate Arrival Times for Incomplete Flights";
            DefaultNonBglArrTimesCtrl.UseVisualStyleBackColor = true;
            DefaultNonBglArrTimesCtrl.CheckedChanged += new EventHandler(DefaultNonBglArrTimesCtrl_CheckedChanged);
            // 
            // MinutesLabel3
            // 
            MinutesLabel3.AutoSize = true;
            MinutesLabel3.Location = new System.Drawing.Point(200, 13);
            MinutesLabel3.Name = "MinutesLabel3";
            MinutesLabel3.Size = new System.Drawing.Size(44, 13);
            MinutesLabel3.TabIndex = 49;
            MinutesLabel3.Text = "Minutes";
            // 
            // TerminatedArrivalPeriodControl
            // 
            TerminatedArrivalPeriodControl.Location = new System.Drawing.Point(199, 88);
            TerminatedArrivalPeriodControl.MaxLength = 3;
            TerminatedArrivalPeriodControl.Multiline = false;
            TerminatedArrivalPeriodControl.Name = "TerminatedArrivalPeriodControl";
            TerminatedArrivalPeriodControl.Size = new System.Drawing.Size(42, 23);
            TerminatedArrivalPeriodControl.TabIndex = 35;
            TerminatedArrivalPeriodControl.Text = "";
            TerminatedArrivalPeriodControl.TextChanged += new EventHandler(TerminatedArrivalPeriodControl_TextChanged);
            // 
            // ArrivalScheduleOffsetControl
            // 
            ArrivalScheduleOffsetControl.Location = new System.Drawing.Point(199, 30);
            ArrivalScheduleOffsetControl.MaxLength = 3;
            ArrivalScheduleOffsetControl.Multiline = false;
            ArrivalScheduleOffsetControl.Name = "ArrivalScheduleOffsetControl";
            ArrivalScheduleOffsetControl.Size = new System.Drawing.Size(42, 23);
            ArrivalScheduleOffsetControl.TabIndex = 39;
            ArrivalScheduleOffsetControl.Text = "";
            ArrivalScheduleOffsetControl.TextChanged += new EventHandler(ArrivalScheduleOffsetControl_TextChanged);
            // 
            // TerminatedArrivalPeriodLabel
            // 
            TerminatedArrivalPeriodLabel.AutoSize = true;
            TerminatedArrivalPeriodLabel.Location = new System.Drawing.Point(6, 91);
            TerminatedArrivalPeriodLabel.Name = "TerminatedArrivalPeriodLabel";
            TerminatedArrivalPeriodLabel.Size = new System.Drawing.Size(154, 13);
            TerminatedArrivalPeriodLabel.TabIndex = 36;
            TerminatedArrivalPeriodLabel.Text = "Remove Diverted Arrivals after:";
            // 
            // BaggageReclaimPeriodLabel
            // 
            BaggageReclaimPeriodLabel.AutoSize = true;
            BaggageReclaimPeriodLabel.Location = new System.Drawing.Point(6, 62);
            BaggageReclaimPeriodLabel.Name = "BaggageReclaimPeriodLabel";
            BaggageReclaimPeriodLabel.Size = new System.Drawing.Size(148, 13);
            BaggageReclaimPeriodLabel.TabIndex = 38;
            BaggageReclaimPeriodLabel.Text = "Remove Parked Arrivals after:";
            // 
            // BaggageReclaimPeriodControl
            // 
            BaggageReclaimPeriodControl.Location = new System.Drawing.Point(199, 59);
            BaggageReclaimPeriodControl.MaxLength = 3;
            BaggageReclaimPeriodControl.Multiline = false;
            BaggageReclaimPeriodControl.Name = "BaggageReclaimPeriodControl";
            BaggageReclaimPeriodControl.Size = new System.Drawing.Size(42, 23);
            BaggageReclaimPeriodControl.TabIndex = 37;
            BaggageReclaimPeriodControl.Text = "";
            BaggageReclaimPeriodControl.TextChanged += new EventHandler(BaggageReclaimPeriodControl_TextChanged);
            // 
            // ArrivalScheduleOffsetLabel
            // 
            ArrivalScheduleOffsetLabel.AutoSize = true;
            ArrivalScheduleOffsetLabel.Location = new System.Drawing.Point(6, 33);
            ArrivalScheduleOffsetLabel.Name = "ArrivalScheduleOffsetLabel";
            ArrivalScheduleOffsetLabel.Size = new System.Drawing.Size(118, 13);
            ArrivalScheduleOffsetLabel.TabIndex = 40;
            ArrivalScheduleOffsetLabel.Text = "Arrival Schedule Offset:";
            // 
            // LogosTab
            // 
            LogosTab.AutoScroll = true;
            LogosTab.Controls.Add(aiPackageGroup);
            LogosTab.Controls.Add(AirportLogosGroup);
            LogosTab.Controls.Add(UnsavedValuesLabel6);
            LogosTab.Controls.Add(UnsavedValuesLogo6);
            LogosTab.Controls.Add(ReconnectStateLabel6);
            LogosTab.Controls.Add(ReconnectStateLogo6);
            LogosTab.Controls.Add(AirlineLogosGroup);
            LogosTab.Controls.Add(UserLogosPathLabel);
            LogosTab.Controls.Add(UserLogosPathControl);
            LogosTab.Controls.Add(UserLogosPathButton);
            LogosTab.Location = new System.Drawing.Point(4, 22);
            LogosTab.Name = "LogosTab";
            LogosTab.Padding = new Padding(3);
            LogosTab.Size = new System.Drawing.Size(938, 448);
            LogosTab.TabIndex = 4;
            LogosTab.Text = "Logos";
            LogosTab.UseVisualStyleBackColor = true;
            // 
            // aiPackageGroup
            // 
            aiPackageGroup.Controls.Add(trafficGlobalLogosCtrl);
            aiPackageGroup.Controls.Add(mtxUt2LogosCtrl);
            aiPackageGroup.Controls.Add(noAiLogosCtrl);
            aiPackageGroup.Controls.Add(myTrafficXLogoCtrl);
            aiPackageGroup.Controls.Add(ut2AiLogosCtrl);
            aiPackageGroup.Controls.Add(trafficXLogosCtrl);
            aiPackageGroup.Controls.Add(woaiLogosCtrl);
            aiPackageGroup.Controls.Add(orbxLogosCtrl);
            aiPackageGroup.Location = new System.Drawing.Point(17, 26);
            aiPackageGroup.Name = "aiPackageGroup";
            aiPackageGroup.Size = new System.Drawing.Size(264, 224);
            aiPackageGroup.TabIndex = 79;
            aiPackageGroup.TabStop = false;
            aiPackageGroup.Text = "Use default product logos for:";
            // mtxUt2LogosCtrl
            // 
            mtxUt2LogosCtrl.AutoSize = true;
            mtxUt2LogosCtrl.Location = new System.Drawing.Point(6, 132);
            mtxUt2LogosCtrl.Name = "mtxUt2LogosCtrl";
            mtxUt2LogosCtrl.Size = new System.Drawing.Size(221, 17);
            mtxUt2LogosCtrl.TabIndex = 80;
            mtxUt2LogosCtrl.TabStop = true;
            mtxUt2LogosCtrl.Text = "Combined MyTrafficX and UT2 or UTLive";
            mtxUt2LogosCtrl.UseVisualStyleBackColor = true;
            mtxUt2LogosCtrl.CheckedChanged += new EventHandler(mtxUt2LogosCtrl_CheckedChanged);
            // 
            // noAiLogosCtrl
            // 
            noAiLogosCtrl.AutoSize = true;
            noAiLogosCtrl.Location = new System.Drawing.Point(6, 178);
            noAiLogosCtrl.Name = "noAiLogosCtrl";
            noAiLogosCtrl.Size = new System.Drawing.Size(51, 17);
            noAiLogosCtrl.TabIndex = 79;
            noAiLogosCtrl.TabStop = true;
            noAiLogosCtrl.Text = "None";
            noAiLogosCtrl.UseVisualStyleBackColor = true;
            noAiLogosCtrl.CheckedChanged += new EventHandler(noAiLogosCtrl_CheckedChanged);
            // 
            // myTrafficXLogoCtrl
            // 
            myTrafficXLogoCtrl.AutoSize = true;
            myTrafficXLogoCtrl.Location = new System.Drawing.Point(6, 88);
            myTrafficXLogoCtrl.Name = "myTrafficXLogoCtrl";
            myTrafficXLogoCtrl.Size = new System.Drawing.Size(173, 17);
            myTrafficXLogoCtrl.TabIndex = 74;
            myTrafficXLogoCtrl.TabStop = true;
            myTrafficXLogoCtrl.Text = "Aerosoft/SimMarket MyTrafficX";
            myTrafficXLogoCtrl.UseVisualStyleBackColor = true;
            myTrafficXLogoCtrl.CheckedChanged += new EventHandler(myTrafficXLogoCtrl_CheckedChanged);
            // 
            // ut2AiLogosCtrl
            // 
            ut2AiLogosCtrl.AutoSize = true;
            ut2AiLogosCtrl.Location = new System.Drawing.Point(6, 111);
            ut2AiLogosCtrl.Name = "ut2AiLogosCtrl";
            ut2AiLogosCtrl.Size = new System.Drawing.Size(248, 17);
            ut2AiLogosCtrl.TabIndex = 78;
            ut2AiLogosCtrl.TabStop = true;
            ut2AiLogosCtrl.Text = "Flight1 Ultimate Traffic 2 or Ultimate Traffic Live";
            ut2AiLogosCtrl.UseVisualStyleBackColor = true;
            ut2AiLogosCtrl.CheckedChanged += new EventHandler(ut2AiLogosCtrl_CheckedChanged);
            // 
            // trafficXLogosCtrl
            // 
            trafficXLogosCtrl.AutoSize = true;
            trafficXLogosCtrl.Location = new System.Drawing.Point(6, 42);
            trafficXLogosCtrl.Name = "trafficXLogosCtrl";
            trafficXLogosCtrl.Size = new System.Drawing.Size(126, 17);
            trafficXLogosCtrl.TabIndex = 75;
            trafficXLogosCtrl.TabStop = true;
            trafficXLogosCtrl.Text = "Just Flight Traffic 360";
            trafficXLogosCtrl.UseVisualStyleBackColor = true;
            trafficXLogosCtrl.CheckedChanged += new EventHandler(trafficXLogosCtrl_CheckedChanged);
            // 
            // woaiLogosCtrl
            // 
            woaiLogosCtrl.AutoSize = true;
            woaiLogosCtrl.Location = new System.Drawing.Point(6, 155);
            woaiLogosCtrl.Name = "woaiLogosCtrl";
            woaiLogosCtrl.Size = new System.Drawing.Size(78, 17);
            woaiLogosCtrl.TabIndex = 77;
            woaiLogosCtrl.TabStop = true;
            woaiLogosCtrl.Text = "World of AI";
            woaiLogosCtrl.UseVisualStyleBackColor = true;
            woaiLogosCtrl.CheckedChanged += new EventHandler(woaiLogosCtrl_CheckedChanged);
            // 
            // orbxLogosCtrl
            // 
            orbxLogosCtrl.AutoSize = true;
            orbxLogosCtrl.Location = new System.Drawing.Point(6, 65);
            orbxLogosCtrl.Name = "orbxLogosCtrl";
            orbxLogosCtrl.Size = new System.Drawing.Size(121, 17);
            orbxLogosCtrl.TabIndex = 76;
            orbxLogosCtrl.TabStop = true;
            orbxLogosCtrl.Text = "ORBX FTX Australia";
            orbxLogosCtrl.UseVisualStyleBackColor = true;
            orbxLogosCtrl.CheckedChanged += new EventHandler(orbxLogosCtrl_CheckedChanged);
            // 
            // AirportLogosGroup
            // 
            AirportLogosGroup.Controls.Add(AirportLogoWidthLabel);
            AirportLogosGroup.Controls.Add(AirportLogoWidthControl);
            AirportLogosGroup.Controls.Add(AirportLogoHeightControl);
            AirportLogosGroup.Controls.Add(AirportLogoHeightLabel);
            AirportLogosGroup.Controls.Add(PixelsLabel4);
            AirportLogosGroup.Controls.Add(PixelsLabel3);
            AirportLogosGroup.Location = new System.Drawing.Point(550, 26);
            AirportLogosGroup.Name = "AirportLogosGroup";
            AirportLogosGroup.Size = new System.Drawing.Size(157, 198);
            AirportLogosGroup.TabIndex = 62;
            AirportLogosGroup.TabStop = false;
            AirportLogosGroup.Text = "nlsAirportLogos";
            // 
            // AirportLogoWidthLabel
            // 
            AirportLogoWidthLabel.AutoSize = true;
            AirportLogoWidthLabel.Location = new System.Drawing.Point(6, 31);
            AirportLogoWidthLabel.Name = "AirportLogoWidthLabel";
            AirportLogoWidthLabel.Size = new System.Drawing.Size(48, 13);
            AirportLogoWidthLabel.TabIndex = 52;
            AirportLogoWidthLabel.Text = "nlsWidth";
            // 
            // AirportLogoWidthControl
            // 
            AirportLogoWidthControl.Location = new System.Drawing.Point(9, 47);
            AirportLogoWidthControl.MaxLength = 3;
            AirportLogoWidthControl.Multiline = false;
            AirportLogoWidthControl.Name = "AirportLogoWidthControl";
            AirportLogoWidthControl.Size = new System.Drawing.Size(90, 23);
            AirportLogoWidthControl.TabIndex = 45;
            AirportLogoWidthControl.Text = "";
            // 
            // AirportLogoHeightControl
            // 
            AirportLogoHeightControl.Location = new System.Drawing.Point(9, 113);
            AirportLogoHeightControl.MaxLength = 3;
            AirportLogoHeightControl.Multiline = false;
            AirportLogoHeightControl.Name = "AirportLogoHeightControl";
            AirportLogoHeightControl.Size = new System.Drawing.Size(90, 23);
            AirportLogoHeightControl.TabIndex = 51;
            AirportLogoHeightControl.Text = "";
            // 
            // AirportLogoHeightLabel
            // 
            AirportLogoHeightLabel.AutoSize = true;
            AirportLogoHeightLabel.Location = new System.Drawing.Point(6, 97);
            AirportLogoHeightLabel.Name = "AirportLogoHeightLabel";
            AirportLogoHeightLabel.Size = new System.Drawing.Size(51, 13);
            AirportLogoHeightLabel.TabIndex = 53;
            AirportLogoHeightLabel.Text = "nlsHeight";
            // 
            // PixelsLabel4
            // 
            PixelsLabel4.AutoSize = true;
            PixelsLabel4.Location = new System.Drawing.Point(105, 116);
            PixelsLabel4.Name = "PixelsLabel4";
            PixelsLabel4.Size = new System.Drawing.Size(34, 13);
            PixelsLabel4.TabIndex = 54;
            PixelsLabel4.Text = "Pixels";
            // 
            // PixelsLabel3
            // 
            PixelsLabel3.AutoSize = true;
            PixelsLabel3.Location = new System.Drawing.Point(105, 50);
            PixelsLabel3.Name = "PixelsLabel3";
            PixelsLabel3.Size = new System.Drawing.Size(34, 13);
            PixelsLabel3.TabIndex = 55;
            PixelsLabel3.Text = "Pixels";
            // 
            // UnsavedValuesLabel6
            // 
            UnsavedValuesLabel6.AutoSize = true;
            UnsavedValuesLabel6.Location = new System.Drawing.Point(56, 372);
            UnsavedValuesLabel6.Name = "UnsavedValuesLabel6";
            UnsavedValuesLabel6.Size = new System.Drawing.Size(153, 13);
            UnsavedValuesLabel6.TabIndex = 73;
            UnsavedValuesLabel6.Text = "Changes have not been saved";
            // 
            // UnsavedValuesLogo6
            // 
            UnsavedValuesLogo6.Image = ((Image)(resources.GetObject("UnsavedValuesLogo6.Image")));
            UnsavedValuesLogo6.InitialImage = ((Image)(resources.GetObject("UnsavedValuesLogo6.InitialImage")));
            UnsavedValuesLogo6.Location = new System.Drawing.Point(6, 357);
            UnsavedValuesLogo6.Name = "UnsavedValuesLogo6";
            UnsavedValuesLogo6.Size = new System.Drawing.Size(44, 40);
            UnsavedValuesLogo6.TabIndex = 72;
            UnsavedValuesLogo6.TabStop = false;
            // 
            // ReconnectStateLabel6
            // 
            ReconnectStateLabel6.AutoSize = true;
            ReconnectStateLabel6.Location = new System.Drawing.Point(56, 416);
            ReconnectStateLabel6.Name = "ReconnectStateLabel6";
            ReconnectStateLabel6.Size = new System.Drawing.Size(350, 13);
            ReconnectStateLabel6.TabIndex = 71;
            ReconnectStateLabel6.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            // 
            // ReconnectStateLogo6
            // 
            ReconnectStateLogo6.Image = ((Image)(resources.GetObject("ReconnectStateLogo6.Image")));
            ReconnectStateLogo6.InitialImage = ((Image)(resources.GetObject("ReconnectStateLogo6.InitialImage")));
            ReconnectStateLogo6.Location = new System.Drawing.Point(6, 403);
            ReconnectStateLogo6.Name = "ReconnectStateLogo6";
            ReconnectStateLogo6.Size = new System.Drawing.Size(44, 40);
            ReconnectStateLogo6.TabIndex = 70;
            ReconnectStateLogo6.TabStop = false;
            // 
            // AirlineLogosGroup
            // 
            AirlineLogosGroup.Controls.Add(AirlineLogoWidthLabel);
            AirlineLogosGroup.Controls.Add(AirlineLogoWidthControl);
            AirlineLogosGroup.Controls.Add(AirlineLogoHeightControl);
            AirlineLogosGroup.Controls.Add(AirlineLogoHeightLabel);
            AirlineLogosGroup.Controls.Add(PixelsLabel2);
            AirlineLogosGroup.Controls.Add(PixelsLabel);
            AirlineLogosGroup.Location = new System.Drawing.Point(336, 26);
            AirlineLogosGroup.Name = "AirlineLogosGroup";
            AirlineLogosGroup.Size = new System.Drawing.Size(157, 198);
            AirlineLogosGroup.TabIndex = 61;
            AirlineLogosGroup.TabStop = false;
            AirlineLogosGroup.Text = "nlsAirlineLogos";
            // 
            // AirlineLogoWidthLabel
            // 
            AirlineLogoWidthLabel.AutoSize = true;
            AirlineLogoWidthLabel.Location = new System.Drawing.Point(6, 31);
            AirlineLogoWidthLabel.Name = "AirlineLogoWidthLabel";
            AirlineLogoWidthLabel.Size = new System.Drawing.Size(48, 13);
            AirlineLogoWidthLabel.TabIndex = 52;
            AirlineLogoWidthLabel.Text = "nlsWidth";
            // 
            // AirlineLogoWidthControl
            // 
            AirlineLogoWidthControl.Location = new System.Drawing.Point(9, 47);
            AirlineLogoWidthControl.MaxLength = 3;
            AirlineLogoWidthControl.Multiline = false;
            AirlineLogoWidthControl.Name = "AirlineLogoWidthControl";
            AirlineLogoWidthControl.Size = new System.Drawing.Size(90, 23);
            AirlineLogoWidthControl.TabIndex = 45;
            AirlineLogoWidthControl.Text = "";
            AirlineLogoWidthControl.TextChanged += new EventHandler(AirlineLogoWidthControl_TextChanged);
            // 
            // AirlineLogoHeightControl
            // 
            AirlineLogoHeightControl.Location = new System.Drawing.Point(9, 113);
            AirlineLogoHeightControl.MaxLength = 3;
            AirlineLogoHeightControl.Multiline = false;
            AirlineLogoHeightControl.Name = "AirlineLogoHeightControl";
            AirlineLogoHeightControl.Size = new System.Drawing.Size(90, 23);
            AirlineLogoHeightControl.TabIndex = 51;
            AirlineLogoHeightControl.Text = "";
            AirlineLogoHeightControl.TextChanged += new EventHandler(AirlineLogoHeightControl_TextChanged);
            // 
            // AirlineLogoHeightLabel
            // 
            AirlineLogoHeightLabel.AutoSize = true;
            AirlineLogoHeightLabel.Location = new System.Drawing.Point(6, 97);
            AirlineLogoHeightLabel.Name = "AirlineLogoHeightLabel";
            AirlineLogoHeightLabel.Size = new System.Drawing.Size(51, 13);
            AirlineLogoHeightLabel.TabIndex = 53;
            AirlineLogoHeightLabel.Text = "nlsHeight";
            // 
            // PixelsLabel2
            // 
            PixelsLabel2.AutoSize = true;
            PixelsLabel2.Location = new System.Drawing.Point(105, 116);
            PixelsLabel2.Name = "PixelsLabel2";
            PixelsLabel2.Size = new System.Drawing.Size(34, 13);
            PixelsLabel2.TabIndex = 54;
            PixelsLabel2.Text = "Pixels";
            // 
            // PixelsLabel
            // 
            PixelsLabel.AutoSize = true;
            PixelsLabel.Location = new System.Drawing.Point(105, 50);
            PixelsLabel.Name = "PixelsLabel";
            PixelsLabel.Size = new System.Drawing.Size(34, 13);
            PixelsLabel.TabIndex = 55;
            PixelsLabel.Text = "Pixels";
            // 
            // UserLogosPathLabel
            // 
            UserLogosPathLabel.AutoSize = true;
            UserLogosPathLabel.Location = new System.Drawing.Point(14, 291);
            UserLogosPathLabel.Name = "UserLogosPathLabel";
            UserLogosPathLabel.Size = new System.Drawing.Size(86, 13);
            UserLogosPathLabel.TabIndex = 59;
            UserLogosPathLabel.Text = "User Logos Path";
            // 
            // UserLogosPathControl
            // 
            UserLogosPathControl.Location = new System.Drawing.Point(17, 307);
            UserLogosPathControl.MaxLength = 256;
            UserLogosPathControl.Multiline = false;
            UserLogosPathControl.Name = "UserLogosPathControl";
            UserLogosPathControl.Size = new System.Drawing.Size(816, 23);
            UserLogosPathControl.TabIndex = 58;
            UserLogosPathControl.Text = "";
            UserLogosPathControl.TextChanged += new EventHandler(UserLogosPathControl_TextChanged);
            // 
            // UserLogosPathButton
            // 
            UserLogosPathButton.Location = new System.Drawing.Point(839, 305);
            UserLogosPathButton.Name = "UserLogosPathButton";
            UserLogosPathButton.Size = new System.Drawing.Size(93, 23);
            UserLogosPathButton.TabIndex = 57;
            UserLogosPathButton.Text = " Path";
            UserLogosPathButton.UseVisualStyleBackColor = true;
            UserLogosPathButton.Click += new EventHandler(UserLogoPathButton_Click);
            // 
            // ObjectsTab
            // 
            ObjectsTab.AutoScroll = true;
            ObjectsTab.Controls.Add(EditCallsignOverridesChoice);
            ObjectsTab.Controls.Add(TextLoadingLabel);
            ObjectsTab.Controls.Add(FilterGroup);
            ObjectsTab.Controls.Add(LoadDefaultTextButton);
            ObjectsTab.Controls.Add(LoadTextButton);
            ObjectsTab.Controls.Add(EditDepartureStatesChoice);
            ObjectsTab.Controls.Add(EditArrivalStatesChoice);
            ObjectsTab.Controls.Add(EditHeadingsChoice);
            ObjectsTab.Controls.Add(EditAirportChoice);
            ObjectsTab.Controls.Add(EditAircraftChoice);
            ObjectsTab.Controls.Add(EditAirlinesChoice);
            ObjectsTab.Controls.Add(TextGrid);
            ObjectsTab.Controls.Add(UnsavedValuesLabel8);
            ObjectsTab.Controls.Add(UnsavedValuesLogo8);
            ObjectsTab.Controls.Add(ReconnectStateLabel8);
            ObjectsTab.Controls.Add(ReconnectStateLogo8);
            ObjectsTab.Location = new System.Drawing.Point(4, 22);
            ObjectsTab.Name = "ObjectsTab";
            ObjectsTab.Padding = new Padding(3);
            ObjectsTab.Size = new System.Drawing.Size(938, 448);
            ObjectsTab.TabIndex = 8;
            ObjectsTab.Text = "Objects";
            ObjectsTab.UseVisualStyleBackColor = true;
            // 
            // EditCallsignOverridesChoice
            // 
            EditCallsignOverridesChoice.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            EditCallsignOverridesChoice.Location = new System.Drawing.Point(803, 54);
            EditCallsignOverridesChoice.Name = "EditCallsignOverridesChoice";
            EditCallsignOverridesChoice.Size = new System.Drawing.Size(134, 17);
            EditCallsignOverridesChoice.TabIndex = 102;
            EditCallsignOverridesChoice.Text = "Edit Callsign Overrides";
            EditCallsignOverridesChoice.UseVisualStyleBackColor = true;
            EditCallsignOverridesChoice.CheckedChanged += new EventHandler(CallsignOverridesButton_CheckedChanged);
            // 
            // TextLoadingLabel
            // 
            TextLoadingLabel.AutoSize = true;
            TextLoadingLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            TextLoadingLabel.Location = new System.Drawing.Point(301, 144);
            TextLoadingLabel.Name = "TextLoadingLabel";
            TextLoadingLabel.Size = new System.Drawing.Size(186, 37);
            TextLoadingLabel.TabIndex = 101;
            TextLoadingLabel.Text = "Loading.....";
            TextLoadingLabel.Visible = false;
            // 
            // FilterGroup
            // 
            FilterGroup.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            FilterGroup.Controls.Add(FilterColumn1);
            FilterGroup.Controls.Add(FilterControl);
            FilterGroup.Controls.Add(FilterColumn2);
            FilterGroup.Location = new System.Drawing.Point(803, 251);
            FilterGroup.Name = "FilterGroup";
            FilterGroup.Size = new System.Drawing.Size(124, 100);
            FilterGroup.TabIndex = 100;
            FilterGroup.TabStop = false;
            FilterGroup.Text = "Filter";
            // 
            // FilterColumn1
            // 
            FilterColumn1.AutoSize = true;
            FilterColumn1.Checked = true;
            FilterColumn1.Location = new System.Drawing.Point(6, 19);
            FilterColumn1.Name = "FilterColumn1";
            FilterColumn1.Size = new System.Drawing.Size(88, 17);
            FilterColumn1.TabIndex = 99;
            FilterColumn1.TabStop = true;
            FilterColumn1.Text = "FilterColumn1";
            FilterColumn1.UseVisualStyleBackColor = true;
            FilterColumn1.CheckedChanged += new EventHandler(FilterColumn1_CheckedChanged);
            // 
            // FilterControl
            // 
            FilterControl.Location = new System.Drawing.Point(6, 65);
            FilterControl.Name = "FilterControl";
            FilterControl.Size = new System.Drawing.Size(108, 20);
            FilterControl.TabIndex = 97;
            FilterControl.TextChanged += new EventHandler(TextFilterControl_TextChanged);
            // 
            // FilterColumn2
            // 
            FilterColumn2.AutoSize = true;
            FilterColumn2.Location = new System.Drawing.Point(6, 42);
            FilterColumn2.Name = "FilterColumn2";
            FilterColumn2.Size = new System.Drawing.Size(88, 17);
            FilterColumn2.TabIndex = 98;
            FilterColumn2.Text = "FilterColumn2";
            FilterColumn2.UseVisualStyleBackColor = true;
            FilterColumn2.CheckedChanged += new EventHandler(FilterColumn2_CheckedChanged);
            // 
            // LoadDefaultTextButton
            // 
            LoadDefaultTextButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            LoadDefaultTextButton.Location = new System.Drawing.Point(803, 201);
            LoadDefaultTextButton.Name = "LoadDefaultTextButton";
            LoadDefaultTextButton.Size = new System.Drawing.Size(124, 23);
            LoadDefaultTextButton.TabIndex = 96;
            LoadDefaultTextButton.Text = "Load Default Text";
            LoadDefaultTextButton.UseVisualStyleBackColor = true;
            LoadDefaultTextButton.Click += new EventHandler(LoadDefaultTextButton_Click);
            // 
            // LoadTextButton
            // 
            LoadTextButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            LoadTextButton.Location = new System.Drawing.Point(803, 168);
            LoadTextButton.Name = "LoadTextButton";
            LoadTextButton.Size = new System.Drawing.Size(124, 23);
            LoadTextButton.TabIndex = 95;
            LoadTextButton.Text = "Load Text From File";
            LoadTextButton.UseVisualStyleBackColor = true;
            LoadTextButton.Click += new EventHandler(LoadTextButton_Click);
            // 
            // EditDepartureStatesChoice
            // 
            EditDepartureStatesChoice.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            EditDepartureStatesChoice.Location = new System.Drawing.Point(803, 123);
            EditDepartureStatesChoice.Name = "EditDepartureStatesChoice";
            EditDepartureStatesChoice.Size = new System.Drawing.Size(134, 17);
            EditDepartureStatesChoice.TabIndex = 94;
            EditDepartureStatesChoice.Text = "Edit Departure States";
            EditDepartureStatesChoice.UseVisualStyleBackColor = true;
            EditDepartureStatesChoice.CheckedChanged += new EventHandler(EditDepartureStatesChoice_CheckedChanged);
            // 
            // EditArrivalStatesChoice
            // 
            EditArrivalStatesChoice.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            EditArrivalStatesChoice.Location = new System.Drawing.Point(803, 100);
            EditArrivalStatesChoice.Name = "EditArrivalStatesChoice";
            EditArrivalStatesChoice.Size = new System.Drawing.Size(134, 17);
            EditArrivalStatesChoice.TabIndex = 93;
            EditArrivalStatesChoice.Text = "Edit Arrival States";
            EditArrivalStatesChoice.UseVisualStyleBackColor = true;
            EditArrivalStatesChoice.CheckedChanged += new EventHandler(EditArrivalStatesChoice_CheckedChanged);
            // 
            // EditHeadingsChoice
            // 
            EditHeadingsChoice.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            EditHeadingsChoice.Location = new System.Drawing.Point(803, 77);
            EditHeadingsChoice.Name = "EditHeadingsChoice";
            EditHeadingsChoice.Size = new System.Drawing.Size(134, 17);
            EditHeadingsChoice.TabIndex = 92;
            EditHeadingsChoice.Text = "Edit Column Headers";
            EditHeadingsChoice.UseVisualStyleBackColor = true;
            EditHeadingsChoice.CheckedChanged += new EventHandler(EditHeadingsChoice_CheckedChanged);
            // 
            // EditAirportChoice
            // 
            EditAirportChoice.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            EditAirportChoice.Enabled = false;
            EditAirportChoice.ImageAlign = ContentAlignment.MiddleLeft;
            EditAirportChoice.Location = new System.Drawing.Point(900, 426);
            EditAirportChoice.Name = "EditAirportChoice";
            EditAirportChoice.Size = new System.Drawing.Size(124, 17);
            EditAirportChoice.TabIndex = 91;
            EditAirportChoice.Text = "Edit Airports";
            EditAirportChoice.UseVisualStyleBackColor = true;
            EditAirportChoice.Visible = false;
            EditAirportChoice.CheckedChanged += new EventHandler(EditAirportChoice_CheckedChanged);
            // 
            // EditAircraftChoice
            // 
            EditAircraftChoice.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            EditAircraftChoice.ImageAlign = ContentAlignment.MiddleLeft;
            EditAircraftChoice.Location = new System.Drawing.Point(803, 31);
            EditAircraftChoice.Name = "EditAircraftChoice";
            EditAircraftChoice.Size = new System.Drawing.Size(124, 17);
            EditAircraftChoice.TabIndex = 90;
            EditAircraftChoice.Text = "Edit Aircraft";
            EditAircraftChoice.UseVisualStyleBackColor = true;
            EditAircraftChoice.CheckedChanged += new EventHandler(EditAircraftChoice_CheckedChanged);
            // 
            // EditAirlinesChoice
            // 
            EditAirlinesChoice.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            EditAirlinesChoice.Location = new System.Drawing.Point(803, 8);
            EditAirlinesChoice.Name = "EditAirlinesChoice";
            EditAirlinesChoice.Size = new System.Drawing.Size(124, 17);
            EditAirlinesChoice.TabIndex = 89;
            EditAirlinesChoice.Text = "Edit Airlines";
            EditAirlinesChoice.UseVisualStyleBackColor = true;
            EditAirlinesChoice.CheckedChanged += new EventHandler(EditAirlinesChoice_CheckedChanged);
            // 
            // TextGrid
            // 
            TextGrid.AllowUserToOrderColumns = true;
            TextGrid.AllowUserToResizeRows = false;
            TextGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            TextGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            TextGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            TextGrid.EditMode = DataGridViewEditMode.EditOnKeystroke;
            TextGrid.EnableHeadersVisualStyles = false;
            TextGrid.Location = new System.Drawing.Point(6, 8);
            TextGrid.MultiSelect = false;
            TextGrid.Name = "TextGrid";
            TextGrid.RowTemplate.Height = 24;
            TextGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            TextGrid.Size = new System.Drawing.Size(791, 395);
            TextGrid.TabIndex = 88;
            TextGrid.CellEndEdit += new DataGridViewCellEventHandler(TextGrid_CellEndEdit);
            TextGrid.CellValueChanged += new DataGridViewCellEventHandler(TextGrid_ValueChanged);
            TextGrid.DataError += new DataGridViewDataErrorEventHandler(TextGrid_DataError);
            TextGrid.DefaultValuesNeeded += new DataGridViewRowEventHandler(TextGrid_DefaultValuesNeeded);
            TextGrid.MouseUp += new MouseEventHandler(TextGrid_MouseUp);
        }
    }
}
