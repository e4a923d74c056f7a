namespace STB.Board
{
    partial class WizardStatus
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardStatus));
            this.Ut2Label = new System.Windows.Forms.Label();
            this.StbSimPluginLabel = new System.Windows.Forms.Label();
            this.ViewAiLabel = new System.Windows.Forms.Label();
            this.Ut2StateLabel = new System.Windows.Forms.Label();
            this.StbSimPluginStateLabel = new System.Windows.Forms.Label();
            this.ViewAiStateLabel = new System.Windows.Forms.Label();
            this.InstallGroup = new System.Windows.Forms.GroupBox();
            this.AirportDatabaseStateIcon = new System.Windows.Forms.PictureBox();
            this.AirportDatabaseStateLabel = new System.Windows.Forms.Label();
            this.AirportDatabaseLabel = new System.Windows.Forms.Label();
            this.UpgradeIconsStateIcon = new System.Windows.Forms.PictureBox();
            this.ViewAiStateIcon = new System.Windows.Forms.PictureBox();
            this.StbSimPluginStateIcon = new System.Windows.Forms.PictureBox();
            this.Ut2StateIcon = new System.Windows.Forms.PictureBox();
            this.AiPackageStateIcon = new System.Windows.Forms.PictureBox();
            this.RemoteSimConnectionStateIcon = new System.Windows.Forms.PictureBox();
            this.RemoteSimConnectionState = new System.Windows.Forms.Label();
            this.RemoteSimConnectionLabel = new System.Windows.Forms.Label();
            this.UpgradeIconsStateLabel = new System.Windows.Forms.Label();
            this.UpgradeIconsLabel = new System.Windows.Forms.Label();
            this.AiPackageState = new System.Windows.Forms.Label();
            this.AiPackageLabel = new System.Windows.Forms.Label();
            this.RestartSimMsg = new System.Windows.Forms.Label();
            this.RestartSimIcon = new System.Windows.Forms.PictureBox();
            this.FinishedButton = new System.Windows.Forms.Button();
            this.RestartStbIcon = new System.Windows.Forms.PictureBox();
            this.RestartStbText = new System.Windows.Forms.Label();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.InstallGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AirportDatabaseStateIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpgradeIconsStateIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewAiStateIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StbSimPluginStateIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ut2StateIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AiPackageStateIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoteSimConnectionStateIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RestartSimIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RestartStbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // Ut2Label
            // 
            this.Ut2Label.AutoSize = true;
            this.Ut2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Ut2Label.Location = new System.Drawing.Point(144, 97);
            this.Ut2Label.Name = "Ut2Label";
            this.Ut2Label.Size = new System.Drawing.Size(190, 20);
            this.Ut2Label.TabIndex = 1;
            this.Ut2Label.Text = "Ultimate Traffic 2 Support";
            // 
            // StbSimPluginLabel
            // 
            this.StbSimPluginLabel.AutoSize = true;
            this.StbSimPluginLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StbSimPluginLabel.Location = new System.Drawing.Point(144, 128);
            this.StbSimPluginLabel.Name = "StbSimPluginLabel";
            this.StbSimPluginLabel.Size = new System.Drawing.Size(128, 20);
            this.StbSimPluginLabel.TabIndex = 3;
            this.StbSimPluginLabel.Text = "Simulator Plug-in";
            // 
            // ViewAiLabel
            // 
            this.ViewAiLabel.AutoSize = true;
            this.ViewAiLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ViewAiLabel.Location = new System.Drawing.Point(144, 159);
            this.ViewAiLabel.Name = "ViewAiLabel";
            this.ViewAiLabel.Size = new System.Drawing.Size(123, 20);
            this.ViewAiLabel.TabIndex = 4;
            this.ViewAiLabel.Text = "View AI Camera";
            // 
            // Ut2StateLabel
            // 
            this.Ut2StateLabel.AutoSize = true;
            this.Ut2StateLabel.BackColor = System.Drawing.Color.Transparent;
            this.Ut2StateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Ut2StateLabel.ForeColor = System.Drawing.Color.Red;
            this.Ut2StateLabel.Location = new System.Drawing.Point(37, 97);
            this.Ut2StateLabel.Name = "Ut2StateLabel";
            this.Ut2StateLabel.Size = new System.Drawing.Size(48, 20);
            this.Ut2StateLabel.TabIndex = 8;
            this.Ut2StateLabel.Text = "FAIL";
            this.Ut2StateLabel.Visible = false;
            // 
            // StbSimPluginStateLabel
            // 
            this.StbSimPluginStateLabel.AutoSize = true;
            this.StbSimPluginStateLabel.BackColor = System.Drawing.Color.Transparent;
            this.StbSimPluginStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StbSimPluginStateLabel.ForeColor = System.Drawing.Color.Green;
            this.StbSimPluginStateLabel.Location = new System.Drawing.Point(37, 128);
            this.StbSimPluginStateLabel.Name = "StbSimPluginStateLabel";
            this.StbSimPluginStateLabel.Size = new System.Drawing.Size(33, 20);
            this.StbSimPluginStateLabel.TabIndex = 9;
            this.StbSimPluginStateLabel.Text = "OK";
            this.StbSimPluginStateLabel.Visible = false;
            // 
            // ViewAiStateLabel
            // 
            this.ViewAiStateLabel.AutoSize = true;
            this.ViewAiStateLabel.BackColor = System.Drawing.Color.Transparent;
            this.ViewAiStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ViewAiStateLabel.ForeColor = System.Drawing.Color.Green;
            this.ViewAiStateLabel.Location = new System.Drawing.Point(37, 159);
            this.ViewAiStateLabel.Name = "ViewAiStateLabel";
            this.ViewAiStateLabel.Size = new System.Drawing.Size(33, 20);
            this.ViewAiStateLabel.TabIndex = 10;
            this.ViewAiStateLabel.Text = "OK";
            this.ViewAiStateLabel.Visible = false;
            // 
            // InstallGroup
            // 
            this.InstallGroup.Controls.Add(this.AirportDatabaseStateIcon);
            this.InstallGroup.Controls.Add(this.UpgradeIconsStateIcon);
            this.InstallGroup.Controls.Add(this.ViewAiStateIcon);
            this.InstallGroup.Controls.Add(this.AirportDatabaseStateLabel);
            this.InstallGroup.Controls.Add(this.StbSimPluginStateIcon);
            this.InstallGroup.Controls.Add(this.AirportDatabaseLabel);
            this.InstallGroup.Controls.Add(this.Ut2StateIcon);
            this.InstallGroup.Controls.Add(this.AiPackageStateIcon);
            this.InstallGroup.Controls.Add(this.RemoteSimConnectionStateIcon);
            this.InstallGroup.Controls.Add(this.RemoteSimConnectionState);
            this.InstallGroup.Controls.Add(this.RemoteSimConnectionLabel);
            this.InstallGroup.Controls.Add(this.UpgradeIconsStateLabel);
            this.InstallGroup.Controls.Add(this.UpgradeIconsLabel);
            this.InstallGroup.Controls.Add(this.AiPackageState);
            this.InstallGroup.Controls.Add(this.AiPackageLabel);
            this.InstallGroup.Controls.Add(this.Ut2StateLabel);
            this.InstallGroup.Controls.Add(this.Ut2Label);
            this.InstallGroup.Controls.Add(this.ViewAiStateLabel);
            this.InstallGroup.Controls.Add(this.StbSimPluginLabel);
            this.InstallGroup.Controls.Add(this.StbSimPluginStateLabel);
            this.InstallGroup.Controls.Add(this.ViewAiLabel);
            this.InstallGroup.Enabled = false;
            this.InstallGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InstallGroup.Location = new System.Drawing.Point(12, 12);
            this.InstallGroup.Name = "InstallGroup";
            this.InstallGroup.Size = new System.Drawing.Size(516, 259);
            this.InstallGroup.TabIndex = 13;
            this.InstallGroup.TabStop = false;
            this.InstallGroup.Text = "Configuration Status";
            // 
            // AirportDatabaseStateIcon
            // 
            this.AirportDatabaseStateIcon.Location = new System.Drawing.Point(6, 189);
            this.AirportDatabaseStateIcon.Name = "AirportDatabaseStateIcon";
            this.AirportDatabaseStateIcon.Size = new System.Drawing.Size(25, 25);
            this.AirportDatabaseStateIcon.TabIndex = 41;
            this.AirportDatabaseStateIcon.TabStop = false;
            // 
            // AirportDatabaseStateLabel
            // 
            this.AirportDatabaseStateLabel.AutoSize = true;
            this.AirportDatabaseStateLabel.BackColor = System.Drawing.Color.Transparent;
            this.AirportDatabaseStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AirportDatabaseStateLabel.ForeColor = System.Drawing.Color.Green;
            this.AirportDatabaseStateLabel.Location = new System.Drawing.Point(37, 191);
            this.AirportDatabaseStateLabel.Name = "AirportDatabaseStateLabel";
            this.AirportDatabaseStateLabel.Size = new System.Drawing.Size(57, 20);
            this.AirportDatabaseStateLabel.TabIndex = 40;
            this.AirportDatabaseStateLabel.Text = "To Do";
            this.AirportDatabaseStateLabel.Visible = false;
            // 
            // AirportDatabaseLabel
            // 
            this.AirportDatabaseLabel.AutoSize = true;
            this.AirportDatabaseLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AirportDatabaseLabel.Location = new System.Drawing.Point(144, 191);
            this.AirportDatabaseLabel.Name = "AirportDatabaseLabel";
            this.AirportDatabaseLabel.Size = new System.Drawing.Size(217, 20);
            this.AirportDatabaseLabel.TabIndex = 39;
            this.AirportDatabaseLabel.Text = "Airport Database Compilation";
            // 
            // UpgradeIconsStateIcon
            // 
            this.UpgradeIconsStateIcon.Location = new System.Drawing.Point(6, 222);
            this.UpgradeIconsStateIcon.Name = "UpgradeIconsStateIcon";
            this.UpgradeIconsStateIcon.Size = new System.Drawing.Size(25, 25);
            this.UpgradeIconsStateIcon.TabIndex = 38;
            this.UpgradeIconsStateIcon.TabStop = false;
            // 
            // ViewAiStateIcon
            // 
            this.ViewAiStateIcon.Location = new System.Drawing.Point(6, 157);
            this.ViewAiStateIcon.Name = "ViewAiStateIcon";
            this.ViewAiStateIcon.Size = new System.Drawing.Size(25, 25);
            this.ViewAiStateIcon.TabIndex = 37;
            this.ViewAiStateIcon.TabStop = false;
            // 
            // StbSimPluginStateIcon
            // 
            this.StbSimPluginStateIcon.Location = new System.Drawing.Point(6, 126);
            this.StbSimPluginStateIcon.Name = "StbSimPluginStateIcon";
            this.StbSimPluginStateIcon.Size = new System.Drawing.Size(25, 25);
            this.StbSimPluginStateIcon.TabIndex = 36;
            this.StbSimPluginStateIcon.TabStop = false;
            // 
            // Ut2StateIcon
            // 
            this.Ut2StateIcon.Location = new System.Drawing.Point(6, 95);
            this.Ut2StateIcon.Name = "Ut2StateIcon";
            this.Ut2StateIcon.Size = new System.Drawing.Size(25, 25);
            this.Ut2StateIcon.TabIndex = 35;
            this.Ut2StateIcon.TabStop = false;
            // 
            // AiPackageStateIcon
            // 
            this.AiPackageStateIcon.Location = new System.Drawing.Point(6, 64);
            this.AiPackageStateIcon.Name = "AiPackageStateIcon";
            this.AiPackageStateIcon.Size = new System.Drawing.Size(25, 25);
            this.AiPackageStateIcon.TabIndex = 34;
            this.AiPackageStateIcon.TabStop = false;
            // 
            // RemoteSimConnectionStateIcon
            // 
            this.RemoteSimConnectionStateIcon.Location = new System.Drawing.Point(6, 33);
            this.RemoteSimConnectionStateIcon.Name = "RemoteSimConnectionStateIcon";
            this.RemoteSimConnectionStateIcon.Size = new System.Drawing.Size(25, 25);
            this.RemoteSimConnectionStateIcon.TabIndex = 33;
            this.RemoteSimConnectionStateIcon.TabStop = false;
            // 
            // RemoteSimConnectionState
            // 
            this.RemoteSimConnectionState.AutoSize = true;
            this.RemoteSimConnectionState.BackColor = System.Drawing.Color.Transparent;
            this.RemoteSimConnectionState.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoteSimConnectionState.ForeColor = System.Drawing.Color.Red;
            this.RemoteSimConnectionState.Location = new System.Drawing.Point(37, 35);
            this.RemoteSimConnectionState.Name = "RemoteSimConnectionState";
            this.RemoteSimConnectionState.Size = new System.Drawing.Size(101, 20);
            this.RemoteSimConnectionState.TabIndex = 31;
            this.RemoteSimConnectionState.Text = "In Progress";
            this.RemoteSimConnectionState.Visible = false;
            // 
            // RemoteSimConnectionLabel
            // 
            this.RemoteSimConnectionLabel.AutoSize = true;
            this.RemoteSimConnectionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoteSimConnectionLabel.Location = new System.Drawing.Point(144, 35);
            this.RemoteSimConnectionLabel.Name = "RemoteSimConnectionLabel";
            this.RemoteSimConnectionLabel.Size = new System.Drawing.Size(222, 20);
            this.RemoteSimConnectionLabel.TabIndex = 30;
            this.RemoteSimConnectionLabel.Text = "Remote Simulator Connection";
            // 
            // UpgradeIconsStateLabel
            // 
            this.UpgradeIconsStateLabel.AutoSize = true;
            this.UpgradeIconsStateLabel.BackColor = System.Drawing.Color.Transparent;
            this.UpgradeIconsStateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpgradeIconsStateLabel.ForeColor = System.Drawing.Color.Green;
            this.UpgradeIconsStateLabel.Location = new System.Drawing.Point(37, 224);
            this.UpgradeIconsStateLabel.Name = "UpgradeIconsStateLabel";
            this.UpgradeIconsStateLabel.Size = new System.Drawing.Size(57, 20);
            this.UpgradeIconsStateLabel.TabIndex = 14;
            this.UpgradeIconsStateLabel.Text = "To Do";
            this.UpgradeIconsStateLabel.Visible = false;
            // 
            // UpgradeIconsLabel
            // 
            this.UpgradeIconsLabel.AutoSize = true;
            this.UpgradeIconsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpgradeIconsLabel.Location = new System.Drawing.Point(144, 224);
            this.UpgradeIconsLabel.Name = "UpgradeIconsLabel";
            this.UpgradeIconsLabel.Size = new System.Drawing.Size(273, 20);
            this.UpgradeIconsLabel.TabIndex = 13;
            this.UpgradeIconsLabel.Text = "Upgrade Icons and Start Menu group";
            // 
            // AiPackageState
            // 
            this.AiPackageState.AutoSize = true;
            this.AiPackageState.BackColor = System.Drawing.Color.Transparent;
            this.AiPackageState.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AiPackageState.ForeColor = System.Drawing.Color.Green;
            this.AiPackageState.Location = new System.Drawing.Point(37, 66);
            this.AiPackageState.Name = "AiPackageState";
            this.AiPackageState.Size = new System.Drawing.Size(33, 20);
            this.AiPackageState.TabIndex = 12;
            this.AiPackageState.Text = "OK";
            this.AiPackageState.Visible = false;
            // 
            // AiPackageLabel
            // 
            this.AiPackageLabel.AutoSize = true;
            this.AiPackageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AiPackageLabel.Location = new System.Drawing.Point(144, 66);
            this.AiPackageLabel.Name = "AiPackageLabel";
            this.AiPackageLabel.Size = new System.Drawing.Size(190, 20);
            this.AiPackageLabel.TabIndex = 11;
            this.AiPackageLabel.Text = "AI Package Configuration";
            // 
            // RestartSimMsg
            // 
            this.RestartSimMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RestartSimMsg.AutoSize = true;
            this.RestartSimMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RestartSimMsg.Location = new System.Drawing.Point(57, 297);
            this.RestartSimMsg.Name = "RestartSimMsg";
            this.RestartSimMsg.Size = new System.Drawing.Size(93, 20);
            this.RestartSimMsg.TabIndex = 24;
            this.RestartSimMsg.Text = "Restart Sim";
            this.RestartSimMsg.Visible = false;
            // 
            // RestartSimIcon
            // 
            this.RestartSimIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RestartSimIcon.Location = new System.Drawing.Point(12, 288);
            this.RestartSimIcon.Name = "RestartSimIcon";
            this.RestartSimIcon.Size = new System.Drawing.Size(39, 34);
            this.RestartSimIcon.TabIndex = 26;
            this.RestartSimIcon.TabStop = false;
            this.RestartSimIcon.Visible = false;
            // 
            // FinishedButton
            // 
            this.FinishedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.FinishedButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FinishedButton.Location = new System.Drawing.Point(442, 337);
            this.FinishedButton.Name = "FinishedButton";
            this.FinishedButton.Size = new System.Drawing.Size(86, 23);
            this.FinishedButton.TabIndex = 28;
            this.FinishedButton.Text = "Finished";
            this.FinishedButton.UseVisualStyleBackColor = true;
            this.FinishedButton.Click += new System.EventHandler(this.FinishedButton_Click);
            // 
            // RestartStbIcon
            // 
            this.RestartStbIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RestartStbIcon.Location = new System.Drawing.Point(12, 328);
            this.RestartStbIcon.Name = "RestartStbIcon";
            this.RestartStbIcon.Size = new System.Drawing.Size(39, 34);
            this.RestartStbIcon.TabIndex = 32;
            this.RestartStbIcon.TabStop = false;
            this.RestartStbIcon.Visible = false;
            // 
            // RestartStbText
            // 
            this.RestartStbText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RestartStbText.AutoSize = true;
            this.RestartStbText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RestartStbText.Location = new System.Drawing.Point(57, 337);
            this.RestartStbText.Name = "RestartStbText";
            this.RestartStbText.Size = new System.Drawing.Size(241, 20);
            this.RestartStbText.TabIndex = 31;
            this.RestartStbText.Text = "Please restart SuperTrafficBoard";
            this.RestartStbText.Visible = false;
            // 
            // PreviousButton
            // 
            this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviousButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousButton.Location = new System.Drawing.Point(349, 337);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(87, 23);
            this.PreviousButton.TabIndex = 31;
            this.PreviousButton.Text = "Previous";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // WizardStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 375);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.RestartStbIcon);
            this.Controls.Add(this.RestartStbText);
            this.Controls.Add(this.FinishedButton);
            this.Controls.Add(this.RestartSimIcon);
            this.Controls.Add(this.RestartSimMsg);
            this.Controls.Add(this.InstallGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(540, 403);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(540, 403);
            this.Name = "WizardStatus";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB Configuration Wizard";
            this.Activated += new System.EventHandler(this.WizardStatus_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardStatus_FormClosing);
            this.InstallGroup.ResumeLayout(false);
            this.InstallGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AirportDatabaseStateIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpgradeIconsStateIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewAiStateIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StbSimPluginStateIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ut2StateIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AiPackageStateIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoteSimConnectionStateIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RestartSimIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RestartStbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label Ut2Label;
        private System.Windows.Forms.Label StbSimPluginLabel;
        private System.Windows.Forms.Label ViewAiLabel;
        private System.Windows.Forms.Label Ut2StateLabel;
        private System.Windows.Forms.Label StbSimPluginStateLabel;
        private System.Windows.Forms.Label ViewAiStateLabel;
        private System.Windows.Forms.GroupBox InstallGroup;
        private System.Windows.Forms.Label RestartSimMsg;
        private System.Windows.Forms.Label AiPackageState;
        private System.Windows.Forms.Label AiPackageLabel;
        private System.Windows.Forms.PictureBox RestartSimIcon;
        private System.Windows.Forms.Label UpgradeIconsStateLabel;
        private System.Windows.Forms.Label UpgradeIconsLabel;
        private System.Windows.Forms.Button FinishedButton;
        private System.Windows.Forms.PictureBox RestartStbIcon;
        private System.Windows.Forms.Label RestartStbText;
        private System.Windows.Forms.Button PreviousButton;
        private System.Windows.Forms.Label RemoteSimConnectionState;
        private System.Windows.Forms.Label RemoteSimConnectionLabel;
        private System.Windows.Forms.PictureBox RemoteSimConnectionStateIcon;
        private System.Windows.Forms.PictureBox AiPackageStateIcon;
        private System.Windows.Forms.PictureBox Ut2StateIcon;
        private System.Windows.Forms.PictureBox UpgradeIconsStateIcon;
        private System.Windows.Forms.PictureBox ViewAiStateIcon;
        private System.Windows.Forms.PictureBox StbSimPluginStateIcon;
        private System.Windows.Forms.PictureBox AirportDatabaseStateIcon;
        private System.Windows.Forms.Label AirportDatabaseStateLabel;
        private System.Windows.Forms.Label AirportDatabaseLabel;

    }
}
