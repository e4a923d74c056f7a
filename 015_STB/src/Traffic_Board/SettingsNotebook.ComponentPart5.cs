/*
 * Sets up part of the settings window: the window-behaviour and keystroke-forwarding groups, the
 * tab control and its Deployment and Fonts tab contents. It loads icons from the form's embedded
 * resources and connects change and click handlers.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml; //  For the various extras/mappings
using IniFile;
using Ini;
using FSLIBSS;  // For the  simulator cfg file
using Utility;  //  For all the utility classes
using DataInterpretation;
using DataInterpretation.Presentation;
using DataInterpretation.Presentation.UserControls;
using SupportClasses;
using Traffic_Board.Presentation.UserControls;
using ExternalSharing;
using DataInterpretation.Presentation.Columns;
using Traffic_Board.SupportClasses;
using Messages;

namespace Traffic_Board {
    public sealed partial class SettingsNotebook : Form {
        /// <summary>
        /// The resource manager is local, so each image is looked up by its control-name key. The
        /// transparency slider's range is set before its value of 5, which sits at the minimum.
        /// </summary>
        private void InitializeComponentPart5() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsNotebook));
            // 
            // ReconnectStateLabel1
            // 
            this.ReconnectStateLabel1.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            // 
            // ReconnectStateLogo1
            // 
            this.ReconnectStateLogo1.Image = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo1.Image")));
            this.ReconnectStateLogo1.InitialImage = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo1.InitialImage")));
            this.ReconnectStateLogo1.Location = new System.Drawing.Point(8, 496);
            this.ReconnectStateLogo1.Margin = new System.Windows.Forms.Padding(4);
            this.ReconnectStateLogo1.Name = "ReconnectStateLogo1";
            this.ReconnectStateLogo1.Size = new System.Drawing.Size(59, 49);
            this.ReconnectStateLogo1.TabIndex = 66;
            this.ReconnectStateLogo1.TabStop = false;
            // 
            // WindowsBehaviourGroup
            // 
            this.WindowsBehaviourGroup.Controls.Add(this.TransparencyLabel);
            this.WindowsBehaviourGroup.Controls.Add(this.TransparencySlider);
            this.WindowsBehaviourGroup.Controls.Add(this.AutoLayoutCtrl);
            this.WindowsBehaviourGroup.Controls.Add(this.LanguageControlLabel);
            this.WindowsBehaviourGroup.Controls.Add(this.LanguageControl);
            this.WindowsBehaviourGroup.Controls.Add(this.FoldToUpperControl);
            this.WindowsBehaviourGroup.Controls.Add(this.AutoConnectControl);
            this.WindowsBehaviourGroup.Controls.Add(this.AlwaysOnTopControl);
            this.WindowsBehaviourGroup.Controls.Add(this.ScrollBarsControl);
            this.WindowsBehaviourGroup.Location = new System.Drawing.Point(425, 33);
            this.WindowsBehaviourGroup.Margin = new System.Windows.Forms.Padding(4);
            this.WindowsBehaviourGroup.Name = "WindowsBehaviourGroup";
            this.WindowsBehaviourGroup.Padding = new System.Windows.Forms.Padding(4);
            this.WindowsBehaviourGroup.Size = new System.Drawing.Size(331, 360);
            this.WindowsBehaviourGroup.TabIndex = 50;
            this.WindowsBehaviourGroup.TabStop = false;
            this.WindowsBehaviourGroup.Text = "Windows Behaviour";
            // 
            // TransparencyLabel
            // 
            this.TransparencyLabel.AutoSize = true;
            this.TransparencyLabel.Location = new System.Drawing.Point(8, 190);
            this.TransparencyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.TransparencyLabel.Name = "TransparencyLabel";
            this.TransparencyLabel.Size = new System.Drawing.Size(149, 17);
            this.TransparencyLabel.TabIndex = 71;
            this.TransparencyLabel.Text = "Window Transparency";
            // 
            // TransparencySlider
            // 
            this.TransparencySlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TransparencySlider.Location = new System.Drawing.Point(11, 210);
            this.TransparencySlider.Maximum = 20;
            this.TransparencySlider.Minimum = 5;
            this.TransparencySlider.Name = "TransparencySlider";
            this.TransparencySlider.Size = new System.Drawing.Size(308, 56);
            this.TransparencySlider.TabIndex = 70;
            this.TransparencySlider.Value = 5;
            this.TransparencySlider.ValueChanged += new System.EventHandler(this.TransparencySlider_ValueChanged);
            // 
            // AutoLayoutCtrl
            // 
            this.AutoLayoutCtrl.AutoSize = true;
            this.AutoLayoutCtrl.Location = new System.Drawing.Point(8, 140);
            this.AutoLayoutCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.AutoLayoutCtrl.Name = "AutoLayoutCtrl";
            this.AutoLayoutCtrl.Size = new System.Drawing.Size(165, 21);
            this.AutoLayoutCtrl.TabIndex = 69;
            this.AutoLayoutCtrl.Text = "Auto Size and Layout";
            this.AutoLayoutCtrl.UseVisualStyleBackColor = true;
            this.AutoLayoutCtrl.CheckedChanged += new System.EventHandler(this.AutoLayoutCtrl_CheckedChanged);
            // 
            // LanguageControlLabel
            // 
            this.LanguageControlLabel.AutoSize = true;
            this.LanguageControlLabel.Location = new System.Drawing.Point(8, 302);
            this.LanguageControlLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LanguageControlLabel.Name = "LanguageControlLabel";
            this.LanguageControlLabel.Size = new System.Drawing.Size(72, 17);
            this.LanguageControlLabel.TabIndex = 47;
            this.LanguageControlLabel.Text = "Language";
            // 
            // LanguageControl
            // 
            this.LanguageControl.FormattingEnabled = true;
            this.LanguageControl.Location = new System.Drawing.Point(9, 322);
            this.LanguageControl.Margin = new System.Windows.Forms.Padding(4);
            this.LanguageControl.Name = "LanguageControl";
            this.LanguageControl.Size = new System.Drawing.Size(308, 24);
            this.LanguageControl.Sorted = true;
            this.LanguageControl.TabIndex = 46;
            this.LanguageControl.SelectedIndexChanged += new System.EventHandler(this.LanguageControl_SelectedIndexChanged);
            // 
            // FoldToUpperControl
            // 
            this.FoldToUpperControl.AutoSize = true;
            this.FoldToUpperControl.Location = new System.Drawing.Point(8, 112);
            this.FoldToUpperControl.Margin = new System.Windows.Forms.Padding(4);
            this.FoldToUpperControl.Name = "FoldToUpperControl";
            this.FoldToUpperControl.Size = new System.Drawing.Size(136, 21);
            this.FoldToUpperControl.TabIndex = 68;
            this.FoldToUpperControl.Text = "Upper Case Text";
            this.FoldToUpperControl.UseVisualStyleBackColor = true;
            this.FoldToUpperControl.CheckedChanged += new System.EventHandler(this.FoldToUpperControl_CheckedChanged);
            // 
            // AutoConnectControl
            // 
            this.AutoConnectControl.AutoSize = true;
            this.AutoConnectControl.ForeColor = System.Drawing.Color.Black;
            this.AutoConnectControl.Location = new System.Drawing.Point(8, 84);
            this.AutoConnectControl.Margin = new System.Windows.Forms.Padding(4);
            this.AutoConnectControl.Name = "AutoConnectControl";
            this.AutoConnectControl.Size = new System.Drawing.Size(216, 21);
            this.AutoConnectControl.TabIndex = 32;
            this.AutoConnectControl.Text = "Auto Connect to the simulator";
            this.AutoConnectControl.UseVisualStyleBackColor = false;
            this.AutoConnectControl.CheckedChanged += new System.EventHandler(this.AutoConnectControl_CheckedChanged);
            // 
            // AlwaysOnTopControl
            // 
            this.AlwaysOnTopControl.AutoSize = true;
            this.AlwaysOnTopControl.Location = new System.Drawing.Point(8, 27);
            this.AlwaysOnTopControl.Margin = new System.Windows.Forms.Padding(4);
            this.AlwaysOnTopControl.Name = "AlwaysOnTopControl";
            this.AlwaysOnTopControl.Size = new System.Drawing.Size(122, 21);
            this.AlwaysOnTopControl.TabIndex = 30;
            this.AlwaysOnTopControl.Text = "Always on Top";
            this.AlwaysOnTopControl.UseVisualStyleBackColor = true;
            this.AlwaysOnTopControl.CheckedChanged += new System.EventHandler(this.AlwaysOnTopControl_CheckedChanged);
            // 
            // ScrollBarsControl
            // 
            this.ScrollBarsControl.AutoSize = true;
            this.ScrollBarsControl.Checked = true;
            this.ScrollBarsControl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ScrollBarsControl.ForeColor = System.Drawing.Color.Black;
            this.ScrollBarsControl.Location = new System.Drawing.Point(8, 55);
            this.ScrollBarsControl.Margin = new System.Windows.Forms.Padding(4);
            this.ScrollBarsControl.Name = "ScrollBarsControl";
            this.ScrollBarsControl.Size = new System.Drawing.Size(98, 21);
            this.ScrollBarsControl.TabIndex = 17;
            this.ScrollBarsControl.Text = "Scroll Bars";
            this.ScrollBarsControl.UseVisualStyleBackColor = false;
            this.ScrollBarsControl.CheckedChanged += new System.EventHandler(this.ScrollBarsControl_CheckedChanged);
            // 
            // FSKeystrokeForwardingGroup
            // 
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSPreviousKeyControl);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSPreviousKeyLabel);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSNextKeyControl);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSDeparturesKeyLabel);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSNextKeyLabel);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSDeparturesKeyControl);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSArrivalsKeyControl);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSArrivalsKeyLabel);
            this.FSKeystrokeForwardingGroup.Location = new System.Drawing.Point(24, 33);
            this.FSKeystrokeForwardingGroup.Margin = new System.Windows.Forms.Padding(4);
            this.FSKeystrokeForwardingGroup.Name = "FSKeystrokeForwardingGroup";
            this.FSKeystrokeForwardingGroup.Padding = new System.Windows.Forms.Padding(4);
            this.FSKeystrokeForwardingGroup.Size = new System.Drawing.Size(264, 273);
            this.FSKeystrokeForwardingGroup.TabIndex = 48;
            this.FSKeystrokeForwardingGroup.TabStop = false;
            this.FSKeystrokeForwardingGroup.Text = "Simulator Keystroke Forwarding";
            // 
            // FSPreviousKeyControl
            // 
            this.FSPreviousKeyControl.Location = new System.Drawing.Point(13, 47);
            this.FSPreviousKeyControl.Margin = new System.Windows.Forms.Padding(4);
            this.FSPreviousKeyControl.MaxLength = 10;
            this.FSPreviousKeyControl.Multiline = false;
            this.FSPreviousKeyControl.Name = "FSPreviousKeyControl";
            this.FSPreviousKeyControl.Size = new System.Drawing.Size(149, 27);
            this.FSPreviousKeyControl.TabIndex = 38;
            this.FSPreviousKeyControl.Text = "";
            this.FSPreviousKeyControl.TextChanged += new System.EventHandler(this.FSPreviousKeyControl_TextChanged);
            // 
            // FSPreviousKeyLabel
            // 
            this.FSPreviousKeyLabel.AutoSize = true;
            this.FSPreviousKeyLabel.Location = new System.Drawing.Point(9, 27);
            this.FSPreviousKeyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FSPreviousKeyLabel.Name = "FSPreviousKeyLabel";
            this.FSPreviousKeyLabel.Size = new System.Drawing.Size(136, 17);
            this.FSPreviousKeyLabel.TabIndex = 39;
            this.FSPreviousKeyLabel.Text = "Previous Flights Key";
            // 
            // FSNextKeyControl
            // 
            this.FSNextKeyControl.Location = new System.Drawing.Point(13, 106);
            this.FSNextKeyControl.Margin = new System.Windows.Forms.Padding(4);
            this.FSNextKeyControl.MaxLength = 10;
            this.FSNextKeyControl.Multiline = false;
            this.FSNextKeyControl.Name = "FSNextKeyControl";
            this.FSNextKeyControl.Size = new System.Drawing.Size(149, 27);
            this.FSNextKeyControl.TabIndex = 40;
            this.FSNextKeyControl.Text = "";
            this.FSNextKeyControl.TextChanged += new System.EventHandler(this.FSNextKeyControl_TextChanged);
            // 
            // FSDeparturesKeyLabel
            // 
            this.FSDeparturesKeyLabel.AutoSize = true;
            this.FSDeparturesKeyLabel.Location = new System.Drawing.Point(9, 210);
            this.FSDeparturesKeyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FSDeparturesKeyLabel.Name = "FSDeparturesKeyLabel";
            this.FSDeparturesKeyLabel.Size = new System.Drawing.Size(107, 17);
            this.FSDeparturesKeyLabel.TabIndex = 45;
            this.FSDeparturesKeyLabel.Text = "Departures Key";
            // 
            // FSNextKeyLabel
            // 
            this.FSNextKeyLabel.AutoSize = true;
            this.FSNextKeyLabel.Location = new System.Drawing.Point(12, 86);
            this.FSNextKeyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FSNextKeyLabel.Name = "FSNextKeyLabel";
            this.FSNextKeyLabel.Size = new System.Drawing.Size(109, 17);
            this.FSNextKeyLabel.TabIndex = 41;
            this.FSNextKeyLabel.Text = "Next Flights Key";
            this.FSNextKeyLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FSDeparturesKeyControl
            // 
            this.FSDeparturesKeyControl.Location = new System.Drawing.Point(11, 230);
            this.FSDeparturesKeyControl.Margin = new System.Windows.Forms.Padding(4);
            this.FSDeparturesKeyControl.MaxLength = 10;
            this.FSDeparturesKeyControl.Multiline = false;
            this.FSDeparturesKeyControl.Name = "FSDeparturesKeyControl";
            this.FSDeparturesKeyControl.Size = new System.Drawing.Size(149, 27);
            this.FSDeparturesKeyControl.TabIndex = 44;
            this.FSDeparturesKeyControl.Text = "";
            this.FSDeparturesKeyControl.TextChanged += new System.EventHandler(this.FSDeparturesKeyControl_TextChanged);
            // 
            // FSArrivalsKeyControl
            // 
            this.FSArrivalsKeyControl.Location = new System.Drawing.Point(12, 164);
            this.FSArrivalsKeyControl.Margin = new System.Windows.Forms.Padding(4);
            this.FSArrivalsKeyControl.MaxLength = 10;
            this.FSArrivalsKeyControl.Multiline = false;
            this.FSArrivalsKeyControl.Name = "FSArrivalsKeyControl";
            this.FSArrivalsKeyControl.Size = new System.Drawing.Size(149, 27);
            this.FSArrivalsKeyControl.TabIndex = 42;
            this.FSArrivalsKeyControl.Text = "";
            this.FSArrivalsKeyControl.TextChanged += new System.EventHandler(this.FSArrivalsKeyControl_TextChanged);
            // 
            // FSArrivalsKeyLabel
            // 
            this.FSArrivalsKeyLabel.AutoSize = true;
            this.FSArrivalsKeyLabel.Location = new System.Drawing.Point(8, 144);
            this.FSArrivalsKeyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FSArrivalsKeyLabel.Name = "FSArrivalsKeyLabel";
            this.FSArrivalsKeyLabel.Size = new System.Drawing.Size(83, 17);
            this.FSArrivalsKeyLabel.TabIndex = 43;
            this.FSArrivalsKeyLabel.Text = "Arrivals Key";
            // 
            // SettingsControl
            // 
            this.SettingsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsControl.Controls.Add(this.DeploymentTab);
            this.SettingsControl.Controls.Add(this.ControlTab);
            this.SettingsControl.Controls.Add(this.DataInterpretationTab);
            this.SettingsControl.Controls.Add(this.ColumnsTab);
            this.SettingsControl.Controls.Add(this.FontsTab);
            this.SettingsControl.Controls.Add(this.ColoursTab);
            this.SettingsControl.Controls.Add(this.ObjectsTab);
            this.SettingsControl.Controls.Add(this.LogosTab);
            this.SettingsControl.Controls.Add(this.CommandsTab);
            this.SettingsControl.Controls.Add(this.StatisticsTab);
            this.SettingsControl.Location = new System.Drawing.Point(13, 9);
            this.SettingsControl.Margin = new System.Windows.Forms.Padding(4);
            this.SettingsControl.Name = "SettingsControl";
            this.SettingsControl.SelectedIndex = 0;
            this.SettingsControl.Size = new System.Drawing.Size(1261, 583);
            this.SettingsControl.TabIndex = 39;
            // 
            // DeploymentTab
            // 
            this.DeploymentTab.AutoScroll = true;
            this.DeploymentTab.Controls.Add(this.stbdsGroup);
            this.DeploymentTab.Controls.Add(this.noUT2Label);
            this.DeploymentTab.Controls.Add(this.noUT2Warning);
            this.DeploymentTab.Controls.Add(this.ut2Group);
            this.DeploymentTab.Controls.Add(this.RestartFSLabel);
            this.DeploymentTab.Controls.Add(this.RestartFSIcon);
            this.DeploymentTab.Controls.Add(this.IANoFSLabel);
            this.DeploymentTab.Controls.Add(this.SSNoFSLabel);
            this.DeploymentTab.Controls.Add(this.UnsavedValuesLabel9);
            this.DeploymentTab.Controls.Add(this.UnsavedValuesLogo9);
            this.DeploymentTab.Controls.Add(this.ReconnectStateLabel9);
            this.DeploymentTab.Controls.Add(this.ReconnectStateLogo9);
            this.DeploymentTab.Controls.Add(this.IANoFSIcon);
            this.DeploymentTab.Controls.Add(this.SSNoFSIcon);
            this.DeploymentTab.Controls.Add(this.STBServerGroup);
            this.DeploymentTab.Controls.Add(this.InvisibleAircraftGroup);
            this.DeploymentTab.Location = new System.Drawing.Point(4, 25);
            this.DeploymentTab.Margin = new System.Windows.Forms.Padding(4);
            this.DeploymentTab.Name = "DeploymentTab";
            this.DeploymentTab.Size = new System.Drawing.Size(1253, 554);
            this.DeploymentTab.TabIndex = 9;
            this.DeploymentTab.Text = "Deployment";
            this.DeploymentTab.UseVisualStyleBackColor = true;
            // 
            // stbdsGroup
            // 
            this.stbdsGroup.Controls.Add(this.LoadSimConnectCfgButton);
            this.stbdsGroup.Controls.Add(this.SimHostnameLabel);
            this.stbdsGroup.Controls.Add(this.SimHostNameCtrl);
            this.stbdsGroup.Controls.Add(this.StbDsPortLabel);
            this.stbdsGroup.Controls.Add(this.StbDsPortControl);
            this.stbdsGroup.Location = new System.Drawing.Point(907, 31);
            this.stbdsGroup.Margin = new System.Windows.Forms.Padding(4);
            this.stbdsGroup.Name = "stbdsGroup";
            this.stbdsGroup.Padding = new System.Windows.Forms.Padding(4);
            this.stbdsGroup.Size = new System.Drawing.Size(320, 183);
            this.stbdsGroup.TabIndex = 100;
            this.stbdsGroup.TabStop = false;
            this.stbdsGroup.Text = "STB Data Server (Remote Simulator)";
            // 
            // LoadSimConnectCfgButton
            // 
            this.LoadSimConnectCfgButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.LoadSimConnectCfgButton.Location = new System.Drawing.Point(17, 145);
            this.LoadSimConnectCfgButton.Margin = new System.Windows.Forms.Padding(4);
            this.LoadSimConnectCfgButton.Name = "LoadSimConnectCfgButton";
            this.LoadSimConnectCfgButton.Size = new System.Drawing.Size(295, 28);
            this.LoadSimConnectCfgButton.TabIndex = 41;
            this.LoadSimConnectCfgButton.Text = "Load from SimConnect Configuration";
            this.LoadSimConnectCfgButton.UseVisualStyleBackColor = true;
            this.LoadSimConnectCfgButton.Click += new System.EventHandler(this.LoadSimConnectCfgButton_Click);
            // 
            // SimHostnameLabel
            // 
            this.SimHostnameLabel.AutoSize = true;
            this.SimHostnameLabel.Enabled = false;
            this.SimHostnameLabel.Location = new System.Drawing.Point(19, 21);
            this.SimHostnameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SimHostnameLabel.Name = "SimHostnameLabel";
            this.SimHostnameLabel.Size = new System.Drawing.Size(137, 17);
            this.SimHostnameLabel.TabIndex = 97;
            this.SimHostnameLabel.Text = "Sim Computer Name";
            // 
            // SimHostNameCtrl
            // 
            this.SimHostNameCtrl.Enabled = false;
            this.SimHostNameCtrl.Location = new System.Drawing.Point(17, 41);
            this.SimHostNameCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.SimHostNameCtrl.MaxLength = 60;
            this.SimHostNameCtrl.Multiline = false;
            this.SimHostNameCtrl.Name = "SimHostNameCtrl";
            this.SimHostNameCtrl.Size = new System.Drawing.Size(205, 27);
            this.SimHostNameCtrl.TabIndex = 96;
            this.SimHostNameCtrl.Text = "";
            this.SimHostNameCtrl.TextChanged += new System.EventHandler(this.FsxHostnameControl_TextChanged);
            // 
            // StbDsPortLabel
            // 
            this.StbDsPortLabel.AutoSize = true;
            this.StbDsPortLabel.Enabled = false;
            this.StbDsPortLabel.Location = new System.Drawing.Point(16, 79);
            this.StbDsPortLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.StbDsPortLabel.Name = "StbDsPortLabel";
            this.StbDsPortLabel.Size = new System.Drawing.Size(199, 17);
            this.StbDsPortLabel.TabIndex = 99;
            this.StbDsPortLabel.Text = "STB Data Server Port Number";
            // 
            // StbDsPortControl
            // 
            this.StbDsPortControl.Enabled = false;
            this.StbDsPortControl.Location = new System.Drawing.Point(16, 98);
            this.StbDsPortControl.Margin = new System.Windows.Forms.Padding(4);
            this.StbDsPortControl.MaxLength = 5;
            this.StbDsPortControl.Multiline = false;
            this.StbDsPortControl.Name = "StbDsPortControl";
            this.StbDsPortControl.Size = new System.Drawing.Size(207, 27);
            this.StbDsPortControl.TabIndex = 98;
            this.StbDsPortControl.Text = "";
            this.StbDsPortControl.TextChanged += new System.EventHandler(this.StbDsPortControl_TextChanged);
            // 
            // noUT2Label
            // 
            this.noUT2Label.BackColor = System.Drawing.Color.White;
            this.noUT2Label.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.noUT2Label.Location = new System.Drawing.Point(975, 443);
            this.noUT2Label.Margin = new System.Windows.Forms.Padding(4);
            this.noUT2Label.Name = "noUT2Label";
            this.noUT2Label.ReadOnly = true;
            this.noUT2Label.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.noUT2Label.Size = new System.Drawing.Size(253, 49);
            this.noUT2Label.TabIndex = 91;
            this.noUT2Label.Text = "Ultimate Traffic 2 was not found on this computer or needs updating to V2.07 or la" +
    "ter.";
            // 
            // noUT2Warning
            // 
            this.noUT2Warning.InitialImage = null;
            this.noUT2Warning.Location = new System.Drawing.Point(907, 443);
            this.noUT2Warning.Margin = new System.Windows.Forms.Padding(4);
            this.noUT2Warning.Name = "noUT2Warning";
            this.noUT2Warning.Size = new System.Drawing.Size(59, 49);
            this.noUT2Warning.TabIndex = 90;
            this.noUT2Warning.TabStop = false;
            // 
            // ut2Group
            // 
            this.ut2Group.Controls.Add(this.EnableUT2Support);
            this.ut2Group.Controls.Add(this.ut2StbPortLabel);
            this.ut2Group.Controls.Add(this.ut2XmitPortControl);
            this.ut2Group.Controls.Add(this.ut2StartKeyLabel);
            this.ut2Group.Controls.Add(this.ut2HotKeyControl);
            this.ut2Group.Location = new System.Drawing.Point(907, 239);
            this.ut2Group.Margin = new System.Windows.Forms.Padding(4);
            this.ut2Group.Name = "ut2Group";
            this.ut2Group.Padding = new System.Windows.Forms.Padding(4);
            this.ut2Group.Size = new System.Drawing.Size(320, 197);
            this.ut2Group.TabIndex = 5;
            this.ut2Group.TabStop = false;
            this.ut2Group.Text = "Ultimate Traffic 2";
            // 
            // EnableUT2Support
            // 
            this.EnableUT2Support.AutoSize = true;
            this.EnableUT2Support.Location = new System.Drawing.Point(17, 33);
            this.EnableUT2Support.Margin = new System.Windows.Forms.Padding(4);
            this.EnableUT2Support.Name = "EnableUT2Support";
            this.EnableUT2Support.Size = new System.Drawing.Size(201, 21);
            this.EnableUT2Support.TabIndex = 100;
            this.EnableUT2Support.Text = "Enable UT2 Configuration?";
            this.EnableUT2Support.UseVisualStyleBackColor = true;
            this.EnableUT2Support.CheckedChanged += new System.EventHandler(this.EnableUT2Support_CheckedChanged);
            // 
            // ut2StbPortLabel
            // 
            this.ut2StbPortLabel.AutoSize = true;
            this.ut2StbPortLabel.Location = new System.Drawing.Point(17, 138);
            this.ut2StbPortLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ut2StbPortLabel.Name = "ut2StbPortLabel";
            this.ut2StbPortLabel.Size = new System.Drawing.Size(207, 17);
            this.ut2StbPortLabel.TabIndex = 58;
            this.ut2StbPortLabel.Text = "UT2 Transmission Port Number";
            // 
            // ut2XmitPortControl
            // 
            this.ut2XmitPortControl.Location = new System.Drawing.Point(17, 158);
            this.ut2XmitPortControl.Margin = new System.Windows.Forms.Padding(4);
            this.ut2XmitPortControl.MaxLength = 5;
            this.ut2XmitPortControl.Multiline = false;
            this.ut2XmitPortControl.Name = "ut2XmitPortControl";
            this.ut2XmitPortControl.Size = new System.Drawing.Size(204, 27);
            this.ut2XmitPortControl.TabIndex = 57;
            this.ut2XmitPortControl.Text = "";
            this.ut2XmitPortControl.TextChanged += new System.EventHandler(this.ut2XmitPortControl_TextChanged);
            // 
            // ut2StartKeyLabel
            // 
            this.ut2StartKeyLabel.AutoSize = true;
            this.ut2StartKeyLabel.Enabled = false;
            this.ut2StartKeyLabel.Location = new System.Drawing.Point(17, 79);
            this.ut2StartKeyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ut2StartKeyLabel.Name = "ut2StartKeyLabel";
            this.ut2StartKeyLabel.Size = new System.Drawing.Size(205, 17);
            this.ut2StartKeyLabel.TabIndex = 54;
            this.ut2StartKeyLabel.Text = "UT2 Start Transmission Hotkey";
            // 
            // ut2HotKeyControl
            // 
            this.ut2HotKeyControl.Enabled = false;
            this.ut2HotKeyControl.Location = new System.Drawing.Point(17, 98);
            this.ut2HotKeyControl.Margin = new System.Windows.Forms.Padding(4);
            this.ut2HotKeyControl.MaxLength = 60;
            this.ut2HotKeyControl.Multiline = false;
            this.ut2HotKeyControl.Name = "ut2HotKeyControl";
            this.ut2HotKeyControl.Size = new System.Drawing.Size(205, 27);
            this.ut2HotKeyControl.TabIndex = 53;
            this.ut2HotKeyControl.Text = "";
            this.ut2HotKeyControl.TextChanged += new System.EventHandler(this.ut2HotKeyControl_TextChanged);
            // 
            // RestartFSLabel
            // 
            this.RestartFSLabel.AutoSize = true;
            this.RestartFSLabel.Location = new System.Drawing.Point(676, 511);
            this.RestartFSLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.RestartFSLabel.Name = "RestartFSLabel";
            this.RestartFSLabel.Size = new System.Drawing.Size(398, 17);
            this.RestartFSLabel.TabIndex = 89;
            this.RestartFSLabel.Text = "You must restart the simulator for your changes to take effect.";
            this.RestartFSLabel.Visible = false;
            // 
            // RestartFSIcon
            // 
            this.RestartFSIcon.Image = ((System.Drawing.Image)(resources.GetObject("RestartFSIcon.Image")));
            this.RestartFSIcon.InitialImage = ((System.Drawing.Image)(resources.GetObject("RestartFSIcon.InitialImage")));
            this.RestartFSIcon.Location = new System.Drawing.Point(609, 496);
            this.RestartFSIcon.Margin = new System.Windows.Forms.Padding(4);
            this.RestartFSIcon.Name = "RestartFSIcon";
            this.RestartFSIcon.Size = new System.Drawing.Size(59, 49);
            this.RestartFSIcon.TabIndex = 88;
            this.RestartFSIcon.TabStop = false;
            this.RestartFSIcon.Visible = false;
            // 
            // IANoFSLabel
            // 
            this.IANoFSLabel.BackColor = System.Drawing.Color.White;
            this.IANoFSLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.IANoFSLabel.Location = new System.Drawing.Point(88, 159);
            this.IANoFSLabel.Margin = new System.Windows.Forms.Padding(4);
            this.IANoFSLabel.Name = "IANoFSLabel";
            this.IANoFSLabel.ReadOnly = true;
            this.IANoFSLabel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.IANoFSLabel.Size = new System.Drawing.Size(236, 43);
            this.IANoFSLabel.TabIndex = 84;
            this.IANoFSLabel.Text = "The Simulator was not found on this computer.";
            // 
            // SSNoFSLabel
            // 
            this.SSNoFSLabel.BackColor = System.Drawing.Color.White;
            this.SSNoFSLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SSNoFSLabel.Location = new System.Drawing.Point(533, 156);
            this.SSNoFSLabel.Margin = new System.Windows.Forms.Padding(4);
            this.SSNoFSLabel.Name = "SSNoFSLabel";
            this.SSNoFSLabel.ReadOnly = true;
            this.SSNoFSLabel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.SSNoFSLabel.Size = new System.Drawing.Size(236, 74);
            this.SSNoFSLabel.TabIndex = 85;
            this.SSNoFSLabel.Text = "A Simulator was not found on this computer.";
            // 
            // UnsavedValuesLabel9
            // 
            this.UnsavedValuesLabel9.AutoSize = true;
            this.UnsavedValuesLabel9.Location = new System.Drawing.Point(75, 458);
            this.UnsavedValuesLabel9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.UnsavedValuesLabel9.Name = "UnsavedValuesLabel9";
            this.UnsavedValuesLabel9.Size = new System.Drawing.Size(201, 17);
            this.UnsavedValuesLabel9.TabIndex = 81;
            this.UnsavedValuesLabel9.Text = "Changes have not been saved";
            // 
            // UnsavedValuesLogo9
            // 
            this.UnsavedValuesLogo9.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo9.Image")));
            this.UnsavedValuesLogo9.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo9.InitialImage")));
            this.UnsavedValuesLogo9.Location = new System.Drawing.Point(8, 441);
            this.UnsavedValuesLogo9.Margin = new System.Windows.Forms.Padding(4);
            this.UnsavedValuesLogo9.Name = "UnsavedValuesLogo9";
            this.UnsavedValuesLogo9.Size = new System.Drawing.Size(59, 49);
            this.UnsavedValuesLogo9.TabIndex = 80;
            this.UnsavedValuesLogo9.TabStop = false;
            // 
            // ReconnectStateLabel9
            // 
            this.ReconnectStateLabel9.AutoSize = true;
            this.ReconnectStateLabel9.Location = new System.Drawing.Point(75, 511);
            this.ReconnectStateLabel9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ReconnectStateLabel9.Name = "ReconnectStateLabel9";
            this.ReconnectStateLabel9.Size = new System.Drawing.Size(467, 17);
            this.ReconnectStateLabel9.TabIndex = 79;
            this.ReconnectStateLabel9.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            // 
            // ReconnectStateLogo9
            // 
            this.ReconnectStateLogo9.Image = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo9.Image")));
            this.ReconnectStateLogo9.InitialImage = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo9.InitialImage")));
            this.ReconnectStateLogo9.Location = new System.Drawing.Point(8, 496);
            this.ReconnectStateLogo9.Margin = new System.Windows.Forms.Padding(4);
            this.ReconnectStateLogo9.Name = "ReconnectStateLogo9";
            this.ReconnectStateLogo9.Size = new System.Drawing.Size(59, 49);
            this.ReconnectStateLogo9.TabIndex = 78;
            this.ReconnectStateLogo9.TabStop = false;
            // 
            // IANoFSIcon
            // 
            this.IANoFSIcon.InitialImage = null;
            this.IANoFSIcon.Location = new System.Drawing.Point(21, 155);
            this.IANoFSIcon.Margin = new System.Windows.Forms.Padding(4);
            this.IANoFSIcon.Name = "IANoFSIcon";
            this.IANoFSIcon.Size = new System.Drawing.Size(59, 49);
            this.IANoFSIcon.TabIndex = 73;
            this.IANoFSIcon.TabStop = false;
            // 
            // SSNoFSIcon
            // 
            this.SSNoFSIcon.InitialImage = ((System.Drawing.Image)(resources.GetObject("SSNoFSIcon.InitialImage")));
            this.SSNoFSIcon.Location = new System.Drawing.Point(467, 153);
            this.SSNoFSIcon.Margin = new System.Windows.Forms.Padding(4);
            this.SSNoFSIcon.Name = "SSNoFSIcon";
            this.SSNoFSIcon.Size = new System.Drawing.Size(59, 49);
            this.SSNoFSIcon.TabIndex = 75;
            this.SSNoFSIcon.TabStop = false;
            // 
            // STBServerGroup
            // 
            this.STBServerGroup.Controls.Add(this.SSDeployButton);
            this.STBServerGroup.Controls.Add(this.SSInstalledLabel);
            this.STBServerGroup.Controls.Add(this.SSRemoveButton);
            this.STBServerGroup.Controls.Add(this.SSNotInstalledLabel);
            this.STBServerGroup.Location = new System.Drawing.Point(467, 31);
            this.STBServerGroup.Margin = new System.Windows.Forms.Padding(4);
            this.STBServerGroup.Name = "STBServerGroup";
            this.STBServerGroup.Padding = new System.Windows.Forms.Padding(4);
            this.STBServerGroup.Size = new System.Drawing.Size(303, 117);
            this.STBServerGroup.TabIndex = 5;
            this.STBServerGroup.TabStop = false;
            this.STBServerGroup.Text = "SuperTrafficBoard Simulator Plug-in";
            // 
            // SSDeployButton
            // 
            this.SSDeployButton.Location = new System.Drawing.Point(189, 36);
            this.SSDeployButton.Margin = new System.Windows.Forms.Padding(4);
            this.SSDeployButton.Name = "SSDeployButton";
            this.SSDeployButton.Size = new System.Drawing.Size(100, 28);
            this.SSDeployButton.TabIndex = 0;
            this.SSDeployButton.Text = "Deploy";
            this.SSDeployButton.UseVisualStyleBackColor = true;
            this.SSDeployButton.Click += new System.EventHandler(this.SSDeployButton_Click);
            // 
            // SSInstalledLabel
            // 
            this.SSInstalledLabel.AutoSize = true;
            this.SSInstalledLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SSInstalledLabel.ForeColor = System.Drawing.Color.LimeGreen;
            this.SSInstalledLabel.Location = new System.Drawing.Point(8, 79);
            this.SSInstalledLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SSInstalledLabel.Name = "SSInstalledLabel";
            this.SSInstalledLabel.Size = new System.Drawing.Size(95, 24);
            this.SSInstalledLabel.TabIndex = 3;
            this.SSInstalledLabel.Text = " Installed";
            this.SSInstalledLabel.Visible = false;
            // 
            // SSRemoveButton
            // 
            this.SSRemoveButton.Location = new System.Drawing.Point(189, 78);
            this.SSRemoveButton.Margin = new System.Windows.Forms.Padding(4);
            this.SSRemoveButton.Name = "SSRemoveButton";
            this.SSRemoveButton.Size = new System.Drawing.Size(100, 28);
            this.SSRemoveButton.TabIndex = 1;
            this.SSRemoveButton.Text = "Remove";
            this.SSRemoveButton.UseVisualStyleBackColor = true;
            this.SSRemoveButton.Click += new System.EventHandler(this.SSRemoveButton_Click);
            // 
            // SSNotInstalledLabel
            // 
            this.SSNotInstalledLabel.AutoSize = true;
            this.SSNotInstalledLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SSNotInstalledLabel.ForeColor = System.Drawing.Color.Red;
            this.SSNotInstalledLabel.Location = new System.Drawing.Point(8, 37);
            this.SSNotInstalledLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SSNotInstalledLabel.Name = "SSNotInstalledLabel";
            this.SSNotInstalledLabel.Size = new System.Drawing.Size(128, 24);
            this.SSNotInstalledLabel.TabIndex = 2;
            this.SSNotInstalledLabel.Text = "Not Installed";
            // 
            // InvisibleAircraftGroup
            // 
            this.InvisibleAircraftGroup.Controls.Add(this.IADeployButton);
            this.InvisibleAircraftGroup.Controls.Add(this.IAInstalledLabel);
            this.InvisibleAircraftGroup.Controls.Add(this.IARemoveButton);
            this.InvisibleAircraftGroup.Controls.Add(this.IANotInstalledLabel);
            this.InvisibleAircraftGroup.Location = new System.Drawing.Point(21, 31);
            this.InvisibleAircraftGroup.Margin = new System.Windows.Forms.Padding(4);
            this.InvisibleAircraftGroup.Name = "InvisibleAircraftGroup";
            this.InvisibleAircraftGroup.Padding = new System.Windows.Forms.Padding(4);
            this.InvisibleAircraftGroup.Size = new System.Drawing.Size(303, 117);
            this.InvisibleAircraftGroup.TabIndex = 4;
            this.InvisibleAircraftGroup.TabStop = false;
            this.InvisibleAircraftGroup.Text = "Flying-W Invisible User Aircraft";
            // 
            // IADeployButton
            // 
            this.IADeployButton.Location = new System.Drawing.Point(177, 37);
            this.IADeployButton.Margin = new System.Windows.Forms.Padding(4);
            this.IADeployButton.Name = "IADeployButton";
            this.IADeployButton.Size = new System.Drawing.Size(100, 28);
            this.IADeployButton.TabIndex = 0;
            this.IADeployButton.Text = "Deploy";
            this.IADeployButton.UseVisualStyleBackColor = true;
            this.IADeployButton.Click += new System.EventHandler(this.IADeployButton_Click);
            // 
            // IAInstalledLabel
            // 
            this.IAInstalledLabel.AutoSize = true;
            this.IAInstalledLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IAInstalledLabel.ForeColor = System.Drawing.Color.LimeGreen;
            this.IAInstalledLabel.Location = new System.Drawing.Point(8, 80);
            this.IAInstalledLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.IAInstalledLabel.Name = "IAInstalledLabel";
            this.IAInstalledLabel.Size = new System.Drawing.Size(95, 24);
            this.IAInstalledLabel.TabIndex = 3;
            this.IAInstalledLabel.Text = " Installed";
            this.IAInstalledLabel.Visible = false;
            // 
            // IARemoveButton
            // 
            this.IARemoveButton.Location = new System.Drawing.Point(177, 79);
            this.IARemoveButton.Margin = new System.Windows.Forms.Padding(4);
            this.IARemoveButton.Name = "IARemoveButton";
            this.IARemoveButton.Size = new System.Drawing.Size(100, 28);
            this.IARemoveButton.TabIndex = 1;
            this.IARemoveButton.Text = "Remove";
            this.IARemoveButton.UseVisualStyleBackColor = true;
            this.IARemoveButton.Click += new System.EventHandler(this.IARemoveButton_Click);
            // 
            // IANotInstalledLabel
            // 
            this.IANotInstalledLabel.AutoSize = true;
            this.IANotInstalledLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IANotInstalledLabel.ForeColor = System.Drawing.Color.Red;
            this.IANotInstalledLabel.Location = new System.Drawing.Point(8, 37);
            this.IANotInstalledLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.IANotInstalledLabel.Name = "IANotInstalledLabel";
            this.IANotInstalledLabel.Size = new System.Drawing.Size(128, 24);
            this.IANotInstalledLabel.TabIndex = 2;
            this.IANotInstalledLabel.Text = "Not Installed";
            // 
            // FontsTab
            // 
            this.FontsTab.Controls.Add(this.AirportSampleLabel);
            this.FontsTab.Controls.Add(this.AirportSampleCtrl);
            this.FontsTab.Controls.Add(this.label5);
            this.FontsTab.Controls.Add(this.MsgBoxFontButton);
            this.FontsTab.Controls.Add(this.MsgBoxFontCtrl);
            this.FontsTab.Controls.Add(this.label4);
            this.FontsTab.Controls.Add(this.FSTimeFontButton);
            this.FontsTab.Controls.Add(this.FSTimeFontCtrl);
            this.FontsTab.Controls.Add(this.BoardHeadingTextControlLabel);
            this.FontsTab.Controls.Add(this.ColumnHeadingTextControlLabel);
            this.FontsTab.Controls.Add(this.UnsavedValuesLabel20);
            this.FontsTab.Controls.Add(this.ColumnHeadingFontButton);
            this.FontsTab.Controls.Add(this.RowTextControlLabel);
            this.FontsTab.Controls.Add(this.RowTextFontButton);
            this.FontsTab.Controls.Add(this.UnsavedValuesLogo20);
            this.FontsTab.Controls.Add(this.ColumnHeadingFontControl);
            this.FontsTab.Controls.Add(this.BoardHeadingFontControl);
            this.FontsTab.Controls.Add(this.ReconnectStateLabel20);
            this.FontsTab.Controls.Add(this.BoardHeadingFontButton);
            this.FontsTab.Controls.Add(this.RadioAndIndicatorsFontButton);
            this.FontsTab.Controls.Add(this.ReconnectStateLogo20);
            this.FontsTab.Controls.Add(this.RadioAndIndicatorsLabel);
            this.FontsTab.Controls.Add(this.FSDateFontLabel);
            this.FontsTab.Controls.Add(this.RowTextFontControl);
            this.FontsTab.Controls.Add(this.RadioAndIndicatorsFontControl);
            this.FontsTab.Controls.Add(this.FSDateFontButton);
            this.FontsTab.Controls.Add(this.FSDateFontCtrl);
            this.FontsTab.Controls.Add(this.AirportFontLabel);
            this.FontsTab.Controls.Add(this.AirportFontButton);
            this.FontsTab.Controls.Add(this.AirportFontControl);
            this.FontsTab.Location = new System.Drawing.Point(4, 25);
            this.FontsTab.Margin = new System.Windows.Forms.Padding(4);
            this.FontsTab.Name = "FontsTab";
            this.FontsTab.Padding = new System.Windows.Forms.Padding(4);
            this.FontsTab.Size = new System.Drawing.Size(1253, 554);
            this.FontsTab.TabIndex = 10;
            this.FontsTab.Text = "Fonts";
            this.FontsTab.UseVisualStyleBackColor = true;
            // 
            // AirportSampleLabel
            // 
            this.AirportSampleLabel.AutoSize = true;
            this.AirportSampleLabel.Location = new System.Drawing.Point(20, 256);
            this.AirportSampleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AirportSampleLabel.Name = "AirportSampleLabel";
            this.AirportSampleLabel.Size = new System.Drawing.Size(236, 17);
            this.AirportSampleLabel.TabIndex = 98;
            this.AirportSampleLabel.Text = "Airport Selection Sizing Sample Text";
            // 
            // AirportSampleCtrl
            // 
            this.AirportSampleCtrl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AirportSampleCtrl.Location = new System.Drawing.Point(24, 276);
            this.AirportSampleCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.AirportSampleCtrl.Multiline = false;
            this.AirportSampleCtrl.Name = "AirportSampleCtrl";
            this.AirportSampleCtrl.Size = new System.Drawing.Size(473, 29);
            this.AirportSampleCtrl.TabIndex = 97;
            this.AirportSampleCtrl.Text = "";
            this.AirportSampleCtrl.TextChanged += new System.EventHandler(this.AirportSampleCtrl_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(721, 352);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 17);
            this.label5.TabIndex = 95;
            this.label5.Text = "Message Box";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // MsgBoxFontButton
            // 
            this.MsgBoxFontButton.Location = new System.Drawing.Point(1101, 372);
            this.MsgBoxFontButton.Margin = new System.Windows.Forms.Padding(4);
            this.MsgBoxFontButton.Name = "MsgBoxFontButton";
            this.MsgBoxFontButton.Size = new System.Drawing.Size(100, 28);
            this.MsgBoxFontButton.TabIndex = 96;
            this.MsgBoxFontButton.Text = "Font";
            this.MsgBoxFontButton.UseVisualStyleBackColor = true;
            this.MsgBoxFontButton.Click += new System.EventHandler(this.MsgBoxFontButton_Click);
            // 
            // MsgBoxFontCtrl
            // 
            this.MsgBoxFontCtrl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MsgBoxFontCtrl.Location = new System.Drawing.Point(725, 372);
            this.MsgBoxFontCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.MsgBoxFontCtrl.Name = "MsgBoxFontCtrl";
            this.MsgBoxFontCtrl.ReadOnly = true;
            this.MsgBoxFontCtrl.Size = new System.Drawing.Size(365, 27);
            this.MsgBoxFontCtrl.TabIndex = 94;
            this.MsgBoxFontCtrl.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 101);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(102, 17);
            this.label4.TabIndex = 92;
            this.label4.Text = "Simulator Time";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FSTimeFontButton
            // 
            this.FSTimeFontButton.Location = new System.Drawing.Point(399, 121);
            this.FSTimeFontButton.Margin = new System.Windows.Forms.Padding(4);
            this.FSTimeFontButton.Name = "FSTimeFontButton";
            this.FSTimeFontButton.Size = new System.Drawing.Size(100, 28);
            this.FSTimeFontButton.TabIndex = 93;
            this.FSTimeFontButton.Text = "Font";
            this.FSTimeFontButton.UseVisualStyleBackColor = true;
            this.FSTimeFontButton.Click += new System.EventHandler(this.FSTimeFontButton_Click);
            // 
            // FSTimeFontCtrl
            // 
            this.FSTimeFontCtrl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FSTimeFontCtrl.Location = new System.Drawing.Point(24, 121);
            this.FSTimeFontCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.FSTimeFontCtrl.Name = "FSTimeFontCtrl";
            this.FSTimeFontCtrl.ReadOnly = true;
            this.FSTimeFontCtrl.Size = new System.Drawing.Size(365, 27);
            this.FSTimeFontCtrl.TabIndex = 91;
            this.FSTimeFontCtrl.Text = "";
            // 
            // BoardHeadingTextControlLabel
            // 
            this.BoardHeadingTextControlLabel.AutoSize = true;
            this.BoardHeadingTextControlLabel.Location = new System.Drawing.Point(721, 30);
            this.BoardHeadingTextControlLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.BoardHeadingTextControlLabel.Name = "BoardHeadingTextControlLabel";
            this.BoardHeadingTextControlLabel.Size = new System.Drawing.Size(134, 17);
            this.BoardHeadingTextControlLabel.TabIndex = 33;
            this.BoardHeadingTextControlLabel.Text = "Board Heading Text";
            this.BoardHeadingTextControlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ColumnHeadingTextControlLabel
            // 
            this.ColumnHeadingTextControlLabel.AutoSize = true;
            this.ColumnHeadingTextControlLabel.Location = new System.Drawing.Point(721, 101);
            this.ColumnHeadingTextControlLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ColumnHeadingTextControlLabel.Name = "ColumnHeadingTextControlLabel";
            this.ColumnHeadingTextControlLabel.Size = new System.Drawing.Size(137, 17);
            this.ColumnHeadingTextControlLabel.TabIndex = 28;
            this.ColumnHeadingTextControlLabel.Text = "Flights Heading Text";
            this.ColumnHeadingTextControlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // UnsavedValuesLabel20
            // 
            this.UnsavedValuesLabel20.AutoSize = true;
            this.UnsavedValuesLabel20.Location = new System.Drawing.Point(75, 458);
            this.UnsavedValuesLabel20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.UnsavedValuesLabel20.Name = "UnsavedValuesLabel20";
            this.UnsavedValuesLabel20.Size = new System.Drawing.Size(201, 17);
            this.UnsavedValuesLabel20.TabIndex = 90;
            this.UnsavedValuesLabel20.Text = "Changes have not been saved";
            // 
            // ColumnHeadingFontButton
            // 
            this.ColumnHeadingFontButton.Location = new System.Drawing.Point(1101, 119);
            this.ColumnHeadingFontButton.Margin = new System.Windows.Forms.Padding(4);
            this.ColumnHeadingFontButton.Name = "ColumnHeadingFontButton";
            this.ColumnHeadingFontButton.Size = new System.Drawing.Size(100, 28);
            this.ColumnHeadingFontButton.TabIndex = 29;
            this.ColumnHeadingFontButton.Text = "Font";
            this.ColumnHeadingFontButton.UseVisualStyleBackColor = true;
            this.ColumnHeadingFontButton.Click += new System.EventHandler(this.ColumnHeadingFontButton_Click);
            // 
            // RowTextControlLabel
            // 
            this.RowTextControlLabel.AutoSize = true;
            this.RowTextControlLabel.Location = new System.Drawing.Point(721, 171);
            this.RowTextControlLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.RowTextControlLabel.Name = "RowTextControlLabel";
            this.RowTextControlLabel.Size = new System.Drawing.Size(66, 17);
            this.RowTextControlLabel.TabIndex = 23;
            this.RowTextControlLabel.Text = "Row Text";
            // 
            // RowTextFontButton
            // 
            this.RowTextFontButton.Location = new System.Drawing.Point(1101, 190);
            this.RowTextFontButton.Margin = new System.Windows.Forms.Padding(4);
            this.RowTextFontButton.Name = "RowTextFontButton";
            this.RowTextFontButton.Size = new System.Drawing.Size(100, 28);
            this.RowTextFontButton.TabIndex = 24;
            this.RowTextFontButton.Text = "Font";
            this.RowTextFontButton.UseVisualStyleBackColor = true;
            this.RowTextFontButton.Click += new System.EventHandler(this.RowTextFontButton_Click);
            // 
            // UnsavedValuesLogo20
            // 
            this.UnsavedValuesLogo20.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo20.Image")));
            this.UnsavedValuesLogo20.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo20.InitialImage")));
            this.UnsavedValuesLogo20.Location = new System.Drawing.Point(8, 439);
            this.UnsavedValuesLogo20.Margin = new System.Windows.Forms.Padding(4);
            this.UnsavedValuesLogo20.Name = "UnsavedValuesLogo20";
            this.UnsavedValuesLogo20.Size = new System.Drawing.Size(59, 49);
            this.UnsavedValuesLogo20.TabIndex = 89;
            this.UnsavedValuesLogo20.TabStop = false;
            // 
            // ColumnHeadingFontControl
            // 
            this.ColumnHeadingFontControl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.ColumnHeadingFontControl.Location = new System.Drawing.Point(725, 121);
            this.ColumnHeadingFontControl.Margin = new System.Windows.Forms.Padding(4);
            this.ColumnHeadingFontControl.Name = "ColumnHeadingFontControl";
            this.ColumnHeadingFontControl.ReadOnly = true;
            this.ColumnHeadingFontControl.Size = new System.Drawing.Size(365, 27);
            this.ColumnHeadingFontControl.TabIndex = 27;
            this.ColumnHeadingFontControl.Text = "";
            // 
            // BoardHeadingFontControl
            // 
            this.BoardHeadingFontControl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BoardHeadingFontControl.Location = new System.Drawing.Point(725, 50);
            this.BoardHeadingFontControl.Margin = new System.Windows.Forms.Padding(4);
            this.BoardHeadingFontControl.Name = "BoardHeadingFontControl";
            this.BoardHeadingFontControl.ReadOnly = true;
            this.BoardHeadingFontControl.Size = new System.Drawing.Size(367, 27);
            this.BoardHeadingFontControl.TabIndex = 32;
            this.BoardHeadingFontControl.Text = "";
            // 
            // ReconnectStateLabel20
            // 
            this.ReconnectStateLabel20.AutoSize = true;
            this.ReconnectStateLabel20.Location = new System.Drawing.Point(75, 512);
            this.ReconnectStateLabel20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ReconnectStateLabel20.Name = "ReconnectStateLabel20";
            this.ReconnectStateLabel20.Size = new System.Drawing.Size(467, 17);
            this.ReconnectStateLabel20.TabIndex = 88;
            this.ReconnectStateLabel20.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            // 
            // BoardHeadingFontButton
            // 
            this.BoardHeadingFontButton.Location = new System.Drawing.Point(1101, 49);
            this.BoardHeadingFontButton.Margin = new System.Windows.Forms.Padding(4);
        }
    }
}
