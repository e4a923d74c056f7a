namespace STB.Board
{
    partial class WizardModeSelector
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardModeSelector));
            this.label1 = new System.Windows.Forms.Label();
            this.LocalSimButton = new System.Windows.Forms.RadioButton();
            this.RemoteSimButton = new System.Windows.Forms.RadioButton();
            this.NextButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(306, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Are you configuring SuperTrafficBoard for:";
            // 
            // LocalSimButton
            // 
            this.LocalSimButton.AutoSize = true;
            this.LocalSimButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LocalSimButton.Location = new System.Drawing.Point(12, 42);
            this.LocalSimButton.Name = "LocalSimButton";
            this.LocalSimButton.Size = new System.Drawing.Size(177, 24);
            this.LocalSimButton.TabIndex = 1;
            this.LocalSimButton.TabStop = true;
            this.LocalSimButton.Text = "{0} on this computer?";
            this.LocalSimButton.UseVisualStyleBackColor = true;
            // 
            // RemoteSimButton
            // 
            this.RemoteSimButton.AutoSize = true;
            this.RemoteSimButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoteSimButton.Location = new System.Drawing.Point(12, 72);
            this.RemoteSimButton.Name = "RemoteSimButton";
            this.RemoteSimButton.Size = new System.Drawing.Size(207, 24);
            this.RemoteSimButton.TabIndex = 2;
            this.RemoteSimButton.TabStop = true;
            this.RemoteSimButton.Text = "{0} on another computer?";
            this.RemoteSimButton.UseVisualStyleBackColor = true;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextButton.Location = new System.Drawing.Point(497, 115);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(75, 23);
            this.NextButton.TabIndex = 3;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // WizardModeSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 149);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.RemoteSimButton);
            this.Controls.Add(this.LocalSimButton);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 188);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 188);
            this.Name = "WizardModeSelector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB Configuration Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardModeSelector_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton LocalSimButton;
        private System.Windows.Forms.RadioButton RemoteSimButton;
        private System.Windows.Forms.Button NextButton;

      
    }
}
