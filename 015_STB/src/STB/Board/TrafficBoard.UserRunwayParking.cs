/*
 * Handles menu, keyboard, paint and layout events on the traffic board form for the user aircraft
 * and for the board display. The user's own flight is the row with primary key 1u in _aiDataTable.
 * The runway and gate setters write designations into that row and into
 * _userAircraft.internalData, choose the departure or arrival side with IsClosestToDeparture, then
 * call RequestFsUserVector(true). Make Runways work is handed to MakeRunwaysManager with two
 * callbacks: a prepare callback that locks the compile menu and ConnectButton, and an end callback
 * that restores them on the UI thread. The update check runs on a BackgroundWorker built on first
 * use, and the airport selector, cell painting and Ctrl-key toggle change what the grids show and
 * where controls sit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using FSObjects;
using STB.DeployableObjects;
using STB.Utilities;
using STB.Messages;

namespace STB.Board
{
    public abstract partial class TrafficBoard : Form
    {
        /// <summary>
        /// Builds the user state dialogue from the live _userStateGroup flags and the user's board
        /// row, then shows it modally. The dialogue is filled even when the user row is missing;
        /// only the FS state and the two remarks need the row.
        /// </summary>
        private void describeStateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Get the flight state list for the dialogue
            DataRow userFlight = _aiDataTable.Rows.Find(1u);

            UserStateValuesDlg describeUserStateDlg = new UserStateValuesDlg(this, userFlight, _userAircraft);

            //What does it take to enable the Avionics button?
            if (_liveSettings.finalCallEvent == UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH)
            {
                describeUserStateDlg.EnableAvionics();
            }
            else if (_liveSettings.finalCallEvent == UserAircraft.FINAL_CALL_EVENT.SEATBELT_SWITCH)
            {
                describeUserStateDlg.EnableSeatBelts();
            }

            //Avionics button
            if (_userStateGroup.avionicsCircuitIsOn == 1)
            {
                describeUserStateDlg.SetAvionicsOn();
            }

            //Fasten Seat Belts button
            if (_userStateGroup.fastenBelts == 1)
            {
                describeUserStateDlg.SetFastenSeatBeltsOn();
            }

            //Engines button
            if (_userStateGroup.engine1Running == 1)
            {
                describeUserStateDlg.SetEnginesRunning();
            }

            //Exit button
            if (_userStateGroup.exitIsOpen == 1)
            {
                describeUserStateDlg.SetExitOpen();
            }

            //Lights button
            if (_userStateGroup.landingLightsAreOn == 1)
            {
                describeUserStateDlg.SetLandingLightsOn();
            }

            //OnGround button
            if (_userStateGroup.onGround == 1)
            {
                describeUserStateDlg.SetOnGround();
            }

            //Parking Brake button
            if (_userStateGroup.parkingBrakeIsOn == 1)
            {
                describeUserStateDlg.SetParkingBrakeOn();
            }

            //PushBack button
            if (_userStateGroup.pushingback == 1)
            {
                describeUserStateDlg.SetPushingBack();
            }

            //Closest Airport is a computed value
            if (_userAircraft.DistanceFromDepartureAirport < _userAircraft.DistanceToArrivalAirport)
            {
                describeUserStateDlg.SetDepartureNearest();
            }
            else
            {
                describeUserStateDlg.SetArrivalNearest();
            }

            if (userFlight != null)
            {
                // NLS_FS_STATE is cast straight to string, unlike the two remark columns below, so
                // this cell is expected to hold a value in the user row.
                describeUserStateDlg.SetFsState((string)userFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE]);

                //Provide arrival and departure remarks if we have them
                object dep = userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];
                if (dep != DBNull.Value)
                {
                    describeUserStateDlg.SetDepartureRemark((string)dep);
                }

                object arr = userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
                if (arr != DBNull.Value)
                {
                    describeUserStateDlg.SetArrivalRemark((string)arr);
                }
            }

            // Working gear takes precedence: flaps are shown only when the gear does not work, and
            // the composite is hidden when neither works. Any positive gearDown or flapsDown value
            // counts as down.
            if (_userAircraft.gearsWork == true)
            {
                describeUserStateDlg.SetGearState(_userStateGroup.gearDown > 0);
            }
            else if (_userAircraft.flapsWork == true)
            {
                describeUserStateDlg.SetFlapsState(_userStateGroup.flapsDown > 0);
            }
            else
            {
                describeUserStateDlg.HideFlapsGearComposite();
            }

            // Shown modally with the board as owner, so this handler returns only once the
            // dialogue is closed.
            describeUserStateDlg.ShowDialog(this);
        }


        #region user runway and parking testing
        /// <summary>
        /// Menu entry point; MakeRunways does not use its argument.
        /// </summary>
        private void makeRunwaysToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRunways(0);
        }

        /// <summary>
        /// Run MakeRwys to update real-world runway information in the database.
        /// </summary>
        /// <param name="startDelay">Start delay; currently unused.</param>
        public void MakeRunways(int startDelay)
        {
            // Trace writes are guarded by TraceLog.isActive throughout this file, so the string
            // formatting is skipped when tracing is off.
            if (TraceLog.isActive)
            {
                TraceLog.Write("> MakeRunways");
            }

            // The manager receives the form and two callbacks: PrepareBoardForMakeRunways locks
            // the board before work starts, and HandleMakeRunwaysEnded reports the outcome and
            // unlocks the board.
            MakeRunwaysManager makeRunwaysWork = new MakeRunwaysManager();
            
            bool ok = makeRunwaysWork.Run(this, PrepareBoardForMakeRunways, HandleMakeRunwaysEnded);

            // When Run reports that it could not start, the end handler is called here directly.
            // That shows the error box and also re-enables the compile menu and ConnectButton.
            if (ok == false)
            {
                // This message is not "OK", so HandleMakeRunwaysEnded shows it.
                HandleMakeRunwaysEnded("Unable to start MakeRwys.exe");
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< MakeRunways");
            }
        }


        /// <summary>
        /// Disables the compile menu and the ConnectButton and shows progress in the header
        /// </summary>
        private void PrepareBoardForMakeRunways()
        {
            // This must run before HandleMakeRunwaysEnded, because that method restores
            // BoardHeaderText from the _lastHeaderMsg value saved here.
            ConfigureCompileMenu(false);

            //Only allow one active process at a time.
            ConnectButton.Enabled = false;

            //Save the header value
            _lastHeaderMsg = BoardHeaderText.Text;
            BoardHeaderText.Text = "Performing Make Runways";
        }


        /// <summary>
        /// Process the results of Make Runways
        /// </summary>
        /// <param name="msg"></param>
        private void HandleMakeRunwaysEnded(string msg)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> HandleMakeRunwaysEnded(): {0}", msg));
            }

            // The end callback can arrive off the UI thread. It therefore re-enters itself through
            // Invoke with the same message and returns, so the rest of the method runs on the
            // form's thread, where controls may be touched.
            if (this.InvokeRequired)
            {
                StringEventHandler handler = new StringEventHandler(HandleMakeRunwaysEnded);
                this.Invoke(handler, msg);
                return;
            }

            // The compile menu, the connect button and the header are restored on both success
            // and failure.
            ConfigureCompileMenu(true);
            ConnectButton.Enabled = true;
            BoardHeaderText.Text = _lastHeaderMsg;

            // Only the exact string OK counts as success; any other text is shown to the user as
            // an error.
            if (msg != "OK")
            {
                MessageBox.Show(this, msg,
                    "SuperTrafficBoard",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                if (TraceLog.isActive)
                {
                    TraceLog.Write("< HandleMakeRunwaysEnded(): Did Not Succeed.");
                }
                return;
            }

            // On success nothing further is started; the board is only unlocked and the header
            // restored.
            if (TraceLog.isActive)
            {
                TraceLog.Write("< HandleMakeRunwaysEnded(): Completed, no airport compilation requested.");
            }
            return;
        }
        #endregion

        #region user generated airport navigation

        /// <summary>
        /// Set the nearest runway to the user aircraft, either at the departure/arrival
        /// airport
        /// </summary>
        private void SetUserRunway()
        {
            // These overloads all lead to SetUserRunway(DataRow, Runway). A null row means the
            // user row is looked up, and a null runway means the nearest runway is chosen.
            SetUserRunway(null, null);
        }

        /// <summary>
        /// Sets nearest runway for the user vector at either the arrival/departure
        /// airport.
        /// </summary>
        /// <param name="userFlight"></param>
        private void SetUserRunway(DataRow userFlight)
        {
            SetUserRunway(userFlight, null);
        }

        /// <summary>
        /// Sets the given runway for the user aircraft.
        /// </summary>
        /// <param name="runway"></param>
        private void SetUserRunway(Runway runway)
        {
            SetUserRunway(null, runway);
        }

        /// <summary>
        /// Set the userFlight value with a runway either at the departure or arrival
        /// airport.
        /// </summary>
        /// <param name="userFlight"></param>
        private void SetUserRunway(DataRow userFlight, Runway runway)
        {
            // With no row passed in, the user row (key 1u) is fetched. If it is absent, the method
            // changes nothing and requests no vector.
            if (userFlight == null)
            {
                userFlight = _aiDataTable.Rows.Find(1u);
                if (userFlight == null)
                {
                    //We have not placed the user's AC on the board.
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("UserRunway(): User flight is not listed on the board.");
                    }
                    return;
                }
            }

            // IsClosestToDeparture decides which end of the flight is updated. A missing airport
            // on that side ends the call before RequestFsUserVector is reached.
            if (_userAircraft.IsClosestToDeparture())
            {
                if (_userAircraft.DepartureAirport == null)
                {
                    return;
                }

                // A runway supplied by the caller is used as given. Otherwise the departure runway
                // nearest the current vector is chosen, and that search may find none.
                if (runway == null)
                {
                    runway = _userAircraft.DepartureAirport.FindClosestDepartureRunway(_userAircraft.vector);
                }

                // When no runway is found, the row and internal data keep their previous values,
                // but the vector request at the end still runs.
                if (runway != null)
                {
                    // The Runway object is stored in internal data, while the board cell receives
                    // only its designation text.
                    _userAircraft.internalData.departureRunway = runway;
                    userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = runway.designation;
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("UserRunway(): User flight has runway {0} at departure airport {1}",
                            runway, _userAircraft.DepartureAirport));
                    }
                }
            }
            else
            {
                if (_userAircraft.ArrivalAirport == null)
                {
                    return;
                }

                if (runway == null)
                {
                    // Same rule on the arrival side, using FindClosestArrivalRunway against the
                    // current vector.
                    runway = _userAircraft.ArrivalAirport.FindClosestArrivalRunway(_userAircraft.vector);
                }

                if (runway != null)
                {
                    userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = runway.designation;
                    _userAircraft.internalData.arrivalRunway = runway;
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("UserRunway(): User flight has runway {0} at arrival airport {1}",
                            runway, _userAircraft.ArrivalAirport));
                    }
                }
            }

            // Reached whenever the chosen side's airport exists, whether or not a runway was set.
            RequestFsUserVector(true);
        }

        /// <summary>
        /// Sets a gate for the user vector at either the arrival/departure airport
        /// </summary>
        /// <param name="userFlight"></param>
        private void SetUserGate(DataRow userFlight)
        {
            SetUserGate(userFlight, null);
        }

        /// <summary>
        /// Set the userFlight value with a gate either at the departure or arrival
        /// airport.
        /// </summary>
        /// <param name="userFlight"></param>
        private void SetUserGate(DataRow userFlight, string gateName)
        {
            // As in SetUserRunway, a null row means the user row with key 1u. If that row is
            // absent, the call ends with only a trace line.
            if (userFlight == null)
            {
                userFlight = _aiDataTable.Rows.Find(1u);
                if (userFlight == null)
                {
                    //We have not placed the user's AC on the board.

                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("SetUserParking(): User flight is not listed on the board.");
                    }

                    return;
                }
            }

            //Without a departure airport for the user vector, the arrival airport is used. A gate
            //name passed in by the caller is an arrival stand (the parking dialogue lists those).
            if (gateName == null && _userAircraft.IsClosestToDeparture() && _userAircraft.DepartureAirport != null)
            {
                // On the departure side only the board's DEPARTURE_PARKING cell is written;
                // internal data is left as it was. If FindNearestGate returns null, nothing is
                // written.
                gateName = _userAircraft.DepartureAirport.FindNearestGate(_userAircraft.vector);
                if (gateName != null)
                {
                    userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = gateName;
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("UserRunway(): User flight has gate {0} at departure airport {1}",
                            gateName, _userAircraft.DepartureAirport));
                    }
                }
            }
            else if (_userAircraft.ArrivalAirport != null)
            {
                // This branch is reached with a name supplied by the caller, or when the departure
                // side was not chosen. The nearest arrival gate is looked up only when no name was
                // given.
                if (gateName == null)
                {
                    gateName = _userAircraft.ArrivalAirport.FindNearestGate(_userAircraft.vector);
                }
                if (gateName != null)
                {
                    userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = gateName;
                    // Setting parking clears the stored arrival runway, so after a gate is set no
                    // arrival runway remains in internal data. The parking object is built by
                    // GetArrivalParkingObject from the row and the gate name.
                    _userAircraft.internalData.arrivalRunway = null;
                    _userAircraft.internalData.arrivalParking = GetArrivalParkingObject(userFlight, gateName);

                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("SetUserParking(): User flight has gate {0} at arrival airport {1}",
                            gateName, _userAircraft.ArrivalAirport));
                    }
                }
            }

            // Runs even when no gate was found or when neither airport is known.
            RequestFsUserVector(true);
        }

        private void test1ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void Test2ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void automaticRunwayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Picks the nearest runway at whichever airport is closer, through the no-argument
            // overload.
            SetUserRunway();
        }

        private void userSpecifiedRunwayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The most active departure runway at the departure airport, taken from board traffic,
            // is offered as the initial choice; countName is null when no rows match. Without a
            // departure airport (no user flight plan) there is nothing to pick from, as in SetUserRunway.
            if (_userAircraft.DepartureAirport == null)
            {
                return;
            }
            // e.g. board rows departing this airport on 27L, 27L and 09R give countName 27L, which
            // GetRunway then turns into the candidate runway.
            string countName = GetMostActiveRunway(_userAircraft.DepartureAirport.icaoCode);
            Runway candidate = _userAircraft.DepartureAirport.GetRunway(countName);
            UserRunwayDialogue dlg = new UserRunwayDialogue(_userAircraft, candidate);
            // The dialogue is shown only when it reports isValid. okPressed is read either way,
            // and only a confirmed choice is applied.
            if (dlg.isValid)
            {
                dlg.ShowDialog(this);
            }
            if (dlg.okPressed)
            {
                // The selection goes through the overload that keeps the given runway instead of
                // searching. The side it is applied to still depends on IsClosestToDeparture.
                Runway newRunway = (Runway)dlg.GetSelectedObject();
                SetUserRunway(newRunway);
            }
        }

        /// <summary>
        /// Find the most active runway for use with active traffic.
        /// 
        /// The sample is taken from the display table.
        /// </summary>
        /// <param name="icao"></param>
        /// <returns></returns>
        private string GetMostActiveRunway(string icao)
        {
            // Builds a DataTable.Select filter that uses the enum member names as column names;
            // e.g. for ABCD it reads DEPARTURE_AIRPORT_ICAO='ABCD' AND DEPARTURE_RUNWAY IS NOT
            // NULL.
            StringBuilder sb = new StringBuilder();
            sb.Append(AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO.ToString());
            sb.Append("='");
            // Single quotes are doubled so the code stays inside the quoted literal; e.g. A'B
            // becomes A''B.
            sb.Append(icao == null ? null : icao.Replace("'", "''"));
            sb.Append("' AND ");
            sb.Append(AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY.ToString());
            sb.Append(" IS NOT NULL");

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("GetMostActiveRunway: Using select statement {0}.", sb));
            }

            // Select searches the whole board table, not only the rows currently shown in the
            // grids.
            DataRow[] rows = _aiDataTable.Select(sb.ToString());

            // Counts rows for each runway designation; the local variable named airport holds the
            // runway text read from each row.
            Dictionary<string, byte> sample = new Dictionary<string, byte>();

            string airport;
            foreach (DataRow row in rows)
            {
                airport = (string)row[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY];
                if (sample.ContainsKey(airport) == false)
                {
                    sample.Add(airport, 1);
                }
                else
                {
                    sample[airport]++;
                }
            }

            // Only a strictly greater count replaces the current best. On a tie, the runway met
            // first in the dictionary's enumeration is kept; e.g. 27L:2 and 09R:1 gives 27L. With
            // no matching rows the result is null.
            byte max = 0;
            string airportKey = null;
            foreach (KeyValuePair<string, byte> row in sample)
            {
                if (row.Value > max)
                {
                    max = row.Value;
                    airportKey = row.Key;
                }
            }

            return airportKey;
        }

        private void automaticParkingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passing a null row and no name means the user row is looked up and the nearest gate
            // is chosen.
            SetUserGate(null);
        }

        private void userSpecifiedParkingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialogue lists the arrival airport's stands.
            if (_userAircraft.ArrivalAirport == null)
            {
                return;
            }
            // The chosen stand name is passed to SetUserGate, which routes any supplied name to
            // the arrival branch. The early return above ensures the arrival airport is set by
            // this point.
            UserParkingDialogue dlg = new UserParkingDialogue(_userAircraft);
            if (dlg.isValid)
            {
                dlg.ShowDialog(this);
            }

            if (dlg.okPressed)
            {
                string name = (string)dlg.GetSelectedObject();
                SetUserGate(null, name);
            }
        }


        /// <summary>
        /// This event is only fired when the user confirms an airport selection.  On a change by
        /// keyboard, no action is taken.  Programmatic changes to the control cause firing of the
        /// TextChanged event which in turn updates the control and caches the desired seletion
        /// as a class property.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AirportSelectionControl_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _airportTyping = false;         //Don't reinvoke the hit handler.

            // While _ignoreUserAirportChange is set, commits are dropped before any state changes.
            if (_ignoreUserAirportChange)
            {
                return;
            }

            if (this.AirportSelectionControl.SelectedItem == null)
            {
                return;
            }

            AirportSummary newItem = (AirportSummary)this.AirportSelectionControl.SelectedItem;

            // Committing the airport that is already selected does nothing. This also stops the
            // direct call from TextUpdate from rebuilding the board again for the same code.
            if (newItem.Code == _selectedAirportCode)
            {
                return;
            }

            _selectedAirportCode = newItem.Code;
            Airport newAirport = _cacheManager.airports.Get(_selectedAirportCode, false);

            // A special airport lists every flight. ShowAllFlights runs only on the first switch
            // into this mode, and the method returns before any refresh or scroll reset.
            if (newAirport.IsSpecial())
            {
                if (_isEverythingListed == false)
                {
                    ShowAllFlights();
                }
                _isEverythingListed = true;
                // ConfigureDataContextCtrls runs after _isEverythingListed changes, so the
                // controls reflect the new mode.
                ConfigureDataContextCtrls();
                return;
            }
            else
            {
                // Leaving the list-everything mode replays the handler of whichever view option is
                // checked, so the grids are rebuilt for one airport. Split views fall back to the
                // single arrivals or departures handler when scroll bars are disabled.
                if (_isEverythingListed)
                {
                    _isEverythingListed = false;
                    ConfigureDataContextCtrls();

                    if (this.ArrivalsControl.Checked)
                    {
                        ArrivalsControl_CheckedChanged(null, null);
                    }
                    else if (this.DeparturesControl.Checked)
                    {
                        DeparturesControl_CheckedChanged(null, null);
                    }
                    else if (this.SplitAD.Checked)
                    {
                        if (_liveSettings.areScrollBarsEnabled)
                        {
                            SplitAD_CheckedChanged(null, null);
                        }
                        else
                        {
                            ArrivalsControl_CheckedChanged(null, null);
                        }
                    }
                    else if (this.SplitDA.Checked)
                    {
                        if (_liveSettings.areScrollBarsEnabled)
                        {
                            SplitDA_CheckedChanged(null, null);
                        }
                        else
                        {
                            DeparturesControl_CheckedChanged(null, null);
                        }
                    }
                }
            }

            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
            {
                // Predictions mode computes flights for the new airport; every other mode just
                // refreshes the existing board controls.
                PredictFlights(newAirport);
            }
            else
            {
                RefreshBoardControls();
            }

            // Both grids are scrolled back to their first row and cleared of selection. The lower
            // grid is scrolled only when a lower list type is set, but its selection is cleared
            // regardless.
            if (_upperView.grid.FirstDisplayedScrollingRowIndex > 0)
            {
                _upperView.grid.FirstDisplayedScrollingRowIndex = 0;
            }

            if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE)
            {
                if (_lowerView.grid.FirstDisplayedScrollingRowIndex > 0)
                {
                    _lowerView.grid.FirstDisplayedScrollingRowIndex = 0;
                }
            }
            _upperView.grid.ClearSelection();
            _lowerView.grid.ClearSelection();
        }
        #endregion

        /// <summary>
        /// Lays out header indicators and buttons from the current widths of their neighbours. The
        /// steps must run in this order, because later steps read Left values set by earlier ones.
        /// </summary>
        private void SetIndicatorPosition()
        {
            //Configure these two right justified.
            int rj1 = this.AirportSelectionControl.Left + this.AirportSelectionControl.Width;
            // AIRoundPendingLabel and PageCounter are right-aligned to the right edge of
            // AirportSelectionControl; e.g. Left 600 and Width 200 give an edge at 800, so a
            // 120-wide label starts at 680.
            int rj2 = rj1 - this.AIRoundPendingLabel.Width;
            this.AIRoundPendingLabel.Location = new Point(rj2, this.AIRoundPendingLabel.Location.Y);
            int rj3 = rj1 - this.PageCounter.Width;
            this.PageCounter.Location = new Point(rj3, this.PageCounter.Location.Y);


            //1st: UserAircraftInUseLabel
            //3rd: AIRoundPendingLabel
            // Then centre between them
            int ujl1 = this.UserAircraftInUseLabel.Left + this.UserAircraftInUseLabel.Width;
            // UserFlightController is centred in the gap between the end of UserAircraftInUseLabel
            // and the start of AIRoundPendingLabel; e.g. a label ending at 300 and a pending label
            // at 680 give a gap of 380 and a midpoint of 490, so a 100-wide controller starts at
            // 440. Integer halving drops odd pixels.
            int ujl2 = this.AIRoundPendingLabel.Left - ujl1;
            int ujl3 = ujl1 + ujl2 / 2;
            int ujl4 = ujl3 - this.UserFlightController.Width / 2;
            this.UserFlightController.Location = new Point(ujl4, this.UserFlightController.Location.Y);

            //3rd: Com1InUseLabel
            //5th: PageCounter
            int autoc1 = this.Com1InUseLabel.Left + this.Com1InUseLabel.Width;
            // Same centring for AutoAirportSelectLabel, between the end of Com1InUseLabel and the
            // PageCounter placed above.
            int autoc2 = this.PageCounter.Left - autoc1;
            int autoc3 = autoc1 + autoc2 / 2;
            int autoc4 = autoc3 - this.AutoAirportSelectLabel.Width / 2;
            this.AutoAirportSelectLabel.Location = new Point(autoc4, this.AutoAirportSelectLabel.Location.Y);

            // The three buttons share a column 5 pixels to the right of the widest of the four
            // view options, measured from ArrivalsControl's left edge.
            int max_width = 0;
            if (this.ArrivalsControl.Width > max_width)
            {
                max_width = this.ArrivalsControl.Width;
            }
            if (this.DeparturesControl.Width > max_width)
            {
                max_width = this.DeparturesControl.Width;
            }
            if (this.SplitAD.Width > max_width)
            {
                max_width = this.SplitAD.Width;
            }
            if (this.SplitDA.Width > max_width)
            {
                max_width = this.SplitDA.Width;
            }
            int x0 = this.ArrivalsControl.Left + max_width + 5;
            this.ConnectButton.Location = new Point(x0, this.ConnectButton.Location.Y);
            this.PreviousButton.Location = new Point(x0, this.PreviousButton.Location.Y);
            this.NextButton.Location = new Point(x0, this.NextButton.Location.Y);

            // MessageControl starts 5 pixels after ConnectButton and stretches to 20 pixels short
            // of the form width; e.g. a form width of 1000 and x1 of 400 give a width of 580.
            int x1 = this.ConnectButton.Left + this.ConnectButton.Width + 5;
            this.MessageControl.Location = new Point(x1, this.MessageControl.Location.Y);
            int messageWidth = this.Width - 20 - x1;
            this.MessageControl.Width = messageWidth;
        }

        /// <summary>
        /// Handles the initiation of the software update web request.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdaterMenuItem_Click(object sender, EventArgs e)
        {
            // The worker and downloader are created on first use and then reused. The update
            // address is read from the appSettings key UpdateUrl, with a built-in fallback when
            // that key is absent.
            if (_softwareUpdater == null)
            {
                _softwareUpdater = new BackgroundWorker();
                _softwareUpdater.DoWork += new DoWorkEventHandler(SoftwareUpdate_DoWork);
                _softwareUpdater.WorkerReportsProgress = false;
                _softwareUpdater.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SoftwareUpdate_WorkComplete);

                // The program's config may point the check elsewhere (appSettings UpdateUrl).
                _downloader = new NetUpdate(System.Configuration.ConfigurationManager.AppSettings["UpdateUrl"] ?? "http://www.boardvendor.example/updates/stbp3dv3.txt");
            }

            // The IsBusy check stops a second RunWorkerAsync, which BackgroundWorker rejects while
            // a run is still active.
            if (_softwareUpdater.IsBusy)
            {
                MessageBox.Show("The software checker is already running.  Please wait for it to finish before trying again.");
                return;
            }

            DisplayBoxMessage("Checking the internet for updates...");
            _softwareUpdater.RunWorkerAsync();
        }

        /// <summary>
        /// Fetches the data from the URL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SoftwareUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. Any exception thrown here reaches
            // SoftwareUpdate_WorkComplete as e.Error instead of escaping to the form.
            e.Result = _downloader.GetAvailableVersion();
        }

        /// <summary>
        /// Presents the results of the web request
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SoftwareUpdate_WorkComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised after DoWork finishes; the status line is updated first, whatever the
            // outcome.
            DisplayBoxMessage("Finshed checking for software updates");

            // Error is checked before Result, because reading Result after a failed run throws.
            if (e.Error != null)
            {
                // The type test is exact, so only a plain WebException gets the connectivity
                // message. Every other failure, including subclasses, gets the SW_UPDATE_EXCEPTION
                // text with the url and the exception details.
                if (e.Error.GetType() == typeof(System.Net.WebException))
                {
                    Language.Dialogue(string.Format(@"STB is unable to connect to the webserver at {0} to check for software updates.  Please check your connectivity and firewall settings.", _downloader.url));

                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("SoftwareUpdate_WorkComplete: url {0} produced exception {1}", _downloader.url, e.Error.ToString()));
                    }

                    return;
                }

                string[] tokens = {_downloader.url,
                                      e.Error.ToString()};

                Language.Dialogue(Language.STRING_KEYS.SW_UPDATE_EXCEPTION, tokens);
                return;
            }

            // An empty version string gets its own message naming the url.
            if (string.IsNullOrEmpty(e.Result.ToString()))
            {
                string[] tokens = { _downloader.url };
                Language.Dialogue(Language.STRING_KEYS.SW_UPDATE_NULL, tokens);
                return;
            }

            string localLvl = VRMF.getVersion().ToString();
            // An update is offered only when the remote version is strictly greater.
            if (VRMF.Compare(e.Result.ToString(), localLvl) == VersionComparison.AisGreaterThanB)
            {
                // The tokens carry the local version and then the remote one into the
                // UPDATE_AVAILABLE text. Choosing OK opens the download page through
                // Process.Start.
                string[] tokens = { localLvl, e.Result.ToString() };
                string msg = Language.GetNLSText(Language.STRING_KEYS.UPDATE_AVAILABLE, tokens);

                DialogResult result = MessageBox.Show(this, msg,
                "STB Update Available",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question);

                if (result == DialogResult.OK)
                {
                    Process.Start(@"http://www.boardvendor.example/stbp3dv3_downloads.htm");
                }
                return;
            }

            // For an automatic check, the up-to-date result goes only to the status line, and the
            // flag is cleared so that later checks from the menu show a dialogue.
            if (_autoSoftwareCheck)
            {
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.VERSION_UP_TO_DATE));
                _autoSoftwareCheck = false;
                return;
            }


            Language.Dialogue(Language.STRING_KEYS.VERSION_UP_TO_DATE);
            return;

        }

        /// <summary>
        /// Every time a character is typed inside the text portion of the drop-down
        /// airport selection control, we need to evaluate it and possibly select
        /// an airport for the user, that they didn't pick from the list.
        /// 
        /// After a 4-character airport code has been typed, the user should not
        /// have to hit enter to actually find and use the code.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AirportSelectionControl_TextUpdate(object sender, EventArgs e)
        {
            // Marks the current text as typed input; the commit handler resets this flag.
            _airportTyping = true;
            string enteredCode = this.AirportSelectionControl.Text.Trim().ToUpper();
            // Length is read from the raw text, while the lookup uses the trimmed upper-case copy;
            // e.g. typed abcd is looked up as ABCD. Only a code found in the backing store goes
            // further.
            if ((this.AirportSelectionControl.Text.Length == 4)
                            && (_cacheManager.airports.InBackingStore(enteredCode)))
            {
                Airport foundAirport = _cacheManager.airports.Get(enteredCode, false);
                string nlsArrivals = Language.GetNLSText(Language.STRING_KEYS.ARRIVALS_PREFIX);
                string nlsDepartures = Language.GetNLSText(Language.STRING_KEYS.DEPARTURES_PREFIX);
                AirportSummary selections = new AirportSummary(enteredCode,
                                    foundAirport.ToString(nlsArrivals, nlsDepartures));
                // A new summary is added to the list each time a known code is typed, and is then
                // selected. Selecting in code does not raise SelectionChangeCommitted, so the
                // handler is called directly.
                AirportSelectionControl.Items.Add(selections);
                AirportSelectionControl.SelectedItem = selections;
                AirportSelectionControl_SelectionChangeCommitted(null, null);
            }
        }

        /// <summary>
        /// The user calls us when they execute this operation off the action bar, and we
        /// remove the execution indicator from the registry to throw the switch to start-up
        /// configuration mode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RearmConfigWizard(object sender, EventArgs e)
        {
            // Only the registry marker is cleared; nothing changes in the running board.
            _reg.Clear(stbRegistry.SubKeyItemType.ConfigWizardHasRun);
            MessageBox.Show(this,
                "The Configuration Wizard will run next time you start Super Traffic Board.",
                "STB3",
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }

        private void HandleKeyPress(object sender, KeyEventArgs e)
        {
            // The Ctrl modifier toggles the menu strip. Hiding it moves the header controls and
            // the split container up by the strip's height and grows the container by the same
            // amount; showing it reverses both, so repeated toggles return to the starting layout.
            if (e.Control)
            {
                if (this.menuStrip1.Visible)
                {
                    this.menuStrip1.Visible = false;
                    ShiftControlUp(this.BoardAirportLogo);
                    ShiftControlUp(this.BoardHeaderText);
                    ShiftControlUp(this.BoardDateNow);
                    ShiftControlUp(this.BoardTimeNow);
                    ShiftControlUp(this.splitContainer1);
                    EnlargeControl(this.splitContainer1);
                }
                else
                {
                    this.menuStrip1.Visible = true;
                    ShiftControlDown(this.BoardAirportLogo);
                    ShiftControlDown(this.BoardHeaderText);
                    ShiftControlDown(this.BoardDateNow);
                    ShiftControlDown(this.BoardTimeNow);
                    ShiftControlDown(this.splitContainer1);
                    ReduceControl(this.splitContainer1);
                }
            }
            else if (e.KeyValue == 33)
            {
                // Key values 33 and 34 page the board through the Previous and Next button
                // handlers, but only when scroll bars are off. With scroll bars on, e.Handled
                // stays false.
                if (_liveSettings.areScrollBarsEnabled == false)
                {
                    PreviousButton_Click(null, null);
                    e.Handled = true;
                }
            }
            else if (e.KeyValue == 34)
            {
                if (_liveSettings.areScrollBarsEnabled == false)
                {
                    NextButton_Click(null, null);
                    e.Handled = true;
                }
            }
        }

        private void ShiftControlUp(Control theControl)
        {
            // These helpers move or resize a control by the menu strip's current height. The
            // strip's height must not change between a hide and the following show for the layout
            // to return exactly.
            Point up = new Point(theControl.Left, theControl.Top - this.menuStrip1.Size.Height);
            theControl.Location = up;
        }

        private void ShiftControlDown(Control theControl)
        {
            Point back = new Point(theControl.Left, theControl.Top + this.menuStrip1.Size.Height);
            theControl.Location = back;
        }

        private void EnlargeControl(Control theControl)
        {
            Size sz = new Size(theControl.Size.Width, theControl.Size.Height + this.menuStrip1.Size.Height);
            theControl.Size = sz;
        }

        private void ReduceControl(Control theControl)
        {
            Size sz = new Size(theControl.Size.Width, theControl.Size.Height - this.menuStrip1.Size.Height);
            theControl.Size = sz;
        }

        private void HandleUpperCellPaint(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Each grid's painting event passes its own grid, so rows are read from the grid that
            // is painting.
            HandleCellPaintingEvent(this.upperGrid, e);
        }

        private void HandleLowerCellPaint(object sender, DataGridViewCellPaintingEventArgs e)
        {
            HandleCellPaintingEvent(this.lowerGrid, e);
        }

        /// <summary>
        /// Colours the alternate colour column and, when context colours are enabled,
        /// the departure and arrival state cells.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleCellPaintingEvent(DataGridView dataGridView, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                //NO index -> we are dealing with the header row.
                return;
            }

            // The alternate colour changes only the ForeColor of the column or column pair named
            // by the setting; OFF and unknown values change nothing.
            switch (_liveSettings.alternateColourColumn)
            {
                case StbSettings.ALTERNATE_COLOUR_COLUMN.AIRPORTS:
                    if ((int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO == e.ColumnIndex)
                    {
                        e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
                    }
                    else if ((int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO == e.ColumnIndex)
                    {
                        e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
                    }
                    break;
                case StbSettings.ALTERNATE_COLOUR_COLUMN.FLIGHT_NUMBER:
                    if ((int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER == e.ColumnIndex)
                    {
                        e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
                    }
                    break;
                case StbSettings.ALTERNATE_COLOUR_COLUMN.STATES:
                    if ((int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION == e.ColumnIndex)
                    {
                        e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
                    }
                    else if ((int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION == e.ColumnIndex)
                    {
                        e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
                    }
                    break;
                case StbSettings.ALTERNATE_COLOUR_COLUMN.TIMES:
                    if ((int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME == e.ColumnIndex)
                    {
                        e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
                    }
                    else if ((int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME == e.ColumnIndex)
                    {
                        e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
                    }
                    break;
                case StbSettings.ALTERNATE_COLOUR_COLUMN.OFF:
                    break;
                default:
                    break;
            }

            // Context colours are applied after the alternate colour, so on the state columns they
            // override it whenever a state has a colour.
            if (_liveSettings.enableContextColours == false)
            {
                return;
            }

            if ((int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION == e.ColumnIndex)
            {
                // The row's INTERNAL_FLIGHT_DETAILS cell holds the Flights.InternalData object
                // whose normalised state selects the colours.
                DataGridViewRow r = dataGridView.Rows[e.RowIndex];
                DataGridViewCellCollection cc = r.Cells;
                Flights.InternalData internalValues = (Flights.InternalData)cc[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS].Value; //33
                switch (internalValues.normalisedDepartureState)
                {
                    case Flights.NORMALISED_DEPARTURE_STATE.CANCELLED:
                        // Each coloured state sets the text colour. The fill is applied only when
                        // transparentFill is false; otherwise the cell keeps the grid's
                        // background.
                        e.CellStyle.ForeColor = _liveSettings.cancelledTextColours.fore;
                        if (_liveSettings.cancelledTextColours.transparentFill == false)
                        {
                            e.CellStyle.BackColor = _liveSettings.cancelledTextColours.fill;
                        }
                        break;
                    case Flights.NORMALISED_DEPARTURE_STATE.CLOSED:
                        break;
                    case Flights.NORMALISED_DEPARTURE_STATE.DELAYED:
                        e.CellStyle.ForeColor = _liveSettings.delayedTextColours.fore;
                        if (_liveSettings.delayedTextColours.transparentFill == false)
                        {
                            e.CellStyle.BackColor = _liveSettings.delayedTextColours.fill;
                        }
                        break;
                    case Flights.NORMALISED_DEPARTURE_STATE.DEPARTED:
                    // Departed, taxi and departed-from-reality-bubble share the departed colours,
                    // and boarding and final call share the boarding colours. Closed, scheduled
                    // and unset states keep the defaults.
                    case Flights.NORMALISED_DEPARTURE_STATE.TAXI:
                    case Flights.NORMALISED_DEPARTURE_STATE.DEPARTED_FROM_REALITY_BUBBLE:
                        e.CellStyle.ForeColor = _liveSettings.departedTextColours.fore;
                        if (_liveSettings.departedTextColours.transparentFill == false)
                        {
                            e.CellStyle.BackColor = _liveSettings.departedTextColours.fill;
                        }
                        break;
                    case Flights.NORMALISED_DEPARTURE_STATE.BOARDING:
                    case Flights.NORMALISED_DEPARTURE_STATE.FINAL_CALL:
                        e.CellStyle.ForeColor = _liveSettings.boardingTextColours.fore;
                        if (_liveSettings.boardingTextColours.transparentFill == false)
                        {
                            e.CellStyle.BackColor = _liveSettings.boardingTextColours.fill;
                        }
                        break;
                    case Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED:
                    case Flights.NORMALISED_DEPARTURE_STATE.NO_VALUE:
                    default:
                        break;

                }
            }
            else if ((int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION == e.ColumnIndex)
            {
                DataGridViewRow r = dataGridView.Rows[e.RowIndex];
                DataGridViewCellCollection cc = r.Cells;
                Flights.InternalData internalValues = (Flights.InternalData)cc[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS].Value; //33
                switch (internalValues.normalisedArrivalState)
                {
                    // On the arrival side, baggage reclaim uses the arrived colours and delayed
                    // uses the delayed colours. Landed, cancelled and unset states end in break
                    // and keep the grid's own colours.
                    case Flights.NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM:
                        e.CellStyle.ForeColor = _liveSettings.arrivedTextColours.fore;
                        if (_liveSettings.arrivedTextColours.transparentFill == false)
                        {
                            e.CellStyle.BackColor = _liveSettings.arrivedTextColours.fill;
                        }
                        break;

                    case Flights.NORMALISED_ARRIVAL_STATE.LANDED:
                        break;

                    case Flights.NORMALISED_ARRIVAL_STATE.CANCELLED:
                    case Flights.NORMALISED_ARRIVAL_STATE.NO_VALUE:
                    default:
                        break;


                        e.CellStyle.ForeColor = _liveSettings.cancelledTextColours.fore;
                        if (_liveSettings.cancelledTextColours.transparentFill == false)
                        {
                            e.CellStyle.BackColor = _liveSettings.cancelledTextColours.fill;
                        }
                        break;
                    case Flights.NORMALISED_ARRIVAL_STATE.DELAYED:
                        e.CellStyle.ForeColor = _liveSettings.delayedTextColours.fore;
                        if (_liveSettings.delayedTextColours.transparentFill == false)
                        {
                            e.CellStyle.BackColor = _liveSettings.delayedTextColours.fill;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Tells the user how to show or hide the action bar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toggleActionBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This only explains the shortcut; the toggle itself is done in HandleKeyPress.
            MessageBox.Show("Press the Ctrl key to show or hide the action bar.  All menus on the " +
                            "action bar must be closed first."
                            );
        }


    }
}
