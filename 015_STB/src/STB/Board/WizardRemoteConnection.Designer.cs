namespace STB.Board
{
    partial class WizardRemoteConnection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardRemoteConnection));
            this.NextButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.Title = new System.Windows.Forms.Label();
            this.SimComputerNameCtrl = new System.Windows.Forms.TextBox();
            this.ComputerNameLabel = new System.Windows.Forms.Label();
            this.Prerequisite = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.ComputerNameHelpIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ComputerNameHelpIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextButton.Location = new System.Drawing.Point(536, 187);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(86, 23);
            this.NextButton.TabIndex = 5;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // PreviousButton
            // 
            this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviousButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousButton.Location = new System.Drawing.Point(443, 187);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(87, 23);
            this.PreviousButton.TabIndex = 7;
            this.PreviousButton.Text = "Previous";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // Title
            // 
            this.Title.AutoSize = true;
            this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.Location = new System.Drawing.Point(12, 19);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(344, 20);
            this.Title.TabIndex = 8;
            this.Title.Text = "Configuring STB for connection to {0} running on another computer:";
            // 
            // SimComputerNameCtrl
            // 
            this.SimComputerNameCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SimComputerNameCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimComputerNameCtrl.Location = new System.Drawing.Point(288, 134);
            this.SimComputerNameCtrl.Name = "SimComputerNameCtrl";
            this.SimComputerNameCtrl.Size = new System.Drawing.Size(300, 26);
            this.SimComputerNameCtrl.TabIndex = 9;
            this.SimComputerNameCtrl.TextChanged += new System.EventHandler(this.SimComputerNameCtrl_TextChanged);
            // 
            // ComputerNameLabel
            // 
            this.ComputerNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ComputerNameLabel.AutoSize = true;
            this.ComputerNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComputerNameLabel.Location = new System.Drawing.Point(12, 137);
            this.ComputerNameLabel.Name = "ComputerNameLabel";
            this.ComputerNameLabel.Size = new System.Drawing.Size(248, 20);
            this.ComputerNameLabel.TabIndex = 10;
            this.ComputerNameLabel.Text = "{0} Computer Name or IP Address";
            // 
            // Prerequisite
            // 
            this.Prerequisite.AutoSize = true;
            this.Prerequisite.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Prerequisite.Location = new System.Drawing.Point(12, 49);
            this.Prerequisite.Name = "Prerequisite";
            this.Prerequisite.Size = new System.Drawing.Size(482, 20);
            this.Prerequisite.TabIndex = 12;
            this.Prerequisite.Text = "Before continuing, please ensure you have installed STB-DS on the {0} Computer.";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new System.Drawing.Point(12, 78);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(228, 20);
            this.linkLabel1.TabIndex = 13;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Click here for more information,";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // ComputerNameHelpIcon
            // 
            this.ComputerNameHelpIcon.Image = ((System.Drawing.Image)(resources.GetObject("ComputerNameHelpIcon.Image")));
            this.ComputerNameHelpIcon.Location = new System.Drawing.Point(595, 134);
            this.ComputerNameHelpIcon.Name = "ComputerNameHelpIcon";
            this.ComputerNameHelpIcon.Size = new System.Drawing.Size(27, 25);
            this.ComputerNameHelpIcon.TabIndex = 14;
            this.ComputerNameHelpIcon.TabStop = false;
            this.ComputerNameHelpIcon.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // WizardRemoteConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 221);
            this.Controls.Add(this.ComputerNameHelpIcon);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.Prerequisite);
            this.Controls.Add(this.ComputerNameLabel);
            this.Controls.Add(this.SimComputerNameCtrl);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.NextButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(650, 260);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 260);
            this.Name = "WizardRemoteConnection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB Configuration Wizard, Step 2 of ";
            ((System.ComponentModel.ISupportInitialize)(this.ComputerNameHelpIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.Button PreviousButton;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.TextBox SimComputerNameCtrl;
        private System.Windows.Forms.Label ComputerNameLabel;
        private System.Windows.Forms.Label Prerequisite;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.PictureBox ComputerNameHelpIcon;
    }
}
