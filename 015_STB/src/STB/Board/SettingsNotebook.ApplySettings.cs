/*
 * Copies the settings object into the notebook's controls and copies the user's edits back into
 * it. ApplySettingsToForm sets _supressEvents while it fills the tabs, so the change handlers do
 * not write the values straight back, and it restores the unsaved flag it found on entry. Each
 * handler checks _supressEvents, updates _settings, then marks the settings unsaved and shows that
 * mark. The colour buttons and their sample pictures all go through ChooseColour. The reset
 * handler must mark the settings unsaved after it refills the form, because filling the form puts
 * the old flag back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using STB.DeployableObjects;
using STB.Messages;

namespace STB.Board
{
    /// <summary>
    /// The notebook's handlers and helpers that no other piece holds: the form is filled from the
    /// settings, and the colour, font, language, reset and prediction controls are handled.
    /// </summary>
    public sealed partial class SettingsNotebook : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows the current settings in every tab. Called when the notebook opens and after the
        /// settings are loaded or reset; the change events it raises are suppressed.
        /// </summary>
        public void ApplySettingsToForm()
        {
            // The entry trace line is matched by an exit line at the end of the method, so a
            // missing exit line in the trace shows the fill stopped partway.
            if (TraceLog.isActive) TraceLog.Write("> SettingsNotebook.ApplySettingsToForm()");
            // Set before any control is touched: each assignment below can raise a Checked, Text
            // or selection event, and the handlers return early while this is true. It is cleared
            // only at the very end of the method.
            _supressEvents = true;
            // Some handlers mark the settings unsaved whatever the suppress flag; filling the form
            // changes nothing, so the flag is kept as it was.
            bool unSavedValues = _settings.unSavedValues;

            // Board control
            AlwaysOnTopControl.Checked = _settings.alwaysOnTopValue;
            ScrollBarsControl.Checked = _settings.areScrollBarsEnabled;
            AutoConnectControl.Checked = _settings.autoConnect;
            AutoFollowAirportControl.Checked = _settings.autoFollowAirport;
            AutoDock.Checked = _settings.autoDock;
            AutoLayoutCtrl.Checked = _settings.autoLayout;
            disposeSimConnect.Checked = _settings.disposeSimConnect;
            FSPreviousKeyControl.Text = _settings.fsPreviousKey;
            FSNextKeyControl.Text = _settings.fsNextKey;
            FSArrivalsKeyControl.Text = _settings.fsArrivalsKey;
            FSDeparturesKeyControl.Text = _settings.fsDeparturesKey;
            // The languages are added only when the list is empty, so refilling the form after a
            // reset does not list them twice.
            if (LanguageControl.Items.Count == 0) LanguageControl.Items.AddRange(_settings.languagesSupported);
            LanguageControl.SelectedItem = _settings.language;

            // Data interpretation (periods are held in seconds and shown in minutes)
            HideDepartedDeparturesControl.Checked = _settings.hideDepartedDepartures;
            hideDuplicatesControl.Checked = _settings.hideDuplicates;
            HideIncompleteFlightsControl.Checked = _settings.hideIncomplete;
            hideNISAircraftControl.Checked = _settings.hideNotInService;
            ShowTodaysDataOnly.Checked = _settings.showTodaysDataOnly;
            AirportRealityBubbleControl.Checked = _settings.listAirportsOutsideBubble;
            FoldToUpperControl.Checked = _settings.foldToUpperCase;
            RecoverStuckAircraftControl.Checked = _settings.recoverStuckAircraft;
            RecoverTaxiInKillControl.Checked = _settings.recoverTaxiInKill;
            SwitchOnShadowControl.Checked = _settings.switchViewForShadow;
            UseSTBServerDeleteAIControl.Checked = _settings.useSTBServerForDeleteAI;
            ApproachSeparationControl.Checked = _settings.enforceApproachSeparation;
            HonourIfrSliders.Checked = _settings.honourIfrSliders;
            HonourVfrSliders.Checked = _settings.honourVfrSliders;
            DefaultNonBglDepTimesCtrl.Checked = _settings.defaultNonBglDepTime;
            DefaultNonBglArrTimesCtrl.Checked = _settings.defaultNonBglArrTime;
            EnableUT2Support.Checked = _settings.ut2Enabled;
            // Shown in whole minutes: for example, 3600 seconds shows as 60.
            NotInServicePeriodControl.Text = (_settings.notInServicePeriod / 60).ToString();
            RemoveDelayedFlightControl.Text = (_settings.delayedFlightPeriod / 60).ToString();
            BaggageReclaimPeriodControl.Text = (_settings.baggageReclaimPeriod / 60).ToString();
            RemoveDeparturesPeriodControl.Text = (_settings.removeDeparturesPeriod / 60).ToString();
            RemainsInViewPeriodControl.Text = (_settings.remainsInViewPeriod / 60).ToString();
            TerminatedArrivalPeriodControl.Text = (_settings.terminatedFlightPeriod / 60).ToString();
            DelayClosedFlightControl.Text = (_settings.closedFlightPeriod / 60).ToString();
            ExtendFinalCallCtrl.Text = (_settings.finalCallExtendedPeriod / 60).ToString();
            // Already held in minutes, so it is shown without conversion.
            ArrivalScheduleOffsetControl.Text = _settings.arrivalOffsetMinutes.ToString();
            AirportMovementThresholdControl.Text = _settings.airportMovementThreshold.ToString();
            DistancePrecisionControl.Text = _settings.distancePrecision.ToString();
            // Shown in hours rather than minutes: for example, 7200 seconds shows as 2.
            PredictionPeriodControl.Text = (_settings.predictionPeriod / 3600).ToString();
            ChaseInitialDistance.Text = _settings.chaseInitialDistance.ToString();
            ChaseInitialBearing.Text = _settings.chaseInitialBearing.ToString();
            ChaseAltitudeOffsetControl.Text = _settings.chaseAltitudeOffset.ToString();
            FollowAIInitialDistanceControl.Text = _settings.followAiDistance.ToString();
            DepartureFlapsCtrl.Text = _settings.defaultFlapsHandle.ToString();
            MinimumSeparationControl.Text = _settings.minimumSeparation.ToString();
            WarpDecisionPointControl.Text = _settings.warpDecisionPoint.ToString();
            // The two final-call boxes are complementary: any event other than the avionics switch
            // shows the seat-belt choice.
            AvionicsFinalCall.Checked = _settings.finalCallEvent == UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH;
            SeatBeltFinalCall.Checked = !AvionicsFinalCall.Checked;

            // Presentation
            SummaryModeButton.Checked = _settings.displayMode == StbSettings.DISPLAY_MODE.SUMMARY;
            HistoricalModeButton.Checked = _settings.displayMode == StbSettings.DISPLAY_MODE.DETAIL;
            PredictionModeButton.Checked = _settings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS;
            // Must follow the mode buttons, because it reads the Checked value just set: the
            // period controls are enabled only in prediction mode.
            SetPredictionControlsState(PredictionModeButton.Checked);
            // The argument is true whenever summary is not the mode, so detail and prediction both
            // pass true.
            SetTerminatedVisibility(!SummaryModeButton.Checked);
            AirlineLogoWidthControl.Text = _settings.airlineLogoWidth.ToString();
            AirlineLogoHeightControl.Text = _settings.airlineLogoHeight.ToString();
            AirportLogoWidthControl.Text = _settings.airportLogoWidth.ToString();
            AirportLogoHeightControl.Text = _settings.airportLogoHeight.ToString();
            UserLogosPathControl.Text = _settings.userLogoPath;
            AirportSampleCtrl.Text = _settings.airportSample;
            // One box per package, ticked only when it matches the setting. A package not listed
            // here leaves every box unticked.
            myTrafficXLogoCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.MY_TRAFFIC_X;
            ut2AiLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.UT2;
            trafficXLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.TRAFFIC_X;
            orbxLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.ORBX_FTX;
            woaiLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.WOAI;
            noAiLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.NONE;
            mtxUt2LogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.MTX_UT2;
            trafficGlobalLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.JF_TRAFFIC_GLOBAL;
            // Ticks the column boxes of the three column lists. Done here so a reset also
            // refreshes them.
            ApplyColumnsToForm();

            // Fonts and colours
            RowTextFontControl.Text = FontToString(_settings.rowTextFont);
            ColumnHeadingFontControl.Text = FontToString(_settings.columnHeadingFont);
            BoardHeadingFontControl.Text = FontToString(_settings.boardHeadingFont);
            RadioAndIndicatorsFontControl.Text = FontToString(_settings.rbiFont);
            FSDateFontCtrl.Text = FontToString(_settings.fsDateFont);
            FSTimeFontCtrl.Text = FontToString(_settings.fsTimeFont);
            AirportFontControl.Text = FontToString(_settings.airportSelectionFont);
            MsgBoxFontCtrl.Text = FontToString(_settings.msgBoxFont);
            RowTextColourSample.BackColor = _settings.rowTextColour;
            ColumnHeadingColourSample.BackColor = _settings.columnHeadingColour;
            BoardHeadingColourSample.BackColor = _settings.boardHeadingColour;
            BoardBackColourSample.BackColor = _settings.boardBackColour;
            Row1BackColourSample.BackColor = _settings.row1BackColour;
            Row2BackColourSample.BackColor = _settings.row2BackColour;
            ControlsBackColourSample.BackColor = _settings.controlsBackColour;
            FlightsHeadingBackColorSample.BackColor = _settings.flightHeadingBackColour;
            CAC_Colour.BackColor = _settings.alternateColumnColour;
            // Exactly one of the five column-colour choices is ticked for each known value. The
            // colour controls are enabled unless the choice is OFF.
            CAC_Off.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.OFF;
            CAC_Airport.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.AIRPORTS;
            CAC_Schedule.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.TIMES;
            CAC_Code.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.FLIGHT_NUMBER;
            CAC_Remark.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.STATES;
            SetCacControlState(!CAC_Off.Checked);
            CC_EnableControl.Checked = _settings.enableContextColours;
            // Each context (boarding, departed, arrived, delayed, cancelled) fills its sample box
            // and its transparent-fill box from the same colour record.
            ApplyTextColour(_settings.boardingTextColours, CC_BoardingSample, CC_BoardingTFill);
            ApplyTextColour(_settings.departedTextColours, CC_DepartedSample, CC_DepartedTFill);
            ApplyTextColour(_settings.arrivedTextColours, CC_ArrivedSample, CC_ArrivedTFill);
            ApplyTextColour(_settings.delayedTextColours, CC_DelayedSample, CC_DelayedTFill);
            ApplyTextColour(_settings.cancelledTextColours, CC_CancelledSample, CC_CancelledTFill);
            // Called after the enable box and every sample are set, so it sees the final state.
            SetContextColourControlsState();

            // Deployment and the links: UT2's hot key from its own configuration, the ports and
            // host from the board's .exe.config.
            ut2HotKeyControl.Text = Ut2Deployer.IsInstalled() ? _ut2.GetHotKey() : "";
            ut2XmitPortControl.Text = _stbExeConfig.ut2TransmissionPort.ToString();
            SimHostNameCtrl.Text = _stbExeConfig.StbDataServerHost;
            StbDsPortControl.Text = _stbExeConfig.StbDataServerPort.ToString();
            SetUt2ControlState();
            UpdateDeploymentLabelsVisibilty();

            // Puts back the flag captured at entry, undoing any handler that marked the settings
            // unsaved while the form was filled.
            _settings.unSavedValues = unSavedValues;
            SetUnSavedValuesVisibility(unSavedValues);
            // From here on the change handlers act on the user's edits again.
            _supressEvents = false;
            if (TraceLog.isActive) TraceLog.Write("< SettingsNotebook.ApplySettingsToForm()");
        }

        /// <summary>
        /// Ticks each column check box when its column is visible in its list (the lists are
        /// indexed by the board's AI_DATA_TABLE_COLUMNS, as the check box handlers index them).
        /// </summary>
        private void ApplyColumnsToForm()
        {
            // Each row holds the check box, the column list it reads from (arrivals, departures or
            // all flights) and the column index into that list. The all-flights list has separate
            // departure and arrival boxes for airports, states, stands, runways and distances.
            object[,] columns = {
                { ShowArrCallSignCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME },
                { ShowArrAirlineNameCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME },
                { ShowArrLogoCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO },
                { ShowArrFlightNumCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER },
                { ShowArrFlightTypeCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE },
                { ShowArrAirportNameCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION },
                { ShowArrAirportCodesCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO },
                { ShowArrStateDescCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION },
                { ShowArrGateCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING },
                { ShowArrRunwayCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY },
                { ShowArrAircraftTypeCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE },
                { ShowArrAircraftRegCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_ID },
                { ShowArrFsIdCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID },
                { ShowArrFsStateCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE },
                { ShowArrAircraftTitleCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE },
                { ShowArrDistCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE },
                { ShowArrSpeedCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.SPEED },
                { ShowArrAltCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ALTITUDE },
                { ShowArrHeadingCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.HEADING },
                { ShowArrUt2IdCtrl, _settings.arrColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_DB_ID },
                { ShowDepCallSignCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME },
                { ShowDepAirlineNameCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME },
                { ShowDepLogoCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO },
                { ShowDepFlightNumCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER },
                { ShowDepFlightTypeCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE },
                { ShowDepAirportNameCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION },
                { ShowDepAirportCodesCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO },
                { ShowDepStateDescCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION },
                { ShowDepGateCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING },
                { ShowDepRunwayCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY },
                { ShowDepAircraftTypeCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE },
                { ShowDepAircraftRegCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_ID },
                { ShowDepFsIdCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID },
                { ShowDepFsStateCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE },
                { ShowDepAircraftTitleCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE },
                { ShowDepDistCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE },
                { ShowDepSpeedCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.SPEED },
                { ShowDepAltCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ALTITUDE },
                { ShowDepHeadingCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.HEADING },
                { ShowDepUt2IdCtrl, _settings.depColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_DB_ID },
                { ShowAllCallSignCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME },
                { ShowAllAirlineNameCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME },
                { ShowAllLogoCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO },
                { ShowAllFlightNumCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER },
                { ShowAllFlightTypeCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE },
                { ShowAllDepAirportNameCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION },
                { ShowAllDepAirportCodesCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO },
                { ShowAllArrAirportNameCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION },
                { ShowAllArrAirportCodesCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO },
                { ShowAllDepStateDescCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION },
                { ShowAllArrStateDescCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION },
                { ShowAllDepGateCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING },
                { ShowAllArrGateCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING },
                { ShowAllDepRunwayCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY },
                { ShowAllArrRunwayCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY },
                { ShowAllAircraftTypeCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE },
                { ShowAllAircraftRegCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_ID },
                { ShowAllFsIdCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID },
                { ShowAllFsStateCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE },
                { ShowAllAircraftTitleCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE },
                { ShowAllDepDistCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE },
                { ShowAllArrDistCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE },
                { ShowAllSpeedCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.SPEED },
                { ShowAllAltCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.ALTITUDE },
                { ShowAllHeadingCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.HEADING },
                { ShowAllUt2IdCtrl, _settings.allColProps, TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_DB_ID } };

            // GetLength(0) is the number of rows. Each row is handled on its own, so one short
            // list skips only its own boxes.
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                // Every middle cell must be an ArrayList and every list entry an
                // AIColumnProperties, or the cast throws.
                ArrayList list = (ArrayList)columns[i, 1];
                // Unboxing the stored enum straight to int works because int is the enum's default
                // underlying type. The value is the column's position in its list: with a
                // five-entry list, index 12 is skipped by the test below.
                int column = (int)columns[i, 2];
                // Settings without column definitions (none saved yet) leave the boxes as they are.
                if (column < list.Count) ((CheckBox)columns[i, 0]).Checked = ((AIColumnProperties)list[column]).visible;
            }
        }

        private void ApplyTextColour(StbSettings.TextColour colours, TextBox sample, CheckBox transparentFill)
        {
            // The text box shows the context's text colour on its fill colour, as a row in that
            // state would look.
            sample.ForeColor = colours.fore;
            sample.BackColor = colours.fill;
            transparentFill.Checked = colours.transparentFill;
        }

        /// <summary>
        /// The prediction period applies only in the prediction display mode.
        /// </summary>
        private void SetPredictionControlsState(bool isEnabled)
        {
            // Both the label and the box are switched, so the whole control reads as unavailable
            // outside prediction mode.
            PredictionPeriodLabel.Enabled = isEnabled;
            PredictionPeriodControl.Enabled = isEnabled;
        }

        /// <summary>
        /// Opens the colour dialogue on the current colour. On OK the sample shows the new colour,
        /// which is returned, and the settings are marked unsaved; otherwise the colour is kept.
        /// </summary>
        private Color ChooseColour(PictureBox sample, Color currentColour)
        {
            // The dialogue opens on the current colour, so OK without any change returns the same
            // colour.
            aColourDialogue.Color = currentColour;
            // Shown modally with the notebook as owner. Any result other than OK, such as Cancel
            // or closing the dialogue, takes the final return path.
            if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                sample.BackColor = aColourDialogue.Color;
                // Marked unsaved on every OK, even when the colour picked equals the old one.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                return aColourDialogue.Color;
            }
            // Returning the colour passed in makes the caller's assignment a no-op on cancel.
            return currentColour;
        }

        /// <summary>
        /// Writes the chosen colour back into the setting. The sample was already repainted inside
        /// ChooseColour.
        /// </summary>
        private void BoardBackColorButton_Click(object sender, System.EventArgs e)
        {
            _settings.boardBackColour = ChooseColour(BoardBackColourSample, _settings.boardBackColour);
        }

        /// <summary>
        /// Clicking the sample behaves exactly like its button, so both paths share one handler.
        /// </summary>
        private void BoardBackColourSample_Click(object sender, System.EventArgs e)
        {
            BoardBackColorButton_Click(sender, e);
        }

        /// <summary>
        /// Same pattern as the board background: the setting takes whatever ChooseColour returns.
        /// </summary>
        private void BoardHeadingColourButton_Click(object sender, System.EventArgs e)
        {
            _settings.boardHeadingColour = ChooseColour(BoardHeadingColourSample, _settings.boardHeadingColour);
        }

        /// <summary>
        /// Delegates to the button handler so the sample and the button cannot drift apart.
        /// </summary>
        private void BoardHeadingColourSample_Click(object sender, System.EventArgs e)
        {
            BoardHeadingColourButton_Click(sender, e);
        }

        /// <summary>
        /// Column heading colour, chosen through the shared colour dialogue.
        /// </summary>
        private void ColumnHeadingColourButton_Click(object sender, System.EventArgs e)
        {
            _settings.columnHeadingColour = ChooseColour(ColumnHeadingColourSample, _settings.columnHeadingColour);
        }

        /// <summary>
        /// A click on the sample opens the same dialogue as the button.
        /// </summary>
        private void ColumnHeadingColourSample_Click(object sender, System.EventArgs e)
        {
            ColumnHeadingColourButton_Click(sender, e);
        }

        /// <summary>
        /// Odd-row background colour; the second row colour below is handled the same way.
        /// </summary>
        private void Row1BackColourButton_Click(object sender, System.EventArgs e)
        {
            _settings.row1BackColour = ChooseColour(Row1BackColourSample, _settings.row1BackColour);
        }

        /// <summary>
        /// A click on the sample opens the same dialogue as the button.
        /// </summary>
        private void Row1BackColourSample_Click(object sender, System.EventArgs e)
        {
            Row1BackColourButton_Click(sender, e);
        }

        /// <summary>
        /// Even-row background colour, from the same dialogue.
        /// </summary>
        private void Row2BackColourButton_Click(object sender, System.EventArgs e)
        {
            _settings.row2BackColour = ChooseColour(Row2BackColourSample, _settings.row2BackColour);
        }

        /// <summary>
        /// A click on the sample opens the same dialogue as the button.
        /// </summary>
        private void Row2BackColourSample_Click(object sender, System.EventArgs e)
        {
            Row2BackColourButton_Click(sender, e);
        }

        /// <summary>
        /// Row text colour, from the same dialogue.
        /// </summary>
        private void RowTextColourButton_Click(object sender, System.EventArgs e)
        {
            _settings.rowTextColour = ChooseColour(RowTextColourSample, _settings.rowTextColour);
        }

        /// <summary>
        /// A click on the sample opens the same dialogue as the button.
        /// </summary>
        private void RowTextColourSample_Click(object sender, System.EventArgs e)
        {
            RowTextColourButton_Click(sender, e);
        }

        /// <summary>
        /// The controls background sample forwards to its button handler, like the other samples.
        /// </summary>
        private void ControlsBackColourSample_Click(object sender, System.EventArgs e)
        {
            ControlsBackColourButton_Click(sender, e);
        }

        private void BoardHeadingFontButton_Click(object sender, System.EventArgs e)
        {
            // A null result, as on cancel, leaves the font setting as it was.
            Font selectedFont = FontButton_Click(BoardHeadingFontControl, _settings.boardHeadingFont);
            if (selectedFont != null) _settings.boardHeadingFont = selectedFont;
        }

        private void ColumnHeadingFontButton_Click(object sender, System.EventArgs e)
        {
            // Same rule: the column heading font changes only when a font comes back.
            Font selectedFont = FontButton_Click(ColumnHeadingFontControl, _settings.columnHeadingFont);
            if (selectedFont != null) _settings.columnHeadingFont = selectedFont;
        }

        /// <summary>
        /// Puts the default settings into the notebook; they take effect on OK (Cancel drops them).
        /// </summary>
        private void SettingsResetButton_Click(object sender, System.EventArgs e)
        {
            // Overwrites every value in the settings object with its default. The form is then
            // refilled so the tabs show the defaults.
            _settings.SetDefaults();
            // This call restores the unsaved flag it found on entry, which is why the flag is set
            // again afterwards.
            ApplySettingsToForm();
            // The defaults may change connection values, so a reconnect is requested as mandatory.
            SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            // Must come after ApplySettingsToForm: set before it, the flag would be put back to
            // its earlier value.
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// The language and its code are chosen together from the supported lists; the board's
        /// texts and text tables follow the language when it restarts.
        /// </summary>
        private void LanguageControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Looked up before the suppression check; a null or unknown selection gives -1.
            int index = Array.IndexOf(_settings.languagesSupported, LanguageControl.SelectedItem);
            // Ignores the event while the form is being filled, and also a selection that is not
            // in the supported list.
            if (_supressEvents || index < 0) return;
            // Name and code are taken at the same index, so the two supported arrays must stay
            // parallel: index 2 gives the third name and the third code.
            _settings.language = _settings.languagesSupported[index];
            _settings.languageCode = _settings.languageCodesSupported[index];
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            // Asks for a board restart rather than a reconnect.
            SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
        }

        private void HideDepartedDeparturesControl_CheckedChanged(object sender, System.EventArgs e)
        {
            // Ignored while the form is being filled, so ApplySettingsToForm does not write the
            // value straight back.
            if (!_supressEvents)
            {
                _settings.hideDepartedDepartures = HideDepartedDeparturesControl.Checked;
                // Besides marking the settings unsaved, this sets _displayModeChanged, since the
                // change affects which departures the board shows.
                _displayModeChanged = true;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
    }
}
