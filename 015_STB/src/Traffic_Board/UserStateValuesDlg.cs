/*
 * Shows the user aircraft's current conditions as read-only check boxes, with its state text and
 * its departure and arrival remarks, and lets the user pick a state override from a combo box.
 * After construction, the caller fills the dialog through the Set and Enable methods. Each change
 * of the combo selection previews the override: a clone of the flight's internal data runs through
 * the traffic board's state interpretation to give new remarks. The user aircraft's configuration
 * for that state marks the conditions it requires in yellow. OK applies the selected state to the
 * real internal data, while Cancel or "Do Not Override" leaves it as it was.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using CommonTypes;
using Utilities;

namespace Traffic_Board
{
    public class UserStateValuesDlg : Form
    {
        /// <summary>
        /// Sentinel first entry of the override combo; HasStateChanged compares the lower-cased
        /// selection with its lower-cased form and returns null for it, so choosing it means no
        /// override.
        /// </summary>
        private const String DEFAULT_VALUE = "Do Not Override";
        private ToolTip _tips = new ToolTip();
        private TrafficBoard _tb;
        /// <summary>
        /// Flight row the dialog works on; when it is null, both the preview handler and OK skip
        /// all override work.
        /// </summary>
        private DataRow _userFlight;
        /// <summary>
        /// Taken from column 33 of the flight row; OK changes this object, while the preview only
        /// changes clones of it.
        /// </summary>
        private FSObjects.Flights.InternalData _intData;
        private UserAircraft _userAircraft;

        public UserStateValuesDlg(TrafficBoard tb, DataRow userFlight, UserAircraft userAircraft)
        {
            InitializeComponent();
            CreateToolTips();
            _tb = tb;
            _userFlight = userFlight;
            _userAircraft = userAircraft;
            if (_userFlight != null)
            {
                // The cast expects column 33 to hold the flight's internal data; any other type
                // there throws InvalidCastException during construction.
                _intData = (FSObjects.Flights.InternalData)_userFlight[33];
            }


            //**************** Load the state for manual state changes

            System.Globalization.CultureInfo newCulture = Thread.CurrentThread.CurrentCulture;
            // Items are title-cased with the current thread culture, e.g. "push back 1" becomes
            // "Push Back 1"; HasStateChanged lower-cases the selection back to "push back 1"
            // before it reaches the traffic board.
            System.Globalization.TextInfo textInfo = newCulture.TextInfo;
            stateOverride.Items.Add(DEFAULT_VALUE);
            // The default is selected before the state items are added, which fires
            // SelectedIndexChanged into OverrideState; with a flight row present this resets the
            // highlights from a newly constructed configuration.
            stateOverride.SelectedItem = DEFAULT_VALUE;
            stateOverride.Items.Add(textInfo.ToTitleCase("departure sleep"));
            stateOverride.Items.Add(textInfo.ToTitleCase("preflight support"));
            stateOverride.Items.Add(textInfo.ToTitleCase("startup"));
            stateOverride.Items.Add(textInfo.ToTitleCase("push back 1"));
            stateOverride.Items.Add(textInfo.ToTitleCase("push back 2"));
            stateOverride.Items.Add(textInfo.ToTitleCase("pre taxi out"));
            stateOverride.Items.Add(textInfo.ToTitleCase("taxi out"));
            stateOverride.Items.Add(textInfo.ToTitleCase("takeoff 1"));
            stateOverride.Items.Add(textInfo.ToTitleCase("takeoff 2"));
            stateOverride.Items.Add(textInfo.ToTitleCase("enroute"));
            stateOverride.Items.Add(textInfo.ToTitleCase("landing"));
            stateOverride.Items.Add(textInfo.ToTitleCase("rollout"));
            stateOverride.Items.Add(textInfo.ToTitleCase("taxi in"));
            stateOverride.Items.Add(textInfo.ToTitleCase("shutdown"));
            stateOverride.Items.Add(textInfo.ToTitleCase("postflight support"));
            stateOverride.Items.Add(textInfo.ToTitleCase("arrival sleep"));
        }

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

        public void SetFsState(String state)
        {
            fsState.Text = state;
        }

        public void SetDepartureRemark(String remark)
        {
            departureRemark.Text = remark;
        }

        public void SetArrivalRemark(String remark)
        {
            arrivalRemark.Text = remark;
        }

        /// <summary>
        /// The seat belt and avionics boxes share the same slot in the highlighting logic
        /// (config.avionicsOrSeatBelt), so only one of them is made visible at a time.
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
        /// The gear and flaps setters share one check box; whichever is called last sets its label,
        /// and UpdateColours can later rewrite that label when it highlights the box.
        /// </summary>
        public void SetGearState(Boolean checkedState)
        {
            FlapsGearComposite.Text = "Gear Down";
            FlapsGearComposite.Checked = checkedState;
        }
        public void SetFlapsState(Boolean checkedState)
        {
            FlapsGearComposite.Text = "Flaps Down";
            FlapsGearComposite.Checked = checkedState;
        }

        public void HideFlapsGearComposite()
        {
            FlapsGearComposite.Visible = false;
        }

        /// <summary>
        /// Only a real override selection reaches the traffic board here, passing true as the last
        /// argument where the preview passes false; the dialog closes whether or not anything was
        /// applied.
        /// </summary>
        private void ok_button_Click(object sender, EventArgs e)
        {
            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("> UserStateValues.OK()");
            if (_userFlight != null)
            {
                String overrideState = HasStateChanged();
                if (overrideState != null)
                {
                    // This call works on _intData itself, not on a clone, so the normalised states
                    // written to the trace afterwards are the ones now stored for the flight.
                    _tb.InterpretChangedAircraftState(1, _userFlight, overrideState, _intData, true);
                    if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write(String.Format("UserStateValues.OK() User flight overridden to dep state {0}, arr state {1}.", 
                        _intData.normalisedDepartureState, _intData.normalisedArrivalState));
                }
            }
            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("< UserStateValues.OK()");
            Close();
        }

        /// <summary>
        /// Preview the override selected in the combo-box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OverrideState(Object sender, EventArgs e)
        {
            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("> UserStateValues.OverrideState()");
            if (_userFlight != null)
            {
                String overrideState = HasStateChanged();
                if (overrideState != null)
                {
                    UpdateDlgForOverrideState(overrideState);
                }
                else
                {
                    if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("UserStateValues.OverrideState() No longer overriding");
                    // Going back to "Do Not Override" restores the colours from a newly
                    // constructed configuration instead of one looked up from the user aircraft
                    // for a state.
                    UserAircraft.USER_STATES_CONFIGURATION config = new UserAircraft.USER_STATES_CONFIGURATION();
                    UpdateColours(ref config);    
                }
            }
            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("< UserStateValues.OverrideState()");
        }

        /// <summary>
        /// Update the dlg for the new overridden state
        /// </summary>
        /// <param name="newState"></param>
        private void UpdateDlgForOverrideState(String newState)
        {
            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("> UserStateValues.UpdateDlgForOverrideState()");

            // Cloning keeps the preview from altering the flight's stored data; the remarks below
            // are derived from the clone's normalised states and flight type.
            FSObjects.Flights.InternalData overriden = _intData.Clone();
            _tb.InterpretChangedAircraftState(1, _userFlight, newState, overriden, false);
            departureRemark.Text = _tb.TranslateDepartureState(overriden.normalisedDepartureState, overriden.flightType);
            arrivalRemark.Text = _tb.TranslateArrivalState(overriden.normalisedArrivalState, overriden.flightType);
            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write(String.Format("UserStateValues.UpdateDlgForOverrideState() User flight changed to dep remark {0}, arr remark {1}.", 
                departureRemark.Text,arrivalRemark.Text));
            // The configuration for the previewed state drives the yellow marks, so each selection
            // shows which conditions that state needs.
            UserAircraft.USER_STATES_CONFIGURATION config = _userAircraft.GetStateConfig(newState);
            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write(String.Format("UserStateValues.UpdateDlgForOverrideState() State:{0}, Config:{1}.", newState,config));
            UpdateColours(ref config);
            
            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("> UserStateValues.UpdateDlgForOverrideState()");
        }

        /// <summary>
        /// Each condition box turns yellow when the configuration requires it and otherwise takes
        /// the form's back colour; apart from the gear and flaps box, every box is set on each
        /// call, so no highlight survives from an earlier selection.
        /// </summary>
        private void UpdateColours(ref UserAircraft.USER_STATES_CONFIGURATION config)
        {
            // The default colour comes from the form, not from each control, so mainExitOpen loses
            // its designer-set Menu colour after the first update.
            Color dfltColor = this.BackColor;
            Color highlColor = Color.Yellow;
            if (config.avionicsOrSeatBelt)
            {
                avionicsOn.BackColor = highlColor;
                FastenSeatBelts.BackColor = highlColor;
            }
            else
            {
                avionicsOn.BackColor = dfltColor;
                FastenSeatBelts.BackColor = dfltColor;
            }
            // Nearest-airport rule: sequence 0 clears both boxes; for "enroute" the highlight
            // follows whichever box is currently checked; otherwise departureAirportClosest picks
            // the box. For example, "enroute" with nearestToDeparture unchecked highlights
            // nearestToArrival.
            if (config.sequence == 0)
            {
                nearestToDeparture.BackColor = dfltColor;
                nearestToArrival.BackColor = dfltColor;
            }
            else if (config.state == "enroute")
            { 
                if (nearestToDeparture.Checked) {
                    nearestToDeparture.BackColor = highlColor;
                    nearestToArrival.BackColor = dfltColor;
                } else {
                    nearestToArrival.BackColor = highlColor;
                    nearestToDeparture.BackColor = dfltColor;
                }
            }
            else if (config.departureAirportClosest)
            {
                nearestToDeparture.BackColor = highlColor;
                nearestToArrival.BackColor = dfltColor;
            }
            else
            {
                nearestToArrival.BackColor = highlColor;
                nearestToDeparture.BackColor = dfltColor;
            }
            if (config.engineRunning)
            {
                enginesRunning.BackColor = highlColor;
            }
            else
            {
                enginesRunning.BackColor = dfltColor;
            }
            if (config.exitOpen)
            {
                mainExitOpen.BackColor = highlColor;
            }
            else
            {
                mainExitOpen.BackColor = dfltColor;
            }
            if (config.landingLightsOn)
            {
                landingLights.BackColor = highlColor;
            }
            else
            {
                landingLights.BackColor = dfltColor;
            }
            if (config.onGround)
            {
                onGround.BackColor = highlColor;
            }
            else
            {
                onGround.BackColor = dfltColor;
            }
            if (config.parkingBrakeOn)
            {
                parkingBrakeOn.BackColor = highlColor;
            }
            else
            {
                parkingBrakeOn.BackColor = dfltColor;
            }
            if (config.pushingBack)
            {
                pushingBack.BackColor = highlColor;
            }
            else
            {
                pushingBack.BackColor = dfltColor;
            }
            // Gear takes priority over flaps: gear is marked when gears work and the state needs
            // on-ground or landing lights, and flaps only when flaps work and landing lights are
            // needed. In the last branch the label is left as the setters or an earlier call left
            // it.
            if (_userAircraft.gearsWork && (config.onGround || config.landingLightsOn))
            {
                FlapsGearComposite.BackColor = highlColor;
                FlapsGearComposite.Text = "Gear Down";
            }
            else if (_userAircraft.flapsWork && config.landingLightsOn)
            {
                FlapsGearComposite.BackColor = highlColor;
                FlapsGearComposite.Text = "Flaps Down";
            }
            else
            {
                FlapsGearComposite.BackColor = dfltColor;
            }
        }

        /// <summary>
        /// Has the state changed due to change in comb-box selection?
        /// Return the state if changed.
        /// </summary>
        /// <returns></returns>
        private String HasStateChanged()
        {
            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("> UserStateValues.HasStateChanged()");

            // The combo is editable, so text typed in without picking an item leaves SelectedItem
            // null, and that counts as no change.
            String overrideState = (String)stateOverride.SelectedItem;

            if (overrideState == null)
            {
                if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("< UserStateValues.HasStateChanged() Not changed.");
                return null;
            }

            // Lower-casing turns the title-cased item back into the lower-case state name, e.g.
            // "Takeoff 1" becomes "takeoff 1", and lets the sentinel match regardless of case.
            overrideState = overrideState.ToLower();

            if (overrideState == DEFAULT_VALUE.ToLower())
            {
                if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write("< UserStateValues.HasStateChanged() Not changed.");
                return null;
            }


            if (STB.SharedComponents.TraceLog.isActive) STB.SharedComponents.TraceLog.Write(String.Format("< UserStateValues.InterpretState() Changed to {0}", overrideState));

            return overrideState;
        }


        #region Form Designer Generated Code

        /// <summary>
        /// Closes without touching _intData, so any previewed override is thrown away with its
        /// clone.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Runs from the constructor after InitializeComponent, because the controls it attaches
        /// tips to must already exist.
        /// </summary>
        private void CreateToolTips()
        {
            this._tips.SetToolTip(this.UserStateGroup, "Lists the current conidtion of various aircraft systems.  Yellow backgrounds indicates the required (checked) conditions to achieve the selected User Aircraft State Override.");
            this._tips.SetToolTip(this.fsState, "The current overall state of the user aircraft.  This is used to determine the departure and arrival remarks.");
            this._tips.SetToolTip(this.fsStateGroup, "The current overall state of the user aircraft.  This is used to determine the departure and arrival remarks.");
            this._tips.SetToolTip(this.stateOverride, "Select a new user aircraft state, see the corresponding arrival and departure remarks, and have it applied to the user aircraft after pressing the OK button.");
            this._tips.SetToolTip(this.overrideLabel, "Select a new user aircraft state, see the corresponding arrival and departure remarks, and have it applied to the user aircraft after pressing the OK button.");
            this._tips.SetToolTip(this.departureGroup, "The current user aircraft departure remark, or a new remark corresponding to the selected override state.");
            this._tips.SetToolTip(this.departureRemark, "The current user aircraft departure remark, or a new remark corresponding to the selected override state.");
            this._tips.SetToolTip(this.arrivalGroup, "The current user aircraft arrival remark, or a new remark corresponding to the selected override state.");
            this._tips.SetToolTip(this.arrivalRemark, "The current user aircraft arrival remark, or a new remark corresponding to the selected override state.");

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container if there is one, then lets the base form
            // dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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



        private IContainer components;
        private Button ok_button;
        private CheckBox landingLights;
        private CheckBox pushingBack;
        private CheckBox mainExitOpen;
        private CheckBox parkingBrakeOn;
        private CheckBox enginesRunning;
        private CheckBox onGround;
        private CheckBox avionicsOn;
        /// <summary>
        /// Only one of the two nearest-airport boxes is meant to be highlighted at a time, as
        /// decided by the nearest-airport rule in UpdateColours.
        /// </summary>
        private CheckBox nearestToDeparture;
        private CheckBox nearestToArrival;
        private GroupBox fsStateGroup;
        private TextBox fsState;
        private GroupBox departureGroup;
        private TextBox departureRemark;
        private GroupBox arrivalGroup;
        private TextBox arrivalRemark;
        private CheckBox FastenSeatBelts;
        /// <summary>
        /// Its SelectedIndexChanged event is wired to OverrideState, so every change of selection,
        /// including the one made in the constructor, runs the preview.
        /// </summary>
        private ComboBox stateOverride;
        private Label overrideLabel;
        private Button cancelButton;
        private GroupBox UserStateGroup;
        private RichTextBox richTextBox1;
        /// <summary>
        /// Stands for the gear or the flaps depending on its current label, which SetGearState,
        /// SetFlapsState and UpdateColours each overwrite.
        /// </summary>
        private CheckBox FlapsGearComposite;

        #endregion
    }
}
