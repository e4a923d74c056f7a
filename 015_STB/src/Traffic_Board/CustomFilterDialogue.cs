/*
 * Shows a fixed-size dialog where the user picks extra traffic-board filters, seeded from a
 * CustomFilterProperties object passed to the constructor. Each wired checkbox handler sets one
 * shared _hasChanged flag. OK closes the dialog with that flag intact, while Cancel clears it
 * first. After closing, the caller can check HasChanged and then read the choices through
 * GetSameATCFilter, GetFlightTypeFilter and GetFlightTypeChoices. The four flight-type boxes are
 * enabled only while the flight category box is checked.
 */
namespace Traffic_Board
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using STB.SharedComponents;

    /// <summary>
    /// dialog for choosing the custom filters
    /// </summary>
    public class CustomFilterDialogue : Form
    {
        #region Member Variables - Private
        /// <summary>
        /// has anything changed on the custom filter dlg since opened
        /// </summary>
        private bool _hasChanged;

        /// <summary>
        /// designer components
        /// </summary>
        private IContainer components;

        private Button okButton;
        private RichTextBox Title;
        public CheckBox SameATCControl;
        public CheckBox FlightCategoryControl;
        private Button MyCancelButton;
        public CheckBox PassengerFilter;
        public CheckBox CargoFilter;
        public CheckBox MilitaryFilter;
        public CheckBox GAFilter;

        /// <summary>
        /// holds the tool tips for the dialog
        /// </summary>
        private ToolTip _toolTips = new ToolTip();
        #endregion

        /// <summary>
        /// Traffic Dialogue Constructor
        /// </summary>
        /// <param name="properties">the current custom filter properties</param>
        public CustomFilterDialogue(CustomFilterProperties properties)
        {
            // The controls must exist before the text, tooltips and checked states below can be
            // set on them.
            InitializeComponent();

            // Replaces the designer's fixed English text with the localized strings.
            LoadNlsText();

            CreateToolTips();

            // Setting Checked here fires the wired CheckedChanged handlers, which set _hasChanged,
            // so the flag is cleared again at the end of the constructor.
            this.SameATCControl.Checked = properties.GetSameATCEnabled();

            this.FlightCategoryControl.Checked = properties.GetFlightTypeEnabled();

            CustomFilterProperties.FlightTypeStates flightStates = properties.GetFlightTypes();

            // Boxes start unchecked from the designer, so only true states need applying, and a
            // false state leaves its box unchecked.
            if (flightStates.isPaxEnabled == true)
            {
                this.PassengerFilter.Checked = true;
            }

            if (flightStates.isCargoEnabled == true)
            {
                this.CargoFilter.Checked = true;
            }

            if (flightStates.isMilitaryEnabled == true)
            {
                this.MilitaryFilter.Checked = true;
            }

            if (flightStates.isGaEnabled == true)
            {
                this.GAFilter.Checked = true;
            }

            // Needed even when the category box stays unchecked: setting Checked to its existing
            // false value raises no event, and without this call the four type boxes would stay
            // enabled.
            SetFlightTypeChoiceEnabled(this.FlightCategoryControl.Checked);
            
            // Cancels the change marks set by loading the initial state, so only user edits count.
            this._hasChanged = false;
        }

        /// <summary>
        /// When the okButton is pressed the dialog closes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Leaves _hasChanged as it is, so the caller sees any edits made before OK.
            this.Close();
        }

        /// <summary>
        /// did anything change before the user presses the cancel or ok buttons
        /// </summary>
        /// <returns>the status flag indicating a change</returns>
        public bool HasChanged()
        {
            // Stays true once any wired box has been toggled, even if it was toggled back to its
            // starting state.
            return this._hasChanged;
        }

        private void SameATCControl_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        /// <summary>
        /// the same air traffic controller filter
        /// </summary>
        /// <returns>true if the same air traffic controller checkbox is checked</returns>
        public bool GetSameATCFilter()
        {
            return this.SameATCControl.Checked;
        }

        /// <summary>
        /// the flight type filter
        /// </summary>
        /// <returns>true if the flight type filter checkbox is checked</returns>
        public bool GetFlightTypeFilter()
        {
            return this.FlightCategoryControl.Checked;
        }

        /// <summary>
        /// the states of the flight type checkboxes
        /// </summary>
        public void GetFlightTypeChoices(ref CustomFilterProperties.FlightTypeStates states)
        {
            // Reads the boxes whether or not they are enabled, so the stored types come back even
            // when the flight category filter is off.
            states.isPaxEnabled = this.PassengerFilter.Checked;
            states.isCargoEnabled = this.CargoFilter.Checked;
            states.isMilitaryEnabled = this.MilitaryFilter.Checked;
            states.isGaEnabled = this.GAFilter.Checked;
        }

        /// <summary>
        /// This method sets the enabled state of all the
        /// flight type checkboxes for PAX, Cargo, Military and General
        /// </summary>
        /// <param name="enabledState">the checked state of the flight type filter</param>
        private void SetFlightTypeChoiceEnabled(bool enabledState)
        {
            // Disabling a box keeps its checked state, so the choices survive switching the
            // category filter off and on.
            this.PassengerFilter.Enabled = enabledState;
            this.CargoFilter.Enabled = enabledState;
            this.MilitaryFilter.Enabled = enabledState;
            this.GAFilter.Enabled = enabledState;
        }

        /// <summary>
        /// gets the state of the flight category checkbox 
        /// as well as sets the enabled state of pax, cargo, military
        /// and ga filtering to match
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FlightCategoryControl_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the change and then greys out or enables the four type boxes to match the new
            // category state.
            this._hasChanged = true;

            SetFlightTypeChoiceEnabled(this.FlightCategoryControl.Checked);
        }

        #region State Muntate records of checkboxes
        private void PassengerFlightButton_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        private void CargoFlightsButton_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        private void MilitaryFlightsButton_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        private void GAFlightsButton_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        private void VIPFlightsControl_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }
        #endregion

        /// <summary>
        /// After pressing the cancel button 
        /// the changes are discarded and the dialog closes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Clearing the flag tells the caller to ignore whatever was toggled, since the
            // controls themselves are not reset.
            this._hasChanged = false;

            this.Close();
        }

        /// <summary>
        /// gets the NLS text for the 
        /// custom filters dialog box
        /// </summary>
        private void LoadNlsText()
        {
            // The window caption and the read-only title box use separate string keys.
            this.Text = Language.GetNLSText(Language.STRING_KEYS.TRAFFIC_BOARD_CUSTOM_FILTERS_DLG_TITLE);
            this.Title.Text = Language.GetNLSText(Language.STRING_KEYS.TRAFFIC_BOARD_CUSTOM_FILTERS_DLG_LABEL);
            this.SameATCControl.Text = Language.GetNLSText(Language.STRING_KEYS.SAME_ATC_LABEL);
            this.FlightCategoryControl.Text = Language.GetNLSText(Language.STRING_KEYS.FLIGHT_CATEGORY_LABEL);

            this.PassengerFilter.Text = Language.GetNLSText(Language.STRING_KEYS.PASSENGER);
            this.CargoFilter.Text = Language.GetNLSText(Language.STRING_KEYS.CARGO);
            this.MilitaryFilter.Text = Language.GetNLSText(Language.STRING_KEYS.MILITARY);
            this.GAFilter.Text = Language.GetNLSText(Language.STRING_KEYS.GA);
        }

        /// <summary>
        /// Create the custom filters dlg's tooltips
        /// </summary>
        private void CreateToolTips()
        {
            // Only the two top-level filters get tooltips.
            this._toolTips.SetToolTip(this.SameATCControl, Language.GetNLSText(Language.STRING_KEYS.SELECT_SAME_ATC_FILTER));

            this._toolTips.SetToolTip(this.FlightCategoryControl, Language.GetNLSText(Language.STRING_KEYS.SELECT_FLIGHT_CATEGORY));

            // AutomaticDelay is in milliseconds and also sets the tooltip's related show and hide
            // delays.
            this._toolTips.AutomaticDelay = 750;
        }

        private void Passenger_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        private void CargoFilter_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        private void MilitaryFilter_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        private void GAFilter_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, and only when it has
            // been created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The base form disposes its child controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds and places the controls inside SuspendLayout/ResumeLayout and wires each one's
        /// event handlers. The designer text it sets is overwritten later by LoadNlsText. Minimum
        /// and maximum size are both 501 by 359, which together with the hidden size grip and
        /// disabled maximize and minimize boxes keeps the dialog at one size.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomFilterDialogue));
            this.SameATCControl = new CheckBox();
            this.FlightCategoryControl = new CheckBox();
            this.okButton = new Button();
            this.Title = new RichTextBox();
            this.MyCancelButton = new Button();
            this.PassengerFilter = new CheckBox();
            this.CargoFilter = new CheckBox();
            this.MilitaryFilter = new CheckBox();
            this.GAFilter = new CheckBox();
            this.SuspendLayout();
            // 
            // SameATCControl
            // 
            this.SameATCControl.AutoSize = true;
            this.SameATCControl.Location = new Point(16, 81);
            this.SameATCControl.Margin = new Padding(4, 4, 4, 4);
            this.SameATCControl.Name = "SameATCControl";
            this.SameATCControl.Size = new Size(390, 21);
            this.SameATCControl.TabIndex = 0;
            this.SameATCControl.Text = "Same Air Traffic Controller as User Aircraft or Selected AI";
            this.SameATCControl.UseVisualStyleBackColor = true;
            this.SameATCControl.CheckedChanged += new EventHandler(this.SameATCControl_CheckedChanged);
            // 
            // FlightCategoryControl
            // 
            this.FlightCategoryControl.AutoSize = true;
            this.FlightCategoryControl.Location = new Point(16, 110);
            this.FlightCategoryControl.Margin = new Padding(4, 4, 4, 4);
            this.FlightCategoryControl.Name = "FlightCategoryControl";
            this.FlightCategoryControl.Size = new Size(125, 21);
            this.FlightCategoryControl.TabIndex = 1;
            this.FlightCategoryControl.Text = "Flight Category";
            this.FlightCategoryControl.UseVisualStyleBackColor = true;
            this.FlightCategoryControl.CheckedChanged += new EventHandler(this.FlightCategoryControl_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.Location = new Point(262, 273);
            this.okButton.Margin = new Padding(4, 4, 4, 4);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(100, 28);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // Title
            // 
            this.Title.Location = new Point(16, 15);
            this.Title.Margin = new Padding(4, 4, 4, 4);
            this.Title.Name = "Title";
            this.Title.ReadOnly = true;
            this.Title.Size = new Size(452, 42);
            this.Title.TabIndex = 7;
            this.Title.Text = "Select filters in addition to your choice of airport and arrivals, departures or all flights.";
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.Location = new Point(370, 273);
            this.MyCancelButton.Margin = new Padding(4, 4, 4, 4);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new Size(100, 28);
            this.MyCancelButton.TabIndex = 9;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new EventHandler(this.CancelButton_Click);
            // 
            // PassengerFilter
            // 
            this.PassengerFilter.AutoSize = true;
            this.PassengerFilter.Location = new Point(49, 138);
            this.PassengerFilter.Margin = new Padding(4, 4, 4, 4);
            this.PassengerFilter.Name = "PassengerFilter";
            this.PassengerFilter.Size = new Size(143, 21);
            this.PassengerFilter.TabIndex = 10;
            this.PassengerFilter.Text = "Passenger Flights";
            this.PassengerFilter.UseVisualStyleBackColor = true;
            this.PassengerFilter.CheckedChanged += new EventHandler(this.Passenger_CheckedChanged);
            // 
            // CargoFilter
            // 
            this.CargoFilter.AutoSize = true;
            this.CargoFilter.Location = new Point(49, 166);
            this.CargoFilter.Margin = new Padding(4, 4, 4, 4);
            this.CargoFilter.Name = "CargoFilter";
            this.CargoFilter.Size = new Size(68, 21);
            this.CargoFilter.TabIndex = 11;
            this.CargoFilter.Text = "Cargo";
            this.CargoFilter.UseVisualStyleBackColor = true;
            this.CargoFilter.CheckedChanged += new EventHandler(this.CargoFilter_CheckedChanged);
            // 
            // MilitaryFilter
            // 
            this.MilitaryFilter.AutoSize = true;
            this.MilitaryFilter.Location = new Point(49, 194);
            this.MilitaryFilter.Margin = new Padding(4, 4, 4, 4);
            this.MilitaryFilter.Name = "MilitaryFilter";
            this.MilitaryFilter.Size = new Size(74, 21);
            this.MilitaryFilter.TabIndex = 12;
            this.MilitaryFilter.Text = "Military";
            this.MilitaryFilter.UseVisualStyleBackColor = true;
            this.MilitaryFilter.CheckedChanged += new EventHandler(this.MilitaryFilter_CheckedChanged);
            // 
            // GAFilter
            // 
            this.GAFilter.AutoSize = true;
            this.GAFilter.Location = new Point(49, 222);
            this.GAFilter.Margin = new Padding(4, 4, 4, 4);
            this.GAFilter.Name = "GAFilter";
            this.GAFilter.Size = new Size(135, 21);
            this.GAFilter.TabIndex = 13;
            this.GAFilter.Text = "General Aviation";
            this.GAFilter.UseVisualStyleBackColor = true;
            this.GAFilter.CheckedChanged += new EventHandler(this.GAFilter_CheckedChanged);
            // 
            // CustomFilterDialogue
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(483, 314);
            this.Controls.Add(this.GAFilter);
            this.Controls.Add(this.MilitaryFilter);
            this.Controls.Add(this.CargoFilter);
            this.Controls.Add(this.PassengerFilter);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.FlightCategoryControl);
            this.Controls.Add(this.SameATCControl);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(501, 359);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(501, 359);
            this.Name = "CustomFilterDialogue";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Select Additonal Filters";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
