/*
 * Keeps the settings form's column-visibility choices in step with its check boxes, and also
 * handles a few text, colour and font controls. Each check-box handler runs the same steps. It
 * returns at once while _supressEvents is true. Otherwise it looks up one AIColumnProperties entry
 * by the integer value of an AI_DATA_TABLE_COLUMNS member, copies the box's Checked state into
 * that entry's visible flag, sets _settings.unSavedValues and calls
 * SetUnSavedValuesVisibility(true). The first group of handlers writes into arrColProps and the
 * "All Flights" group writes into allColProps; both are fields of the shared _settings object. The
 * handlers only change settings in memory and flag them as unsaved; nothing here writes them to
 * storage or clears the flag.
 */
using System;
using System.Windows.Forms;
using STB.Messages;
using STB.Simulator;

namespace STB.Board
{
	/// <summary>
	/// Summary description for Notebook.
	/// </summary>
	public sealed partial class SettingsNotebook : System.Windows.Forms.Form
	{		

        #region event handlers

        /// <summary>
        /// shows/hides the status description
        /// </summary>
        private void ShowArrStateDescCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            // While _supressEvents is true the handler does nothing: the column entry,
            // unSavedValues and the unsaved indicator all stay as they were. Code can therefore
            // set Checked under that flag to mirror stored settings into the boxes without the
            // form reporting a user change.
            if (!_supressEvents)
            {
                // Every handler wraps its work in a ">" entry trace and a "<" exit trace. Both are
                // skipped when TraceLog.isActive is false, so the trace strings are not built when
                // tracing is off.
                if (TraceLog.isActive) TraceLog.Write("> ShowArrStateDescCtrl_CheckedChanged()");
                // The column list is indexed by the integer value of an AI_DATA_TABLE_COLUMNS member, so the
                // check box, the enum member and the slot in arrColProps must name the same
                // column; an id outside the list's range throws when the box is toggled.
                AIColumnProperties col = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
                // Visibility follows Checked directly: a ticked box shows the column and a cleared
                // box hides it. The entry is not read first, so a repeated event with the same
                // state simply writes the same value again.
                col.visible = ShowArrStateDescCtrl.Checked;
                // The flag is raised on every change, without comparing against the value that was
                // loaded. Ticking a box and then clearing it again still leaves the settings
                // marked unsaved.
                _settings.unSavedValues = true;
                // The on-screen indicator is updated right after the flag, so the form and
                // _settings.unSavedValues both report pending changes at the same moment.
                SetUnSavedValuesVisibility(true);
                // This exit trace carries only the method name, so a log does not show which state
                // the state-description column ended in.
                if (TraceLog.isActive) TraceLog.Write("< ShowArrStateDescCtrl_CheckedChanged()");
            }
        }
        /// <summary>
        /// shows/hides the arrivals gate
        /// </summary>
        private void ShowArrGateCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrGateCtrl_CheckedChanged()");
                // Same pattern as the other arrival check boxes: the box state is written into the
                // arrivals column entry whose slot is given by the AI_DATA_TABLE_COLUMNS member.
                AIColumnProperties col = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
                // The gate box drives the ARRIVAL_PARKING slot, so the box label and the enum
                // member use different words for the same column.
                col.visible = ShowArrGateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                // Like the state-description handler, this exit trace omits the new visible value.
                if (TraceLog.isActive) TraceLog.Write("< ShowArrGateCtrl_CheckedChanged()");
            }
        }
        /// <summary>
        /// shows/hides the arrivals runway
        /// </summary>
        private void ShowArrRunwayCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrRunwayCtrl_CheckedChanged()");
                // The exit trace below reads col.visible after the assignment. The log therefore
                // shows the value actually held by the entry, not just the box state.
                AIColumnProperties col = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY];
                col.visible = ShowArrRunwayCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				// The value is appended through bool-to-string conversion. An unchecked box logs
				// "...CheckedChanged() Visible:False" and a checked one logs "Visible:True".
				if (TraceLog.isActive) TraceLog.Write("< ShowArrRunwayCtrl_CheckedChanged() Visible:"+col.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrivals distance
        /// </summary>
        private void ShowArrDistCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrDistCtrl_CheckedChanged()");
                // Distance for arrivals uses ARRIVAL_DISTANCE; the combined list has its own
                // ARRIVAL_DISTANCE and DEPARTURE_DISTANCE boxes further down.
                AIColumnProperties col = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE];
                col.visible = ShowArrDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrDistCtrl_CheckedChanged() Visible:"+col.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrivals speed
        /// </summary>
        private void ShowArrSpeedCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrSpeedCtrl_CheckedChanged()");
                // SPEED has no arrival or departure prefix. This handler touches only arrColProps,
                // while the all-flights speed box writes the SPEED slot of allColProps, so each
                // list keeps its own speed visibility.
                AIColumnProperties col = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.SPEED];
                col.visible = ShowArrSpeedCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrSpeedCtrl_CheckedChanged() Visible:"+col.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrivals alt
        /// </summary>
        private void ShowArrAltCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrAltCtrl_CheckedChanged()");
                // ALTITUDE, like SPEED and HEADING, is a single member used by both lists. Here it
                // addresses the arrivals entry only.
                AIColumnProperties col = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ALTITUDE];
                col.visible = ShowArrAltCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrAltCtrl_CheckedChanged() Visible:"+col.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrivals heading
        /// </summary>
        private void ShowArrHeadingCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrHeadingCtrl_CheckedChanged()");
                // HEADING is the last of the three prefix-free motion columns the arrivals list
                // exposes through its own boxes.
                AIColumnProperties col = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.HEADING];
                col.visible = ShowArrHeadingCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrHeadingCtrl_CheckedChanged() Visible:"+col.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrival's airport names
        /// </summary>
        private void ShowArrAirportNameCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrAirportNameCtrl_CheckedChanged()");
                // The arrivals airport-name box writes DEPARTURE_AIRPORT_DESCRIPTION, not an
                // ARRIVAL_ member, so in this list the box controls the departure-airport column.
                // Remapping this member changes which column the box shows or hides.
                AIColumnProperties col = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION];
                col.visible = ShowArrAirportNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrAirportNameCtrl_CheckedChanged() Visible:"+col.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrival's airport codes
        /// </summary>
        private void ShowArrAirportCodesCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write(">  ShowArrAirportCodesCtrl_CheckedChanged()");
                // The codes box follows the same mapping as the name box: it drives
                // DEPARTURE_AIRPORT_ICAO in arrColProps. The local is named iCol from here on and
                // plays the same role as col above.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
                iCol.visible = ShowArrAirportCodesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrAirportCodesCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrival's aircraft type
        /// </summary>
        private void ShowArrAircraftTypeCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrAircraftTypeCtrl_CheckedChanged()");
                // AIRCRAFT_TYPE and AIRCRAFT_TITLE are separate slots with separate boxes, so type
                // and title can be shown or hidden independently.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
                iCol.visible = ShowArrAircraftTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrAircraftTypeCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrival's aircraft title
        /// </summary>
        private void ShowArrAircraftTitleCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrAircraftTitleCtrl_CheckedChanged()");
                // Title visibility is held in its own entry, so hiding the type column leaves this
                // one unchanged.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
                iCol.visible = ShowArrAircraftTitleCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrAircraftTitleCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrival's aircraft registration
        /// </summary>
        private void ShowArrAircraftRegCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrAircraftRegCtrl_CheckedChanged()");
                // The registration box writes the ATC_ID slot, so the box name and the enum member
                // use different terms.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_ID];
                iCol.visible = ShowArrAircraftRegCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrAircraftRegCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrivals flight sim id status column
        /// </summary>
        private void ShowArrFsIdCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrFsIdCtrl_CheckedChanged()");
                // FS_OBJECT_ID gets its own entry in the arrivals list. The all-flights list has a
                // matching box that writes the same member into allColProps.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                iCol.visible = ShowArrFsIdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrFsIdCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrivals flight sim state
        /// </summary>
        private void ShowArrFsStateCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrFsStateCtrl_CheckedChanged()");
                // The sim-state box maps to NLS_FS_STATE.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE];
                iCol.visible = ShowArrFsStateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrFsStateCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrivals sim interface id
        /// </summary>
        private void ShowArrUt2IdCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrUt2IdCtrl_CheckedChanged()");
                // UT2_DB_ID is toggled like any other column. The cast still requires the slot to
                // hold an AIColumnProperties.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_DB_ID];
                iCol.visible = ShowArrUt2IdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrUt2IdCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrival's airline name
        /// </summary>
        private void ShowArrAirlineNameCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrAirlineNameCtrl_CheckedChanged()");
                // The airline-name box writes PUBLIC_AIRLINE_NAME and the call-sign box writes
                // ATC_AIRLINE_NAME, so the two names are independent columns.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
                iCol.visible = ShowArrAirlineNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrAirlineNameCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrival's airline call sign
        /// </summary>
        private void ShowArrCallSignCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrCallSignCtrl_CheckedChanged()");
                // The call-sign box maps to ATC_AIRLINE_NAME rather than a member named for call
                // signs.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
                iCol.visible = ShowArrCallSignCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrCallSignCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arriavl's airline logo
        /// </summary>
        private void ShowArrLogoCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowArrLogoCtrl_CheckedChanged()");
                // The logo column is toggled through AIRLINE_LOGO exactly like the text columns.
                // The handler makes no distinction for image content.
                AIColumnProperties iCol = (AIColumnProperties)_settings.arrColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO];
                iCol.visible = ShowArrLogoCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowArrLogoCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }

        //==============================
        // All Flights Checkboxes
        //==============================

        /// <summary>
        /// shows/hides the all flights airline name
        /// </summary>
        private void ShowAllAirlineNameCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            // The "All Flights" handlers keep the same guard, so loading values into these boxes
            // under _supressEvents leaves allColProps untouched as well.
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllAirlineNameCtrl_CheckedChanged()");
                // The combined flight list is read from allColProps but indexed with the same
                // AI_DATA_TABLE_COLUMNS members as the arrivals list, so both lists share one numbering of
                // columns, and a member here addresses a slot of allColProps.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
                // Only allColProps changes here. The arrivals airline-name entry keeps whatever
                // its own box last set.
                iCol.visible = ShowAllAirlineNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllAirlineNameCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights airline call sign
        /// </summary>
        private void ShowAllCallSignCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllCallSignCtrl_CheckedChanged()");
                // The call-sign box for all flights maps to ATC_AIRLINE_NAME, mirroring the
                // arrivals mapping but in the other list.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
                iCol.visible = ShowAllCallSignCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllCallSignCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights logos
        /// </summary>
        private void ShowAllLogoCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllLogoCtrl_CheckedChanged()");
                // The logo entry in allColProps is independent of the arrivals logo entry, even
                // though both use AIRLINE_LOGO.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO];
                iCol.visible = ShowAllLogoCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllLogoCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights flight numbers
        /// </summary>
        private void ShowAllFlightNumCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            // flight num 
            if (!_supressEvents)
            {
                // The trace text spells the name "ShowAllFlightNumCtl", which differs from the
                // method name, so log searches must use the traced spelling.
                if (TraceLog.isActive) TraceLog.Write("> ShowAllFlightNumCtl_CheckedChanged()");
                // Among these handlers, TB_FLIGHT_NUMBER is toggled only in allColProps; no
                // arrivals box writes this slot.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
                iCol.visible = ShowAllFlightNumCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllFlightNumCtl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights public flight type
        /// </summary>
        private void ShowAllFlightTypeCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            // flight type public or char
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllFlightTypeCtrl_CheckedChanged()");
                // NLS_FLIGHT_TYPE, like the flight number, is exposed as a box only for the
                // combined list in this file.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE];
                iCol.visible = ShowAllFlightTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllFlightTypeCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }

        /// <summary>
        /// shows/hides the departures state description
        /// </summary>
        private void ShowAllDepStateDescCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllDepStateDescCtrl_CheckedChanged()");
                // The combined list has both DEPARTURE_STATE_DESCRIPTION and
                // ARRIVAL_STATE_DESCRIPTION entries, each with its own box, so the two states can
                // be shown independently.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];
                iCol.visible = ShowAllDepStateDescCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				// This exit trace omits the visible value.
				if (TraceLog.isActive) TraceLog.Write("< ShowAllDepStateDescCtrl_CheckedChanged()");
            }

        }
        /// <summary>
        /// shows/hides the all flights departure airport name
        /// </summary>
        private void ShowAllDepAirportNameCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllDepAirportNameCtrl_CheckedChanged()");
                // In the combined list the departure airport name uses
                // DEPARTURE_AIRPORT_DESCRIPTION and the arrival airport name uses
                // ARRIVAL_AIRPORT_DESCRIPTION, so both airports can be shown side by side.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION];
                iCol.visible = ShowAllDepAirportNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllDepAirportNameCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights departure airport codes
        /// </summary>
        private void ShowAllDepAirportCodesCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write(">  ShowAllDepAirportCodesCtrl_CheckedChanged()");
                // The departure codes entry is DEPARTURE_AIRPORT_ICAO, the same member the
                // arrivals codes box uses, but here it is looked up in allColProps.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
                iCol.visible = ShowAllDepAirportCodesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllDepAirportCodesCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights departure gate
        /// </summary>
        private void ShowAllDepGateCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllDepGateCtrl_CheckedChanged()");
                // Departure gate maps to DEPARTURE_PARKING, the counterpart of ARRIVAL_PARKING in
                // the arrival-gate box.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING];
                iCol.visible = ShowAllDepGateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				// No visible value appears in this exit trace either.
				if (TraceLog.isActive) TraceLog.Write("< ShowAllDepGateCtrl_CheckedChanged()");
            }
        }
        /// <summary>
        /// shows/hides the all flights departure runway
        /// </summary>
        private void ShowAllDepRunwayCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllDepRunwayCtrl_CheckedChanged()");
                // Departure runway is DEPARTURE_RUNWAY; the arrival runway of the combined list is
                // toggled separately by its own box.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY];
                iCol.visible = ShowAllDepRunwayCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllDepRunwayCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights aircraft type
        /// </summary>
        private void ShowAllAircraftTypeCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllAircraftTypeCtrl_CheckedChanged()");
                // Aircraft type in the combined list is independent of the arrivals aircraft-type
                // entry, even though both use AIRCRAFT_TYPE.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
                iCol.visible = ShowAllAircraftTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllAircraftTypeCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights aircraft title
        /// </summary>
        private void ShowAllAircraftTitleCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllAircraftTitleCtrl_CheckedChanged()");
                // The combined list's title entry, like its type entry, takes the same member as
                // the arrivals list but a different list.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
                iCol.visible = ShowAllAircraftTitleCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllAircraftTitleCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights aircraft registration
        /// </summary>
        private void ShowAllAircraftRegCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllAircraftRegCtrl_CheckedChanged()");
                // Registration again maps to ATC_ID, here in allColProps.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_ID];
                iCol.visible = ShowAllAircraftRegCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllAircraftRegCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights departure distance
        /// </summary>
        private void ShowAllDepDistCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllDepDistCtrl_CheckedChanged()");
                // DEPARTURE_DISTANCE and ARRIVAL_DISTANCE are separate entries in the combined
                // list, each driven by its own box.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE];
                iCol.visible = ShowAllDepDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllDepDistCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// showes/hides the all flights speed
        /// </summary>
        private void ShowAllSpeedCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllSpeedCtrl_CheckedChanged()");
                // SPEED in allColProps is changed here without touching the arrivals speed entry.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.SPEED];
                iCol.visible = ShowAllSpeedCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllSpeedCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights altitude
        /// </summary>
        private void ShowAllAltCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllAltCtrl_CheckedChanged()");
                // The altitude entry of allColProps follows this box only.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ALTITUDE];
                iCol.visible = ShowAllAltCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllAltCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights heading
        /// </summary>
        private void ShowAllHeadingCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllHeadingCtrl_CheckedChanged()");
                // The heading entry of allColProps follows this box only.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.HEADING];
                iCol.visible = ShowAllHeadingCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllHeadingCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }

        /// <summary>
        /// shows/hides the all flights flight sim id status
        /// </summary>
        private void ShowAllFsIdCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllFsIdCtrl_CheckedChanged()");
                // FS_OBJECT_ID is flipped in the combined list; the arrivals list keeps its own
                // setting for the same member.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                iCol.visible = ShowAllFsIdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllFsIdCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights flight sim state
        /// </summary>
        private void ShowAllFsStateCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllFsStateCtrl_CheckedChanged()");
                // The combined list's sim-state column is NLS_FS_STATE, as in the arrivals list.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE];
                iCol.visible = ShowAllFsStateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllFsStateCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights sim interface id
        /// </summary>
        private void ShowAllUt2IdCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllUt2IdCtrl_CheckedChanged()");
                // UT2_DB_ID in allColProps follows this box.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_DB_ID];
                iCol.visible = ShowAllUt2IdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllUt2IdCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the arrivals state description
        /// </summary>
        private void ShowAllArrStateDescCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllArrStateDescCtrl_CheckedChanged()");
                // The arrival state description of the combined list uses ARRIVAL_STATE_DESCRIPTION,
                // separate from DEPARTURE_STATE_DESCRIPTION used by the departure box.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
                // The box state goes into the combined list only; the arrivals list's own
                // ARRIVAL_STATE_DESCRIPTION entry stays as its box set it.
                iCol.visible = ShowAllArrStateDescCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				// As with the departure state description, this exit trace omits the value.
				if (TraceLog.isActive) TraceLog.Write("< ShowAllArrStateDescCtrl_CheckedChanged()");
            }

        }
        /// <summary>
        /// shows/hides the all flights arrival airport name
        /// </summary>
        private void ShowAllArrAirportNameCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllArrAirportNameCtrl_CheckedChanged()");
                // ARRIVAL_AIRPORT_DESCRIPTION appears only in the combined list among these
                // handlers. The arrivals list uses DEPARTURE_AIRPORT_DESCRIPTION for its
                // airport-name box.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION];
                iCol.visible = ShowAllArrAirportNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllArrAirportNameCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights arrival airport codes
        /// </summary>
        private void ShowAllArrAirportCodesCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write(">  ShowAllArrAirportCodesCtrl_CheckedChanged()");
                // ARRIVAL_AIRPORT_ICAO is likewise written only into allColProps here.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                iCol.visible = ShowAllArrAirportCodesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllArrAirportCodesCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights arrival gate
        /// </summary>
        private void ShowAllArrGateCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllArrGateCtrl_CheckedChanged()");
                // Arrival gate in the combined list uses ARRIVAL_PARKING, the same member as the
                // arrivals gate box but in the other list.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
                iCol.visible = ShowAllArrGateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				// This exit trace has no visible value.
				if (TraceLog.isActive) TraceLog.Write("< ShowAllArrGateCtrl_CheckedChanged()");
            }
        }
        /// <summary>
        /// shows/hides the all flights arrival runway
        /// </summary>
        private void ShowAllArrRunwayCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllArrRunwayCtrl_CheckedChanged()");
                // Arrival runway for all flights maps to ARRIVAL_RUNWAY in allColProps.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY];
                iCol.visible = ShowAllArrRunwayCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllArrRunwayCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// shows/hides the all flights arrival distance
        /// </summary>
        private void ShowAllArrDistCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLog.isActive) TraceLog.Write("> ShowAllArrDistCtrl_CheckedChanged()");
                // Arrival distance for all flights maps to ARRIVAL_DISTANCE in allColProps, the
                // last column toggle in this file.
                AIColumnProperties iCol = (AIColumnProperties)_settings.allColProps[(int)TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE];
                iCol.visible = ShowAllArrDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
				if (TraceLog.isActive) TraceLog.Write("< ShowAllArrDistCtrl_CheckedChanged() Visible:"+iCol.visible);
            }
        }
        /// <summary>
        /// text changed in "Closed Flights Display..."
        /// </summary>
        private void DelayClosedFlightControl_TextChanged(object sender, System.EventArgs e)
        {
            // This handler has no _supressEvents guard, so every text change, including one made
            // from code, raises unSavedValues. The text itself is not copied into _settings here.
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }
        /// <summary>
        /// text changed in field which defines flights FS state
        /// </summary>
        private void FinalCallExtendedCtrl_TextChanged(object sender, System.EventArgs e)
        {
            // Like the closed-flights field, this handler is unguarded: each keystroke marks the
            // settings unsaved, and the value itself is not stored here.
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            // Besides marking the settings unsaved, a change to this field passes
            // TB_ACTION_REQUIRED.RECONNECT_OPTIONAL to SetFSReconnectState. Each keystroke makes
            // that call again.
            SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
        }
        /// <summary>
        /// user has clicked on the flights heading background colour button
        /// </summary>
        private void FlightsHeadingBackColorButton_Click(object sender, System.EventArgs e)
        {
            // The dialog is preloaded with the stored colour so it opens on the current choice.
            // The shared aColourDialogue keeps that colour afterwards.
            aColourDialogue.Color = _settings.flightHeadingBackColour;
            // Only an OK result applies the choice. Cancel or closing the dialog leaves the
            // sample, _settings and the unsaved flag as they were.
            if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                // The sample panel is updated together with the stored colour, so the preview and
                // _settings.flightHeadingBackColour always match after an OK.
                FlightsHeadingBackColorSample.BackColor = aColourDialogue.Color;
                // The colour is written straight into _settings, so it takes effect in memory at
                // once; unSavedValues then marks it as not yet saved.
                _settings.flightHeadingBackColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// user has clicked on the FS Time Font button
        /// </summary>
        private void FSTimeFontButton_Click(object sender, System.EventArgs e)
        {
            // FontButton_Click gets the FS-time control and the current font; its result is either
            // a newly chosen font or null.
            System.Drawing.Font aSelectedFont = FontButton_Click(FSTimeFontCtrl, _settings.fsTimeFont);
            // A null result leaves fsTimeFont as it was, so cancelling the font choice changes
            // nothing here; this handler itself sets no unsaved flag.
            if (aSelectedFont != null) _settings.fsTimeFont = aSelectedFont;
        }

        #endregion event handlers

    }
}
