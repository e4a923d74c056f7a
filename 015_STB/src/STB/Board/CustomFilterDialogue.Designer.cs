namespace STB.Board
{
    partial class CustomFilterDialogue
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFilterDialogue));
            this.SameATCControl = new System.Windows.Forms.CheckBox();
            this.FlightCategoryControl = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.Title = new System.Windows.Forms.RichTextBox();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.PassengerFilter = new System.Windows.Forms.CheckBox();
            this.CargoFilter = new System.Windows.Forms.CheckBox();
            this.MilitaryFilter = new System.Windows.Forms.CheckBox();
            this.GAFilter = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // SameATCControl
            // 
            this.SameATCControl.AutoSize = true;
            this.SameATCControl.Location = new System.Drawing.Point(16, 81);
            this.SameATCControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.SameATCControl.Name = "SameATCControl";
            this.SameATCControl.Size = new System.Drawing.Size(390, 21);
            this.SameATCControl.TabIndex = 0;
            this.SameATCControl.Text = "Same Air Traffic Controller as User Aircraft or Selected AI";
            this.SameATCControl.UseVisualStyleBackColor = true;
            this.SameATCControl.CheckedChanged += new System.EventHandler(this.SameATCControl_CheckedChanged);
            // 
            // FlightCategoryControl
            // 
            this.FlightCategoryControl.AutoSize = true;
            this.FlightCategoryControl.Location = new System.Drawing.Point(16, 110);
            this.FlightCategoryControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.FlightCategoryControl.Name = "FlightCategoryControl";
            this.FlightCategoryControl.Size = new System.Drawing.Size(125, 21);
            this.FlightCategoryControl.TabIndex = 1;
            this.FlightCategoryControl.Text = "Flight Category";
            this.FlightCategoryControl.UseVisualStyleBackColor = true;
            this.FlightCategoryControl.CheckedChanged += new System.EventHandler(this.FlightCategoryControl_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(262, 273);
            this.okButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(100, 28);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // Title
            // 
            this.Title.Location = new System.Drawing.Point(16, 15);
            this.Title.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Title.Name = "Title";
            this.Title.ReadOnly = true;
            this.Title.Size = new System.Drawing.Size(452, 42);
            this.Title.TabIndex = 7;
            this.Title.Text = "Select filters in addition to your choice of airport and arrivals, departures or all flights.";
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.Location = new System.Drawing.Point(370, 273);
            this.MyCancelButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(100, 28);
            this.MyCancelButton.TabIndex = 9;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // PassengerFilter
            // 
            this.PassengerFilter.AutoSize = true;
            this.PassengerFilter.Location = new System.Drawing.Point(49, 138);
            this.PassengerFilter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.PassengerFilter.Name = "PassengerFilter";
            this.PassengerFilter.Size = new System.Drawing.Size(143, 21);
            this.PassengerFilter.TabIndex = 10;
            this.PassengerFilter.Text = "Passenger Flights";
            this.PassengerFilter.UseVisualStyleBackColor = true;
            this.PassengerFilter.CheckedChanged += new System.EventHandler(this.Passenger_CheckedChanged);
            // 
            // CargoFilter
            // 
            this.CargoFilter.AutoSize = true;
            this.CargoFilter.Location = new System.Drawing.Point(49, 166);
            this.CargoFilter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CargoFilter.Name = "CargoFilter";
            this.CargoFilter.Size = new System.Drawing.Size(68, 21);
            this.CargoFilter.TabIndex = 11;
            this.CargoFilter.Text = "Cargo";
            this.CargoFilter.UseVisualStyleBackColor = true;
            this.CargoFilter.CheckedChanged += new System.EventHandler(this.CargoFilter_CheckedChanged);
            // 
            // MilitaryFilter
            // 
            this.MilitaryFilter.AutoSize = true;
            this.MilitaryFilter.Location = new System.Drawing.Point(49, 194);
            this.MilitaryFilter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MilitaryFilter.Name = "MilitaryFilter";
            this.MilitaryFilter.Size = new System.Drawing.Size(74, 21);
            this.MilitaryFilter.TabIndex = 12;
            this.MilitaryFilter.Text = "Military";
            this.MilitaryFilter.UseVisualStyleBackColor = true;
            this.MilitaryFilter.CheckedChanged += new System.EventHandler(this.MilitaryFilter_CheckedChanged);
            // 
            // GAFilter
            // 
            this.GAFilter.AutoSize = true;
            this.GAFilter.Location = new System.Drawing.Point(49, 222);
            this.GAFilter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.GAFilter.Name = "GAFilter";
            this.GAFilter.Size = new System.Drawing.Size(135, 21);
            this.GAFilter.TabIndex = 13;
            this.GAFilter.Text = "General Aviation";
            this.GAFilter.UseVisualStyleBackColor = true;
            this.GAFilter.CheckedChanged += new System.EventHandler(this.GAFilter_CheckedChanged);
            // 
            // CustomFilterDialogue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 314);
            this.Controls.Add(this.GAFilter);
            this.Controls.Add(this.MilitaryFilter);
            this.Controls.Add(this.CargoFilter);
            this.Controls.Add(this.PassengerFilter);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.FlightCategoryControl);
            this.Controls.Add(this.SameATCControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(501, 359);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(501, 359);
            this.Name = "CustomFilterDialogue";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Select Additonal Filters";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.RichTextBox Title;
        public System.Windows.Forms.CheckBox SameATCControl;
        public System.Windows.Forms.CheckBox FlightCategoryControl;
        private System.Windows.Forms.Button MyCancelButton;
        public System.Windows.Forms.CheckBox PassengerFilter;
        public System.Windows.Forms.CheckBox CargoFilter;
        public System.Windows.Forms.CheckBox MilitaryFilter;
        public System.Windows.Forms.CheckBox GAFilter;
    }
}
