/*
 * Shows a modal-style form that edits a user's custom flight filters: the constructor copies a
 * CustomFilterProperties into the checkboxes, every checkbox change sets a shared _hasChanged
 * flag, and the caller reads the result through HasChanged and the Get methods after the form
 * closes. The four flight-type boxes are enabled only while the flight-category box is checked.
 * Cancel clears the flag but leaves the boxes as edited.
 */
using System.Windows.Forms;
using System;

using STB.Messages;

namespace STB.Board
{
    public partial class CustomFilterDialogue : Form
    {
        /// <summary>
        /// True once the user has toggled any wired checkbox since construction; cleared again by
        /// Cancel.
        /// </summary>
        private bool _hasChanged;
        private ToolTip _toolTips = new ToolTip();

        public CustomFilterDialogue(CustomFilterProperties properties)
        {
            // Localized text is loaded after the designer setup so that it replaces the designer's
            // default captions.
            InitializeComponent();

            LoadNlsText();

            CreateToolTips();

            // Update the screen using the user's properties
            SameATCControl.Checked = properties.GetSameATCEnabled();
            // Setting Checked here fires the CheckedChanged handlers, which set _hasChanged; the
            // flag is cleared at the end of the constructor for that reason.
            FlightCategoryControl.Checked = properties.GetFlightTypeEnabled();

            CustomFilterProperties.FlightTypeStates myStates = properties.GetFlightTypes();

            // Boxes start unchecked, so only true states need assigning; assigning true fires the
            // change event.
            if (myStates.isPaxEnabled)
                PassengerFilter.Checked = true;

            if (myStates.isCargoEnabled)
                CargoFilter.Checked = true;

            if (myStates.isMilitaryEnabled)
                MilitaryFilter.Checked = true;

            if (myStates.isGaEnabled)
                GAFilter.Checked = true;

            // Needed for the unchecked case: if the category stays false no CheckedChanged event
            // fires, so the four type boxes would otherwise stay enabled.
            SetFlightTypeChoiceEnabled( FlightCategoryControl.Checked );


            _hasChanged = false;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Closing keeps _hasChanged as it is, so the caller sees any edits as a change.
            Close();
        }

        /// <summary>
        /// Callers should check this before reading the filters, because Cancel does not restore
        /// the checkbox states and the getters would still return the edited values.
        /// </summary>
        public bool HasChanged()
        {
            return this._hasChanged;
        }

        private void SameATCControl_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
        }

        public bool GetSameATCFilter()
        {
            return this.SameATCControl.Checked;
        }

        public bool GetFlightTypeFilter()
        {
            return this.FlightCategoryControl.Checked;
        }

        /// <summary>
        /// Writes all four type states into the caller's variable, even when the category box is
        /// unchecked and the type boxes are disabled.
        /// </summary>
        public void GetFlightTypeChoices(ref CustomFilterProperties.FlightTypeStates states )
        {
            states.isPaxEnabled = this.PassengerFilter.Checked;
            states.isCargoEnabled = this.CargoFilter.Checked;
            states.isMilitaryEnabled = this.MilitaryFilter.Checked;
            states.isGaEnabled = this.GAFilter.Checked;
        }

        private void SetFlightTypeChoiceEnabled( bool enabledState )
        {
            PassengerFilter.Enabled = enabledState;
            CargoFilter.Enabled = enabledState;
            MilitaryFilter.Enabled = enabledState;
            GAFilter.Enabled = enabledState;
        }

        private void FlightCategoryControl_CheckedChanged(object sender, EventArgs e)
        {
            this._hasChanged = true;
            // Keeps the type boxes' enabled state in step with the category box on every toggle.
            SetFlightTypeChoiceEnabled( FlightCategoryControl.Checked );
        }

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

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Marks the dialog as unchanged so the caller discards the edits.
            this._hasChanged = false;
            Close();
        }
        private void LoadNlsText()
        {
            Text = Language.GetNLSText(Language.STRING_KEYS.CF_WINDOW_TITLE);

            this.Title.Text = Language.GetNLSText(Language.STRING_KEYS.CF_TITLE);
            this.SameATCControl.Text = Language.GetNLSText(Language.STRING_KEYS.CF_SAME_ATC_CONTROL);
            this.FlightCategoryControl.Text = Language.GetNLSText(Language.STRING_KEYS.CF_FLIGHT_CATEGORY);
            this.PassengerFilter.Text = Language.GetNLSText(Language.STRING_KEYS.FLIGHT_TYPE_PASSENGER);
            this.CargoFilter.Text = Language.GetNLSText(Language.STRING_KEYS.FLIGHT_TYPE_CARGO);
            this.MilitaryFilter.Text = Language.GetNLSText(Language.STRING_KEYS.FLIGHT_TYPE_MILITARY);
            this.GAFilter.Text = Language.GetNLSText(Language.STRING_KEYS.FLIGHT_TYPE_GENERAL);

        }

        private void CreateToolTips()
        {
            _toolTips.SetToolTip(this.SameATCControl, Language.GetNLSText(Language.STRING_KEYS.TT_SAME_ATC_CONTROL));
            _toolTips.SetToolTip(this.FlightCategoryControl, Language.GetNLSText(Language.STRING_KEYS.TT_FLIGHT_CATEGORY_CONTROL));
            // The value is in milliseconds; ToolTip derives its initial, reshow and auto-pop
            // delays from it.
            _toolTips.AutomaticDelay = 750;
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


    }
}
