#pragma warning disable 1591

namespace Traffic_Board
{
    public sealed partial class SettingsNotebook
    {
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsNotebook));
            ObjectsTab.Controls.Add(this.ReconnectStateLogo8);
            this.ObjectsTab.Location = new System.Drawing.Point(4, 25);
            this.ObjectsTab.Margin = new System.Windows.Forms.Padding(4);
            this.ObjectsTab.Name = "ObjectsTab";
            this.ObjectsTab.Padding = new System.Windows.Forms.Padding(4);
            this.ObjectsTab.Size = new System.Drawing.Size(1253, 554);
            this.ObjectsTab.TabIndex = 8;
            this.ObjectsTab.Text = "Objects";
            this.ObjectsTab.UseVisualStyleBackColor = true;
            // 
            // EditCallsignOverridesChoice
            // 
            this.EditCallsignOverridesChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EditCallsignOverridesChoice.Location = new System.Drawing.Point(1071, 66);
            this.EditCallsignOverridesChoice.Margin = new System.Windows.Forms.Padding(4);
            this.EditCallsignOverridesChoice.Name = "EditCallsignOverridesChoice";
            this.EditCallsignOverridesChoice.Size = new System.Drawing.Size(179, 21);
            this.EditCallsignOverridesChoice.TabIndex = 102;
            this.EditCallsignOverridesChoice.Text = "Edit Callsign Overrides";
            this.EditCallsignOverridesChoice.UseVisualStyleBackColor = true;
            this.EditCallsignOverridesChoice.CheckedChanged += new System.EventHandler(this.CallsignOverridesButton_CheckedChanged);
            // 
            // TextLoadingLabel
            // 
            this.TextLoadingLabel.AutoSize = true;
            this.TextLoadingLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextLoadingLabel.Location = new System.Drawing.Point(401, 177);
            this.TextLoadingLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.TextLoadingLabel.Name = "TextLoadingLabel";
            this.TextLoadingLabel.Size = new System.Drawing.Size(227, 46);
            this.TextLoadingLabel.TabIndex = 101;
            this.TextLoadingLabel.Text = "Loading.....";
            this.TextLoadingLabel.Visible = false;
            // 
            // FilterGroup
            // 
            this.FilterGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FilterGroup.Controls.Add(this.FilterColumn1);
            this.FilterGroup.Controls.Add(this.FilterControl);
            this.FilterGroup.Controls.Add(this.FilterColumn2);
            this.FilterGroup.Location = new System.Drawing.Point(1071, 309);
            this.FilterGroup.Margin = new System.Windows.Forms.Padding(4);
            this.FilterGroup.Name = "FilterGroup";
            this.FilterGroup.Padding = new System.Windows.Forms.Padding(4);
            this.FilterGroup.Size = new System.Drawing.Size(165, 123);
            this.FilterGroup.TabIndex = 100;
            this.FilterGroup.TabStop = false;
            this.FilterGroup.Text = "Filter";
            // 
            // FilterColumn1
            // 
            this.FilterColumn1.AutoSize = true;
            this.FilterColumn1.Checked = true;
            this.FilterColumn1.Location = new System.Drawing.Point(8, 23);
            this.FilterColumn1.Margin = new System.Windows.Forms.Padding(4);
            this.FilterColumn1.Name = "FilterColumn1";
            this.FilterColumn1.Size = new System.Drawing.Size(115, 21);
            this.FilterColumn1.TabIndex = 99;
            this.FilterColumn1.TabStop = true;
            this.FilterColumn1.Text = "FilterColumn1";
            this.FilterColumn1.UseVisualStyleBackColor = true;
            this.FilterColumn1.CheckedChanged += new System.EventHandler(this.FilterColumn1_CheckedChanged);
            // 
            // FilterControl
            // 
            this.FilterControl.Location = new System.Drawing.Point(8, 80);
            this.FilterControl.Margin = new System.Windows.Forms.Padding(4);
            this.FilterControl.Name = "FilterControl";
            this.FilterControl.Size = new System.Drawing.Size(143, 22);
            this.FilterControl.TabIndex = 97;
            this.FilterControl.TextChanged += new System.EventHandler(this.TextFilterControl_TextChanged);
            // 
            // FilterColumn2
            // 
            this.FilterColumn2.AutoSize = true;
            this.FilterColumn2.Location = new System.Drawing.Point(8, 52);
            this.FilterColumn2.Margin = new System.Windows.Forms.Padding(4);
            this.FilterColumn2.Name = "FilterColumn2";
            this.FilterColumn2.Size = new System.Drawing.Size(115, 21);
            this.FilterColumn2.TabIndex = 98;
            this.FilterColumn2.Text = "FilterColumn2";
            this.FilterColumn2.UseVisualStyleBackColor = true;
            this.FilterColumn2.CheckedChanged += new System.EventHandler(this.FilterColumn2_CheckedChanged);
            // 
            // LoadDefaultTextButton
            // 
            this.LoadDefaultTextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LoadDefaultTextButton.Location = new System.Drawing.Point(1071, 247);
            this.LoadDefaultTextButton.Margin = new System.Windows.Forms.Padding(4);
            this.LoadDefaultTextButton.Name = "LoadDefaultTextButton";
            this.LoadDefaultTextButton.Size = new System.Drawing.Size(165, 28);
            this.LoadDefaultTextButton.TabIndex = 96;
            this.LoadDefaultTextButton.Text = "Load Default Text";
            this.LoadDefaultTextButton.UseVisualStyleBackColor = true;
            this.LoadDefaultTextButton.Click += new System.EventHandler(this.LoadDefaultTextButton_Click);
            // 
            // LoadTextButton
            // 
            this.LoadTextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LoadTextButton.Location = new System.Drawing.Point(1071, 207);
            this.LoadTextButton.Margin = new System.Windows.Forms.Padding(4);
            this.LoadTextButton.Name = "LoadTextButton";
            this.LoadTextButton.Size = new System.Drawing.Size(165, 28);
            this.LoadTextButton.TabIndex = 95;
            this.LoadTextButton.Text = "Load Text From File";
            this.LoadTextButton.UseVisualStyleBackColor = true;
            this.LoadTextButton.Click += new System.EventHandler(this.LoadTextButton_Click);
            // 
            // EditDepartureStatesChoice
            // 
            this.EditDepartureStatesChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EditDepartureStatesChoice.Location = new System.Drawing.Point(1071, 151);
            this.EditDepartureStatesChoice.Margin = new System.Windows.Forms.Padding(4);
            this.EditDepartureStatesChoice.Name = "EditDepartureStatesChoice";
            this.EditDepartureStatesChoice.Size = new System.Drawing.Size(179, 21);
            this.EditDepartureStatesChoice.TabIndex = 94;
            this.EditDepartureStatesChoice.Text = "Edit Departure States";
            this.EditDepartureStatesChoice.UseVisualStyleBackColor = true;
            this.EditDepartureStatesChoice.CheckedChanged += new System.EventHandler(this.EditDepartureStatesChoice_CheckedChanged);
            // 
            // EditArrivalStatesChoice
            // 
            this.EditArrivalStatesChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EditArrivalStatesChoice.Location = new System.Drawing.Point(1071, 123);
            this.EditArrivalStatesChoice.Margin = new System.Windows.Forms.Padding(4);
            this.EditArrivalStatesChoice.Name = "EditArrivalStatesChoice";
            this.EditArrivalStatesChoice.Size = new System.Drawing.Size(179, 21);
            this.EditArrivalStatesChoice.TabIndex = 93;
            this.EditArrivalStatesChoice.Text = "Edit Arrival States";
            this.EditArrivalStatesChoice.UseVisualStyleBackColor = true;
            this.EditArrivalStatesChoice.CheckedChanged += new System.EventHandler(this.EditArrivalStatesChoice_CheckedChanged);
            // 
            // EditHeadingsChoice
            // 
            this.EditHeadingsChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EditHeadingsChoice.Location = new System.Drawing.Point(1071, 95);
            this.EditHeadingsChoice.Margin = new System.Windows.Forms.Padding(4);
            this.EditHeadingsChoice.Name = "EditHeadingsChoice";
            this.EditHeadingsChoice.Size = new System.Drawing.Size(179, 21);
            this.EditHeadingsChoice.TabIndex = 92;
            this.EditHeadingsChoice.Text = "Edit Column Headers";
            this.EditHeadingsChoice.UseVisualStyleBackColor = true;
            this.EditHeadingsChoice.CheckedChanged += new System.EventHandler(this.EditHeadingsChoice_CheckedChanged);
            // 
            // EditAirportChoice
            // 
            this.EditAirportChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EditAirportChoice.Enabled = false;
            this.EditAirportChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.EditAirportChoice.Location = new System.Drawing.Point(1200, 524);
            this.EditAirportChoice.Margin = new System.Windows.Forms.Padding(4);
            this.EditAirportChoice.Name = "EditAirportChoice";
            this.EditAirportChoice.Size = new System.Drawing.Size(165, 21);
            this.EditAirportChoice.TabIndex = 91;
            this.EditAirportChoice.Text = "Edit Airports";
            this.EditAirportChoice.UseVisualStyleBackColor = true;
            this.EditAirportChoice.Visible = false;
            this.EditAirportChoice.CheckedChanged += new System.EventHandler(this.EditAirportChoice_CheckedChanged);
            // 
            // EditAircraftChoice
            // 
            this.EditAircraftChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EditAircraftChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.EditAircraftChoice.Location = new System.Drawing.Point(1071, 38);
            this.EditAircraftChoice.Margin = new System.Windows.Forms.Padding(4);
            this.EditAircraftChoice.Name = "EditAircraftChoice";
            this.EditAircraftChoice.Size = new System.Drawing.Size(165, 21);
            this.EditAircraftChoice.TabIndex = 90;
            this.EditAircraftChoice.Text = "Edit Aircraft";
            this.EditAircraftChoice.UseVisualStyleBackColor = true;
            this.EditAircraftChoice.CheckedChanged += new System.EventHandler(this.EditAircraftChoice_CheckedChanged);
            // 
            // EditAirlinesChoice
            // 
            this.EditAirlinesChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EditAirlinesChoice.Location = new System.Drawing.Point(1071, 10);
            this.EditAirlinesChoice.Margin = new System.Windows.Forms.Padding(4);
            this.EditAirlinesChoice.Name = "EditAirlinesChoice";
            this.EditAirlinesChoice.Size = new System.Drawing.Size(165, 21);
            this.EditAirlinesChoice.TabIndex = 89;
            this.EditAirlinesChoice.Text = "Edit Airlines";
            this.EditAirlinesChoice.UseVisualStyleBackColor = true;
            this.EditAirlinesChoice.CheckedChanged += new System.EventHandler(this.EditAirlinesChoice_CheckedChanged);
            // 
            // TextGrid
            // 
            this.TextGrid.AllowUserToOrderColumns = true;
            this.TextGrid.AllowUserToResizeRows = false;
            this.TextGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.TextGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TextGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.TextGrid.EnableHeadersVisualStyles = false;
            this.TextGrid.Location = new System.Drawing.Point(8, 10);
            this.TextGrid.Margin = new System.Windows.Forms.Padding(4);
            this.TextGrid.MultiSelect = false;
            this.TextGrid.Name = "TextGrid";
            this.TextGrid.RowTemplate.Height = 24;
            this.TextGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.TextGrid.Size = new System.Drawing.Size(1055, 486);
            this.TextGrid.TabIndex = 88;
            this.TextGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.TextGrid_CellEndEdit);
            this.TextGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.TextGrid_ValueChanged);
            this.TextGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.TextGrid_DataError);
            this.TextGrid.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.TextGrid_DefaultValuesNeeded);
            this.TextGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextGrid_MouseUp);
            // 
            // UnsavedValuesLabel8
            // 
            this.UnsavedValuesLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UnsavedValuesLabel8.AutoSize = true;
            this.UnsavedValuesLabel8.Location = new System.Drawing.Point(75, 519);
            this.UnsavedValuesLabel8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.UnsavedValuesLabel8.Name = "UnsavedValuesLabel8";
            this.UnsavedValuesLabel8.Size = new System.Drawing.Size(201, 17);
            this.UnsavedValuesLabel8.TabIndex = 87;
            this.UnsavedValuesLabel8.Text = "Changes have not been saved";
            // 
            // UnsavedValuesLogo8
            // 
            this.UnsavedValuesLogo8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UnsavedValuesLogo8.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo8.Image")));
            this.UnsavedValuesLogo8.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo8.InitialImage")));
            this.UnsavedValuesLogo8.Location = new System.Drawing.Point(8, 500);
            this.UnsavedValuesLogo8.Margin = new System.Windows.Forms.Padding(4);
            this.UnsavedValuesLogo8.Name = "UnsavedValuesLogo8";
            this.UnsavedValuesLogo8.Size = new System.Drawing.Size(59, 49);
            this.UnsavedValuesLogo8.TabIndex = 86;
            this.UnsavedValuesLogo8.TabStop = false;
            // 
            // ReconnectStateLabel8
            // 
            this.ReconnectStateLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReconnectStateLabel8.AutoSize = true;
            this.ReconnectStateLabel8.Location = new System.Drawing.Point(75, 574);
            this.ReconnectStateLabel8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ReconnectStateLabel8.Name = "ReconnectStateLabel8";
            this.ReconnectStateLabel8.Size = new System.Drawing.Size(467, 17);
            this.ReconnectStateLabel8.TabIndex = 85;
            this.ReconnectStateLabel8.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            // 
            // ReconnectStateLogo8
            // 
            this.ReconnectStateLogo8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReconnectStateLogo8.Image = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo8.Image")));
            this.ReconnectStateLogo8.InitialImage = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo8.InitialImage")));
            this.ReconnectStateLogo8.Location = new System.Drawing.Point(8, 558);
            this.ReconnectStateLogo8.Margin = new System.Windows.Forms.Padding(4);
            this.ReconnectStateLogo8.Name = "ReconnectStateLogo8";
            this.ReconnectStateLogo8.Size = new System.Drawing.Size(59, 49);
            this.ReconnectStateLogo8.TabIndex = 84;
            this.ReconnectStateLogo8.TabStop = false;
            // 
            // ColoursTab
            // 
            this.ColoursTab.AutoScroll = true;
            this.ColoursTab.Controls.Add(this.AlternateColourGroup);
            this.ColoursTab.Controls.Add(this.groupBox3);
            this.ColoursTab.Controls.Add(this.CC_Group);
            this.ColoursTab.Controls.Add(this.UnsavedValuesLabel4);
            this.ColoursTab.Controls.Add(this.UnsavedValuesLogo4);
            this.ColoursTab.Controls.Add(this.ReconnectStateLabel4);
            this.ColoursTab.Controls.Add(this.ReconnectStateLogo4);
            this.ColoursTab.Location = new System.Drawing.Point(4, 25);
            this.ColoursTab.Margin = new System.Windows.Forms.Padding(4);
            this.ColoursTab.Name = "ColoursTab";
            this.ColoursTab.Padding = new System.Windows.Forms.Padding(4);
            this.ColoursTab.Size = new System.Drawing.Size(1253, 554);
            this.ColoursTab.TabIndex = 1;
            this.ColoursTab.Text = "Colours";
            this.ColoursTab.UseVisualStyleBackColor = true;
            // 
            // AlternateColourGroup
            // 
            this.AlternateColourGroup.Controls.Add(this.CAC_ColourButton);
            this.AlternateColourGroup.Controls.Add(this.CAC_Colour);
            this.AlternateColourGroup.Controls.Add(this.CAC_Remark);
            this.AlternateColourGroup.Controls.Add(this.CAC_Code);
            this.AlternateColourGroup.Controls.Add(this.CAC_Schedule);
            this.AlternateColourGroup.Controls.Add(this.CAC_Airport);
            this.AlternateColourGroup.Controls.Add(this.CAC_Off);
            this.AlternateColourGroup.Location = new System.Drawing.Point(537, 20);
            this.AlternateColourGroup.Margin = new System.Windows.Forms.Padding(4);
            this.AlternateColourGroup.Name = "AlternateColourGroup";
            this.AlternateColourGroup.Padding = new System.Windows.Forms.Padding(4);
            this.AlternateColourGroup.Size = new System.Drawing.Size(280, 161);
            this.AlternateColourGroup.TabIndex = 86;
            this.AlternateColourGroup.TabStop = false;
            this.AlternateColourGroup.Text = "Column Alternate Color";
            // 
            // CAC_ColourButton
            // 
            this.CAC_ColourButton.Location = new System.Drawing.Point(167, 96);
            this.CAC_ColourButton.Margin = new System.Windows.Forms.Padding(4);
            this.CAC_ColourButton.Name = "CAC_ColourButton";
            this.CAC_ColourButton.Size = new System.Drawing.Size(100, 28);
            this.CAC_ColourButton.TabIndex = 48;
            this.CAC_ColourButton.Text = "Color";
            this.CAC_ColourButton.UseVisualStyleBackColor = true;
            this.CAC_ColourButton.Click += new System.EventHandler(this.CAC_ColourButton_Click);
            // 
            // CAC_Colour
            // 
            this.CAC_Colour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CAC_Colour.Location = new System.Drawing.Point(167, 50);
            this.CAC_Colour.Margin = new System.Windows.Forms.Padding(4);
            this.CAC_Colour.Name = "CAC_Colour";
            this.CAC_Colour.Size = new System.Drawing.Size(99, 28);
            this.CAC_Colour.TabIndex = 49;
            this.CAC_Colour.TabStop = false;
            this.CAC_Colour.Click += new System.EventHandler(this.CAC_Colour_Click);
            // 
            // CAC_Remark
            // 
            this.CAC_Remark.AutoSize = true;
            this.CAC_Remark.Location = new System.Drawing.Point(9, 133);
            this.CAC_Remark.Margin = new System.Windows.Forms.Padding(4);
            this.CAC_Remark.Name = "CAC_Remark";
            this.CAC_Remark.Size = new System.Drawing.Size(137, 21);
            this.CAC_Remark.TabIndex = 4;
            this.CAC_Remark.TabStop = true;
            this.CAC_Remark.Text = "State Description";
            this.CAC_Remark.UseVisualStyleBackColor = true;
            this.CAC_Remark.CheckedChanged += new System.EventHandler(this.CAC_Remark_CheckedChanged);
            // 
            // CAC_Code
            // 
            this.CAC_Code.AutoSize = true;
            this.CAC_Code.Location = new System.Drawing.Point(9, 105);
            this.CAC_Code.Margin = new System.Windows.Forms.Padding(4);
            this.CAC_Code.Name = "CAC_Code";
            this.CAC_Code.Size = new System.Drawing.Size(100, 21);
            this.CAC_Code.TabIndex = 3;
            this.CAC_Code.TabStop = true;
            this.CAC_Code.Text = "Flight Code";
            this.CAC_Code.UseVisualStyleBackColor = true;
            this.CAC_Code.CheckedChanged += new System.EventHandler(this.CAC_Code_CheckedChanged);
            // 
            // CAC_Schedule
            // 
            this.CAC_Schedule.AutoSize = true;
            this.CAC_Schedule.Location = new System.Drawing.Point(9, 79);
            this.CAC_Schedule.Margin = new System.Windows.Forms.Padding(4);
            this.CAC_Schedule.Name = "CAC_Schedule";
            this.CAC_Schedule.Size = new System.Drawing.Size(130, 21);
            this.CAC_Schedule.TabIndex = 2;
            this.CAC_Schedule.TabStop = true;
            this.CAC_Schedule.Text = "Schedule Times";
            this.CAC_Schedule.UseVisualStyleBackColor = true;
            this.CAC_Schedule.CheckedChanged += new System.EventHandler(this.CAC_Schedule_CheckedChanged);
            // 
            // CAC_Airport
            // 
            this.CAC_Airport.AutoSize = true;
            this.CAC_Airport.Location = new System.Drawing.Point(9, 50);
            this.CAC_Airport.Margin = new System.Windows.Forms.Padding(4);
            this.CAC_Airport.Name = "CAC_Airport";
            this.CAC_Airport.Size = new System.Drawing.Size(119, 21);
            this.CAC_Airport.TabIndex = 1;
            this.CAC_Airport.TabStop = true;
            this.CAC_Airport.Text = "Airport Names";
            this.CAC_Airport.UseVisualStyleBackColor = true;
            this.CAC_Airport.CheckedChanged += new System.EventHandler(this.CAC_Airport_CheckedChanged);
            // 
            // CAC_Off
            // 
            this.CAC_Off.AutoSize = true;
            this.CAC_Off.Location = new System.Drawing.Point(9, 22);
            this.CAC_Off.Margin = new System.Windows.Forms.Padding(4);
            this.CAC_Off.Name = "CAC_Off";
            this.CAC_Off.Size = new System.Drawing.Size(48, 21);
            this.CAC_Off.TabIndex = 0;
            this.CAC_Off.TabStop = true;
            this.CAC_Off.Text = "Off";
            this.CAC_Off.UseVisualStyleBackColor = true;
            this.CAC_Off.CheckedChanged += new System.EventHandler(this.CAC_Off_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.RowTextControlLabel1);
            this.groupBox3.Controls.Add(this.ColumnHeadingColourSample);
            this.groupBox3.Controls.Add(this.ColumnHeadingTextControlLabel1);
            this.groupBox3.Controls.Add(this.FlightsHeadingBackColorSample);
            this.groupBox3.Controls.Add(this.BoardHeadingTextControlLabel1);
            this.groupBox3.Controls.Add(this.ColumnHeadingColourButton);
            this.groupBox3.Controls.Add(this.Row1BackColourLabel);
            this.groupBox3.Controls.Add(this.ControlsBackColourButton);
            this.groupBox3.Controls.Add(this.ControlsBackColourLabel);
            this.groupBox3.Controls.Add(this.RowTextColourButton);
            this.groupBox3.Controls.Add(this.ControlsBackColourSample);
            this.groupBox3.Controls.Add(this.FlightsHeadingBackColorButton);
            this.groupBox3.Controls.Add(this.RowTextColourSample);
            this.groupBox3.Controls.Add(this.Row2BackColourSample);
            this.groupBox3.Controls.Add(this.BoardHeadingColourSample);
            this.groupBox3.Controls.Add(this.Row2BackColourButton);
            this.groupBox3.Controls.Add(this.Row2BackColourLabel);
            this.groupBox3.Controls.Add(this.BoardHeadingColourButton);
            this.groupBox3.Controls.Add(this.Row1BackColourSample);
            this.groupBox3.Controls.Add(this.FlightsHeadingBackColorLabel);
            this.groupBox3.Controls.Add(this.BoardBackColourSample);
            this.groupBox3.Controls.Add(this.Row1BackColourButton);
            this.groupBox3.Controls.Add(this.BoardBackColorButton);
            this.groupBox3.Controls.Add(this.BoardBackColourLabel);
            this.groupBox3.Location = new System.Drawing.Point(32, 20);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox3.Size = new System.Drawing.Size(408, 402);
            this.groupBox3.TabIndex = 84;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Flight Display Background Colors";
            // 
            // RowTextControlLabel1
            // 
            this.RowTextControlLabel1.AutoSize = true;
            this.RowTextControlLabel1.Location = new System.Drawing.Point(115, 230);
            this.RowTextControlLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.RowTextControlLabel1.Name = "RowTextControlLabel1";
            this.RowTextControlLabel1.Size = new System.Drawing.Size(83, 17);
            this.RowTextControlLabel1.TabIndex = 89;
            this.RowTextControlLabel1.Text = "Flights Data";
            this.RowTextControlLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ColumnHeadingColourSample
            // 
            this.ColumnHeadingColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ColumnHeadingColourSample.Location = new System.Drawing.Point(205, 127);
            this.ColumnHeadingColourSample.Margin = new System.Windows.Forms.Padding(4);
            this.ColumnHeadingColourSample.Name = "ColumnHeadingColourSample";
            this.ColumnHeadingColourSample.Size = new System.Drawing.Size(79, 28);
            this.ColumnHeadingColourSample.TabIndex = 92;
            this.ColumnHeadingColourSample.TabStop = false;
            this.ColumnHeadingColourSample.Click += new System.EventHandler(this.ColumnHeadingColourSample_Click);
            // 
            // ColumnHeadingTextControlLabel1
            // 
            this.ColumnHeadingTextControlLabel1.AutoSize = true;
            this.ColumnHeadingTextControlLabel1.Location = new System.Drawing.Point(84, 133);
            this.ColumnHeadingTextControlLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ColumnHeadingTextControlLabel1.Name = "ColumnHeadingTextControlLabel1";
            this.ColumnHeadingTextControlLabel1.Size = new System.Drawing.Size(113, 17);
            this.ColumnHeadingTextControlLabel1.TabIndex = 88;
            this.ColumnHeadingTextControlLabel1.Text = "Flights Headings";
            this.ColumnHeadingTextControlLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FlightsHeadingBackColorSample
            // 
            this.FlightsHeadingBackColorSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FlightsHeadingBackColorSample.Location = new System.Drawing.Point(205, 161);
            this.FlightsHeadingBackColorSample.Margin = new System.Windows.Forms.Padding(4);
            this.FlightsHeadingBackColorSample.Name = "FlightsHeadingBackColorSample";
            this.FlightsHeadingBackColorSample.Size = new System.Drawing.Size(79, 28);
            this.FlightsHeadingBackColorSample.TabIndex = 49;
            this.FlightsHeadingBackColorSample.TabStop = false;
            this.FlightsHeadingBackColorSample.Click += new System.EventHandler(this.FlightsHeadingBackColorSample_Click);
            // 
            // BoardHeadingTextControlLabel1
            // 
            this.BoardHeadingTextControlLabel1.AutoSize = true;
            this.BoardHeadingTextControlLabel1.Location = new System.Drawing.Point(93, 39);
            this.BoardHeadingTextControlLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.BoardHeadingTextControlLabel1.Name = "BoardHeadingTextControlLabel1";
            this.BoardHeadingTextControlLabel1.Size = new System.Drawing.Size(103, 17);
            this.BoardHeadingTextControlLabel1.TabIndex = 87;
            this.BoardHeadingTextControlLabel1.Text = "Board Heading";
            this.BoardHeadingTextControlLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ColumnHeadingColourButton
            // 
            this.ColumnHeadingColourButton.Location = new System.Drawing.Point(293, 127);
            this.ColumnHeadingColourButton.Margin = new System.Windows.Forms.Padding(4);
            this.ColumnHeadingColourButton.Name = "ColumnHeadingColourButton";
            this.ColumnHeadingColourButton.Size = new System.Drawing.Size(100, 28);
            this.ColumnHeadingColourButton.TabIndex = 93;
            this.ColumnHeadingColourButton.Text = "Color";
            this.ColumnHeadingColourButton.UseVisualStyleBackColor = true;
            this.ColumnHeadingColourButton.Click += new System.EventHandler(this.ColumnHeadingColourButton_Click);
            // 
            // Row1BackColourLabel
            // 
            this.Row1BackColourLabel.AutoSize = true;
            this.Row1BackColourLabel.Location = new System.Drawing.Point(67, 266);
            this.Row1BackColourLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Row1BackColourLabel.Name = "Row1BackColourLabel";
            this.Row1BackColourLabel.Size = new System.Drawing.Size(129, 17);
            this.Row1BackColourLabel.TabIndex = 41;
            this.Row1BackColourLabel.Text = "Flights Background";
            // 
            // ControlsBackColourButton
            // 
            this.ControlsBackColourButton.Location = new System.Drawing.Point(293, 347);
            this.ControlsBackColourButton.Margin = new System.Windows.Forms.Padding(4);
            this.ControlsBackColourButton.Name = "ControlsBackColourButton";
            this.ControlsBackColourButton.Size = new System.Drawing.Size(100, 28);
            this.ControlsBackColourButton.TabIndex = 46;
            this.ControlsBackColourButton.Text = "Color";
            this.ControlsBackColourButton.UseVisualStyleBackColor = true;
            this.ControlsBackColourButton.Click += new System.EventHandler(this.ControlsBackColourButton_Click);
            // 
            // ControlsBackColourLabel
            // 
            this.ControlsBackColourLabel.AutoSize = true;
            this.ControlsBackColourLabel.Location = new System.Drawing.Point(56, 353);
            this.ControlsBackColourLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ControlsBackColourLabel.Name = "ControlsBackColourLabel";
            this.ControlsBackColourLabel.Size = new System.Drawing.Size(140, 17);
            this.ControlsBackColourLabel.TabIndex = 48;
            this.ControlsBackColourLabel.Text = "Controls Background";
            this.ControlsBackColourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RowTextColourButton
            // 
            this.RowTextColourButton.Location = new System.Drawing.Point(293, 224);
            this.RowTextColourButton.Margin = new System.Windows.Forms.Padding(4);
            this.RowTextColourButton.Name = "RowTextColourButton";
            this.RowTextColourButton.Size = new System.Drawing.Size(100, 28);
            this.RowTextColourButton.TabIndex = 90;
            this.RowTextColourButton.Text = "Color";
            this.RowTextColourButton.UseVisualStyleBackColor = true;
            this.RowTextColourButton.Click += new System.EventHandler(this.RowTextColourButton_Click);
            // 
            // ControlsBackColourSample
            // 
            this.ControlsBackColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ControlsBackColourSample.Location = new System.Drawing.Point(205, 347);
            this.ControlsBackColourSample.Margin = new System.Windows.Forms.Padding(4);
            this.ControlsBackColourSample.Name = "ControlsBackColourSample";
            this.ControlsBackColourSample.Size = new System.Drawing.Size(79, 28);
            this.ControlsBackColourSample.TabIndex = 47;
            this.ControlsBackColourSample.TabStop = false;
            this.ControlsBackColourSample.Click += new System.EventHandler(this.ControlsBackColourSample_Click);
            // 
            // FlightsHeadingBackColorButton
            // 
            this.FlightsHeadingBackColorButton.Location = new System.Drawing.Point(293, 162);
            this.FlightsHeadingBackColorButton.Margin = new System.Windows.Forms.Padding(4);
            this.FlightsHeadingBackColorButton.Name = "FlightsHeadingBackColorButton";
            this.FlightsHeadingBackColorButton.Size = new System.Drawing.Size(100, 28);
            this.FlightsHeadingBackColorButton.TabIndex = 50;
            this.FlightsHeadingBackColorButton.Text = "Color";
            this.FlightsHeadingBackColorButton.UseVisualStyleBackColor = true;
            this.FlightsHeadingBackColorButton.Click += new System.EventHandler(this.FlightsHeadingBackColorButton_Click);
            // 
            // RowTextColourSample
            // 
            this.RowTextColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RowTextColourSample.Location = new System.Drawing.Point(207, 224);
            this.RowTextColourSample.Margin = new System.Windows.Forms.Padding(4);
            this.RowTextColourSample.Name = "RowTextColourSample";
            this.RowTextColourSample.Size = new System.Drawing.Size(78, 28);
            this.RowTextColourSample.TabIndex = 91;
            this.RowTextColourSample.TabStop = false;
            this.RowTextColourSample.Click += new System.EventHandler(this.RowTextColourSample_Click);
            // 
            // Row2BackColourSample
            // 
            this.Row2BackColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Row2BackColourSample.Location = new System.Drawing.Point(205, 295);
            this.Row2BackColourSample.Margin = new System.Windows.Forms.Padding(4);
            this.Row2BackColourSample.Name = "Row2BackColourSample";
            this.Row2BackColourSample.Size = new System.Drawing.Size(79, 28);
            this.Row2BackColourSample.TabIndex = 39;
            this.Row2BackColourSample.TabStop = false;
            this.Row2BackColourSample.Click += new System.EventHandler(this.Row2BackColourSample_Click);
            // 
            // BoardHeadingColourSample
            // 
            this.BoardHeadingColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BoardHeadingColourSample.Location = new System.Drawing.Point(205, 33);
            this.BoardHeadingColourSample.Margin = new System.Windows.Forms.Padding(4);
            this.BoardHeadingColourSample.Name = "BoardHeadingColourSample";
            this.BoardHeadingColourSample.Size = new System.Drawing.Size(79, 28);
            this.BoardHeadingColourSample.TabIndex = 94;
            this.BoardHeadingColourSample.TabStop = false;
            this.BoardHeadingColourSample.Click += new System.EventHandler(this.BoardHeadingColourSample_Click);
            // 
            // Row2BackColourButton
            // 
            this.Row2BackColourButton.Location = new System.Drawing.Point(293, 295);
            this.Row2BackColourButton.Margin = new System.Windows.Forms.Padding(4);
            this.Row2BackColourButton.Name = "Row2BackColourButton";
            this.Row2BackColourButton.Size = new System.Drawing.Size(100, 28);
            this.Row2BackColourButton.TabIndex = 40;
            this.Row2BackColourButton.Text = "Color";
            this.Row2BackColourButton.UseVisualStyleBackColor = true;
            this.Row2BackColourButton.Click += new System.EventHandler(this.Row2BackColourButton_Click);
            // 
            // Row2BackColourLabel
            // 
            this.Row2BackColourLabel.AutoSize = true;
            this.Row2BackColourLabel.Location = new System.Drawing.Point(51, 302);
            this.Row2BackColourLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Row2BackColourLabel.Name = "Row2BackColourLabel";
            this.Row2BackColourLabel.Size = new System.Drawing.Size(145, 17);
            this.Row2BackColourLabel.TabIndex = 42;
            this.Row2BackColourLabel.Text = "Alternate Background";
            // 
            // BoardHeadingColourButton
            // 
            this.BoardHeadingColourButton.Location = new System.Drawing.Point(293, 33);
            this.BoardHeadingColourButton.Margin = new System.Windows.Forms.Padding(4);
            this.BoardHeadingColourButton.Name = "BoardHeadingColourButton";
            this.BoardHeadingColourButton.Size = new System.Drawing.Size(100, 28);
            this.BoardHeadingColourButton.TabIndex = 95;
            this.BoardHeadingColourButton.Text = "Color";
            this.BoardHeadingColourButton.UseVisualStyleBackColor = true;
            this.BoardHeadingColourButton.Click += new System.EventHandler(this.BoardHeadingColourButton_Click);
            // 
            // Row1BackColourSample
            // 
            this.Row1BackColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Row1BackColourSample.Location = new System.Drawing.Point(205, 260);
            this.Row1BackColourSample.Margin = new System.Windows.Forms.Padding(4);
            this.Row1BackColourSample.Name = "Row1BackColourSample";
            this.Row1BackColourSample.Size = new System.Drawing.Size(79, 28);
            this.Row1BackColourSample.TabIndex = 37;
            this.Row1BackColourSample.TabStop = false;
            this.Row1BackColourSample.Click += new System.EventHandler(this.Row1BackColourSample_Click);
            // 
            // FlightsHeadingBackColorLabel
            // 
            this.FlightsHeadingBackColorLabel.AutoSize = true;
            this.FlightsHeadingBackColorLabel.Location = new System.Drawing.Point(9, 169);
            this.FlightsHeadingBackColorLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FlightsHeadingBackColorLabel.Name = "FlightsHeadingBackColorLabel";
            this.FlightsHeadingBackColorLabel.Size = new System.Drawing.Size(186, 17);
            this.FlightsHeadingBackColorLabel.TabIndex = 51;
            this.FlightsHeadingBackColorLabel.Text = "Flights Heading Background";
            this.FlightsHeadingBackColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BoardBackColourSample
            // 
            this.BoardBackColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BoardBackColourSample.Location = new System.Drawing.Point(205, 69);
            this.BoardBackColourSample.Margin = new System.Windows.Forms.Padding(4);
            this.BoardBackColourSample.Name = "BoardBackColourSample";
            this.BoardBackColourSample.Size = new System.Drawing.Size(79, 28);
            this.BoardBackColourSample.TabIndex = 43;
            this.BoardBackColourSample.TabStop = false;
            this.BoardBackColourSample.Click += new System.EventHandler(this.BoardBackColourSample_Click);
            // 
            // Row1BackColourButton
            // 
            this.Row1BackColourButton.Location = new System.Drawing.Point(293, 260);
            this.Row1BackColourButton.Margin = new System.Windows.Forms.Padding(4);
            this.Row1BackColourButton.Name = "Row1BackColourButton";
            this.Row1BackColourButton.Size = new System.Drawing.Size(100, 28);
            this.Row1BackColourButton.TabIndex = 38;
            this.Row1BackColourButton.Text = "Color";
            this.Row1BackColourButton.UseVisualStyleBackColor = true;
            this.Row1BackColourButton.Click += new System.EventHandler(this.Row1BackColourButton_Click);
            // 
            // BoardBackColorButton
            // 
            this.BoardBackColorButton.Location = new System.Drawing.Point(293, 69);
            this.BoardBackColorButton.Margin = new System.Windows.Forms.Padding(4);
            this.BoardBackColorButton.Name = "BoardBackColorButton";
            this.BoardBackColorButton.Size = new System.Drawing.Size(100, 28);
            this.BoardBackColorButton.TabIndex = 44;
            this.BoardBackColorButton.Text = "Color";
            this.BoardBackColorButton.UseVisualStyleBackColor = true;
            this.BoardBackColorButton.Click += new System.EventHandler(this.BoardBackColorButton_Click);
            // 
            // BoardBackColourLabel
            // 
            this.BoardBackColourLabel.AutoSize = true;
            this.BoardBackColourLabel.Location = new System.Drawing.Point(12, 75);
            this.BoardBackColourLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.BoardBackColourLabel.Name = "BoardBackColourLabel";
            this.BoardBackColourLabel.Size = new System.Drawing.Size(183, 17);
            this.BoardBackColourLabel.TabIndex = 45;
            this.BoardBackColourLabel.Text = "Board Heading Background";
            this.BoardBackColourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CC_Group
            // 
            this.CC_Group.Controls.Add(this.CC_CancelledTFill);
            this.CC_Group.Controls.Add(this.CC_DelayedTFill);
            this.CC_Group.Controls.Add(this.CC_ArrivedTFill);
            this.CC_Group.Controls.Add(this.CC_DepartedTFill);
            this.CC_Group.Controls.Add(this.CC_BoardingTFill);
            this.CC_Group.Controls.Add(this.CC_CancelledLabel);
            this.CC_Group.Controls.Add(this.CC_CancelledSample);
            this.CC_Group.Controls.Add(this.CC_CancelledFillButton);
            this.CC_Group.Controls.Add(this.CC_CancelledTextButton);
            this.CC_Group.Controls.Add(this.CC_DelayedLabel);
            this.CC_Group.Controls.Add(this.CC_DelayedSample);
            this.CC_Group.Controls.Add(this.CC_DelayedFillButton);
            this.CC_Group.Controls.Add(this.CC_DelayedTextButton);
            this.CC_Group.Controls.Add(this.CC_ArrivedLabel);
            this.CC_Group.Controls.Add(this.CC_ArrivedSample);
            this.CC_Group.Controls.Add(this.CC_ArrivedFillButton);
            this.CC_Group.Controls.Add(this.CC_ArrivedTextButton);
            this.CC_Group.Controls.Add(this.CC_DepartedLabel);
            this.CC_Group.Controls.Add(this.CC_DepartedSample);
            this.CC_Group.Controls.Add(this.CC_DepartedFillButton);
            this.CC_Group.Controls.Add(this.CC_DepartedTextButton);
            this.CC_Group.Controls.Add(this.CC_BoardingLabel);
            this.CC_Group.Controls.Add(this.CC_BoardingSample);
            this.CC_Group.Controls.Add(this.CC_BoardingFillButton);
            this.CC_Group.Controls.Add(this.CC_BoardingTextButton);
            this.CC_Group.Controls.Add(this.CC_EnableControl);
            this.CC_Group.Location = new System.Drawing.Point(921, 20);
            this.CC_Group.Margin = new System.Windows.Forms.Padding(4);
            this.CC_Group.Name = "CC_Group";
            this.CC_Group.Padding = new System.Windows.Forms.Padding(4);
            this.CC_Group.Size = new System.Drawing.Size(307, 526);
            this.CC_Group.TabIndex = 83;
            this.CC_Group.TabStop = false;
            this.CC_Group.Text = "Context Colors";
            // 
            // CC_CancelledTFill
            // 
            this.CC_CancelledTFill.AutoSize = true;
            this.CC_CancelledTFill.Location = new System.Drawing.Point(168, 459);
            this.CC_CancelledTFill.Margin = new System.Windows.Forms.Padding(4);
            this.CC_CancelledTFill.Name = "CC_CancelledTFill";
            this.CC_CancelledTFill.Size = new System.Drawing.Size(129, 21);
            this.CC_CancelledTFill.TabIndex = 113;
            this.CC_CancelledTFill.Text = "Transparent Fill";
            this.CC_CancelledTFill.UseVisualStyleBackColor = true;
            this.CC_CancelledTFill.CheckedChanged += new System.EventHandler(this.CC_CancelledTFill_CheckedChanged);
            // 
            // CC_DelayedTFill
            // 
            this.CC_DelayedTFill.AutoSize = true;
            this.CC_DelayedTFill.Location = new System.Drawing.Point(168, 352);
            this.CC_DelayedTFill.Margin = new System.Windows.Forms.Padding(4);
            this.CC_DelayedTFill.Name = "CC_DelayedTFill";
            this.CC_DelayedTFill.Size = new System.Drawing.Size(129, 21);
            this.CC_DelayedTFill.TabIndex = 112;
            this.CC_DelayedTFill.Text = "Transparent Fill";
            this.CC_DelayedTFill.UseVisualStyleBackColor = true;
            this.CC_DelayedTFill.CheckedChanged += new System.EventHandler(this.CC_DelayedTFill_CheckedChanged);
            // 
            // CC_ArrivedTFill
            // 
            this.CC_ArrivedTFill.AutoSize = true;
            this.CC_ArrivedTFill.Location = new System.Drawing.Point(168, 251);
            this.CC_ArrivedTFill.Margin = new System.Windows.Forms.Padding(4);
            this.CC_ArrivedTFill.Name = "CC_ArrivedTFill";
            this.CC_ArrivedTFill.Size = new System.Drawing.Size(129, 21);
            this.CC_ArrivedTFill.TabIndex = 111;
            this.CC_ArrivedTFill.Text = "Transparent Fill";
            this.CC_ArrivedTFill.UseVisualStyleBackColor = true;
            this.CC_ArrivedTFill.CheckedChanged += new System.EventHandler(this.CC_ArrivedTFill_CheckedChanged);
            // 
            // CC_DepartedTFill
            // 
            this.CC_DepartedTFill.AutoSize = true;
            this.CC_DepartedTFill.Location = new System.Drawing.Point(168, 154);
            this.CC_DepartedTFill.Margin = new System.Windows.Forms.Padding(4);
            this.CC_DepartedTFill.Name = "CC_DepartedTFill";
            this.CC_DepartedTFill.Size = new System.Drawing.Size(129, 21);
            this.CC_DepartedTFill.TabIndex = 110;
            this.CC_DepartedTFill.Text = "Transparent Fill";
            this.CC_DepartedTFill.UseVisualStyleBackColor = true;
            this.CC_DepartedTFill.CheckedChanged += new System.EventHandler(this.CC_DepartedTFill_CheckedChanged);
            // 
            // CC_BoardingTFill
            // 
            this.CC_BoardingTFill.AutoSize = true;
            this.CC_BoardingTFill.Location = new System.Drawing.Point(168, 63);
            this.CC_BoardingTFill.Margin = new System.Windows.Forms.Padding(4);
            this.CC_BoardingTFill.Name = "CC_BoardingTFill";
            this.CC_BoardingTFill.Size = new System.Drawing.Size(129, 21);
            this.CC_BoardingTFill.TabIndex = 109;
            this.CC_BoardingTFill.Text = "Transparent Fill";
            this.CC_BoardingTFill.UseVisualStyleBackColor = true;
            this.CC_BoardingTFill.CheckedChanged += new System.EventHandler(this.CC_BoardingTFill_CheckedChanged);
            // 
            // CC_CancelledLabel
            // 
            this.CC_CancelledLabel.AutoSize = true;
            this.CC_CancelledLabel.Location = new System.Drawing.Point(8, 460);
            this.CC_CancelledLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CC_CancelledLabel.Name = "CC_CancelledLabel";
            this.CC_CancelledLabel.Size = new System.Drawing.Size(124, 17);
            this.CC_CancelledLabel.TabIndex = 107;
            this.CC_CancelledLabel.Text = "Canceled/Diverted";
            // 
            // CC_CancelledSample
            // 
            this.CC_CancelledSample.BackColor = System.Drawing.Color.Black;
            this.CC_CancelledSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CC_CancelledSample.ForeColor = System.Drawing.Color.Yellow;
            this.CC_CancelledSample.Location = new System.Drawing.Point(8, 480);
            this.CC_CancelledSample.Margin = new System.Windows.Forms.Padding(4);
            this.CC_CancelledSample.Name = "CC_CancelledSample";
            this.CC_CancelledSample.ReadOnly = true;
            this.CC_CancelledSample.Size = new System.Drawing.Size(85, 26);
            this.CC_CancelledSample.TabIndex = 106;
            this.CC_CancelledSample.Text = "Sample";
            this.CC_CancelledSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // CC_CancelledFillButton
            // 
            this.CC_CancelledFillButton.Location = new System.Drawing.Point(204, 480);
            this.CC_CancelledFillButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_CancelledFillButton.Name = "CC_CancelledFillButton";
            this.CC_CancelledFillButton.Size = new System.Drawing.Size(93, 28);
            this.CC_CancelledFillButton.TabIndex = 105;
            this.CC_CancelledFillButton.Text = "Fill";
            this.CC_CancelledFillButton.UseVisualStyleBackColor = true;
            this.CC_CancelledFillButton.Click += new System.EventHandler(this.CC_CancelledFillButton_Click);
            // 
            // CC_CancelledTextButton
            // 
            this.CC_CancelledTextButton.Location = new System.Drawing.Point(103, 480);
            this.CC_CancelledTextButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_CancelledTextButton.Name = "CC_CancelledTextButton";
            this.CC_CancelledTextButton.Size = new System.Drawing.Size(93, 28);
            this.CC_CancelledTextButton.TabIndex = 104;
            this.CC_CancelledTextButton.Text = "Text";
            this.CC_CancelledTextButton.UseVisualStyleBackColor = true;
            this.CC_CancelledTextButton.Click += new System.EventHandler(this.CC_CancelledTextButton_Click);
            // 
            // CC_DelayedLabel
            // 
            this.CC_DelayedLabel.AutoSize = true;
            this.CC_DelayedLabel.Location = new System.Drawing.Point(8, 353);
            this.CC_DelayedLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CC_DelayedLabel.Name = "CC_DelayedLabel";
            this.CC_DelayedLabel.Size = new System.Drawing.Size(64, 17);
            this.CC_DelayedLabel.TabIndex = 99;
            this.CC_DelayedLabel.Text = "Delayed ";
            // 
            // CC_DelayedSample
            // 
            this.CC_DelayedSample.BackColor = System.Drawing.Color.Black;
            this.CC_DelayedSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CC_DelayedSample.ForeColor = System.Drawing.Color.Yellow;
            this.CC_DelayedSample.Location = new System.Drawing.Point(8, 375);
            this.CC_DelayedSample.Margin = new System.Windows.Forms.Padding(4);
            this.CC_DelayedSample.Name = "CC_DelayedSample";
            this.CC_DelayedSample.ReadOnly = true;
            this.CC_DelayedSample.Size = new System.Drawing.Size(85, 26);
            this.CC_DelayedSample.TabIndex = 98;
            this.CC_DelayedSample.Text = "Sample";
            this.CC_DelayedSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // CC_DelayedFillButton
            // 
            this.CC_DelayedFillButton.Location = new System.Drawing.Point(204, 375);
            this.CC_DelayedFillButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_DelayedFillButton.Name = "CC_DelayedFillButton";
            this.CC_DelayedFillButton.Size = new System.Drawing.Size(93, 28);
            this.CC_DelayedFillButton.TabIndex = 97;
            this.CC_DelayedFillButton.Text = "Fill";
            this.CC_DelayedFillButton.UseVisualStyleBackColor = true;
            this.CC_DelayedFillButton.Click += new System.EventHandler(this.CC_DelayedFillButton_Click);
            // 
            // CC_DelayedTextButton
            // 
            this.CC_DelayedTextButton.Location = new System.Drawing.Point(103, 375);
            this.CC_DelayedTextButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_DelayedTextButton.Name = "CC_DelayedTextButton";
            this.CC_DelayedTextButton.Size = new System.Drawing.Size(93, 28);
            this.CC_DelayedTextButton.TabIndex = 96;
            this.CC_DelayedTextButton.Text = "Text";
            this.CC_DelayedTextButton.UseVisualStyleBackColor = true;
            this.CC_DelayedTextButton.Click += new System.EventHandler(this.CC_DelayedTextButton_Click);
            // 
            // CC_ArrivedLabel
            // 
            this.CC_ArrivedLabel.AutoSize = true;
            this.CC_ArrivedLabel.Location = new System.Drawing.Point(8, 252);
            this.CC_ArrivedLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CC_ArrivedLabel.Name = "CC_ArrivedLabel";
            this.CC_ArrivedLabel.Size = new System.Drawing.Size(57, 17);
            this.CC_ArrivedLabel.TabIndex = 95;
            this.CC_ArrivedLabel.Text = "Arrived ";
            // 
            // CC_ArrivedSample
            // 
            this.CC_ArrivedSample.BackColor = System.Drawing.Color.Black;
            this.CC_ArrivedSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CC_ArrivedSample.ForeColor = System.Drawing.Color.Yellow;
            this.CC_ArrivedSample.Location = new System.Drawing.Point(8, 277);
            this.CC_ArrivedSample.Margin = new System.Windows.Forms.Padding(4);
            this.CC_ArrivedSample.Name = "CC_ArrivedSample";
            this.CC_ArrivedSample.ReadOnly = true;
            this.CC_ArrivedSample.Size = new System.Drawing.Size(85, 26);
            this.CC_ArrivedSample.TabIndex = 94;
            this.CC_ArrivedSample.Text = "Sample";
            this.CC_ArrivedSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // CC_ArrivedFillButton
            // 
            this.CC_ArrivedFillButton.Location = new System.Drawing.Point(204, 277);
            this.CC_ArrivedFillButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_ArrivedFillButton.Name = "CC_ArrivedFillButton";
            this.CC_ArrivedFillButton.Size = new System.Drawing.Size(93, 28);
            this.CC_ArrivedFillButton.TabIndex = 93;
            this.CC_ArrivedFillButton.Text = "Fill";
            this.CC_ArrivedFillButton.UseVisualStyleBackColor = true;
            this.CC_ArrivedFillButton.Click += new System.EventHandler(this.CC_ArrivedFill_Click);
            // 
            // CC_ArrivedTextButton
            // 
            this.CC_ArrivedTextButton.Location = new System.Drawing.Point(103, 277);
            this.CC_ArrivedTextButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_ArrivedTextButton.Name = "CC_ArrivedTextButton";
            this.CC_ArrivedTextButton.Size = new System.Drawing.Size(93, 28);
            this.CC_ArrivedTextButton.TabIndex = 92;
            this.CC_ArrivedTextButton.Text = "Text";
            this.CC_ArrivedTextButton.UseVisualStyleBackColor = true;
            this.CC_ArrivedTextButton.Click += new System.EventHandler(this.CC_ArrivedText_Click);
            // 
            // CC_DepartedLabel
            // 
            this.CC_DepartedLabel.AutoSize = true;
            this.CC_DepartedLabel.Location = new System.Drawing.Point(8, 155);
            this.CC_DepartedLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CC_DepartedLabel.Name = "CC_DepartedLabel";
            this.CC_DepartedLabel.Size = new System.Drawing.Size(102, 17);
            this.CC_DepartedLabel.TabIndex = 91;
            this.CC_DepartedLabel.Text = "Departed Gate";
            // 
            // CC_DepartedSample
            // 
            this.CC_DepartedSample.BackColor = System.Drawing.Color.Black;
            this.CC_DepartedSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CC_DepartedSample.ForeColor = System.Drawing.Color.Yellow;
            this.CC_DepartedSample.Location = new System.Drawing.Point(8, 178);
            this.CC_DepartedSample.Margin = new System.Windows.Forms.Padding(4);
            this.CC_DepartedSample.Name = "CC_DepartedSample";
            this.CC_DepartedSample.ReadOnly = true;
            this.CC_DepartedSample.Size = new System.Drawing.Size(85, 26);
            this.CC_DepartedSample.TabIndex = 90;
            this.CC_DepartedSample.Text = "Sample";
            this.CC_DepartedSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // CC_DepartedFillButton
            // 
            this.CC_DepartedFillButton.Location = new System.Drawing.Point(204, 178);
            this.CC_DepartedFillButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_DepartedFillButton.Name = "CC_DepartedFillButton";
            this.CC_DepartedFillButton.Size = new System.Drawing.Size(93, 28);
            this.CC_DepartedFillButton.TabIndex = 89;
            this.CC_DepartedFillButton.Text = "Fill";
            this.CC_DepartedFillButton.UseVisualStyleBackColor = true;
            this.CC_DepartedFillButton.Click += new System.EventHandler(this.CC_DepartedFillButton_Click);
            // 
            // CC_DepartedTextButton
            // 
            this.CC_DepartedTextButton.Location = new System.Drawing.Point(103, 178);
            this.CC_DepartedTextButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_DepartedTextButton.Name = "CC_DepartedTextButton";
            this.CC_DepartedTextButton.Size = new System.Drawing.Size(93, 28);
            this.CC_DepartedTextButton.TabIndex = 88;
            this.CC_DepartedTextButton.Text = "Text";
            this.CC_DepartedTextButton.UseVisualStyleBackColor = true;
            this.CC_DepartedTextButton.Click += new System.EventHandler(this.CC_DepartedTextButton_Click);
            // 
            // CC_BoardingLabel
            // 
            this.CC_BoardingLabel.AutoSize = true;
            this.CC_BoardingLabel.Location = new System.Drawing.Point(8, 63);
            this.CC_BoardingLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CC_BoardingLabel.Name = "CC_BoardingLabel";
            this.CC_BoardingLabel.Size = new System.Drawing.Size(65, 17);
            this.CC_BoardingLabel.TabIndex = 87;
            this.CC_BoardingLabel.Text = "Boarding";
            // 
            // CC_BoardingSample
            // 
            this.CC_BoardingSample.BackColor = System.Drawing.Color.Black;
            this.CC_BoardingSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CC_BoardingSample.ForeColor = System.Drawing.Color.Yellow;
            this.CC_BoardingSample.Location = new System.Drawing.Point(8, 86);
            this.CC_BoardingSample.Margin = new System.Windows.Forms.Padding(4);
            this.CC_BoardingSample.Name = "CC_BoardingSample";
            this.CC_BoardingSample.ReadOnly = true;
            this.CC_BoardingSample.Size = new System.Drawing.Size(85, 26);
            this.CC_BoardingSample.TabIndex = 86;
            this.CC_BoardingSample.Text = "Sample";
            this.CC_BoardingSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // CC_BoardingFillButton
            // 
            this.CC_BoardingFillButton.Location = new System.Drawing.Point(204, 86);
            this.CC_BoardingFillButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_BoardingFillButton.Name = "CC_BoardingFillButton";
            this.CC_BoardingFillButton.Size = new System.Drawing.Size(93, 28);
            this.CC_BoardingFillButton.TabIndex = 85;
            this.CC_BoardingFillButton.Text = "Fill";
            this.CC_BoardingFillButton.UseVisualStyleBackColor = true;
            this.CC_BoardingFillButton.Click += new System.EventHandler(this.CC_BoardingFillButton_Click);
            // 
            // CC_BoardingTextButton
            // 
            this.CC_BoardingTextButton.Location = new System.Drawing.Point(103, 86);
            this.CC_BoardingTextButton.Margin = new System.Windows.Forms.Padding(4);
            this.CC_BoardingTextButton.Name = "CC_BoardingTextButton";
            this.CC_BoardingTextButton.Size = new System.Drawing.Size(93, 28);
            this.CC_BoardingTextButton.TabIndex = 83;
            this.CC_BoardingTextButton.Text = "Text";
            this.CC_BoardingTextButton.UseVisualStyleBackColor = true;
            this.CC_BoardingTextButton.Click += new System.EventHandler(this.CC_BoardingTextButton_Click);
            // 
            // CC_EnableControl
            // 
            this.CC_EnableControl.AutoSize = true;
            this.CC_EnableControl.Location = new System.Drawing.Point(12, 23);
            this.CC_EnableControl.Margin = new System.Windows.Forms.Padding(4);
            this.CC_EnableControl.Name = "CC_EnableControl";
            this.CC_EnableControl.Size = new System.Drawing.Size(169, 21);
            this.CC_EnableControl.TabIndex = 81;
            this.CC_EnableControl.Text = "Enable Context Colors";
            this.CC_EnableControl.UseVisualStyleBackColor = true;
            this.CC_EnableControl.CheckedChanged += new System.EventHandler(this.CC_EnableControl_CheckedChanged);
            // 
            // UnsavedValuesLabel4
            // 
            this.UnsavedValuesLabel4.AutoSize = true;
            this.UnsavedValuesLabel4.Location = new System.Drawing.Point(75, 458);
            this.UnsavedValuesLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.UnsavedValuesLabel4.Name = "UnsavedValuesLabel4";
            this.UnsavedValuesLabel4.Size = new System.Drawing.Size(201, 17);
            this.UnsavedValuesLabel4.TabIndex = 71;
            this.UnsavedValuesLabel4.Text = "Changes have not been saved";
            // 
            // UnsavedValuesLogo4
            // 
            this.UnsavedValuesLogo4.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo4.Image")));
            this.UnsavedValuesLogo4.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo4.InitialImage")));
            this.UnsavedValuesLogo4.Location = new System.Drawing.Point(8, 439);
            this.UnsavedValuesLogo4.Margin = new System.Windows.Forms.Padding(4);
            this.UnsavedValuesLogo4.Name = "UnsavedValuesLogo4";
            this.UnsavedValuesLogo4.Size = new System.Drawing.Size(59, 49);
            this.UnsavedValuesLogo4.TabIndex = 70;
            this.UnsavedValuesLogo4.TabStop = false;
            // 
            // ReconnectStateLabel4
            // 
            this.ReconnectStateLabel4.AutoSize = true;
            this.ReconnectStateLabel4.Location = new System.Drawing.Point(75, 512);
            this.ReconnectStateLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ReconnectStateLabel4.Name = "ReconnectStateLabel4";
            this.ReconnectStateLabel4.Size = new System.Drawing.Size(467, 17);
            this.ReconnectStateLabel4.TabIndex = 69;
            this.ReconnectStateLabel4.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            // 
            // ReconnectStateLogo4
            // 
            this.ReconnectStateLogo4.Image = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo4.Image")));
            this.ReconnectStateLogo4.InitialImage = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo4.InitialImage")));
            this.ReconnectStateLogo4.Location = new System.Drawing.Point(8, 496);
            this.ReconnectStateLogo4.Margin = new System.Windows.Forms.Padding(4);
            this.ReconnectStateLogo4.Name = "ReconnectStateLogo4";
            this.ReconnectStateLogo4.Size = new System.Drawing.Size(59, 49);
            this.ReconnectStateLogo4.TabIndex = 68;
            this.ReconnectStateLogo4.TabStop = false;
            // 
            // ColumnsTab
            // 
            this.ColumnsTab.AutoScroll = true;
            this.ColumnsTab.Controls.Add(this.AllAirportsColumns);
            this.ColumnsTab.Controls.Add(this.DepartureColumns);
            this.ColumnsTab.Controls.Add(this.UnsavedValuesLabel7);
            this.ColumnsTab.Controls.Add(this.UnsavedValuesLogo7);
            this.ColumnsTab.Controls.Add(this.ReconnectStateLabel7);
            this.ColumnsTab.Controls.Add(this.ReconnectStateLogo7);
            this.ColumnsTab.Controls.Add(this.ArrivalsColumns);
            this.ColumnsTab.Location = new System.Drawing.Point(4, 25);
            this.ColumnsTab.Margin = new System.Windows.Forms.Padding(4);
            this.ColumnsTab.Name = "ColumnsTab";
            this.ColumnsTab.Size = new System.Drawing.Size(1253, 554);
            this.ColumnsTab.TabIndex = 7;
            this.ColumnsTab.Text = "Columns";
            this.ColumnsTab.UseVisualStyleBackColor = true;
            // 
            // AllAirportsColumns
            // 
            this.AllAirportsColumns.Controls.Add(this.ShowAllArrDistCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllArrRunwayCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllArrGateCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllArrAirportCodesCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllArrAirportNameCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllArrStateDescCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllLogoCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllDepGateCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllUt2IdCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllCallSignCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllDepStateDescCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllDepAirportCodesCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllAirlineNameCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllFlightTypeCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllAircraftRegCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllFsStateCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllFlightNumCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllAircraftTitleCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllDepAirportNameCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllDepRunwayCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllFsIdCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllHeadingCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllAircraftTypeCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllAltCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllSpeedCtrl);
            this.AllAirportsColumns.Controls.Add(this.ShowAllDepDistCtrl);
            this.AllAirportsColumns.Location = new System.Drawing.Point(859, 25);
            this.AllAirportsColumns.Margin = new System.Windows.Forms.Padding(4);
            this.AllAirportsColumns.Name = "AllAirportsColumns";
            this.AllAirportsColumns.Padding = new System.Windows.Forms.Padding(4);
            this.AllAirportsColumns.Size = new System.Drawing.Size(373, 521);
            this.AllAirportsColumns.TabIndex = 98;
            this.AllAirportsColumns.TabStop = false;
            this.AllAirportsColumns.Text = "All Flights (All Airports Selection)";
            // 
            // ShowAllArrDistCtrl
            // 
            this.ShowAllArrDistCtrl.AutoSize = true;
            this.ShowAllArrDistCtrl.Location = new System.Drawing.Point(212, 158);
            this.ShowAllArrDistCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllArrDistCtrl.Name = "ShowAllArrDistCtrl";
            this.ShowAllArrDistCtrl.Size = new System.Drawing.Size(112, 21);
            this.ShowAllArrDistCtrl.TabIndex = 103;
            this.ShowAllArrDistCtrl.Text = "Arr. Distance";
            this.ShowAllArrDistCtrl.UseVisualStyleBackColor = true;
        }
    }
}

#pragma warning restore 1591
