namespace Traffic_Board
{
    partial class UserFlightSettings
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserFlightSettings));
            this.UserRoleGroup = new System.Windows.Forms.GroupBox();
            this.PassengerChoice = new System.Windows.Forms.RadioButton();
            this.MilitaryChoice = new System.Windows.Forms.RadioButton();
            this.GaChoice = new System.Windows.Forms.RadioButton();
            this.CargoChoice = new System.Windows.Forms.RadioButton();
            this.QuitButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.DepartureTime = new System.Windows.Forms.TextBox();
            this.Minutes1 = new System.Windows.Forms.Label();
            this.FlightTime = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ArrivalScheduleGroup = new System.Windows.Forms.GroupBox();
            this.StbCalcArrivalChoice = new System.Windows.Forms.RadioButton();
            this.FlightTimeChoice = new System.Windows.Forms.RadioButton();
            this.DepartureTimeChoice = new System.Windows.Forms.RadioButton();
            this.StbCalcDepartureChoice = new System.Windows.Forms.RadioButton();
            this.DepartureScheduleGroup = new System.Windows.Forms.GroupBox();
            this.AirportsControl = new System.Windows.Forms.GroupBox();
            this.fpArrivalIcao = new System.Windows.Forms.TextBox();
            this.fpArrivalLabel = new System.Windows.Forms.Label();
            this.fpDepartureLabel = new System.Windows.Forms.Label();
            this.fpDepartureIcao = new System.Windows.Forms.TextBox();
            this.ArrivalIcao = new System.Windows.Forms.TextBox();
            this.ArrivalIcaoLabel = new System.Windows.Forms.Label();
            this.DepartureIcaoLabel = new System.Windows.Forms.Label();
            this.DepartureIcao = new System.Windows.Forms.TextBox();
            this.FlightPlannerChoice = new System.Windows.Forms.RadioButton();
            this.UserCodeChoice = new System.Windows.Forms.RadioButton();
            this.UserRoleGroup.SuspendLayout();
            this.ArrivalScheduleGroup.SuspendLayout();
            this.DepartureScheduleGroup.SuspendLayout();
            this.AirportsControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // UserRoleGroup
            // 
            this.UserRoleGroup.Controls.Add(this.PassengerChoice);
            this.UserRoleGroup.Controls.Add(this.MilitaryChoice);
            this.UserRoleGroup.Controls.Add(this.GaChoice);
            this.UserRoleGroup.Controls.Add(this.CargoChoice);
            this.UserRoleGroup.Location = new System.Drawing.Point(12, 12);
            this.UserRoleGroup.Name = "UserRoleGroup";
            this.UserRoleGroup.Size = new System.Drawing.Size(183, 117);
            this.UserRoleGroup.TabIndex = 96;
            this.UserRoleGroup.TabStop = false;
            this.UserRoleGroup.Text = "User Aircraft Role";
            // 
            // PassengerChoice
            // 
            this.PassengerChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PassengerChoice.Location = new System.Drawing.Point(6, 19);
            this.PassengerChoice.Name = "PassengerChoice";
            this.PassengerChoice.Size = new System.Drawing.Size(124, 17);
            this.PassengerChoice.TabIndex = 97;
            this.PassengerChoice.Text = "Passenger";
            this.PassengerChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.PassengerChoice.UseVisualStyleBackColor = true;
            this.PassengerChoice.CheckedChanged += new System.EventHandler(this.PassengerChoice_CheckedChanged);
            // 
            // MilitaryChoice
            // 
            this.MilitaryChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MilitaryChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MilitaryChoice.Location = new System.Drawing.Point(6, 63);
            this.MilitaryChoice.Name = "MilitaryChoice";
            this.MilitaryChoice.Size = new System.Drawing.Size(124, 17);
            this.MilitaryChoice.TabIndex = 99;
            this.MilitaryChoice.Text = "Military";
            this.MilitaryChoice.UseVisualStyleBackColor = true;
            this.MilitaryChoice.CheckedChanged += new System.EventHandler(this.MilitaryChoice_CheckedChanged);
            // 
            // GaChoice
            // 
            this.GaChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.GaChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.GaChoice.Location = new System.Drawing.Point(6, 86);
            this.GaChoice.Name = "GaChoice";
            this.GaChoice.Size = new System.Drawing.Size(124, 17);
            this.GaChoice.TabIndex = 100;
            this.GaChoice.Text = "General Aviation";
            this.GaChoice.UseVisualStyleBackColor = true;
            this.GaChoice.CheckedChanged += new System.EventHandler(this.GaChoice_CheckedChanged);
            // 
            // CargoChoice
            // 
            this.CargoChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CargoChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CargoChoice.Location = new System.Drawing.Point(6, 42);
            this.CargoChoice.Name = "CargoChoice";
            this.CargoChoice.Size = new System.Drawing.Size(124, 17);
            this.CargoChoice.TabIndex = 98;
            this.CargoChoice.Text = "Cargo";
            this.CargoChoice.UseVisualStyleBackColor = true;
            this.CargoChoice.CheckedChanged += new System.EventHandler(this.CargoChoice_CheckedChanged);
            // 
            // QuitButton
            // 
            this.QuitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.QuitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.QuitButton.Location = new System.Drawing.Point(629, 206);
            this.QuitButton.Name = "QuitButton";
            this.QuitButton.Size = new System.Drawing.Size(75, 23);
            this.QuitButton.TabIndex = 98;
            this.QuitButton.Text = "Cancel";
            this.QuitButton.UseVisualStyleBackColor = true;
            this.QuitButton.Click += new System.EventHandler(this.QuitButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(548, 206);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 97;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // DepartureTime
            // 
            this.DepartureTime.Enabled = false;
            this.DepartureTime.Location = new System.Drawing.Point(90, 40);
            this.DepartureTime.Name = "DepartureTime";
            this.DepartureTime.Size = new System.Drawing.Size(37, 20);
            this.DepartureTime.TabIndex = 100;
            this.DepartureTime.TextChanged += new System.EventHandler(this.DepartureTime_TextChanged);
            // 
            // Minutes1
            // 
            this.Minutes1.AutoSize = true;
            this.Minutes1.Location = new System.Drawing.Point(133, 43);
            this.Minutes1.Name = "Minutes1";
            this.Minutes1.Size = new System.Drawing.Size(44, 13);
            this.Minutes1.TabIndex = 101;
            this.Minutes1.Text = "Minutes";
            // 
            // FlightTime
            // 
            this.FlightTime.Enabled = false;
            this.FlightTime.Location = new System.Drawing.Point(136, 41);
            this.FlightTime.Name = "FlightTime";
            this.FlightTime.Size = new System.Drawing.Size(41, 20);
            this.FlightTime.TabIndex = 103;
            this.FlightTime.TextChanged += new System.EventHandler(this.FlightTime_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(183, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 104;
            this.label1.Text = "Minutes";
            // 
            // ArrivalScheduleGroup
            // 
            this.ArrivalScheduleGroup.Controls.Add(this.FlightTime);
            this.ArrivalScheduleGroup.Controls.Add(this.StbCalcArrivalChoice);
            this.ArrivalScheduleGroup.Controls.Add(this.label1);
            this.ArrivalScheduleGroup.Controls.Add(this.FlightTimeChoice);
            this.ArrivalScheduleGroup.Location = new System.Drawing.Point(234, 122);
            this.ArrivalScheduleGroup.Name = "ArrivalScheduleGroup";
            this.ArrivalScheduleGroup.Size = new System.Drawing.Size(231, 70);
            this.ArrivalScheduleGroup.TabIndex = 102;
            this.ArrivalScheduleGroup.TabStop = false;
            this.ArrivalScheduleGroup.Text = "Arrival Schedule";
            // 
            // StbCalcArrivalChoice
            // 
            this.StbCalcArrivalChoice.Location = new System.Drawing.Point(6, 19);
            this.StbCalcArrivalChoice.Name = "StbCalcArrivalChoice";
            this.StbCalcArrivalChoice.Size = new System.Drawing.Size(184, 17);
            this.StbCalcArrivalChoice.TabIndex = 107;
            this.StbCalcArrivalChoice.Text = "STB Calculates Arrival Time";
            this.StbCalcArrivalChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.StbCalcArrivalChoice.UseVisualStyleBackColor = true;
            this.StbCalcArrivalChoice.CheckedChanged += new System.EventHandler(this.StbCalcArrivalChoice_CheckedChanged);
            // 
            // FlightTimeChoice
            // 
            this.FlightTimeChoice.Location = new System.Drawing.Point(6, 42);
            this.FlightTimeChoice.Name = "FlightTimeChoice";
            this.FlightTimeChoice.Size = new System.Drawing.Size(171, 17);
            this.FlightTimeChoice.TabIndex = 106;
            this.FlightTimeChoice.Text = "Flight Time Remaining";
            this.FlightTimeChoice.UseVisualStyleBackColor = true;
            this.FlightTimeChoice.CheckedChanged += new System.EventHandler(this.FlightTimeChoice_CheckedChanged);
            // 
            // DepartureTimeChoice
            // 
            this.DepartureTimeChoice.Location = new System.Drawing.Point(6, 42);
            this.DepartureTimeChoice.Name = "DepartureTimeChoice";
            this.DepartureTimeChoice.Size = new System.Drawing.Size(82, 17);
            this.DepartureTimeChoice.TabIndex = 101;
            this.DepartureTimeChoice.Text = "Departing in";
            this.DepartureTimeChoice.UseVisualStyleBackColor = true;
            this.DepartureTimeChoice.CheckedChanged += new System.EventHandler(this.DepartureTimeChoice_CheckedChanged);
            // 
            // StbCalcDepartureChoice
            // 
            this.StbCalcDepartureChoice.Location = new System.Drawing.Point(6, 19);
            this.StbCalcDepartureChoice.Name = "StbCalcDepartureChoice";
            this.StbCalcDepartureChoice.Size = new System.Drawing.Size(184, 17);
            this.StbCalcDepartureChoice.TabIndex = 97;
            this.StbCalcDepartureChoice.Text = "STB Calculates Departure Time";
            this.StbCalcDepartureChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.StbCalcDepartureChoice.UseVisualStyleBackColor = true;
            this.StbCalcDepartureChoice.CheckedChanged += new System.EventHandler(this.StbCalcDepartureChoice_CheckedChanged);
            // 
            // DepartureScheduleGroup
            // 
            this.DepartureScheduleGroup.Controls.Add(this.StbCalcDepartureChoice);
            this.DepartureScheduleGroup.Controls.Add(this.Minutes1);
            this.DepartureScheduleGroup.Controls.Add(this.DepartureTime);
            this.DepartureScheduleGroup.Controls.Add(this.DepartureTimeChoice);
            this.DepartureScheduleGroup.Location = new System.Drawing.Point(234, 12);
            this.DepartureScheduleGroup.Name = "DepartureScheduleGroup";
            this.DepartureScheduleGroup.Size = new System.Drawing.Size(231, 72);
            this.DepartureScheduleGroup.TabIndex = 108;
            this.DepartureScheduleGroup.TabStop = false;
            this.DepartureScheduleGroup.Text = "Departure Schedule";
            // 
            // AirportsControl
            // 
            this.AirportsControl.Controls.Add(this.fpArrivalIcao);
            this.AirportsControl.Controls.Add(this.fpArrivalLabel);
            this.AirportsControl.Controls.Add(this.fpDepartureLabel);
            this.AirportsControl.Controls.Add(this.fpDepartureIcao);
            this.AirportsControl.Controls.Add(this.ArrivalIcao);
            this.AirportsControl.Controls.Add(this.ArrivalIcaoLabel);
            this.AirportsControl.Controls.Add(this.DepartureIcaoLabel);
            this.AirportsControl.Controls.Add(this.DepartureIcao);
            this.AirportsControl.Controls.Add(this.FlightPlannerChoice);
            this.AirportsControl.Controls.Add(this.UserCodeChoice);
            this.AirportsControl.Location = new System.Drawing.Point(501, 12);
            this.AirportsControl.Name = "AirportsControl";
            this.AirportsControl.Size = new System.Drawing.Size(203, 181);
            this.AirportsControl.TabIndex = 108;
            this.AirportsControl.TabStop = false;
            this.AirportsControl.Text = "Airports";
            // 
            // fpArrivalIcao
            // 
            this.fpArrivalIcao.Enabled = false;
            this.fpArrivalIcao.Location = new System.Drawing.Point(123, 65);
            this.fpArrivalIcao.Name = "fpArrivalIcao";
            this.fpArrivalIcao.Size = new System.Drawing.Size(69, 20);
            this.fpArrivalIcao.TabIndex = 117;
            // 
            // fpArrivalLabel
            // 
            this.fpArrivalLabel.AutoSize = true;
            this.fpArrivalLabel.Location = new System.Drawing.Point(53, 68);
            this.fpArrivalLabel.Name = "fpArrivalLabel";
            this.fpArrivalLabel.Size = new System.Drawing.Size(64, 13);
            this.fpArrivalLabel.TabIndex = 116;
            this.fpArrivalLabel.Text = "Arrival ICAO";
            this.fpArrivalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fpDepartureLabel
            // 
            this.fpDepartureLabel.AutoSize = true;
            this.fpDepartureLabel.Location = new System.Drawing.Point(35, 44);
            this.fpDepartureLabel.Name = "fpDepartureLabel";
            this.fpDepartureLabel.Size = new System.Drawing.Size(82, 13);
            this.fpDepartureLabel.TabIndex = 115;
            this.fpDepartureLabel.Text = "Departure ICAO";
            // 
            // fpDepartureIcao
            // 
            this.fpDepartureIcao.Enabled = false;
            this.fpDepartureIcao.Location = new System.Drawing.Point(123, 41);
            this.fpDepartureIcao.Name = "fpDepartureIcao";
            this.fpDepartureIcao.Size = new System.Drawing.Size(69, 20);
            this.fpDepartureIcao.TabIndex = 114;
            // 
            // ArrivalIcao
            // 
            this.ArrivalIcao.Location = new System.Drawing.Point(123, 147);
            this.ArrivalIcao.Name = "ArrivalIcao";
            this.ArrivalIcao.Size = new System.Drawing.Size(69, 20);
            this.ArrivalIcao.TabIndex = 113;
            this.ArrivalIcao.TextChanged += new System.EventHandler(this.ArrivalIcao_TextChanged);
            // 
            // ArrivalIcaoLabel
            // 
            this.ArrivalIcaoLabel.AutoSize = true;
            this.ArrivalIcaoLabel.Location = new System.Drawing.Point(53, 150);
            this.ArrivalIcaoLabel.Name = "ArrivalIcaoLabel";
            this.ArrivalIcaoLabel.Size = new System.Drawing.Size(64, 13);
            this.ArrivalIcaoLabel.TabIndex = 112;
            this.ArrivalIcaoLabel.Text = "Arrival ICAO";
            this.ArrivalIcaoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DepartureIcaoLabel
            // 
            this.DepartureIcaoLabel.AutoSize = true;
            this.DepartureIcaoLabel.Location = new System.Drawing.Point(35, 126);
            this.DepartureIcaoLabel.Name = "DepartureIcaoLabel";
            this.DepartureIcaoLabel.Size = new System.Drawing.Size(82, 13);
            this.DepartureIcaoLabel.TabIndex = 111;
            this.DepartureIcaoLabel.Text = "Departure ICAO";
            // 
            // DepartureIcao
            // 
            this.DepartureIcao.Location = new System.Drawing.Point(123, 123);
            this.DepartureIcao.Name = "DepartureIcao";
            this.DepartureIcao.Size = new System.Drawing.Size(69, 20);
            this.DepartureIcao.TabIndex = 108;
            this.DepartureIcao.TextChanged += new System.EventHandler(this.DepartureIcao_TextChanged);
            // 
            // FlightPlannerChoice
            // 
            this.FlightPlannerChoice.Location = new System.Drawing.Point(6, 19);
            this.FlightPlannerChoice.Name = "FlightPlannerChoice";
            this.FlightPlannerChoice.Size = new System.Drawing.Size(186, 17);
            this.FlightPlannerChoice.TabIndex = 107;
            this.FlightPlannerChoice.Text = "From Simulator Flight Planner";
            this.FlightPlannerChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.FlightPlannerChoice.UseVisualStyleBackColor = true;
            this.FlightPlannerChoice.CheckedChanged += new System.EventHandler(this.FlightPlannerChoice_CheckedChanged);
            // 
            // UserCodeChoice
            // 
            this.UserCodeChoice.Location = new System.Drawing.Point(6, 100);
            this.UserCodeChoice.Name = "UserCodeChoice";
            this.UserCodeChoice.Size = new System.Drawing.Size(116, 17);
            this.UserCodeChoice.TabIndex = 110;
            this.UserCodeChoice.Text = "User Specified";
            this.UserCodeChoice.UseVisualStyleBackColor = true;
            this.UserCodeChoice.CheckedChanged += new System.EventHandler(this.DestinationCodeChoice_CheckedChanged);
            // 
            // UserFlightSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(716, 245);
            this.Controls.Add(this.AirportsControl);
            this.Controls.Add(this.DepartureScheduleGroup);
            this.Controls.Add(this.ArrivalScheduleGroup);
            this.Controls.Add(this.QuitButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.UserRoleGroup);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(732, 283);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(732, 283);
            this.Name = "UserFlightSettings";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "User Flight Configuration";
            this.UserRoleGroup.ResumeLayout(false);
            this.ArrivalScheduleGroup.ResumeLayout(false);
            this.ArrivalScheduleGroup.PerformLayout();
            this.DepartureScheduleGroup.ResumeLayout(false);
            this.DepartureScheduleGroup.PerformLayout();
            this.AirportsControl.ResumeLayout(false);
            this.AirportsControl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox UserRoleGroup;
        private System.Windows.Forms.RadioButton PassengerChoice;
        private System.Windows.Forms.RadioButton MilitaryChoice;
        private System.Windows.Forms.RadioButton GaChoice;
        private System.Windows.Forms.RadioButton CargoChoice;
        private System.Windows.Forms.Button QuitButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Label Minutes1;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox DepartureTime;
        public System.Windows.Forms.TextBox FlightTime;
        private System.Windows.Forms.GroupBox ArrivalScheduleGroup;
        private System.Windows.Forms.RadioButton DepartureTimeChoice;
        private System.Windows.Forms.RadioButton StbCalcDepartureChoice;
        private System.Windows.Forms.RadioButton StbCalcArrivalChoice;
        private System.Windows.Forms.RadioButton FlightTimeChoice;
        private System.Windows.Forms.GroupBox DepartureScheduleGroup;
        private System.Windows.Forms.GroupBox AirportsControl;
        private System.Windows.Forms.RadioButton FlightPlannerChoice;
        public System.Windows.Forms.TextBox DepartureIcao;
        private System.Windows.Forms.RadioButton UserCodeChoice;
        private System.Windows.Forms.Label ArrivalIcaoLabel;
        private System.Windows.Forms.Label DepartureIcaoLabel;
        public System.Windows.Forms.TextBox ArrivalIcao;
        public System.Windows.Forms.TextBox fpArrivalIcao;
        private System.Windows.Forms.Label fpArrivalLabel;
        private System.Windows.Forms.Label fpDepartureLabel;
        public System.Windows.Forms.TextBox fpDepartureIcao;
    }
}
