namespace STB.Board
{
    partial class UserStateValuesDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserStateValuesDlg));
            this.ok_button = new System.Windows.Forms.Button();
            this.landingLights = new System.Windows.Forms.CheckBox();
            this.pushingBack = new System.Windows.Forms.CheckBox();
            this.mainExitOpen = new System.Windows.Forms.CheckBox();
            this.parkingBrakeOn = new System.Windows.Forms.CheckBox();
            this.enginesRunning = new System.Windows.Forms.CheckBox();
            this.onGround = new System.Windows.Forms.CheckBox();
            this.avionicsOn = new System.Windows.Forms.CheckBox();
            this.nearestToDeparture = new System.Windows.Forms.CheckBox();
            this.nearestToArrival = new System.Windows.Forms.CheckBox();
            this.fsStateGroup = new System.Windows.Forms.GroupBox();
            this.overrideLabel = new System.Windows.Forms.Label();
            this.stateOverride = new System.Windows.Forms.ComboBox();
            this.fsState = new System.Windows.Forms.TextBox();
            this.departureGroup = new System.Windows.Forms.GroupBox();
            this.departureRemark = new System.Windows.Forms.TextBox();
            this.arrivalGroup = new System.Windows.Forms.GroupBox();
            this.arrivalRemark = new System.Windows.Forms.TextBox();
            this.FastenSeatBelts = new System.Windows.Forms.CheckBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.UserStateGroup = new System.Windows.Forms.GroupBox();
            this.FlapsGearComposite = new System.Windows.Forms.CheckBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.fsStateGroup.SuspendLayout();
            this.departureGroup.SuspendLayout();
            this.arrivalGroup.SuspendLayout();
            this.UserStateGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // ok_button
            // 
            this.ok_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ok_button.Location = new System.Drawing.Point(283, 363);
            this.ok_button.Name = "ok_button";
            this.ok_button.Size = new System.Drawing.Size(75, 23);
            this.ok_button.TabIndex = 0;
            this.ok_button.Text = "OK";
            this.ok_button.UseVisualStyleBackColor = true;
            this.ok_button.Click += new System.EventHandler(this.ok_button_Click);
            // 
            // landingLights
            // 
            this.landingLights.AutoSize = true;
            this.landingLights.Enabled = false;
            this.landingLights.Location = new System.Drawing.Point(6, 133);
            this.landingLights.Name = "landingLights";
            this.landingLights.Size = new System.Drawing.Size(95, 17);
            this.landingLights.TabIndex = 1;
            this.landingLights.Text = "Landing Lights";
            this.landingLights.UseVisualStyleBackColor = true;
            // 
            // pushingBack
            // 
            this.pushingBack.AutoSize = true;
            this.pushingBack.Enabled = false;
            this.pushingBack.Location = new System.Drawing.Point(6, 202);
            this.pushingBack.Name = "pushingBack";
            this.pushingBack.Size = new System.Drawing.Size(92, 17);
            this.pushingBack.TabIndex = 2;
            this.pushingBack.Text = "Pushing Back";
            this.pushingBack.UseVisualStyleBackColor = true;
            // 
            // mainExitOpen
            // 
            this.mainExitOpen.AutoSize = true;
            this.mainExitOpen.BackColor = System.Drawing.SystemColors.Menu;
            this.mainExitOpen.Enabled = false;
            this.mainExitOpen.Location = new System.Drawing.Point(6, 63);
            this.mainExitOpen.Name = "mainExitOpen";
            this.mainExitOpen.Size = new System.Drawing.Size(98, 17);
            this.mainExitOpen.TabIndex = 3;
            this.mainExitOpen.Text = "Main Exit Open\r\n";
            this.mainExitOpen.UseVisualStyleBackColor = false;
            // 
            // parkingBrakeOn
            // 
            this.parkingBrakeOn.AutoSize = true;
            this.parkingBrakeOn.Enabled = false;
            this.parkingBrakeOn.Location = new System.Drawing.Point(6, 86);
            this.parkingBrakeOn.Name = "parkingBrakeOn";
            this.parkingBrakeOn.Size = new System.Drawing.Size(110, 17);
            this.parkingBrakeOn.TabIndex = 4;
            this.parkingBrakeOn.Text = "Parking Brake On";
            this.parkingBrakeOn.UseVisualStyleBackColor = true;
            // 
            // enginesRunning
            // 
            this.enginesRunning.AutoSize = true;
            this.enginesRunning.Enabled = false;
            this.enginesRunning.Location = new System.Drawing.Point(6, 110);
            this.enginesRunning.Name = "enginesRunning";
            this.enginesRunning.Size = new System.Drawing.Size(107, 17);
            this.enginesRunning.TabIndex = 5;
            this.enginesRunning.Text = "Engines Running";
            this.enginesRunning.UseVisualStyleBackColor = true;
            // 
            // onGround
            // 
            this.onGround.AutoSize = true;
            this.onGround.Enabled = false;
            this.onGround.Location = new System.Drawing.Point(6, 179);
            this.onGround.Name = "onGround";
            this.onGround.Size = new System.Drawing.Size(78, 17);
            this.onGround.TabIndex = 6;
            this.onGround.Text = "On Ground";
            this.onGround.UseVisualStyleBackColor = true;
            // 
            // avionicsOn
            // 
            this.avionicsOn.AutoSize = true;
            this.avionicsOn.Enabled = false;
            this.avionicsOn.Location = new System.Drawing.Point(6, 226);
            this.avionicsOn.Name = "avionicsOn";
            this.avionicsOn.Size = new System.Drawing.Size(83, 17);
            this.avionicsOn.TabIndex = 7;
            this.avionicsOn.Text = "Avionics On";
            this.avionicsOn.UseVisualStyleBackColor = true;
            // 
            // nearestToDeparture
            // 
            this.nearestToDeparture.AutoSize = true;
            this.nearestToDeparture.Enabled = false;
            this.nearestToDeparture.Location = new System.Drawing.Point(6, 19);
            this.nearestToDeparture.Name = "nearestToDeparture";
            this.nearestToDeparture.Size = new System.Drawing.Size(162, 17);
            this.nearestToDeparture.TabIndex = 8;
            this.nearestToDeparture.Text = "Nearest To Departure Airport";
            this.nearestToDeparture.UseVisualStyleBackColor = true;
            // 
            // nearestToArrival
            // 
            this.nearestToArrival.AutoSize = true;
            this.nearestToArrival.Enabled = false;
            this.nearestToArrival.Location = new System.Drawing.Point(6, 40);
            this.nearestToArrival.Name = "nearestToArrival";
            this.nearestToArrival.Size = new System.Drawing.Size(144, 17);
            this.nearestToArrival.TabIndex = 9;
            this.nearestToArrival.Text = "Nearest To Arrival Airport";
            this.nearestToArrival.UseVisualStyleBackColor = true;
            // 
            // fsStateGroup
            // 
            this.fsStateGroup.Controls.Add(this.overrideLabel);
            this.fsStateGroup.Controls.Add(this.stateOverride);
            this.fsStateGroup.Controls.Add(this.fsState);
            this.fsStateGroup.Location = new System.Drawing.Point(225, 12);
            this.fsStateGroup.Name = "fsStateGroup";
            this.fsStateGroup.Size = new System.Drawing.Size(202, 95);
            this.fsStateGroup.TabIndex = 10;
            this.fsStateGroup.TabStop = false;
            this.fsStateGroup.Text = "User Aircraft State";
            // 
            // overrideLabel
            // 
            this.overrideLabel.AutoSize = true;
            this.overrideLabel.Location = new System.Drawing.Point(6, 48);
            this.overrideLabel.Name = "overrideLabel";
            this.overrideLabel.Size = new System.Drawing.Size(47, 13);
            this.overrideLabel.TabIndex = 15;
            this.overrideLabel.Text = "Override";
            // 
            // stateOverride
            // 
            this.stateOverride.FormattingEnabled = true;
            this.stateOverride.Location = new System.Drawing.Point(9, 64);
            this.stateOverride.Name = "stateOverride";
            this.stateOverride.Size = new System.Drawing.Size(188, 21);
            this.stateOverride.TabIndex = 14;
            this.stateOverride.SelectedIndexChanged += new System.EventHandler(this.OverrideState);
            // 
            // fsState
            // 
            this.fsState.Location = new System.Drawing.Point(6, 19);
            this.fsState.Name = "fsState";
            this.fsState.ReadOnly = true;
            this.fsState.Size = new System.Drawing.Size(188, 20);
            this.fsState.TabIndex = 0;
            // 
            // departureGroup
            // 
            this.departureGroup.Controls.Add(this.departureRemark);
            this.departureGroup.Location = new System.Drawing.Point(225, 148);
            this.departureGroup.Name = "departureGroup";
            this.departureGroup.Size = new System.Drawing.Size(202, 52);
            this.departureGroup.TabIndex = 11;
            this.departureGroup.TabStop = false;
            this.departureGroup.Text = "Departure Remark";
            // 
            // departureRemark
            // 
            this.departureRemark.Location = new System.Drawing.Point(6, 19);
            this.departureRemark.Name = "departureRemark";
            this.departureRemark.Size = new System.Drawing.Size(188, 20);
            this.departureRemark.TabIndex = 0;
            // 
            // arrivalGroup
            // 
            this.arrivalGroup.Controls.Add(this.arrivalRemark);
            this.arrivalGroup.Location = new System.Drawing.Point(225, 238);
            this.arrivalGroup.Name = "arrivalGroup";
            this.arrivalGroup.Size = new System.Drawing.Size(202, 52);
            this.arrivalGroup.TabIndex = 12;
            this.arrivalGroup.TabStop = false;
            this.arrivalGroup.Text = "Arrival Remark";
            // 
            // arrivalRemark
            // 
            this.arrivalRemark.Location = new System.Drawing.Point(6, 19);
            this.arrivalRemark.Name = "arrivalRemark";
            this.arrivalRemark.Size = new System.Drawing.Size(188, 20);
            this.arrivalRemark.TabIndex = 0;
            // 
            // FastenSeatBelts
            // 
            this.FastenSeatBelts.AutoSize = true;
            this.FastenSeatBelts.Enabled = false;
            this.FastenSeatBelts.Location = new System.Drawing.Point(6, 249);
            this.FastenSeatBelts.Name = "FastenSeatBelts";
            this.FastenSeatBelts.Size = new System.Drawing.Size(172, 17);
            this.FastenSeatBelts.TabIndex = 13;
            this.FastenSeatBelts.Text = "Fasten Seat Belts / Off Ground";
            this.FastenSeatBelts.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(364, 363);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 14;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // UserStateGroup
            // 
            this.UserStateGroup.Controls.Add(this.FlapsGearComposite);
            this.UserStateGroup.Controls.Add(this.nearestToDeparture);
            this.UserStateGroup.Controls.Add(this.landingLights);
            this.UserStateGroup.Controls.Add(this.pushingBack);
            this.UserStateGroup.Controls.Add(this.mainExitOpen);
            this.UserStateGroup.Controls.Add(this.parkingBrakeOn);
            this.UserStateGroup.Controls.Add(this.enginesRunning);
            this.UserStateGroup.Controls.Add(this.onGround);
            this.UserStateGroup.Controls.Add(this.avionicsOn);
            this.UserStateGroup.Controls.Add(this.nearestToArrival);
            this.UserStateGroup.Controls.Add(this.FastenSeatBelts);
            this.UserStateGroup.Location = new System.Drawing.Point(12, 12);
            this.UserStateGroup.Name = "UserStateGroup";
            this.UserStateGroup.Size = new System.Drawing.Size(195, 278);
            this.UserStateGroup.TabIndex = 25;
            this.UserStateGroup.TabStop = false;
            this.UserStateGroup.Text = "Current User Situation";
            // 
            // FlapsGearComposite
            // 
            this.FlapsGearComposite.AutoSize = true;
            this.FlapsGearComposite.Enabled = false;
            this.FlapsGearComposite.Location = new System.Drawing.Point(6, 156);
            this.FlapsGearComposite.Name = "FlapsGearComposite";
            this.FlapsGearComposite.Size = new System.Drawing.Size(120, 17);
            this.FlapsGearComposite.TabIndex = 15;
            this.FlapsGearComposite.Text = "Flaps or Gear Down";
            this.FlapsGearComposite.UseVisualStyleBackColor = true;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Location = new System.Drawing.Point(18, 296);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(409, 61);
            this.richTextBox1.TabIndex = 26;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            // 
            // UserStateValuesDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 398);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.UserStateGroup);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.arrivalGroup);
            this.Controls.Add(this.departureGroup);
            this.Controls.Add(this.fsStateGroup);
            this.Controls.Add(this.ok_button);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 299);
            this.Name = "UserStateValuesDlg";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "User State Values";
            this.fsStateGroup.ResumeLayout(false);
            this.fsStateGroup.PerformLayout();
            this.departureGroup.ResumeLayout(false);
            this.departureGroup.PerformLayout();
            this.arrivalGroup.ResumeLayout(false);
            this.arrivalGroup.PerformLayout();
            this.UserStateGroup.ResumeLayout(false);
            this.UserStateGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button ok_button;
        private System.Windows.Forms.CheckBox landingLights;
        private System.Windows.Forms.CheckBox pushingBack;
        private System.Windows.Forms.CheckBox mainExitOpen;
        private System.Windows.Forms.CheckBox parkingBrakeOn;
        private System.Windows.Forms.CheckBox enginesRunning;
        private System.Windows.Forms.CheckBox onGround;
        private System.Windows.Forms.CheckBox avionicsOn;
        private System.Windows.Forms.CheckBox nearestToDeparture;
        private System.Windows.Forms.CheckBox nearestToArrival;
        private System.Windows.Forms.GroupBox fsStateGroup;
        private System.Windows.Forms.TextBox fsState;
        private System.Windows.Forms.GroupBox departureGroup;
        private System.Windows.Forms.TextBox departureRemark;
        private System.Windows.Forms.GroupBox arrivalGroup;
        private System.Windows.Forms.TextBox arrivalRemark;
        private System.Windows.Forms.CheckBox FastenSeatBelts;
        private System.Windows.Forms.ComboBox stateOverride;
        private System.Windows.Forms.Label overrideLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox UserStateGroup;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.CheckBox FlapsGearComposite;
    }
}
