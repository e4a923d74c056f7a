/*
 * Sets the position, size, text, initial check state and change handlers of settings controls, and
 * groups them on several tabs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Xml.XPath;
using System.ServiceModel;

namespace Traffic_Board
{
	public sealed partial class SettingsNotebook : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Each control field used here must already be constructed, because setting a property on
		/// a null field throws.
		/// </summary>
		private void InitializeComponentPart2()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsNotebook));
			// 
			// SeatBeltFinalCall
			// 
			this.SeatBeltFinalCall.Text = "Seatbelt Switch On";
			this.SeatBeltFinalCall.UseVisualStyleBackColor = true;
			// 
			// AvionicsFinalCall
			// 
			this.AvionicsFinalCall.AutoSize = true;
			this.AvionicsFinalCall.Location = new System.Drawing.Point(8, 23);
			this.AvionicsFinalCall.Margin = new System.Windows.Forms.Padding(4);
			this.AvionicsFinalCall.Name = "AvionicsFinalCall";
			this.AvionicsFinalCall.Size = new System.Drawing.Size(148, 21);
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
			this.AutoDock.Location = new System.Drawing.Point(8, 23);
			this.AutoDock.Margin = new System.Windows.Forms.Padding(4);
			this.AutoDock.Name = "AutoDock";
			this.AutoDock.Size = new System.Drawing.Size(294, 21);
			this.AutoDock.TabIndex = 75;
			this.AutoDock.Text = "Automate Jetway Docking where available";
			this.AutoDock.UseVisualStyleBackColor = true;
			this.AutoDock.CheckedChanged += new System.EventHandler(this.AutoDock_CheckedChanged);

			// 
			// FollowAIGroup
			// 
			this.FollowAIGroup.Controls.Add(this.FollowAIInitialDistanceLabel);
			this.FollowAIGroup.Controls.Add(this.FollowAIInitialDistanceControl);
			this.FollowAIGroup.Location = new System.Drawing.Point(944, 25);
			this.FollowAIGroup.Margin = new System.Windows.Forms.Padding(4);
			this.FollowAIGroup.Name = "FollowAIGroup";
			this.FollowAIGroup.Padding = new System.Windows.Forms.Padding(4);
			this.FollowAIGroup.Size = new System.Drawing.Size(281, 102);
			this.FollowAIGroup.TabIndex = 84;
			this.FollowAIGroup.TabStop = false;
			this.FollowAIGroup.Text = "Follow AI";
			// 
			// FollowAIInitialDistanceLabel
			// 
			this.FollowAIInitialDistanceLabel.AutoSize = true;
			this.FollowAIInitialDistanceLabel.Location = new System.Drawing.Point(8, 32);
			this.FollowAIInitialDistanceLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.FollowAIInitialDistanceLabel.Name = "FollowAIInitialDistanceLabel";
			this.FollowAIInitialDistanceLabel.Size = new System.Drawing.Size(132, 17);
			this.FollowAIInitialDistanceLabel.TabIndex = 50;
			this.FollowAIInitialDistanceLabel.Text = "Initial Distance (nm)";
			// 
			// FollowAIInitialDistanceControl
			// 
			this.FollowAIInitialDistanceControl.Location = new System.Drawing.Point(12, 52);
			this.FollowAIInitialDistanceControl.Margin = new System.Windows.Forms.Padding(4);
			this.FollowAIInitialDistanceControl.MaxLength = 10;
			this.FollowAIInitialDistanceControl.Multiline = false;
			this.FollowAIInitialDistanceControl.Name = "FollowAIInitialDistanceControl";
			this.FollowAIInitialDistanceControl.Size = new System.Drawing.Size(153, 27);
			this.FollowAIInitialDistanceControl.TabIndex = 50;
			this.FollowAIInitialDistanceControl.Text = "";
			this.FollowAIInitialDistanceControl.TextChanged += new System.EventHandler(this.FollowAIInitialDistanceControl_TextChanged);
			// 
			// STBServerCommandsGroup
			// 
			this.STBServerCommandsGroup.Controls.Add(this.SwitchOnShadowControl);
			this.STBServerCommandsGroup.Controls.Add(this.UseSTBServerDeleteAIControl);
			this.STBServerCommandsGroup.Location = new System.Drawing.Point(409, 25);
			this.STBServerCommandsGroup.Margin = new System.Windows.Forms.Padding(4);
			this.STBServerCommandsGroup.Name = "STBServerCommandsGroup";
			this.STBServerCommandsGroup.Padding = new System.Windows.Forms.Padding(4);
			this.STBServerCommandsGroup.Size = new System.Drawing.Size(388, 82);
			this.STBServerCommandsGroup.TabIndex = 83;
			this.STBServerCommandsGroup.TabStop = false;
			this.STBServerCommandsGroup.Text = "STB Server";
			// 
			// SwitchOnShadowControl
			// 
			this.SwitchOnShadowControl.AutoSize = true;
			this.SwitchOnShadowControl.Checked = true;
			this.SwitchOnShadowControl.CheckState = System.Windows.Forms.CheckState.Checked;
			this.SwitchOnShadowControl.Location = new System.Drawing.Point(8, 23);
			this.SwitchOnShadowControl.Margin = new System.Windows.Forms.Padding(4);
			this.SwitchOnShadowControl.Name = "SwitchOnShadowControl";
			this.SwitchOnShadowControl.Size = new System.Drawing.Size(313, 21);
			this.SwitchOnShadowControl.TabIndex = 75;
			this.SwitchOnShadowControl.Text = "Switch to AI View when Shadow AI is selected";
			this.SwitchOnShadowControl.UseVisualStyleBackColor = true;
			this.SwitchOnShadowControl.CheckedChanged += new System.EventHandler(this.SwitchOnShadowControl_CheckedChanged);
			// 
			// UseSTBServerDeleteAIControl
			// 
			this.UseSTBServerDeleteAIControl.AutoSize = true;
			this.UseSTBServerDeleteAIControl.Location = new System.Drawing.Point(8, 52);
			this.UseSTBServerDeleteAIControl.Margin = new System.Windows.Forms.Padding(4);
			this.UseSTBServerDeleteAIControl.Name = "UseSTBServerDeleteAIControl";
			this.UseSTBServerDeleteAIControl.Size = new System.Drawing.Size(258, 21);
			this.UseSTBServerDeleteAIControl.TabIndex = 79;
			this.UseSTBServerDeleteAIControl.Text = "Use STB Server to Delete AI Aircraft";
			this.UseSTBServerDeleteAIControl.UseVisualStyleBackColor = true;
			this.UseSTBServerDeleteAIControl.CheckedChanged += new System.EventHandler(this.UseSTBServerDeleteAIControl_CheckedChanged);
			// 
			// UnsavedValuesLabel5
			// 
			this.UnsavedValuesLabel5.AutoSize = true;
			this.UnsavedValuesLabel5.Location = new System.Drawing.Point(75, 458);
			this.UnsavedValuesLabel5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.UnsavedValuesLabel5.Name = "UnsavedValuesLabel5";
			this.UnsavedValuesLabel5.Size = new System.Drawing.Size(201, 17);
			this.UnsavedValuesLabel5.TabIndex = 73;
			this.UnsavedValuesLabel5.Text = "Changes have not been saved";
			// 
			// UnsavedValuesLogo5
			// 
			this.UnsavedValuesLogo5.Image = resources.GetObject("UnsavedValuesLogo5.Image") as System.Drawing.Image;
			this.UnsavedValuesLogo5.InitialImage = resources.GetObject("UnsavedValuesLogo5.InitialImage") as System.Drawing.Image;
			this.UnsavedValuesLogo5.Location = new System.Drawing.Point(8, 439);
			this.UnsavedValuesLogo5.Margin = new System.Windows.Forms.Padding(4);
			this.UnsavedValuesLogo5.Name = "UnsavedValuesLogo5";
			this.UnsavedValuesLogo5.Size = new System.Drawing.Size(59, 49);
			this.UnsavedValuesLogo5.TabIndex = 72;
			this.UnsavedValuesLogo5.TabStop = false;
			// 
			// ReconnectStateLabel5
			// 
			this.ReconnectStateLabel5.AutoSize = true;
			this.ReconnectStateLabel5.Location = new System.Drawing.Point(75, 512);
			this.ReconnectStateLabel5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ReconnectStateLabel5.Name = "ReconnectStateLabel5";
			this.ReconnectStateLabel5.Size = new System.Drawing.Size(467, 17);
			this.ReconnectStateLabel5.TabIndex = 71;
			this.ReconnectStateLabel5.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
			// 
			// ReconnectStateLogo5
			// 
			this.ReconnectStateLogo5.Image = resources.GetObject("ReconnectStateLogo5.Image") as System.Drawing.Image;
			this.ReconnectStateLogo5.InitialImage = resources.GetObject("ReconnectStateLogo5.InitialImage") as System.Drawing.Image;
			this.ReconnectStateLogo5.Location = new System.Drawing.Point(8, 496);
			this.ReconnectStateLogo5.Margin = new System.Windows.Forms.Padding(4);
			this.ReconnectStateLogo5.Name = "ReconnectStateLogo5";
			this.ReconnectStateLogo5.Size = new System.Drawing.Size(59, 49);
			this.ReconnectStateLogo5.TabIndex = 70;
			this.ReconnectStateLogo5.TabStop = false;
			// 
			// ChaseAIGroup
			// 
			this.ChaseAIGroup.Controls.Add(this.ChaseInitialDistanceLabel);
			this.ChaseAIGroup.Controls.Add(this.ChaseAltitudeOffsetLabel);
			this.ChaseAIGroup.Controls.Add(this.ChaseInitialDistance);
			this.ChaseAIGroup.Controls.Add(this.ChaseAltitudeOffsetControl);
			this.ChaseAIGroup.Controls.Add(this.ChaseInitialBearing);
			this.ChaseAIGroup.Controls.Add(this.ChaseInitialBearingLabel);
			this.ChaseAIGroup.Location = new System.Drawing.Point(20, 25);
			this.ChaseAIGroup.Margin = new System.Windows.Forms.Padding(4);
			this.ChaseAIGroup.Name = "ChaseAIGroup";
			this.ChaseAIGroup.Padding = new System.Windows.Forms.Padding(4);
			this.ChaseAIGroup.Size = new System.Drawing.Size(217, 249);
			this.ChaseAIGroup.TabIndex = 50;
			this.ChaseAIGroup.TabStop = false;
			this.ChaseAIGroup.Text = "Chase AI ";
			// 
			// ChaseInitialDistanceLabel
			// 
			this.ChaseInitialDistanceLabel.AutoSize = true;
			this.ChaseInitialDistanceLabel.Location = new System.Drawing.Point(8, 34);
			this.ChaseInitialDistanceLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ChaseInitialDistanceLabel.Name = "ChaseInitialDistanceLabel";
			this.ChaseInitialDistanceLabel.Size = new System.Drawing.Size(132, 17);
			this.ChaseInitialDistanceLabel.TabIndex = 45;
			this.ChaseInitialDistanceLabel.Text = "Initial Distance (nm)";
			// 
			// ChaseAltitudeOffsetLabel
			// 
			this.ChaseAltitudeOffsetLabel.AutoSize = true;
			this.ChaseAltitudeOffsetLabel.Location = new System.Drawing.Point(8, 177);
			this.ChaseAltitudeOffsetLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ChaseAltitudeOffsetLabel.Name = "ChaseAltitudeOffsetLabel";
			this.ChaseAltitudeOffsetLabel.Size = new System.Drawing.Size(133, 17);
			this.ChaseAltitudeOffsetLabel.TabIndex = 49;
			this.ChaseAltitudeOffsetLabel.Text = "Height Offset (Feet)";
			// 
			// ChaseInitialDistance
			// 
			this.ChaseInitialDistance.Location = new System.Drawing.Point(9, 54);
			this.ChaseInitialDistance.Margin = new System.Windows.Forms.Padding(4);
			this.ChaseInitialDistance.MaxLength = 10;
			this.ChaseInitialDistance.Multiline = false;
			this.ChaseInitialDistance.Name = "ChaseInitialDistance";
			this.ChaseInitialDistance.Size = new System.Drawing.Size(153, 27);
			this.ChaseInitialDistance.TabIndex = 44;
			this.ChaseInitialDistance.Text = "";
			this.ChaseInitialDistance.TextChanged += new System.EventHandler(this.LatitudeOffsetControl_TextChanged);
			// 
			// ChaseAltitudeOffsetControl
			// 
			this.ChaseAltitudeOffsetControl.Location = new System.Drawing.Point(12, 197);
			this.ChaseAltitudeOffsetControl.Margin = new System.Windows.Forms.Padding(4);
			this.ChaseAltitudeOffsetControl.MaxLength = 5;
			this.ChaseAltitudeOffsetControl.Multiline = false;
			this.ChaseAltitudeOffsetControl.Name = "ChaseAltitudeOffsetControl";
			this.ChaseAltitudeOffsetControl.Size = new System.Drawing.Size(153, 27);
			this.ChaseAltitudeOffsetControl.TabIndex = 48;
			this.ChaseAltitudeOffsetControl.Text = "";
			this.ChaseAltitudeOffsetControl.TextChanged += new System.EventHandler(this.AltitudeOffsetControl_TextChanged);
			// 
			// ChaseInitialBearing
			// 
			this.ChaseInitialBearing.Location = new System.Drawing.Point(9, 122);
			this.ChaseInitialBearing.Margin = new System.Windows.Forms.Padding(4);
			this.ChaseInitialBearing.MaxLength = 10;
			this.ChaseInitialBearing.Multiline = false;
			this.ChaseInitialBearing.Name = "ChaseInitialBearing";
			this.ChaseInitialBearing.Size = new System.Drawing.Size(153, 27);
			this.ChaseInitialBearing.TabIndex = 46;
			this.ChaseInitialBearing.Text = "";
			this.ChaseInitialBearing.TextChanged += new System.EventHandler(this.LongitudeOffsetControl_TextChanged);

			// 
			// ChaseInitialBearingLabel
			// 
			this.ChaseInitialBearingLabel.AutoSize = true;
			this.ChaseInitialBearingLabel.Location = new System.Drawing.Point(8, 102);
			this.ChaseInitialBearingLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ChaseInitialBearingLabel.Name = "ChaseInitialBearingLabel";
			this.ChaseInitialBearingLabel.Size = new System.Drawing.Size(161, 17);
			this.ChaseInitialBearingLabel.TabIndex = 47;
			this.ChaseInitialBearingLabel.Text = "Initial Bearing (Degrees)";
			// 
			// DataInterpretationTab
			// 
			this.DataInterpretationTab.AutoScroll = true;
			this.DataInterpretationTab.Controls.Add(this.CommonGroup);
			this.DataInterpretationTab.Controls.Add(this.ut2InterpretationGroup);
			this.DataInterpretationTab.Controls.Add(this.DisplayModeGroup);
			this.DataInterpretationTab.Controls.Add(this.UnsavedValuesLabel2);
			this.DataInterpretationTab.Controls.Add(this.UnsavedValuesLogo2);
			this.DataInterpretationTab.Controls.Add(this.ReconnectStateLabel2);
			this.DataInterpretationTab.Controls.Add(this.ReconnectStateLogo2);
			this.DataInterpretationTab.Controls.Add(this.DeparturesGroup);
			this.DataInterpretationTab.Controls.Add(this.ArrivalsGroup);
			this.DataInterpretationTab.Location = new System.Drawing.Point(4, 25);
			this.DataInterpretationTab.Margin = new System.Windows.Forms.Padding(4);
			this.DataInterpretationTab.Name = "DataInterpretationTab";
			this.DataInterpretationTab.Padding = new System.Windows.Forms.Padding(4);
			this.DataInterpretationTab.Size = new System.Drawing.Size(1253, 554);
			this.DataInterpretationTab.TabIndex = 2;
			this.DataInterpretationTab.Text = "Data Interpretation";
			this.DataInterpretationTab.UseVisualStyleBackColor = true;
			// 
			// CommonGroup
			// 
			this.CommonGroup.Controls.Add(this.DistancePrecisionControl);
			this.CommonGroup.Controls.Add(this.label1);
			this.CommonGroup.Controls.Add(this.DistancePrecisionLabel);
			this.CommonGroup.Controls.Add(this.HideIncompleteFlightsControl);
			this.CommonGroup.Controls.Add(this.RemoveDelayedFlightLabel);
			this.CommonGroup.Controls.Add(this.RemoveDelayedFlightControl);
			this.CommonGroup.Controls.Add(this.hideDuplicatesControl);
			this.CommonGroup.Location = new System.Drawing.Point(901, 23);
			this.CommonGroup.Margin = new System.Windows.Forms.Padding(4);
			this.CommonGroup.Name = "CommonGroup";
			this.CommonGroup.Padding = new System.Windows.Forms.Padding(4);
			this.CommonGroup.Size = new System.Drawing.Size(339, 204);
			this.CommonGroup.TabIndex = 96;
			this.CommonGroup.TabStop = false;
			this.CommonGroup.Text = "Common";
			// 
			// DistancePrecisionControl
			// 
			this.DistancePrecisionControl.Location = new System.Drawing.Point(275, 161);
			this.DistancePrecisionControl.Margin = new System.Windows.Forms.Padding(4);
			this.DistancePrecisionControl.MaxLength = 1;
			this.DistancePrecisionControl.Multiline = false;
			this.DistancePrecisionControl.Name = "DistancePrecisionControl";
			this.DistancePrecisionControl.Size = new System.Drawing.Size(55, 27);
			this.DistancePrecisionControl.TabIndex = 50;
			this.DistancePrecisionControl.Text = "";

			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(77, 49);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 17);
			this.label1.TabIndex = 71;
			this.label1.Text = "Minutes";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DistancePrecisionLabel
			// 
			this.DistancePrecisionLabel.AutoSize = true;
			this.DistancePrecisionLabel.Location = new System.Drawing.Point(8, 165);
			this.DistancePrecisionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.DistancePrecisionLabel.Name = "DistancePrecisionLabel";
			this.DistancePrecisionLabel.Size = new System.Drawing.Size(198, 17);
			this.DistancePrecisionLabel.TabIndex = 51;
			this.DistancePrecisionLabel.Text = "Distance Calculation Precision";
			// 
			// HideIncompleteFlightsControl
			// 
			this.HideIncompleteFlightsControl.AutoSize = true;
			this.HideIncompleteFlightsControl.Location = new System.Drawing.Point(12, 128);
			this.HideIncompleteFlightsControl.Margin = new System.Windows.Forms.Padding(4);
			this.HideIncompleteFlightsControl.Name = "HideIncompleteFlightsControl";
			this.HideIncompleteFlightsControl.Size = new System.Drawing.Size(176, 21);
			this.HideIncompleteFlightsControl.TabIndex = 68;
			this.HideIncompleteFlightsControl.Text = "Hide Incomplete Flights";
			this.HideIncompleteFlightsControl.UseVisualStyleBackColor = true;
			this.HideIncompleteFlightsControl.CheckedChanged += new System.EventHandler(this.HideIncompleteFlightsControl_CheckedChanged);

			// 
			// RemoveDelayedFlightLabel
			// 
			this.RemoveDelayedFlightLabel.AutoSize = true;
			this.RemoveDelayedFlightLabel.Location = new System.Drawing.Point(8, 25);
			this.RemoveDelayedFlightLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.RemoveDelayedFlightLabel.Name = "RemoveDelayedFlightLabel";
			this.RemoveDelayedFlightLabel.Size = new System.Drawing.Size(289, 17);
			this.RemoveDelayedFlightLabel.TabIndex = 68;
			this.RemoveDelayedFlightLabel.Text = "Remove Delayed and Canceled Flights after:";
			// 
			// RemoveDelayedFlightControl
			// 
			this.RemoveDelayedFlightControl.Location = new System.Drawing.Point(12, 46);
			this.RemoveDelayedFlightControl.Margin = new System.Windows.Forms.Padding(4);
			this.RemoveDelayedFlightControl.MaxLength = 3;
			this.RemoveDelayedFlightControl.Multiline = false;
			this.RemoveDelayedFlightControl.Name = "RemoveDelayedFlightControl";
			this.RemoveDelayedFlightControl.Size = new System.Drawing.Size(56, 27);
			this.RemoveDelayedFlightControl.TabIndex = 67;
			this.RemoveDelayedFlightControl.Text = "";

			// 
			// hideDuplicatesControl
			// 
			this.hideDuplicatesControl.AutoSize = true;
			this.hideDuplicatesControl.Location = new System.Drawing.Point(12, 100);
			this.hideDuplicatesControl.Margin = new System.Windows.Forms.Padding(4);
			this.hideDuplicatesControl.Name = "hideDuplicatesControl";
			this.hideDuplicatesControl.Size = new System.Drawing.Size(167, 21);
			this.hideDuplicatesControl.TabIndex = 66;
			this.hideDuplicatesControl.Text = "Hide Duplicate Flights";
			this.hideDuplicatesControl.UseVisualStyleBackColor = true;
			this.hideDuplicatesControl.CheckedChanged += new System.EventHandler(this.hideDuplicatesControl_CheckedChanged);
			// 
			// ut2InterpretationGroup
			// 
			this.ut2InterpretationGroup.Controls.Add(this.NotInServicePeriodLabel);
			this.ut2InterpretationGroup.Controls.Add(this.MinutesLabel10);
			this.ut2InterpretationGroup.Controls.Add(this.NotInServicePeriodControl);
			this.ut2InterpretationGroup.Controls.Add(this.hideNISAircraftControl);
			this.ut2InterpretationGroup.Location = new System.Drawing.Point(901, 262);
			this.ut2InterpretationGroup.Margin = new System.Windows.Forms.Padding(4);
			this.ut2InterpretationGroup.Name = "ut2InterpretationGroup";
			this.ut2InterpretationGroup.Padding = new System.Windows.Forms.Padding(4);
			this.ut2InterpretationGroup.Size = new System.Drawing.Size(339, 165);
			this.ut2InterpretationGroup.TabIndex = 95;
			this.ut2InterpretationGroup.TabStop = false;
			this.ut2InterpretationGroup.Text = "Utimate Traffic 2";
			// 
			// NotInServicePeriodLabel
			// 
			this.NotInServicePeriodLabel.AutoSize = true;
			this.NotInServicePeriodLabel.Location = new System.Drawing.Point(8, 92);
			this.NotInServicePeriodLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.NotInServicePeriodLabel.Name = "NotInServicePeriodLabel";
			this.NotInServicePeriodLabel.Size = new System.Drawing.Size(245, 17);
			this.NotInServicePeriodLabel.TabIndex = 67;
			this.NotInServicePeriodLabel.Text = "Remove \"Not In Service\" Aircraft After";
			// 
			// MinutesLabel10
			// 
			this.MinutesLabel10.AutoSize = true;
			this.MinutesLabel10.Location = new System.Drawing.Point(76, 116);
			this.MinutesLabel10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.MinutesLabel10.Name = "MinutesLabel10";
			this.MinutesLabel10.Size = new System.Drawing.Size(57, 17);
			this.MinutesLabel10.TabIndex = 67;
			this.MinutesLabel10.Text = "Minutes";
			// 
			// NotInServicePeriodControl
			// 
			this.NotInServicePeriodControl.Location = new System.Drawing.Point(12, 112);
			this.NotInServicePeriodControl.Margin = new System.Windows.Forms.Padding(4);
			this.NotInServicePeriodControl.MaxLength = 3;
			this.NotInServicePeriodControl.Multiline = false;
			this.NotInServicePeriodControl.Name = "NotInServicePeriodControl";
			this.NotInServicePeriodControl.Size = new System.Drawing.Size(55, 27);
			this.NotInServicePeriodControl.TabIndex = 67;
			this.NotInServicePeriodControl.Text = "";

			// 
			// hideNISAircraftControl
			// 
			this.hideNISAircraftControl.AutoSize = true;
			this.hideNISAircraftControl.Location = new System.Drawing.Point(12, 39);
			this.hideNISAircraftControl.Margin = new System.Windows.Forms.Padding(4);
			this.hideNISAircraftControl.Name = "hideNISAircraftControl";
			this.hideNISAircraftControl.Size = new System.Drawing.Size(210, 21);
			this.hideNISAircraftControl.TabIndex = 67;
			this.hideNISAircraftControl.Text = "Hide \"Not In Service\" Aircraft";
			this.hideNISAircraftControl.UseVisualStyleBackColor = true;
			this.hideNISAircraftControl.CheckedChanged += new System.EventHandler(this.hideNISAircraftControl_CheckedChanged);
			// 
			// DisplayModeGroup
			// 
			this.DisplayModeGroup.Controls.Add(this.HonourVfrSliders);
			this.DisplayModeGroup.Controls.Add(this.HonourIfrSliders);
			this.DisplayModeGroup.Controls.Add(this.PredictionPeriodLabel);
			this.DisplayModeGroup.Controls.Add(this.PredictionPeriodControl);
			this.DisplayModeGroup.Controls.Add(this.PredictionModeButton);
			this.DisplayModeGroup.Controls.Add(this.SummaryModeButton);
			this.DisplayModeGroup.Controls.Add(this.HistoricalModeButton);
			this.DisplayModeGroup.Location = new System.Drawing.Point(24, 23);
			this.DisplayModeGroup.Margin = new System.Windows.Forms.Padding(4);
			this.DisplayModeGroup.Name = "DisplayModeGroup";
			this.DisplayModeGroup.Padding = new System.Windows.Forms.Padding(4);
			this.DisplayModeGroup.Size = new System.Drawing.Size(273, 265);
			this.DisplayModeGroup.TabIndex = 94;
			this.DisplayModeGroup.TabStop = false;
			this.DisplayModeGroup.Text = "Level of Detail";
			// 
			// HonourVfrSliders
			// 
			this.HonourVfrSliders.AutoSize = true;
			this.HonourVfrSliders.Location = new System.Drawing.Point(12, 229);
			this.HonourVfrSliders.Margin = new System.Windows.Forms.Padding(4);
			this.HonourVfrSliders.Name = "HonourVfrSliders";
			this.HonourVfrSliders.Size = new System.Drawing.Size(239, 21);
			this.HonourVfrSliders.TabIndex = 94;
			this.HonourVfrSliders.Text = "Honour VFR Traffic Slider Values";
			this.HonourVfrSliders.UseVisualStyleBackColor = true;
			this.HonourVfrSliders.CheckedChanged += new System.EventHandler(this.HonourVfrSliders_CheckedChanged);
			// 
			// HonourIfrSliders
			// 
			this.HonourIfrSliders.AutoSize = true;
			this.HonourIfrSliders.Location = new System.Drawing.Point(12, 199);
			this.HonourIfrSliders.Margin = new System.Windows.Forms.Padding(4);
			this.HonourIfrSliders.Name = "HonourIfrSliders";
			this.HonourIfrSliders.Size = new System.Drawing.Size(233, 21);
			this.HonourIfrSliders.TabIndex = 69;
			this.HonourIfrSliders.Text = "Honour IFR Traffic Slider Values";
			this.HonourIfrSliders.UseVisualStyleBackColor = true;
			this.HonourIfrSliders.CheckedChanged += new System.EventHandler(this.HonourIfrSliders_CheckedChanged);
			// 
			// PredictionPeriodLabel
			// 
			this.PredictionPeriodLabel.AutoSize = true;
			this.PredictionPeriodLabel.Enabled = false;
			this.PredictionPeriodLabel.Location = new System.Drawing.Point(8, 124);
			this.PredictionPeriodLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.PredictionPeriodLabel.Name = "PredictionPeriodLabel";
			this.PredictionPeriodLabel.Size = new System.Drawing.Size(213, 17);
			this.PredictionPeriodLabel.TabIndex = 74;
			this.PredictionPeriodLabel.Text = "Future Prediction Period (Hours)";
			// 
			// PredictionPeriodControl
			// 
			this.PredictionPeriodControl.Enabled = false;
			this.PredictionPeriodControl.FormattingEnabled = true;
			this.PredictionPeriodControl.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8",
            "12",
            "18"});
			this.PredictionPeriodControl.Location = new System.Drawing.Point(12, 148);
			this.PredictionPeriodControl.Margin = new System.Windows.Forms.Padding(4);
			this.PredictionPeriodControl.Name = "PredictionPeriodControl";
			this.PredictionPeriodControl.Size = new System.Drawing.Size(204, 24);
			this.PredictionPeriodControl.TabIndex = 75;
			this.PredictionPeriodControl.Text = "Select a value";
			this.PredictionPeriodControl.SelectedIndexChanged += new System.EventHandler(this.PredictionPeriodControl_SelectedIndexChanged);
			this.PredictionPeriodControl.TextChanged += new System.EventHandler(this.PredictionPeriodControl_TextChanged);
			// 
			// PredictionModeButton
			// 
			this.PredictionModeButton.AllowDrop = true;
			this.PredictionModeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.PredictionModeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PredictionModeButton.Location = new System.Drawing.Point(12, 80);
			this.PredictionModeButton.Margin = new System.Windows.Forms.Padding(4);
			this.PredictionModeButton.Name = "PredictionModeButton";
			this.PredictionModeButton.Size = new System.Drawing.Size(112, 21);
			this.PredictionModeButton.TabIndex = 93;
			this.PredictionModeButton.Text = "Prediction";
			this.PredictionModeButton.UseVisualStyleBackColor = true;
			this.PredictionModeButton.CheckedChanged += new System.EventHandler(this.PredictionButton_CheckedChanged);
			// 
			// SummaryModeButton
			// 
			this.SummaryModeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.SummaryModeButton.Location = new System.Drawing.Point(12, 23);
			this.SummaryModeButton.Margin = new System.Windows.Forms.Padding(4);
			this.SummaryModeButton.Name = "SummaryModeButton";
			this.SummaryModeButton.Size = new System.Drawing.Size(112, 21);
			this.SummaryModeButton.TabIndex = 91;
			this.SummaryModeButton.Text = "Summary ";
			this.SummaryModeButton.UseVisualStyleBackColor = true;
			this.SummaryModeButton.CheckedChanged += new System.EventHandler(this.SummaryModeButton_CheckedChanged);
			// 
			// HistoricalModeButton
			// 
			this.HistoricalModeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.HistoricalModeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.HistoricalModeButton.Location = new System.Drawing.Point(12, 52);
			this.HistoricalModeButton.Margin = new System.Windows.Forms.Padding(4);
			this.HistoricalModeButton.Name = "HistoricalModeButton";
			this.HistoricalModeButton.Size = new System.Drawing.Size(112, 21);
			this.HistoricalModeButton.TabIndex = 92;
			this.HistoricalModeButton.Text = "Historical";
			this.HistoricalModeButton.UseVisualStyleBackColor = true;
			this.HistoricalModeButton.CheckedChanged += new System.EventHandler(this.DetailedModeButton_CheckedChanged);
			// 
			// UnsavedValuesLabel2
			// 
			this.UnsavedValuesLabel2.AutoSize = true;
			this.UnsavedValuesLabel2.Location = new System.Drawing.Point(75, 458);
			this.UnsavedValuesLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.UnsavedValuesLabel2.Name = "UnsavedValuesLabel2";
			this.UnsavedValuesLabel2.Size = new System.Drawing.Size(201, 17);
			this.UnsavedValuesLabel2.TabIndex = 73;
			this.UnsavedValuesLabel2.Text = "Changes have not been saved";
			// 
			// UnsavedValuesLogo2
			// 
			this.UnsavedValuesLogo2.Image = resources.GetObject("UnsavedValuesLogo2.Image") as System.Drawing.Image;
			this.UnsavedValuesLogo2.InitialImage = resources.GetObject("UnsavedValuesLogo2.InitialImage") as System.Drawing.Image;
			this.UnsavedValuesLogo2.Location = new System.Drawing.Point(8, 439);
			this.UnsavedValuesLogo2.Margin = new System.Windows.Forms.Padding(4);
			this.UnsavedValuesLogo2.Name = "UnsavedValuesLogo2";
			this.UnsavedValuesLogo2.Size = new System.Drawing.Size(59, 49);
			this.UnsavedValuesLogo2.TabIndex = 72;
			this.UnsavedValuesLogo2.TabStop = false;
			// 
			// ReconnectStateLabel2
			// 
			this.ReconnectStateLabel2.AutoSize = true;
			this.ReconnectStateLabel2.Location = new System.Drawing.Point(75, 512);
			this.ReconnectStateLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ReconnectStateLabel2.Name = "ReconnectStateLabel2";
			this.ReconnectStateLabel2.Size = new System.Drawing.Size(467, 17);
			this.ReconnectStateLabel2.TabIndex = 67;
			this.ReconnectStateLabel2.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
			// 
			// ReconnectStateLogo2
			// 
			this.ReconnectStateLogo2.Image = resources.GetObject("ReconnectStateLogo2.Image") as System.Drawing.Image;
			this.ReconnectStateLogo2.InitialImage = resources.GetObject("ReconnectStateLogo2.InitialImage") as System.Drawing.Image;
			this.ReconnectStateLogo2.Location = new System.Drawing.Point(8, 496);
			this.ReconnectStateLogo2.Margin = new System.Windows.Forms.Padding(4);
			this.ReconnectStateLogo2.Name = "ReconnectStateLogo2";
			this.ReconnectStateLogo2.Size = new System.Drawing.Size(59, 49);
			this.ReconnectStateLogo2.TabIndex = 66;
			this.ReconnectStateLogo2.TabStop = false;
			// 
			// DeparturesGroup
			// 
			this.DeparturesGroup.Controls.Add(this.ExtendFinalCallLabel);
			this.DeparturesGroup.Controls.Add(this.ExtendFinalCallCtrl);
			this.DeparturesGroup.Controls.Add(this.DelayClosedFlightControl);
			this.DeparturesGroup.Controls.Add(this.DelayClosedFlightLabel);
			this.DeparturesGroup.Controls.Add(this.MinutesLabel6);
			this.DeparturesGroup.Controls.Add(this.RemoveDeparturesPeriodControl);
			this.DeparturesGroup.Controls.Add(this.RemoveDeparturesPeriodLabel);
			this.DeparturesGroup.Controls.Add(this.HideDepartedDeparturesControl);
			this.DeparturesGroup.Controls.Add(this.RemainsInViewPeriodControl);
			this.DeparturesGroup.Location = new System.Drawing.Point(439, 23);
			this.DeparturesGroup.Margin = new System.Windows.Forms.Padding(4);
			this.DeparturesGroup.Name = "DeparturesGroup";
			this.DeparturesGroup.Padding = new System.Windows.Forms.Padding(4);
			this.DeparturesGroup.Size = new System.Drawing.Size(335, 204);
			this.DeparturesGroup.TabIndex = 45;
			this.DeparturesGroup.TabStop = false;
			this.DeparturesGroup.Text = "Departures";
			// 
			// ExtendFinalCallLabel
			// 
			this.ExtendFinalCallLabel.AutoSize = true;
			this.ExtendFinalCallLabel.Location = new System.Drawing.Point(8, 41);
			this.ExtendFinalCallLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ExtendFinalCallLabel.Name = "ExtendFinalCallLabel";
			this.ExtendFinalCallLabel.Size = new System.Drawing.Size(137, 17);
			this.ExtendFinalCallLabel.TabIndex = 72;
			this.ExtendFinalCallLabel.Text = "Extend Final Call for ";
			// 
			// ExtendFinalCallCtrl
			// 
			this.ExtendFinalCallCtrl.Location = new System.Drawing.Point(259, 37);
			this.ExtendFinalCallCtrl.Margin = new System.Windows.Forms.Padding(4);
			this.ExtendFinalCallCtrl.MaxLength = 3;
			this.ExtendFinalCallCtrl.Multiline = false;
			this.ExtendFinalCallCtrl.Name = "ExtendFinalCallCtrl";
			this.ExtendFinalCallCtrl.Size = new System.Drawing.Size(55, 27);
			this.ExtendFinalCallCtrl.TabIndex = 71;
			this.ExtendFinalCallCtrl.Text = "";
			this.ExtendFinalCallCtrl.TextChanged += new System.EventHandler(this.FinalCallExtendedCtrl_TextChanged);

			// 
			// DelayClosedFlightControl
			// 
			this.DelayClosedFlightControl.Location = new System.Drawing.Point(259, 71);
			this.DelayClosedFlightControl.Margin = new System.Windows.Forms.Padding(4);
			this.DelayClosedFlightControl.MaxLength = 3;
			this.DelayClosedFlightControl.Multiline = false;
			this.DelayClosedFlightControl.Name = "DelayClosedFlightControl";
			this.DelayClosedFlightControl.Size = new System.Drawing.Size(55, 27);
			this.DelayClosedFlightControl.TabIndex = 69;
			this.DelayClosedFlightControl.Text = "";
			this.DelayClosedFlightControl.TextChanged += new System.EventHandler(this.DelayClosedFlightControl_TextChanged);

			// 
			// DelayClosedFlightLabel
			// 
			this.DelayClosedFlightLabel.AutoSize = true;
			this.DelayClosedFlightLabel.Location = new System.Drawing.Point(8, 75);
			this.DelayClosedFlightLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.DelayClosedFlightLabel.Name = "DelayClosedFlightLabel";
			this.DelayClosedFlightLabel.Size = new System.Drawing.Size(178, 17);
			this.DelayClosedFlightLabel.TabIndex = 70;
			this.DelayClosedFlightLabel.Text = "Delay Prepared Flight after";
			// 
			// MinutesLabel6
			// 
			this.MinutesLabel6.AutoSize = true;
			this.MinutesLabel6.Location = new System.Drawing.Point(259, 17);
			this.MinutesLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.MinutesLabel6.Name = "MinutesLabel6";
			this.MinutesLabel6.Size = new System.Drawing.Size(57, 17);
			this.MinutesLabel6.TabIndex = 50;
			this.MinutesLabel6.Text = "Minutes";
			this.MinutesLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// RemoveDeparturesPeriodControl
			// 
			this.RemoveDeparturesPeriodControl.Location = new System.Drawing.Point(259, 107);
			this.RemoveDeparturesPeriodControl.Margin = new System.Windows.Forms.Padding(4);
			this.RemoveDeparturesPeriodControl.MaxLength = 3;
			this.RemoveDeparturesPeriodControl.Multiline = false;
			this.RemoveDeparturesPeriodControl.Name = "RemoveDeparturesPeriodControl";
			this.RemoveDeparturesPeriodControl.Size = new System.Drawing.Size(55, 27);
			this.RemoveDeparturesPeriodControl.TabIndex = 53;
			this.RemoveDeparturesPeriodControl.Text = "";
			this.RemoveDeparturesPeriodControl.TextChanged += new System.EventHandler(this.RemoveDeparturesPeriodControl_TextChanged);

			// 
			// RemoveDeparturesPeriodLabel
			// 
			this.RemoveDeparturesPeriodLabel.AutoSize = true;
			this.RemoveDeparturesPeriodLabel.Location = new System.Drawing.Point(8, 111);
			this.RemoveDeparturesPeriodLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.RemoveDeparturesPeriodLabel.Name = "RemoveDeparturesPeriodLabel";
			this.RemoveDeparturesPeriodLabel.Size = new System.Drawing.Size(201, 17);
			this.RemoveDeparturesPeriodLabel.TabIndex = 54;
			this.RemoveDeparturesPeriodLabel.Text = "Remove Departed Flights after";
			// 
			// HideDepartedDeparturesControl
			// 
			this.HideDepartedDeparturesControl.AutoSize = true;
			this.HideDepartedDeparturesControl.Location = new System.Drawing.Point(12, 145);
			this.HideDepartedDeparturesControl.Margin = new System.Windows.Forms.Padding(4);
			this.HideDepartedDeparturesControl.Name = "HideDepartedDeparturesControl";
			this.HideDepartedDeparturesControl.Size = new System.Drawing.Size(203, 21);
			this.HideDepartedDeparturesControl.TabIndex = 31;
			this.HideDepartedDeparturesControl.Text = "Hide Airbourne Flights after";
			this.HideDepartedDeparturesControl.UseVisualStyleBackColor = true;
			this.HideDepartedDeparturesControl.CheckedChanged += new System.EventHandler(this.HideDepartedDeparturesControl_CheckedChanged);

			// 
			// RemainsInViewPeriodControl
			// 
			this.RemainsInViewPeriodControl.Location = new System.Drawing.Point(259, 143);
			this.RemainsInViewPeriodControl.Margin = new System.Windows.Forms.Padding(4);
			this.RemainsInViewPeriodControl.MaxLength = 3;
			this.RemainsInViewPeriodControl.Multiline = false;
			this.RemainsInViewPeriodControl.Name = "RemainsInViewPeriodControl";
			this.RemainsInViewPeriodControl.Size = new System.Drawing.Size(56, 27);
			this.RemainsInViewPeriodControl.TabIndex = 28;
			this.RemainsInViewPeriodControl.Text = "";
			this.RemainsInViewPeriodControl.TextChanged += new System.EventHandler(this.RemainsInViewPeriodControl_TextChanged);

			// 
			// ArrivalsGroup
			// 
			this.ArrivalsGroup.Controls.Add(this.MinutesLabel3);
			this.ArrivalsGroup.Controls.Add(this.TerminatedArrivalPeriodControl);
			this.ArrivalsGroup.Controls.Add(this.ArrivalScheduleOffsetControl);
			this.ArrivalsGroup.Controls.Add(this.TerminatedArrivalPeriodLabel);
			this.ArrivalsGroup.Controls.Add(this.BaggageReclaimPeriodLabel);
			this.ArrivalsGroup.Controls.Add(this.BaggageReclaimPeriodControl);
			this.ArrivalsGroup.Controls.Add(this.ArrivalScheduleOffsetLabel);
			this.ArrivalsGroup.Location = new System.Drawing.Point(439, 262);
			this.ArrivalsGroup.Margin = new System.Windows.Forms.Padding(4);
			this.ArrivalsGroup.Name = "ArrivalsGroup";
			this.ArrivalsGroup.Padding = new System.Windows.Forms.Padding(4);
			this.ArrivalsGroup.Size = new System.Drawing.Size(339, 174);
			this.ArrivalsGroup.TabIndex = 44;
			this.ArrivalsGroup.TabStop = false;
			this.ArrivalsGroup.Text = "Arrivals";
			// 
			// MinutesLabel3
			// 
			this.MinutesLabel3.AutoSize = true;
			this.MinutesLabel3.Location = new System.Drawing.Point(267, 16);
			this.MinutesLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.MinutesLabel3.Name = "MinutesLabel3";
			this.MinutesLabel3.Size = new System.Drawing.Size(57, 17);
			this.MinutesLabel3.TabIndex = 49;
			this.MinutesLabel3.Text = "Minutes";
			// 
			// TerminatedArrivalPeriodControl
			// 
			this.TerminatedArrivalPeriodControl.Location = new System.Drawing.Point(265, 128);
			this.TerminatedArrivalPeriodControl.Margin = new System.Windows.Forms.Padding(4);
			this.TerminatedArrivalPeriodControl.MaxLength = 3;
			this.TerminatedArrivalPeriodControl.Multiline = false;
			this.TerminatedArrivalPeriodControl.Name = "TerminatedArrivalPeriodControl";
			this.TerminatedArrivalPeriodControl.Size = new System.Drawing.Size(55, 27);
			this.TerminatedArrivalPeriodControl.TabIndex = 35;
			this.TerminatedArrivalPeriodControl.Text = "";
			this.TerminatedArrivalPeriodControl.TextChanged += new System.EventHandler(this.TerminatedArrivalPeriodControl_TextChanged);

			// 
			// ArrivalScheduleOffsetControl
			// 
			this.ArrivalScheduleOffsetControl.Location = new System.Drawing.Point(265, 37);
			this.ArrivalScheduleOffsetControl.Margin = new System.Windows.Forms.Padding(4);
			this.ArrivalScheduleOffsetControl.MaxLength = 3;
			this.ArrivalScheduleOffsetControl.Multiline = false;
			this.ArrivalScheduleOffsetControl.Name = "ArrivalScheduleOffsetControl";
			this.ArrivalScheduleOffsetControl.Size = new System.Drawing.Size(55, 27);
			this.ArrivalScheduleOffsetControl.TabIndex = 39;
			this.ArrivalScheduleOffsetControl.Text = "";
			this.ArrivalScheduleOffsetControl.TextChanged += new System.EventHandler(this.ArrivalScheduleOffsetControl_TextChanged);

			// 
			// TerminatedArrivalPeriodLabel
			// 
			this.TerminatedArrivalPeriodLabel.AutoSize = true;
			this.TerminatedArrivalPeriodLabel.Location = new System.Drawing.Point(8, 132);
			this.TerminatedArrivalPeriodLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.TerminatedArrivalPeriodLabel.Name = "TerminatedArrivalPeriodLabel";
			this.TerminatedArrivalPeriodLabel.Size = new System.Drawing.Size(201, 17);
			this.TerminatedArrivalPeriodLabel.TabIndex = 36;
			this.TerminatedArrivalPeriodLabel.Text = "Remove Diverted Arrivals after";
			// 
			// BaggageReclaimPeriodLabel
			// 
			this.BaggageReclaimPeriodLabel.AutoSize = true;
			this.BaggageReclaimPeriodLabel.Location = new System.Drawing.Point(8, 100);
			this.BaggageReclaimPeriodLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.BaggageReclaimPeriodLabel.Name = "BaggageReclaimPeriodLabel";
			this.BaggageReclaimPeriodLabel.Size = new System.Drawing.Size(193, 17);
			this.BaggageReclaimPeriodLabel.TabIndex = 38;
			this.BaggageReclaimPeriodLabel.Text = "Remove Parked Arrivals after";
			// 
			// BaggageReclaimPeriodControl
			// 
			this.BaggageReclaimPeriodControl.Location = new System.Drawing.Point(265, 92);
			this.BaggageReclaimPeriodControl.Margin = new System.Windows.Forms.Padding(4);
			this.BaggageReclaimPeriodControl.MaxLength = 3;
			this.BaggageReclaimPeriodControl.Multiline = false;
			this.BaggageReclaimPeriodControl.Name = "BaggageReclaimPeriodControl";
			this.BaggageReclaimPeriodControl.Size = new System.Drawing.Size(55, 27);
			this.BaggageReclaimPeriodControl.TabIndex = 37;
			this.BaggageReclaimPeriodControl.Text = "";
			this.BaggageReclaimPeriodControl.TextChanged += new System.EventHandler(this.BaggageReclaimPeriodControl_TextChanged);

			// 
			// ArrivalScheduleOffsetLabel
			// 
			this.ArrivalScheduleOffsetLabel.AutoSize = true;
			this.ArrivalScheduleOffsetLabel.Location = new System.Drawing.Point(8, 41);
			this.ArrivalScheduleOffsetLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ArrivalScheduleOffsetLabel.Name = "ArrivalScheduleOffsetLabel";
			this.ArrivalScheduleOffsetLabel.Size = new System.Drawing.Size(153, 17);
			this.ArrivalScheduleOffsetLabel.TabIndex = 40;
			this.ArrivalScheduleOffsetLabel.Text = "Arrival Schedule Offset";
			// 
			// LogosTab
			// 
			this.LogosTab.AutoScroll = true;
			this.LogosTab.Controls.Add(this.aiPackageGroup);
			this.LogosTab.Controls.Add(this.AirportLogosGroup);
			this.LogosTab.Controls.Add(this.UnsavedValuesLabel6);
			this.LogosTab.Controls.Add(this.UnsavedValuesLogo6);
			this.LogosTab.Controls.Add(this.ReconnectStateLabel6);
			this.LogosTab.Controls.Add(this.ReconnectStateLogo6);
			this.LogosTab.Controls.Add(this.AirlineLogosGroup);
			this.LogosTab.Controls.Add(this.UserLogosPathLabel);
			this.LogosTab.Controls.Add(this.UserLogosPathControl);
			this.LogosTab.Controls.Add(this.UserLogosPathButton);
			this.LogosTab.Location = new System.Drawing.Point(4, 25);
			this.LogosTab.Margin = new System.Windows.Forms.Padding(4);
			this.LogosTab.Name = "LogosTab";
			this.LogosTab.Padding = new System.Windows.Forms.Padding(4);
			this.LogosTab.Size = new System.Drawing.Size(1253, 554);
			this.LogosTab.TabIndex = 4;
			this.LogosTab.Text = "Logos";
			this.LogosTab.UseVisualStyleBackColor = true;
			// 
			// aiPackageGroup
			// 
			this.aiPackageGroup.Controls.Add(this.mtxUt2LogosCtrl);
			this.aiPackageGroup.Controls.Add(this.noAiLogosCtrl);
			this.aiPackageGroup.Controls.Add(this.myTrafficXLogoCtrl);
			this.aiPackageGroup.Controls.Add(this.ut2AiLogosCtrl);
			this.aiPackageGroup.Controls.Add(this.trafficXLogosCtrl);
			this.aiPackageGroup.Controls.Add(this.woaiLogosCtrl);
			this.aiPackageGroup.Controls.Add(this.orbxLogosCtrl);
			this.aiPackageGroup.Location = new System.Drawing.Point(23, 32);
			this.aiPackageGroup.Margin = new System.Windows.Forms.Padding(4);
			this.aiPackageGroup.Name = "aiPackageGroup";
			this.aiPackageGroup.Padding = new System.Windows.Forms.Padding(4);
			this.aiPackageGroup.Size = new System.Drawing.Size(352, 244);
			this.aiPackageGroup.TabIndex = 79;
			this.aiPackageGroup.TabStop = false;
			this.aiPackageGroup.Text = "Use default product logos for:";
			// 
			// mtxUt2LogosCtrl
			// 
			this.mtxUt2LogosCtrl.AutoSize = true;
			this.mtxUt2LogosCtrl.Location = new System.Drawing.Point(8, 178);
			this.mtxUt2LogosCtrl.Margin = new System.Windows.Forms.Padding(4);
			this.mtxUt2LogosCtrl.Name = "mtxUt2LogosCtrl";
			this.mtxUt2LogosCtrl.Size = new System.Drawing.Size(302, 21);
			this.mtxUt2LogosCtrl.TabIndex = 80;
			this.mtxUt2LogosCtrl.TabStop = true;
			this.mtxUt2LogosCtrl.Text = "Combined MyTrafficX and Ultimate Traffic 2";
			this.mtxUt2LogosCtrl.UseVisualStyleBackColor = true;
			this.mtxUt2LogosCtrl.CheckedChanged += new System.EventHandler(this.mtxUt2LogosCtrl_CheckedChanged);
			// 
			// noAiLogosCtrl
			// 
			this.noAiLogosCtrl.AutoSize = true;
			this.noAiLogosCtrl.Location = new System.Drawing.Point(8, 209);
			this.noAiLogosCtrl.Margin = new System.Windows.Forms.Padding(4);
			this.noAiLogosCtrl.Name = "noAiLogosCtrl";
			this.noAiLogosCtrl.Size = new System.Drawing.Size(63, 21);
			this.noAiLogosCtrl.TabIndex = 79;
			this.noAiLogosCtrl.TabStop = true;
			this.noAiLogosCtrl.Text = "None";
			this.noAiLogosCtrl.UseVisualStyleBackColor = true;
			this.noAiLogosCtrl.CheckedChanged += new System.EventHandler(this.noAiLogosCtrl_CheckedChanged);
			// 
			// myTrafficXLogoCtrl
			// 
			this.myTrafficXLogoCtrl.AutoSize = true;
			this.myTrafficXLogoCtrl.Location = new System.Drawing.Point(8, 25);
			this.myTrafficXLogoCtrl.Margin = new System.Windows.Forms.Padding(4);
			this.myTrafficXLogoCtrl.Name = "myTrafficXLogoCtrl";
			this.myTrafficXLogoCtrl.Size = new System.Drawing.Size(223, 21);
			this.myTrafficXLogoCtrl.TabIndex = 74;
			this.myTrafficXLogoCtrl.TabStop = true;
			this.myTrafficXLogoCtrl.Text = "Aerosoft/SimMarket MyTrafficX";
			this.myTrafficXLogoCtrl.UseVisualStyleBackColor = true;
			this.myTrafficXLogoCtrl.CheckedChanged += new System.EventHandler(this.myTrafficXLogoCtrl_CheckedChanged);
			// 
			// ut2AiLogosCtrl
			// 
			this.ut2AiLogosCtrl.AutoSize = true;
			this.ut2AiLogosCtrl.Location = new System.Drawing.Point(8, 55);
			this.ut2AiLogosCtrl.Margin = new System.Windows.Forms.Padding(4);
			this.ut2AiLogosCtrl.Name = "ut2AiLogosCtrl";
			this.ut2AiLogosCtrl.Size = new System.Drawing.Size(182, 21);
			this.ut2AiLogosCtrl.TabIndex = 78;
			this.ut2AiLogosCtrl.TabStop = true;
			this.ut2AiLogosCtrl.Text = "Flight1 Ultimate Traffic 2";
			this.ut2AiLogosCtrl.UseVisualStyleBackColor = true;
			this.ut2AiLogosCtrl.CheckedChanged += new System.EventHandler(this.ut2AiLogosCtrl_CheckedChanged);
			// 
			// trafficXLogosCtrl
			// 
			this.trafficXLogosCtrl.AutoSize = true;
			this.trafficXLogosCtrl.Location = new System.Drawing.Point(8, 86);
			this.trafficXLogosCtrl.Margin = new System.Windows.Forms.Padding(4);
			this.trafficXLogosCtrl.Name = "trafficXLogosCtrl";
			this.trafficXLogosCtrl.Size = new System.Drawing.Size(244, 21);
			this.trafficXLogosCtrl.TabIndex = 75;
			this.trafficXLogosCtrl.TabStop = true;
			this.trafficXLogosCtrl.Text = "Just Flight TrafficX or TrafficX 360";
			this.trafficXLogosCtrl.UseVisualStyleBackColor = true;
			this.trafficXLogosCtrl.CheckedChanged += new System.EventHandler(this.trafficXLogosCtrl_CheckedChanged);
			// 
			// woaiLogosCtrl
			// 
			this.woaiLogosCtrl.AutoSize = true;
			this.woaiLogosCtrl.Location = new System.Drawing.Point(8, 148);
			this.woaiLogosCtrl.Margin = new System.Windows.Forms.Padding(4);
			this.woaiLogosCtrl.Name = "woaiLogosCtrl";
			this.woaiLogosCtrl.Size = new System.Drawing.Size(98, 21);
			this.woaiLogosCtrl.TabIndex = 77;
			this.woaiLogosCtrl.TabStop = true;
			this.woaiLogosCtrl.Text = "World of AI";
			this.woaiLogosCtrl.UseVisualStyleBackColor = true;
			this.woaiLogosCtrl.CheckedChanged += new System.EventHandler(this.woaiLogosCtrl_CheckedChanged);
			// 
			// orbxLogosCtrl
			// 
			this.orbxLogosCtrl.AutoSize = true;
			this.orbxLogosCtrl.Location = new System.Drawing.Point(8, 117);
			this.orbxLogosCtrl.Margin = new System.Windows.Forms.Padding(4);
			this.orbxLogosCtrl.Name = "orbxLogosCtrl";
			this.orbxLogosCtrl.Size = new System.Drawing.Size(157, 21);
			this.orbxLogosCtrl.TabIndex = 76;
			this.orbxLogosCtrl.TabStop = true;
			this.orbxLogosCtrl.Text = "ORBX FTX Australia";
			this.orbxLogosCtrl.UseVisualStyleBackColor = true;
			this.orbxLogosCtrl.CheckedChanged += new System.EventHandler(this.orbxLogosCtrl_CheckedChanged);
			// 
			// AirportLogosGroup
			// 
			this.AirportLogosGroup.Controls.Add(this.AirportLogoWidthLabel);
			this.AirportLogosGroup.Controls.Add(this.AirportLogoWidthControl);
			this.AirportLogosGroup.Controls.Add(this.AirportLogoHeightControl);
			this.AirportLogosGroup.Controls.Add(this.AirportLogoHeightLabel);
			this.AirportLogosGroup.Controls.Add(this.PixelsLabel4);
			this.AirportLogosGroup.Controls.Add(this.PixelsLabel3);
			this.AirportLogosGroup.Location = new System.Drawing.Point(733, 32);
			this.AirportLogosGroup.Margin = new System.Windows.Forms.Padding(4);
			this.AirportLogosGroup.Name = "AirportLogosGroup";
			this.AirportLogosGroup.Padding = new System.Windows.Forms.Padding(4);
			this.AirportLogosGroup.Size = new System.Drawing.Size(209, 244);
			this.AirportLogosGroup.TabIndex = 62;
			this.AirportLogosGroup.TabStop = false;
			this.AirportLogosGroup.Text = "nlsAirportLogos";
			// 
			// AirportLogoWidthLabel
			// 
			this.AirportLogoWidthLabel.AutoSize = true;
			this.AirportLogoWidthLabel.Location = new System.Drawing.Point(8, 38);
			this.AirportLogoWidthLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.AirportLogoWidthLabel.Name = "AirportLogoWidthLabel";
			this.AirportLogoWidthLabel.Size = new System.Drawing.Size(62, 17);
			this.AirportLogoWidthLabel.TabIndex = 52;
			this.AirportLogoWidthLabel.Text = "nlsWidth";
			// 
			// AirportLogoWidthControl
			// 
			this.AirportLogoWidthControl.Location = new System.Drawing.Point(12, 58);
			this.AirportLogoWidthControl.Margin = new System.Windows.Forms.Padding(4);
			this.AirportLogoWidthControl.MaxLength = 3;
			this.AirportLogoWidthControl.Multiline = false;
			this.AirportLogoWidthControl.Name = "AirportLogoWidthControl";
			this.AirportLogoWidthControl.Size = new System.Drawing.Size(119, 27);
			this.AirportLogoWidthControl.TabIndex = 45;
			this.AirportLogoWidthControl.Text = "";

			// 
			// AirportLogoHeightControl
			// 
			this.AirportLogoHeightControl.Location = new System.Drawing.Point(12, 139);
			this.AirportLogoHeightControl.Margin = new System.Windows.Forms.Padding(4);
			this.AirportLogoHeightControl.MaxLength = 3;
			this.AirportLogoHeightControl.Multiline = false;
			this.AirportLogoHeightControl.Name = "AirportLogoHeightControl";
			this.AirportLogoHeightControl.Size = new System.Drawing.Size(119, 27);
			this.AirportLogoHeightControl.TabIndex = 51;
			this.AirportLogoHeightControl.Text = "";

			// 
			// AirportLogoHeightLabel
			// 
			this.AirportLogoHeightLabel.AutoSize = true;
			this.AirportLogoHeightLabel.Location = new System.Drawing.Point(8, 119);
			this.AirportLogoHeightLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.AirportLogoHeightLabel.Name = "AirportLogoHeightLabel";
			this.AirportLogoHeightLabel.Size = new System.Drawing.Size(67, 17);
			this.AirportLogoHeightLabel.TabIndex = 53;
			this.AirportLogoHeightLabel.Text = "nlsHeight";
			// 
			// PixelsLabel4
			// 
			this.PixelsLabel4.AutoSize = true;
			this.PixelsLabel4.Location = new System.Drawing.Point(140, 143);
			this.PixelsLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.PixelsLabel4.Name = "PixelsLabel4";
			this.PixelsLabel4.Size = new System.Drawing.Size(44, 17);
			this.PixelsLabel4.TabIndex = 54;
			this.PixelsLabel4.Text = "Pixels";
			// 
			// PixelsLabel3
			// 
			this.PixelsLabel3.AutoSize = true;
			this.PixelsLabel3.Location = new System.Drawing.Point(140, 62);
			this.PixelsLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.PixelsLabel3.Name = "PixelsLabel3";
			this.PixelsLabel3.Size = new System.Drawing.Size(44, 17);
			this.PixelsLabel3.TabIndex = 55;
			this.PixelsLabel3.Text = "Pixels";
			// 
			// UnsavedValuesLabel6
			// 
			this.UnsavedValuesLabel6.AutoSize = true;
			this.UnsavedValuesLabel6.Location = new System.Drawing.Point(75, 458);
			this.UnsavedValuesLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.UnsavedValuesLabel6.Name = "UnsavedValuesLabel6";
			this.UnsavedValuesLabel6.Size = new System.Drawing.Size(201, 17);
			this.UnsavedValuesLabel6.TabIndex = 73;
			this.UnsavedValuesLabel6.Text = "Changes have not been saved";
			// 
			// UnsavedValuesLogo6
			// 
			this.UnsavedValuesLogo6.Image = resources.GetObject("UnsavedValuesLogo6.Image") as System.Drawing.Image;
			this.UnsavedValuesLogo6.InitialImage = resources.GetObject("UnsavedValuesLogo6.InitialImage") as System.Drawing.Image;
			this.UnsavedValuesLogo6.Location = new System.Drawing.Point(8, 439);
			this.UnsavedValuesLogo6.Margin = new System.Windows.Forms.Padding(4);
			this.UnsavedValuesLogo6.Name = "UnsavedValuesLogo6";
			this.UnsavedValuesLogo6.Size = new System.Drawing.Size(59, 49);
			this.UnsavedValuesLogo6.TabIndex = 72;
			this.UnsavedValuesLogo6.TabStop = false;
			// 
			// ReconnectStateLabel6
			// 
			this.ReconnectStateLabel6.AutoSize = true;
			this.ReconnectStateLabel6.Location = new System.Drawing.Point(75, 512);
			this.ReconnectStateLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ReconnectStateLabel6.Name = "ReconnectStateLabel6";
			this.ReconnectStateLabel6.Size = new System.Drawing.Size(467, 17);
			this.ReconnectStateLabel6.TabIndex = 71;
			this.ReconnectStateLabel6.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
			// 
			// ReconnectStateLogo6
			// 
			this.ReconnectStateLogo6.Image = resources.GetObject("ReconnectStateLogo6.Image") as System.Drawing.Image;
			this.ReconnectStateLogo6.InitialImage = resources.GetObject("ReconnectStateLogo6.InitialImage") as System.Drawing.Image;
			this.ReconnectStateLogo6.Location = new System.Drawing.Point(8, 496);
			this.ReconnectStateLogo6.Margin = new System.Windows.Forms.Padding(4);
			this.ReconnectStateLogo6.Name = "ReconnectStateLogo6";
			this.ReconnectStateLogo6.Size = new System.Drawing.Size(59, 49);
			this.ReconnectStateLogo6.TabIndex = 70;
			this.ReconnectStateLogo6.TabStop = false;
			// 
			// AirlineLogosGroup
			// 
			this.AirlineLogosGroup.Controls.Add(this.AirlineLogoWidthLabel);
			this.AirlineLogosGroup.Controls.Add(this.AirlineLogoWidthControl);
			this.AirlineLogosGroup.Controls.Add(this.AirlineLogoHeightControl);
			this.AirlineLogosGroup.Controls.Add(this.AirlineLogoHeightLabel);
			this.AirlineLogosGroup.Controls.Add(this.PixelsLabel2);
			this.AirlineLogosGroup.Controls.Add(this.PixelsLabel);
			this.AirlineLogosGroup.Location = new System.Drawing.Point(448, 32);
			this.AirlineLogosGroup.Margin = new System.Windows.Forms.Padding(4);
			this.AirlineLogosGroup.Name = "AirlineLogosGroup";
			this.AirlineLogosGroup.Padding = new System.Windows.Forms.Padding(4);
			this.AirlineLogosGroup.Size = new System.Drawing.Size(209, 244);
			this.AirlineLogosGroup.TabIndex = 61;
			this.AirlineLogosGroup.TabStop = false;
			this.AirlineLogosGroup.Text = "nlsAirlineLogos";
			// 
			// AirlineLogoWidthLabel
			// 
			this.AirlineLogoWidthLabel.AutoSize = true;
			this.AirlineLogoWidthLabel.Location = new System.Drawing.Point(8, 38);
			this.AirlineLogoWidthLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.AirlineLogoWidthLabel.Name = "AirlineLogoWidthLabel";
			this.AirlineLogoWidthLabel.Size = new System.Drawing.Size(62, 17);
			this.AirlineLogoWidthLabel.TabIndex = 52;
			this.AirlineLogoWidthLabel.Text = "nlsWidth";
			// 
			// AirlineLogoWidthControl
			// 
			this.AirlineLogoWidthControl.Location = new System.Drawing.Point(12, 58);
			this.AirlineLogoWidthControl.Margin = new System.Windows.Forms.Padding(4);
			this.AirlineLogoWidthControl.MaxLength = 3;
			this.AirlineLogoWidthControl.Multiline = false;
			this.AirlineLogoWidthControl.Name = "AirlineLogoWidthControl";
			this.AirlineLogoWidthControl.Size = new System.Drawing.Size(119, 27);
			this.AirlineLogoWidthControl.TabIndex = 45;
			this.AirlineLogoWidthControl.Text = "";
			this.AirlineLogoWidthControl.TextChanged += new System.EventHandler(this.AirlineLogoWidthControl_TextChanged);

			// 
			// AirlineLogoHeightControl
			// 
			this.AirlineLogoHeightControl.Location = new System.Drawing.Point(12, 139);
			this.AirlineLogoHeightControl.Margin = new System.Windows.Forms.Padding(4);
			this.AirlineLogoHeightControl.MaxLength = 3;
			this.AirlineLogoHeightControl.Multiline = false;
			this.AirlineLogoHeightControl.Name = "AirlineLogoHeightControl";
			this.AirlineLogoHeightControl.Size = new System.Drawing.Size(119, 27);
			this.AirlineLogoHeightControl.TabIndex = 51;
			this.AirlineLogoHeightControl.Text = "";
			this.AirlineLogoHeightControl.TextChanged += new System.EventHandler(this.AirlineLogoHeightControl_TextChanged);

			// 
			// AirlineLogoHeightLabel
			// 
			this.AirlineLogoHeightLabel.AutoSize = true;
			this.AirlineLogoHeightLabel.Location = new System.Drawing.Point(8, 119);
			this.AirlineLogoHeightLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.AirlineLogoHeightLabel.Name = "AirlineLogoHeightLabel";
			this.AirlineLogoHeightLabel.Size = new System.Drawing.Size(67, 17);
			this.AirlineLogoHeightLabel.TabIndex = 53;
			this.AirlineLogoHeightLabel.Text = "nlsHeight";
			// 
			// PixelsLabel2
			// 
			this.PixelsLabel2.AutoSize = true;
			this.PixelsLabel2.Location = new System.Drawing.Point(140, 143);
			this.PixelsLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.PixelsLabel2.Name = "PixelsLabel2";
			this.PixelsLabel2.Size = new System.Drawing.Size(44, 17);
			this.PixelsLabel2.TabIndex = 54;
			this.PixelsLabel2.Text = "Pixels";
			// 
			// PixelsLabel
			// 
			this.PixelsLabel.AutoSize = true;
			this.PixelsLabel.Location = new System.Drawing.Point(140, 62);
			this.PixelsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.PixelsLabel.Name = "PixelsLabel";
			this.PixelsLabel.Size = new System.Drawing.Size(44, 17);
			this.PixelsLabel.TabIndex = 55;
			this.PixelsLabel.Text = "Pixels";
			// 
			// UserLogosPathLabel
			// 
			this.UserLogosPathLabel.AutoSize = true;
			this.UserLogosPathLabel.Location = new System.Drawing.Point(19, 311);
			this.UserLogosPathLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.UserLogosPathLabel.Name = "UserLogosPathLabel";
			this.UserLogosPathLabel.Size = new System.Drawing.Size(125, 17);
			this.UserLogosPathLabel.TabIndex = 59;
			this.UserLogosPathLabel.Text = "User Logos Folder";
			// 
			// UserLogosPathControl
			// 
			this.UserLogosPathControl.Location = new System.Drawing.Point(23, 331);
			this.UserLogosPathControl.Margin = new System.Windows.Forms.Padding(4);
			this.UserLogosPathControl.MaxLength = 256;
			this.UserLogosPathControl.Multiline = false;
			this.UserLogosPathControl.Name = "UserLogosPathControl";
			this.UserLogosPathControl.Size = new System.Drawing.Size(1087, 27);
			this.UserLogosPathControl.TabIndex = 58;
			this.UserLogosPathControl.Text = "";
			this.UserLogosPathControl.TextChanged += new System.EventHandler(this.UserLogosPathControl_TextChanged);

			// 
			// UserLogosPathButton
			// 
			this.UserLogosPathButton.Location = new System.Drawing.Point(1119, 329);
			this.UserLogosPathButton.Margin = new System.Windows.Forms.Padding(4);
			this.UserLogosPathButton.Name = "UserLogosPathButton";
			this.UserLogosPathButton.Size = new System.Drawing.Size(124, 28);
			this.UserLogosPathButton.TabIndex = 57;
			this.UserLogosPathButton.Text = " Path";
			this.UserLogosPathButton.UseVisualStyleBackColor = true;
			this.UserLogosPathButton.Click += new System.EventHandler(this.UserLogoPathButton_Click);
			// 
			// ObjectsTab
			// 
			this.ObjectsTab.AutoScroll = true;
			this.ObjectsTab.Controls.Add(this.EditCallsignOverridesChoice);
			this.ObjectsTab.Controls.Add(this.TextLoadingLabel);
			this.ObjectsTab.Controls.Add(this.FilterGroup);
			this.ObjectsTab.Controls.Add(this.LoadDefaultTextButton);
			this.ObjectsTab.Controls.Add(this.LoadTextButton);
			this.ObjectsTab.Controls.Add(this.EditDepartureStatesChoice);
			this.ObjectsTab.Controls.Add(this.EditArrivalStatesChoice);
			this.ObjectsTab.Controls.Add(this.EditHeadingsChoice);
			this.ObjectsTab.Controls.Add(this.EditAirportChoice);
			this.ObjectsTab.Controls.Add(this.EditAircraftChoice);
			this.ObjectsTab.Controls.Add(this.EditAirlinesChoice);
			this.ObjectsTab.Controls.Add(this.TextGrid);
			this.ObjectsTab.Controls.Add(this.UnsavedValuesLabel8);
			this.ObjectsTab.Controls.Add(this.UnsavedValuesLogo8);
			this.ObjectsTab.Controls.Add(this.ReconnectStateLabel8);
		}
	}
}
