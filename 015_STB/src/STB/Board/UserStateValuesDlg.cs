/*
 * Shows the user aircraft's current conditions as read-only checkboxes, its overall state and its
 * departure and arrival remarks, and lets the user choose a state override from a combo box.
 * Outside code fills the boxes, text and labels through the public setters. Choosing an override
 * runs the traffic board's state interpretation on a clone of the flight's internal data, shows
 * the remarks it would give, and paints the conditions that state needs in yellow. OK runs the
 * same interpretation on the flight's own internal data with its final flag set to true, then
 * closes. Cancel only closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Utilities = STB.Utilities;

namespace STB.Board
{
    public partial class UserStateValuesDlg : Form
    {
        #region Variables
        /// <summary>
        /// Traffic board that interprets a chosen state for the user flight and translates
        /// normalised states into remark text.
        /// </summary>
        private TrafficBoard _tb;
        /// <summary>
        /// Board row of the user flight; may be null, and then both the preview and OK skip all
        /// override work.
        /// </summary>
        private System.Data.DataRow _userFlight;
        private UserAircraft _userAircraft;

        /// <summary>
        /// Internal data read from column 33 of the user flight row. It stays null when there is no
        /// flight, which is safe only because every use is guarded by the null check on the row.
        /// </summary>
        private FSObjects.Flights.InternalData _intData = null;

        /// <summary>
        /// First combo item, meaning no override. HasStateChanged compares the lowercased selection
        /// against it and returns null on a match.
        /// </summary>
        private const string DEFAULT_VALUE = "Do Not Override";

        private ToolTip _tips = new ToolTip();
        #endregion

        /// <summary>
        /// The assignments below must come before the combo box selection is set. Setting
        /// SelectedItem raises SelectedIndexChanged, wired in InitializeComponent, so OverrideState
        /// and UpdateColours run inside the constructor and read _userFlight and _userAircraft.
        /// </summary>
        public UserStateValuesDlg(TrafficBoard tb, System.Data.DataRow userFlight, UserAircraft userAircraft)
        {
            InitializeComponent();
            // Runs after InitializeComponent because the tooltips are attached to the controls it
            // creates.
            CreateToolTips();
            
            _tb = tb;
            _userFlight = userFlight;
            _userAircraft = userAircraft;

            if (_userFlight != null)
                _intData = (FSObjects.Flights.InternalData)_userFlight[33];

            // Items are title-cased with the current culture for display, e.g. "push back 1" shows
            // as "Push Back 1". HasStateChanged lowercases the selection again before it is passed
            // on as a state name.
            System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.TextInfo ti = ci.TextInfo;

            stateOverride.Items.Add(DEFAULT_VALUE);
            stateOverride.SelectedItem = DEFAULT_VALUE;
            stateOverride.Items.Add(ti.ToTitleCase("departure sleep"));
            stateOverride.Items.Add(ti.ToTitleCase("preflight support"));
            stateOverride.Items.Add(ti.ToTitleCase("startup"));
            stateOverride.Items.Add(ti.ToTitleCase("push back 1"));
            stateOverride.Items.Add(ti.ToTitleCase("push back 2"));
            stateOverride.Items.Add(ti.ToTitleCase("pre taxi out"));
            stateOverride.Items.Add(ti.ToTitleCase("taxi out"));
            stateOverride.Items.Add(ti.ToTitleCase("takeoff 1"));
            stateOverride.Items.Add(ti.ToTitleCase("takeoff 2"));
            stateOverride.Items.Add(ti.ToTitleCase("enroute"));
            stateOverride.Items.Add(ti.ToTitleCase("landing"));
            stateOverride.Items.Add(ti.ToTitleCase("rollout"));
            stateOverride.Items.Add(ti.ToTitleCase("taxi in"));
            stateOverride.Items.Add(ti.ToTitleCase("shutdown"));
            stateOverride.Items.Add(ti.ToTitleCase("postflight support"));
            stateOverride.Items.Add(ti.ToTitleCase("arrival sleep"));
        }

        #region Public Methods (For Transponder)

        /// <summary>
        /// Each setter only sets its box to checked, and nothing in this class clears a box. The
        /// designer disables every condition box, so only these calls change them.
        /// </summary>
        public void SetFastenSeatBeltsOn()
        {
            FastenSeatBelts.Checked = true;
        }

        public void SetAvionicsOn()
        {
            avionicsOn.Checked = true;
        }

        public void SetExitOpen()
        {
            mainExitOpen.Checked = true;
        }

        public void SetParkingBrakeOn()
        {
            parkingBrakeOn.Checked = true;
        }

        public void SetPushingBack()
        {
            pushingBack.Checked = true;
        }

        public void SetEnginesRunning()
        {
            enginesRunning.Checked = true;
        }

        public void SetLandingLightsOn()
        {
            landingLights.Checked = true;
        }

        public void SetOnGround()
        {
            onGround.Checked = true;
        }

        public void SetDepartureNearest()
        {
            nearestToDeparture.Checked = true;
        }

        public void SetArrivalNearest()
        {
            nearestToArrival.Checked = true;
        }

        public void SetFsState(string state)
        {
            fsState.Text = state;
        }

        public void SetDepartureRemark(string remark)
        {
            departureRemark.Text = remark;
        }

        public void SetArrivalRemark(string remark)
        {
            arrivalRemark.Text = remark;
        }

        /// <summary>
        /// Shows the seat belt box and hides the avionics box. UpdateColours always gives these two
        /// boxes the same colour, so only the visible one matters.
        /// </summary>
        public void EnableSeatBelts()
        {
            FastenSeatBelts.Visible = true;
            avionicsOn.Visible = false;
        }

        public void EnableAvionics()
        {
            FastenSeatBelts.Visible = false;
            avionicsOn.Visible = true;
        }

        /// <summary>
        /// Gear and flaps share one checkbox, so the last setter called decides its label.
        /// UpdateColours can also relabel it when an override needs gear or flaps down.
        /// </summary>
        public void SetGearState(bool checkedState)
        {
            FlapsGearComposite.Text = "Gear Down";
            FlapsGearComposite.Checked = checkedState;
        }

        public void SetFlapsState(bool checkedState)
        {
            FlapsGearComposite.Text = "Flaps Down";
            FlapsGearComposite.Checked = checkedState;
        }

        /// <summary>
        /// Hides the shared gear/flaps box; UpdateColours still sets its colour and may change its
        /// label.
        /// </summary>
        public void HideFlapsGearComposite()
        {
            FlapsGearComposite.Visible = false;
        }
        #endregion

        #region UI Methods
        /// <summary>
        /// Applies the override only when a non-default state is selected and a flight exists. It
        /// passes the real _intData with the flag set to true, and the trace then reads the
        /// normalised states from that same object after the call. The dialog closes in every case.
        /// </summary>
        private void ok_button_Click(object sender, EventArgs e)
        {
            if (Messages.TraceLog.isActive)
                Messages.TraceLog.Write("> UserStateValues.OK()");

            if (_userFlight != null)
            {
                string state = HasStateChanged();
                if (state != null)
                {
                    // Update overall flight state.  This will update the remarks too, but we have
                    // already overridden them in the interface.
                    _tb.InterpretChangedAircraftState(1u, _userFlight, state, _intData, true);

                    if (Messages.TraceLog.isActive)
                        Messages.TraceLog.Write(string.Format("UserStateValues.OK() User flight overridden to" +
                                                " dep state {0}, arr state {1}.",
                                                _intData.normalisedDepartureState, _intData.normalisedArrivalState));
                }
            }

            if (Messages.TraceLog.isActive)
                Messages.TraceLog.Write("< UserStateValues.OK()");

            Close();
        }

        /// <summary>
        /// Detect whether the box has changed, and if so interpret the new State
        /// for User Overrides.
        /// </summary>
        private void OverrideState(object sender, EventArgs e)
        {
            // Called whenever the combo selection changes, including the default selection made in
            // the constructor. A real state refreshes the remarks and highlights; the default
            // resets the highlights from a newly constructed configuration.
            if (Messages.TraceLog.isActive)
                Messages.TraceLog.Write("> UserStateValues.OverrideState()");

            if (_userFlight != null)
            {
                string state = HasStateChanged();
                if (state != null)
                    UpdateDlgForOverrideState(state);
                else
                {
                    if (Messages.TraceLog.isActive)
                        Messages.TraceLog.Write("UserStateValues.OverrideState() No longer overriding");
                    UserAircraft.USER_STATES_CONFIGURATION config = new UserAircraft.USER_STATES_CONFIGURATION();
                    UpdateColours(ref config);
                }
            }

            if (Messages.TraceLog.isActive)
                Messages.TraceLog.Write("< UserStateValues.OverrideState()");
        }

        /// <summary>
        /// Preview only: the board works on a clone, so _intData is left unchanged until OK is
        /// pressed. The remark boxes then show the translated departure and arrival states from the
        /// clone, using its flight type. This overwrites the values given through
        /// SetDepartureRemark and SetArrivalRemark.
        /// </summary>
        private void UpdateDlgForOverrideState(string newState)
        {
            if (Messages.TraceLog.isActive)
                Messages.TraceLog.Write("> UserStateValues.UpdateDlgForOverrideState()");

            // Clone the intData because otherwise the override will persist when
            // it is canceled.
            FSObjects.Flights.InternalData intData = _intData.Clone();
            _tb.InterpretChangedAircraftState(1u, _userFlight, newState, intData, false);
            departureRemark.Text = _tb.TranslateDepartureState(intData.normalisedDepartureState, intData.flightType);
            arrivalRemark.Text = _tb.TranslateArrivalState(intData.normalisedArrivalState, intData.flightType);

            if (Messages.TraceLog.isActive)
                Messages.TraceLog.Write(string.Format("UserStateValues.UpdateDlgForOverrideState()" +
                                        " User flight changed to dep remark {0}, arr remark {1}.",
                                        departureRemark.Text, arrivalRemark.Text));

            // The state configuration supplies the yellow highlights and is looked up by the
            // lowercased state name.
            UserAircraft.USER_STATES_CONFIGURATION config = _userAircraft.GetStateConfig(newState);

            if (Messages.TraceLog.isActive)
                Messages.TraceLog.Write(string.Format("UserStateValues.UpdateDlgForOverrideState() State:{0}, Config:{1}.",
                                        newState, config));

            UpdateColours(ref config);

            if (Messages.TraceLog.isActive)
                Messages.TraceLog.Write("> UserStateValues.UpdateDlgForOverrideState()");
        }


        /// <summary>
        /// Go backwards the sequence to overwrite colours - yellow indicates it is required to be checked
        /// for the override to complete.
        /// </summary>
        private void UpdateColours(ref UserAircraft.USER_STATES_CONFIGURATION config)
        {
            // "Normal" is the form's own back colour, so a cleared box blends with the dialog.
            Color normalColour = BackColor;
            Color overrideColour = Color.Yellow;

            if (config.avionicsOrSeatBelt)
            {
                avionicsOn.BackColor = overrideColour;
                FastenSeatBelts.BackColor = overrideColour;
            }
            else
            {
                avionicsOn.BackColor = normalColour;
                FastenSeatBelts.BackColor = normalColour;
            }
            
            // Sequence 0 is checked first, so a configuration with sequence 0 never highlights
            // either airport box, even when its state is "enroute".
            if (config.sequence == 0)
            {
                nearestToDeparture.BackColor = normalColour;
                nearestToArrival.BackColor = normalColour;
            }
            else if (config.state == "enroute")
            {
                if (nearestToDeparture.Checked)
                {
                    nearestToDeparture.BackColor = overrideColour;
                    nearestToArrival.BackColor = normalColour;
                }
                else
                {
                    nearestToArrival.BackColor = overrideColour;
                    nearestToDeparture.BackColor = normalColour;
                }
            }
            else if (config.departureAirportClosest)
            {
                nearestToDeparture.BackColor = overrideColour;
                nearestToArrival.BackColor = normalColour;
            }
            else
            {
                nearestToArrival.BackColor = overrideColour;
                nearestToDeparture.BackColor = normalColour;
            }

            if (config.engineRunning)
                enginesRunning.BackColor = overrideColour;
            else
                enginesRunning.BackColor = normalColour;

            if (config.exitOpen)
                mainExitOpen.BackColor = overrideColour;
            else
                mainExitOpen.BackColor = normalColour;

            if (config.landingLightsOn)
                landingLights.BackColor = overrideColour;
            else
                landingLights.BackColor = normalColour;

            if (config.onGround)
                onGround.BackColor = overrideColour;
            else
                onGround.BackColor = normalColour;

            if (config.parkingBrakeOn)
                parkingBrakeOn.BackColor = overrideColour;
            else
                parkingBrakeOn.BackColor = normalColour;

            if (config.pushingBack)
                pushingBack.BackColor = overrideColour;
            else
                pushingBack.BackColor = normalColour;

            // Gear takes priority. If gears work and the state needs on-ground or landing lights,
            // the box is labelled "Gear Down". Otherwise, if flaps work and landing lights are
            // needed, it is labelled "Flaps Down". In the last branch only the colour is reset and
            // the label is left as it was.
            if (_userAircraft.gearsWork &&
                (config.onGround || config.landingLightsOn))
            {
                FlapsGearComposite.BackColor = overrideColour;
                FlapsGearComposite.Text = "Gear Down";
            }
            else if (_userAircraft.flapsWork &&
                      config.landingLightsOn)
            {
                FlapsGearComposite.BackColor = overrideColour;
                FlapsGearComposite.Text = "Flaps Down";
            }
            else
                FlapsGearComposite.BackColor = normalColour;
        }

        /// <summary>
        /// Returns the value in the combo box, or null if it is the default.
        /// </summary>
        private string HasStateChanged()
        {
            if (Messages.TraceLog.isActive)
                Messages.TraceLog.Write("> UserStateValues.HasStateChanged()");

            // Example: a selection of "Takeoff 1" becomes "takeoff 1", which is the form used by
            // InterpretChangedAircraftState and GetStateConfig.
            string selectedState = (string)stateOverride.SelectedItem;
            selectedState = selectedState.ToLower();

            if (selectedState == DEFAULT_VALUE.ToLower())
            {
                if (Messages.TraceLog.isActive)
                    Messages.TraceLog.Write("< UserStateValues.HasStateChanged() Not changed.");

                return null;
            }
            else
            {
                if (Messages.TraceLog.isActive)
                    Messages.TraceLog.Write(string.Format("< UserStateValues.InterpretState() Changed to {0}", selectedState));

                return selectedState;
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region since v3.6
        /// <summary>
        /// Each group and the control inside it get the same text, so hovering either one shows the
        /// same help.
        /// </summary>
        private void CreateToolTips()
        {
            _tips.SetToolTip(UserStateGroup,"Lists the current conidtion of various aircraft systems.  Yellow backgrounds indicates the required (checked) conditions to achieve the selected User Aircraft State Override.");

            _tips.SetToolTip(fsState,"The current overall state of the user aircraft.  This is used to determine the departure and arrival remarks.");
            _tips.SetToolTip(fsStateGroup,"The current overall state of the user aircraft.  This is used to determine the departure and arrival remarks.");
            _tips.SetToolTip(stateOverride,"Select a new user aircraft state, see the corresponding arrival and departure remarks, and have it applied to the user aircraft after pressing the OK button.");
            _tips.SetToolTip(overrideLabel,"Select a new user aircraft state, see the corresponding arrival and departure remarks, and have it applied to the user aircraft after pressing the OK button.");

            _tips.SetToolTip(departureGroup,"The current user aircraft departure remark, or a new remark corresponding to the selected override state.");
            _tips.SetToolTip(departureRemark,"The current user aircraft departure remark, or a new remark corresponding to the selected override state.");
            _tips.SetToolTip(arrivalGroup,"The current user aircraft arrival remark, or a new remark corresponding to the selected override state.");
            _tips.SetToolTip(arrivalRemark,"The current user aircraft arrival remark, or a new remark corresponding to the selected override state.");
        }
        #endregion
    }
}
